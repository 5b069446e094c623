// TEMPORARY compile scaffold: replaced by the real stand-in (issue 6).
using System;
namespace PocketSOAP {
	public interface ISOAPTransport { void Send(string endpoint, string envelope); }
	public interface IHTTPTransportAdv { string SOAPAction { get; set; } void Authentication(string user, string password); int Timeout { get; set; } }
	public class HTTPTransportClass : IHTTPTransportAdv, ISOAPTransport {
		public string SOAPAction { get; set; } public int Timeout { get; set; }
		public void Authentication(string user, string password) { throw new NotImplementedException(); }
		public void Send(string endpoint, string envelope) { throw new NotImplementedException(); }
	}
	public interface ISOAPNode { object Value { get; } CoSoapNodes Nodes { get; } }
	public class CoSoapNode : ISOAPNode { public object Value { get { throw new NotImplementedException(); } } public CoSoapNodes Nodes { get { throw new NotImplementedException(); } } }
	public class CoSoapNodes {
		public CoSoapNode get_ItemByName(string name, string ns) { throw new NotImplementedException(); }
		public CoSoapNode Create(string name, object value, string ns, string type, string typeNS) { throw new NotImplementedException(); }
	}
	public interface CoEnvelope { void SetMethod(string name, string ns); CoSoapNodes Parameters { get; } string Serialize(); void Parse(object transport, string encoding); string MethodName { get; } }
	public class CoEnvelopeClass : CoEnvelope {
		public void SetMethod(string name, string ns) { throw new NotImplementedException(); }
		public CoSoapNodes Parameters { get { throw new NotImplementedException(); } }
		public string Serialize() { throw new NotImplementedException(); }
		public void Parse(object transport, string encoding) { throw new NotImplementedException(); }
		public string MethodName { get { throw new NotImplementedException(); } }
	}
}
namespace PocketSOAPAttachments {
	using PocketSOAP;
	public enum AttachmentFormat { attachmentFormatMime, SOAPMIMEAttachment = attachmentFormatMime }
	public enum TypeNameFormat { typeNameFormatMime }
	public interface ISoapAttachment { string ContentId { get; set; } }
	public class CoSoapAttachment : ISoapAttachment { public string ContentId { get; set; } public string TypeName { get; set; } public object body { get; set; } }
	public class CoSoapAttachments {
		public int Count { get { throw new NotImplementedException(); } }
		public CoSoapAttachment this[int index] { get { throw new NotImplementedException(); } }
		public CoSoapAttachment Create(object body, TypeNameFormat format, string typeName) { throw new NotImplementedException(); }
	}
	public interface CoAttachmentManager { AttachmentFormat Format { get; set; } ISOAPTransport Transport { get; set; } CoSoapAttachments Request { get; } CoSoapAttachments Response { get; } }
	public class CoAttachmentManagerClass : CoAttachmentManager, ISOAPTransport {
		public AttachmentFormat Format { get; set; } public ISOAPTransport Transport { get; set; }
		public CoSoapAttachments Request { get { throw new NotImplementedException(); } }
		public CoSoapAttachments Response { get { throw new NotImplementedException(); } }
		public void Send(string endpoint, string envelope) { throw new NotImplementedException(); }
	}
}
