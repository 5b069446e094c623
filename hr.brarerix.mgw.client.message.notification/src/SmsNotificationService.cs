using System;
using System.Web;
using System.Web.Services;
using System.Web.Configuration;

using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.sms.v1_0.notification;

namespace hr.brarerix.mgw.client.message.notification
{    
	/// <summary>
	/// Класа SmsNotificationService имплементира ParlayX SMS, асинхрони интерфејс (методe).
	/// </summary>
	
	[WebServiceAttribute(Namespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification")]
	[WebServiceBinding(Name="SmsNotificationBinding", Namespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification")]
	internal class SmsNotificationService : System.Web.Services.WebService, ISmsNotificationBinding
	{
        public SmsNotificationService()
        {
            InitializeComponent();
        }

          #region Windows Form Designer generated code
          /// <summary> 
          /// Required designer variable.
          /// </summary>
          private System.ComponentModel.IContainer components = null;
		            
          /// <summary>
          /// Required method for Designer support - do not modify 
          /// the contents of this method with the code editor.
          /// </summary>
          private void InitializeComponent()
          {
          }
          #endregion
		#region ISmsNotificationBinding Members
		                
        /**
         * Notify an SMS has been received
         *
         * @param registrationIdentifier
         *         unique identifier of the end application SMS service
         *         activation.
         * @param smsServiceActivationNumber
         *         SMS service activation number
         * @param senderAddress
         *         address of the sender of the SMS, as included in the
         *         underlying SMS.
         * @param message
         *         Message received in the SMS.
         */
        public void notifySmsReception(string registrationIdentifier,string smsServiceActivationNumber,EndUserIdentifier senderAddress,string message)
        {
            // Unlike the MMS endpoint, this one never handles notifications in process; it only
            // forwards them to the remoting service on this machine.
            string remoteNotificationManagerPort = null;
            try
            {
                remoteNotificationManagerPort = WebConfigurationManager.AppSettings["RemoteNotificationManagerPort"];
            }
            catch (Exception)
            {
            }

            // Without the RemoteNotificationManagerPort setting the call fails with an exception,
            // which ASMX returns to the caller as a SOAP fault.
            if (remoteNotificationManagerPort != null)
            {
                // The proxy is created for each call. Activator.GetObject does not connect, so an
                // unreachable port surfaces as an exception from the call below.
                RemoteNotificationManager remoteNotificationManager = 
                    (RemoteNotificationManager)Activator.GetObject(
                      typeof(RemoteNotificationManager), "http://localhost:" + remoteNotificationManagerPort + "/RemoteNotificationManager");
                // senderAddress is passed on as the whole EndUserIdentifier, not just its value.
                remoteNotificationManager.notifySmsReception( registrationIdentifier, smsServiceActivationNumber, senderAddress, message );
            }
            else
                throw new System.Exception("The method or operation is not implemented.");
        }

		#endregion
	}
}
