// TEMPORARY compile scaffold: replaced by the real hr.brarerix.wap / mime / ems classes (issue 4).
using System;
namespace hr.brarerix.wap.wbxml.tokens {
	public interface OpaqueDataEncoder { byte[] encode(string data); }
	public class TagToken { public TagToken(int page, int token, string name) { } }
	public class AttrStartToken {
		public AttrStartToken(int page, int token, string name) { }
		public AttrStartToken(int page, int token, string name, string valuePrefix) { }
		public AttrStartToken(int page, int token, string name, OpaqueDataEncoder encoder) { }
	}
	public class AttrValueToken { public AttrValueToken(int page, int token, string value) { } }
}
namespace hr.brarerix.wap.wbxml {
	using hr.brarerix.wap.wbxml.tokens;
	public class WbxmlEncoder {
		public const int WBXML_VERSION_1_2 = 0x02;
		public WbxmlEncoder(int version, TagToken[] tags, AttrStartToken[] attrStarts, AttrValueToken[] attrValues) { }
		public byte[] encodeXML(string xml) { throw new NotImplementedException(); }
	}
}
namespace hr.brarerix.wap {
	public class WapConstants { public const int PDU_TYPE_PUSH = 0x06; }
	public class WspEncoder { public static byte[] encode(hr.brarerix.mime.MimeBodyPart part, int pduType) { throw new NotImplementedException(); } }
}
namespace hr.brarerix.mime {
	public class MimeHeader { public MimeHeader(string name, string value) { } public void setParam(string name, string value) { } }
	public class MimeBodyPart { public MimeBodyPart(byte[] content, MimeContentType contentType) { } }
}
namespace hr.brarerix.ems {
	public class PortNumbers { public PortNumbers(int sourcePort, int destPort) { } }
	public class Concatenation { public void generateRandomRef() { } public void setMax(int max) { } public void setSeq(int seq) { } }
	public class EMSOutputStream : System.IO.MemoryStream { public void Write(PortNumbers p) { } public void Write(Concatenation c) { } }
}
