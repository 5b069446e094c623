/*
 * Entry point that picks one sample by the first command-line argument and runs it; the two
 * notification samples then block on a key press so their listeners can receive messages until the
 * user exits.
 */
using System;

namespace Samples
{
    class Program
    {
        static void Main(string[] args) {

            // With no arguments, nothing runs beyond printing the usage line.
            if ( args.Length > 0 ) {

                String type = args[0];
                // Equals on a string literal is an ordinal, case-sensitive match, so "SMS" falls
                // through to the unknown branch; arguments after the first are ignored.
                if ( "sms".Equals(type) ) {

                    var sms = new SendSms();

                    // The three SMS samples run in sequence on one client; each catches its own
                    // gateway failure, so a failure in one still lets the next run.
                    sms.sendSmsMessage();
                    sms.sendSmsMessageWithDeliveryStatus();
                    sms.retrieveSmsMessages();

                }
                else if ( "mms".Equals(type) ) {

                    var mms = new SendMms();

                    mms.sendMmsMessage();
                    mms.sendMmsMessageWithBinaryAttachments();
                    mms.receiveMmsMessages();

                }
                else if ("charging".Equals(type)) {

                    var chg = new ChargeFunds();

                    // For this argument only the reserve-send-charge flow runs.
                    chg.sendSmsMessageAndChargeReservationAmount();

                }
                else if ("location".Equals(type)) {

                    var loc = new FindLocation();
                    loc.getLocation();

                }
                else if ("notifyLocal".Equals(type))
                {
                    var not = new MessageNotificationLocal();
                    Console.WriteLine("Waiting for incoming messages.");
                    Console.WriteLine("Press any key to exit...");
                    // ReadKey keeps Main from returning while the listeners wait for incoming
                    // messages; any key ends the program.
                    Console.ReadKey();
                }
                else if ("notifyRemote".Equals(type))
                {
                    var not = new MessageNotificationRemote();
                    Console.WriteLine("Waiting for incoming messages.");
                    Console.WriteLine("Press any key to exit...");
                    Console.ReadKey();
                }
                else {
                    Console.WriteLine("Unknown configuration: {0}", type);
                    Console.WriteLine("Pleasy specify sample to run [sms, mms, charging, location, notifyLocal, notifyRemote]");
                }

            }
            else {
                Console.WriteLine("Pleasy specify sample to run [sms, mms, charging, location]");
            }

            
        }
    }
}
