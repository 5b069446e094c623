namespace hr.brarerix.mgw.client.message {
  /// <summary>
  /// Class encapsulates received Sms message and related meta data
  /// </summary>
  public class ReceivedSms {

    private SmsMessage sms;
    private string senderAddress;
    private string destAddress;
    private string regId;


    /// <summary>
    /// This class is constructed by MGW implementation.
    /// </summary>
    internal ReceivedSms(SmsMessage sms, string senderAddress, string destAddress, string regId) {
      // Values are stored as given, with no null checks, so any of them may be null.
      this.sms = sms;
      this.senderAddress = senderAddress;
      this.destAddress = destAddress;
      this.regId = regId;
    }

    /// <summary>
    /// Holds an incoming SMS. The constructor checks no argument, so any field may be null.
    /// </summary>
    public ReceivedSms(string registrationIdentifier, string text, string senderAddress, string destinationAddress)
      : this(text == null ? null : new SmsMessage(text), senderAddress, destinationAddress, registrationIdentifier) {
    }


    /// <summary>
    /// Gets a copy of the received message.
    /// </summary>
    public SmsMessage SmsMessage {
      get { 
        // This returns the instance passed to the constructor. No new copy is made here.
        return sms;
      }
    }
    
    /// <summary>
    /// Gets the SMS text, or null when there is no message.
    /// </summary>
    public string Text {
      get {
        return sms == null ? null : sms.Text;
      }
    }
    
    /// <summary>
    /// Gets the Mobile address of the sender.
    /// </summary>
    public string SenderAddress {
      get { 
        return senderAddress;
      }
    }
    
    /// <summary>
    /// Gets the destination address of the SMS. This may be usefull for operators
    /// that have several short numbers.
    /// </summary>
    public string DestinationAddress {
      get { 
        return destAddress;
      }
    }
    
    /// <summary>
    /// Gets the registration id. This id is the same as ReceiptRequest.getCorrelationId
    /// </summary>
    public string RegistrationIdentifier {
      get { 
        // The registration ID may be null when the gateway supplies none.
        return regId;
      }
    }
    

    /// <summary>
    /// Returns a textual representation of this class.
    /// </summary> 
    public override string ToString() {
      // Null fields appear as empty text, because string concatenation treats null as empty.
      return "ReceivedSms {" + sms
        + ", Sender Address: " + senderAddress
        + ", Dest. Address: " + destAddress
        + ", Registration ID: " + regId
        + "}";
    }
  }


}
