/*
 * Holds one incoming Parlay X message reference and routes it to a MessageListener when
 * StartHandling runs, which MessageHandler does on a new thread for each queued Message. A
 * reference with neither an identifier nor a subject is treated as text: it is first checked for a
 * delivery report pattern, and otherwise it is passed on as an SMS. A reference with an identifier
 * has its attachments fetched through the MessageManager and is passed on as an MMS. Listener
 * exceptions are logged and not rethrown.
 */
using System;
using System.Text.RegularExpressions;

namespace hr.brarerix.mgw.client.message.notification
{
	/// <summary>
	/// Класа Message обрађује једну долазећу поруку (SMS, MMS или извештај о испоруци)
	/// и прослеђује је MessageListener-у.
	/// </summary>
	public class Message
	{
		private org.csapi.www.schema.parlayx.mm.v1_0.MessageRef _messageRef;
		private string _registrationIdentifier;
		private hr.brarerix.mgw.client.message.MessageManager _messageManager;
		private MessageListener _messageListener;

		/// <summary>
		/// Message(MessageRef messageRef_, string registrationIdentifier_, MessageManager messageManager_, MessageListener messageListener_)
		/// </summary>
		public Message(org.csapi.www.schema.parlayx.mm.v1_0.MessageRef messageRef_, string registrationIdentifier_, hr.brarerix.mgw.client.message.MessageManager messageManager_, MessageListener messageListener_)
		{
			_messageRef = messageRef_;
			_registrationIdentifier = registrationIdentifier_;
			_messageManager = messageManager_;
			_messageListener = messageListener_;
		}

		/// <summary>
		/// StartHandling()
		/// </summary>
		public void StartHandling()
		{
			string senderAddress = null;
			string serviceActivationNumber = null;

			// Each field is read in its own try, so a null senderAddress leaves the local null and
			// handling still goes on.
			try
			{
				senderAddress = _messageRef.senderAddress.value;
			}
			catch(Exception)
			{}

			try
			{
				serviceActivationNumber = _messageRef.messageServiceActivationNumber;
			}
			catch(Exception)
			{}

			try
			{
				// This is the text branch. A reference with a subject but no identifier matches
				// neither branch and is left unhandled without a log line.
				if(_messageRef != null
					&& (_messageRef.messageRefIdentifier == null || _messageRef.messageRefIdentifier.Length <= 0)
					&& (_messageRef.subject == null || _messageRef.subject.Length <= 0))
				{
					string messageId = null;
					// These defaults are replaced only when IsDeliveryStatus returns true.
					org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus status = org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus.DeliveryUncertain;

					if(IsDeliveryStatus(_messageRef.message, ref messageId, ref status))
					{
						hr.brarerix.mgw.client.message.DeliveryStatusInfo statusInfo = null;
						try
						{
							// If the sender is null or the status cannot be converted, statusInfo
							// stays null and the listener is still called with null.
							statusInfo = new hr.brarerix.mgw.client.message.DeliveryStatusInfo(_messageRef.senderAddress.value, hr.brarerix.mgw.client.ParlayXConverter.fromParlayXDeliveryStatus(status));
						}
						catch(Exception)
						{}

						if(_messageListener != null)
						{
							try
							{
								_messageListener.deliveryStatusReceived(messageId, statusInfo, _messageRef.messageServiceActivationNumber, _registrationIdentifier);
							}
							catch(Exception e)
							{
								LogHandler.GetInstance().PrintStackTrace(e);
							}
						}
						else
							LogHandler.GetInstance().PrintMessage("Message Listener is not initialized.");
					}
					else
					{
						// Any text that does not parse as a delivery report becomes the SMS body,
						// including text where the ID or STAT part is malformed.
						hr.brarerix.mgw.client.message.SmsMessage smsMessage = new hr.brarerix.mgw.client.message.SmsMessage(_messageRef.message);

						if(_messageListener != null)
						{
							try
							{
								_messageListener.smsReceived(smsMessage, senderAddress, serviceActivationNumber, hr.brarerix.mgw.client.ParlayXConverter.fromParlayXMessagePriority(_messageRef.priority), _registrationIdentifier);
							}
							catch(Exception e)
							{
								LogHandler.GetInstance().PrintStackTrace(e);
							}
						}
						else
							LogHandler.GetInstance().PrintMessage("Message Listener is not initialized.");
					}
				}
				else if(_messageRef != null && _messageRef.messageRefIdentifier != null && _messageRef.messageRefIdentifier.Length > 0 && _messageManager != null)
				{
					// Attachments are fetched synchronously before the listener is called. If this
					// fetch throws, the outer catch logs the error and the listener is never
					// called.
					hr.brarerix.mgw.client.message.Attachment[] attachments = _messageManager.getMessageAttachment(_registrationIdentifier, _messageRef.messageRefIdentifier);
					hr.brarerix.mgw.client.message.MmsMessage mmsMessage = new hr.brarerix.mgw.client.message.MmsMessage(_messageRef.subject);
					mmsMessage.Attachments = attachments;

					if(_messageListener != null)
					{
						try
						{
							_messageListener.mmsReceived(mmsMessage, senderAddress, serviceActivationNumber, hr.brarerix.mgw.client.ParlayXConverter.fromParlayXMessagePriority(_messageRef.priority), _registrationIdentifier);
						}
						catch(Exception e)
						{
							LogHandler.GetInstance().PrintStackTrace(e);
						}
					}
					else
						LogHandler.GetInstance().PrintMessage("Message Listener is not initialized.");
				}
			}
			catch(Exception e)
			{
				// This catch handles failures outside the listener calls, such as a failed
				// attachment fetch or SMS construction.
				LogHandler.GetInstance().PrintMessage(e.ToString());
			}
		}

		/// <summary>
		/// IsDeliveryStatus(string message, ref string messageId, ref DeliveryStatus status)
		/// </summary>
		/// <param name="message"></param>
		/// <param name="messageId"></param>
		/// <param name="status"></param>
		/// <returns></returns>
		private bool IsDeliveryStatus(string message, ref string messageId, ref org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus status)
		{
			// A null body counts as plain text, so the caller builds an SmsMessage from it.
			if(message == null)
				return false;

			// The pattern is anchored at the start and needs a single space before STAT. For
			// example, "ID:ab-12 STAT:deliveryuncertain" gives id "ab-12" and status text
			// "deliveryuncertain".
			Regex regex = new Regex("^ID:(?<id>(\\w|-)+) STAT:(?<status>\\w+)");
			Match match = regex.Match(message);
			// When the pattern does not match, both group values are empty strings rather than
			// null.
			string id = match.Groups["id"].Value;
			string statusText = match.Groups["status"].Value;
			org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus parsedStatus = org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus.DeliveryUncertain;

			try
			{
				// The parse ignores case, so "deliveryuncertain" maps to DeliveryUncertain. Empty
				// or unknown text makes Enum.Parse throw, and the method then reports plain text.
				parsedStatus = (org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus)Enum.Parse(typeof(org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus), statusText, true);
			}
			catch(Exception)
			{
				return false;
			}

			// The ref parameters are written only on success, so on failure the caller keeps its
			// defaults.
			if(id != null && id != "")
			{
				messageId = id;
				status = parsedStatus;
				return true;
			}
			return false;
		}
	}
}
