using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Text;
using Microsoft.Web.Services3.Addressing;
using Microsoft.Web.Services3.Messaging;
using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0.notification;
using org.csapi.www.schema.parlayx.sms.v1_0.notification;
using Microsoft.Samples.HttpSys;

namespace hr.brarerix.mgw.client.message.notification {

	/// <summary>
	/// Class <c>NotificationManager2</c> provides functionality
	/// for starting local listener for PULL operation and
	/// for receiving PUSHed messages from GW server.
	/// </summary>
	[Serializable()]
	public class NotificationManager2 : NotificationManagerReceiver, ISmsNotificationBinding, IMmNotificationBinding, INotificationExtensionBinding {
		/// <summary>
		/// Single shared instance handed out by getManager; it is created on the first call, not at
		/// type load.
		/// </summary>
		private static NotificationManager2 manager;
		/// <summary>
		/// Static fallback receiver shared by all callers; it is used when a registration ID is
		/// null or has no entry in map.
		/// </summary>
		private static NotificationManagerReceiver defaultReceiver;
		/// <summary>
		/// Maps registration ID to its receiver. Hashtable keys cannot be null, so the null ID is
		/// kept in defaultReceiver instead.
		/// </summary>
		private Hashtable map = Hashtable.Synchronized(new Hashtable());

		/// <summary>
		/// Private, so instances come only through getManager.
		/// </summary>
		private NotificationManager2() {}

		/// <summary>
		/// Returns singleton object of NotificationManager
		/// </summary>
		/// <returns>Singleton NotificationManager2 object</returns>
		public static NotificationManager2 getManager() {
			if (manager == null) {
				manager = new NotificationManager2();
			}
			return manager;
		}

		/// <summary>
		/// Registers your receiver object for return information received from GW server.
		/// </summary>
		/// <param name="regId">Registration ID, see sendMessage</param>
		/// <param name="receiver">Receiver object</param>
		internal void registerReceiver(string regId, NotificationManagerReceiver receiver) {
			// A null ID sets the default receiver, and a later null registration replaces the
			// earlier one.
			if (regId == null) {
				defaultReceiver = receiver;
				return;
			}
			// Hashtable.Add throws ArgumentException on a duplicate key, so an ID must be removed
			// before it can be registered again.
			map.Add(regId, receiver);
		}

		/// <summary>
		/// Removes receiver from list of registered receivers
		/// </summary>
		/// <param name="regId">Registration ID, see sendMessage</param>
		internal void removeReceiver(string regId) {
			// Null clears the default receiver, mirroring registerReceiver.
			if (regId == null) {
				defaultReceiver = null;
				return;
			}
			// Removing an ID that was never registered does nothing.
			map.Remove(regId);
		}

		///<summary>
		/// Method for processing received SMS messages
		///</summary>
		///<param name="registrationIdentifier">Registration id as passed from Gateway Server</param>
		///<param name="smsServiceActivationNumber">Destination address</param>
		///<param name="senderAddress">Originator of the message</param>
		///<param name="message">Text of the received message</param>
		public void notifySmsReception(string registrationIdentifier, string smsServiceActivationNumber, 
			EndUserIdentifier senderAddress, string message) {
			
			// A null result means neither an ID match nor a default receiver exists; the message
			// is then only logged as an error and not delivered.
			NotificationManagerReceiver recv = retriveReceiver(registrationIdentifier);
			if (recv != null) {
				// The trace text is built only when logging is on, so nothing is formatted
				// otherwise.
				if (LoggingManager.IsLogEnabled()) {
					StringBuilder sb = new StringBuilder();
					sb.Append("Received sms message, Registration ID: ").Append(registrationIdentifier);
					sb.Append(", Destination: ").Append(smsServiceActivationNumber);
					sb.Append(", Source: ").Append(ParlayXConverter.
					    fromEndUserIdentifier(senderAddress));
					sb.Append(", Message: ").Append(message);
					LoggingManager.WriteLog(sb.ToString(), "Trace");
				}
				recv.notifySmsReception(registrationIdentifier, smsServiceActivationNumber, 
				    senderAddress, message);
			}
			else {
				LoggingManager.WriteLog("No registered message receiver for Registration ID: " + 
				    registrationIdentifier, "Error");
			}
		}

		///<summary>
		/// Method for processing received MM messages
		///</summary>
		///<param name="registrationIdentifier">Registration id as passed from Gateway Server</param>
		///<param name="messageRef">Message details</param>
		public void notifyMessageReception(string registrationIdentifier, MessageRef messageRef) {
			NotificationManagerReceiver recv = retriveReceiver(registrationIdentifier);
			if (recv != null) {
				if (LoggingManager.IsLogEnabled()) {
					StringBuilder sb = new StringBuilder();
					sb.Append("Received multimedia message, Registration ID: ").
					    Append(registrationIdentifier);
					sb.Append(", Destination: ").
					    Append(messageRef.messageServiceActivationNumber);
					sb.Append(", Source: ").Append(ParlayXConverter.
					    fromEndUserIdentifier(messageRef.senderAddress));
					sb.Append(", Message Ref. ID: ").Append(messageRef.messageRefIdentifier);
					sb.Append(", Message: ").Append(messageRef.message);
					sb.Append(", Subject: ").Append(messageRef.subject);
					sb.Append(", Priority: ").Append(messageRef.priority.ToString());
					LoggingManager.WriteLog(sb.ToString(), "Trace");
				}
				recv.notifyMessageReception(registrationIdentifier, messageRef);
			}
			else {
				LoggingManager.WriteLog("No registered message receiver for Registration ID: " +
				    registrationIdentifier, "Error");
			}
		}

