using System;
using System.Text;
using hr.brarerix.mgw;

namespace hr.brarerix.mgw.client.message {

	/// <summary>
	/// Class <c>Attachment</c> represents multipurpose internet mail extension (MIME) attachment
	/// </summary>
	[Serializable()]
	public class Attachment {
		/// <summary>
		/// The array is stored as passed, so later changes by the caller show through Bytes.
		/// </summary>
		private byte[] _bytes;
		private string _contentType;
		private string _contentId;
		private string _contentLocation;
		/// <summary>
		/// Built once at construction. The fields never change afterwards, so it stays accurate.
		/// </summary>
		private string toString;

		/// <summary>
		/// Creates Attachment from its raw components
		/// </summary>
		/// <param name="bytes">Byte array with content of the attachment</param>
		/// <param name="contentType">MIME content type in a format like: "type/subtype"</param>
		public Attachment(byte[] bytes, string contentType) 
			: this(bytes,contentType,null,null) {
		}

			/// <summary>
		/// Creates Attachment from its raw components
		/// </summary>
		/// <param name="bytes">Byte array with content of the attachment</param>
		/// <param name="contentType">MIME content type in a format like: "type/subtype"</param>
		/// <param name="contentId">Content ID of the attachment</param>
		/// <param name="contentLocation">Content location</param>
		public Attachment(byte[] bytes, string contentType, string contentId, 
			string contentLocation) {

			create(bytes, contentType, contentId, contentLocation);
		}

		private void create(byte[] bytes, string contentType, string contentId, 
			string contentLocation) {
			this._bytes = bytes;
			this._contentType = contentType;
			this._contentId = contentId;
			this._contentLocation = contentLocation;
			// Bytes.Length throws NullReferenceException when bytes is null, so a null content
			// array fails construction.
			toString = "{type=" + ContentType + " contentID=" + ContentId
				+ " contentLocation=" + ContentLocation + " size=" + Bytes.Length + " bytes}";
		}

		private void create(byte[] bytes, string contentType) {
			create(bytes, contentType, null, null);
		}

		/// <summary>
		/// Crates Attachment from text. Character set of the text will be used as character set of the text
		/// attachment
		/// </summary>
		/// <param name="text">Text of the attachment</param>
		/// <param name="charset">Character set of the text, e.g. "utf-8". Unsupported charsets
		/// will raise UnsupportedEncodingException</param>
		public Attachment(string text, string charset) {
			System.Text.Encoding enc = getEncoding(charset);
			// The charset goes into the content type as given, e.g. "UTF-8" gives "text/plain;
			// charset=UTF-8".
			create(enc.GetBytes(text), "text/plain; charset=" + charset);
		}

		/// <summary>
		/// Creates Attachment from text. Character set of the text will be used as character set of the text
		/// attachment
		/// </summary>
		/// <param name="text">Text of the attachment</param>
		/// <param name="charset">Character set of the text, e.g. "utf-8". Unsupported charsets
		/// will raise UnsupportedEncodingException</param>
		/// <param name="contentId">Content ID of the attachment, can be null (if so, including id will be omited)</param>
		/// <param name="contentLocation">Content location, can be null (if so, including location will be omited)</param>
		public Attachment(string text, string charset, string contentId, string contentLocation) {

			System.Text.Encoding enc = getEncoding(charset);
			create(enc.GetBytes(text), "text/plain; charset=" + charset, contentId, contentLocation);
		}

		/// <summary>
		/// Maps a charset name to an encoding, ignoring case. Only the listed names are accepted:
		/// "utf8" and "UTF-8" both give UTF-8, and "unicode" gives UTF-16.
		/// </summary>
		public static System.Text.Encoding getEncoding(string charset) {
			if (0 == string.Compare(charset, "utf8", true) || 0 == string.Compare(charset, "utf-8", true)) {
				return new UTF8Encoding();
			} else if (0 == string.Compare(charset, "utf7", true) || 0 == string.Compare(charset, "utf-7", true)) {
				return new UTF7Encoding();
			} else if (0 == string.Compare(charset, "ascii", true)) {
				return new ASCIIEncoding();
			} else if (0 == string.Compare(charset, "unicode", true)) {
				return new UnicodeEncoding();
			} else if (0 == string.Compare(charset, "utf32", true) || 0 == string.Compare(charset, "utf-32", true)) {
				return new UTF32Encoding();
			}
			// Any other name, including null, ends here, since string.Compare with null never
			// returns 0.
			throw new UnsupportedEncodingException("Unsupported character set: " + charset);
		}

