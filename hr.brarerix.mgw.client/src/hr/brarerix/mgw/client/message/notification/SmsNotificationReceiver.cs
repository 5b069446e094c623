/*
 * Web service endpoint for Parlay X SMS notifications that passes each incoming call, with its
 * arguments unchanged, to the shared NotificationManager2 instance. It holds no state, and no
 * exceptions are caught here, so any failure in the manager reaches the web service caller.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using org.csapi.www.schema.parlayx.sms.v1_0.notification;
using org.csapi.www.schema.parlayx.mm.v1_0.notification;
using hr.brarerix.mgw.client.message.notification;
using org.csapi.www.schema.parlayx.common.v1_0;

namespace hr.brarerix.mgw.client.message.notification
{
	[WebService(
	Name="SmsNotification",
	Namespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification")
	]
	public class SmsNotificationReceiver: ISmsNotificationBinding, INotificationExtensionBinding
	{
		public void notifySmsReception(string registrationIdentifier, 
			string smsServiceActivationNumber, EndUserIdentifier senderAddress, 
			string message)
		{
			// Manager lookup happens on every call instead of being cached in a field.
			NotificationManager2.getManager().
				notifySmsReception(registrationIdentifier, 	smsServiceActivationNumber, 
				senderAddress, message);
		}

		public void notifyLongSmsReception(string registrationIdentifier,
			string smsServiceActivationNumber, string senderAddress,
			string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum)
		{
			// Long SMS segments pushed to the same local SMS listener go the same way.
			NotificationManager2.getManager().notifyLongSmsReception(registrationIdentifier,
				smsServiceActivationNumber, senderAddress, message, sarMsgRefNum,
				sarTotalSegments, sarSegmentSeqNum);
		}
	}

}