		#region hr.brarerix.mgw.client.message.notification.NotificationManagerReceiver Members

		/// <summary>
		/// Each long SMS segment is passed on as it arrives, with no joining here. The receiver
		/// gets sarMsgRefNum, sarTotalSegments and sarSegmentSeqNum to put the segments together.
		/// </summary>
		public void notifyLongSmsReception(string registrationIdentifier, 
			string smsServiceActivationNumber, string senderAddress, 
			string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum) {	

			NotificationManagerReceiver recv = 
				retriveReceiver(registrationIdentifier);
			if (recv != null) {
				if (LoggingManager.IsLogEnabled()) {
					StringBuilder sb = new StringBuilder();
					sb.Append("Received long sms segment, Registration ID: ").
						Append(registrationIdentifier);
					sb.Append(", Destination: ").
						Append(smsServiceActivationNumber);
					sb.Append(", Source: ").
						Append(senderAddress);
					sb.Append(", Message: ").Append(message);
					sb.Append(", SarMsgRefNum: ").Append(sarMsgRefNum);
					sb.Append(", SarTotalSegments: ").
						Append(sarTotalSegments);
					sb.Append(", SarSegmentSeqNum: ").
						Append(sarSegmentSeqNum);
					LoggingManager.WriteLog(sb.ToString(), 
						"Trace");
				}
				recv.notifyLongSmsReception(registrationIdentifier, 
					smsServiceActivationNumber, senderAddress, 
					message, sarMsgRefNum, sarTotalSegments, 
					sarSegmentSeqNum);
			} else {
				LoggingManager.WriteLog(
					"No registered message receiver for Registration ID: " +
					registrationIdentifier, "Error");
			}
		}

		#endregion

		/// <summary>
		/// Returns your previously registered message receiver by its registration ID.
		/// </summary>
		/// <param name="regId">Registration ID, see sendMessage</param>
		/// <returns>Your receiver registered with this RegID if such RegID was registered,
		/// default receiver otherwise. Null if default receiver was not set and there was no receiver found for RegID/</returns>
		private NotificationManagerReceiver retriveReceiver(string regId) {
			// Null goes straight to the default, because the Hashtable indexer throws on a null
			// key.
			if (regId == null) {
				return defaultReceiver;
			}
			// The Hashtable indexer returns null for a missing key rather than throwing, which
			// leads to the fallback below.
			NotificationManagerReceiver receiver = (NotificationManagerReceiver) map[regId];
			if (receiver == null) { // not found return the default receiver
				return defaultReceiver;
			}
			return receiver;
		}

		/// <summary>
		/// Starts listening for incoming SOAP messages from remote sender. If any message is received, NotificationManager calls your
		/// NotificationManagerReceiver object in order to processing received message
		/// </summary>
		/// <param name="serverUrl">URL, at which listen for incoming SOAP messages</param>
		public void StartLocalSmsListener(string serverUrl) {
			ReceiverProp prop = new ReceiverProp();
			prop.Action = "SmsNotification#notifySmsReception";
			prop.Location = serverUrl;
			ReceiverResolver.RegisterReceiver("SmsNotification", prop);
			// serverUrl must be an absolute URI; new Uri throws UriFormatException otherwise.
			SoapReceivers.Add(new EndpointReference(new Uri(prop.Location)),
				new WsdlEnabledReceiver(typeof(SmsNotificationReceiver)));
		}

		/// <summary>
		/// Starts listening for incoming SOAP messages from remote sender. If any message is received, NotificationManager calls your
		/// NotificationManagerReceiver object in order to processing received message
		/// </summary>
		/// <param name="serverUrl">URL, at which listen for incoming SOAP messages</param>
		public void StartLocalMmListener(string serverUrl) {
			ReceiverProp prop = new ReceiverProp();
			prop.Action = "MmNotification#notifyMessageReception";
			prop.Location = serverUrl;
			ReceiverResolver.RegisterReceiver("MmNotification", prop);
			SoapReceivers.Add(new EndpointReference(new Uri(prop.Location)),
				new WsdlEnabledReceiver(typeof(MmNotificationReceiver)));
		}

		/// <summary>
		/// Starts remote listener objects as specified in configuration file
		/// </summary>
		/// <param name="configFilePath">Path to configuration file you want to configure .NET Remoting framework with</param>
		public void StartRemoteListeners(string configFilePath) {
			// Null and missing paths are rejected before RemotingConfiguration.Configure reads the
			// file.
			if (configFilePath == null) {
				throw new System.ArgumentNullException("configFilePath", 
					"Remoting configuration file cannot be null");
			}
			if (!File.Exists(configFilePath)) {
				throw new System.ArgumentException("Specified file does not exist",
					"configFilePath");
			}
			RemotingConfiguration.Configure(configFilePath, false);
		}
	}
}
