using System.Configuration;
using hr.brarerix.mgw.client.message.notification;

namespace Samples
{
    /// <summary>
    /// Same registration as the local variant, but notification endpoints come from the named
    /// configuration file instead of local ports.
    /// </summary>
    class MessageNotificationRemote
    {

        public MessageNotificationRemote()
        {
            // We know expect messages on remote configuration

            // The GW sends outgoing events to the Configuration ! and NOT to the ports mentioned on the statistics
            // site. These post urls, user/password and outgoing use of mm requests of /sms/ and /mms/ must be configured
            // through the statistics site. The configuration description is available in the SDK documentation.
            // The outgoing settings are to be configured unter "Notification Settings", "Normal User Notifications"
            NotificationManager2.getManager().StartRemoteListeners("Samples.exe.config");

            // service connection infos
            var serviceUrl = ConfigurationManager.AppSettings.Get("mm.service-url");
            var username = ConfigurationManager.AppSettings.Get("mm.username");
            var password = ConfigurationManager.AppSettings.Get("mm.password");

            // create message manager
            hr.brarerix.mgw.client.message.MessageManager2 msgManager = new hr.brarerix.mgw.client.message.MessageManager2Impl(serviceUrl, username, password);

            // create listener that will handle messages
            var listener = new MessageListener();

            // register listener
            msgManager.registerMessageListener(hr.brarerix.mgw.client.message.MessageManager2.REG_ID_ANY, listener);
        }

    }


}
