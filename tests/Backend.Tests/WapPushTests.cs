using System;
using System.Collections;
using System.Linq;
using System.Text;
using hr.brarerix.mgw.client.message.wap;
using Xunit;

namespace Backend.Tests
{
	public class WapPushTests
	{
		static byte[] B(params int[] b) => b.Select(x => (byte) x).ToArray();
		static byte[] Str(string s) => new byte[] { 0x03 }.Concat(Encoding.UTF8.GetBytes(s)).Concat(new byte[] { 0 }).ToArray();
		static readonly byte[] PortHeader = B(0x06, 0x05, 0x04, 0x0B, 0x84, 0x23, 0xF0); // dest 2948, source 9200
		// WSP push (after the transaction id): type 06, headers length 4, general content type
		// (length 3, application/vnd.wap.sic 0xAE, charset 0x81 utf-8 0xEA)
		static readonly byte[] PushHeaders = B(0x06, 0x04, 0x03, 0xAE, 0x81, 0xEA);
		// WBXML 1.2, public id SI 1.0, charset utf-8, empty string table
		static readonly byte[] WbxmlStart = B(0x02, 0x05, 0x6A, 0x00);

		static byte[] SinglePdu(PushSIMessage push)
		{
			IList parts = push.BinaryAttachmentsList;
			Assert.Single(parts);
			byte[] sms = (byte[]) parts[0];
			Assert.Equal(sms, push.Attachments[0].Bytes);
			Assert.Equal(PortHeader, sms.Take(7).ToArray());
			Assert.Equal(PushHeaders, sms.Skip(8).Take(6).ToArray()); // byte 7 is the transaction id
			return sms.Skip(14).ToArray();
		}

		[Fact]
		public void SiDocumentEncodesToHandCheckedWbxmlInOneSegment()
		{
			var push = new PushSIMessage("Hello", new Uri("http://www.example.com/a"), hr.brarerix.mgw.client.message.wap.Action.SIGNAL_HIGH,
				new DateTime(2026, 12, 14, 10, 30, 0), new DateTime(2026, 12, 31), "1", null);
			byte[] expected = WbxmlStart.Concat(B(0x45, 0xC6)) // si (content), indication (attributes, content)
				.Concat(B(0x0D)).Concat(Str("example")).Concat(B(0x85)).Concat(Str("a")) // href: "http://www." "example" ".com/" "a"
				.Concat(B(0x11)).Concat(Str("1"))                            // si-id
				.Concat(B(0x0A, 0xC3, 0x06, 0x20, 0x26, 0x12, 0x14, 0x10, 0x30)) // created, opaque
				.Concat(B(0x10, 0xC3, 0x04, 0x20, 0x26, 0x12, 0x31))         // si-expires, trailing zeros dropped
				.Concat(B(0x08, 0x01))                                       // action signal-high, END of attributes
				.Concat(Str("Hello")).Concat(B(0x01, 0x01)).ToArray();       // END indication, END si
			Assert.Equal(expected, SinglePdu(push));
			// An empty item array encodes like none.
			Assert.Equal(expected, SinglePdu(new PushSIMessage("Hello", new Uri("http://www.example.com/a"), hr.brarerix.mgw.client.message.wap.Action.SIGNAL_HIGH,
				new DateTime(2026, 12, 14, 10, 30, 0), new DateTime(2026, 12, 31), "1", new InfoItem[0])));
		}

		[Fact]
		public void DeleteHasAttributesButNoContent()
		{
			byte[] expected = WbxmlStart.Concat(B(0x45, 0x86, 0x11)).Concat(Str("x")).Concat(B(0x09, 0x01, 0x01)).ToArray();
			Assert.Equal(expected, SinglePdu(new PushSIMessage("x")));
		}

		[Fact]
		public void LongIndicationSplitsIntoConcatenatedSegments()
		{
			string text = new string('t', 300);
			IList parts = new PushSIMessage(text, new Uri("https://www.example.org/")).BinaryAttachmentsList;
			// PDU: 1 + 6 + WBXML (4 + 2 + 1 "https://www." + 9 "example" + 1 ".org/" + 1 END + 302 text + 2 END) = 329
			Assert.Equal(3, parts.Count);
			byte[] pdu = new byte[0];
			for (int i = 0; i < parts.Count; i++)
			{
				byte[] sms = (byte[]) parts[i];
				Assert.Equal(i < 2 ? 140 : 329 - 256 + 12, sms.Length);
				Assert.Equal(B(0x0B, 0x05, 0x04, 0x0B, 0x84, 0x23, 0xF0, 0x00, 0x03, ((byte[]) parts[0])[9], 3, i + 1), sms.Take(12).ToArray());
				pdu = pdu.Concat(sms.Skip(12)).ToArray();
			}
			byte[] wbxml = WbxmlStart.Concat(B(0x45, 0xC6, 0x0F)).Concat(Str("example")).Concat(B(0x88, 0x01)).Concat(Str(text)).Concat(B(0x01, 0x01)).ToArray();
			Assert.Equal(PushHeaders.Concat(wbxml), pdu.Skip(1));
		}
	}
}
