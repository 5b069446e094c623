/*
 * Starts local SMS and MMS notification listeners on ports read from app settings. It then creates
 * a messaging client and registers a MessageListener for any registration identifier, so incoming
 * notifications get printed. The listeners are started before the registration, and the ports are
 * passed on as the raw setting strings.
 */
using System.Configuration;
using hr.brarerix.mgw.client.message.notification;

namespace Samples
{
    class MessageNotificationLocal
    {

        public MessageNotificationLocal() {
            // We know expect messages on local ports
            string SMS_PORT = ConfigurationManager.AppSettings["sms.notification.port"];
            string MMS_PORT = ConfigurationManager.AppSettings["mms.notification.port"];

            NotificationManager2.getManager().StartLocalMmListener(MMS_PORT);
            NotificationManager2.getManager().StartLocalSmsListener(SMS_PORT);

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
