/*
 * Exposes a web service that accepts message reception notifications and hands each one,
 * unchanged, to a shared manager.
 */
namespace hr.brarerix.mgw.client.message.notification
{
	using System.Web;
	using System.Web.Services;
	using System.Web.Services.Protocols;

	/// <summary>
	/// The service name and namespace define the SOAP contract that senders target.
	/// </summary>
	[WebService(Name="MmNotification", Namespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification")]
	public class MmNotificationReceiver : org.csapi.www.schema.parlayx.mm.v1_0.notification.IMmNotificationBinding
	{
		#region IMmNotificationBinding 成员
		/// <remarks/>
		public void notifyMessageReception(string registrationIdentifier, org.csapi.www.schema.parlayx.mm.v1_0.MessageRef messageRef) 
		{
            // Any exception thrown by the manager goes back to the caller as a SOAP fault.
            NotificationManager2.getManager().notifyMessageReception(registrationIdentifier, messageRef);
		}
		
		#endregion
	}
}
