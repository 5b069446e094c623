using System;
using System.IO;
using System.Text;
using System.Xml;
using hr.brarerix.wap.wbxml.tokens;

namespace hr.brarerix.wap.wbxml
{
	/// <summary> Encodes an XML document as WBXML with the tag, attribute-start and attribute-value
	/// tokens given to the constructor. Strings are written inline in UTF-8; the string table is
	/// empty.
	/// </summary>
	public class WbxmlEncoder
	{
		public const int WBXML_VERSION_1_2 = 0x02;

		// Global tokens
		private const int SWITCH_PAGE = 0x00;
		private const int END = 0x01;
		private const int STR_I = 0x03;
		private const int OPAQUE = 0xC3;

		// Flags added to a tag token when the element has content / attributes
		private const int TAG_CONTENT = 0x40;
		private const int TAG_ATTRIBUTES = 0x80;

		// Public identifiers: unknown, and "-//WAPFORUM//DTD SI 1.0//EN" for an si document
		private const int PUBLIC_ID_UNKNOWN = 0x01;
		private const int PUBLIC_ID_SI_1_0 = 0x05;

		// IANA MIBenum of UTF-8
		private const int CHARSET_UTF_8 = 106;

		// Indexes of the current code page of each code space
		private const int TAG_SPACE = 0;
		private const int ATTR_SPACE = 1;

		private readonly int version;
		private readonly TagToken[] tagTokens;
		private readonly AttrStartToken[] attrStartTokens;
		private readonly AttrValueToken[] attrValueTokens;

		public WbxmlEncoder(int version, TagToken[] tagTokens, AttrStartToken[] attrStartTokens, AttrValueToken[] attrValueTokens)
		{
			this.version = version;
			this.tagTokens = tagTokens;
			this.attrStartTokens = attrStartTokens;
			this.attrValueTokens = attrValueTokens;
		}

		public byte[] encodeXML(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement root = doc.DocumentElement;

			MemoryStream os = new MemoryStream();
			os.WriteByte((byte) version);
			writeMbUInt32(os, root.Name == "si" ? PUBLIC_ID_SI_1_0 : PUBLIC_ID_UNKNOWN);
			writeMbUInt32(os, CHARSET_UTF_8);
			// string table length
			writeMbUInt32(os, 0);
			writeElement(os, root, new int[2]);
			return os.ToArray();
		}

		private void writeElement(MemoryStream os, XmlElement element, int[] pages)
		{
			TagToken tag = null;
			foreach (TagToken t in tagTokens)
			{
				if (t.getName() == element.Name)
				{
					tag = t;
				}
			}
			if (tag == null)
			{
				throw new ArgumentException("No tag token for element " + element.Name);
			}
			switchPage(os, pages, TAG_SPACE, tag.getPage());
			os.WriteByte((byte) (tag.getToken()
				| (element.HasAttributes ? TAG_ATTRIBUTES : 0)
				| (element.HasChildNodes ? TAG_CONTENT : 0)));

			if (element.HasAttributes)
			{
				foreach (XmlAttribute attribute in element.Attributes)
				{
					writeAttribute(os, attribute.Name, attribute.Value, pages);
				}
				os.WriteByte(END);
			}
			if (element.HasChildNodes)
			{
				foreach (XmlNode node in element.ChildNodes)
				{
					if (node is XmlElement)
					{
						writeElement(os, (XmlElement) node, pages);
					}
					else if (node is XmlText || node is XmlCDataSection)
					{
						writeInlineString(os, node.Value);
					}
				}
				os.WriteByte(END);
			}
		}

		/// <summary> Writes the attribute-start token with the longest value prefix the value
		/// begins with, then the rest of the value.
		/// </summary>
		private void writeAttribute(MemoryStream os, string name, string value, int[] pages)
		{
			AttrStartToken start = null;
			foreach (AttrStartToken t in attrStartTokens)
			{
				if (t.getName() == name && value.StartsWith(t.getValuePrefix(), StringComparison.Ordinal)
					&& (start == null || t.getValuePrefix().Length > start.getValuePrefix().Length))
				{
					start = t;
				}
			}
			if (start == null)
			{
				throw new ArgumentException("No attribute start token for " + name + "=\"" + value + "\"");
			}
			switchPage(os, pages, ATTR_SPACE, start.getPage());
			os.WriteByte((byte) start.getToken());

			if (start.getEncoder() != null)
			{
				byte[] data = start.getEncoder().encode(value);
				os.WriteByte(OPAQUE);
				writeMbUInt32(os, data.Length);
				os.Write(data, 0, data.Length);
				return;
			}

			// The rest of the value: attribute-value tokens where their strings occur, inline
			// strings between them.
			string rest = value.Substring(start.getValuePrefix().Length);
			int textStart = 0;
			int i = 0;
			while (i < rest.Length)
			{
				AttrValueToken match = null;
				foreach (AttrValueToken t in attrValueTokens)
				{
					if (t.getValue().Length > 0 && String.CompareOrdinal(rest, i, t.getValue(), 0, t.getValue().Length) == 0
						&& (match == null || t.getValue().Length > match.getValue().Length))
					{
						match = t;
					}
				}
				if (match == null)
				{
					i++;
					continue;
				}
				if (i > textStart)
				{
					writeInlineString(os, rest.Substring(textStart, i - textStart));
				}
				switchPage(os, pages, ATTR_SPACE, match.getPage());
				os.WriteByte((byte) match.getToken());
				i += match.getValue().Length;
				textStart = i;
			}
			if (i > textStart)
			{
				writeInlineString(os, rest.Substring(textStart, i - textStart));
			}
		}

		private static void switchPage(MemoryStream os, int[] pages, int space, int page)
		{
			if (pages[space] != page)
			{
				os.WriteByte(SWITCH_PAGE);
				os.WriteByte((byte) page);
				pages[space] = page;
			}
		}

		private static void writeInlineString(MemoryStream os, string s)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			os.WriteByte(STR_I);
			os.Write(bytes, 0, bytes.Length);
			os.WriteByte(0x00);
		}

		/// <summary> Writes an mb_u_int32: 7 bits per byte, most significant first, the high bit
		/// set on all but the last byte. WSP's uintvar is the same encoding.
		/// </summary>
		internal static void writeMbUInt32(Stream os, int value)
		{
			byte[] buffer = new byte[5];
			int i = buffer.Length - 1;
			buffer[i] = (byte) (value & 0x7F);
			value = (int) ((uint) value >> 7);
			while (value != 0)
			{
				buffer[--i] = (byte) (0x80 | (value & 0x7F));
				value = (int) ((uint) value >> 7);
			}
			os.Write(buffer, i, buffer.Length - i);
		}
	}
}