		/// <summary>
		/// Return byte array with content of the attachment
		/// </summary>
		/// <returns>Byte array with content</returns>
		public byte[] Bytes {
			get {
				return _bytes;
			}
		}

		/// <summary>
		/// Returns MIME content type in a format like "type/subtype"
		/// </summary>
		/// <returns>Content type</returns>
		public string ContentType {
			get {
				return _contentType;
			}
		}

		/// <summary>
		/// Returns content ID
		/// </summary>
		/// <returns>Content ID or null if not set</returns>
		public string ContentId {
			get {
				return _contentId;
			}
		}

		/// <summary>
		/// Returns content location
		/// </summary>
		/// <returns>Content location or null if not set</returns>
		public string ContentLocation {
			get {
				return _contentLocation;
			}
		}

		public override string ToString() {
			return toString;
		}

		/// <summary>
		/// Appends id and location parameters. For example, type "image/gif" with id "a1" gives:
		/// image/gif; id="&lt;a1&gt;". ParseContentType reads this form back.
		/// </summary>
		internal string GetContentType() {
			if (_contentId != null || _contentLocation != null) {
				string retVal = _contentType;
				if (_contentId != null) {
					retVal += "; id=\"<" + _contentId + ">\"";
				}
				if (_contentLocation != null) {
					retVal += "; location=\"" + _contentLocation + "\"";
				}
				return retVal;
			} else {
				return _contentType;
			}
		}

		/// <summary>
		/// Reverse of GetContentType. The first ';' token is the type, and later tokens may set id
		/// and location. A ref is written only when its parameter is found; otherwise the caller's
		/// value is kept. An empty string throws IndexOutOfRangeException.
		/// </summary>
		internal static void ParseContentType(string contentTypeString, ref string contentType, 
			ref string contentId, ref string contentLocation) {

			contentTypeString = contentTypeString.Trim();
			// Leading and trailing angle brackets are each stripped independently, one character
			// at most.
			if (contentTypeString[contentTypeString.Length - 1] == '>') {
				contentTypeString = contentTypeString.Remove(contentTypeString.Length - 1, 1);
			}
			if (contentTypeString[0] == '<') {
				contentTypeString = contentTypeString.Remove(0, 1);
			}
			string[] contentTypeTokens = contentTypeString.Split(';');
			for (int i = 0; i < contentTypeTokens.Length; i++) {
				string cToken = contentTypeTokens[i].Trim();
				if (i == 0) {
					contentType = cToken;
					continue;
				}
				// A malformed parameter throws inside this block and is skipped, and parsing goes
				// on with the next token. For example, a token without '=' makes IndexOf
				// return -1, and Substring throws. The key ends at the first '=', so a value may hold '='.
				try {
					int eqSignIndex = cToken.IndexOf('=');
					string cparameterKey = cToken.Substring(0, eqSignIndex);
					string cparameterValue = cToken.Substring(eqSignIndex + 1,
						cToken.Length - eqSignIndex - 1);
					cparameterValue = cparameterValue.Trim();
					if (cparameterValue[cparameterValue.Length - 1] == '"') {
						cparameterValue = cparameterValue.Remove(cparameterValue.Length - 1, 1);
					}
					if (cparameterValue[0] == '"') {
						cparameterValue = cparameterValue.Remove(0, 1);
					}
					cparameterValue = cparameterValue.Trim();
					cparameterKey = cparameterKey.Trim();
					// Keys match ignoring case. The id value also loses its angle brackets, e.g.
					// id="<a1>" gives "a1".
					if (0 == String.Compare(cparameterKey, "id", true)) {
						if (cparameterValue[cparameterValue.Length - 1] == '>') {
							cparameterValue = cparameterValue.Remove(cparameterValue.Length - 1, 1);
						}
						if (cparameterValue[0] == '<') {
							cparameterValue = cparameterValue.Remove(0, 1);
						}
						contentId = cparameterValue;
					}
					if (0 == String.Compare(cparameterKey, "location", true)) {
						contentLocation = cparameterValue;
					}
				}
				catch (Exception ex) {
					ex.ToString();
				}
			}
		}
	}
}
