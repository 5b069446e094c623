/*
 * Looks up a user's location through a location client that the constructor builds once from the
 * lc connection keys; getLocation then reads the lc1 user and requester keys, prints the request,
 * and prints either the result or a gateway error.
 */
using System;
using System.Configuration;
using hr.brarerix.mgw.client.location;

namespace Samples
{
    /// <summary>
    /// Location lookup with its own service URL and credentials under the lc keys.
    /// </summary>
    class FindLocation
    {

        private LocationManager2 locationManager2;

        public FindLocation() {

            var serviceUrl = ConfigurationManager.AppSettings.Get("lc.service-url");
            var username = ConfigurationManager.AppSettings.Get("lc.username");
            var password = ConfigurationManager.AppSettings.Get("lc.password");

            locationManager2 = new LocationManager2Impl(serviceUrl, username, password);

        }

        /// <summary>
        /// Never returns the location; it only writes it to the console, so callers see results
        /// only as output.
        /// </summary>
        public void getLocation() {
            var settings = ConfigurationManager.AppSettings;
            // Get returns null for a missing key; the value is printed and passed on as is.
            var user = settings.Get("lc1.user");
            var requester = settings.Get("lc1.requester");
            // Accuracy is fixed to the coarsest (cell-tower) level, not read from settings.
            var accuracy = Accuracy.Low;
            
            Console.WriteLine();
            Console.WriteLine("----------------------------------------------------");
            Console.WriteLine("Requesting Location ->");
            Console.WriteLine("  User: " + user);
            Console.WriteLine("  Requester: " + requester);
            Console.WriteLine("  Accuracy: " + accuracy);
            Console.WriteLine();

            try {
                var loc = locationManager2.getLocation(user, requester, accuracy);
                Console.WriteLine("Requesting user location successful ->");
                Console.WriteLine("  " + loc);
            }
            catch(hr.brarerix.mgw.client.GatewayException ex) {
                Console.Error.WriteLine("Exception while getting location ->");
                Console.Error.WriteLine(ex);
            }
            
        }

    }
}
