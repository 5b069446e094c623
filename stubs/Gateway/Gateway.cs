// Stands in for the operator's Parlay X messaging gateway, the server every SDK manager calls.
// This file is its HTTP and SOAP side: an HttpListener on 127.0.0.1 serving every port under one
// base URL, HTTP Basic checked against the config's accounts, RPC/encoded SOAP read and written
// with the same declarations the SDK's proxies use, SOAP with MIME attachments for the MM
// sendMessage and getMessage, and SOAP faults whose detail carries exceptionName and faultData.
// Run: mono stubs/Gateway/bin/Debug/net48/Gateway.exe [config]   (default: gateway.config beside it)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0;
using org.csapi.www.schema.parlayx.payment.v1_0.service;
using org.csapi.www.schema.parlayx.sms.v1_0;
using org.csapi.www.schema.parlayx.terminal_location.v1_0;

namespace Gateway
{
	public partial class Gateway
	{
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string EncNs = "http://schemas.xmlsoap.org/soap/encoding/";
		const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
		const string MmNs = "http://www.csapi.org/wsdl/parlayx/mm";
		static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

		// The port names the managers append to their ServerURL, and the proxy declaring each port's operations.
		static readonly Dictionary<string, Type> Ports = new Dictionary<string, Type> {
			{ "SendSmsPort", typeof(SendSmsBinding) }, { "SendSmsExtensionPort", typeof(SendSmsExtensionBinding) },
			{ "ReceiveSmsPort", typeof(ReceiveSmsBinding) }, { "SendMessagePort", typeof(SendMessageBinding) },
			{ "SendMessageExtensionPort", typeof(SendMessageBinding) }, { "ReceiveMessagePort", typeof(ReceiveMessageBinding) },
			{ "AmountChargingPort", typeof(AmountChargingBinding) }, { "VolumeChargingPort", typeof(VolumeChargingBinding) },
			{ "ReserveAmountChargingPort", typeof(ReserveAmountChargingBinding) }, { "ReserveVolumeChargingPort", typeof(ReserveVolumeChargingBinding) },
			{ "MobileTerminalLocationPort", typeof(MobileTerminalLocationService) } };

		HttpListener listener;

		/// <summary>The base URL the ports are served under, ending with '/'.</summary>
		public string BaseUrl { get; private set; }

		public static void Main(string[] args)
		{
			Gateway g = Start(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway.config"), 0);
			Console.WriteLine("Parlay X gateway stand-in listening on " + g.BaseUrl);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Loads the config and starts listening; a port other than 0 replaces the config's one.</summary>
		public static Gateway Start(string configPath, int port)
		{
			Gateway g = new Gateway();
			g.Load(configPath);
			g.BaseUrl = port == 0 ? g.listenUrl : new UriBuilder(g.listenUrl) { Port = port }.Uri.ToString();
			g.listener = new HttpListener();
			g.listener.Prefixes.Add(g.BaseUrl);
			g.listener.Start();
			new Thread(g.Accept) { IsBackground = true }.Start();
			return g;
		}

		public void Stop()
		{
			listener.Close();
		}

		void Accept()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				new Thread(() => Handle(ctx)) { IsBackground = true }.Start();
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			HttpListenerResponse resp = ctx.Response;
			string contentType = "text/xml; charset=utf-8";
			byte[] answer;
			try
			{
				if (!Authorized(ctx.Request.Headers["Authorization"]))
				{
					resp.StatusCode = 401;
					resp.AddHeader("WWW-Authenticate", "Basic realm=\"gateway\"");
					resp.Close();
					return;
				}
				MemoryStream body = new MemoryStream();
				ctx.Request.InputStream.CopyTo(body);
				List<Part> parts = new List<Part>();
				byte[] envelope = ReadParts(ctx.Request.ContentType, body.ToArray(), parts);
				string path = ctx.Request.Url.AbsolutePath;
				string port = path.Substring(path.LastIndexOf('/') + 1);
				string action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim().Trim('"');
				Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + port + " " + action);
				answer = Dispatch(port, action, envelope, parts, ref contentType);
			}
			catch (Exception e)
			{
				GatewayFault f = e as GatewayFault ?? new GatewayFault("ServiceException", e.Message);
				Console.WriteLine("  fault " + f.Name + ": " + f.Message);
				resp.StatusCode = 500;
				answer = Envelope(w => {
					w.WriteStartElement("soap", "Fault", SoapNs);
					w.WriteElementString("faultcode", "soap:Server");
					w.WriteElementString("faultstring", f.Name + ": " + f.Message);
					w.WriteStartElement("detail");
					w.WriteElementString("exceptionName", "org.csapi.www.schema.parlayx.common.v1_0." + f.Name);
					w.WriteElementString("faultData", f.Message);
					w.WriteEndElement();
					w.WriteEndElement();
				});
			}
			resp.ContentType = contentType;
			resp.ContentLength64 = answer.Length;
			resp.OutputStream.Write(answer, 0, answer.Length);
			resp.Close();
		}

