// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging, which no package registry here
// serves. It holds only the members that hr.brarerix.mgw.client.LoggingManager calls, and hands
// every entry to System.Diagnostics tracing, so the trace listeners declared in the program's own
// .config file (<system.diagnostics><trace><listeners>) decide where the entries go.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
	/// <summary>One log entry: message, title, severity and categories.</summary>
	public class LogEntry
	{
		private ICollection<string> categories = new List<string>();

		public string Message { get; set; }

		public string Title { get; set; }

		public TraceEventType Severity { get; set; }

		public ICollection<string> Categories
		{
			get { return categories; }
		}
	}

	/// <summary>Writes entries to the trace listeners the program's configuration declares.</summary>
	public static class Logger
	{
		public static void Write(LogEntry entry)
		{
			Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + entry.Severity
				+ " [" + string.Join(", ", entry.Categories) + "] " + entry.Title + ": " + entry.Message);
			Trace.Flush();
		}

		/// <summary>
		/// True when a listener other than the default one (which has no destination of its own)
		/// is there to receive entries.
		/// </summary>
		public static bool IsLoggingEnabled()
		{
			foreach (TraceListener listener in Trace.Listeners)
			{
				if (!(listener is DefaultTraceListener))
					return true;
			}
			return false;
		}
	}
}
