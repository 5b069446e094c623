/*
 * Runs the built Samples program as a separate mono process against a locally started Gateway and
 * checks what each sample prints. SamplesFixture is shared by the "samples" collection. It copies
 * the build output to a temporary folder, moves the ports in gateway.config and Samples.exe.config
 * to free ones, and starts the Gateway from the rewritten copy. On dispose it stops the Gateway
 * and deletes the folder. Run waits for a sample to exit and returns its text. Start returns the
 * live process, which the notifyLocal test keeps reading while other samples send through the same
 * Gateway.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// Samples.exe run as its users run it, from a copy of its build folder whose
	/// Samples.exe.config points at a gateway stand-in started with the shipped gateway.config,
	/// both moved to free ports.
	/// </summary>
	public sealed class SamplesFixture : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "samples-" + Guid.NewGuid().ToString("N"));
		readonly global::Gateway.Gateway gateway;

		public SamplesFixture()
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			// With the test output at <root>/tests/Backend.Tests/bin/<configuration>/<framework>/,
			// going up five levels reaches the repository root.
			string root = Path.GetFullPath(Path.Combine(bin, "../../../../.."));
			// The folder above the test output folder names the build configuration, so the
			// Samples build of the same configuration is copied.
			string samples = Path.Combine(root, "Samples/bin", new DirectoryInfo(bin).Parent.Name, "net48");
			Directory.CreateDirectory(Dir);
			foreach (string f in Directory.GetFiles(samples))
				File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
			string gatewayConfig = File.ReadAllText(Path.Combine(root, "stubs/Gateway/gateway.config"));
			string samplesConfig = File.ReadAllText(Path.Combine(Dir, "Samples.exe.config"));
			// Each default port is swapped only where it appears as ":port/" in a URL, and in
			// Samples.exe.config also as a quoted value. Both files therefore get the same free
			// port, e.g. ":8310/" becomes ":<free>/" in each.
			foreach (string port in new[] { "8310", "8311", "8312", "8330" })
			{
				string free = GatewayFixture.FreePort().ToString();
				gatewayConfig = gatewayConfig.Replace(":" + port + "/", ":" + free + "/");
				samplesConfig = samplesConfig.Replace(":" + port + "/", ":" + free + "/").Replace("\"" + port + "\"", "\"" + free + "\"");
			}
			File.WriteAllText(Path.Combine(Dir, "gateway.config"), gatewayConfig);
			File.WriteAllText(Path.Combine(Dir, "Samples.exe.config"), samplesConfig);
			// The Gateway is started only after both rewritten files are saved, so it listens on
			// the ports the Samples config now names.
			gateway = global::Gateway.Gateway.Start(Path.Combine(Dir, "gateway.config"), 0);
		}


		/// <summary>
		/// notifyLocal and notifyRemote wait on Console.ReadKey, which needs a terminal: those run
		/// under script(1), which gives them one and passes on what is written to its input.
		/// </summary>
		public Process Start(string args)
		{
			// script runs with -q (no banner), -f (flush after each write) and -c (run the given
			// command). Its transcript goes to /dev/null, so only the program's own output reaches
			// the redirected stdout.
			ProcessStartInfo info = args.StartsWith("notify")
				? new ProcessStartInfo("script", "-qfc \"mono Samples.exe " + args + "\" /dev/null")
				: new ProcessStartInfo("mono", "Samples.exe " + args);
			info.WorkingDirectory = Dir;
			info.UseShellExecute = false;
			// All three streams are redirected. Run reads both outputs, and the notify test writes
			// a key to stdin to end the listener.
			info.RedirectStandardInput = info.RedirectStandardOutput = info.RedirectStandardError = true;
			return Process.Start(info);
		}

		public string Run(string args)
		{
			Process p = Start(args);
			string error = null;
			// stderr is drained on a separate thread while stdout is read here. Reading one stream
			// to the end first could stall if the process fills the other pipe.
			Thread stderr = new Thread(() => error = p.StandardError.ReadToEnd());
			stderr.Start();
			string output = p.StandardOutput.ReadToEnd();
			stderr.Join();
			p.WaitForExit();
			// stderr is appended after stdout, so an "Exception" check sees it on either stream.
			return output + error;
		}

		public void Dispose()
		{
			// The Gateway is stopped before the folder holding its config is deleted.
			gateway.Stop();
			Directory.Delete(Dir, true);
		}
	}

	/// <summary>
	/// Every test in this collection shares one SamplesFixture, so the copy and the Gateway start
	/// happen once and the tests run one after another.
	/// </summary>
	[CollectionDefinition("samples")]
	public class SamplesCollection : ICollectionFixture<SamplesFixture> { }

	[Collection("samples")]
	public class SamplesProgramTests
	{
		readonly SamplesFixture samples;

		public SamplesProgramTests(SamplesFixture samples)
		{
			this.samples = samples;
		}

		[Fact]
		public void WithoutAKnownArgumentItPrintsTheUsage()
		{
			Assert.Contains("Pleasy specify sample to run [sms, mms, charging, location]", samples.Run(""));
			string unknown = samples.Run("SMS");
			Assert.Contains("Unknown configuration: SMS", unknown);
			Assert.Contains("[sms, mms, charging, location, notifyLocal, notifyRemote]", unknown);
		}

		[Fact]
		public void SmsSendsReadsTheStatusAndFindsTheSmsStoredForTheRegistration()
		{
			string output = samples.Run("sms");
			Assert.Contains("DeliveryRecord { End User Address: +385919999999, DeliveryImpossible }", output);
			Assert.Contains("DeliveryRecord { End User Address: +385911000002, Delivered }", output);
			Assert.Contains("SmsMessage {Text: Hello from the Samples program}", output);
			Assert.Contains("Registration ID: SMS-REG-1", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void MmsSendsBothMessagesAndReceivesThemWithTheirParts()
		{
			string output = samples.Run("mms");
			// logo.png is read from the copied folder, so the expected Base64 matches the exact
			// image the sample attaches.
			string png = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(samples.Dir, "logo.png")));
			Assert.Contains("Subject: Text MMS, Parts: MmsPart {Bytes (Base64): SGVsbG8gYnkgTU1T, ContentType: text/plain}", output);
			Assert.Contains("MmsPart {Bytes (Base64): " + png + ", ContentType: image/png}", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void ChargingReservesSendsAndChargesTheReservation()
		{
			string output = samples.Run("charging");
			Assert.Contains("Reserve Amount successful ->", output);
			Assert.Contains("Charged Reserved Amount.", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void LocationPrintsTheUsersPositionOrTheGatewayException()
		{
			Assert.Contains("{longitude=14.4422 latitude=45.3271 accuracy=Low", samples.Run("location"));
			string config = Path.Combine(samples.Dir, "Samples.exe.config");
			string good = File.ReadAllText(config);
			// Swapping the configured password makes the location call fail with the gateway's
			// exception. The finally block restores the file, because the other tests read the
			// same copied config.
			File.WriteAllText(config, good.Replace("samples-pw", "wrong"));
			try
			{
				Assert.Contains("MRemoteException", samples.Run("location"));
			}
			finally
			{
				File.WriteAllText(config, good);
			}
		}

		[Fact]
		public void NotifyLocalPrintsEveryNotificationTheGatewayPushes()
		{
			Process listener = samples.Start("notifyLocal");
			StringBuilder output = new StringBuilder();
			// OutputDataReceived fires on another thread while seen reads the buffer, so both
			// sides lock it.
			listener.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			listener.BeginOutputReadLine();
			Func<string, bool> seen = text => { lock (output) return output.ToString().Contains(text); };
			try
			{
				// Polls up to 100 × 100 ms = 10 s for the listener to say it is waiting, so the
				// sms and mms runs don't push before it listens.
				for (int i = 0; i < 100 && !seen("Waiting for incoming messages."); i++) Thread.Sleep(100);
				samples.Run("sms");
				samples.Run("mms");
				string[] expected = { "New SMS received:", "Text: Hello from the Samples program", "New long SMS segment received",
					"SarTotalSegments: 2, SarSegmentSeqNum: 2", "status=DeliveryImpossible", "New MMS message received:", "ContentTypeimage/png" };
				// Allows up to 150 × 100 ms = 15 s for every expected line. The asserts below then
				// name the first missing line and show the full output.
				for (int i = 0; i < 150 && !Array.TrueForAll(expected, e => seen(e)); i++) Thread.Sleep(100);
				foreach (string e in expected) Assert.True(seen(e), e + " not in:\n" + output);
			}
			finally
			{
				// Any key ends the listener's Console.ReadKey, and script passes the character on
				// to the program's terminal. A listener still running after 10 s is killed so no
				// process outlives the test.
				listener.StandardInput.Write('x');
				listener.StandardInput.Flush();
				if (!listener.WaitForExit(10000)) listener.Kill();
			}
		}
	}
}
