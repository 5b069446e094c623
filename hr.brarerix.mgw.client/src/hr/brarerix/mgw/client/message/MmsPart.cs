using System;
using System.Text;

using hr.brarerix.mgw.client.exceptions;

namespace hr.brarerix.mgw.client.message {

	/// <summary>
	/// A MMS part is a container class that associates binary content with its content
	/// type and, optionally, the Content Id and the Content Location. The two optional items
	/// are part of the MIME heading that may or may not be provided by the end user. 
	/// Mobile clients, upon receiving the MMS, may use this information to fetch remote
	/// content in a proprietary manner.
  /// </summary>
	public class MmsPart {

	  private byte [] bytes;
		private string contentType;
    private string contentId;
    private string contentLocation;
    private static readonly int PREVIEW_LENGTH = 32;
    /// <summary>
    /// ToString returns this text when building the description fails, so it never returns null.
    /// </summary>
    private static readonly string PREVIEW_TEXT_ERROR = " -- UNABLE TO COVERT TO STRING -- ";
    /// <summary>
    /// Text constructors always use this type. MessageHelper recognises delivery reports by a
    /// "text/plain" prefix.
    /// </summary>
    private static readonly string TEXT_CONTENT_TYPE = "text/plain";

    /// <summary>
    /// Constructs a MMS part used for delivering text, using the specified inputs.
    /// The content type will be set to <code>text/plain</code>.
    /// </summary>
    /// <param name="text">the text</param>
    /// <exception cref="ArgumentNullException">
    /// If text is null
    /// </exception>
    public MmsPart(string text) : this(text, null, null) { 
		} // end of MmsPart constructor

    /// <summary>
    /// Constructs a MMS part used for delivering text with the specified content Id and
    /// content Location, using the specified inputs. The content type will be set
    /// to <code>text/plain</code>.
    /// </summary>
    /// <param name="text">the text</param>
    /// <param name="contentId">Optional Content Id defined in MIME header.</param>
    /// <param name="contentLocation">Optional Content Location defined in MIME header.</param>
    /// <exception cref="ArgumentNullException">
    /// If text is null.
    /// </exception>
	public MmsPart(string text, string contentId, string contentLocation) {
			// Null text is rejected, but an empty string is allowed and produces a zero-length
			// part.
			if(text == null) {
        throw new ArgumentNullException("Text must be set and can't be null.");
			}
			// Text is stored as UTF-8, so the byte count can exceed the character count. For
			// example, "č" becomes 2 bytes.
			this.bytes = Encoding.UTF8.GetBytes(text);
			this.contentType = TEXT_CONTENT_TYPE;
      this.contentId = contentId;
      this.contentLocation = contentLocation;
		} // end of MmsPart constructor


    /// <summary>
    /// Constructs a MMS part used for delivering a single media item, using the specified inputs.
    /// </summary>
    /// <param name="bytes">the binary content</param>
    /// <param name="contentType">the content type</param>
    /// <exception cref="ArgumentNullException">
    /// If bytes is null.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// If content type is null or empty.
    /// </exception>
    public MmsPart(byte [] bytes, string contentType) : this(bytes, contentType, null, null) { 
		} // end of MmsPart constructor

    /// <summary>
    /// Constructs a MMS part used for delivering a single media item, using the specified inputs.
    /// </summary>
    /// <param name="bytes">the binary content</param>
    /// <param name="contentType">the content Type</param>
    /// <param name="contentId">Optional Content Id defined in MIME header.</param>
    /// <param name="contentLocation">Optional Content Location defined in MIME header.</param>
    /// <exception cref="ArgumentNullException">
    /// If bytes is null.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// If content type is null or empty.
    /// </exception>
	public MmsPart(byte [] bytes, string contentType, string contentId, string contentLocation) {
			// Bytes are checked before the content type, so when both are invalid the caller gets
			// ArgumentNullException.
			if(bytes == null) {
				  throw new ArgumentNullException("Binary content must be set and can't be null.");
			} // end of if ()
			// A content type made only of whitespace is rejected, but a valid one is stored
			// untrimmed.
			if(contentType == null || contentType.Trim().Length == 0) {
				throw new ArgumentException("Content Type must be set and can't be null or empty.");
			}
			// The array is kept by reference, and Bytes returns that same array. Changes made by
			// either side are shared.
			this.bytes = bytes;
			this.contentType = contentType;
      // Content ID and location may be null. ToString leaves out whichever is null.
      this.contentId = contentId;
      this.contentLocation = contentLocation;
		} // end of MmsPart constructor
    
    #region Properties
		public byte [] Bytes {
			get {
				return bytes;
			}
		}

    public string ContentId {
      get {
        return contentId;
      }
    }

    public string ContentLocation {
      get {
        return contentLocation;
      }
    }

    public string ContentType {
      get {
        return contentType;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Returns a textual representation of this MmsPart.
    /// </summary> 
    /// <returns>A textual representation of the message (never null).</returns>
    public override string ToString() {
      // The catch-all keeps ToString from throwing while diagnostics are being logged.
      try {
        StringBuilder buff = new StringBuilder();
        // The full content is encoded, not a preview. It grows at 4 characters per 3 bytes.
        buff.Append("MmsPart {Bytes (Base64): ").Append(Convert.ToBase64String(bytes));
        buff.Append(", ContentType: ").Append(contentType);
        if (contentId != null)
        {
          buff.Append(", ContentID: ").Append(contentId);
        } // end of if ()
        if (contentLocation != null)
        {
          buff.Append(", ContentLocation: ").Append(contentLocation);
        } // end of if ()
        buff.Append("}");
        return buff.ToString();
      } catch (Exception e) {
        return PREVIEW_TEXT_ERROR;
      }
    }

    #endregion
	}

}
