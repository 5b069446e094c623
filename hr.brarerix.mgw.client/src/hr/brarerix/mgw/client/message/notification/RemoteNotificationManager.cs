using System;
using hr.brarerix.mgw.client.message;

namespace hr.brarerix.mgw.client.message.notification
{

    /// <summary>
    /// <p>
    /// Instances of this class are automatically created in Web application that vendor is using to process
    /// callbacks from mGain2 server.
    /// </p>
    /// <p>
    /// This class must be public and it must include default (no-arguments) public
    /// constructor to enable instantiation of instances by .
    /// </p> 
    /// </summary>
    [Serializable]
    [System.Runtime.Remoting.Metadata.SoapType(XmlNamespace = "http://hr.brarerix.mgw.client.message.notification/NotificationManager")]
    public class RemoteNotificationManager : MarshalByRefObject,
      org.csapi.www.schema.parlayx.sms.v1_0.notification.ISmsNotificationBinding,
        org.csapi.www.schema.parlayx.mm.v1_0.notification.IMmNotificationBinding,
        org.csapi.www.schema.parlayx.mm.v1_0.notification.INotificationExtensionBinding
    {

        /// <summary>
        /// Each callback forwards to the shared NotificationManager2 instance, so the remoting
        /// object itself keeps no state.
        /// </summary>
        public void notifySmsReception(String registrationIdentifier, String smsServiceActivationNumber, org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier senderAddress, string message)
        {
            NotificationManager2.getManager().notifySmsReception(registrationIdentifier, smsServiceActivationNumber, senderAddress, message);
        }
        /// <summary>
        /// The namespace text is spelled differently from the class-level SoapType namespace.
        /// Clients depend on this exact string, so it must not be corrected.
        /// </summary>
        [System.Runtime.Remoting.Metadata.SoapMethod(XmlNamespace = "http://hr.brarerix.mgw.client.message.notificatioin/NotificationManager#notifyMessageReception")]
        public void notifyMessageReception(String registrationIdentifier, org.csapi.www.schema.parlayx.mm.v1_0.MessageRef messageRef)
        {
            NotificationManager2.getManager().notifyMessageReception(registrationIdentifier, messageRef);
        }

        /// <summary>
        /// The segmentation fields are passed through unchanged; reassembly, if any, happens in
        /// NotificationManager2.
        /// </summary>
        public void notifyLongSmsReception(String registrationIdentifier, String smsServiceActivationNumber, String senderAddress, string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum)
        {
            NotificationManager2.getManager().notifyLongSmsReception(registrationIdentifier, smsServiceActivationNumber, senderAddress, message, sarMsgRefNum, sarTotalSegments, sarSegmentSeqNum);
        }
    }
}
