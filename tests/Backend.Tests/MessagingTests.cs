/*
 * Sends SMS, logo, ring tone, MMS and WAP push through MessageManager2Impl and checks delivery
 * status and part counts. It also checks how messages addressed to an activation number are stored
 * under its registration. AssertStatuses holds the shared expectation for a two-recipient send:
 * one known and one unknown subscriber. The last test repeats a send through MessageManagerImpl
 * with route credentials.
 */
using System;
using System.Linq;
using hr.brarerix.mgw.client.exceptions;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.wap;
using hr.brarerix.mgw.client.security;
using Xunit;

namespace Backend.Tests
{
	// tel:+1001 is a subscriber, tel:+999 is not; tel:7001 and tel:7002 are the activation
	// numbers of REG-1 and REG-2.
	[Collection("gateway")]
	public class MessagingTests
	{
		readonly string url;
		readonly MessageManager2Impl mm;

		public MessagingTests(GatewayFixture gateway)
		{
			url = gateway.Url;
			mm = new MessageManager2Impl(url, "user", "pw");
		}

		/// <summary>
		/// Statuses come back in the order of the destinations, with the "tel:" prefix stripped
		/// from each address.
		/// </summary>
		static void AssertStatuses(DeliveryStatusInfo[] s)
		{
			Assert.Equal(new[] { "+1001", "+999" }, s.Select(x => x.EndUserAddress).ToArray());
			Assert.Equal(new[] { Status.Delivered, Status.DeliveryImpossible }, s.Select(x => x.Status).ToArray());
		}

		[Fact]
		public void SmsLogoAndRingToneGetADeliveryStatusPerRecipient()
		{
			string[] dest = { "tel:+1001", "tel:+999" };
			// Logo and ring tone go out on the same port as plain SMS, so each gets the same
			// per-recipient statuses.
			foreach (Message m in new Message[] { new SmsMessage("hello"), new LogoMessage(new byte[] { 1, 2, 3 }, Format.Ems),
				new RingToneMessage("tune:d=4,o=5,b=100:c,e,g", Format.SmartMessaging) })
			{
				MessageId id = mm.sendMessage(m, dest, "tel:7001", Priority.NORMAL, null);
				Assert.Equal(MessageId.SMS_PORT, id.Port);
				AssertStatuses(mm.getMessageDeliveryStatus(id));
			}
		}

		[Fact]
		public void SmsWithResultCountsItsParts()
		{
			// 200 characters are expected to need two parts, while "short" fits in one.
			SendResult r = mm.sendMessageWithResult(new SmsMessage(new string('x', 200)), new[] { "tel:+1001", "tel:+999" }, "tel:7001", Priority.NORMAL, null);
			Assert.Equal(2, r.Count);
			AssertStatuses(mm.getMessageDeliveryStatus(r.MessageId));
			Assert.Equal(1, mm.sendMessageWithResult(new SmsMessage("short"), new[] { "tel:+1001" }, "tel:7001", Priority.NORMAL, null).Count);
		}

		[Fact]
		public void SmsToAnActivationNumberIsStoredForItsRegistration()
		{
			// The sender and destination are swapped here: the subscriber writes to REG-1's
			// activation number.
			mm.sendMessage(new SmsMessage("to the application"), new[] { "tel:7001" }, "tel:+1001", Priority.NORMAL, null);
			ReceivedSms[] got = mm.receiveSmsMessages("REG-1");
			Assert.Equal("to the application", got.Single().SmsMessage.Text);
			Assert.Equal("+1001", got[0].SenderAddress);
			// Reading the messages removes them, so a second read is empty. An unknown
			// registration faults instead of returning empty.
			Assert.Empty(mm.receiveSmsMessages("REG-1"));
			Assert.Throws<MUnknownRegistrationIdentifierException>(() => mm.receiveSmsMessages("REG-X"));
		}

		[Fact]
		public void UnknownRequestIdentifierFaultsOnBothPorts()
		{
			// Both the SMS port and the message port report an unknown id as the same typed
			// exception.
			Assert.Throws<MUnknownRequestIdentifierException>(() => mm.getMessageDeliveryStatus(new MessageId("none", MessageId.SMS_PORT)));
			Assert.Throws<MUnknownRequestIdentifierException>(() => mm.getMessageDeliveryStatus(new MessageId("none", MessageId.MESSAGE_PORT)));
		}

		[Fact]
		public void MmsToAnActivationNumberIsReceivedWithItsParts()
		{
			MmsMessage mms = new MmsMessage("subject");
			mms.addPart(new MmsPart("hello"));
			// Bytes 0, 13, 10 and 255 check that binary content, including line-break and high
			// bytes, survives the attachment transfer.
			mms.addPart(new MmsPart(new byte[] { 0, 13, 10, 255 }, "application/octet-stream", "bin1", "bin.dat"));
			MessageId id = mm.sendMessage(mms, new[] { "tel:7002", "tel:+999" }, "tel:+1001", Priority.HIGH, null);
			Assert.Equal(MessageId.MESSAGE_PORT, id.Port);
			// tel:7002 belongs to REG-2 and is delivered, while tel:+999 is not.
			Assert.Equal(new[] { Status.Delivered, Status.DeliveryImpossible }, mm.getMessageDeliveryStatus(id).Select(x => x.Status).ToArray());
			ReceivedMms got = mm.receiveMmsMessages("REG-2", Priority.DEFAULT).Single();
			Assert.Equal("subject", got.MmsMessage.Subject);
			Assert.Equal("+1001", got.SenderAddress);
			Assert.Equal(Priority.HIGH, got.Priority);
			Assert.Equal(new[] { "hello", "\0\r\n\u00ff" }, got.MmsMessage.Parts.Select(p => new string(p.Bytes.Select(b => (char)b).ToArray())).ToArray());
			Assert.Equal("application/octet-stream", got.MmsMessage.Parts[1].ContentType);
		}

		[Fact]
		public void WapPushTravelsAsItsEncodedSegments()
		{
			PushSIMessage push = new PushSIMessage(new string('x', 300), new Uri("http://www.example.com/a"));
			SendResult r = mm.sendMessageWithResult(push, new[] { "tel:7002" }, "tel:+1001", Priority.NORMAL, null);
			// A 300-character SI push is expected as 3 segments. REG-2 then receives those encoded
			// segments byte for byte as MMS parts.
			Assert.Equal(3, r.Count);
			ReceivedMms got = mm.receiveMmsMessages("REG-2", Priority.DEFAULT).Single();
			Assert.Equal(push.Attachments.Select(a => a.Bytes), got.MmsMessage.Parts.Select(p => p.Bytes));
		}

		[Fact]
		public void MessageManagerSendsAndReadsDeliveryStatusWithRouteCredentials()
		{
			MessageManagerImpl m = new MessageManagerImpl {
				SendMessagePortUrl = url + "SendMessagePort", ReceiveMessagePortUrl = url + "ReceiveMessagePort",
				RouteCredentialsHandler = new SingleRouteCredentialsHandler { Username = "user", Password = "pw" } };
			// The first API identifies the message by a string id, which is passed back together
			// with the route to read the statuses.
			string id = m.sendMessage("route", new SmsMessage("hello"), "tel:7001", new[] { "tel:+1001", "tel:+999" }, Priority.NORMAL, null);
			AssertStatuses(m.getMessageDeliveryStatus("route", id));
		}
	}
}
