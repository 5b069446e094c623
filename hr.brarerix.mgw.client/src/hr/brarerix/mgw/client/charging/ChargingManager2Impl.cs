using hr.brarerix.mgw.client.exceptions;
using System;
using System.Linq;
using System.Text;
using System.Web.Services.Protocols;

namespace hr.brarerix.mgw.client.charging
{
    /// <summary>
    /// Client for the Parlay X payment services. It wraps four SOAP ports: amount charging, volume
    /// charging, reserve amount and reserve volume. Every public operation has two overloads. The
    /// short one reuses the username and password held by the instance. The long one takes the
    /// initiator's credentials per call, so one instance can serve several initiators.
    /// </summary>
    public class ChargingManager2Impl : ChargingManager2
    {
        /// <summary>
        /// Each port URL stays null until initPortsURLs builds it from the server URL.
        /// validatePortsURLs rejects every call while any of the four is still null.
        /// </summary>
        private Uri amountChargingPortURL = null;
        private Uri volumeChargingPortURL = null;
        private Uri reserveAmountChargingPortURL = null;
        private Uri reserveVolumeChargingPortURL = null;

        /// <summary>
        /// Leaves the port URLs unset, so every operation throws ArgumentException until ServerURL
        /// is assigned.
        /// </summary>
        public ChargingManager2Impl()
        {
        }

        /// <summary>
        /// Assigning ServerURL is expected to build the port URLs through initPortsURLs. Without
        /// credentials, only the long overloads can pass credential validation.
        /// </summary>
        public ChargingManager2Impl(String serviceURL)
        {
            ServerURL = serviceURL;
        }

        /// <summary>
        /// Credentials are checked before they are stored, so an instance is never built holding
        /// null credentials. ServerURL is assigned last, so an invalid URL throws only after the
        /// credentials are in place.
        /// </summary>
        public ChargingManager2Impl(String serviceURL, String username, String password)
        {
            validateCredentials(username, password);

            Username = username;
            Password = password;
            ServerURL = serviceURL;
        }

        //-------------- AMOUNT METHODS ----------------------

        /// <summary>
        /// This method is used to charge an amount.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeAmount(String user, decimal amount, String billingText,
                                            String referenceCode)
        {
            // Forwards to the long overload with the instance's stored credentials, so validation,
            // logging and fault mapping live in one place.
            chargeAmount(user, amount, billingText, referenceCode, username, password);
        } // chargeAmount


