/*
 * Reports delivery statuses, MMS messages and SMS messages as message boxes, building each box's
 * text from the callback arguments. All three callbacks share one static lock. Because
 * MessageBox.Show blocks until the box is closed, a second callback waits while a box is open. The
 * delivery-status text is built before the lock is taken, so only the showing of boxes is
 * serialized.
 */
using System;
using System.Windows.Forms;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;

namespace MGWClientSDKSamples
{
    public class MessageListenerImpl : MessageListener
    {
        /// <summary>
        /// Mono's Windows Forms crashes when two threads open their first boxes at the same
        /// moment, so the boxes are shown one at a time.
        /// </summary>
        private static readonly object boxLock = new object();

        public void deliveryStatusReceived(string messageId, DeliveryStatusInfo deliveryStatusInfo, string serviceAddress, string routeId)
        {
            // Concatenating a null messageId or serviceAddress adds an empty piece rather than
            // throwing. A null deliveryStatusInfo, however, throws on the member reads below
            // before any box appears.
            String text = "Delivery status received: messageId= " + messageId + ", ";
            text += "deliveryStatusInfo.EndUserAddress: " + deliveryStatusInfo.EndUserAddress + ", ";
            text += "deliveryStatusInfo.Status: " + deliveryStatusInfo.Status + ", ";
            text += "serviceAddress: " + serviceAddress;

            lock (boxLock)
                MessageBox.Show(text, "New delivery status", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
        }

        public void mmsReceived(MmsMessage mmsMessage, string endUserAddress, string serviceAddress, Priority priority, string routeId)
        {
            String text = "New MMS received: " + mmsMessage;

            lock (boxLock)
                MessageBox.Show(text, "New MMS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);

        }

        public void smsReceived(SmsMessage smsMessage, string endUserAddress, string serviceAddress, Priority priority, string routeId)
        {

            lock (boxLock)
                MessageBox.Show("New SMS received: " + smsMessage, "New SMS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);

        }
    }
}
