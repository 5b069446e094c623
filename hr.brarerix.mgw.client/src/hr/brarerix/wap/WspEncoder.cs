using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using hr.brarerix.mime;
using hr.brarerix.wap.wbxml;

namespace hr.brarerix.wap
{
	/// <summary> Builds connectionless WSP PDUs that carry a MIME body part.
	/// </summary>
	public class WspEncoder
	{
		// Well-known parameter token Charset, as a short-integer
		private const int PARAM_CHARSET = 0x81;

		// Well-known content types (assigned numbers)
		private static readonly Hashtable CONTENT_TYPES = new Hashtable();
		// Well-known charsets (IANA MIBenum)
		private static readonly Hashtable CHARSETS = new Hashtable();

		private static int lastTransactionId;

		static WspEncoder()
		{
			CONTENT_TYPES["application/vnd.wap.sic"] = 0x2E;
			CHARSETS["utf-8"] = 106;
		}

		private WspEncoder()
		{
		}

		/// <summary> Returns the PDU: transaction id, PDU type, headers length, content type,
		/// body. The content type is the only header.
		/// </summary>
		public static byte[] encode(MimeBodyPart part, int pduType)
		{
			byte[] contentType = encodeContentType(part.getContentType());
			byte[] body = part.getContent();

			MemoryStream os = new MemoryStream();
			os.WriteByte((byte) Interlocked.Increment(ref lastTransactionId));
			os.WriteByte((byte) pduType);
			WbxmlEncoder.writeMbUInt32(os, contentType.Length);
			os.Write(contentType, 0, contentType.Length);
			os.Write(body, 0, body.Length);
			return os.ToArray();
		}

		/// <summary> A well-known media type is a short-integer, any other a text string. With
		/// parameters, the general form: value length, media type, parameters.
		/// </summary>
		private static byte[] encodeContentType(MimeContentType contentType)
		{
			MemoryStream os = new MemoryStream();
			object media = CONTENT_TYPES[contentType.getValue().ToLower()];
			if (media != null)
			{
				os.WriteByte((byte) (0x80 | (int) media));
			}
			else
			{
				writeText(os, contentType.getValue());
			}
			IDictionary parameters = contentType.getParams();
			if (parameters.Count == 0)
			{
				return os.ToArray();
			}
			foreach (DictionaryEntry param in parameters)
			{
				string name = (string) param.Key;
				string value = (string) param.Value;
				object charset = CHARSETS[value.ToLower()];
				if (name.ToLower() == "charset" && charset != null)
				{
					os.WriteByte(PARAM_CHARSET);
					os.WriteByte((byte) (0x80 | (int) charset));
				}
				else
				{
					// untyped parameter: token text, text value
					writeText(os, name);
					writeText(os, value);
				}
			}
			byte[] mediaAndParams = os.ToArray();

			MemoryStream general = new MemoryStream();
			if (mediaAndParams.Length < 31)
			{
				general.WriteByte((byte) mediaAndParams.Length);
			}
			else
			{
				// length quote, then uintvar
				general.WriteByte(31);
				WbxmlEncoder.writeMbUInt32(general, mediaAndParams.Length);
			}
			general.Write(mediaAndParams, 0, mediaAndParams.Length);
			return general.ToArray();
		}

		private static void writeText(MemoryStream os, string s)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			os.Write(bytes, 0, bytes.Length);
			os.WriteByte(0x00);
		}
	}
}