		bool Authorized(string header)
		{
			if (header == null || !header.StartsWith("Basic ")) return false;
			string pair = Encoding.ASCII.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
			int colon = pair.IndexOf(':');
			string password;
			return colon >= 0 && accounts.TryGetValue(pair.Substring(0, colon), out password) && password == pair.Substring(colon + 1);
		}

		byte[] Dispatch(string port, string action, byte[] envelope, List<Part> parts, ref string contentType)
		{
			// The MM sendMessage and getMessage come as hand-built or PocketSOAP envelopes, possibly
			// with MIME parts, and are read and answered here directly.
			if (action == "SendMessage#sendMessage")
			{
				XElement call = Call(envelope);
				EndUserIdentifier[] dest = Deref(call, Arg(call, "destinationAddressSet")).Elements()
					.Select(i => new EndUserIdentifier { value = Deref(call, i).Elements().First().Value }).ToArray();
				string text = Value(call, "priority");
				MessagePriority priority = string.IsNullOrEmpty(text) ? MessagePriority.Default : (MessagePriority)Enum.Parse(typeof(MessagePriority), text.Trim());
				int count;
				string id = SendMessage(dest, Value(call, "senderAddress"), Value(call, "subject"), priority, parts, out count);
				return Envelope(w => {
					w.WriteStartElement("m", "sendMessageResponse", MmNs);
					w.WriteStartElement("result");
					if (port == "SendMessageExtensionPort")
					{
						string ns = typeof(SendResultType).GetCustomAttribute<SoapTypeAttribute>().Namespace;
						w.WriteAttributeString("xmlns", "r", null, ns);
						w.WriteAttributeString("xsi", "type", XsiNs, "r:SendResultType");
						TypedElement(w, "requestIdentifier", "xsd:string", id);
						TypedElement(w, "count", "xsd:int", count.ToString());
					}
					else
					{
						w.WriteAttributeString("xsi", "type", XsiNs, "xsd:string");
						w.WriteString(id);
					}
					w.WriteEndElement();
					w.WriteEndElement();
				}, true);
			}
			if (action == "ReceiveMessage#getMessage")
			{
				List<Part> stored = GetMessage(Value(Call(envelope), "messageRefIdentifier"));
				string boundary = "gateway-" + Guid.NewGuid().ToString("N");
				contentType = "multipart/related; type=\"text/xml\"; boundary=\"" + boundary + "\"; start=\"<envelope>\"";
				MemoryStream m = new MemoryStream();
				Write(m, "--" + boundary + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-ID: <envelope>\r\n\r\n");
				byte[] env = Envelope(w => { w.WriteStartElement("m", "getMessageResponse", MmNs); w.WriteEndElement(); }, true);
				m.Write(env, 0, env.Length);
				foreach (Part p in stored)
				{
					Write(m, "\r\n--" + boundary + "\r\nContent-Type: " + p.ContentType + (p.ContentId == null ? "" : "\r\nContent-ID: " + p.ContentId) + "\r\n\r\n");
					m.Write(p.Body, 0, p.Body.Length);
				}
				Write(m, "\r\n--" + boundary + "--\r\n");
				return m.ToArray();
			}

			// Every other operation: the request is read and the answer written with serializers
			// built from the proxy method that carries this SOAPAction.
			Type proxy;
			if (!Ports.TryGetValue(port, out proxy)) throw new GatewayFault("ServiceException", "no port " + port);
			MethodInfo method = proxy.GetMethods().FirstOrDefault(x => {
				SoapRpcMethodAttribute a = x.GetCustomAttribute<SoapRpcMethodAttribute>();
				return a != null && a.Action == action;
			});
			if (method == null) throw new GatewayFault("ServiceException", "no operation " + action + " at " + port);
			XmlSerializer[] s = Serializers(proxy, method);
			XmlReader r = XmlReader.Create(new MemoryStream(envelope), new XmlReaderSettings { IgnoreWhitespace = true });
			r.MoveToContent();
			r.ReadStartElement("Envelope", SoapNs);
			r.MoveToContent();
			if (r.LocalName == "Header") { r.Skip(); r.MoveToContent(); }
			r.ReadStartElement("Body", SoapNs);
			r.MoveToContent();
			object[] args = (object[])s[0].Deserialize(r);
			object result = Invoke(port, method.Name, args);
			return Envelope(w => {
				w.WriteAttributeString("soap", "encodingStyle", SoapNs, EncNs);
				s[1].Serialize(w, method.ReturnType == typeof(void) ? new object[0] : new object[] { result });
			});
		}

		static XmlSerializer[] Serializers(Type proxy, MethodInfo method)
		{
			SoapRpcMethodAttribute rpc = method.GetCustomAttribute<SoapRpcMethodAttribute>();
			SoapReflectionImporter importer = new SoapReflectionImporter();
			foreach (SoapIncludeAttribute include in proxy.GetCustomAttributes(typeof(SoapIncludeAttribute), true))
				importer.IncludeType(include.Type);
			XmlReflectionMember[] ins = method.GetParameters().Select(p => new XmlReflectionMember {
				MemberName = p.Name, MemberType = p.ParameterType, SoapAttributes = new SoapAttributes(p) }).ToArray();
			XmlReflectionMember[] outs = method.ReturnType == typeof(void) ? new XmlReflectionMember[0] : new[] { new XmlReflectionMember {
				MemberName = method.Name + "Result", MemberType = method.ReturnType, SoapAttributes = new SoapAttributes(method.ReturnTypeCustomAttributes) } };
			return XmlSerializer.FromMappings(new XmlMapping[] {
				importer.ImportMembersMapping(method.Name, rpc.RequestNamespace, ins, true, true),
				importer.ImportMembersMapping(method.Name + "Response", rpc.ResponseNamespace, outs, true, true) });
		}

		static byte[] Envelope(Action<XmlWriter> body, bool encoded = false)
		{
			MemoryStream m = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(m, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
			{
				w.WriteStartDocument();
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteAttributeString("xmlns", "soapenc", null, EncNs);
				w.WriteAttributeString("xmlns", "xsi", null, XsiNs);
				w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
				w.WriteStartElement("soap", "Body", SoapNs);
				if (encoded) w.WriteAttributeString("soap", "encodingStyle", SoapNs, EncNs);
				body(w);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return m.ToArray();
		}

		static void TypedElement(XmlWriter w, string name, string type, string value)
		{
			w.WriteStartElement(name);
			w.WriteAttributeString("xsi", "type", XsiNs, type);
			w.WriteString(value);
			w.WriteEndElement();
		}

		static void Write(Stream s, string text)
		{
			byte[] b = Latin1.GetBytes(text);
			s.Write(b, 0, b.Length);
		}

		// The RPC element inside the Body of a hand-read request.
		static XElement Call(byte[] envelope)
		{
			XElement body = XDocument.Load(new MemoryStream(envelope)).Root.Elements().First(e => e.Name.LocalName == "Body");
			return body.Elements().First();
		}

		static XElement Arg(XElement call, string name)
		{
			return call.Elements().FirstOrDefault(e => e.Name.LocalName == name);
		}

		static string Value(XElement call, string name)
		{
			XElement e = Arg(call, name);
			return e == null ? null : Deref(call, e).Value;
		}

		// Follows a SOAP-encoded multi-reference (href="#id") to the element carrying that id.
		static XElement Deref(XElement call, XElement e)
		{
			string href = (string)e.Attribute("href");
			return href == null ? e : call.Parent.Descendants().First(x => (string)x.Attribute("id") == href.Substring(1));
		}

		// Splits a multipart/related (SOAP with attachments) body into the root envelope and the
		// further parts; any other body is the envelope itself.
		static byte[] ReadParts(string contentType, byte[] body, List<Part> parts)
		{
			if (contentType == null || !contentType.TrimStart().StartsWith("multipart/related", StringComparison.OrdinalIgnoreCase)) return body;
			string boundary = Param(contentType, "boundary"), start = Param(contentType, "start");
			string all = Latin1.GetString(body), delimiter = "--" + boundary;
			byte[] root = null;
			int pos = all.IndexOf(delimiter);
			while (pos >= 0 && string.CompareOrdinal(all, pos + delimiter.Length, "--", 0, 2) != 0)
			{
				int from = all.IndexOf("\r\n", pos) + 2;
				int next = all.IndexOf("\r\n" + delimiter, from);
				int headEnd = all.IndexOf("\r\n\r\n", from - 2);
				if (next < 0 || headEnd < 0) break;
				Part part = new Part { Body = Latin1.GetBytes(all.Substring(headEnd + 4, next - headEnd - 4)) };
				foreach (string line in all.Substring(from, Math.Max(0, headEnd - from)).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
				{
					int colon = line.IndexOf(':');
					string name = line.Substring(0, colon).Trim(), value = line.Substring(colon + 1).Trim();
					if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) part.ContentType = value;
					if (name.Equals("Content-ID", StringComparison.OrdinalIgnoreCase)) part.ContentId = value;
				}
				if (root == null && (start == null || (part.ContentId ?? "").Trim('<', '>') == start.Trim('<', '>'))) root = part.Body;
				else parts.Add(part);
				pos = next + 2;
			}
			return root;
		}

		static string Param(string header, string name)
		{
			Match m = Regex.Match(header, @"(^|;)\s*" + name + @"\s*=\s*(""(?<v>[^""]*)""|(?<v>[^;\s]*))", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups["v"].Value : null;
		}
	}

	/// <summary>A MIME part of a message: its Content-Type and Content-ID as received, and its body.</summary>
	public class Part
	{
		public string ContentType, ContentId;
		public byte[] Body;
	}

	/// <summary>A fault the gateway answers with; Name is the exception name put in the detail.</summary>
	public class GatewayFault : Exception
	{
		public readonly string Name;

		public GatewayFault(string name, string message) : base(message)
		{
			Name = name;
		}
	}
}
