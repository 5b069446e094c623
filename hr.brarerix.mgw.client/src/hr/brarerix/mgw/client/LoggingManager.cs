/*
 * Static helpers over Enterprise Library logging that share no state. WriteLog writes a message
 * under a caller-chosen category. LogException writes a Critical entry in the fixed "Exception"
 * category. IsLogEnabled lets callers skip building messages when logging is off. Each call
 * creates and writes its own LogEntry.
 */
using System;

namespace hr.brarerix.mgw.client
{
	public class LoggingManager
	{
		static LoggingManager()
		{
		}
		public static void  WriteLog(System.String message_, System.String category_)
		{
			Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
			
			entry.Message = message_;
			entry.Categories.Add(category_);
			entry.Title = "MGW Client Information";
			
			try
			{
			    // The category also serves as a severity name, matched without regard to case:
			    // "warning" gives Warning. A name that is not a TraceEventType member, such as
			    // "sms", makes Enum.Parse throw, and the catch falls back to Information.
			    entry.Severity = (System.Diagnostics.TraceEventType)Enum.Parse(typeof(System.Diagnostics.TraceEventType), category_, true);
			}
			catch (System.Exception)
			{
				entry.Severity = System.Diagnostics.TraceEventType.Information;
			}
			
			Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(entry);
		}
		
		public static void  LogException(System.Exception exception)
		{
			LogException(null, exception);
		}
		
		public static void  LogException(System.String message_, System.Exception exception)
		{
			Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
			System.String str = message_;
			// A null message_ concatenates as empty, so the entry then starts with the line break
			// followed by the exception text.
			str += "\r\n" + CreateExceptionMessage(exception);
			
			entry.Message = str;
			entry.Severity = System.Diagnostics.TraceEventType.Critical;
			entry.Title = "MGW client Exception";
			entry.Categories.Add("Exception");
			Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(entry);
		}
		
		private static System.String CreateExceptionMessage(System.Exception exception)
		{
			System.String exceptionMessage = exception.Message;
			
			// Walks the inner-exception chain one link per pass, appending each inner exception's
			// type and message. An exception A wrapping B wrapping C yields A's message, then one
			// block for B and one for C. The exception itself must not be null.
			for (System.Exception e = exception; e.InnerException != null; e = e.InnerException)
			{
				exceptionMessage += "\r\n";
				exceptionMessage += "Inner exception: " + e.InnerException.GetType() + "\r\n";
				exceptionMessage += e.InnerException.Message;
			}
			
			return exceptionMessage;
		}
		
		public static bool IsLogEnabled()
		{
			return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.IsLoggingEnabled();
		}
	}
}
