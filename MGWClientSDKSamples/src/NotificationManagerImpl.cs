using System.Configuration;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;
using hr.brarerix.mgw.client.security;

namespace MGWClientSDKSamples
{
    /// <summary>
    /// The plug-in the notification web application loads by its NotificationManagerAssembly and
    /// NotificationManagerClass settings. The gateway's port URLs and account are read from the
    /// same appSettings.
    /// </summary>
    public class NotificationManagerImpl : NotificationManager
    {
        private MessageManagerImpl manager = new MessageManagerImpl();
        private MessageListener listener = new MessageListenerImpl();

        public NotificationManagerImpl()
        {
            SingleRouteCredentialsHandler credentials = new SingleRouteCredentialsHandler();
            credentials.Username = ConfigurationManager.AppSettings["RouteUsername"];
            credentials.Password = ConfigurationManager.AppSettings["RoutePassword"];
            manager.RouteCredentialsHandler = credentials;
            manager.SendMessagePortUrl = ConfigurationManager.AppSettings["SendMessagePortUrl"];
            manager.ReceiveMessagePortUrl = ConfigurationManager.AppSettings["ReceiveMessagePortUrl"];
        }

        public MessageManager messageManager { get { return manager; } }

        public MessageListener messageListener { get { return listener; } }
    }
}
