/*
 * Pairs a message manager with a message listener under one interface.
 */
namespace hr.brarerix.mgw.client.message.notification
{
	public interface NotificationManager
	{
		MessageManager messageManager { get; }
		MessageListener messageListener { get; }
	}
}
