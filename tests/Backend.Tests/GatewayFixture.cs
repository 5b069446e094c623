using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// The gateway stand-in (stubs/Gateway) started in process on a free port, with its own
	/// accounts, subscribers (address, balance, latitude, longitude) and registrations.
	/// </summary>
	public sealed class GatewayFixture : IDisposable
	{
		readonly global::Gateway.Gateway gateway;

		public GatewayFixture()
		{
			int port = FreePort();
			string config = Path.GetTempFileName();
			File.WriteAllText(config, "volume-rate 0.01\naccount user pw\n"
				+ "subscriber tel:+1001 10.00 45.8150 15.9819\nsubscriber tel:+1002 10.00 45.3271 14.4422\n"
				+ "subscriber tel:+1003 10.00 43.5081 16.4402\nsubscriber tel:+1004 10.00 0 0\n"
				+ "registration REG-1 tel:7001\nregistration REG-2 tel:7002\n");
			gateway = global::Gateway.Gateway.Start(config, port);
			File.Delete(config);
		}

		public string Url { get { return gateway.BaseUrl; } }

		/// <summary>
		/// Binds a loopback listener to port 0 so the OS picks an unused port, reads that port,
		/// then releases it for the gateway.
		/// </summary>
		public static int FreePort()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			return port;
		}

		public void Dispose()
		{
			gateway.Stop();
		}
	}

	/// <summary>
	/// Test classes marked [Collection("gateway")] share one fixture, created before the first test
	/// and disposed after the last.
	/// </summary>
	[CollectionDefinition("gateway")]
	public class GatewayCollection : ICollectionFixture<GatewayFixture> { }
}
