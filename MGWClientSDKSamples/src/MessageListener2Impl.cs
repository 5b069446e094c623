/*
 * Shows each incoming MMS, SMS, delivery report and long-SMS segment handed to this listener as a
 * message box holding the object's string form. Every callback takes the same static lock before
 * showing its box. Because MessageBox.Show blocks until the box is closed, a callback arriving in
 * the meantime waits until the user dismisses the current box.
 */
using System.Windows.Forms;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;

namespace MGWClientSDKSamples
{
    public class MessageListener2Impl : MessageListener2
    {
        /// <summary>
        /// Mono's Windows Forms garbles or crashes boxes that two threads open at the same moment,
        /// so the boxes are shown one at a time.
        /// </summary>
        private static readonly object boxLock = new object();

        public void mmsReceived(ReceivedMms mms)
        {

            lock (boxLock)
                MessageBox.Show("New MMS received: " + mms, "New MMS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);

        }

        public void smsReceived(ReceivedSms sms)
        {

            lock (boxLock)
                MessageBox.Show("New SMS received: " + sms, "New SMS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);

        }

        public void deliveryReportReceived(DeliveryReport deliveryReport)
        {
            // Unlike the MMS and SMS callbacks, this uses the plain overload, so the box has no
            // caption, icon or service-notification option.
            lock (boxLock)
                MessageBox.Show("DeliveryReport received: " + deliveryReport);
        }

        public void longSmsReceived(ReceivedLongSmsSegment longSmsSegment)
        {
            lock (boxLock)
                MessageBox.Show("LongSmsReceived: " + longSmsSegment);
        }
    }
}
