/*
 * Sends and fetches MMS messages through one messaging client built from the mm. settings. Each
 * public sample reads its own prefixed settings and prints them. It then either builds an
 * MmsMessage from parts added in order and sends it without a charging entry, or retrieves stored
 * messages for a registration identifier. Only GatewayException is caught, printed to standard
 * error and swallowed, so missing settings and file errors reach the caller. fileBinaryContent
 * loads the attachment bytes for the binary-part sample.
 */
using System;
using System.Configuration;
using System.IO;
using hr.brarerix.mgw.client.charging;
using hr.brarerix.mgw.client.message;

namespace Samples
{
    class SendMms
    {

        /// <summary>
        /// Created once in the constructor and shared by all three samples.
        /// </summary>
        private MessageManager2 messageManager2;

        public SendMms() {

            // service connection infos
            var serviceUrl = ConfigurationManager.AppSettings.Get("mm.service-url");
            var username = ConfigurationManager.AppSettings.Get("mm.username");
            var password = ConfigurationManager.AppSettings.Get("mm.password");

            // create message manager
            messageManager2 = new MessageManager2Impl(serviceUrl, username, password);
            
        }

        /// <summary>
        /// Sends a one-part text MMS to every recipient listed in mms1.to.
        /// </summary>
        public void sendMmsMessage() {

            // get message to send arguments
            var settings = ConfigurationManager.AppSettings;
            var subject = settings.Get("mms1.subject");
            var from = settings.Get("mms1.from");
            var toList = settings.Get("mms1.to");
            // Splits on commas only; "a,b" gives two recipients, and a missing setting makes
            // toList null, which throws here before the try block.
            var to = toList.Split(',');
            var textPart = settings.Get("mms1.part1.text");
            var priority = Priority.NORMAL;

            // No charging entry is attached to this send.
            Charging charging = null;
            

            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Sending MMS message ->");
            Console.WriteLine("  From: " + from);
            Console.WriteLine("  To: " + String.Join(",",to));
            Console.WriteLine("  Subject: " + subject);
            Console.WriteLine("  Part 1 - Text: " + textPart);
            Console.WriteLine();

            try {

                // stitch interesting information into message
                MmsMessage mms = new MmsMessage(subject);
                MmsPart part1 = new MmsPart(textPart);
                mms.addPart(part1);

                // sending mms message 
                var id = messageManager2.sendMessage(mms, to, from, priority, charging);

                Console.WriteLine("Message successfully sent ->");
                Console.WriteLine("  " + id);

            }
            catch (hr.brarerix.mgw.client.GatewayException ex) {
                Console.Error.WriteLine("Exception while sending message ->");
                Console.Error.WriteLine(ex);
            }

        }

        /// <summary>
        /// Sends a text part and a file part with the configured content type, using HIGH
        /// priority, unlike the other samples.
        /// </summary>
        public void sendMmsMessageWithBinaryAttachments() {

            // get message to send arguments
            var settings = ConfigurationManager.AppSettings;
            var subject = settings.Get("mms2.subject");
            var from = settings.Get("mms2.from");
            var toList = settings.Get("mms2.to");
            var to = toList.Split(',');
            var textPart = settings.Get("mms2.part1.text");
            var binFilename1 = settings.Get("mms2.part2.filename");
            var binCt1 = settings.Get("mms2.part2.ct");
            var priority = Priority.HIGH;

            Charging charging = null;
            
            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Sending MMS message ->");
            Console.WriteLine("  From: " + from);
            Console.WriteLine("  To: " + String.Join(",",to));
            Console.WriteLine("  Subject: " + subject);
            Console.WriteLine("  Part 1 Text: " + textPart);
            Console.WriteLine("  Part 2 Image filename: " + binFilename1);
            Console.WriteLine("  Part 2 Image content type: " + binCt1);
            Console.WriteLine();

            try {

                // stitch interesting information into message
                MmsMessage mms = new MmsMessage(subject);
                // Parts are added in this order: the text first, then the file attachment.
                var part1 = new MmsPart(textPart);
                mms.addPart(part1);

                // add attachment
                var part2 = new MmsPart(fileBinaryContent(binFilename1), binCt1);
                // fileBinaryContent runs inside the try block, but a missing file raises an
                // IOException, not a GatewayException, so it is not caught here.
                mms.addPart(part2);

                // sending mms message 
                var id = messageManager2.sendMessage(mms, to, from, priority, charging);

                Console.WriteLine("Message successfully sent ->");
                Console.WriteLine("  " + id);

            }
            catch (hr.brarerix.mgw.client.GatewayException ex) {
                Console.Error.WriteLine("Exception while sending message ->");
                Console.Error.WriteLine(ex);
            }

        }

        /// <summary>
        /// Fetches stored MMS messages for the registration id in mms3.regid at NORMAL priority and
        /// prints the count and each message.
        /// </summary>
        public void receiveMmsMessages() {

            // get registration id to use ..
            var settings = ConfigurationManager.AppSettings;
            var regId = settings.Get("mms3.regid");

            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Retrieving MMS messages ->");
            Console.WriteLine("  Registration Identifier: " + regId);
            Console.WriteLine();

            try {    
                var received = messageManager2.receiveMmsMessages(regId, Priority.NORMAL);
                
                Console.WriteLine("Received Mms Messages ->");
                // The result is an array; an empty one prints a count of 0 and no message lines.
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

        /// <summary>
        /// Reads a whole file into memory. The buffer is sized from the stream length, so a
        /// 2048-byte file gets a 2048-byte array, which is passed to a single Read call for its
        /// full length.
        /// </summary>
        private byte[] fileBinaryContent(String filename) {
            
            // FileMode.Open requires the file to exist, and a relative name is resolved against
            // the current directory.
            FileStream fileContents = new FileStream(filename, FileMode.Open, FileAccess.Read);
            byte[] bytes = new byte[fileContents.Length];

            fileContents.Read(bytes, 0, bytes.Length);
            fileContents.Close();

            return bytes;
        }




    }
}
