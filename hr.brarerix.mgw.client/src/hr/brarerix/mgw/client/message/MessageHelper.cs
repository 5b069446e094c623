/*
 * Recognises delivery reports among received SMS and MMS messages and turns them into
 * DeliveryReport objects. A report is text starting with "ID:<id> STAT:<status>", where the status
 * must name a Status member, ignoring case. SMS text is tested directly. An MMS qualifies only
 * with no RefId, no subject and exactly one text/plain part, whose bytes are decoded as UTF-8
 * before the same text test. Each public check has a create method that repeats it and returns
 * null where the check would return false.
 */
namespace hr.brarerix.mgw.client.message {

  using System;
  using System.Collections.Generic;
  using System.Text.RegularExpressions;

  /// <summary>
  /// This is an utility class for delivery report handling.
  /// </summary>
  public class MessageHelper {

    #region Methods

    private static bool isDeliveryReport(string message) {
      if (message == null) {
        return false;
      }

      // Anchored at the start only, so trailing text is allowed: "ID:ab-12 STAT:DeliveryUncertain
      // extra" gives id "ab-12" and status "DeliveryUncertain". The id may hold word characters
      // and hyphens.
      Regex regex = new Regex(@"^ID:(?<id>(\w|-)+) STAT:(?<status>\w+)");
      Match match = regex.Match(message);

      string messageId = match.Groups["id"].Value;
      string statusStr = match.Groups["status"].Value;

      // When the pattern does not match, statusStr is empty and Enum.Parse throws, so a
      // non-matching message returns false here before the id is checked.
      try {
        Status status = (Status)Enum.Parse(typeof(Status), statusStr, true);
      } catch (Exception e) {
        return false;
      }

      if (messageId != null && messageId != "") {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Same test as the one-argument overload, but on success it writes the parsed id and status to
    /// the ref arguments; on failure they keep the caller's values.
    /// </summary>
    private static bool isDeliveryReport(string message, ref string messageId, ref Status status) {
      if (message == null) {
        return false;
      }

      Regex regex = new Regex(@"^ID:(?<id>(\w|-)+) STAT:(?<status>\w+)");
      Match match = regex.Match(message);

      string id = match.Groups["id"].Value;
      string statusStr = match.Groups["status"].Value;

      Status st = Status.DeliveryUncertain;

      try
      {
        st = (Status)Enum.Parse(typeof(Status), statusStr, true);
      }
      catch (Exception e)
      {
        return false;
      }

      if (id != null && id != "") {
        messageId = id;
        status = st;
        return true;
      }

      return false;
    }

    #region Properties
    public static bool isDeliveryReport(ReceivedSms receivedSms) {
      string sms = receivedSms.SmsMessage.Text;
      // A null text short-circuits to false before the private check runs.
      return sms != null && isDeliveryReport(sms);
    }

    public static bool isDeliveryReport(ReceivedMms receivedMms) {
      MmsMessage mms = receivedMms.MmsMessage;

      if (isDefined(receivedMms.RefId) || isDefined(mms.Subject)) {
        // If messageId or subject present, this is not delivery report
        return false;
      }

      List<MmsPart> parts = mms.Parts;

      if (parts.Count != 1) {
        // Delivery report should have exactly one part
        return false;
      }

      MmsPart part = parts[0];
      string contentType = part.ContentType;

      if (contentType == null || !contentType.StartsWith("text/plain")) {
        // Require plain text per specification
        return false;
      }

      try {
      byte[] content = part.Bytes;
			// Encoding.UTF8.GetString replaces invalid byte sequences rather than throwing, so
			// malformed content is still tested as text.
			string contentAsString = System.Text.Encoding.UTF8.GetString(content);
      return isDeliveryReport(contentAsString);

      } catch (UnsupportedEncodingException e) {
        return false;
      }
    }
    #endregion

    public static DeliveryReport createDeliveryReport(ReceivedSms receivedSms) {
      string sms = receivedSms.SmsMessage.Text;
      string messageId = null;
      Status status = Status.DeliveryUncertain;
      // The initial messageId and status reach the report only through the ref writes made when
      // the check returns true, so they never appear in a created report.
      if (isDeliveryReport(sms, ref messageId, ref status)) {
        return new DeliveryReport(receivedSms.SenderAddress, receivedSms.DestinationAddress,
          messageId, receivedSms.RegistrationIdentifier, status);
      } else {
        return null;
      }
    }

    public static DeliveryReport createDeliveryReport(ReceivedMms receivedMms) {
      MmsMessage mms = receivedMms.MmsMessage;

      if (isDefined(receivedMms.RefId) || isDefined(mms.Subject)) {
        // If messageId or subject present, this is not delivery report
        return null;
      }

      List<MmsPart> parts = mms.Parts;

      if (parts.Count!= 1) {
        // Delivery report should have exactly one part
        return null;
      }

      MmsPart part = parts[0];
      string contentType = part.ContentType;

      if (contentType == null || !contentType.StartsWith("text/plain")) {
        // Require plain text per specification
        return null;
      }

      try {
        byte[] content = part.Bytes;
        string contentAsString = System.Text.Encoding.UTF8.GetString(content);

        string messageId = null;
        Status status = Status.DeliveryUncertain;
        if (isDeliveryReport(contentAsString, ref messageId, ref status)) {
          return new DeliveryReport(receivedMms.SenderAddress, receivedMms.DestinationAddress,
            messageId, receivedMms.RegistrationIdentifier, status);
        }
      } catch (UnsupportedEncodingException e) {
      }
      return null;
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Whitespace-only strings count as defined, so a subject of " " is enough to reject an MMS as
    /// a delivery report.
    /// </summary>
    private static bool isDefined(string value) {
      return value != null && !"".Equals(value);
    }
    #endregion

  }

}
