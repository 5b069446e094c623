/*
 * Serves the Parlay X MMS reception notification as a web service. On construction it loads a
 * NotificationManager by reflection, from an assembly and class named in app settings, and caches
 * it in Application state under "NotificationManager". notifyMessageReception takes the listener
 * and message manager from that cached object and queues a Message on MessageHandler's list. The
 * web call therefore returns without waiting for the listener. If either object is missing, the
 * call is forwarded through remoting to a RemoteNotificationManager on localhost at a configured
 * port. With no port configured, it throws.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Reflection;
using System.Web.Configuration;

using org.csapi.www.schema.parlayx.mm.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0.notification;

namespace hr.brarerix.mgw.client.message.notification
{    
    /// <summary>
    /// Класа NotificationService имплементира ParlayX ММС, асинхрони интерфејс (методe).
    /// </summary>
    
    [WebServiceAttribute(Namespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification")]
    [WebServiceBinding(Name="MmNotificationBinding", Namespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification")]    
	internal class NotificationService : System.Web.Services.WebService, IMmNotificationBinding
	{
		public NotificationService()
		{
            InitializeComponent();
			// The manager is loaded again until some request stores a non-null instance; later
			// constructions reuse the cached one.
			if (Application.Get("NotificationManager") == null)
                GetNotificationManager();
		}

        /// <summary>
        /// GetNotificationManager()
        /// </summary>
        private void GetNotificationManager()
        {
           try
           {
                string notificationManagerAssembly = WebConfigurationManager.AppSettings["NotificationManagerAssembly"];
                string notificationManagerClass = WebConfigurationManager.AppSettings["NotificationManagerClass"];
                
                // When either setting is missing, nothing is cached, so the next request tries
                // again.
                if (notificationManagerAssembly == null || notificationManagerClass == null)
                    return;  
                
                // A relative setting here resolves against the process's working directory. If the
                // load fails, the catch below retries under the application's bin folder.
                Assembly assemblyLoaded = Assembly.LoadFrom(notificationManagerAssembly);
                // CreateInstance returns null for an unknown class name. That null is stored, so
                // Application.Get stays null and later requests retry.
                object instanceObject = assemblyLoaded.CreateInstance(notificationManagerClass);
                Application.Set("NotificationManager", instanceObject);
           }
           catch(Exception)
           {
                try
		        {
		            // The retry path is built from Server.MapPath(null) + "\bin\" + the configured
		            // file name.
		            string apppath = Server.MapPath(null);
                    string notificationManagerAssembly = WebConfigurationManager.AppSettings["NotificationManagerAssembly"];
                    string notificationManagerClass = WebConfigurationManager.AppSettings["NotificationManagerClass"];
                    Assembly assemblyLoaded = Assembly.LoadFrom(apppath + "\\bin\\" + notificationManagerAssembly);
                    object instanceObject = assemblyLoaded.CreateInstance(notificationManagerClass);
                    Application.Set("NotificationManager", instanceObject);
                }
		        catch(Exception e)
		        {
		            // Both failures are only logged. Construction still succeeds, and
		            // notifyMessageReception then takes the remote path.
		            LogHandler.GetInstance().PrintMessage("Unable to load assembly");
                    LogHandler.GetInstance().PrintStackTrace(e);
		        }
           }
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
		
        /**
         * Notify a MMS has been received to the defined set of subscribers.
         *
         * @param registrationIdentifier
         *         unique identifier of the end application MMS service
         *         activation.
         * @param messageRef
         *         message reference including header fields and attachement
         *         identifiers
         */
        public void notifyMessageReception(string registrationIdentifier,MessageRef messageRef)
        {
            hr.brarerix.mgw.client.message.MessageManager messageManager=null; 
            MessageListener ml=null; 

            try
			{
                if(Application.Get("NotificationManager") != null)
				{
					NotificationManager nm = null;
					// A stored object of another type throws InvalidCastException here. It is
					// caught and logged, ml stays null, and the remote path is used.
					nm = (NotificationManager)Application.Get("NotificationManager");
					ml = nm.messageListener;
					messageManager = nm.messageManager;
				}
                else
                    LogHandler.GetInstance().PrintMessage("Notification Manager is not initialized.");
			}
			catch(Exception e)
			{
			   LogHandler.GetInstance().PrintMessage("Unable to reference NotificationManager.");
			   LogHandler.GetInstance().PrintStackTrace(e);
			}

            // The local path needs both objects, because Message uses the listener for delivery
            // and the manager for MMS attachments.
            if(ml != null && messageManager != null)
            {
                Message message = new Message(messageRef, registrationIdentifier, messageManager, ml );
                // Adding to the list sets its _nonEmpty event, which wakes MessageHandler's worker
                // thread to start handling.
                MessageHandler.GetInstance()._list.Add(message);
            }
            else
            {
                string remoteNotificationManagerPort = null;               
                try
                {
                    remoteNotificationManagerPort = WebConfigurationManager.AppSettings["RemoteNotificationManagerPort"];
                }
                catch (Exception)
                {
                }

                // AppSettings returns null for a missing key, so an unset port leads to the
                // exception below.
                if (remoteNotificationManagerPort != null)
                {
                    // Activator.GetObject only builds a proxy. The network call happens at
                    // notifyMessageReception, and its exceptions reach the SOAP caller.
                    RemoteNotificationManager remoteNotificationManager =
                        (RemoteNotificationManager)Activator.GetObject(
                          typeof(RemoteNotificationManager), "http://localhost:" + remoteNotificationManagerPort + "/RemoteNotificationManager");
                    remoteNotificationManager.notifyMessageReception( registrationIdentifier, messageRef );
                }
                else
                    throw new System.Exception("The method or operation is not implemented.");
            }
        }
	}
}
