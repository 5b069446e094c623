// TEMPORARY compile scaffold: replaced by the real stand-in (issue 7).
using System;
namespace Microsoft.Web.Services3.Addressing { public class EndpointReference { public EndpointReference(Uri address) { } } }
namespace Microsoft.Web.Services3.Messaging { public static class SoapReceivers { public static void Add(Microsoft.Web.Services3.Addressing.EndpointReference to, object receiver) { throw new NotImplementedException(); } } }
namespace Microsoft.Samples.HttpSys {
	public class ReceiverProp { public string Action { get; set; } public string Location { get; set; } }
	public static class ReceiverResolver { public static void RegisterReceiver(string name, ReceiverProp prop) { } }
	public class WsdlEnabledReceiver { public WsdlEnabledReceiver(Type type) { } }
}
