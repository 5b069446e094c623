/*
 * Callback contract for incoming SMS, incoming MMS and delivery statuses, each passed with service
 * address and route id, and with end-user address and priority for messages.
 */
namespace hr.brarerix.mgw.client.message.notification
{
	public interface MessageListener
	{
		void smsReceived(SmsMessage smsMessage, string endUserAddress, string serviceAddress, Priority priority, string routeId);
		void mmsReceived(MmsMessage mmsMessage, string endUserAddress, string serviceAddress, Priority priority, string routeId);
		void deliveryStatusReceived(string messageId, DeliveryStatusInfo deliveryStatusInfo, string serviceAddress, string routeId);
	}
}
