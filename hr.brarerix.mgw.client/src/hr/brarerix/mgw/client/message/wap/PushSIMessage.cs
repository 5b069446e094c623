/*
 * Builds a WAP Push Service Indication as binary SMS payloads. The private constructor validates
 * the action, URI, id and timestamps, then renders the SI XML through SIDocumentGenerator.
 * encodeAsBinaryList WBXML-encodes that XML with the SI token tables, wraps it in a WSP push PDU,
 * and splits it with SAR.split using the two WAP ports. Each resulting byte array is also exposed
 * as an octet-stream Attachment, and the ToString text is fixed at construction. Content fields
 * are readonly and Attachments cannot be assigned, so a message does not change once built.
 */
using System;
using System.Collections;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mime;
using hr.brarerix.wap;



namespace hr.brarerix.mgw.client.message.wap
{
	public class PushSIMessage : AbstractBinaryMessage
	{
		/// <summary>
		/// Content type this message reports through ContentType, distinct from the WBXML body type
		/// below.
		/// </summary>
		private const string WAP_PUSH_CONTENT_TYPE = "application/vnd.draveza.mgw.pushsi";
		/// <summary>
		/// MIME type given to the WBXML-encoded SI body inside the push PDU.
		/// </summary>
		private const string SI_WBXML_CONTENT_TYPE = "application/vnd.wap.sic";

        // WAP 1.1 recommends a default destination port (9200) for received WSP PDUs
        private const int PORT_WAP_WSP = 9200;
        // WAP 2.0 recommends this destination port (2948) for received PUSH datagrams
        private const int PORT_WAP_PUSH = 2948;

        private readonly String text;
        private readonly Uri uri;
        private readonly String id;
        /// <summary>
        /// Typed as Object so that null can mean absent; the constructor accepts only null or a
        /// boxed DateTime.
        /// </summary>
        private readonly Object creationTime, expirationTime;
        private readonly Action action;
        private readonly InfoItem[] infoItems;
        /// <summary>
        /// One byte array per segment, as returned by SAR.split.
        /// </summary>
        private IList smsBytesList;
        private readonly Attachment[] attachments;
		/// <summary>
		/// Rendered once in the constructor and returned unchanged by ToString.
		/// </summary>
		private String toString;

        /// <summary>
        /// Delete-only indication: no text or URI, action DELETE, and the id of the indication it
        /// refers to.
        /// </summary>
        public PushSIMessage(String id) : this(null, null, Action.DELETE, null, null, id, null)
        {
        }

        /// <summary>
        /// Leaves action, times, id and items null. The URI is still required here, because a null
        /// action is not DELETE.
        /// </summary>
        public PushSIMessage(String text, Uri uri) : this(text, uri, null, null, null, null, null)
        {
        }

        /// <summary>
        /// The explicit Object cast on creationTime makes overload resolution pick the private
        /// constructor; without it the call would resolve to this same constructor.
        /// </summary>
        public PushSIMessage(String text, Uri uri, Action action, DateTime creationTime, DateTime expirationTime, String id, InfoItem[] items) : this(text, uri, action, (Object)creationTime, expirationTime, id, items)
        {
        }

        private PushSIMessage(String text, Uri uri, Action action, Object creationTime, Object expirationTime, String id, InfoItem[] items)
        {
            // A URI is required for every action except DELETE, and an id only for DELETE. For
            // example, DELETE with id "x" and no URI passes both checks, while DELETE without an
            // id fails.
            if (uri == null && action != Action.DELETE)
            {
                throw new ArgumentException("URI argument has to be specified when action is not DELETE");
            }
            if (id == null && action == Action.DELETE)
            {
                throw new ArgumentException("ID has to be specified in case of DELETE action");
            }

            this.text = text;
            this.uri = uri;
            this.action = action;
            // Exact type comparison rejects any boxed value other than DateTime, such as a date
            // held as a string.
            if (creationTime != null && creationTime.GetType() != typeof(DateTime))
            {
                throw new ArgumentException("CreationTime - illegal format");
            }
            this.creationTime = creationTime;
            if (expirationTime != null && expirationTime.GetType() != typeof(DateTime))
            {
                throw new ArgumentException("ExpirationTime - illegal format");
            }
            this.expirationTime = expirationTime;
            this.id = id;
            this.infoItems = items;

            // The generator receives the instance itself, so all field assignments above must come
            // before this call.
            string siXml = SIDocumentGenerator.buildDocumentXML(this);
            smsBytesList = encodeAsBinaryList(siXml);
            
        	// Attachments mirror smsBytesList one to one and in the same order, each typed
        	// application/octet-stream.
        	attachments = new Attachment[smsBytesList.Count];
        	for (int i = 0; i < smsBytesList.Count; i++)
            {
				byte[] smsBytes = (byte[]) smsBytesList[i];
				attachments[i] = new Attachment(smsBytes, "application/octet-stream");
            }

            // Only the first info item appears in ToString; null or empty items show nothing.
            String infoItemString =
                    (infoItems == null || infoItems.Length == 0 ? "" : infoItems[0].ToString());

            toString = "{PushSIMessage text=" + text + " URI=" +
                    uri + " id=" + id + " action=" +
                    (action != null ? action.ToString() : "-") +
                    " creationTime=" + (creationTime != null ? creationTime.ToString() : "-") +
                    " expirationTime=" + (expirationTime != null ? expirationTime.ToString() : "-") +
                    " infoItems=" + infoItemString + "}";
        }

