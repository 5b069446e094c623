/*
 * Route-scoped message operations: a send to many end users returns a string id, which the two
 * lookups use to fetch delivery status and attachments.
 */
namespace hr.brarerix.mgw.client.message
{
	public interface MessageManager
	{
		string sendMessage(string routeId, Message message, string serviceAddress, string[] endUserAddresses, Priority priority, string charging);

		DeliveryStatusInfo[] getMessageDeliveryStatus(string routeId, string messageId);

		Attachment[] getMessageAttachment(string routeId, string messageId);
	}
}
