// Stands in for the operator's Parlay X messaging gateway, the server every SDK manager calls.
// This file is how it pushes notifications: SOAP RPC/encoded POSTs with the actions and
// namespaces of the SDK's notification interfaces (ISmsNotificationBinding,
// IMmNotificationBinding, INotificationExtensionBinding).
using System.Web.Services.Protocols;
using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0;

namespace Gateway
{
	[System.Web.Services.WebServiceBinding(Name = "SmsNotificationBinding", Namespace = "http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification")]
	public class Notifier : SoapHttpClientProtocol
	{
		[SoapRpcMethod("SmsNotification#notifySmsReception", RequestNamespace = "http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification", ResponseNamespace = "http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification")]
		public void notifySmsReception(string registrationIdentifier, string smsServiceActivationNumber, EndUserIdentifier senderAddress, string message)
		{
			Invoke("notifySmsReception", new object[] { registrationIdentifier, smsServiceActivationNumber, senderAddress, message });
		}

		[SoapRpcMethod("MmNotification#notifyMessageReception", RequestNamespace = "http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification", ResponseNamespace = "http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification")]
		public void notifyMessageReception(string registrationIdentifier, MessageRef messageRef)
		{
			Invoke("notifyMessageReception", new object[] { registrationIdentifier, messageRef });
		}

		[SoapRpcMethod("NotificationExtension#notifyLongSmsReception", RequestNamespace = "http://mgw-vendor.example/wsdl/parlayx/v1_0/notification", ResponseNamespace = "http://mgw-vendor.example/wsdl/parlayx/v1_0/notification")]
		public void notifyLongSmsReception(string registrationIdentifier, string smsServiceActivationNumber, string senderAddress, string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum)
		{
			Invoke("notifyLongSmsReception", new object[] { registrationIdentifier, smsServiceActivationNumber, senderAddress, message, sarMsgRefNum, sarTotalSegments, sarSegmentSeqNum });
		}
	}
}
