// Stand-in for PocketSOAP and its PocketSOAPAttachments add-on (a COM SOAP toolkit with MIME
// attachments), which no package registry here serves. It holds only the members that
// org.csapi.www.schema.parlayx.mm.v1_0.MessageSender and MessageReceiver call, written from those
// callers. It posts over HTTP with System.Net.HttpWebRequest: an envelope with attachments goes
// out as SOAP with Attachments (multipart/related, the envelope as the root part, then one part
// per attachment with its Content-Type and Content-ID), an envelope alone as text/xml. A
// multipart/related response is split back into its parts. Parse reads the SOAP body with
// System.Xml: the first element is the method, its children the parameters (SOAP-encoding
// href/id references resolved); a soap:Fault sets MethodName to "Fault", gives faultcode,
// faultstring, faultactor and detail as parameters and throws. An HTTP error status that does not
// carry a SOAP fault is thrown as the System.Net.WebException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace PocketSOAP
{
	/// <summary>Something an envelope can be sent through.</summary>
	public interface ISOAPTransport
	{
		void Send(string endpoint, string envelope);
	}

	/// <summary>HTTP settings of a transport.</summary>
	public interface IHTTPTransportAdv
	{
		string SOAPAction { get; set; }

		void Authentication(string user, string password);

		/// <summary>Milliseconds; 0 keeps the HttpWebRequest default.</summary>
		int Timeout { get; set; }
	}

	/// <summary>Posts to an HTTP endpoint and keeps the response for Parse.</summary>
	public class HTTPTransportClass : IHTTPTransportAdv, ISOAPTransport
	{
		private string authorization;

		public string SOAPAction { get; set; }

		public int Timeout { get; set; }

		internal string ResponseType;

		internal byte[] ResponseBody;

		/// <summary>The failure of an HTTP error status, thrown by Parse unless it is a SOAP fault.</summary>
		internal WebException Error;

		/// <summary>HTTP Basic, sent with every request.</summary>
		public void Authentication(string user, string password)
		{
			authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
		}

		public void Send(string endpoint, string envelope)
		{
			Post(endpoint, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(envelope));
		}

		internal void Post(string endpoint, string contentType, byte[] body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endpoint);
			request.Method = "POST";
			request.ContentType = contentType;
			request.Headers["SOAPAction"] = "\"" + SOAPAction + "\"";
			if (authorization != null)
				request.Headers["Authorization"] = authorization;
			if (Timeout > 0)
				request.Timeout = request.ReadWriteTimeout = Timeout;
			request.ContentLength = body.Length;
			using (Stream s = request.GetRequestStream())
				s.Write(body, 0, body.Length);

			HttpWebResponse response;
			Error = null;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e)
			{
				if (e.Response == null)
					throw;
				response = (HttpWebResponse)e.Response;
				Error = e;
			}
			using (response)
			using (Stream s = response.GetResponseStream())
			{
				MemoryStream m = new MemoryStream();
				s.CopyTo(m);
				ResponseType = response.ContentType;
				ResponseBody = m.ToArray();
			}
		}
	}

	public interface ISOAPNode
	{
		object Value { get; }

		CoSoapNodes Nodes { get; }
	}

	/// <summary>A parameter: name, value and child nodes.</summary>
	public class CoSoapNode : ISOAPNode
	{
		internal string Name, Namespace, Type, TypeNamespace;

		internal object value;

		private CoSoapNodes nodes = new CoSoapNodes();

		public object Value
		{
			get { return value; }
		}

		public CoSoapNodes Nodes
		{
			get { return nodes; }
		}

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement(Name, Namespace ?? "");
			if (Type != null)
			{
				string prefix = w.LookupPrefix(TypeNamespace ?? CoEnvelopeClass.XSD);
				if (prefix == null)
				{
					prefix = "t";
					w.WriteAttributeString("xmlns", prefix, null, TypeNamespace);
				}
				w.WriteAttributeString("type", CoEnvelopeClass.XSI, prefix + ":" + Type);
			}
			if (nodes.Count > 0)
				nodes.Write(w);
			else if (value != null)
				w.WriteString(Convert.ToString(value));
			w.WriteEndElement();
		}
	}

	public class CoSoapNodes
	{
		private List<CoSoapNode> items = new List<CoSoapNode>();

		internal int Count
		{
			get { return items.Count; }
		}

		/// <summary>The first node of that name, or null. An empty or null namespace matches any.</summary>
		public CoSoapNode get_ItemByName(string name, string ns)
		{
			foreach (CoSoapNode n in items)
				if (n.Name == name && (string.IsNullOrEmpty(ns) || ns == n.Namespace))
					return n;
			return null;
		}

		public CoSoapNode Create(string name, object value, string ns, string type, string typeNS)
		{
			CoSoapNode n = new CoSoapNode { Name = name, value = value, Namespace = ns, Type = type, TypeNamespace = typeNS };
			items.Add(n);
			return n;
		}

		internal void Clear()
		{
			items.Clear();
		}

		internal void Write(XmlWriter w)
		{
			foreach (CoSoapNode n in items)
				n.Write(w);
		}

		/// <summary>Adds a node for each child element, following href="#id" to the element with that id.</summary>
		internal void Read(XmlElement parent)
		{
			foreach (XmlNode c in parent.ChildNodes)
			{
				XmlElement e = c as XmlElement;
				if (e == null)
					continue;
				XmlElement content = e;
				string href = e.GetAttribute("href");
				if (href.StartsWith("#"))
					content = (XmlElement)e.OwnerDocument.SelectSingleNode("//*[@id='" + href.Substring(1) + "']") ?? e;
				CoSoapNode n = Create(e.LocalName, content.InnerText, e.NamespaceURI == "" ? null : e.NamespaceURI, null, null);
				n.Nodes.Read(content);
			}
		}
	}

	public interface CoEnvelope
	{
		void SetMethod(string name, string ns);

		CoSoapNodes Parameters { get; }

		string Serialize();

		void Parse(object transport, string encoding);

		string MethodName { get; }
	}

	/// <summary>A SOAP-encoded RPC envelope: method element and its parameters.</summary>
	public class CoEnvelopeClass : CoEnvelope
	{
		internal const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
		internal const string ENC = "http://schemas.xmlsoap.org/soap/encoding/";
		internal const string XSI = "http://www.w3.org/2001/XMLSchema-instance";
		internal const string XSD = "http://www.w3.org/2001/XMLSchema";

		private string methodName, methodNamespace;

		private CoSoapNodes parameters = new CoSoapNodes();

		public void SetMethod(string name, string ns)
		{
			methodName = name;
			methodNamespace = ns;
		}

		public CoSoapNodes Parameters
		{
			get { return parameters; }
		}

		public string MethodName
		{
			get { return methodName; }
		}

		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				w.WriteStartElement("S", "Envelope", SOAP);
				w.WriteAttributeString("xmlns", "E", null, ENC);
				w.WriteAttributeString("xmlns", "xsi", null, XSI);
				w.WriteAttributeString("xmlns", "xsd", null, XSD);
				w.WriteStartElement("Body", SOAP);
				w.WriteAttributeString("encodingStyle", SOAP, ENC);
				if (methodName != null)
				{
					w.WriteStartElement(string.IsNullOrEmpty(methodNamespace) ? null : "m", methodName, methodNamespace ?? "");
					parameters.Write(w);
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sb;
		}

		/// <summary>
		/// Reads the response the transport (an HTTPTransportClass or a CoAttachmentManagerClass)
		/// received. The encoding is taken from the document itself.
		/// </summary>
		public void Parse(object transport, string encoding)
		{
			PocketSOAPAttachments.CoAttachmentManagerClass manager = transport as PocketSOAPAttachments.CoAttachmentManagerClass;
			HTTPTransportClass http = (HTTPTransportClass)(manager != null ? manager.Transport : transport);
			byte[] envelope = manager != null ? (byte[])manager.Response[0].body : http.ResponseBody;

			methodName = methodNamespace = null;
			parameters.Clear();
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(new MemoryStream(envelope));
			}
			catch (XmlException)
			{
				if (http.Error != null)
					throw http.Error;
				throw;
			}
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("S", SOAP);
			XmlElement method = (XmlElement)doc.SelectSingleNode("/S:Envelope/S:Body/*", ns);
			if (method == null)
				throw (Exception)http.Error ?? new XmlException("No SOAP body element in the response");
			methodName = method.LocalName;
			methodNamespace = method.NamespaceURI;
			parameters.Read(method);
			if (method.LocalName == "Fault" && method.NamespaceURI == SOAP)
			{
				CoSoapNode code = parameters.get_ItemByName("faultcode", null);
				CoSoapNode text = parameters.get_ItemByName("faultstring", null);
				throw new Exception("SOAP fault " + (code == null ? "" : code.Value) + ": " + (text == null ? "" : text.Value), http.Error);
			}
			if (http.Error != null)
				throw http.Error;
		}
	}
}