        /// <summary>
        /// This method is used to charge an amount.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeAmount(String user, decimal amount, String billingText,
                                            String referenceCode, String username, String password)
        {
            // All validation happens before the try block. A validation failure therefore reaches
            // the caller as thrown and is never logged as unexpected or rewrapped. The URL check
            // comes first, so an unconfigured instance fails with ArgumentException even when the
            // arguments are also bad.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateAmount(amount);
            validateBillingText(billingText);
            validateReferenceCode(referenceCode);

            // Every remote call in this class uses the same four catch clauses, which must stay in
            // order from specific to general. Gateway faults become typed errors. Transport
            // failures become MRemoteException. A URI problem passes through without logging.
            // Anything else is logged and rethrown.
            try
            {
                // The log call sits inside the try block, so a failure while building the log text
                // goes through the same mapping as a failure of the remote call.
                logDebugChargeRefundAmount("Charge Amount", user, amount, billingText, referenceCode, username, password);

                // initialize Amount Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.AmountChargingBinding stub = getAmountChargingPort(username, password);

                // execute remote Amount Charging method chargeAmount
                stub.chargeAmount(ParlayXConverter.toEndUserIdentifier(user), amount, billingText, referenceCode);

            }
            catch (SoapException ex)
            {
                // Gateway faults arrive as SoapException and become a typed GatewayException
                // subclass, chosen from the exception name in the fault detail.
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                // WebException covers connection, timeout and HTTP transport failures that never
                // produced a SOAP fault. These become MRemoteException.
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                // Rethrown without logging, so a malformed URI is not reported as an unexpected
                // failure. Because this uses throw ex, the stack trace restarts here.
                throw ex;
            }
            catch (Exception ex)
            {
                // Only exceptions outside the mapped categories are logged here before they
                // propagate unchanged.
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // chargeAmount


        /// <summary>
        /// This method is used to refund a previously charged amount.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void refundAmount(String user, decimal amount, String billingText,
                                            String referenceCode)
        {
            // Same delegation pattern as chargeAmount, using the instance credentials.
            refundAmount(user, amount, billingText, referenceCode, username, password);
        } // refundAmount        


        /// <summary>
        /// This method is used to refund a previously charged amount.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void refundAmount(String user, decimal amount, String billingText,
                                            String referenceCode, String username, String password)
        {
            // Validation is identical to chargeAmount. A refund is checked against the same amount
            // and reference-code rules as a charge.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateAmount(amount);
            validateBillingText(billingText);
            validateReferenceCode(referenceCode);

            try
            {
                logDebugChargeRefundAmount("Refund Amount", user, amount, billingText, referenceCode, username, password);

                // initialize Amount Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.AmountChargingBinding stub = getAmountChargingPort(username, password);

                // execute remote Amount Charging method refundAmount
                stub.refundAmount(ParlayXConverter.toEndUserIdentifier(user), amount, billingText, referenceCode);
                
            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // refundAmount


        /// <summary>
        /// Builds one Trace line for charge and refund of amounts. The text argument tells the two
        /// apart. The password is always masked and never written, and the string is built only
        /// when logging is enabled.
        /// </summary>
        private void logDebugChargeRefundAmount(String text, String user, decimal amount, String billingText,
                                                String referenceCode, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder(text);
                builder.Append(" {User: ").Append(user);
                builder.Append(", Amount: ").Append(amount);
                builder.Append(", Billing Text: ").Append(billingText);
                builder.Append(", Reference Code: ").Append(referenceCode);
                builder.Append(", Username: ").Append(username);
                // A fixed mask is written instead of the password, and its length does not reveal
                // the real password length.
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugChargeRefundAmount


        //-------------- VOLUME METHODS ----------------------

        /// <summary>
        /// This method is used to charge a user volume.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeVolume(String user, long volume, String billingText,
                                            String referenceCode)
        {
            // Same delegation pattern, using the instance credentials.
            chargeVolume(user, volume, billingText, referenceCode, username, password);
        } // chargeVolume


        /// <summary>
        /// This method is used to charge a user volume.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeVolume(String user, long volume, String billingText,
                                            String referenceCode, String username, String password)
        {
            // validateVolume takes the place of validateAmount. The other checks and their order
            // match the amount path.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateVolume(volume);
            validateBillingText(billingText);
            validateReferenceCode(referenceCode);

            try
            {
                // The volume is in kilobytes as a long, and it is passed to the gateway unchanged.
                logDebugChargeRefundVolume("Charge Volume", user, volume, billingText, referenceCode, username, password);

                // initialize Volume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.VolumeChargingBinding stub = getVolumeChargingPort(username, password);

                // execute remote Volume Charging method chargeVolume
                stub.chargeVolume(ParlayXConverter.toEndUserIdentifier(user), volume, billingText, referenceCode);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // chargeVolume


        /// <summary>
        /// This method is used to refund a previously charged volume.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void refundVolume(String user, long volume, String billingText,
                                            String referenceCode)
        {
            // Same delegation pattern, using the instance credentials.
            refundVolume(user, volume, billingText, referenceCode, username, password);
        } // refundVolume


        /// <summary>
        /// This method is used to refund a previously charged volume.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void refundVolume(String user, long volume, String billingText,
                                            String referenceCode, String username, String password)
        {
            // Validation matches chargeVolume, so refunds obey the same volume rules as charges.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateVolume(volume);
            validateBillingText(billingText);
            validateReferenceCode(referenceCode);

            try
            {
                logDebugChargeRefundVolume("Refund Volume", user, volume, billingText, referenceCode, username, password);

                // initialize Volume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.VolumeChargingBinding stub = getVolumeChargingPort(username, password);

                // execute remote Volume Charging method refundVolume
                stub.refundVolume(ParlayXConverter.toEndUserIdentifier(user), volume, billingText, referenceCode);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // refundVolume


        /// <summary>
        /// Volume counterpart of logDebugChargeRefundAmount. It has the same masking and the same
        /// enabled check.
        /// </summary>
        private void logDebugChargeRefundVolume(String text, String user, long volume, String billingText,
                                                String referenceCode, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder(text);
                builder.Append(" {User: ").Append(user);
                builder.Append(", Volume: ").Append(volume);
                builder.Append(", Billing Text: ").Append(billingText);
                builder.Append(", Reference Code: ").Append(referenceCode);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugChargeRefundVolume


        /// <summary>
        /// This method is used to get the amount of the volume for a user. The amount returned should not be
        /// presented to the user (it is not neccessarily the actual amount that will be in use onthe bill,
        /// and it can change depending on quota allocations, exchange rates and the configuration state at the Parlay X gateway)
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <returns>Calculated amount. (precision: Fixed size 10, precision 5, treated as a decimal)</returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override decimal getAmount(String user, long volume)
        {
            // Same delegation pattern, using the instance credentials.
            return getAmount(user, volume, username, password);
        } // getAmount


        /// <summary>
        /// This method is used to get the amount of the volume for a user. The amount returned should not be
        /// presented to the user (it is not neccessarily the actual amount that will be in use onthe bill,
        /// and it can change depending on quota allocations, exchange rates and the configuration state at the Parlay X gateway)
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <returns>Calculated amount. (precision: Fixed size 10, precision 5, treated as a decimal)</returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override decimal getAmount(String user, long volume, String username, String password)
        {
            // No billing text or reference code is involved, so only the URL, credentials, user
            // and volume are checked.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateVolume(volume);

            try
            {
                // The gateway returns a price quote. Its result should not be shown to the end
                // user as the final bill figure.
                logDebugGetAmount(user, volume, username, password);

                // initialize volume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.VolumeChargingBinding stub = getVolumeChargingPort(username, password);

                // execute remote volume Charging method getAmount
                return stub.getAmount(ParlayXConverter.toEndUserIdentifier(user), volume);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // getAmount


        /// <summary>
        /// Trace line for getAmount. The password is masked.
        /// </summary>
        private void logDebugGetAmount(String user, long volume, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Get Amount {User: ").Append(user);
                builder.Append(", Volume: ").Append(volume);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugGetAmount


        //////////////////////// RESERVE AMOUNT METHODS //////////////////////// --------------------------------------

        /// <summary>
        /// This method creates a reservation of an amount on a user's account. This amount will be reserved until the associated
        /// reservation is charged or released. If charged, the amount actually charged will be debited and the remaining reserved amount will be released.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <returns>identification of the charging. </returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override Charging reserveAmount(String user, decimal amount, String billingText)
        {
            // Same delegation pattern, using the instance credentials.
            return reserveAmount(user, amount, billingText, username, password);
        } // reserveAmount


        /// <summary>
        /// This method creates a reservation of an amount on a user's account. This amount will be reserved until the associated
        /// reservation is charged or released. If charged, the amount actually charged will be debited and the remaining reserved amount will be released.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <returns>identification of the charging. </returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override Charging reserveAmount(String user, decimal amount, String billingText,
                                                String username, String password)
        {
            // No reference code is accepted at reservation time, so validateReferenceCode is not
            // called.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateAmount(amount);
            validateBillingText(billingText);

            try
            {
                logDebugReserveAmount(user, amount, billingText, username, password);

                // initialize reserveAmount Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveAmountChargingBinding stub = getReserveAmountChargingPort(username, password);

                // execute remote reserveAmount Charging method reserveAmount
                return new Charging(stub.reserveAmount(ParlayXConverter.toEndUserIdentifier(user), amount, billingText));

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // reserveAmount


        /// <summary>
        /// Trace line for reserveAmount. The password is masked.
        /// </summary>
        private void logDebugReserveAmount(String user, decimal amount, String billingText, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Reserve Amount {User: ").Append(user);
                builder.Append(", Amount: ").Append(amount);
                builder.Append(", Billing Text: ").Append(billingText);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugReserveAmount


        /// <summary>
        /// This method creates a reservation of an additional amount on the same user and with same billingText as the initial associated
        /// reservation. This additional amount will be reserved until the associated reservation is charged or released. If charged, the
        /// amount actually charged will be debited and the remaining reserved amount will be released.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void reserveAdditionalAmount(Charging charging, decimal amount, String billingText)
        {
            // Same delegation pattern, using the instance credentials.
            reserveAdditionalAmount(charging, amount, billingText, username, password);
        } // reserveAdditionalAmount


        /// <summary>
        /// This method creates a reservation of an additional amount on the same user and with same billingText as the initial associated
        /// reservation. This additional amount will be reserved until the associated reservation is charged or released. If charged, the
        /// amount actually charged will be debited and the remaining reserved amount will be released.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void reserveAdditionalAmount(Charging charging, decimal amount, String billingText,
                                                        String username, String password)
        {
            // validateCharging replaces validateUser, because the gateway knows the user from the
            // existing reservation.
            validatePortsURLs();
            validateCredentials(username, password);
            validateCharging(charging);
            validateAmount(amount);
            validateBillingText(billingText);

            try
            {
                logDebugReserveAdditionalAmount(charging, amount, billingText, username, password);

                // initialize reserveAmount Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveAmountChargingBinding stub = getReserveAmountChargingPort(username, password);

                // execute remote reserveAmount Charging method reserveAdditionalAmount
                stub.reserveAdditionalAmount(charging.ReservationId, amount, billingText);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // reserveAdditionalAmount


        /// <summary>
        /// Appends the Charging object through its string form, so what is logged depends on that
        /// type's ToString.
        /// </summary>
        private void logDebugReserveAdditionalAmount(Charging charging, decimal amount, String billingText,
                                                        String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Reserve Additional Amount {").Append(charging);
                builder.Append(", Amount: ").Append(amount);
                builder.Append(", Billing Text: ").Append(billingText);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugReserveAdditionalAmount


        /// <summary>
        /// This method charges a previously created amount reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request. If null value for billing text,
        ///    the default billling text used in the reservation is used.</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified.
        ///    If null value for reference, the default reference code used in the reservation is used.</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeAmountReservation(Charging charging, decimal amount, String billingText,
                                                        String referenceCode)
        {
            // Same delegation pattern, using the instance credentials.
            chargeAmountReservation(charging, amount, billingText, referenceCode, username, password);
        } // chargeAmountReservation


        /// <summary>
        /// This method charges a previously created amount reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="amount">Amount. (precision: Fixed size 10, precision 5, treated as a decimal)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request. If null value for billing text,
        ///    the default billling text used in the reservation is used.</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified.
        ///    If null value for reference, the default reference code used in the reservation is used.</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeAmountReservation(Charging charging, decimal amount, String billingText,
                                                        String referenceCode, String username, String password)
        {
            // Billing text is deliberately not validated here. A null value tells the gateway to
            // reuse the reservation's billing text. The same holds for a null reference code.
            validatePortsURLs();
            validateCredentials(username, password);
            validateCharging(charging);
            validateAmount(amount);
            validateReferenceCode(referenceCode);

            try
            {
                logDebugChargeAmountReservation(charging, amount, billingText, referenceCode, username, password);

                // initialize reserveAmount Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveAmountChargingBinding stub = getReserveAmountChargingPort(username, password);

                // execute remote reserveAmount Charging method chargeReservation
                stub.chargeReservation(charging.ReservationId, amount, billingText, referenceCode);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // chargeAmountReservation


        /// <summary>
        /// The billing text is shown as a marker when it is null, so the log shows that the
        /// reservation default applies.
        /// </summary>
        private void logDebugChargeAmountReservation(Charging charging, decimal amount, String billingText,
                                                        String referenceCode, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Charge Amount Reservation {").Append(charging);
                builder.Append(", Amount: ").Append(amount);
                // A null billing text is written as a marker so it cannot be mistaken for an empty
                // text.
                builder.Append(", Billing Text: ").Append(billingText == null ? "-- NOT SET --" : billingText);
                builder.Append(", Reference Code: ").Append(referenceCode);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugChargeAmountReservation


        /// <summary>
        /// This method releases a previously created amount reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void releaseAmountReservation(Charging charging)
        {
            // Same delegation pattern, using the instance credentials.
            releaseAmountReservation(charging, username, password);
        } // releaseAmountReservation


        /// <summary>
        /// This method releases a previously created amount reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void releaseAmountReservation(Charging charging,
                                                        String username, String password)
        {
            // A release carries no amount or text, so only the URL, credentials and the
            // reservation are checked.
            validatePortsURLs();
            validateCredentials(username, password);
            validateCharging(charging);

            try
            {
                logDebugReleaseAmountReservation(charging, username, password);

                // initialize reserveAmount Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveAmountChargingBinding stub = getReserveAmountChargingPort(username, password);

                // execute remote reserveAmount Charging method releaseReservation
                stub.releaseReservation(charging.ReservationId);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // releaseAmountReservation


        /// <summary>
        /// Trace line for releasing an amount reservation. The password is masked.
        /// </summary>
        private void logDebugReleaseAmountReservation(Charging charging, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Release Amount Reservation {").Append(charging);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugReleaseAmountReservation

        

        /// <summary>
        /// This method creates a reservation of a user volume. This volume will be reserved until the associated reservation is charged or released.
        /// If charged, the used volume charged is debited and the remaining reserved volume is released.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <returns>identification of the charging. </returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override Charging reserveVolume(String user, long volume, String billingText)
        {
            // Same delegation pattern, using the instance credentials.
            return reserveVolume(user, volume, billingText, username, password);
        } // reserveVolume


        /// <summary>
        /// This method creates a reservation of a user volume. This volume will be reserved until the associated reservation is charged or released.
        /// If charged, the used volume charged is debited and the remaining reserved volume is released.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <returns>identification of the charging. </returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override Charging reserveVolume(String user, long volume, String billingText,
                                                String username, String password)
        {
            // Mirrors reserveAmount, with the volume checks in place of the amount checks.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateVolume(volume);
            validateBillingText(billingText);

            try
            {
                logDebugReserveVolume(user, volume, billingText, username, password);

                // initialize reserveVolume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding stub = getReserveVolumeChargingPort(username, password);

                // execute remote reserveVolume Charging method reserveVolume
                return new Charging(stub.reserveVolume(ParlayXConverter.toEndUserIdentifier(user), volume, billingText));

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // reserveVolume


        /// <summary>
        /// Trace line for reserveVolume. The password is masked.
        /// </summary>
        private void logDebugReserveVolume(String user, long volume, String billingText, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Reserve Volume {User: ").Append(user);
                builder.Append(", Volume: ").Append(volume);
                builder.Append(", Billing Text: ").Append(billingText);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugReserveVolume


        /// <summary>
        /// This method creates a reservation of an additional user volume on the same user and with same billingText as 
        /// the initial associated reservation. This additional volume will be reserved until the associated reservation is charged or released.
        /// If charged, the used volume charged is debited and the remaining reserved volume is released.
        /// </summary>        
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="volume">Amount of additional volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void reserveAdditionalVolume(Charging charging, long volume, String billingText)
        {
            // Same delegation pattern, using the instance credentials.
            reserveAdditionalVolume(charging, volume, billingText, username, password);
        } // reserveAdditionalVolume


        /// <summary>
        /// This method creates a reservation of an additional user volume on the same user and with same billingText as 
        /// the initial associated reservation. This additional volume will be reserved until the associated reservation is charged or released.
        /// If charged, the used volume charged is debited and the remaining reserved volume is released.
        /// </summary>        
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="volume">Amount of additional volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MInvalidBillingTextException">when billing text is null</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void reserveAdditionalVolume(Charging charging, long volume, String billingText,
                                                        String username, String password)
        {
            // Mirrors reserveAdditionalAmount, with the volume checks in place of the amount
            // checks.
            validatePortsURLs();
            validateCredentials(username, password);
            validateCharging(charging);
            validateVolume(volume);
            validateBillingText(billingText);

            try
            {
                logDebugReserveAdditionalVolume(charging, volume, billingText, username, password);

                // initialize reserveVolume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding stub = getReserveVolumeChargingPort(username, password);

                // execute remote reserveVolume Charging method reserveAdditionalVolume
                stub.reserveAdditionalVolume(charging.ReservationId, volume, billingText);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // reserveAdditionalVolume


        /// <summary>
        /// Trace line for an additional volume reservation. The password is masked.
        /// </summary>
        private void logDebugReserveAdditionalVolume(Charging charging, long volume, String billingText,
                                                        String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Reserve Additional Volume {").Append(charging);
                builder.Append(", Volume: ").Append(volume);
                builder.Append(", Billing Text: ").Append(billingText);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugReserveAdditionalVolume


        /// <summary>
        /// This method charges a previously created volume reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request. If null value for billing text,
        ///    the default billling text used in the reservation is used.</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified.
        ///    If null value for reference, the default reference code used in the reservation is used.</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeVolumeReservation(Charging charging, long volume, String billingText,
                                                        String referenceCode)
        {
            // Same delegation pattern, using the instance credentials.
            chargeVolumeReservation(charging, volume, billingText, referenceCode, username, password);
        } // chargeVolumeReservation


        /// <summary>
        /// This method charges a previously created volume reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="billingText">the Text that should appear on the user's bill for the charge request. If null value for billing text,
        ///    the default billling text used in the reservation is used.</param>
        /// <param name="referenceCode">Additional charge reference, use null if no value is specified.
        ///    If null value for reference, the default reference code used in the reservation is used.</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void chargeVolumeReservation(Charging charging, long volume, String billingText,
                                                        String referenceCode, String username, String password)
        {
            // As with amount reservations, billing text is not validated, because null means "use
            // the reservation's text".
            validatePortsURLs();
            validateCredentials(username, password);
            validateCharging(charging);
            validateVolume(volume);
            validateReferenceCode(referenceCode);

            try
            {
                logDebugChargeVolumeReservation(charging, volume, billingText, referenceCode, username, password);

                // initialize reserveVolume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding stub = getReserveVolumeChargingPort(username, password);

                // execute remote reserveVolume Charging method chargeReservation
                stub.chargeReservation(charging.ReservationId, volume, billingText, referenceCode);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // chargeVolumeReservation


        /// <summary>
        /// A null billing text is written as a marker, as in the amount variant.
        /// </summary>
        private void logDebugChargeVolumeReservation(Charging charging, long volume, String billingText,
                                                        String referenceCode, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Charge Volume Reservation {").Append(charging);
                builder.Append(", Volume ").Append(volume);
                builder.Append(", Billing Text: ").Append(billingText == null ? "-- NOT SET --" : billingText);
                builder.Append(", Reference Code: ").Append(referenceCode);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugChargeVolumeReservation


        /// <summary>
        /// This method releases a previously created volume reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void releaseVolumeReservation(Charging charging)
        {
            // Same delegation pattern, using the instance credentials.
            releaseVolumeReservation(charging, username, password);
        } // releaseVolumeReservation


        /// <summary>
        /// This method releases a previously created volume reservation.
        /// </summary>
        /// <param name="charging">identification of the charging returned in reserveAmount</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MInvalidUserCredentialsException">when associated reservation is not valid</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override void releaseVolumeReservation(Charging charging,
                                                        String username, String password)
        {
            // Only the URL, credentials and the reservation are checked before release.
            validatePortsURLs();
            validateCredentials(username, password);
            validateCharging(charging);

            try
            {
                logDebugReleaseVolumeReservation(charging, username, password);

                // initialize reserveVolume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding stub = getReserveVolumeChargingPort(username, password);

                // execute remote reserveVolume Charging method releaseReservation
                stub.releaseReservation(charging.ReservationId);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // releaseVolumeReservation


        /// <summary>
        /// Trace line for releasing a volume reservation. The password is masked.
        /// </summary>
        private void logDebugReleaseVolumeReservation(Charging charging, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Release Volume Reservation {").Append(charging);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugReleaseVolumeReservation


        /// <summary>
        /// This method is used to get the amount of a volume reservation for a user.
        /// This method may be used to calculate the cost in monetary terms of a certain volume.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <returns>Calculated amount. (precision: Fixed size 10, precision 5, treated as a decimal)</returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override decimal getReservationAmount(String user, long volume)
        {
            // Same delegation pattern, using the instance credentials.
            return getReservationAmount(user, volume, username, password);
        } // getReservationAmount


        /// <summary>
        /// This method is used to get the amount of a volume reservation for a user.
        /// This method may be used to calculate the cost in monetary terms of a certain volume.
        /// </summary>
        /// <param name="user">User MSISDN/User ID (ref, sender)</param>
        /// <param name="volume">Amount of volume. Must a be positive number. (in kilobytes)</param>
        /// <param name="username">initiator's name</param>
        /// <param name="password">initiator's password</param>
        /// <returns>Calculated amount. (precision: Fixed size 10, precision 5, treated as a decimal)</returns>
        /// <exception cref="MInvalidUserCredentialsException">when username/password is null</exception>
        /// <exception cref="MInvalidUserIdentifierException">when user is null</exception>
        /// <exception cref="MInvalidUserCredentialsException">when user/password is not valid</exception>
        /// <exception cref="MParlayUserNotFoundException">when user does not exist(!!for all other methods!!)</exception>
        /// <exception cref="MRemoteException">in case of an arror in communication with Parlay X gateway server</exception>
        /// <exception cref="GatewayException">in case of an exception not included in the current bussiness logic</exception>
        public override decimal getReservationAmount(String user, long volume, String username, String password)
        {
            // Same checks as getAmount. It differs only in querying the reserve-volume port
            // instead of the volume-charging port.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);
            validateVolume(volume);

            try
            {
                logDebugGetReservationAmount(user, volume, username, password);

                // initialize reserveVolume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding stub = getReserveVolumeChargingPort(username, password);

                // execute remote reserveVolume Charging method getAmount
                return stub.getAmount(ParlayXConverter.toEndUserIdentifier(user), volume);

            }
            catch (SoapException ex)
            {
                throw HandleSoapException(ex);
            }
            catch (System.Net.WebException ex)
            {
                throw new MRemoteException(ex);
            }
            catch (UriFormatException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // getReservationAmount


        /// <summary>
        /// Trace line for getReservationAmount. The password is masked.
        /// </summary>
        private void logDebugGetReservationAmount(String user, long volume, String username, String password)
        {
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Get Reservation Amount {User: ").Append(user);
                builder.Append(", Volume: ").Append(volume);
                builder.Append(", Username: ").Append(username);
                builder.Append(", Password: ").Append("********");
                builder.Append("}");
                LoggingManager.WriteLog(builder.ToString(), "Trace");
            }
        } // logDebugGetReservationAmount




        //---------- PRIVATE METHODS -------------------

        private void validatePortsURLs()
        {
            // All four URLs are built together in initPortsURLs. A partly set state therefore
            // means initialisation failed partway, and it is rejected like an unset one.
            if (amountChargingPortURL == null || volumeChargingPortURL == null 
                || reserveAmountChargingPortURL == null || reserveVolumeChargingPortURL == null)
            {
                throw new ArgumentException("ServerURL must be set.");
            }
        } // validatePortsURLs


        /// <summary>
        /// Port URLs are formed by plain string concatenation. The server URL must therefore end so
        /// that each port suffix joins it correctly, for example with a trailing separator if the
        /// suffixes lack a leading one.
        /// </summary>
        protected override void initPortsURLs()
        {
            try
            {
                // If a later Uri fails to parse, the earlier fields are already assigned.
                // validatePortsURLs still rejects this state, because at least one field remains
                // null or stale.
                amountChargingPortURL = new Uri(serverURL + AMOUNT_CHARGING_PORT);
                volumeChargingPortURL = new Uri(serverURL + VOLUME_CHARGING_PORT);
                reserveAmountChargingPortURL = new Uri(serverURL + RESERVE_AMOUNT_CHARGING_PORT);
                reserveVolumeChargingPortURL = new Uri(serverURL + RESERVE_VOLUME_CHARGING_PORT);

                LoggingManager.WriteLog("ChargingManager2 initialized. URLs :: AmountChargingPort-> " + amountChargingPortURL
                                                                    + ", VolumeChargingPort-> " + volumeChargingPortURL
                                                                    + ", ReserveAmountChargingPort-> " + reserveAmountChargingPortURL
                                                                    + ", ReserveVolumeChargingPort-> " + reserveVolumeChargingPortURL, "Information");
            }
            catch (UriFormatException ex)
            {
                // Parse failures are raised as ArgumentException naming the server URL, with the
                // UriFormatException kept as the inner exception.
                throw new ArgumentException("Not valid ServerURL: " + serverURL, ex); 
            }
        } // initPortsURLs


        /// <summary>
        /// A new stub is created on every call, so credentials and timeout never leak between calls
        /// that use different initiators.
        /// </summary>
        private org.csapi.www.schema.parlayx.payment.v1_0.service.AmountChargingBinding getAmountChargingPort(String username, String password)
        {
            try
            {
                // initialize Amount Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.AmountChargingBinding stub = new org.csapi.www.schema.parlayx.payment.v1_0.service.AmountChargingBinding();
                stub.Url = amountChargingPortURL.ToString();
                // Credentials must be applied before the request is sent. Stub builds the
                // Authorization header from them when it creates the web request.
                applyCredentialsToStub(username, password, stub);
                applyTimeoutToStub(stub);

                return stub;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // getAmountChargingPort


        /// <summary>
        /// Per-call stub for the volume port. It follows the same pattern and rules as
        /// getAmountChargingPort.
        /// </summary>
        private org.csapi.www.schema.parlayx.payment.v1_0.service.VolumeChargingBinding getVolumeChargingPort(String username, String password)
        {
            try
            {
                // initialize Volume Charging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.VolumeChargingBinding stub = new org.csapi.www.schema.parlayx.payment.v1_0.service.VolumeChargingBinding();
                stub.Url = volumeChargingPortURL.ToString();
                applyCredentialsToStub(username, password, stub);
                applyTimeoutToStub(stub);

                return stub;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // getVolumeChargingPort


        /// <summary>
        /// Per-call stub for the reserve-amount port. It follows the same pattern and rules as
        /// getAmountChargingPort.
        /// </summary>
        private org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveAmountChargingBinding getReserveAmountChargingPort(String username, String password)
        {
            try
            {
                // initialize ReserveAmountCharging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveAmountChargingBinding stub = new org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveAmountChargingBinding();
                stub.Url = reserveAmountChargingPortURL.ToString();
                applyCredentialsToStub(username, password, stub);
                applyTimeoutToStub(stub);

                return stub;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // getReserveAmountChargingPort


        /// <summary>
        /// Per-call stub for the reserve-volume port. It follows the same pattern and rules as
        /// getAmountChargingPort.
        /// </summary>
        private org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding getReserveVolumeChargingPort(String username, String password)
        {
            try
            {
                // initialize ReserveVolumeCharging port stub
                org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding stub = new org.csapi.www.schema.parlayx.payment.v1_0.service.ReserveVolumeChargingBinding();
                stub.Url = reserveVolumeChargingPortURL.ToString();
                applyCredentialsToStub(username, password, stub);
                applyTimeoutToStub(stub);

                return stub;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException("Unexpected exception", ex);
                throw ex;
            }
        } // getReserveVolumeChargingPort




        // ----------- EXCEPTION HANDLERS ------------------

        private GatewayException HandleSoapException(SoapException ex)
        {
            // Any failure while parsing the fault detail falls through to a plain GatewayException
            // that wraps the original fault. Mapping therefore never throws on its own and never
            // loses the SOAP exception.
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // If the fault has no Detail, dereferencing it throws. That exception is caught
                // below and yields the generic GatewayException.
                doc.LoadXml(ex.Detail.OuterXml);

                // Matches on local name in any namespace, so the mapping works whatever prefix the
                // gateway uses. A missing element makes the indexer return null, and the next line
                // then throws into the outer catch.
                System.Xml.XmlNode nameNode = doc.GetElementsByTagName("exceptionName", "*")[0];
                String nameText = nameNode.InnerXml;
                // Strips any dotted qualifier and keeps the last word. For example,
                // "a.b.PolicyException" gives "PolicyException".
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^(\w+\.)*(?<exName>\w+)");
                System.Text.RegularExpressions.Match match = regex.Match(nameText);
                // A failed match gives an empty string, not null. The null check below therefore
                // never filters it, and the handler receives an empty name.
                String exceptionName = match.Groups["exName"].Value;
                
                // The text starts as null. Appending to null in C# treats null as empty, so each
                // optional part can be added independently.
                String text = null;
                try
                {
                    // faultData is optional. Its absence is swallowed and the text stays null at
                    // this point.
                    System.Xml.XmlNode textNode = doc.GetElementsByTagName("faultData", "*")[0];
                    text += textNode.InnerText;
                    // The line break separates the fault data from the exception-specific text
                    // appended next.
                    text += "\r\n";
                }
                catch (Exception) { }

                try
                {
                    // Looks up an element named after the extracted exception, for extra message
                    // text. Its absence is ignored.
                    System.Xml.XmlNode textNode = doc.GetElementsByTagName(exceptionName, "*")[0];
                    text += textNode.InnerText;
                }
                catch (Exception) { }
                
                if (exceptionName != null)
                {
                    // The exception name selects the typed error, and the text serves as its
                    // message. The original SoapException is passed along as the cause.
                    return hr.brarerix.mgw.client.exceptions.ExceptionHandler.ChargingHandleException(exceptionName, text, ex);
                }
            }
            catch (Exception)
            {
            }

            // Used when the detail cannot be parsed or no name was extracted.
            return new GatewayException(ex);
        } // HandleSoapException
         

        


    } // ChargingManager2Impl 
}
