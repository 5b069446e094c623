/*
 * Client for a Parlay X style messaging gateway: it sends SMS, ring tones, logos, MMS, push and
 * SMPP messages, polls for received SMS and MMS and for delivery status, and passes gateway
 * notifications to registered listeners. Public entry points validate their input, log with the
 * password masked, then either call a service stub or hand off to the message object, which calls
 * back into one of the internal send methods. Each call builds a fresh stub from a port URL made
 * by initPortsURLs, so that method must run before any call. SOAP faults become GatewayException
 * through HandleSoapException, and web errors become MRemoteException.
 */
using System;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;

using hr.brarerix.mgw.client.charging;
using hr.brarerix.mgw.client.exceptions;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;

using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.sms.v1_0;
using org.csapi.www.schema.parlayx.sms.v1_0.notification;
using org.csapi.www.schema.parlayx.mm.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0.notification;
using System.Xml;
using System.Text.RegularExpressions;


namespace hr.brarerix.mgw.client.message
{
	/// <summary>
	/// Implements both the outbound messaging API and the inbound notification bindings, so one
	/// instance both sends messages and receives callbacks for the listeners it registered.
	/// </summary>
	public class MessageManager2Impl : MessageManager2, NotificationManagerReceiver, 
		ISmsNotificationBinding, IMmNotificationBinding, INotificationExtensionBinding
	{

		/// <summary>
		/// Endpoint URLs are built by concatenating serverURL with each port path constant in
		/// initPortsURLs; they stay null until then.
		/// </summary>
		private Uri sendSmsPortURL;
		private Uri receiveSmsPortURL;
		private Uri sendMessagePortURL;
		private Uri receiveMessagePortURL;
        /// <summary>
        /// The extension endpoints are used only by the WithResult send paths, which return a count
        /// alongside the request id, and are checked by validateExtensionPortsURLs.
        /// </summary>
        private Uri sendSmsExtensionPortURL;
        private Uri sendMessageExtensionPortURL;

		/// <summary>
		/// Receives notifications whose registration id is null or REG_ID_ANY, and any id with no
		/// entry in listeners.
		/// </summary>
		private PrivateListener defaultListener = null;


		/// <summary>
		/// Leaves every port URL null, so each operation throws ArgumentException until a server
		/// URL is supplied.
		/// </summary>
		public MessageManager2Impl() : base()
		{
		}

		/// <summary>
		/// Uses no default credentials, so the overloads without a username and password pass the
		/// inherited fields as they stand.
		/// </summary>
		public MessageManager2Impl(string serviceURL) : base()
		{
			ServerURL = serviceURL;
		}

		/// <summary>
		/// Credentials are validated before anything is stored, so invalid input leaves the fields
		/// and server URL unchanged.
		/// </summary>
		public MessageManager2Impl(string serviceURL, string username, string password) : base()
		{
			validateCredentials(username, password);
			this.username = username;
			this.password = password;
			ServerURL = serviceURL;
		}


		////////////////////////////////////////////////////////////////////////////////////
		// MessageManager interface ////////////////////////////////////////////////////////

		public override DeliveryStatusInfo[] getMessageDeliveryStatus(MessageId mid)
		{
			// Like the other short overloads, this forwards the instance's default credentials to
			// the full overload.
			return getMessageDeliveryStatus(mid, username, password);
		}

		/// <summary>
		/// Looks up delivery status on whichever service produced the id: SMS-family sends tag
		/// their ids with SMS_PORT and multimedia sends with MESSAGE_PORT, and the matching Parlay
		/// X status array is converted to DeliveryStatusInfo.
		/// </summary>
		public override DeliveryStatusInfo[] getMessageDeliveryStatus(MessageId mid, string username, string password)
		{
			validatePortsURLs();
			validateMessageId(mid);
			validateCredentials(username, password);

			try
			{
				logDebugGetMessageDeliveryStatus(mid);
				if (mid.Port == MessageId.SMS_PORT)
				{
					SendSmsBinding port = getSendSmsPort(username, password);
					org.csapi.www.schema.parlayx.sms.v1_0.DeliveryStatusType[] dst = port.getSmsDeliveryStatus(mid.Id);
					return ParlayXConverter.fromParlayXDeliveryStatusTypes(dst);
				}
				else if (mid.Port == MessageId.MESSAGE_PORT)
				{
					SendMessageBinding port = getSendMessagePort(username, password);
					org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatusType[] dst = port.getMessageDeliveryStatus(mid.Id);
					return ParlayXConverter.fromParlayXDeliveryStatusTypes(dst);
				}
				else
				{
					// This throw happens inside the try, so the general clause below logs it as an
					// unexpected exception before it is rethrown.
					throw new ArgumentException("MessageId has invalid type: " + mid.Port);
				}
			}
			catch (SoapException ex)
			{
				// A SOAP fault is turned into a typed GatewayException from its detail XML; see
				// HandleSoapException.
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				// Transport failures such as connection errors or timeouts reach callers as
				// MRemoteException wrapping the WebException.
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				// A malformed URL is rethrown without the unexpected-exception log entry that
				// other exception types get.
				throw ex;
			}
			catch (Exception ex)
			{
				// Any exception type not handled above is logged and rethrown unchanged, so
				// callers still see the original type.
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
			
		}

		/// <summary>
		/// Builds the trace line only when logging is enabled, so there is no string-building cost
		/// otherwise.
		/// </summary>
		private void logDebugGetMessageDeliveryStatus(MessageId mid)
		{
			if (LoggingManager.IsLogEnabled())
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Required Message Delivery {").Append(mid);
				sb.Append(", Username: ").Append(username);
				// The password is always written as a fixed mask, never its value.
				sb.Append(", Password: ").Append("****");
				sb.Append("}");
				LoggingManager.WriteLog(sb.ToString(), "Trace");
			}
		}

		public override ReceivedSms[] receiveSmsMessages(string regId)
		{
			return receiveSmsMessages(regId, username, password);
		}

		/// <summary>
		/// Polls the receive SMS port for messages held under a registration id and converts each
		/// into ReceivedSms.
		/// </summary>
		public override ReceivedSms[] receiveSmsMessages(string regId, string username, string password)
		{
			validatePortsURLs();
			validateRegistrationId(regId);
			validateCredentials(username, password);

			try
			{
				logDebugReceiveSmsMessage(regId);
				ReceiveSmsBinding port = getReceiveSmsPort(username, password);
				org.csapi.www.schema.parlayx.sms.v1_0.SmsType[] types = port.getReceivedSms(regId);
				// Polled messages carry no service activation number here; fromParlayXSmsType
				// passes null for it.
				return fromParlayXSmsType(types, regId);
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}

		private void logDebugReceiveSmsMessage(string regId)
		{
			if (LoggingManager.IsLogEnabled())
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Receiving sms messages {Registration ID: ").Append(regId);
				sb.Append(", Username: ").Append(username);
				sb.Append(", Password: ").Append("****");
				sb.Append("}");
				LoggingManager.WriteLog(sb.ToString(), "Trace");
			}
		}

		public override ReceivedMms[] receiveMmsMessages(string regId, Priority priority)
		{
			return receiveMmsMessages(regId, priority, username, password);
		}

		/// <summary>
		/// Polls for multimedia messages of the given priority and then downloads each one's
		/// attachments with the same credentials before returning.
		/// </summary>
		public override ReceivedMms[] receiveMmsMessages(string regId, Priority priority, string username, string password)
		{
			validatePortsURLs();
			validateRegistrationId(regId);
			validateCredentials(username, password);

			try
			{
				logDebugReceiveMmsMessages(regId);
				ReceiveMessageBinding port = getReceiveMessagePort(username, password);
				// The gateway returns only message references; attachments have to be fetched in a
				// separate call.
				MessageRef[] refs = port.getReceivedMessages(regId, ParlayXConverter.toParlayXMessagePriority(priority));
				// populateMmses makes one receive request per record that is not yet populated, so
				// N references cost N further round trips.
				return populateMmses(fromParlayXMessageRefs(refs, regId), username, password);
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}

		private void logDebugReceiveMmsMessages(string regId)
		{
			if (LoggingManager.IsLogEnabled())
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Receiving multimedia messages {Registration ID: ").Append(regId);
				sb.Append(", Username: ").Append(username);
				sb.Append(", Password: ").Append("****");
				sb.Append("}");
				LoggingManager.WriteLog(sb.ToString(), "Trace");
			}
		}

		public override MessageId sendMessage(Message message, string[] dest, string orig, Priority priority, Charging charging)
		{
			return sendMessage(message, dest, orig, priority, charging, username, password);
		}

		/// <summary>
		/// Validates everything common to all message kinds, then lets the message choose its
		/// transport by calling back into sendSms, sendMms and the related methods with this
		/// manager.
		/// </summary>
		public override MessageId sendMessage(Message message, string[] dest, string orig, Priority priority, Charging charging, string username, string password)
		{
			validatePortsURLs();
			validateMessage(message);
			validateCredentials(username, password);

			logDebugSendMessage(message, orig, dest, charging, username, password);

			// Each message type decides whether it goes over the SMS port or the multimedia
			// message port; the returned MessageId records which one it used.
			return message.send(this, dest, orig, priority, charging, username, password);
		}

        public override SendResult sendMessageWithResult(Message message, string[] dest, string orig,
            Priority priority, Charging charging)
        {
            return sendMessageWithResult(message, dest, orig, priority, charging, username, password);
        }

        /// <summary>
        /// Unlike sendMessage, this also requires the extension endpoints, because the WithResult
        /// sends post to them.
        /// </summary>
        public override SendResult sendMessageWithResult(Message message, string[] dest, string orig,
            Priority priority, Charging charging, string username, string password)
        {
            validatePortsURLs();
            validateExtensionPortsURLs();
            validateMessage(message);
            validateCredentials(username, password);

            logDebugSendMessage(message, orig, dest, charging, username, password);

            // The message calls back into sendSmsWithResult, sendMmsWithResult or
            // sendBinaryMessageWithResult, which return a SendResult carrying the request id and a
            // count.
            return message.sendWithResult(this, dest, orig, priority, charging, username, password);
        }

		/// <summary>
		/// Writes a single trace line listing source, destinations, charging and user, for example
		/// destinations {"a","b"} appear as "(a, b)".
		/// </summary>
		private void logDebugSendMessage(Message message, string orig, string[] dest, Charging charging,
		                                 string username, string password)
		{
			if (LoggingManager.IsLogEnabled())
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Sending ").Append(message)
					.Append(" - {Source: ").Append(orig)
					.Append(", Destination: (");

				// The comma is added only between entries, so the list has no trailing separator.
				if (dest != null)
				{
					for (int i = 0; i < dest.Length; i++)
					{
						sb.Append(dest[i]);
						if (i < dest.Length - 1)
						{
							sb.Append(", ");
						}
					}
				}
				else
				{
					// A null array is appended as an object, which adds nothing, so a null
					// destination list is logged as "()".
					sb.Append(dest);
				}
				sb.Append("), ");
				// A missing charging object is spelled out in the log rather than being left
				// blank.
				sb.Append(charging != null ? charging.ToString() : "Charging: -- NOT SET --");
				sb.Append(", Username: ").Append(username);
				sb.Append(", Password: ").Append("****");
				sb.Append("}");
				LoggingManager.WriteLog(sb.ToString(), "Trace");
			}
		}

		/// <summary>
		/// Sends plain text through the SMS port; unlike the ring tone and logo paths, no address
		/// validation happens here before the call.
		/// </summary>
		internal override MessageId sendSms(SmsMessage sms, string[] dest, string orig, Priority priority, Charging charging, string username, string password)
		{
			try
			{
				SendSmsBinding binding = getSendSmsPort(username, password);
				// Destinations are converted to end-user identifiers, and a null charging object
				// sends a null reservation id.
				string reqId = binding.sendSms(ParlayXConverter.toEndUserIdentifiers(dest), orig, chargingReservationId(charging), sms.Text);
				return new MessageId(reqId, MessageId.SMS_PORT);
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}


		/// <summary>
		/// Ring tones travel over the SMS port, so the returned id is tagged SMS_PORT and later
		/// status queries go to the SMS service.
		/// </summary>
		internal override MessageId sendRingTone(RingToneMessage ringtone, string[] dest, string orig, Priority priority, Charging charging, string username, string password)
		{
			validateOriginatorAddresses(orig);
			validateDestinationAddresses(dest);

			try
			{
				SendSmsBinding binding = getSendSmsPort(username, password);
				// The melody is sent together with the SMS format converted to its Parlay X form.
				string reqId = binding.sendSmsRingTone(ParlayXConverter.toEndUserIdentifiers(dest), orig, chargingReservationId(charging), ringtone.Melody, ParlayXConverter.toParlayXSmsFormat(ringtone.SmsFormat));
				return new MessageId(reqId, MessageId.SMS_PORT);
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Sends a logo image over the SMS port, using the same address checks and error mapping as
		/// sendRingTone.
		/// </summary>
		internal override MessageId sendLogo(LogoMessage logo, string[] dest, string orig, Priority priority, Charging charging, string username, string password)
		{
			validateOriginatorAddresses(orig);
			validateDestinationAddresses(dest);

			try
			{
				// The image bytes are read before the stub is created, so an exception from the
				// getter is also covered by the catch clauses below.
				byte[] img = logo.Image;
				SendSmsBinding binding = getSendSmsPort(username, password);
				string reqId = binding.sendSmsLogo(ParlayXConverter.toEndUserIdentifiers(dest), orig, chargingReservationId(charging), img, ParlayXConverter.toParlayXSmsFormat(logo.SmsFormat));
				return new MessageId(reqId, MessageId.SMS_PORT);
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Sends a multimedia message through MessageSender on the message port; the originator,
		/// subject and charging id are passed as optional values.
		/// </summary>
		internal override MessageId sendMms(MmsMessage mms, string[] dest, string orig, Priority priority, Charging charging, string username, string password)
		{
			validateDestinationAddresses(dest);

			try
			{
				MessageSender sender = getMessageSender(username, password);
				// Attachments come straight from the message; the id is tagged MESSAGE_PORT so
				// status lookups query the message service.
				string reqId = sender.sendMessage(ParlayXConverter.toEndUserIdentifiers(dest), optional(orig), optional(mms.Subject), ParlayXConverter.toParlayXMessagePriority(priority), optional(chargingReservationId(charging)), mms.Attachments);
				return new MessageId(reqId, MessageId.MESSAGE_PORT);
			}
			catch (GatewayException e)
			{
				// Gateway errors raised by MessageSender are rethrown at once so they skip the
				// unexpected-exception log below.
				throw e;
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Push messages use the same multimedia path as sendMms but with no subject, only the
		/// binary message's attachments.
		/// </summary>
		internal override MessageId sendPushSIMessage(AbstractBinaryMessage push, string[] dest, string orig, Priority priority, Charging charging, string username, string password)
		{
			validateDestinationAddresses(dest);

			try
			{
				MessageSender sender = getMessageSender(username, password);
				// optional(null) stands in for the absent subject field.
				string reqId = sender.sendMessage(ParlayXConverter.toEndUserIdentifiers(dest), optional(orig), optional(null), ParlayXConverter.toParlayXMessagePriority(priority), optional(chargingReservationId(charging)), push.Attachments);
				return new MessageId(reqId, MessageId.MESSAGE_PORT);
			}
			catch (GatewayException e)
			{
				throw e;
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Sends an SMPP message's attachments through MessageSender on the message port, with no
		/// subject, and tags the id MESSAGE_PORT.
		/// </summary>
		internal override MessageId sendSmppMessage(SmppMessage smpp, string[] dest, string orig,
		                                            Priority priority, Charging charging, string username,
		                                            string password)
		{
			dest = new string[1];
			try
			{
				MessageSender sender = getMessageSender(username, password);
				string reqId = sender.sendMessage(ParlayXConverter.toEndUserIdentifiers(dest), optional(orig),
				                                  optional(null), ParlayXConverter.toParlayXMessagePriority(priority),
				                                  optional(chargingReservationId(charging)), smpp.Attachments);
				return new MessageId(reqId, MessageId.MESSAGE_PORT);
			}
			catch (GatewayException e)
			{
				throw e;
			}
			catch (SoapException ex)
			{
				throw HandleSoapException(ex);
			}
			catch (WebException ex)
			{
				throw new MRemoteException(ex);
			}
			catch (System.UriFormatException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}


		/// <summary>
		/// Sends text through the SMS extension port, which returns a request id together with a
		/// count instead of just the id.
		/// </summary>
		internal override SendResult sendSmsWithResult(SmsMessage sms, string[] dest, string orig,
            Priority priority, Charging charging, string username, string password)
        {
            validateOriginatorAddresses(orig);
            validateDestinationAddresses(dest);

            try
            {
                SendSmsExtensionBinding binding = getSendSmsExtensionPort(username, password);
                org.csapi.www.schema.parlayx.sms.v1_0.SendResultType reqIdCount = binding.sendSms(
                    ParlayXConverter.toEndUserIdentifiers(dest), orig, chargingReservationId(charging), sms.Text);
                // The count from the gateway response is passed through unchanged beside an
                // SMS_PORT id.
                return new SendResult(new MessageId(reqIdCount.requestIdentifier, MessageId.SMS_PORT), reqIdCount.count);
            }
            catch (GatewayException e)
            {
                throw e;
            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (System.UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Multimedia send on the extension endpoint; MessageSender builds the SendResult itself,
        /// so no conversion happens here.
        /// </summary>
        internal override SendResult sendMmsWithResult(MmsMessage mms, string[] dest, string orig,
            Priority priority, Charging charging, string username, string password)
        {
            validateDestinationAddresses(dest);

            try
            {
                MessageSender sender = getMessageSenderExt(username, password);
                return sender.sendMessageWithResult(ParlayXConverter.toEndUserIdentifiers(dest),
                    optional(orig), optional(mms.Subject),
                    ParlayXConverter.toParlayXMessagePriority(priority),
                    optional(chargingReservationId(charging)), mms.Attachments);
            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (System.UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Binary messages such as push take the extension multimedia path with no subject.
        /// </summary>
        internal override SendResult sendBinaryMessageWithResult(AbstractBinaryMessage binary, string[] dest, string orig,
            Priority priority, Charging charging, string username, string password)
        {
            validateDestinationAddresses(dest);

            try
            {
                MessageSender sender = getMessageSenderExt(username, password);
                return sender.sendMessageWithResult(ParlayXConverter.toEndUserIdentifiers(dest),
                    optional(orig), optional(null), 
                    ParlayXConverter.toParlayXMessagePriority(priority),
					optional(chargingReservationId(charging)), binary.Attachments);
            }
            catch (GatewayException e)
            {
                throw e;
            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (System.UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        }


		///////////////////////////////////////////////////////////////////////////////
		// Notifications //////////////////////////////////////////////////////////////

		public override void registerMessageListener(string regId, MessageListener2 listener)
		{
			registerMessageListener(regId, listener, username, password);
		}

		/// <summary>
		/// Stores the credentials with the listener because MMS notifications later use them to
		/// download attachments.
		/// </summary>
		public override void registerMessageListener(string regId, MessageListener2 listener, string username, string password)
		{
			validateRegistrationId(regId);
			validateMessageListener(listener);
			validateCredentials(username, password);

			// REG_ID_ANY is normalised to null, which means the default listener slot.
			if (regId == REG_ID_ANY)
			{
				regId = null;
			}
			// Registers this manager as the receiver for the id before recording the listener
			// locally.
			NotificationManager2.getManager().registerReceiver(regId, this);
			if (regId != null)
			{
				// A specific registration id maps to its own PrivateListener; notifications for
				// ids not found here fall back to the default.
				listeners.Add(regId, new PrivateListener(listener, username, password));
			}
			else
			{
				defaultListener = new PrivateListener(listener, username, password);
			}
		}

		/// <summary>
		/// Undoes registerMessageListener: it removes the receiver from the notification manager
		/// and drops the local listener or clears the default.
		/// </summary>
		public override void cancelMessageListenerRegistration(string regId)
		{
			if (regId == REG_ID_ANY)
			{
				regId = null;
			}
			// For REG_ID_ANY this passes null to removeReceiver, matching the null used at
			// registration.
			NotificationManager2.getManager().removeReceiver(regId);
			if (regId != null)
			{
				listeners.Remove(regId);
			}
			else
			{
				defaultListener = null;
			}
		}

		///////////////////////////////////////////////////////////////////////////////
		// ISmsNotificationBinding ////////////////////////////////////////////////////

		public void notifySmsReception(string registrationIdentifier, string smsServiceActivationNumber, EndUserIdentifier senderAddress, string message)
		{
			// retrieveListener falls back to the default listener for unknown ids, so null here
			// means neither a specific nor a default listener exists.
			PrivateListener pl = retrieveListener(registrationIdentifier);
			if (pl != null)
			{
				ReceivedSms receivedSms = new ReceivedSms(new SmsMessage(message), ParlayXConverter.fromEndUserIdentifier(senderAddress), smsServiceActivationNumber, registrationIdentifier);
				MessageListener2 ml = pl.messageListener;

				// Run the listener registered
				if (LoggingManager.IsLogEnabled())
				{
					LoggingManager.WriteLog("Calling message listener with: " + receivedSms, "Trace");
				}
				// Exceptions thrown by the listener are logged inside the delegate and are not
				// passed back to the gateway callback.
				runListener(delegate() {
								try
								{
									// An incoming SMS that MessageHelper identifies as a delivery
									// report goes to deliveryReportReceived, not smsReceived.
									if (MessageHelper.isDeliveryReport(receivedSms))
									{
										ml.deliveryReportReceived(MessageHelper.createDeliveryReport(receivedSms));
									}
									else
									{
										ml.smsReceived(receivedSms);
									}
								}
								catch (Exception ex)
								{
								    LoggingManager.LogException("Exception occured during call to smsReceived on MessageListener2 implementation class", ex);
								}
							});
			}
			else
			{
				LoggingManager.WriteLog("No registered message listener for Registration ID: " + registrationIdentifier, "Error");
			}
		}

		///////////////////////////////////////////////////////////////////////////////
		// IMmNotificationBinding /////////////////////////////////////////////////////

		public void notifyMessageReception(string registrationIdentifier, MessageRef messageRef)
		{
			// For MMS notifications the attachments are downloaded before the listener runs, using
			// the credentials saved at registration.
			PrivateListener pl = retrieveListener(registrationIdentifier);
			if (pl != null)
			{
				try
				{
					// The message reference is converted and populated synchronously here; only
					// the listener call goes through runListener.
					ReceivedMms receivedMms = populateMms(fromParlayXMessageRef(messageRef, registrationIdentifier), pl.username, pl.password);
					MessageListener2 ml = pl.messageListener;

					// Run the listener registered
					if (LoggingManager.IsLogEnabled())
					{
						LoggingManager.WriteLog("Calling message listener with: " + receivedMms, "Trace");
					}
					// As with SMS, delivery reports are separated from ordinary MMS, and listener
					// exceptions are logged and swallowed.
					runListener(delegate() {
						            try
						            {
						               	if (MessageHelper.isDeliveryReport(receivedMms))
						               	{
						               		ml.deliveryReportReceived(MessageHelper.createDeliveryReport(receivedMms));
						               	}
						               	else
						               	{
						               		ml.mmsReceived(receivedMms);
						               	}
						            }
						            catch (Exception ex)
						            {
						                LoggingManager.LogException("Exception occured during call to mmsReceived on MessageListener2 implementation class", ex);
						            }
						        });
				}
				catch (GatewayException e)
				{
					// A failed attachment download is logged and rethrown as
					// MApplicationException, and the listener is not called.
					LoggingManager.LogException("Can't retrieve attachments for multimedia message on notification request.", e);
					throw new MApplicationException(e);
				}
			}
			else
			{
				LoggingManager.WriteLog("No registered message listener for Registration ID: " + registrationIdentifier, "Error");
			}
		}

		///////////////////////////////////////////////////////////////////////////////
		// INotificationExtensionBinding //////////////////////////////////////////////

		public void notifyLongSmsReception(string registrationIdentifier, string smsServiceActivationNumber, string senderAddress,
			string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum)
		{
			// Handles one segment of a concatenated SMS; this method does no reassembly.
			PrivateListener pl = retrieveListener(registrationIdentifier);
			if (pl != null)
			{
				MessageListener2 ml = pl.messageListener;
                // Each segment keeps its reference number, total and sequence number, so the
                // listener can combine them, for example segment 2 of 3 sharing a reference number
                // with the other two.
                ReceivedLongSmsSegment longSmsSegment = new ReceivedLongSmsSegment(registrationIdentifier, 
                    message, senderAddress, smsServiceActivationNumber, sarMsgRefNum, sarTotalSegments, sarSegmentSeqNum);

				// Run the listener registered
                if (LoggingManager.IsLogEnabled())
                {
                    LoggingManager.WriteLog("Calling message listener with: " + longSmsSegment, "Trace");
                }
				// Listener exceptions are logged and not rethrown, as with the other notification
				// paths.
				runListener(delegate()
								{
									try
									{
										ml.longSmsReceived(longSmsSegment);
									}
									catch (Exception ex)
									{
										LoggingManager.LogException(
											"Caught unhandled exception in message listener received MMS method.", ex);
									}
								});
			}
			else
			{
                LoggingManager.WriteLog("No registered message listener for Registration ID: " + registrationIdentifier, "Error");
			}
		}

		/// <summary>
		/// Resolves which listener gets a notification: REG_ID_ANY or null selects the default, and
		/// an id with no stored listener also falls back to the default, which may itself be null.
		/// </summary>
		private PrivateListener retrieveListener(string regId)
		{
			if (regId == REG_ID_ANY)
			{
				regId = null;
			}
			if (regId == null)
			{
				return defaultListener;
			}
			else
			{
				// The cast assumes only PrivateListener values are stored, which
				// registerMessageListener ensures for this class.
				PrivateListener pl = (PrivateListener)listeners[regId];
				if (pl == null)
				{
					pl = defaultListener;
				}
				return pl;
			}
		}

		/// <summary>
		/// Checks only the four base endpoints; the extension endpoints are checked separately by
		/// validateExtensionPortsURLs.
		/// </summary>
		private void validatePortsURLs()
		{
			if (sendSmsPortURL == null || receiveSmsPortURL == null || sendMessagePortURL == null || receiveMessagePortURL == null)
			{
				throw new ArgumentException("ServerURL must be set.");
			}
		}

        /// <summary>
        /// Called only from sendMessageWithResult, because only the WithResult paths use these
        /// endpoints.
        /// </summary>
        private void validateExtensionPortsURLs()
        {
            if (sendSmsExtensionPortURL == null || sendMessageExtensionPortURL == null)
            {
                throw new ArgumentException("ServerURL must be set.");
            }
        }

		/// <summary>
		/// Derives all six endpoint URLs from serverURL and logs them; it must run before any
		/// operation or the validators throw.
		/// </summary>
		protected override void initPortsURLs()
		{
			try
			{
				// The port constants are appended directly to serverURL with no separator
				// inserted, so the two strings must join into a valid URL.
				sendSmsPortURL = new Uri(serverURL + MessageManager2.SEND_SMS_PORT);
				receiveSmsPortURL = new Uri(serverURL + MessageManager2.RECEIVE_SMS_PORT);
				sendMessagePortURL = new Uri(serverURL + MessageManager2.SEND_MESSAGE_PORT);
				receiveMessagePortURL = new Uri(serverURL + MessageManager2.RECEIVE_MESSAGE_PORT);
				sendSmsExtensionPortURL = new Uri(serverURL + MessageManager2.SEND_SMS_EXTENSION_PORT);
				sendMessageExtensionPortURL = new Uri(serverURL + MessageManager2.SEND_MESSAGE_EXTENSION_PORT);

				LoggingManager.WriteLog(
					"MessageManager2 initialized. URLs :: " +
					"SendSmsPort-> " + sendSmsPortURL + ", " +
					"ReceiveSmsPort-> " + receiveSmsPortURL + ", " +
					"SendMessagePort-> " + sendMessagePortURL + ", " +
					"ReceiveMessagePort-> " + receiveMessagePortURL + ", " +
                    "SendSmsExtensionPort-> " + sendSmsExtensionPortURL + ", " +
                    "SendMessageExtensionPort-> " + sendMessageExtensionPortURL
				                       , "Information");
			}
			catch (UriFormatException ex)
			{
				// A malformed URL surfaces as ArgumentException carrying the offending server URL;
				// fields assigned before the failing line keep their new values.
				throw new ArgumentException("Not valid ServerURL: " + serverURL, ex);
			}
		}


		/// <summary>
		/// Builds a new stub on every call with the given credentials and the shared timeout; stubs
		/// are not cached or reused.
		/// </summary>
		private SendSmsBinding getSendSmsPort(string username, string password)
		{
			try
			{
				SendSmsBinding port = new SendSmsBinding();
				port.Url = sendSmsPortURL.ToString();
				applyCredentialsToStub(username, password, port);
				applyTimeoutToStub(port);
				return port;
			}
			catch (Exception e)
			{
				// Any failure while setting up the stub, including a null URL, is wrapped in a
				// plain Exception with this message.
				throw new Exception("Can't instantiate send sms port.", e);
			}
		}

		private ReceiveSmsBinding getReceiveSmsPort(string username, string password)
		{
			try
			{
				ReceiveSmsBinding port = new ReceiveSmsBinding();
				port.Url = receiveSmsPortURL.ToString();
				applyCredentialsToStub(username, password, port);
				applyTimeoutToStub(port);
				return port;
			}
			catch (Exception e)
			{
				throw new Exception("Can't instantiate receive sms port.", e);
			}
		}

		private SendMessageBinding getSendMessagePort(string username, string password)
		{
			try
			{
				SendMessageBinding port = new SendMessageBinding();
				port.Url = sendMessagePortURL.ToString();
				applyCredentialsToStub(username, password, port);
				applyTimeoutToStub(port);
				return port;
			}
			catch (Exception e)
			{
				throw new Exception("Can't instantiate send message port.", e);
			}
		}

		/// <summary>
		/// Same as getMessageSender but points at the extension endpoint, which returns a
		/// SendResult.
		/// </summary>
		private MessageSender getMessageSenderExt(string username, string password)
		{
			try
			{
				MessageSender sender = new MessageSender();
				sender.URL = sendMessageExtensionPortURL.ToString();
				sender.Username = username;
				sender.Password = password;
                sender.Timeout = timeout;
                return sender;
			}
			catch (Exception e)
			{
				throw new Exception("Can't instantiate send message port.", e);
			}
		}

		/// <summary>
		/// MessageSender takes its credentials and timeout as properties rather than through
		/// applyCredentialsToStub.
		/// </summary>
		private MessageSender getMessageSender(string username, string password)
		{
			try
			{
				MessageSender sender = new MessageSender();
				sender.URL = sendMessagePortURL.ToString();
				sender.Username = username;
				sender.Password = password;
                sender.Timeout = timeout;
				return sender;
			}
			catch (Exception e)
			{
				throw new Exception("Can't instantiate send message port.", e);
			}
		}

		private ReceiveMessageBinding getReceiveMessagePort(string username, string password)
		{
			try
			{
				ReceiveMessageBinding port = new ReceiveMessageBinding();
				port.Url = receiveMessagePortURL.ToString();
				applyCredentialsToStub(username, password, port);
				applyTimeoutToStub(port);
				return port;
			}
			catch (Exception e)
			{
				throw new Exception("Can't instantiate receive message port.", e);
			}
		}

        private SendSmsExtensionBinding getSendSmsExtensionPort(string username, string password)
        {
            try
            {
                SendSmsExtensionBinding port = new SendSmsExtensionBinding();
                port.Url = sendSmsExtensionPortURL.ToString();
                applyCredentialsToStub(username, password, port);
                applyTimeoutToStub(port);
                return port;
            }
            catch (Exception e)
            {
                throw new Exception("Can't instantiate send sms extension port.", e);
            }
        }

        /// <summary>
        /// Used only by populateMms to download the attachments of a received message from the
        /// receive message port.
        /// </summary>
        private MessageReceiver getMessageReceiver(string username, string password)
        {
            try
            {
                MessageReceiver receiver = new MessageReceiver();
                receiver.URL = receiveMessagePortURL.ToString();
                receiver.Username = username;
                receiver.Password = password;
                receiver.Timeout = timeout;
                return receiver;
            }
            catch (Exception e)
            {
                throw new Exception("Can't instantiate message receiver.", e);
            }
        }

		/// <summary>
		/// Maps each polled SMS to a ReceivedSms in the same order; an empty array gives an empty
		/// result.
		/// </summary>
		private ReceivedSms[] fromParlayXSmsType(org.csapi.www.schema.parlayx.sms.v1_0.SmsType[] types, string regId)
		{
			ReceivedSms[] rcvs = new ReceivedSms[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
                // The service activation number is passed as null because the polled data does not
                // supply it here.
                rcvs[i] = new ReceivedSms(new SmsMessage(types[i].message), ParlayXConverter.fromEndUserIdentifier(types[i].senderAddress), null, regId);
			}
			return rcvs;
		}

		/// <summary>
		/// Creates an unpopulated ReceivedMms that carries the reference id; populateMms later
		/// fills in its parts.
		/// </summary>
		private ReceivedMms fromParlayXMessageRef(org.csapi.www.schema.parlayx.mm.v1_0.MessageRef messageRef, string regId)
		{
			return new ReceivedMms(messageRef.messageRefIdentifier, ParlayXConverter.fromEndUserIdentifier(messageRef.senderAddress), 
				messageRef.messageServiceActivationNumber, messageRef.subject, messageRef.message, ParlayXConverter.fromParlayXMessagePriority(messageRef.priority), 
				regId);
		}

		private ReceivedMms[] fromParlayXMessageRefs(org.csapi.www.schema.parlayx.mm.v1_0.MessageRef[] messageRefs, string regId)
		{
			ReceivedMms[] rcvs = new ReceivedMms[messageRefs.Length];
			for (int i = 0; i < messageRefs.Length; i++)
			{
				rcvs[i] = fromParlayXMessageRef(messageRefs[i], regId);
			}
			return rcvs;
		}

		/// <summary>
		/// Downloads the record's attachments by reference id and adds each as an MmsPart; records
		/// already marked Populated are returned without a network call.
		/// </summary>
		private ReceivedMms populateMms(ReceivedMms record, string username, string password)
		{
			// The same record object is returned in both cases, and its message is changed in
			// place.
			if (!record.Populated)
			{
				try
				{
					MessageReceiver receiver = getMessageReceiver(username, password);
					Attachment[] attachs = receiver.getMessage(record.RefId);
					MmsMessage mms = record.MmsMessage;
					// Parts are added in the order the gateway returns the attachments.
					for (int i = 0; i < attachs.Length; i++)
					{
						mms.addPart(new MmsPart(attachs[i].Bytes, attachs[i].ContentType, attachs[i].ContentId, attachs[i].ContentLocation));
					}
				}
				catch (GatewayException e)
				{
					// Gateway errors keep their type; everything else is wrapped below.
					throw e;
				}
                catch (Exception e)
                {
                    // Other failures, such as transport errors, reach callers as
                    // MApplicationException.
                    throw new MApplicationException(e);
                }
			}
			return record;
		}

		/// <summary>
		/// Populates records in place and returns the same array, so a failure part-way leaves
		/// earlier records populated.
		/// </summary>
		private ReceivedMms[] populateMmses(ReceivedMms[] records, string username, string password)
		{
			for (int i = 0; i < records.Length; i++)
			{
				records[i] = populateMms(records[i], username, password);
			}
			return records;
		}

        /// <summary>
        /// A null charging object gives a null reservation id, so sends without charging pass null
        /// to the gateway.
        /// </summary>
        protected string chargingReservationId(Charging charging)
        {
            if (charging == null)
                return null;
            return charging.ReservationId;
        }

		/// <summary>
		/// Converts a SOAP fault into a typed GatewayException, using an exception name taken from
		/// the fault detail or the Actor and a message built from known detail elements. If parsing
		/// or mapping throws, it returns a generic GatewayException wrapping the fault.
		/// </summary>
		private GatewayException HandleSoapException(SoapException ex)
		{
            try
            {
                // A fault with no Detail makes this line throw, which falls through to the generic
                // GatewayException at the end.
                XmlDocument detail = new XmlDocument();
                detail.LoadXml(ex.Detail.OuterXml);
                // An XmlNodeList index past the end yields null, so a missing exceptionName
                // element leaves both names null.
                XmlNode exNameNode = detail.GetElementsByTagName("exceptionName", "*")[0];
                string exceptName = null;
                string exName = null;
                if (exNameNode != null)
                {
                    exceptName = exNameNode.InnerXml;

                    // exceptionName example:
                    // org.csapi._3gpp.wsdl.parlayx.common.API.PolicyException

                    Regex regex = new Regex(@"^(\w+\.)*(?<exName>\w+)");
                    // The regex strips the package prefix: for
                    // "org.csapi._3gpp.wsdl.parlayx.common.API.PolicyException" the greedy prefix
                    // group consumes up to "API." and exName becomes "PolicyException".
                    Match match = regex.Match(exceptName);
                    exName = match.Groups["exName"].Value;
                }

                // if not found try to take exception name from Actor
                if (exName == null || exName == "")
                {
                    // Used only when exceptionName gave no name; the Actor value is taken as is.
                    if (ex.Actor != null && ex.Actor != "")
                    {
                        exName = ex.Actor;
                    }
                }

                // exception message detail
                string exMessage = null;
                // Each detail section is optional; a missing node throws on InnerText, the empty
                // catch skips it, and the remaining sections are still tried.
                try
                {
                    XmlNode faultDataNode = detail.GetElementsByTagName("faultData", "*")[0];
                    exMessage += faultDataNode.InnerText;
                    exMessage += "\r\n";
                }
                catch (Exception)
                {
                }
                try
                {
                    XmlNode message = detail.GetElementsByTagName(exName, "*")[0];
                    exMessage += message.InnerText;
                    exMessage += "\r\n";
                }
                catch (Exception)
                {
                }
                try
                {
                    XmlNode serviceException = detail.GetElementsByTagName("ServiceException", "*")[0];
                    exMessage += serviceException.InnerText;
                    exMessage += "\r\n";
                }
                catch (Exception)
                {
                }
                try
                {
                    XmlNode detailString = detail.GetElementsByTagName("string", "*")[0];
                    exMessage += detailString.InnerText;
                    exMessage += "\r\n";
                }
                catch (Exception)
                {
                }

                // exMessage joins the sections found, each ending in CRLF; when none are present
                // it stays null.
                return ExceptionHandler.MessageGetException(exName, exMessage, ex);
            }
            catch (Exception)
            {
            }

			// Fallback when the detail could not be parsed or mapped: the raw SoapException is
			// wrapped without a specific type.
			return new GatewayException(ex);
		}


		/// <summary>
		/// Pairs a listener with the credentials it was registered with, so notification handling
		/// can make authenticated calls such as MMS attachment downloads.
		/// </summary>
		private class PrivateListener
		{
			internal MessageListener2 messageListener;
			internal string username;
			internal string password;

			public PrivateListener(MessageListener2 messageListener, string username, string password)
			{
				this.messageListener = messageListener;
				this.username = username;
				this.password = password;
			}

		}

	}
}
