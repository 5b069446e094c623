// Stand-in for WSE 3.0 (Microsoft.Web.Services3: EndpointReference, SoapReceivers) and the HttpSys
// receiver sample (Microsoft.Samples.HttpSys: ReceiverProp, ReceiverResolver, WsdlEnabledReceiver),
// with only the members NotificationManager2 calls. SoapReceivers.Add listens with HttpListener at
// the endpoint's URL; each SOAP 1.1 RPC/encoded POST to a URL registered through ReceiverResolver is
// read into the parameters of the receiver type's method carrying its SOAPAction (SoapRpcMethod on
// the interfaces it implements), the method runs on a new receiver instance, and an empty RPC
// response or a SOAP fault with the exception's message goes back.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Samples.HttpSys;
using Microsoft.Web.Services3.Addressing;

namespace Microsoft.Web.Services3.Addressing
{
	public class EndpointReference
	{
		internal readonly Uri Address;

		public EndpointReference(Uri address)
		{
			Address = address;
		}
	}
}

namespace Microsoft.Web.Services3.Messaging
{
	public static class SoapReceivers
	{
		/// <summary>
		/// Listens at the endpoint's port and path on this machine, under both 127.0.0.1 and localhost.
		/// </summary>
		public static void Add(EndpointReference to, WsdlEnabledReceiver receiver)
		{
			string path = to.Address.AbsolutePath.TrimEnd('/') + "/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + to.Address.Port + path);
			listener.Prefixes.Add("http://localhost:" + to.Address.Port + path);
			listener.Start();
			Thread loop = new Thread(delegate() {
				while (true) {
					HttpListenerContext context = listener.GetContext();
					ThreadPool.QueueUserWorkItem(delegate { receiver.Receive(to.Address, context); });
				}
			});
			loop.IsBackground = true;
			loop.Start();
		}
	}
}

namespace Microsoft.Samples.HttpSys
{
	public class ReceiverProp
	{
		public string Action { get; set; }
		public string Location { get; set; }
	}

	public static class ReceiverResolver
	{
		private static ArrayList receivers = ArrayList.Synchronized(new ArrayList());

		/// <summary>
		/// Every registration is kept, so one name may be registered for several locations.
		/// </summary>
		public static void RegisterReceiver(string name, ReceiverProp prop)
		{
			receivers.Add(prop);
		}

		internal static bool IsRegistered(Uri location)
		{
			foreach (ReceiverProp prop in receivers.ToArray()) {
				if (new Uri(prop.Location) == location) {
					return true;
				}
			}
			return false;
		}
	}

	public class WsdlEnabledReceiver
	{
		private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string EncodingNs = "http://schemas.xmlsoap.org/soap/encoding/";
		private readonly Type type;

		public WsdlEnabledReceiver(Type type)
		{
			this.type = type;
		}

		internal void Receive(Uri location, HttpListenerContext context)
		{
			try {
				string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
				if (!ReceiverResolver.IsRegistered(location)) {
					throw new InvalidOperationException("No receiver registered at " + location);
				}
				MethodInfo method = null;
				SoapRpcMethodAttribute rpc = null;
				foreach (Type contract in type.GetInterfaces()) {
					InterfaceMapping map = type.GetInterfaceMap(contract);
					for (int i = 0; i < map.InterfaceMethods.Length; i++) {
						SoapRpcMethodAttribute a = (SoapRpcMethodAttribute) Attribute.GetCustomAttribute(
							map.InterfaceMethods[i], typeof(SoapRpcMethodAttribute));
						if (a != null && a.Action == action) {
							method = map.TargetMethods[i];
							rpc = a;
						}
					}
				}
				if (method == null) {
					throw new InvalidOperationException(type.FullName + " has no method for SOAPAction '" + action + "'");
				}
				ParameterInfo[] parameters = method.GetParameters();
				XmlReflectionMember[] members = new XmlReflectionMember[parameters.Length];
				for (int i = 0; i < parameters.Length; i++) {
					members[i] = new XmlReflectionMember();
					members[i].MemberName = parameters[i].Name;
					members[i].MemberType = parameters[i].ParameterType;
				}
				string element = String.IsNullOrEmpty(rpc.RequestElementName) ? method.Name : rpc.RequestElementName;
				XmlMembersMapping mapping = new SoapReflectionImporter().ImportMembersMapping(element, rpc.RequestNamespace, members);
				XmlSerializer serializer = XmlSerializer.FromMappings(new XmlMapping[] { mapping })[0];

				object[] values;
				using (XmlReader reader = XmlReader.Create(context.Request.InputStream)) {
					reader.MoveToContent();
					reader.ReadStartElement("Envelope", SoapNs);
					reader.MoveToContent();
					if (reader.IsStartElement("Header", SoapNs)) {
						reader.Skip();
						reader.MoveToContent();
					}
					reader.ReadStartElement("Body", SoapNs);
					reader.MoveToContent();
					values = (object[]) serializer.Deserialize(reader, EncodingNs);
				}
				method.Invoke(Activator.CreateInstance(type), values);
				string response = String.IsNullOrEmpty(rpc.ResponseElementName) ? method.Name + "Response" : rpc.ResponseElementName;
				Reply(context, 200, delegate(XmlWriter w) {
					w.WriteStartElement("tns", response, rpc.ResponseNamespace);
					w.WriteEndElement();
				});
			} catch (Exception e) {
				string message = (e is TargetInvocationException ? e.InnerException : e).Message;
				Reply(context, 500, delegate(XmlWriter w) {
					w.WriteStartElement("soap", "Fault", SoapNs);
					w.WriteElementString("faultcode", "soap:Server");
					w.WriteElementString("faultstring", message);
					// An empty detail marks the fault as the body's, not a header's (SOAP 1.1).
					w.WriteElementString("detail", "");
					w.WriteEndElement();
				});
			}
		}

		private delegate void BodyWriter(XmlWriter writer);

		private static void Reply(HttpListenerContext context, int status, BodyWriter body)
		{
			MemoryStream buffer = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) })) {
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				body(w);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = buffer.Length;
			context.Response.OutputStream.Write(buffer.GetBuffer(), 0, (int) buffer.Length);
			context.Response.Close();
		}
	}
}
