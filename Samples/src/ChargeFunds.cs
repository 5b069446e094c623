/*
 * Runs charging samples against the gateway. The constructor builds a charging client and a
 * messaging client from app settings. Each public method reads its own prefixed settings, prints
 * them, then calls the gateway. chargeAmount makes one direct charge, while the combined method
 * reserves an amount, sends an SMS tied to that reservation and then charges it. Gateway failures
 * are written to standard error instead of being thrown, so a caller carries on after a failed
 * sample.
 */
using System;
using System.Configuration;
using hr.brarerix.mgw.client.charging;
using hr.brarerix.mgw.client.message;

namespace Samples
{
    class ChargeFunds
    {

        /// <summary>
        /// Used for all three charging calls: direct charge, reservation, and charging of a
        /// reservation.
        /// </summary>
        private ChargingManager2 chargingManager2;
        /// <summary>
        /// Used only by the combined flow, to send the SMS that carries the reservation entry.
        /// </summary>
        private MessageManager2 messageManager2;

        /// <summary>
        /// Charging settings use the ch. prefix and messaging settings the mm. prefix, so the two
        /// services can have different URLs and credentials.
        /// </summary>
        public ChargeFunds()
        {

            // setup charging service
            var chargingServiceUrl = ConfigurationManager.AppSettings.Get("ch.service-url");
            var chargingUsername = ConfigurationManager.AppSettings.Get("ch.username");
            var chargingPassword = ConfigurationManager.AppSettings.Get("ch.password");
            chargingManager2 = new ChargingManager2Impl(chargingServiceUrl, chargingUsername, chargingPassword);

            // setup messaging service
            var messagingServiceUrl = ConfigurationManager.AppSettings.Get("mm.service-url");
            var messagingUsername = ConfigurationManager.AppSettings.Get("mm.username");
            var messagingPassword = ConfigurationManager.AppSettings.Get("mm.password");
            messageManager2 = new MessageManager2Impl(messagingServiceUrl, messagingUsername, messagingPassword);
        }

        public void chargeAmount() {

            // get charging arguments to use ..
            var settings = ConfigurationManager.AppSettings;
            var user = settings.Get("ch1.user");
            // Decimal.Parse runs before the try block, so a missing or non-numeric ch1.amount
            // throws here and is not caught by the GatewayException handler; under a culture with
            // a dot separator, "12.50" becomes 12.50.
            var amount = Decimal.Parse(settings.Get("ch1.amount"));
            var billingText = settings.Get("ch1.billtext");
            var referenceCode = settings.Get("ch1.refcode");

            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Charging Amount ->");
            Console.WriteLine("  User: " + user);
            Console.WriteLine("  Amount: " + amount);
            Console.WriteLine("  Billing Text: " + billingText);
            Console.WriteLine("  Reference Code: " + referenceCode);
            Console.WriteLine();

            try {
                chargingManager2.chargeAmount(user, amount, billingText, referenceCode);
                Console.WriteLine("Amount Charged.");
            }
            catch(hr.brarerix.mgw.client.GatewayException ex) {
                // Only GatewayException is caught; it is printed and the method returns normally,
                // so the caller cannot tell that the charge failed.
                Console.Error.WriteLine("Exception while charging amount ->");
                Console.Error.WriteLine(ex);
            }

        }

        /// <summary>
        /// The three gateway steps must run in this order, because the reservation returns the
        /// Charging entry that both the send and the final charge need.
        /// </summary>
        public void sendSmsMessageAndChargeReservationAmount() {

            // get charging arguments to use ..
            var settings = ConfigurationManager.AppSettings;
            var user = settings.Get("ch2.user");
            var amount = Decimal.Parse(settings.Get("ch2.amount"));
            var reservationBillingText = settings.Get("ch2.reserve.billtext");
            var chargeReferenceCode = settings.Get("ch2.charge.refcode");
            var chargeBillingText = settings.Get("ch2.charge.billtext");

            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Charging Reservation Amount ->");
            Console.WriteLine("  User: " + user);
            Console.WriteLine("  Amount: " + amount);
            Console.WriteLine("  Billing Text: " + reservationBillingText);
            Console.WriteLine("  Charge Reference Code: " + chargeReferenceCode);
            Console.WriteLine("  Charge Billing Text: " + chargeBillingText);

            // get sms to send arguments
            var text = settings.Get("ch2.sms.text");
            var from = settings.Get("ch2.sms.from");
            var toList = settings.Get("ch2.sms.to");
            // Recipients come from one comma-separated setting; "a,b" yields two entries, and any
            // spaces around the commas stay inside the entries.
            var to = toList.Split(',');
            var priority = Priority.NORMAL;

            // Declared outside the try block and null until reserveAmount returns.
            Charging charging = null;
            
            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Sending SMS message ->");
            Console.WriteLine("  From: " + from);
            Console.WriteLine("  To: " + String.Join(",",to));
            Console.WriteLine("  Text: " + text);
            Console.WriteLine();

            try {

                // reserve amount 
                charging = chargingManager2.reserveAmount(user, amount, reservationBillingText);

                Console.WriteLine("Reserve Amount successful ->");
                Console.WriteLine("  " + charging);

                // send message with reserve amount charging entry

                SmsMessage tSms = new SmsMessage(text);
                // Passing the reservation entry links the message to the reserved amount, unlike
                // the plain send samples, which pass null.
                var id = messageManager2.sendMessage(tSms, to, from, priority, charging);
                
                Console.WriteLine("Message successfully sent ->");
                Console.WriteLine("  " + id);

                // charge the amount that was reserved

                chargingManager2.chargeAmountReservation(charging, amount, chargeBillingText, chargeReferenceCode);
                // Reached only after chargeAmountReservation returns; it charges the same amount
                // that was reserved, using the separate charge billing text and reference code.
                Console.WriteLine("Charged Reserved Amount.");

            }
            catch (hr.brarerix.mgw.client.GatewayException ex) {
                // A GatewayException from any step lands here and skips the steps after it, so
                // after a failed send this method does not charge the reservation.
                Console.Error.WriteLine("Exception in reserve-send-charge operation ->");
                Console.Error.WriteLine(ex);
            }

        }
    }
}