        private IList encodeAsBinaryList(String siXml)
        {
            // WBXML encoding uses the static SI token tables through WBXML_ENCODER.
            byte[] bodydata = WBXML_ENCODER.encodeXML(siXml);

            MimeContentType contentType = new MimeContentType(
                    PushSIMessage.SI_WBXML_CONTENT_TYPE);
            // The charset parameter is set on the content type before it is attached to the body
            // part.
            contentType.setParam("charset", "utf-8");

            MimeBodyPart mimePart = new MimeBodyPart(bodydata, contentType);

            byte[] pushPDU = WspEncoder.encode(mimePart,
                    WapConstants.PDU_TYPE_PUSH);

            // Returns the split PDU as the list of per-segment byte arrays, taking the WSP and
            // push port constants declared above.
            return hr.brarerix.ems.SAR.split(pushPDU, PORT_WAP_WSP, PORT_WAP_PUSH);
        }

        public Action Action
        {
        	get { return action; }
        }

		public Object CreationTime
		{
			get { return creationTime; }
		}

		public Object ExpirationTime
		{
			get { return expirationTime; }
		}

		public String Id
		{
			get { return id; }
		}

		public InfoItem[] InfoItems
		{
			get { return infoItems; }
		}

        public String Text
		{
			get { return text; }
		}

		public System.Uri URI
		{
			get { return uri; }
		}

		/// <summary>
		/// Returns the stored list itself rather than a copy; Attachments was built from it once
		/// and does not follow later changes.
		/// </summary>
		public override IList BinaryAttachmentsList
		{
			get { return smsBytesList; }
		}

		public override String ContentType
		{
			get { return WAP_PUSH_CONTENT_TYPE; }
		}

		public override Attachment[] Attachments
		{
			get { return attachments; }
			// Attachments derive from the encoded SI, so assignment always throws.
			set { throw new NotSupportedException(); }
		}

		public override String ToString()
		{
			return toString;
		}

        /// <summary>
        /// Static fields initialize in text order. This encoder must stay above the attribute-start
        /// table that uses it, and all tables above WBXML_ENCODER at the end; reordering would hand
        /// nulls to their constructors.
        /// </summary>
        private static readonly hr.brarerix.wap.wbxml.tokens.OpaqueDataEncoder SI_DATETIME_ENCODER = new SIDateTimeEncoder();

        /// <summary>
        /// Maps each SI element name to a WBXML tag token for WBXML_ENCODER; the numbers are passed
        /// as given.
        /// </summary>
        private static readonly hr.brarerix.wap.wbxml.tokens.TagToken[] SI_WBXML_TAG_TOKENS = new hr.brarerix.wap.wbxml.tokens.TagToken[] { 
                    new hr.brarerix.wap.wbxml.tokens.TagToken(0x00, 0x05, "si"),
                    new hr.brarerix.wap.wbxml.tokens.TagToken(0x00, 0x06, "indication"),
                    new hr.brarerix.wap.wbxml.tokens.TagToken(0x00, 0x07, "info"),
                    new hr.brarerix.wap.wbxml.tokens.TagToken(0x00, 0x08, "item")
            };

        private static readonly hr.brarerix.wap.wbxml.tokens.AttrStartToken[] SI_WBXML_ATTR_START_TOKENS = new hr.brarerix.wap.wbxml.tokens.AttrStartToken[] { 
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x05, "action", "signal-none"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x06, "action", "signal-low"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x07, "action", "signal-medium"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x08, "action", "signal-high"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x09, "action", "delete"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x0A, "created", SI_DATETIME_ENCODER),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x0B, "href"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x0C, "href", "http://"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x0D, "href", "http://www."),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x0E, "href", "https://"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x0F, "href", "https://www."),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x10, "si-expires", SI_DATETIME_ENCODER),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x11, "si-id"),
                    new hr.brarerix.wap.wbxml.tokens.AttrStartToken(0x00, 0x12, "class")
            };

        // attribute value tokens
        private static readonly hr.brarerix.wap.wbxml.tokens.AttrValueToken[] SI_WBXML_ATTR_VALUE_TOKENS = new hr.brarerix.wap.wbxml.tokens.AttrValueToken[] { 
                    new hr.brarerix.wap.wbxml.tokens.AttrValueToken(0x00, 0x85, ".com/"),
                    new hr.brarerix.wap.wbxml.tokens.AttrValueToken(0x00, 0x86, ".edu/"),
                    new hr.brarerix.wap.wbxml.tokens.AttrValueToken(0x00, 0x87, ".net/"),
                    new hr.brarerix.wap.wbxml.tokens.AttrValueToken(0x00, 0x88, ".org/")
            };

        /** SI document WBXML encoder */
        private static readonly hr.brarerix.wap.wbxml.WbxmlEncoder WBXML_ENCODER =
                new hr.brarerix.wap.wbxml.WbxmlEncoder(hr.brarerix.wap.wbxml.WbxmlEncoder.WBXML_VERSION_1_2,
				                                  SI_WBXML_TAG_TOKENS, SI_WBXML_ATTR_START_TOKENS, SI_WBXML_ATTR_VALUE_TOKENS);

	}
}
