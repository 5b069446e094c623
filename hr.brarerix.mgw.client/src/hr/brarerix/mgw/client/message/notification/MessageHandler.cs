/*
 * Turns one incoming Parlay X message notification into a listener callback for an SMS, an MMS or
 * a delivery status. The MessageManager and MessageListener properties must both be set before
 * notifyMessageReception is called, or it throws before doing anything else. The sender address
 * loses a leading "tel:" prefix, then the notification is sorted. With no reference identifier and
 * no subject, the text is tested against the delivery-status pattern. With a reference identifier,
 * it is an MMS whose attachments are fetched through MessageManager. Each listener call runs on
 * its own new thread, and anything the listener throws is only logged.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using hr.brarerix.mgw.client.security;
using MessageRef = org.csapi.www.schema.parlayx.mm.v1_0.MessageRef;
using DeliveryStatus = org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus;

namespace hr.brarerix.mgw.client.message.notification
{
    /// <summary>
    /// MessageHandler receives Parlay-X message notifications and passes them on to the
    /// MessageListener as an SMS, an MMS or a delivery status, depending on their content.
    /// A notification with a message reference identifier is treated as an MMS.
    /// </summary>
    public class MessageHandler
    {
        /// <summary>
        /// Receives every callback, always from a freshly started background thread, so its methods
        /// may run concurrently.
        /// </summary>
        private MessageListener messageListener;
        /// <summary>
        /// Used here only to download MMS attachments by route and message reference identifier.
        /// </summary>
        private MessageManager messageManager;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MessageHandler()
        { 
        }

        /// <summary>
        /// Entry point for a received notification; it returns once the listener thread is started,
        /// without waiting for the listener.
        /// </summary>
        public void notifyMessageReception(String routeId, MessageRef messageRef)
        {
            // Runs first so that a missing dependency fails before any parsing, logging or thread
            // start.
            checkDependencies();

            if (messageRef == null) {
                throw new System.ArgumentNullException("MessageRef is null");
            }
            Priority priority = ParlayXConverter.fromParlayXMessagePriority(messageRef.priority);
            String serviceAddress = messageRef.messageServiceActivationNumber;
            String endUserAddress = messageRef.senderAddress.value;
            // The prefix match ignores case, so "TEL:12345" and "tel:12345" both become "12345" in
            // the address passed on.
            if (endUserAddress.StartsWith("tel:", StringComparison.InvariantCultureIgnoreCase)) {
                endUserAddress = endUserAddress.Substring("tel:".Length);
            }

            LoggingManager.WriteLog("Received call on operation 'notifyMessageReception'(MmNotificationPort): source=" + endUserAddress +
                    " serviceAddress=" + serviceAddress + " priority=" + messageRef.priority +
                    " messageRefID=" + messageRef.messageRefIdentifier +
                    " routeId=" + routeId, "Trace");
  
            //if subject null or empty and identifier null or empty -> this is a sms
            if (messageRef != null) {
                // Null and empty count the same, for both the reference identifier and the
                // subject.
                if ((messageRef.messageRefIdentifier == null || messageRef.messageRefIdentifier.Length <= 0) &&
                        (messageRef.subject == null || messageRef.subject.Length <= 0)) {

                    // They're no messageref id and no subject -> it could be a
                    // delivery status notification

                    String messageId = "";
                    // Placeholders only; IsDeliveryStatus overwrites them just when it returns
                    // true.
                    DeliveryStatus deliveryStatus = DeliveryStatus.DeliveryUncertain;

                    if (IsDeliveryStatus(messageRef.message, ref messageId, ref deliveryStatus)) {
                        // It was a delivery status message
                        processDeliveryStatusReceipt(messageId, deliveryStatus, endUserAddress, serviceAddress, routeId);
                    } else {
                        // It's a normal message
                        processSmsReceipt(messageRef, endUserAddress, serviceAddress, priority, routeId);
                    }
                }
            }

            //if identifier not empty -> this is a mms
            if (messageRef != null && messageRef.messageRefIdentifier != null && messageRef.messageRefIdentifier.Length > 0) {
                 // Tested separately from the block above, which requires an empty identifier, so
                 // one notification reaches at most one of the three handlers.
                 processMmsReceipt(messageRef, endUserAddress, serviceAddress, priority, routeId);
            }
        }
        
        /// <summary>
        /// The message id goes to the log and to the listener as its own argument;
        /// DeliveryStatusInfo holds only the address and the converted status.
        /// </summary>
        private void processDeliveryStatusReceipt(String messageId, DeliveryStatus deliveryStatus, String endUserAddress, String serviceAddress, String routeId) {
            // Convert ParlayX DeliveryStatus to 'hr' version
            // of delivery status with receipt information
            Status status = ParlayXConverter.fromParlayXDeliveryStatus(deliveryStatus);

            // Create the delivery status info-polo
            DeliveryStatusInfo deliveryReceipt = new DeliveryStatusInfo(endUserAddress, status);

            LoggingManager.WriteLog("Delivery report received: messageId=" + messageId + " deliveryStatus=" + deliveryReceipt +
                    " serviceAddress=" + serviceAddress + " routeId=" + routeId, "Trace");

            // Exceptions are caught inside the thread because nothing else could catch them there,
            // and an unhandled exception on a thread ends the process.
            System.Threading.ThreadStart ts = delegate() {
                try {
                    messageListener.deliveryStatusReceived(messageId, deliveryReceipt, serviceAddress, routeId);
                } catch (Exception e) {
                    LoggingManager.LogException("Error while notifying listener about received delivery status", e);
                }
            };
            new System.Threading.Thread(ts).Start();
        }

        private void processSmsReceipt(MessageRef messageRef, String endUserAddress, String serviceAddress, Priority priority, String routeId) {
            // The message text is the whole SMS body; priority and addresses travel to the
            // listener as separate arguments.
            SmsMessage smsMessage = new SmsMessage(messageRef.message);
            logMessageReceipt(smsMessage, endUserAddress, serviceAddress, priority, routeId);

            System.Threading.ThreadStart ts = delegate() {
                try {
                    messageListener.smsReceived(smsMessage, endUserAddress, serviceAddress, priority, routeId);
                } catch (Exception e) {
                    LoggingManager.LogException("Error while notifying listener about received SMS", e);
                }
            };
            new System.Threading.Thread(ts).Start();
        }

        /// <summary>
        /// Attachments are downloaded synchronously before the listener thread starts, so the
        /// listener receives the MMS already filled in.
        /// </summary>
        private void processMmsReceipt(MessageRef messageRef, String endUserAddress, String serviceAddress, Priority priority, String routeId) {
            try {

                // Get message content 
                MmsMessage mmsMessage = new MmsMessage(messageRef.subject);

                LoggingManager.WriteLog("Ref:" + messageRef.messageRefIdentifier +
                                        ", Sender:" + messageRef.senderAddress +
                                        ", Orig:" + messageRef.messageServiceActivationNumber +
                                        ", Priority:" + messageRef.priority +
                                        ", Message:" + messageRef.message, "Trace");

                // Check we have message attachment
                try {
                    // A NoRouteCredentialsException here is only logged; the MMS is still
                    // delivered, without attachments.
                    Attachment[] attachments = messageManager.getMessageAttachment(routeId, messageRef.messageRefIdentifier);
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        mmsMessage.addAttachment(attachments[i]);
                    }
                } catch (NoRouteCredentialsException e) {
                    LoggingManager.LogException(e);
                }

                logMessageReceipt(mmsMessage, endUserAddress, serviceAddress, priority, routeId);
                
                System.Threading.ThreadStart ts = delegate() {
                    try {
                        messageListener.mmsReceived(mmsMessage, endUserAddress, serviceAddress, priority, routeId);
                    } catch (Exception e) {
                        LoggingManager.LogException("Error while notifying listener about received MMS", e);
                    }
                };
                new System.Threading.Thread(ts).Start();      
            } catch (GatewayException e) {
                // These three failures can come only from the attachment download, which happens
                // before the thread start. The listener is then never called, and the caller gets
                // an ApplicationException that keeps only the message text.
                throw new System.ApplicationException(e.Message);
            } catch (UnknownMessageIdentifierException e) {
                throw new System.ApplicationException(e.Message);
            } catch (System.Net.WebException e) {
                throw new System.ApplicationException(e.Message);
            }
        }

        private void logMessageReceipt(Message message, String endUserAddress, String serviceAddress, Priority priority, String routeId) {
            // The message text is only assembled when logging is on, saving the string work
            // otherwise.
            if (LoggingManager.IsLogEnabled()) {
                StringBuilder sb = new StringBuilder("Message received:");
                sb.Append(" message=").Append(message);
                sb.Append(" endUserAddress=").Append(endUserAddress);
                sb.Append(" serviceAddress=").Append(serviceAddress);
                sb.Append(" priority=").Append(priority);
                sb.Append(" routeId=").Append(routeId);

                LoggingManager.WriteLog(sb.ToString(), "Trace");
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for the first missing dependency, checking MessageManager
        /// before MessageListener.
        /// </summary>
        private void checkDependencies()
        {
            if (messageManager == null)
            {
                throw new System.ArgumentNullException("MessageManager has to be set");
            }
            if (messageListener == null)
            {
                throw new System.ArgumentNullException("MessageListener has to be set");
            }
        }

        /// <summary>
        /// Can be replaced at any time; each notification reads whatever value is set when it runs.
        /// </summary>
        public MessageManager MessageManager
        {
            get
            {
                return messageManager;
            }
            set
            {
                messageManager = value;
            }
        }

        public MessageListener MessageListener
        {
            get
            {
                return messageListener;
            }
            set
            {
                messageListener = value;
            }
        }

        /// <summary>
        /// Returns true and fills both ref parameters only when the text starts with a valid id and
        /// a status name. For example, "ID:ab-12 STAT:deliveryuncertain" gives messageId "ab-12"
        /// and status DeliveryUncertain.
        /// </summary>
        private bool IsDeliveryStatus(String message, ref String messageId, ref DeliveryStatus status) {
            if (message == null) {
                return false;
            }
            // Anchored at the start of the text. The id may hold only word characters and hyphens,
            // and exactly one space must come before "STAT:".
            Regex regex = new Regex("^ID:(?<id>(\\w|-)+) STAT:(?<status>\\w+)");
            Match match = regex.Match(message);
            String id = match.Groups["id"].Value;
            String statusString = match.Groups["status"].Value;

            DeliveryStatus deliveryStatus = DeliveryStatus.DeliveryUncertain;
            try {
                // When the pattern does not match, the status group is empty and Enum.Parse
                // throws, so any non-matching text is treated as an ordinary SMS. Matching ignores
                // case.
                deliveryStatus = (DeliveryStatus)Enum.Parse(typeof(DeliveryStatus), statusString, true);
            } catch (Exception) {
                return false;
            }

            // Only reached after the status parsed, so the id check decides the result without
            // touching the ref parameters on failure.
            if (id != null && id != "") {
                messageId = id;
                status = deliveryStatus;
                return true;
            } else {
                return false;
            }
        }
    }
}
