using System;
using System.Web;
using System.Web.Services;
using System.Web.Configuration;

using org.csapi.www.schema.parlayx.mm.v1_0.notification;

namespace hr.brarerix.mgw.client.message.notification
{    
    /// <summary>
    /// Класа NotificationExtensionBinding implementira ParlayX SMS, asinhroni interfejs (metode).
    /// </summary>
    
     [WebServiceBinding(Name="NotificationExtensionBinding", Namespace="http://mgw-vendor.example/wsdl/parlayx/v1_0/notification")]
     [WebService(Namespace="http://mgw-vendor.example/wsdl/parlayx/v1_0/notification")]
    public class NotificationExtensionBinding : System.Web.Services.WebService, INotificationExtensionBinding
	{
		public NotificationExtensionBinding()
		{}
	
        /**
         * Notify a long SMS has been completely received.
         *
         * @param registrationIdentifier
         *         unique identifier of the end application SMS service
         *         activation.
         * @param smsServiceActivationNumber
         *         SMS service activation number
         * @param senderAddress
         *         address of the sender
         * @param message
         *         message content
         * @param sarMsgRefNum
         *         Concatenation reference number
         * @param sarTotalSegments
         *         total number of segments of this message
         * @param sarSegmentSeqNum
         */
        public void notifyLongSmsReception(
            string registrationIdentifier,
            string smsServiceActivationNumber,
            string senderAddress,
            string message,
            int sarMsgRefNum,
            int sarTotalSegments,
            int sarSegmentSeqNum)
        {
            string remoteNotificationManagerPort = null;          
            try
            {
                // AppSettings returns null for a missing key. The catch covers configuration that
                // cannot be read, which also leaves the port null.
                remoteNotificationManagerPort = WebConfigurationManager.AppSettings["RemoteNotificationManagerPort"];
            }
            catch (Exception)
            {
            }

            // Without a RemoteNotificationManagerPort setting this endpoint has no handler, and
            // the call fails with an exception that ASMX returns to the caller as a SOAP fault.
            if (remoteNotificationManagerPort != null)
            {
                RemoteNotificationManager remoteNotificationManager = 
                    (RemoteNotificationManager)Activator.GetObject(
                      typeof(RemoteNotificationManager), "http://localhost:" + remoteNotificationManagerPort + "/RemoteNotificationManager" );
                // Segment fields are passed through as received. No reassembly or ordering of
                // segments happens here.
                remoteNotificationManager.notifyLongSmsReception(
                    registrationIdentifier,
                    smsServiceActivationNumber,
                    senderAddress,
                    message,
                    sarMsgRefNum,                                       // Concatenation reference number
                    sarTotalSegments,                                   // total number of segments of this message
                    sarSegmentSeqNum);
            }
            else
                throw new System.Exception("The method or operation is not implemented.");
        }

	}
}
