/*
 * Checks both location clients against the shared gateway. LocationManager2Impl takes its
 * credentials in the constructor, while LocationManagerImpl asks a RouteCredentialsHandler for
 * each route. The tests expect fixed coordinates per subscriber and echo of the requested
 * accuracy.
 */
using System;
using hr.brarerix.mgw.client.exceptions;
using hr.brarerix.mgw.client.location;
using hr.brarerix.mgw.client.security;
using Xunit;

namespace Backend.Tests
{
	[Collection("gateway")]
	public class LocationTests
	{
		readonly string url;

		public LocationTests(GatewayFixture gateway)
		{
			url = gateway.Url;
		}

		[Fact]
		public void LocationManager2LocatesTheSubscriber()
		{
			// tel:+1001 is expected at a fixed point, and the requested accuracy comes back
			// unchanged.
			Location l = new LocationManager2Impl(url, "user", "pw").getLocation("tel:+1001", "tel:7001", Accuracy.Medium);
			Assert.Equal(45.8150f, l.Latitude);
			Assert.Equal(15.9819f, l.Longitude);
			Assert.Equal(Accuracy.Medium, l.Accuracy);
			// The timestamp only has to lie within one minute of the local clock.
			Assert.InRange(l.Time, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
			Assert.Throws<MUnknownEndUserException>(() => new LocationManager2Impl(url, "user", "pw").getLocation("tel:+999", "tel:7001", Accuracy.Low));
			// A wrong password is not mapped to a typed exception; it surfaces as
			// MRemoteException.
			Assert.Throws<MRemoteException>(() => new LocationManager2Impl(url, "user", "wrong").getLocation("tel:+1001", "tel:7001", Accuracy.Low));
		}

		[Fact]
		public void LocationManagerUsesTheRoutesCredentials()
		{
			// The route name passed to getLocation goes only to the credentials handler, which
			// here gives the same user for every route.
			LocationManagerImpl lm = new LocationManagerImpl {
				MobileTerminalLocationPortURL = url + "MobileTerminalLocationPort",
				RouteCredentialsHandler = new SingleRouteCredentialsHandler { Username = "user", Password = "pw" } };
			Location l = lm.getLocation("route", "tel:7001", "tel:+1002", Accuracy.High);
			Assert.Equal(45.3271f, l.Latitude);
			Assert.Equal(14.4422f, l.Longitude);
			Assert.Equal(Accuracy.High, l.Accuracy);
			// When the handler returns null for a route, the call fails before any location is
			// returned.
			lm.RouteCredentialsHandler = new NoRoutes();
			Assert.Throws<NoRouteCredentialsException>(() => lm.getLocation("route", "tel:7001", "tel:+1002", Accuracy.High));
		}

		class NoRoutes : RouteCredentialsHandler
		{
			public RouteCredentials getCredentials(string routeId) { return null; }
		}
	}
}