namespace PocketSOAPAttachments
{
	using PocketSOAP;

	public enum AttachmentFormat
	{
		attachmentFormatMime,
		SOAPMIMEAttachment = attachmentFormatMime
	}

	public enum TypeNameFormat
	{
		typeNameFormatMime
	}

	public interface ISoapAttachment
	{
		string ContentId { get; set; }
	}

	/// <summary>One MIME part: its Content-Type, Content-ID and body bytes.</summary>
	public class CoSoapAttachment : ISoapAttachment
	{
		public string ContentId { get; set; }

		public string TypeName { get; set; }

		public object body { get; set; }
	}

	public class CoSoapAttachments
	{
		private List<CoSoapAttachment> items = new List<CoSoapAttachment>();

		public int Count
		{
			get { return items.Count; }
		}

		public CoSoapAttachment this[int index]
		{
			get { return items[index]; }
		}

		/// <summary>body is the part's bytes; typeName goes out as its Content-Type as given.</summary>
		public CoSoapAttachment Create(object body, TypeNameFormat format, string typeName)
		{
			CoSoapAttachment a = new CoSoapAttachment { body = body, TypeName = typeName };
			items.Add(a);
			return a;
		}
	}

	public interface CoAttachmentManager
	{
		AttachmentFormat Format { get; set; }

