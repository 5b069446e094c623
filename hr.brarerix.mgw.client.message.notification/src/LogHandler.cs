using System;
using System.Diagnostics;
using System.IO;
using System.Configuration;

namespace hr.brarerix.mgw.client.message.notification
{
	/// <summary>
	/// Клаcа LogHandler имплементира код неопходан за логовање.
	/// </summary>
	internal class LogHandler
	{
		static String _logFile=null;
		static TextWriterTraceListener _listener=null;
		static LogHandler _instance=null;

		/// <summary>
		/// LogHandler()
		/// </summary>
		LogHandler()
		{
			try
			{
				// A missing key leaves _logFile null, as does configuration that cannot be read.
				// PrintMessage then does nothing.
				_logFile = ConfigurationSettings.AppSettings["LogFile"];    
			}
			catch(Exception)
			{}
			_listener = new TextWriterTraceListener(_logFile);
			// Because the listener is added to Debug.Listeners, Debug output from the whole
			// process also goes to this file.
			Debug.Listeners.Add(_listener);
		}

		/// <summary>
		/// GetInstance()
		/// </summary>
		/// <returns></returns>
		public static LogHandler GetInstance()
		{
			// One instance is created on first use, so the listener is registered once rather than
			// once per call, also when two threads log for the first time together.
			lock(typeof(LogHandler))
			{
				if(_instance == null)
					_instance = new LogHandler();
			}
			return _instance;
		}

		/// <summary>
		/// PrintStackTrace(Exception e)
		/// </summary>
		/// <param name="e"></param>
		public void PrintStackTrace(Exception e)
		{
            try
            {
                String message = "Message: " + e.Message;
                message = message + "StackTrace: " + e.StackTrace;
                PrintMessage(message);
            }
            catch (IOException)
            {
            }
            
		}

		/// <summary>
		/// PrintMessage(String message_)
		/// </summary>
		/// <param name="message_"></param>
		public void PrintMessage(String message_)
		{
			try
			{
				
                if (_logFile != null)
                {
                    String msg;
                    lock(this)
                         {
                             msg = At();                                                      
                             msg += message_;
                             msg += "\r\n";
                             _listener.Write(msg);
                             _listener.Flush();
                         }
                         
                }
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// At()
		/// </summary>
		/// <returns></returns>
		private String At()
		{
          // Local time in the current culture's default format, followed by a line break, so each
          // entry begins with its own timestamp line.
          return DateTime.Now.ToString() + "\r\n";
		}
	}
}
