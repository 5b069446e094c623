/*
 * Callback contract taking one received-item object per call, including single long-SMS segments.
 */
namespace hr.brarerix.mgw.client.message.notification
{
    public interface MessageListener2
    {
        void smsReceived(ReceivedSms sms);
        void mmsReceived(ReceivedMms mms);
        void deliveryReportReceived(DeliveryReport deliveryReport);
        void longSmsReceived(ReceivedLongSmsSegment longSmsSegment);
    }
}
