namespace hr.brarerix.mgw.client.message.wap {

	using System;
	using System.Xml;

	/// <summary>
	/// This class includes a helper method to build XML structure based on a {@link PushSIMessage}
	/// object passed as an argument.
	/// </summary>  
	internal class SIDocumentGenerator {
	  private SIDocumentGenerator() {}

    /// <summary>
    /// Builds an XML document as a string manipulating a {PushSIMessage} object.
    /// </summary>
    /// <param name="message">A PushSIMessage to use as the source for the String</param>
		/// <exception cref="ArgumentException">If the passed PushSIMessage is <code>null</code>.</exception>
		/// <returns>XML structure as a <code>string</code>.</returns>
		public static string buildDocumentXML(PushSIMessage message) 
		{
			if (message == null) 
			{
				// A null message is rejected before any XML is built.
				throw new ArgumentNullException("PushSIMessage is null");
			}

			XmlDocument doc = new XmlDocument();

			// The root has no namespace. Because the document has no declaration, the result is
			// just the si element.
			XmlElement siElement = doc.CreateElement("si");

			// indication is appended before the optional info element, which keeps the SI element
			// order.
			XmlElement indicationElement = createIndicationElement(message, siElement);
			siElement.AppendChild(indicationElement);

			InfoItem[] infoItems = message.InfoItems;
			// info is left out entirely when there are no items, rather than written empty.
			if (infoItems != null && infoItems.Length > 0) {
				XmlElement infoElement = createInfoElement(infoItems, siElement);
				siElement.AppendChild(infoElement);
			}

			doc.AppendChild(siElement);

			return doc.OuterXml.Trim();
		}

    /// <summary>
    /// Creates an "indication" element as a <code>XmlElement</code> object which
    /// contains the parameters from a <code>PushSIMessage</code> object passed as argument
    /// </summary>
    /// <param name="message">PushSIMessage to use as source.</param>
    /// <param name="parent">Parent element which the child XmlElement object will be append to.</param>
		/// <returns>"indication" element as a <code>XmlElement</code> object.</returns>
		private static XmlElement createIndicationElement(PushSIMessage message, XmlElement parent) 
		{
			XmlElement indicationElement = parent.OwnerDocument.CreateElement("indication");
		
			// Each attribute is written only when its value is non-null, so absent values leave no
			// empty attributes.
			if(message.URI != null) {
				indicationElement.SetAttribute("href",message.URI.ToString());
			}
			
			if(message.Id != null) {
				indicationElement.SetAttribute("si-id", message.Id);
			}
			
			if(message.CreationTime != null) {
				DateTime dt = Convert.ToDateTime(message.CreationTime);				
				// 'Z' is literal text and the time is not converted. It is written in 24-hour form
				// and must already be UTC.
				indicationElement.SetAttribute("created", dt.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture));
			}
			
			if(message.ExpirationTime != null) {
				DateTime dt = Convert.ToDateTime(message.ExpirationTime);				
				indicationElement.SetAttribute("si-expires", dt.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture));
			}

			if(message.Action != null) {	
				indicationElement.SetAttribute("action", message.Action.ToString());
			}

			if(message.Text != null) {
				// InnerText escapes markup, so "<" in the text is written as "&lt;".
				indicationElement.InnerText = message.Text;
			}		
			return indicationElement;
		}

    /// <summary>
    /// Creates an "info" element as a <code>XmlElement</code> object which
    /// contains the parameters from a <code>PushSIMessage</code> object passed as argument.
    /// </summary>
    /// <param name="infoItems">Info element of the message.</param>
    /// <param name="si">Parent "si" element.</param>
		/// <returns>"info" element as a <code>XmlElement</code> object.</returns>
		private static XmlElement createInfoElement(InfoItem[] infoItems, XmlElement si) 
		{
			XmlElement infoElement = si.OwnerDocument.CreateElement("info");
			
			for(int i=0;i<infoItems.Length;i++) {
				XmlElement itemElement = infoElement.OwnerDocument.CreateElement("item");
				// Each InfoItem becomes one item element, with its value class as the class
				// attribute.
				itemElement.SetAttribute("class", infoItems[i].getValueClass());
				itemElement.InnerText = infoItems[i].getValue();
				infoElement.AppendChild(itemElement);
			}
			return infoElement;			
		}
	}
}
