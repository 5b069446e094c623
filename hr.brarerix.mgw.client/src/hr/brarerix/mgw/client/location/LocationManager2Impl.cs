/*
 * Fetches one subscriber's position from a Parlay X terminal-location SOAP service on behalf of a
 * requester, at a chosen accuracy, and returns it as the client's own Location type. initPortsURLs
 * builds the port endpoint from serverURL, and getLocation throws until that has happened. Each
 * call validates its inputs and writes a trace line with the password masked. It then builds a
 * fresh service stub carrying the credentials and timeout, and converts arguments and result
 * through ParlayXConverter. SOAP faults and network failures are mapped to the client's own
 * exceptions.
 */
using hr.brarerix.mgw.client.exceptions;
using org.csapi.www.schema.parlayx.terminal_location.v1_0;
using System;
using System.Text;
using System.Web.Services.Protocols;

namespace hr.brarerix.mgw.client.location
{
    public class LocationManager2Impl : LocationManager2
    {
        /// <summary>
        /// Full endpoint of the location port. It stays null until initPortsURLs succeeds, and
        /// while it is null validatePortsURLs makes every getLocation call throw.
        /// </summary>
        private Uri mobileTerminalLocationPortURL;

        /// <summary>
        /// Constructor
        /// </summary>
        public LocationManager2Impl() : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceURL">URL to the LocationManager2 web service</param>
        public LocationManager2Impl(String serviceURL) : base()
        {
            ServerURL = serviceURL;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="username">Username for authentication with the LocationManager2 web service.</param>
        /// <param name="password">Password for authentication with the LocationManager2 web service.</param>
        /// <param name="serviceURL">URL to the LocationManager2 web service</param>
        public LocationManager2Impl(String serviceURL, String username, String password)
            : base()
        {
            // Validation runs before any field is assigned, and the service URL is assigned last.
            validateCredentials(username, password);
            Username = username;
            Password = password;
            ServerURL = serviceURL;
        }

        /// <summary>
        /// Delegates to the full overload, passing the username and password stored on the
        /// instance.
        /// </summary>
        public override Location getLocation(String user, String requester, Accuracy accuracy)
        {
            return getLocation(user, requester, accuracy, username, password);
        }

        public override Location getLocation(String user, String requester, Accuracy accuracy, String username, String password)
        {
            // Checks run in a fixed order: endpoint, then credentials, then the target user. The
            // requester is not checked here, and the log line shows a placeholder when it is null.
            validatePortsURLs();
            validateCredentials(username, password);
            validateUser(user);

            try
            {
                logDebugGetLocation(user, requester, accuracy, username, password);
                // A new stub is built on every call, so the credentials and timeout in force at
                // call time are the ones sent.
                MobileTerminalLocationService port = getMobileTerminalLocationPort(username, password);
                LocationInfo locationInfo = port.getLocation(ParlayXConverter.toEndUserIdentifier(user),
                    ParlayXConverter.toEndUserIdentifier(requester), ParlayXConverter.toParlayXLocationAccuracy(accuracy));

                return ParlayXConverter.fromParlayXLocationInfo(locationInfo);

            }
            catch (SoapException e)
            {
                // The shared helper on LocationManagerImpl turns the SOAP fault into the client
                // exception that is thrown here.
                throw LocationManagerImpl.HandleSoapException(e);
            }
            catch (System.Net.WebException e)
            {
                // Transport-level failures such as refused connections or timeouts surface as
                // MRemoteException.
                throw new MRemoteException(e);
            }
            catch (UriFormatException e)
            {
                throw e;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        private void logDebugGetLocation(String user, String requester, Accuracy accuracy, String username, String password)
        {
            // The message is assembled only when logging is enabled, so there is no string work
            // otherwise.
            if (LoggingManager.IsLogEnabled())
            {
                StringBuilder bf = new StringBuilder();
                bf.Append("Get Location {User: ").Append(user);
                bf.Append(", Requester: ").Append((requester != null ? requester : "-- NOT SET --"));
                bf.Append(", ").Append(accuracy);
                bf.Append(", Username: ").Append(username);
                // The real password is never written to the log; a fixed mask appears instead.
                bf.Append(", Password: ").Append("********");
                bf.Append("}");
                LoggingManager.WriteLog(bf.ToString(), "Trace");
            }

        }

        private void validatePortsURLs()
        {
            if (mobileTerminalLocationPortURL == null)
            {
                throw new ArgumentNullException("ServerURL must be set.");
            }
        }

        protected override void initPortsURLs()
        {
            try
            {
                // This is plain string concatenation with no separator inserted, so any slash
                // between the server URL and the port constant must already be present in one of
                // them.
                mobileTerminalLocationPortURL = new Uri(serverURL + LocationManager2.MOBILE_TERMINAL_LOCATION_PORT);
                LoggingManager.WriteLog("LocationManager2 initialized. URLs :: MobileTerminalLocationPort-> " +
                        mobileTerminalLocationPortURL,
                    "Information");

            }
            catch (UriFormatException e)
            {
                // If the URL is malformed, the field keeps its previous value (null on the first
                // attempt), and the bad URL is reported inside the ArgumentException.
                throw new ArgumentException("Not valid ServerURL: " + serverURL, e);
            }
        }

        private MobileTerminalLocationService getMobileTerminalLocationPort(String username, String password)
        {
            try
            {
                // The stub's address, credentials and timeout are all set before it is returned;
                // any failure while doing so is wrapped in a generic exception.
                MobileTerminalLocationService mobileTerminalPort = new MobileTerminalLocationService();
                mobileTerminalPort.Url = mobileTerminalLocationPortURL.ToString();
                applyCredentialsToStub(username, password, mobileTerminalPort);
                applyTimeoutToStub(mobileTerminalPort);
                return mobileTerminalPort;
            }
            catch (System.Exception e)
            {
                throw new System.Exception("Can't instantiate mobile terminal location port.", e);
            }
        }
    }
}
