/*
 * Receives gateway notifications through the MessageListener2 callbacks and prints each incoming
 * MMS, SMS, delivery report or long-SMS segment to the console. The notification samples register
 * an instance with a message manager and then wait while these callbacks are invoked.
 */
using System;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;

namespace Samples
{

    // implements message listener to use to receive notifications

    class MessageListener : MessageListener2
    {
        public void mmsReceived(ReceivedMms mms) {
            Console.WriteLine("New MMS message received:");
            Console.WriteLine("\tDestAddress: " + mms.DestinationAddress);
            Console.WriteLine("\tSenderAddress: " + mms.SenderAddress);
            Console.WriteLine("\tPriority: " + mms.Priority);
            Console.WriteLine("\tRegistrationIdentifier: " + mms.RegistrationIdentifier);

            // One block is printed per part, and the message subject is repeated in every part's
            // block; a message with no parts prints only the header fields.
            for (int i = 0; i < mms.MmsMessage.Parts.Count; i++)
            {
                Console.WriteLine("\tPart " + i);
                Console.WriteLine("\tContentType" + mms.MmsMessage.Parts[i].ContentType);
                Console.WriteLine("\tContentId" + mms.MmsMessage.Parts[i].ContentId);
                Console.WriteLine("\tContentLocation" + mms.MmsMessage.Parts[i].ContentLocation);
                // Base64 turns the raw part bytes into printable text; for example, the three
                // bytes 1, 2, 3 print as AQID.
                Console.WriteLine("\tBytes (base64)" + Convert.ToBase64String(mms.MmsMessage.Parts[i].Bytes));
                Console.WriteLine("\tSubject: " + mms.MmsMessage.Subject);
                Console.WriteLine();
            }

        }

        public void smsReceived(ReceivedSms sms) {
            Console.WriteLine("New SMS received:");
            Console.WriteLine("\tDestinationAddress: " + sms.DestinationAddress);
            Console.WriteLine("\tSenderAddress: " + sms.SenderAddress);
            Console.WriteLine("\tRegistrationIdentifier: " + sms.RegistrationIdentifier);
            Console.WriteLine("\tText: " + sms.SmsMessage.Text);
        }

        /// <summary>
        /// Delivery reports and long SMS segments are printed through their ToString output rather
        /// than field by field.
        /// </summary>
        public void deliveryReportReceived(DeliveryReport deliveryReport) {
            Console.WriteLine("New DeliveryReport received:");
            Console.WriteLine(deliveryReport.ToString());
        }

        public void longSmsReceived(ReceivedLongSmsSegment longSmsSegment) {
            Console.WriteLine("New long SMS segment received");
            Console.WriteLine(longSmsSegment.ToString());
        }

    }

}
