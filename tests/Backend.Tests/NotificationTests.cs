/*
 * Tests inbound notifications, with a gateway Notifier posting to local SMS and MM listeners
 * hosted by the NotificationManager2 singleton. LocalListeners starts both listeners once for the
 * collection. The tests then register listeners under registration or route ids and read what
 * arrives from blocking queues with a 10-second wait. They cover routing to a specific
 * registration or the REG_ID_ANY fallback, parsing of delivery reports from SMS text, the
 * first-API MessageHandler path, and a manager exception returned to the gateway as a SOAP fault.
 */
using System;
using System.Collections.Concurrent;
using System.Web.Services;
using System.Web.Services.Protocols;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;
using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// NotificationManager2 is a process-wide singleton with a static default receiver: every test
	/// touching it belongs to this collection, so they never run at the same time.
	/// </summary>
	[CollectionDefinition("NotificationManager2")]
	public class NotificationManager2Collection : ICollectionFixture<LocalListeners> { }

	/// <summary>The local SMS and MM listeners, started once on free ports.</summary>
	public class LocalListeners
	{
		public readonly string SmsUrl = "http://127.0.0.1:" + GatewayFixture.FreePort() + "/sms";
		public readonly string MmUrl = "http://localhost:" + GatewayFixture.FreePort() + "/mm";

		public LocalListeners()
		{
			NotificationManager2.getManager().StartLocalSmsListener(SmsUrl);
			NotificationManager2.getManager().StartLocalMmListener(MmUrl);
		}

	}

	[Collection("NotificationManager2")]
	public class NotificationTests
	{
		private readonly LocalListeners listeners;

		public NotificationTests(LocalListeners listeners) { this.listeners = listeners; }

		/// <summary>
		/// Builds the gateway's end-user type from a bare number, adding the "tel:" prefix that the
		/// clients are expected to strip.
		/// </summary>
		private static EndUserIdentifier Tel(string number) { return new EndUserIdentifier { value = "tel:" + number }; }

		private class Listener2 : MessageListener2
		{
			/// <summary>
			/// A blocking queue lets the test wait for callbacks that arrive on the listener's own
			/// threads.
			/// </summary>
			public readonly BlockingCollection<object> Got = new BlockingCollection<object>();
			public void smsReceived(ReceivedSms sms) { Got.Add(sms); }
			public void mmsReceived(ReceivedMms mms) { Got.Add(mms); }
			public void deliveryReportReceived(DeliveryReport deliveryReport) { Got.Add(deliveryReport); }
			public void longSmsReceived(ReceivedLongSmsSegment longSmsSegment) { Got.Add(longSmsSegment); }

			/// <summary>
			/// Takes the next callback within 10 seconds and fails if it is missing or of another
			/// type than T.
			/// </summary>
			public T Next<T>()
			{
				object o;
				Assert.True(Got.TryTake(out o, 10000), "nothing reached the listener");
				return Assert.IsType<T>(o);
			}
		}

		private class Listener : MessageListener
		{
			/// <summary>
			/// Each callback is flattened into an array of its arguments, so the whole call can be
			/// compared in one assert.
			/// </summary>
			public readonly BlockingCollection<object[]> Got = new BlockingCollection<object[]>();
			public void smsReceived(SmsMessage smsMessage, string endUserAddress, string serviceAddress, Priority priority, string routeId) { Got.Add(new object[] { smsMessage.Text, endUserAddress, serviceAddress, priority, routeId }); }
			public void mmsReceived(MmsMessage mmsMessage, string endUserAddress, string serviceAddress, Priority priority, string routeId) { Got.Add(new object[] { mmsMessage }); }
			public void deliveryStatusReceived(string messageId, DeliveryStatusInfo deliveryStatusInfo, string serviceAddress, string routeId) { Got.Add(new object[] { messageId, deliveryStatusInfo.EndUserAddress, deliveryStatusInfo.Status, serviceAddress, routeId }); }
		}

		[Fact]
		public void SmsAndDeliveryReportReachTheListenerRegisteredForAnyRegistration()
		{
			// No request is sent to port 1; registering a listener works without a reachable
			// gateway.
			MessageManager2Impl manager = new MessageManager2Impl("http://127.0.0.1:1/", "user", "secret");
			Listener2 listener = new Listener2();
			manager.registerMessageListener(MessageManager2.REG_ID_ANY, listener);
			var gateway = new global::Gateway.Notifier { Url = listeners.SmsUrl };

			// The text holds markup characters and non-ASCII characters, which must arrive
			// unescaped and unchanged.
			gateway.notifySmsReception("any-1", "1234", Tel("385911111"), "hello <there> & čao");
			ReceivedSms sms = listener.Next<ReceivedSms>();
			Assert.Equal("hello <there> & čao", sms.SmsMessage.Text);
			Assert.Equal("385911111", sms.SenderAddress);
			Assert.Equal("1234", sms.DestinationAddress);

			// SMS text in the form "ID:<id> STAT:<status>" is turned into a DeliveryReport rather
			// than an SMS.
			gateway.notifySmsReception("any-1", "1234", Tel("385911111"), "ID:msg-7 STAT:Delivered");
			DeliveryReport report = listener.Next<DeliveryReport>();
			Assert.Equal("msg-7", report.MessageId);
			Assert.Equal(Status.Delivered, report.Status);
		}

		[Fact]
		public void NotificationsGoToTheListenerOfTheirRegistrationElseToTheAnyListener()
		{
			Listener2 r1 = new Listener2(), any = new Listener2();
			// Registrations made through separate manager instances reach the same singleton.
			new MessageManager2Impl("http://127.0.0.1:1/", "user", "secret").registerMessageListener("R1-routing", r1);
			new MessageManager2Impl("http://127.0.0.1:1/", "user", "secret").registerMessageListener(MessageManager2.REG_ID_ANY, any);
			var gateway = new global::Gateway.Notifier { Url = listeners.SmsUrl };

			gateway.notifySmsReception("R1-routing", "1234", Tel("1"), "for R1");
			// R2-routing has no listener of its own, so its SMS falls back to the REG_ID_ANY
			// listener.
			gateway.notifySmsReception("R2-routing", "1234", Tel("2"), "for R2");

			Assert.Equal("for R1", r1.Next<ReceivedSms>().SmsMessage.Text);
			Assert.Equal("for R2", any.Next<ReceivedSms>().SmsMessage.Text);
			// Next removes what it reads, so zero left means each notification reached exactly one
			// listener.
			Assert.Equal(0, r1.Got.Count + any.Got.Count);
		}

		[Fact]
		public void FirstApiRouteGetsSmsAndDeliveryStatusThroughMessageHandler()
		{
			Listener listener = new Listener();
			new MessageManagerImpl().registerMessageListener("route-first-api", listener);

			// A message reference without identifier and subject is an SMS to MessageHandler.
			new global::Gateway.Notifier { Url = listeners.MmUrl }.notifyMessageReception("route-first-api", new MessageRef {
				messageServiceActivationNumber = "5555", senderAddress = Tel("38591"), priority = MessagePriority.High, message = "hi" });
			object[] sms;
			Assert.True(listener.Got.TryTake(out sms, 10000));
			// The activation number becomes the service address, MessagePriority.High maps to
			// Priority.HIGH, and the route id is passed through.
			Assert.Equal(new object[] { "hi", "38591", "5555", Priority.HIGH, "route-first-api" }, sms);

			// On a first-API route, the same delivery-report text arrives as
			// deliveryStatusReceived with the activation number as its service address.
			new global::Gateway.Notifier { Url = listeners.SmsUrl }.notifySmsReception("route-first-api", "5555", Tel("38592"), "ID:ab-12 STAT:DeliveryImpossible");
			object[] status;
			Assert.True(listener.Got.TryTake(out status, 10000));
			Assert.Equal(new object[] { "ab-12", "38592", Status.DeliveryImpossible, "5555", "route-first-api" }, status);
		}

		[Fact]
		public void AnExceptionInTheManagerReachesTheGatewayAsSoapFault()
		{
			// An MMS makes MessageHandler fetch its attachments, which needs a RouteCredentialsHandler.
			new MessageManagerImpl().registerMessageListener("route-no-credentials", new Listener());
			SoapException fault = Assert.Throws<SoapException>(() =>
				new global::Gateway.Notifier { Url = listeners.MmUrl }.notifyMessageReception("route-no-credentials", new MessageRef {
					messageRefIdentifier = "mms-1", messageServiceActivationNumber = "5555", senderAddress = Tel("38591"), subject = "pic" }));
			// The manager's exception text is carried inside the SOAP fault that reaches the
			// gateway.
			Assert.Contains("RouteCredentialsHandler has to be set", fault.Message);
		}
	}
}
