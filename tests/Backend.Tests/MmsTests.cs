/*
 * Covers the MMS paths that the normal send and fetch round trip does not reach. These are the
 * part count on the extension port, the manager's timeout against a silent server, a typed fault
 * for an unknown message, and a SOAP policy fault mapped to MPolicyException. The last two timeout
 * and fault tests answer from local sockets in place of the gateway fixture.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using hr.brarerix.mgw.client.exceptions;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.security;
using Xunit;

namespace Backend.Tests
{
	// MessageSender and MessageReceiver (SOAP with attachments through stubs/PocketSOAP). The MMS
	// send and fetch round trip itself is MessagingTests.MmsToAnActivationNumberIsReceivedWithItsParts.
	[Collection("gateway")]
	public class MmsTests
	{
		readonly string url;

		public MmsTests(GatewayFixture gateway)
		{
			url = gateway.Url;
		}

		[Fact]
		public void MmsWithResultCountsItsPartsOnTheExtensionPort()
		{
			MessageManager2Impl mm = new MessageManager2Impl(url, "user", "pw");
			MmsMessage mms = new MmsMessage("subject");
			mms.addPart(new MmsPart("hello"));
			mms.addPart(new MmsPart(new byte[300], "image/gif"));
			SendResult r = mm.sendMessageWithResult(mms, new[] { "tel:+1001", "tel:+999" }, "tel:+1002", Priority.NORMAL, null);
			// A text part and a 300-byte part sent to two recipients are expected to give a count
			// of 3.
			Assert.Equal(3, r.Count);
			Assert.Equal(new[] { "+1001", "+999" }, mm.getMessageDeliveryStatus(r.MessageId).Select(s => s.EndUserAddress).ToArray());
		}

		[Fact]
		public void MmsWithResultGivesUpAfterTheManagersTimeout()
		{
			// This listener accepts connections but never replies, so only the manager's Timeout
			// can end the call.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				MessageManager2Impl mm = new MessageManager2Impl("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/", "user", "pw") { Timeout = 1000 };
				MmsMessage mms = new MmsMessage("subject");
				mms.addPart(new MmsPart("hello"));
				DateTime start = DateTime.Now;
				Assert.Throws<MRemoteException>(() => mm.sendMessageWithResult(mms, new[] { "tel:+1001" }, "tel:+1002", Priority.NORMAL, null));
				// The 30-second bound is loose; it only checks that the 1000 ms timeout, rather
				// than some default, ended the wait.
				Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(30));
			}
			finally
			{
				// Stopping in finally frees the port even when an assertion fails.
				silent.Stop();
			}
		}

		[Fact]
		public void FetchingAnUnknownMessageFaultsTyped()
		{
			MessageManagerImpl m = new MessageManagerImpl {
				ReceiveMessagePortUrl = url + "ReceiveMessagePort",
				RouteCredentialsHandler = new SingleRouteCredentialsHandler { Username = "user", Password = "pw" } };
			// An unknown message reference must map to MUnknownMessageException, not to a generic
			// remote error.
			Assert.Throws<MUnknownMessageException>(() => m.getMessageAttachment("route", "msg-none"));
		}

		// The gateway stand-in has no MM send that fails by policy, so this one request is answered
		// by a listener here, with the fault (HTTP 500) a gateway sends.
		[Fact]
		public void SendFaultWithPolicyExceptionReachesTheCallerTyped()
		{
			// Binding to port 0 gets a free port number. The TcpListener is then stopped so that
			// HttpListener can claim the same port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			string baseUrl = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(baseUrl);
			listener.Start();
			new Thread(() => {
				HttpListenerContext c = listener.GetContext();
				// The request body is read to the end before answering, so the client finishes
				// sending before the response arrives.
				c.Request.InputStream.CopyTo(Stream.Null);
				// The fault names the policy exception class in its detail, with faultData as the
				// text the client is expected to put into the exception message.
				byte[] fault = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body><s:Fault>"
					+ "<faultcode>s:Server</faultcode><faultstring>denied</faultstring><detail>"
					+ "<exceptionName>org.csapi.www.schema.parlayx.common.v1_0.PolicyException</exceptionName>"
					+ "<faultData>POL0001 not allowed</faultData></detail></s:Fault></s:Body></s:Envelope>");
				c.Response.StatusCode = 500;
				c.Response.ContentType = "text/xml; charset=utf-8";
				c.Response.OutputStream.Write(fault, 0, fault.Length);
				c.Response.Close();
			}) { IsBackground = true }.Start();
			try
			{
				MmsMessage mms = new MmsMessage("subject");
				mms.addPart(new MmsPart("hello"));
				MPolicyException e = Assert.Throws<MPolicyException>(() =>
					new MessageManager2Impl(baseUrl, "user", "pw").sendMessage(mms, new[] { "tel:+1001" }, "tel:+1002", Priority.NORMAL, null));
				Assert.Contains("POL0001 not allowed", e.Message);
			}
			finally
			{
				listener.Close();
			}
		}
	}
}
