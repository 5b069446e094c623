/*
 * Sends SMS messages and fetches received ones through one messaging client built from the mm.
 * settings. The first sample sends text to a comma-separated recipient list. The second sends,
 * waits a configured time, then asks the gateway for the delivery status using the returned id.
 * The third retrieves stored messages for a registration identifier. Each sample prints its
 * settings first and catches only GatewayException, writing it to standard error.
 */
using System;
using System.Configuration;
using hr.brarerix.mgw.client.charging;
using hr.brarerix.mgw.client.message;

namespace Samples
{
    class SendSms
    {

        /// <summary>
        /// Created once in the constructor and shared by all three samples, which Program calls in
        /// sequence.
        /// </summary>
        private MessageManager2 messageManager2;

        public SendSms() {

            // service connection infos
            var serviceUrl = ConfigurationManager.AppSettings.Get("mm.service-url");
            var username = ConfigurationManager.AppSettings.Get("mm.username");
            var password = ConfigurationManager.AppSettings.Get("mm.password");

            // create message manager
            messageManager2 = new MessageManager2Impl(serviceUrl, username, password);
            
        }

        public void sendSmsMessage() {

            // get message to send arguments
            var settings = ConfigurationManager.AppSettings;
            var text = settings.Get("sms1.text");
            var from = settings.Get("sms1.from");
            var toList = settings.Get("sms1.to");
            // "a,b" gives two recipients; spaces after commas are kept in the entries.
            var to = toList.Split(',');
            
            var priority = Priority.NORMAL;
            // These sends carry no charging entry; ChargeFunds is the sample that passes one.
            Charging charging = null;
            

            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Sending SMS message ->");
            Console.WriteLine("  From: " + from);
            Console.WriteLine("  To: " + String.Join(",",to));
            Console.WriteLine("  Text: " + text);
            Console.WriteLine();

            try {

                // sending sms message 
                SmsMessage tSms = new SmsMessage(text);
                var id = messageManager2.sendMessage(tSms, to, from, priority, charging);

                Console.WriteLine("Message successfully sent ->");
                Console.WriteLine("  " + id);

            }
            catch (hr.brarerix.mgw.client.GatewayException ex) {
                Console.Error.WriteLine("Exception while sending message ->");
                Console.Error.WriteLine(ex);
            }

        }

        public void sendSmsMessageWithDeliveryStatus() {

           
            var settings = ConfigurationManager.AppSettings;
            var text = settings.Get("sms2.text");
            var from = settings.Get("sms2.from");
            var toList = settings.Get("sms2.to");
            var to = toList.Split(',');
            
            var priority = Priority.NORMAL;
            Charging charging = null;
            // int.Parse runs before the try block, so a missing or non-numeric sms2.sleep throws
            // without being caught here.
            int sleep = int.Parse(settings.Get("sms2.sleep"));
            

            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Sending SMS message with STATUS ->");
            Console.WriteLine("  From: " + from);
            Console.WriteLine("  To: " + String.Join(",",to));
            Console.WriteLine("  Text: " + text);
            Console.WriteLine("  Sleep: " + sleep);
            Console.WriteLine();

            try {

                // sending sms message 
                SmsMessage tSms = new SmsMessage(text);
                // The returned id is the handle used below to query delivery status.
                var id = messageManager2.sendMessage(tSms, to, from, priority, charging);

                Console.WriteLine("Message successfully sent ->");
                Console.WriteLine("  " + id);

                Console.WriteLine();
                Console.WriteLine("Waiting for messages to be delivered ...");
                Console.WriteLine();
                // Thread.Sleep takes milliseconds, so a setting of 5000 waits five seconds before
                // the status query.
                System.Threading.Thread.Sleep(sleep);

                // Each entry in the returned status collection is printed on its own line.
                var status = messageManager2.getMessageDeliveryStatus(id);
                
                Console.WriteLine("Message delivery status ->");
                foreach(var st in status) {
                    Console.WriteLine("  " + st);
                }

            }
            catch (hr.brarerix.mgw.client.GatewayException ex) {
                Console.Error.WriteLine("Exception while sending message ->");
                Console.Error.WriteLine(ex);
            }

        }

        public void retrieveSmsMessages() {

            // get registration id to use ..
            var settings = ConfigurationManager.AppSettings;
            var regId = settings.Get("sms3.regid");

            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Retrieving SMS messages ->");
            Console.WriteLine("  Registration Identifier: " + regId);
            Console.WriteLine();

            try {    
                // Unlike the MMS retrieval, no priority is passed here; an empty result prints a
                // count of 0.
                var received = messageManager2.receiveSmsMessages(regId);
                
                Console.WriteLine("Received Sms Messages ->");
                Console.WriteLine("  Count: " + received.Length);
                
                foreach(var msg in received) {
                    Console.WriteLine("  " + msg);
                }

            }
            catch(hr.brarerix.mgw.client.GatewayException ex) {
                Console.Error.WriteLine("Exception while retrieving messages ->");
                Console.Error.WriteLine(ex);
            }
            
        }

    }
}