		ISOAPTransport Transport { get; set; }

		CoSoapAttachments Request { get; }

		CoSoapAttachments Response { get; }
	}

	/// <summary>
	/// Sends the envelope with the Request parts through the wrapped HTTP transport and splits the
	/// answer into Response: part 0 the envelope, then each attachment.
	/// </summary>
	public class CoAttachmentManagerClass : CoAttachmentManager, ISOAPTransport
	{
		private CoSoapAttachments request = new CoSoapAttachments();

		private CoSoapAttachments response;

		public AttachmentFormat Format { get; set; }

		public ISOAPTransport Transport { get; set; }

		public CoSoapAttachments Request
		{
			get { return request; }
		}

		public CoSoapAttachments Response
		{
			get { return response; }
		}

		public void Send(string endpoint, string envelope)
		{
			HTTPTransportClass http = (HTTPTransportClass)Transport;
			if (request.Count == 0)
			{
				http.Send(endpoint, envelope);
			}
			else
			{
				string boundary = "MIME_boundary_" + Guid.NewGuid().ToString("N");
				string start = "<" + Guid.NewGuid().ToString("N") + "@envelope>";
				MemoryStream m = new MemoryStream();
				WritePart(m, boundary, "text/xml; charset=utf-8", start, Encoding.UTF8.GetBytes(envelope));
				for (int i = 0; i < request.Count; i++)
				{
					string id = request[i].ContentId ?? Guid.NewGuid().ToString("N");
					WritePart(m, boundary, request[i].TypeName, id.StartsWith("<") ? id : "<" + id + ">", (byte[])request[i].body);
				}
				WriteText(m, "--" + boundary + "--\r\n");
				http.Post(endpoint, "multipart/related; type=\"text/xml\"; boundary=\"" + boundary + "\"; start=\"" + start + "\"", m.ToArray());
			}

			response = new CoSoapAttachments();
			string boundaryParam = Parameter(http.ResponseType, "boundary");
			if (http.ResponseType == null || !http.ResponseType.Trim().StartsWith("multipart/related", StringComparison.OrdinalIgnoreCase) || boundaryParam == null)
			{
				response.Create(http.ResponseBody, TypeNameFormat.typeNameFormatMime, http.ResponseType);
				return;
			}
			byte[] body = http.ResponseBody;
			byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundaryParam);
			// The first delimiter may open the body without a preceding CRLF.
			int pos = IndexOf(body, Encoding.ASCII.GetBytes("--" + boundaryParam), 0);
			while (pos >= 0)
			{
				pos = IndexOf(body, Encoding.ASCII.GetBytes("\n"), pos) + 1;
				int headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), pos);
				if (pos <= 0 || headersEnd < 0)
					break;
				int next = IndexOf(body, delimiter, headersEnd);
				if (next < 0)
					break;
				CoSoapAttachment part = response.Create(null, TypeNameFormat.typeNameFormatMime, null);
				foreach (string line in Encoding.UTF8.GetString(body, pos, headersEnd - pos).Split('\n'))
				{
					int colon = line.IndexOf(':');
					if (colon < 0)
						continue;
					string name = line.Substring(0, colon).Trim();
					if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
						part.TypeName = line.Substring(colon + 1).Trim();
					else if (string.Equals(name, "Content-ID", StringComparison.OrdinalIgnoreCase))
						part.ContentId = line.Substring(colon + 1).Trim();
				}
				byte[] content = new byte[next - headersEnd - 4];
				Array.Copy(body, headersEnd + 4, content, 0, content.Length);
				part.body = content;
				pos = next + delimiter.Length;
				if (pos + 1 < body.Length && body[pos] == '-' && body[pos + 1] == '-')
					break;
			}
		}

		private static void WritePart(MemoryStream m, string boundary, string type, string id, byte[] body)
		{
			WriteText(m, "--" + boundary + "\r\nContent-Type: " + type + "\r\nContent-ID: " + id + "\r\n\r\n");
			m.Write(body, 0, body.Length);
			WriteText(m, "\r\n");
		}

		private static void WriteText(MemoryStream m, string s)
		{
			byte[] b = Encoding.UTF8.GetBytes(s);
			m.Write(b, 0, b.Length);
		}

		/// <summary>A parameter of a header value such as boundary="x", without its quotes.</summary>
		private static string Parameter(string header, string name)
		{
			if (header == null)
				return null;
			foreach (string p in header.Split(';'))
			{
				int eq = p.IndexOf('=');
				if (eq > 0 && string.Equals(p.Substring(0, eq).Trim(), name, StringComparison.OrdinalIgnoreCase))
					return p.Substring(eq + 1).Trim().Trim('"');
			}
			return null;
		}

		private static int IndexOf(byte[] data, byte[] pattern, int from)
		{
			for (int i = from; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
					j++;
				if (j == pattern.Length)
					return i;
			}
			return -1;
		}
	}
}
