/*
 * Serves the notification web application through nginx and fastcgi-mono-server4 and drives it
 * with hand-written SOAP requests and with an MMS sent through the Gateway. WebAppFixture
 * publishes RemoteNotificationManager over .NET Remoting in this process and registers a Recorder
 * for the registration "web-test", whose output the /remote tests read from the Remote queue. It
 * also starts a Gateway whose WEB-MMS registration points MM notifications at the /plugin site.
 * Inside that site, RecordingNotificationManager writes one line per notification to plugin.txt,
 * which the plugin tests poll.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using hr.brarerix.mgw.client.message;
using hr.brarerix.mgw.client.message.notification;
using hr.brarerix.mgw.client.security;
using Xunit;

namespace Backend.Tests
{
	// The notification web application as served: nginx (from the site's nginx.conf.template) in
	// front of one fastcgi-mono-server4 holding three copies of the site, each with its own copy
	// of Web.config: /remote forwards to RemoteNotificationManager published by this process,
	// /plugin loads RecordingNotificationManager below, /noport has neither setting.
	public class WebAppFixture : IDisposable
	{
		/// <summary>
		/// A fresh temporary folder that holds the three site copies, the run folder with the nginx
		/// and gateway configs, and plugin.txt.
		/// </summary>
		public string Root = Path.Combine(Path.GetTempPath(), "webapp-" + Guid.NewGuid().ToString("N"));
		public string Url;
		/// <summary>
		/// Recorder adds to this queue on whatever thread delivers the remoting call. NextRemote
		/// takes from it with a timeout.
		/// </summary>
		public BlockingCollection<string> Remote = new BlockingCollection<string>();
		public global::Gateway.Gateway Gateway;
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		Process fastcgi;
		string nginxConf;

		public WebAppFixture()
		{
			string site = AppContext.BaseDirectory;
			// Walks up from the test output folder until it reaches the folder that contains the
			// site project.
			while (!Directory.Exists(Path.Combine(site, "hr.brarerix.mgw.client.message.notification")))
				site = Path.GetDirectoryName(site.TrimEnd('/'));
			site = Path.Combine(site, "hr.brarerix.mgw.client.message.notification");

			int remotingPort = GatewayFixture.FreePort(), port = GatewayFixture.FreePort(), fastcgiPort = GatewayFixture.FreePort();
			// bindTo limits the channel to loopback. The reflection below adds a localhost prefix
			// to the channel's inner HttpListener, using private field names from Mono's
			// implementation.
			HttpChannel channel = new HttpChannel(new Hashtable { { "name", "webapp-tests" }, { "port", remotingPort }, { "bindTo", "127.0.0.1" } }, null, null);
			// Mono's channel then answers only requests for host 127.0.0.1, and the site calls localhost.
			object server = typeof(HttpChannel).GetField("server", Private).GetValue(channel), listener = typeof(HttpServerChannel).GetField("listener", Private).GetValue(server);
			((HttpListener)listener.GetType().GetField("listener", Private).GetValue(listener)).Prefixes.Add("http://localhost:" + remotingPort + "/");
			ChannelServices.RegisterChannel(channel, false);
			// With SingleCall, every remoting call from the /remote site gets a new
			// RemoteNotificationManager object.
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteNotificationManager), "RemoteNotificationManager", WellKnownObjectMode.SingleCall);
			// Registers a Recorder for "web-test", the registration id that every /remote request
			// below carries. It stores each received item as its ToString() text.
			new MessageManager2Impl("http://127.0.0.1:1/", "u", "p").registerMessageListener("web-test", new Recorder { Received = Remote });

			Directory.CreateDirectory(Path.Combine(Root, "run"));
			// The registration routes MM for tel:7005 to /plugin's NotificationService.asmx on the
			// nginx port. That port is chosen before nginx starts, so the URL is already right.
			File.WriteAllText(Path.Combine(Root, "run", "gateway.config"), "account user pw\nsubscriber tel:+1001 10.00 0 0\n"
				+ "registration WEB-MMS tel:7005 mm=http://127.0.0.1:" + port + "/plugin/NotificationService.asmx\n");
			Gateway = global::Gateway.Gateway.Start(Path.Combine(Root, "run", "gateway.config"), GatewayFixture.FreePort());

			// Settings come as key/value pairs, and a null value removes the key. /remote keeps
			// only the remoting port. /plugin names this assembly and class, the record file and
			// the Gateway's ReceiveMessagePort URL. /noport has all three removed.
			Copy(site, "remote", "RemoteNotificationManagerPort", remotingPort.ToString(), "NotificationManagerAssembly", null, "NotificationManagerClass", null);
			Copy(site, "plugin", "NotificationManagerAssembly", typeof(RecordingNotificationManager).Assembly.Location,
				"NotificationManagerClass", typeof(RecordingNotificationManager).FullName, "RecordFile", Path.Combine(Root, "plugin.txt"), "ReceiveMessagePortUrl", Gateway.BaseUrl + "ReceiveMessagePort");
			Copy(site, "noport", "RemoteNotificationManagerPort", null, "NotificationManagerAssembly", null, "NotificationManagerClass", null);

			nginxConf = Path.Combine(Root, "run", "nginx.conf");
			File.WriteAllText(nginxConf, File.ReadAllText(Path.Combine(site, "nginx.conf.template")).Replace("@PORT@", port.ToString())
				.Replace("@FASTCGI_PORT@", fastcgiPort.ToString()).Replace("@SITE@", Root).Replace("@RUN@", Path.Combine(Root, "run")));
			// One server hosts the three virtual paths, each mapped to its own copy, on a TCP
			// socket that nginx forwards to.
			fastcgi = Process.Start(new ProcessStartInfo("fastcgi-mono-server4", "/applications=/remote:" + Root + "/remote,/plugin:" + Root
				+ "/plugin,/noport:" + Root + "/noport /socket=tcp:127.0.0.1:" + fastcgiPort) { UseShellExecute = false });
			// -c selects the generated config and -e moves the error log into the run folder.
			// Dispose sends -s stop with the same two options.
			Process.Start("nginx", "-c " + nginxConf + " -e " + Root + "/run/nginx-error.log").WaitForExit();
			// Waits up to 600 × 100 ms = 60 s for the FastCGI socket to accept a connection.
			for (int i = 0; i < 600 && !Accepts(fastcgiPort); i++)
				Thread.Sleep(100);
			Url = "http://127.0.0.1:" + port + "/";
		}

		/// <summary>
		/// Builds one site copy under Root/app from the site's DLLs, its .asmx pages and an edited
		/// Web.config. Every existing add entry for a key is removed before the new one is added,
		/// so no key appears twice. A null value leaves the key removed, e.g.
		/// ("NotificationManagerClass", null) deletes that setting. LogFile is always appended, so
		/// each copy logs to its own notification.log.
		/// </summary>
		void Copy(string site, string app, params string[] settings)
		{
			string dir = Directory.CreateDirectory(Path.Combine(Root, app, "bin")).Parent.FullName;
			foreach (string f in Directory.GetFiles(Path.Combine(site, "bin"), "*.dll"))
				File.Copy(f, Path.Combine(dir, "bin", Path.GetFileName(f)));
			foreach (string f in Directory.GetFiles(site, "*.asmx"))
				File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			XDocument config = XDocument.Load(Path.Combine(site, "Web.config"));
			XElement appSettings = config.Root.Element("appSettings");
			settings = settings.Concat(new[] { "LogFile", Path.Combine(dir, "notification.log") }).ToArray();
			for (int i = 0; i < settings.Length; i += 2)
			{
				appSettings.Elements("add").Where(e => (string)e.Attribute("key") == settings[i]).Remove();
				if (settings[i + 1] != null)
					appSettings.Add(new XElement("add", new XAttribute("key", settings[i]), new XAttribute("value", settings[i + 1])));
			}
			config.Save(Path.Combine(dir, "Web.config"));
		}

		/// <summary>
		/// A connection that opens counts as accepting and is closed at once. Only a
		/// SocketException means not yet listening.
		/// </summary>
		static bool Accepts(int port)
		{
			try { new TcpClient("127.0.0.1", port).Close(); return true; }
			catch (SocketException) { return false; }
		}


		/// <summary>
		/// nginx is stopped first so no request reaches the FastCGI server while it is killed. The
		/// Gateway is stopped next, and the folder is deleted last, once nothing uses it.
		/// </summary>
		public void Dispose()
		{
			Process.Start("nginx", "-c " + nginxConf + " -e " + Root + "/run/nginx-error.log -s stop").WaitForExit();
			fastcgi.Kill();
			fastcgi.WaitForExit();
			Gateway.Stop();
			Directory.Delete(Root, true);
		}
	}

	/// <summary>
	/// Each callback stores the notification's ToString() text, so tests compare the exact string
	/// the client types produce.
	/// </summary>
	public class Recorder : MessageListener2
	{
		public BlockingCollection<string> Received;
		public void smsReceived(ReceivedSms sms) { Received.Add(sms.ToString()); }
		public void mmsReceived(ReceivedMms mms) { Received.Add(mms.ToString()); }
		public void deliveryReportReceived(DeliveryReport report) { Received.Add(report.ToString()); }
		public void longSmsReceived(ReceivedLongSmsSegment segment) { Received.Add(segment.ToString()); }
	}

	// Loaded by the /plugin site through NotificationManagerAssembly/NotificationManagerClass; its
	// listener appends what it is handed to the site's RecordFile.
	public class RecordingNotificationManager : NotificationManager, MessageListener
	{
		/// <summary>
		/// A new MessageManagerImpl is built on each get. It takes ReceiveMessagePortUrl from the
		/// hosting site's appSettings and uses the credentials of the account in the fixture's
		/// gateway.config.
		/// </summary>
		public MessageManager messageManager
		{
			get
			{
				MessageManagerImpl manager = new MessageManagerImpl();
				manager.ReceiveMessagePortUrl = ConfigurationManager.AppSettings["ReceiveMessagePortUrl"];
				manager.RouteCredentialsHandler = new SingleRouteCredentialsHandler { Username = "user", Password = "pw" };
				return manager;
			}
		}
		/// <summary>
		/// The manager itself is the listener, so every callback lands in Record.
		/// </summary>
		public MessageListener messageListener { get { return this; } }
		/// <summary>
		/// Appends one line per callback to RecordFile from the site's Web.config, the same
		/// plugin.txt that Recorded polls.
		/// </summary>
		void Record(string line) { File.AppendAllText(ConfigurationManager.AppSettings["RecordFile"], line + "\n"); }
		public void smsReceived(SmsMessage sms, string endUserAddress, string serviceAddress, Priority priority, string routeId) { Record("sms " + sms.Text + " " + endUserAddress + " " + routeId); }
		public void mmsReceived(MmsMessage mms, string endUserAddress, string serviceAddress, Priority priority, string routeId) { Record("mms " + mms); }
		/// <summary>
		/// Writes message id, status and end-user address, e.g. "status ab-2 Delivered tel:+385911"
		/// for the theory case.
		/// </summary>
		public void deliveryStatusReceived(string messageId, DeliveryStatusInfo info, string serviceAddress, string routeId) { Record("status " + messageId + " " + info.Status + " " + info.EndUserAddress); }
	}

	public class WebAppTests : IClassFixture<WebAppFixture>
	{
		/// <summary>
		/// A SOAP 1.1 envelope with an encoded body. The call goes in at {0}, so a call must not
		/// contain braces, because string.Format reads them as placeholders.
		/// </summary>
		const string Envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">{0}</soap:Body></soap:Envelope>";
		/// <summary>
		/// The sender object with id "id2", which each call points to through href="#id2". It is
		/// appended after the call element inside the same Body.
		/// </summary>
		const string Sender = "<q1:EndUserIdentifier id=\"id2\" xsi:type=\"q1:EndUserIdentifier\" xmlns:q1=\"http://www.csapi.org/schema/parlayx/common/v1_0\"><value xsi:type=\"xsd:anyURI\">tel:+385911</value></q1:EndUserIdentifier>";
		WebAppFixture site;

		public WebAppTests(WebAppFixture site) { this.site = site; }

		/// <summary>
		/// Error responses are returned as well. A WebException that carries a response, such as a
		/// 500 fault, is read like a success, and the caller checks the code.
		/// </summary>
		string Post(string path, string action, string call, out HttpStatusCode code)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site.Url + path);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers.Add("SOAPAction", "\"" + action + "\"");
			request.Timeout = 120000;
			using (StreamWriter w = new StreamWriter(request.GetRequestStream()))
				w.Write(string.Format(Envelope, call));
			HttpWebResponse response;
			try { response = (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
			code = response.StatusCode;
			using (response)
				return new StreamReader(response.GetResponseStream()).ReadToEnd();
		}

		/// <summary>
		/// Posts notifySmsReception with the given registration id, activation number 1234 and the
		/// shared sender. The result depends on which site copy the path selects.
		/// </summary>
		string Sms(string path, string regId, out HttpStatusCode code)
		{
			return Post(path + "/SmsNotificationService.asmx", "SmsNotification#notifySmsReception",
				"<tns:notifySmsReception xmlns:tns=\"http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification\"><registrationIdentifier xsi:type=\"xsd:string\">" + regId
				+ "</registrationIdentifier><smsServiceActivationNumber xsi:type=\"xsd:string\">1234</smsServiceActivationNumber><senderAddress href=\"#id2\" /><message xsi:type=\"xsd:string\">hello web</message></tns:notifySmsReception>" + Sender, out code);
		}

		/// <summary>
		/// Posts an MM notification for "web-test". Plain text reaches the plugin as an SMS, while
		/// "ID:&lt;id&gt; STAT:&lt;status&gt;" arrives as a delivery report, as the tests below
		/// show. A non-200 status fails with the response body.
		/// </summary>
		string Mm(string path, string text)
		{
			HttpStatusCode code;
			string body = Post(path + "/NotificationService.asmx", "MmNotification#notifyMessageReception",
				"<tns:notifyMessageReception xmlns:tns=\"http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification\"><registrationIdentifier xsi:type=\"xsd:string\">web-test</registrationIdentifier><messageRef href=\"#id1\" /></tns:notifyMessageReception>"
				+ "<q2:MessageRef id=\"id1\" xsi:type=\"q2:MessageRef\" xmlns:q2=\"http://www.csapi.org/schema/parlayx/mm/v1_0\"><messageServiceActivationNumber xsi:type=\"xsd:string\">1234</messageServiceActivationNumber><senderAddress href=\"#id2\" /><priority xsi:type=\"q2:MessagePriority\">Default</priority><message xsi:type=\"xsd:string\">" + text + "</message></q2:MessageRef>" + Sender, out code);
			Assert.True(code == HttpStatusCode.OK, body);
			return body;
		}

		/// <summary>
		/// Waits up to 60 s for the Recorder to receive something.
		/// </summary>
		string NextRemote()
		{
			string received;
			Assert.True(site.Remote.TryTake(out received, 60000), "nothing reached RemoteNotificationManager");
			return received;
		}

		[Fact]
		public void SmsNotificationIsForwardedToRemoteNotificationManager()
		{
			HttpStatusCode code;
			string body = Sms("remote", "web-test", out code);
			Assert.True(code == HttpStatusCode.OK, body);
			Assert.Equal("ReceivedSms {SmsMessage {Text: hello web}, Sender Address: +385911, Dest. Address: 1234, Registration ID: web-test}", NextRemote());
		}

		[Fact]
		public void LongSmsSegmentIsForwardedToRemoteNotificationManager()
		{
			HttpStatusCode code;
			string body = Post("remote/NotificationExtensionBinding.asmx", "NotificationExtension#notifyLongSmsReception",
				"<tns:notifyLongSmsReception xmlns:tns=\"http://mgw-vendor.example/wsdl/parlayx/v1_0/notification\"><registrationIdentifier xsi:type=\"xsd:string\">web-test</registrationIdentifier><smsServiceActivationNumber xsi:type=\"xsd:string\">1234</smsServiceActivationNumber><senderAddress xsi:type=\"xsd:string\">tel:+385911</senderAddress>"
				+ "<message xsi:type=\"xsd:string\">part one</message><sarMsgRefNum xsi:type=\"xsd:int\">7</sarMsgRefNum><sarTotalSegments xsi:type=\"xsd:int\">2</sarTotalSegments><sarSegmentSeqNum xsi:type=\"xsd:int\">1</sarSegmentSeqNum></tns:notifyLongSmsReception>", out code);
			Assert.True(code == HttpStatusCode.OK, body);
			Assert.Equal("ReceivedLongSmsSegment {part one, Sender Address: tel:+385911, Dest. Address: 1234, SarMsgRefNum: 7, SarTotalSegments: 2, SarSegmentSeqNum: 1, Registration ID: web-test}", NextRemote());
		}

		[Fact]
		public void MmNotificationWithoutPluginIsForwardedAndLogged()
		{
			// The /remote copy has no plugin settings. It logs that no Notification Manager is
			// initialized, yet still forwards the report.
			Mm("remote", "ID:ab-1 STAT:Delivered");
			Assert.Equal("DeliveryReport{senderAddress=+385911, destAddress=1234, messageId=ab-1, status=Delivered, registrationId=web-test}", NextRemote());
			Assert.Contains("Notification Manager is not initialized.", File.ReadAllText(Path.Combine(site.Root, "remote", "notification.log")));
		}

		[Theory]
		[InlineData("hello plugin", "sms hello plugin tel:+385911 web-test")]
		[InlineData("ID:ab-2 STAT:Delivered", "status ab-2 Delivered tel:+385911")]
		public void MmNotificationIsHandledByThePlugin(string text, string recorded)
		{
			Mm("plugin", text);
			Recorded(recorded);
		}

		[Fact]
		public void MmsPushedByTheGatewayReachesThePluginWithItsParts()
		{
			MmsMessage mms = new MmsMessage("Holiday");
			mms.addPart(new MmsPart("Greetings from the web app"));
			// tel:7005 is the WEB-MMS destination in the fixture's gateway.config, so the Gateway
			// pushes this MMS to the /plugin site.
			new MessageManager2Impl(site.Gateway.BaseUrl, "user", "pw").sendMessage(mms, new[] { "tel:7005" }, "tel:+1001", Priority.NORMAL, null);
			// Only the text up to the first part's Base64 is compared, so whatever MmsMessage
			// prints after it doesn't matter.
			Recorded("mms MmsMessage {Subject: Holiday, Parts: MmsPart {Bytes (Base64): " + Convert.ToBase64String(Encoding.UTF8.GetBytes("Greetings from the web app")));
		}

		/// <summary>
		/// The site process writes plugin.txt, so this polls it for up to 600 × 100 ms = 60 s. The
		/// final assert shows the file contents when the line never appears.
		/// </summary>
		void Recorded(string recorded)
		{
			string file = Path.Combine(site.Root, "plugin.txt");
			for (int i = 0; i < 600 && !(File.Exists(file) && File.ReadAllText(file).Contains(recorded)); i++)
				Thread.Sleep(100);
			Assert.Contains(recorded, File.ReadAllText(file));
		}

		[Fact]
		public void SmsWithoutRemoteNotificationManagerPortIsASoapFault()
		{
			HttpStatusCode code;
			string body = Sms("noport", "web-test", out code);
			// With neither the remoting port nor a plugin, the call fails with status 500. The
			// fault carries the standard NotImplementedException message.
			Assert.Equal(HttpStatusCode.InternalServerError, code);
			Assert.Contains("soap:Fault", body);
			Assert.Contains("The method or operation is not implemented.", body);
		}
	}
}
