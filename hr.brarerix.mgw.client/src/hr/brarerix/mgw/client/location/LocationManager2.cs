using System;
using hr.brarerix.mgw.client.common;

namespace hr.brarerix.mgw.client.location
{
    /// <summary>
    /// Mobile Location service gateway class.
    /// Provides access to Parlay X Application interfaces.
    /// 
    /// All methods can throw the following exceptions -- GatewayException, InvalidUserIdentifierException, InvalidURIException, InvalidProductIdentifierException.
    /// </summary>
    public abstract class LocationManager2 : AbstractManager2
    {
        /// <summary>
        /// Port name under which the mobile terminal location service is looked up. Subclasses use
        /// it when binding to the gateway.
        /// </summary>
        protected static readonly String MOBILE_TERMINAL_LOCATION_PORT = "MobileTerminalLocationPort";

        /// <summary>
        /// Returns an estimate of the location of a user subscriber equipment.
        /// 
        /// Authentication is provided by the gateway configuration for 
        /// the the requester parameter value.
        /// 
        /// The number of locate requests that can be made per minute per location
        /// provider is also restricted by the configuration to protect the location
        /// provider from excessive request rates.
        /// 
        /// -----
        /// 
        /// Parameters:
        /// requestor -- An identifier of the subscriber or service requesting the location information. MUST not be null.
        /// user -- The address of the user for whom the location is required. MUST not be null.
        /// accuracy -- The required quality of service in terms of location accuracy. MUST not be null.
        /// Returns:
        /// A Location representing the location of user parameter object with the supplied accuracy.
        /// </summary>
        /// <param name="user">The id of the user for whom location information is required</param>
        /// <param name="requester">The identifier of the subscriber or application that is requesting the location information</param>
        /// <param name="accuracy">The accuracy to which the location should be returned</param>
        /// <returns>Location info</returns>
        public abstract Location getLocation(String user, String requester, Accuracy accuracy);

        /// <summary>
        /// Returns an estimate of the location of a user subscriber equipment.
        /// This method allows the caller to provide a username and password to be used for
        /// authentication of the request.
        /// 
        /// The number of locate requests that can be made per minute per location
        /// provider is also restricted by the configuration to protect the location
        /// provider from excessive request rates.
        /// 
        /// -----
        /// 
        /// Parameters:
        /// requestor -- An identifier of the subscriber or service requesting the location information. MUST not be null.
        /// user -- The address of the user for whom the location is required. MUST not be null.
        /// accuracy -- The required quality of service in terms of location accuracy. MUST not be null.
        /// userName -- Name used for identification of the request. Can be null if the gateway configuration has a username for given requester.
        /// passWord -- Password used for authentication of the request. Can be null if the gateway configuration has a password for given requester.
        /// Returns:
        /// A Location representing the location of user parameter object with the supplied accuracy.
        /// </summary>
        /// <param name="user">The id of the user for whom location information is required</param>
        /// <param name="requester">The identifier of the subscriber or application that is requesting the location information</param>
        /// <param name="accuracy">The accuracy to which the location should be returned</param>
        /// <param name="username">The username to be used with the request</param>
        /// <param name="password">The password to be used with the request</param>
        /// <returns>Location info</returns>
        public abstract Location getLocation(String user, String requester, Accuracy accuracy, String username, String password);

        ///<summary>Validates user identifier</summary>
        protected void validateUser(String user)
        {
            // Only null is rejected here. An empty string passes and is left for the gateway to
            // refuse. The exception text is passed as the parameter-name argument of
            // ArgumentNullException.
            if (user == null)
            {
                throw new ArgumentNullException("User must be specified but is null.");
            }
        }
    }
}
