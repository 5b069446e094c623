using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;

using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;
using hr.brarerix.mgw.client.exceptions;
using hr.brarerix.mgw.client.charging;
using hr.brarerix.mgw.client.message.wap;
using hr.brarerix.mgw.client.security;

using org.csapi.www.schema.parlayx.mm.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0.notification;
using org.csapi.www.schema.parlayx.sms.v1_0.notification;
using org.csapi.www.schema.parlayx.common.v1_0;

using System.Xml;


namespace hr.brarerix.mgw.client.message
{
	/// <summary>
	/// Manager implementation providing functionality for exchaning
	/// messages (short, multimedia, binary etc.) as defined by the
	/// MMS message interfaces. It delegates SOAP calls to the 
	/// corresponding proxy BindingStub instances, as well as maintains 
	/// message listener registeration for various message types.
	/// 
	/// The same instance of this class could be used by multiple threads. 
	/// 
	/// <see cref="MessageManager"/>
	/// <see cref="org.csapi.www.schema.parlayx.mm.v1_0.SendMessage"/>
	/// <see cref="org.csapi.www.schema.parlayx.mm.v1_0.ReceiveMessage"/>
	/// <see cref="org.csapi.www.schema.parlayx.mm.v1_0.MessageNotificationManager"/>
	/// </summary>
	public class MessageManagerImpl : MessageManager, 
	  NotificationManagerReceiver,  // for SMS listener registration
	  ISmsNotificationBinding,
	  IMmNotificationBinding, 		// for MMS-style listener registration
	  INotificationExtensionBinding // for Binary/Long SMS message listener registration
	{
		/// <summary>
		/// Set only through SendMessagePortUrl; sendMessage and getMessageDeliveryStatus refuse to
		/// run while it is still null.
		/// </summary>
		private Uri sendMessagePortAddress;
		private Uri receiveMessagePortAddress;
		private RouteCredentialsHandler routeCredentialsHandler;
		/// <summary>
		/// Milliseconds, copied onto every binding created after it is set; bindings already built
		/// keep their old value.
		/// </summary>
		private int timeout = MessageManager2.DEFAULT_TIMEOUT; // default 30 seconds
		/// <summary>
		/// Maps a route ID to its MessageHandler. Keys are never null, because the any-route
		/// registration is held in defaultListener instead.
		/// </summary>
		private Hashtable listeners = Hashtable.Synchronized(new Hashtable());
		private MessageHandler defaultListener;

		/// <summary>
		/// Sends a multimedia message to a specified destination address(es).
		/// </summary>
		/// <param name="routeId">the route ID identifying the MGW reception point through which the request will be routed</param>
		/// <param name="message">the message to be sent. 
		/// It can be one of the following: 
		/// <see cref="SmsMessage"/>, 
		/// <see cref="MmsMessage"/>, 
		/// or an implementor of 
		/// <see cref="PushMessage"/>.
		/// The client has to set the mandatory attributes (e.g. message body, sender address) of the message. 
		/// </param>
		/// <param name="serviceAddress">
		/// reserved for future use, may not be null; 
		/// actually service address is specified by the first element of the endUserAddresses array
		/// </param>
		/// <param name="endUserAddresses">
		/// list of destination addresses, may not be null; each address has to be non-empty string.
		/// the addresses have to be formatted according to the rules defined by ParlayX 2.1 specification,
		/// eg. tel:+8610010, acr:122093030_1234, sip:joe
		/// </param>
		/// <param name="priority">the desired priority of the message</param>
		/// <param name="charging">
		/// reserved for future use; 
		/// the parameter can be null, the client has to 
		/// instead use the charging element in the header of the message
		/// </param>
		/// <exception cref="GatewayException">
		/// if the message cannot be sent due to a specific reason. 
		/// The specific reason is encoded in the fault code. See the interface listing for possible values. 
		/// </exception>
		/// <returns>the id of the sent message</returns>
		/// <exception cref="ArgumentException">if message is not supported or endUserAddress is not an array of non-empty acceptable addresses</exception>
		/// <exception cref="ArgumentException">if RouteCredentialsHandler is not set or SendMessagePortURL is not set</exception> 
		/// <exception cref="GatewayException">if the message cannot be sent due to a GW specific reason</exception>
		/// <exception cref="RemoteException">if remote SOAP call resulted in an error or any other error happened in the underlying transport layer</exception>
		public string sendMessage(
			string routeId, 
			Message message, 
			string serviceAddress, 
			string[] endUserAddresses, 
			Priority priority, 
			string charging)
		{
			
			// The type check comes before the null check below, so a null message fails here with
			// "Message type not supported." and never reaches the ArgumentNullException.
			if ( !(message is SmsMessage) &&
			  !(message is MmsMessage) &&
			  !(message is hr.brarerix.mgw.client.message.wap.PushSIMessage))
			{
				throw new ArgumentException("Message type not supported.");
			}
			// These two checks sit outside the try, so they reach the caller directly without
			// being logged as unexpected.
			if ( routeCredentialsHandler == null )
				throw new ArgumentNullException("RouteCredentialsHandler has to be set");
			if (sendMessagePortAddress == null)
				throw new ArgumentNullException("SendMessagePortURL has to be set");

			try
			{

				//validate arguments
				if (message == null)
					throw new ArgumentNullException("message is null");
				
				// serviceAddress is checked like any single address, so null or whitespace is
				// rejected even though it is otherwise unused by the gateway.
				validateAddresses(new String[] {serviceAddress});

				if (endUserAddresses == null)
					throw new ArgumentNullException("list of end user addresses is null");
				if (endUserAddresses.Length == 0)
					throw new ArgumentException("list of end user addresses is empty");
				validateAddresses(endUserAddresses);
				
				//convert Priority

				MessagePriority parlayXPriority = 
				  ParlayXConverter.toParlayXMessagePriority(priority);

				//convert addresses to EndUserIdentifiers
				EndUserIdentifier[] euids = convertToEndUserIdentifiers(endUserAddresses);

				//create port
				MessageSender port = createSender(routeId);

				//get message attachments
				Attachment[] attachments = message.Attachments;

				// A message with no attachments gives Attachments of length zero; a null
				// Attachments would fail here before anything is sent.
				LoggingManager.WriteLog("Message content will be sent as " + attachments.Length + " SOAP attachment(s)", "Trace");
				
				if (charging == null)
				{
					// A null charging is sent as an empty string, so the remote call never
					// receives a null charging value.
					charging = "";
				}
				
				// ArrayList.ToString prints only the type name, not the addresses themselves.
				LoggingManager.WriteLog("Calling remote 'sendMessage' operation at SendMessagePort: " +
				  "message=" + message + " serviceAddress=" + serviceAddress + 
				  " endUserAddresses=" + new ArrayList(endUserAddresses).ToString() + 
				  " messagePriority=" + parlayXPriority + " charging=" + charging,
				  "Trace");
				//call remote operation
				string result = null;
				// Priority is converted a second time here; the result is the same as parlayXPriority,
				// which is used only for the log line.
				result = port.sendMessage(euids, serviceAddress, 
				  message.Subject,
				  ParlayXConverter.toParlayXMessagePriority(priority), charging, message.Attachments);

				LoggingManager.WriteLog("Returned message ID: " + result, "Trace");
				//return the result
				return result;
			}
			catch (GatewayException gErr)
			{
				throw gErr;
			}
			catch (Exception err)
			{
				// Rethrowing with "throw err" restarts the stack trace at this line.
				LoggingManager.LogException("Unexpected exception", err);
				throw err;
			}
		}

		private EndUserIdentifier[] convertToEndUserIdentifiers(string[] endUserAddresses)
		{
			EndUserIdentifier[] result = new EndUserIdentifier[endUserAddresses.Length];
			for ( int i = 0; i < endUserAddresses.Length; i++)
			{
				result[i] = ParlayXConverter.toEndUserIdentifier(endUserAddresses[i]);
			}
			return result;
		}

		/// <summary>
		/// Used only for delivery-status queries; sending goes through createSender instead.
		/// </summary>
		private SendMessageBinding createSendMessagePort(string routeId)
		{
			RouteCredentials routeCredentials = getRouteCredetials(routeId);
			return new SendMessageBinding()
			{
				Url = SendMessagePortUrl.ToString(),	
				Username=routeCredentials.Username,
			    Password=routeCredentials.Password,
				Timeout=timeout
			};
		}
		
		private MessageSender createSender(string routeId)
		{
			RouteCredentials routeCredentials = getRouteCredetials(routeId);
			return new MessageSender()
			{
				URL= SendMessagePortUrl,
				Username=routeCredentials.Username,
			    Password=routeCredentials.Password,
				Timeout=timeout
			};
		}

		/// <summary>
		/// A null or whitespace-only entry is rejected. The array itself must not be null.
		/// </summary>
		private void validateAddresses(string[] addresses)
		{
			for(int i = 0; i < addresses.Length; i++)
			{
				if (addresses[i] == null || addresses[i].Trim().Equals(""))
					throw new ArgumentException("invalid address: " + addresses[i]);
			}
		}

		/// <summary>
		/// Gets the delivery status of a message (for all specified destination addresses).
		/// </summary>
		/// <param name="routeId">the route ID identifying the MGW reception point through which the request will be routed</param>
		/// <param name="messageId">message of the message to get status info about</param>
		/// <returns>array with one element per message destination specifying the delivery status of the message</returns>
		/// <exception cref="GatewayException">
		/// if the status info cannot be retrieved. 
		/// The specific reason is encoded in the fault code. See the interface listing for possible values. 
		/// </exception>
		/// <exception cref="ArgumentException">if RouteCredentialsHandler is not set or SendMessagePortURL is not set</exception> 
		/// <exception cref="RemoteException">if remote SOAP call resulted in an error or any other error happened in the underlying transport layer</exception>
		public DeliveryStatusInfo[] getMessageDeliveryStatus(string routeId, string messageId)
		{
			// The send port URL is required here because delivery status is queried through the
			// send binding.
			if ( routeCredentialsHandler == null )
				throw new ArgumentNullException("RouteCredentialsHandler has to be set");
			if (sendMessagePortAddress == null)
				throw new ArgumentNullException("SendMessagePortURL has to be set");

			try
			{

				//create port
				SendMessageBinding port = createSendMessagePort(routeId);
				LoggingManager.WriteLog("Calling remote 'getMessageDeliveryStatus' operation (SendMessagePort): " +
				  "messageId=" + messageId, "Trace");
				//call remote operation
				DeliveryStatusType[] result = port.getMessageDeliveryStatus(messageId);
				//convert result to DeliveryStatusInfo
				DeliveryStatusInfo[] resultDSI = ParlayXConverter.fromParlayXDeliveryStatusTypes(result);

				LoggingManager.WriteLog("Returned delivery status(es): " + new ArrayList(resultDSI).ToString(), "Trace");
				
				//return the result
				return resultDSI;
			}
			catch (System.Web.Services.Protocols.SoapException sf)
			{
				// SOAP faults are turned into typed GatewayExceptions, and transport failures
				// become MRemoteException.
				throw HandleSoapException(sf);
			}
			catch(System.Net.WebException e)
			{
				throw new hr.brarerix.mgw.client.exceptions.MRemoteException(e);
			}
			catch(UriFormatException e)
			{
				throw e;
			}
			catch (Exception err)
			{
				LoggingManager.LogException("Unexpected exception", err);
				throw err;
			}
		}

		/// <summary>
		/// Retrieves an attachment of the message with the specified ID.
		/// In case of retriving attachments of reeceived messages, first 
		/// invoke the registerMessageListener() operation to have the 
		/// MessageManager receive and forward to your MessageListener
		/// all messages used as notification. Then, in your 
		/// MessageListener implementation, use the message references 
		/// arrived with the notification to identify the messages for
		/// which attachments should be retrieved afterwards.
		/// <see cref="registerMessageListener"/>
		/// /// <see cref="MessageListener"/>
		/// </summary>
		/// <param name="routeId">the route ID identifying the MGW reception point through which the request will be routed</param>
		/// <param name="messageId">the ID of the message for which the attachments should be retrieved</param>
		/// <returns>array of attachments of the message with the specified ID (never null)</returns>
		/// <exception cref="GatewayException">
		/// if the status info cannot be retrieved. 
		/// The specific reason is encoded in the fault code. See the interface listing for possible values. 
		/// </exception>
		/// <exception cref="ArgumentException">if RouteCredentialsHandler is not set or ReceiveMessagePortURL is not set</exception> 
		/// <exception cref="RemoteException">if remote SOAP call resulted in an error or 
		/// any other error happened in the underlying transport layer</exception>
		/// <seealso cref="registerMessageListener"/>
		/// <seealso cref="MessageListener"/>
		public Attachment[] getMessageAttachment(string routeId, string messageId)
		{
			if ( routeCredentialsHandler == null )
				throw new ArgumentNullException("RouteCredentialsHandler has to be set");
			// Attachments are fetched through the receive port, so this needs
			// ReceiveMessagePortUrl, not the send URL.
			if (receiveMessagePortAddress == null)
				throw new ArgumentNullException("ReceiveMessagePortURL has to be set");

			try
			{
				//create port
				MessageReceiver port = createReceiveMessagePort(routeId);
				//call remote operation
				return port.getMessage(messageId);

			}
			catch (GatewayException gErr)
			{
				throw gErr;
			}
			catch (Exception err)
			{
				LoggingManager.LogException("Unexpected exception", err);
				throw err;
			}

		}

		/// <summary>
		/// Registers a MessageListener to be notified for each message received.
		/// </summary>
		/// <param name="routeId">
		/// the route of messages reception points.  (reserved for future use)
		/// The Null value and the empty strind value can be used interchangeably for specification of any route.
		/// </param>
		/// <param name="listener">the message listener to be used to call back the client upon message reception</param>
		/// <exception cref="InvalidOperationException">when a message listener is already registered for the specified sending service address (same argument)</exception>
		/// <exception cref="NoRouteCredentialsException">thrown if no security credentials were configured for the specified route</exception>
		/// <exception cref="GatewayException">if a problem has occured in establishing the message listener registration</exception>
		public void registerMessageListener(string routeId, hr.brarerix.mgw.client.message.notification.MessageListener listener)
		{
			if ( listener == null )
			{
				throw new ArgumentNullException("MessageListener has to be set");
			}
			// REG_ID_ANY is the empty string, so an empty route ID is folded into null and means
			// "any route".
			if ( routeId == hr.brarerix.mgw.client.message.MessageManager2.REG_ID_ANY )
			{
				routeId = null;
			}
			// The receiver is registered with the notification manager before the handler is
			// stored. If registration throws, no handler is kept.
			NotificationManager2.getManager().registerReceiver(routeId, this);

			MessageHandler handler = new MessageHandler();
			handler.MessageListener = listener;
			handler.MessageManager = this;

			if ( routeId != null )
			{
				// Hashtable.Add throws ArgumentException when the route is already registered, so
				// registering twice for one route fails. The default listener is silently replaced
				// instead.
				listeners.Add(routeId, handler);
			}
			else
			{
				defaultListener = handler;
			}
		}


		/// <summary>
		/// Cancels a message listener's registration.
		/// </summary>
		/// <param name="routeId">the card number of message reception points</param>
		/// <exception cref="InvalidOperationException">if the listener is not currently registered</exception>
		/// <exception cref="GatewayException">if a problem has occured in canceling the message listener registration</exception>
		public void cancelMessageListenerRegistration(string routeId)
		{
			if ( routeId == hr.brarerix.mgw.client.message.MessageManager2.REG_ID_ANY )
			{
				routeId = null;
			}
			// The any-route listener is cleared locally only; its receiver stays registered with
			// NotificationManager2.
			if ( routeId == null )
			{
				defaultListener = null;
				return;
			}

			//NotificationReceiver
			NotificationManager2.getManager().removeReceiver(routeId);
			
			//MessageHandler
			if ( routeId != null )
			{
				listeners.Remove(routeId);
			}
			else
			{
				defaultListener = null;
			}

		}


		private MessageReceiver createReceiveMessagePort(string routeId)
		{
			RouteCredentials routeCredentials = getRouteCredetials(routeId);
			return new MessageReceiver()
			{
				URL=ReceiveMessagePortUrl,
				Username=routeCredentials.Username,
			    Password=routeCredentials.Password,
				Timeout=timeout
			};
		}
		
		/// <summary>
		/// Credentials are required for every port; a route without them fails before any network
		/// call is made.
		/// </summary>
		private RouteCredentials getRouteCredetials(string routeId)
		{
			RouteCredentials result = routeCredentialsHandler.getCredentials(routeId);
			if ( result == null )
			{
				throw new hr.brarerix.mgw.client.security.NoRouteCredentialsException("no security credentials found for route ID: " + routeId);
			}
			return result;
		}

		/// <summary>
		/// Gets or sets the URL where the SendMessagePort is published.  
		/// Client has to set this value before using any methods on the
		/// MessageManager object.
		/// </summary>
		public string SendMessagePortUrl
		{
			get
			{
				// Throws NullReferenceException if read before it has been set.
				return sendMessagePortAddress.ToString();
			}
			set
			{
				// new Uri throws UriFormatException for a relative or malformed URL, and
				// ArgumentNullException for null.
				sendMessagePortAddress = new Uri(value);
			}
		}

		/// <summary>
		/// Gets or sets the URL where the ReceiveMessagePort is published.  
		/// Client has to set this value before using any methods on the
		/// MessageManager object.
		/// </summary>
		public string ReceiveMessagePortUrl
		{
			get
			{
				return receiveMessagePortAddress.ToString();
			}
			set
			{
				receiveMessagePortAddress = new Uri(value);
			}
		}

		/// <summary>
		/// Gets or sets the RouteCredentialsHandler that provides
		/// shared secrets for each route among other things.
		/// </summary>
		public RouteCredentialsHandler RouteCredentialsHandler
		{
			get
			{
				return this.routeCredentialsHandler;
			}
			set
			{
				this.routeCredentialsHandler = value;
			}
		}

		/// <summary>
		/// Gets or sets the timeout value for all SOAP calls.
		/// By default 30 sec timeout is used.
		/// </summary>
		public int Timeout
		{
			get
			{
				return this.timeout;
			}
			set
			{
				this.timeout = value;
			}
		}

		#region IMmNotificationBinding/INotificationExtensionBinding Members

		/// <summary>
		/// Notification operation for one-way messaging. Triggered when a new message 
		/// has arrived in the message inbox. 
		/// This operation is defined in IMmNotificationBinding.
		/// </summary>
		/// <param name="registrationIdentifier">registration ID as returned from the registerMessageListener operation </param>
		/// <param name="messageRef">reference to the incoming message</param>
		public void notifyMessageReception(string registrationIdentifier, org.csapi.www.schema.parlayx.mm.v1_0.MessageRef messageRef)
		{
			MessageHandler messageHandler = retrieveNotificationPort(registrationIdentifier);
			if ( messageHandler != null )
			{
				messageHandler.notifyMessageReception(registrationIdentifier, messageRef);
			}
			else
			{
				LoggingManager.WriteLog("No registered message listener for Route ID: " +
				  registrationIdentifier, "Error");
			}
		}
		
		/// <summary>
		/// Notification operation for one-way messaging. Triggered when a short message has 
		/// arrived in the message inbox. 
		/// This operation is defined in ISmsNotificationBinding.
		/// </summary>
		/// <param name="registrationIdentifier">registration ID as returned from the registerMessageListener operation</param>
		/// <param name="smsServiceActivationNumber">the number by which the application hasbeen activated</param>
		/// <param name="senderAddress">senderAddress</param>
		/// <param name="message">the content of the short message</param>
		public void notifySmsReception(string registrationIdentifier, 
		string smsServiceActivationNumber, EndUserIdentifier senderAddress, string message)
		{
			// SMS notifications are reshaped into a MessageRef so listeners get one callback type.
			// There is no message reference ID and the priority is fixed at Default.
			MessageHandler messageHandler = retrieveNotificationPort(registrationIdentifier);
			if ( messageHandler != null )
			{
				MessageRef messageRef = new MessageRef();
				messageRef.messageRefIdentifier = null;
				messageRef.messageServiceActivationNumber = smsServiceActivationNumber;
				messageRef.senderAddress = senderAddress;
				messageRef.subject = null;
				messageRef.priority = MessagePriority.Default;
				messageRef.message = message;
				messageHandler.notifyMessageReception(registrationIdentifier, messageRef);
			}
			else
			{
				LoggingManager.WriteLog("No registered message listener for Route ID: " +
				  registrationIdentifier, "Error");
			}
		}
		
		/// <summary>
		/// Notification operation for one-way messaging. Triggered when a Long/Binary/Concatenated short message has 
		/// arrived in the message inbox. 
		/// This operation is defined in INotificationExtensionBinding.
		/// <param name="registrationIdentifier">registration identifier as returned from the registerMessageListener operation</param>
		/// <param name="smsServiceActivationNumber">the number by which the application hasbeen activated</param>
		/// <param name="senderAddress">notionally the sender address of the incoming message</param>
		/// <param name="message">the content of the short message</param>
		/// </summary>
		public void notifyLongSmsReception(string registrationIdentifier, 
		string smsServiceActivationNumber, string senderAddress, 
		string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum)
		{
			throw new NotSupportedException("Long SMS notification not supported by MessageManager");
		}

		#endregion
 
		/// <summary>
		/// A null ID goes to the default listener. An unknown route also falls back to it, so the
		/// caller sees null only when no default listener is registered either.
		/// </summary>
		private MessageHandler retrieveNotificationPort(string routeId)
		{
			if ( routeId == null )
			{
				return this.defaultListener;
			}
			MessageHandler handler = 
			  (MessageHandler) listeners[routeId];
			if ( handler == null )
			{
				handler = this.defaultListener;
			}
			return handler;
		}

		private GatewayException HandleSoapException(System.Web.Services.Protocols.SoapException ex)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(ex.Detail.OuterXml);

				// Looks up by local name in any namespace. A missing element makes the indexer
				// return null and exits through the outer catch to a plain GatewayException.
				XmlNode exNameNode = doc.GetElementsByTagName("exceptionName", "*")[0];
				string exceptionName = exNameNode.InnerXml;
				// Keeps only the last dotted segment, for example "a.b.PolicyException" gives
				// "PolicyException".
				Regex regex = new Regex(@"^(\w+\.)*(?<exName>\w+)");
				Match matchRes = regex.Match(exceptionName);
				string faultCode = matchRes.Groups["exName"].Value;
				// Group.Value is never null, so only the empty check matters; the SOAP actor is
				// used as a fallback fault code.
				if ( faultCode == null || faultCode == "" )
				{
					if ( ex.Actor != null && ex.Actor != "" )
					{
						faultCode = ex.Actor;
					}
				}

				//message
				string message = null;
				// Each detail element is optional. A missing one throws NullReferenceException,
				// which is swallowed so the message is built from whichever parts exist.
				try
				{
					XmlNode node = doc.GetElementsByTagName("faultData", "*")[0];
					// Appending to a null string in C# treats the null as empty, so the first
					// append starts the text normally.
					message += node.InnerText;
					message += "\r\n";
				}
				catch ( Exception ){}
				try
				{
					// This relies on an element named after the fault code itself; an empty
					// faultCode makes the lookup throw, and that append is skipped.
					XmlNode node = doc.GetElementsByTagName(faultCode, "*")[0];
					message += node.InnerText;
				}
				catch ( Exception )
				{
				}

				try
				{
					XmlNode node = doc.GetElementsByTagName("ServiceException", "*")[0];
					message += node.InnerText;
					message += "\r\n";
				}
				catch ( Exception ){}

				try
				{
					XmlNode node = doc.GetElementsByTagName("string", "*")[0];
					message += node.InnerText;
					message += "\r\n";
				}
				catch ( Exception ){}



				if ( faultCode != null )
				{
					return ExceptionHandler.MessageGetException(faultCode, message, ex);
				}
			}
			catch ( Exception ) {}
			// Any failure while parsing falls back to a GatewayException that wraps the raw
			// SoapException.
			return new GatewayException(ex);
		}
		

	}
}
