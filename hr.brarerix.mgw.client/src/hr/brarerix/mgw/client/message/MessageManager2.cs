/*
 * Abstract base class declaring the messaging operations a manager must offer: sending messages
 * with either a MessageId or a SendResult back, reading delivery status, fetching received SMS and
 * MMS by registration ID, and managing message listeners. Most public operations come in two
 * overloads, one of them also taking a username and password. Internal per-type send methods,
 * which always take credentials, sit beside them. Shared timeout, port-name and content-type
 * constants and null-check helpers are provided for derived managers.
 */
using System;
using hr.brarerix.mgw.client.charging;
using hr.brarerix.mgw.client.common;
using hr.brarerix.mgw.client.message.notification;

namespace hr.brarerix.mgw.client.message
{
  public abstract class MessageManager2 : AbstractManager2
  {
    /// <summary>
    /// The overload without credentials carries none of its own; implementations choose where
    /// credentials come from.
    /// </summary>
    public abstract MessageId sendMessage(Message message, string[] dest, string orig,
        Priority priority, Charging charging);

    public abstract MessageId sendMessage(Message message, string[] dest, string orig,
        Priority priority, Charging charging, string username, string password);

    /// <summary>
    /// These return a SendResult rather than just the MessageId that sendMessage returns.
    /// </summary>
    public abstract SendResult sendMessageWithResult(Message message,
        string[] dest, string orig, Priority priority, Charging charging);

    public abstract SendResult sendMessageWithResult(Message message,
        string[] dest, string orig, Priority priority, Charging charging, string username, string password);

    public abstract DeliveryStatusInfo[] getMessageDeliveryStatus(MessageId mid);

    public abstract DeliveryStatusInfo[] getMessageDeliveryStatus(MessageId mid, string username, string password);

    /// <summary>
    /// A regId passes validateRegistrationId whenever it is non-null, so REG_ID_ANY is accepted
    /// there as well.
    /// </summary>
    public abstract ReceivedSms[] receiveSmsMessages(string regId);

    public abstract ReceivedSms[] receiveSmsMessages(string regId, string username, string password);

    public abstract ReceivedMms[] receiveMmsMessages(string regId,
        Priority priority);

    public abstract ReceivedMms[] receiveMmsMessages(string regId,
        Priority priority, string username, string password);

    public abstract void registerMessageListener(string regId,
        MessageListener2 listener);

    public abstract void registerMessageListener(string regId,
        MessageListener2 listener, string username, string password);

    /// <summary>
    /// Unlike registerMessageListener, cancellation has no overload taking credentials.
    /// </summary>
    public abstract void cancelMessageListenerRegistration(string regId);


    /// <summary>
    /// Every per-type sender takes explicit credentials and is internal, so callers outside the
    /// assembly go through the public send methods.
    /// </summary>
    internal abstract MessageId sendSms(SmsMessage sms, string[] dest, string orig,
        Priority priority, Charging charging, string username, string password);

    internal abstract MessageId sendRingTone(RingToneMessage ringtone, string[] dest,
        string orig, Priority priority, Charging charging, string username, string password);

    internal abstract MessageId sendLogo(LogoMessage logo, string[] dest, string orig,
        Priority priority, Charging charging, string username, string password);

    internal abstract MessageId sendMms(MmsMessage mms, string[] dest, string orig,
        Priority priority, Charging charging, string username, string password);

    internal abstract MessageId sendPushSIMessage(AbstractBinaryMessage push, string[] dest,
        string orig, Priority priority, Charging charging, string username, string password);

    internal abstract MessageId sendSmppMessage(SmppMessage smpp, string[] dest,
        string orig, Priority priority, Charging charging, string username, string password);

    internal abstract SendResult sendSmsWithResult(SmsMessage sms, string[] dest,
        string orig, Priority priority, Charging charging, string username, string password);

    internal abstract SendResult sendMmsWithResult(MmsMessage mms, string[] dest,
        string orig, Priority priority, Charging charging, string username, string password);

    internal abstract SendResult sendBinaryMessageWithResult(AbstractBinaryMessage binaryMessage, string[] dest, string orig, Priority priority, Charging charging, string username, string password);

    /// <summary>
    /// MessageManagerImpl starts its timeout field from this value and copies that field into every
    /// SOAP port it builds; setting its Timeout property replaces it.
    /// </summary>
    public static readonly int DEFAULT_TIMEOUT = 30000;


    /// <summary>
    /// Port names are protected, so only derived managers can read them.
    /// </summary>
    protected static readonly string SEND_SMS_PORT = "SendSmsPort";
    protected static readonly string RECEIVE_SMS_PORT = "ReceiveSmsPort";

    protected static readonly string SEND_MESSAGE_PORT = "SendMessagePort";
    protected static readonly string RECEIVE_MESSAGE_PORT = "ReceiveMessagePort";

    protected static readonly string SEND_SMS_EXTENSION_PORT = "SendSmsExtensionPort";
    protected static readonly string SEND_MESSAGE_EXTENSION_PORT = "SendMessageExtensionPort";
  
  
  
    /// <summary>
    /// These content-type strings are visible only inside the assembly, and being static readonly
    /// they cannot be reassigned.
    /// </summary>
    internal static readonly string WAP_PUSH_CONTENT_TYPE = "application/vnd.draveza.mgw.pushsi";
    internal static readonly string SMPP_CONTENT_TYPE = "application/vnd.draveza.mgw.smpp";

    /// <summary>
    /// MessageManagerImpl compares a routeId with this value using string equality; on a match it
    /// treats the route as null and stores the handler as its default listener instead of keying it
    /// by route.
    /// </summary>
    public static readonly string REG_ID_ANY = string.Empty;

    /// <summary>
    /// Each helper below rejects only null, throwing ArgumentNullException; any other value,
    /// however malformed, passes through.
    /// </summary>
    protected void validateMessage(Message message)
    {
      if ( message == null )
      {
        throw new ArgumentNullException("Message must be set but is null.");
      }
    }

    protected void validateMessageId(MessageId msgId)
    {
      if ( msgId == null )
      {
        throw new ArgumentNullException("MesssageId must be specified but is null.");
      }
    }

    protected void validateRegistrationId(string regId)
    {
      if ( regId == null )
      {
        throw new ArgumentNullException("Registration ID must be specified but is null.");
      }
    }

    protected void validateMessageListener(MessageListener2 listener)
    {
      if ( listener == null )
      {
        throw new ArgumentNullException("Message Listener must be specified but is null.");
      }
    }
  

  }
}
