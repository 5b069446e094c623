namespace hr.brarerix.mgw.client.location{

	using System;
  using System.Xml;
	using System.Diagnostics;
	using System.Text.RegularExpressions;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;
	using org.csapi.www.schema.parlayx.common.v1_0;
	using org.csapi.www.schema.parlayx.terminal_location.v1_0;
	using hr.brarerix.mgw.client.exceptions;
	using hr.brarerix.mgw.client.security;

  /// <summary>Implementation of the <code>LocationManager</code> interface</summary>
  public class LocationManagerImpl : LocationManager {
    
    /// <summary>
    /// Url of MobileTerminalLocationService web service port
    /// </summary>
    private string mobileTerminalLocationPortAddress;

    /// <summary>
		/// RouteCredentialsHandler to get credentials for operations that need them
		/// </summary>
		private RouteCredentialsHandler routeCredentialsHandler;

		#region LocationManagerImpl Members

		/// <summary>
		/// The timeout in milliseconds for web service requests.
		/// Default value is 30 seconds.
		/// </summary>
		private int timeout = 30000;

		/// <summary>
		/// Configuration and address checks run before the try block. Their ArgumentNullException
		/// or ArgumentException therefore reaches the caller directly, without being logged as
		/// unexpected.
		/// </summary>
		public Location getLocation(string routeId, string requesterAddress, string endUserAddress, Accuracy accuracy) {
			this.checkDependencies();            
			this.validateAddress("requesterAddress", requesterAddress);
			this.validateAddress("endUserAddress", endUserAddress);

			try {
				EndUserIdentifier requester = ParlayXConverter.toEndUserIdentifier(requesterAddress);
				EndUserIdentifier endUser = ParlayXConverter.toEndUserIdentifier(endUserAddress);
				LocationAccuracy laccuracy = ParlayXConverter.toParlayXLocationAccuracy(accuracy);

				// A new proxy is built on every call. A missing route credential raises
				// NoRouteCredentialsException here, which is logged by the last catch and
				// rethrown.
				MobileTerminalLocationService svc = createMobileTerminalLocationPort(routeId);

				LoggingManager.WriteLog("Calling remote 'getLocation' operation at MobileTerminalLocationPort: requesterAddress=" + requesterAddress + " endUserAddress=" + endUserAddress + " accuracy=" + accuracy, "Trace");

				// The proxy takes the end user first and the requester second, which is the
				// reverse of this method's parameter order.
				LocationInfo resp = svc.getLocation(endUser, requester, laccuracy);

				Location location = convertToLocation(resp);
				
				LoggingManager.WriteLog("Returned location: " + location, "Trace");                

				return location;
			} catch(System.Web.Services.Protocols.SoapException ex) {
				// SOAP faults from the gateway are turned into typed GatewayException subclasses.
				throw HandleSoapException(ex);
			} catch(System.Net.WebException ex) {
				// Transport failures such as refused connections or timeouts are reported as
				// MRemoteException.
				throw new MRemoteException(ex);
      } catch (UriFormatException ex) {
        // A malformed port URL reaches the caller without the "Unexpected exception" log entry.
        throw ex;
			} catch(System.Exception ex) {
				LoggingManager.LogException("Unexpected exception", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Verifies that all the collaborating objects have been setup
		/// properly. For example, before we make use of the <code>
		/// hr.brarerix.mgw.client.MGWServiceFactory</code>, we must check that
		/// the Url from which the under-lying web-service will be generated and
		/// the security has been setup.
		/// <para>
		/// This function will be called at the very beginning of each method
		/// defined by the interface.
		/// </para>
		/// </summary>
		private void checkDependencies() {
			// Both RouteCredentialsHandler and MobileTerminalLocationPortURL must be set before
			// any call. They are checked in this order.
			if(this.routeCredentialsHandler == null) {
        throw new ArgumentNullException("RouteCredentialsHandler has to be set");
			} // end of if ()

      if (this.mobileTerminalLocationPortAddress == null)
      {
        throw new ArgumentNullException("MobileTerminalLocationPortURL has to be set");
      } // end of if ()
      

		}

		private void validateAddress(string addressName, string address) {			
			// An address made only of whitespace counts as empty.
			if(address == null || address.Trim().Equals("")) {
				throw new System.ArgumentException(addressName + " cannot be null or empty");
			}
		}

    private MobileTerminalLocationService
			createMobileTerminalLocationPort(string routeId) {
      // Credentials are resolved before the proxy exists, so a missing route fails before any
      // network traffic.
      RouteCredentials creds = this.getRouteCredetials(routeId);
			// URL, credentials and timeout (in milliseconds) are read at call time. Changing the
			// properties affects only later calls.
			return new MobileTerminalLocationService() {
                                                  Url = this.MobileTerminalLocationPortURL,
                                                  Username = creds.Username,
                                                  Password = creds.Password,
																			            Timeout = this.timeout
																						};
		}

		private RouteCredentials getRouteCredetials(string routeId) {
			RouteCredentials creds = this.routeCredentialsHandler.getCredentials(routeId);
			// A handler that returns null for a route is reported with the route ID in the
			// message.
			if(creds == null) {
				throw new NoRouteCredentialsException("no security credentials found for route ID: " + routeId);
			} // end of if ()
			return creds;
		}

		private Location convertToLocation(LocationInfo locationInfo) {
			Accuracy accuracy = ParlayXConverter.fromParlayXLocationAccuracy(
				locationInfo.accuracy);
			// Longitude comes before latitude in the Location constructor.
			return new Location(locationInfo.longitude, locationInfo.latitude, accuracy,
				locationInfo.dateTime);
		}
		#endregion


    #region Properties
    public string MobileTerminalLocationPortURL {
      get { return mobileTerminalLocationPortAddress; }
			set { mobileTerminalLocationPortAddress = value; }
    }

		public RouteCredentialsHandler RouteCredentialsHandler {
			get { return routeCredentialsHandler; }
			set { routeCredentialsHandler = value; }
		}

		/// <summary>
		/// Returns the timeout setting in milliseconds for all
		/// web service connections performed by this manager.
		/// </summary>
		public int Timeout {
			get {
				return timeout;
			}
			set {
				// The value is not validated; it goes to the proxy unchanged.
				timeout = value;
			}
		}
    #endregion

    #region Methods

    /// <summary>
		/// Translates a SoapException to a hr.brarerix.mgw.client.exceptions.GatewayException or
		/// its subclass. This method manipulates the detail message of the SoapException to determine
		/// the nature of error. This pattern is expected to work since all MGW exception message
		/// is supposed to start with the fully qualified exception class name. This method only
		/// applies to exceptions that are thrown from the MGW side as opposed to the web service
		/// infra-structure. 
		/// </summary>
		/// <param name="ex">SoapException to translate</param>
		/// <returns>GatewayException or its subclass</returns>
		internal 
		static 
		GatewayException HandleSoapException(System.Web.Services.Protocols.SoapException ex) {

			// Any failure while reading the fault detail falls through to the generic
			// GatewayException at the end.
			try {
				XmlDocument xmlDoc = new XmlDocument();
				// A fault without a Detail element throws here and ends up with the generic
				// wrapper.
				xmlDoc.LoadXml(ex.Detail.OuterXml);		

				// The first exceptionName element in any namespace is used. If there is none, the
				// indexer yields null and the next line throws into the outer catch.
				XmlNode node = xmlDoc.GetElementsByTagName("exceptionName","*")[0];
				string exMsg = node.InnerXml;

				//extract exception name
				Regex regex = new System.Text.RegularExpressions.Regex(@"^(\w+\.)*(?<exName>\w+)");
				// Package prefixes are stripped. For example, "a.b.PolicyException: quota" yields
				// exName "PolicyException".
				System.Text.RegularExpressions.Match match = regex.Match(exMsg);
				string exName = match.Groups["exName"].Value;

				// The message starts as null, and += treats null as empty. The result is the
				// faultData text, then CRLF, then the text of the element named after the
				// exception. If neither element is present, it stays null.
				string message = null;

				//extract fault data
				try {
					// faultData is optional, so its absence is ignored.
					XmlNode dataNode = xmlDoc.GetElementsByTagName("faultData","*")[0];
					message += dataNode.InnerText;
					message += "\r\n";
				} catch(Exception ex1){
				}

				//extract message
				try {
					// The element carrying the message is named after the exception itself.
					XmlNode msgNode = xmlDoc.GetElementsByTagName(exName, "*")[0];
					message += msgNode.InnerText;
				} catch(Exception ex2) {
					
				}
				
				// Group.Value returns an empty string, not null, when nothing matched, so this
				// branch runs whenever the regex step was reached.
				if(exName!=null){
					return ExceptionHandler.LocationHandleException(exName, message, ex);
				}
				
			} catch(Exception ex3) {

			}

			return new GatewayException(ex);
		}

		#endregion
  }
}
