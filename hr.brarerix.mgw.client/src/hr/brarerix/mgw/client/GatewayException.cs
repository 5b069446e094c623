using System;
using System.Runtime.Remoting;

namespace hr.brarerix.mgw.client
{
	/// <summary>
	/// Represents the base exception type for exceptions that are
	/// thrown when an operation could not complete normally 
	/// because of a problem related to either the underlying 
	/// transport infrastructure or the underlying BRARERIX MGW business
	/// logic. This latter is represented by the GWException sub-type.
	/// <seealso cref="GWException"/>
	/// 
	/// 
	/// </summary>
	[Serializable()]
	public class GatewayException : Exception
	{
		/// <summary>
		/// This is null when the exception was built from a cause alone, with no server fault.
		/// </summary>
		private string faultCode;
		/// <summary>
		/// faultstring is not present in a SOAP faults thrown by IIS, so it
		/// is redundant to the Message value - the message is taken from
		/// faultstirng if it is not present in any other element of the fault (SoapException.Detail).
		/// </summary>
		private string faultString;


		/// <summary>
		/// Constructs a GatewayException with an explanatory (diagnostic)
		/// message and a code associated with the reason why the 
		/// exception occurred. 
		/// </summary>
		/// <param name="message">the diagnostic message that describes the the event that has caused this exception</param>
		/// <param name="faultCode">the application-specific explanatory code that identifies the reason for the exception</param>
		public GatewayException(string message, string faultCode) : base(message + "; faultCode: " + faultCode)
		{
			this.faultCode = faultCode;
		}
		/// <summary>
		/// Constructs a GatewayException with an explanatory (diagnostic)
		/// message, a fault code and a faultstring (string representation
		/// of the fault code.
		/// </summary>
		/// <param name="message">the diagnostic message</param>
		/// <param name="faultCode">the fault code sent by the server side</param>
		/// <param name="faultString">the faultstring sent by the server side</param>
		public GatewayException(string message, string faultCode, string faultString)
			: base(message + "; faultCode: '" + faultCode + "'; faultString: '" + 
			faultString + "'")
		{
			this.faultCode = faultCode;
			this.faultString = faultString;
		}

		/// <summary>
		/// Constructs a GatewayException with an initial exception instance
		/// that identifies the remote error.
		/// </summary>
		/// <param name="t">initial cause of error</param>
		public GatewayException(Exception t) : base("GatewayException", t)
		{
			this.faultCode = null;
		}
		/// <summary>
		/// Constructs a GatewayException with an initial exception instance
		/// that identifies the remote error and an explanatory message.
		/// </summary>
		/// <param name="message">diagnostic message</param>
		/// <param name="t">initial cause of error</param>
		public GatewayException(string message, Exception t) : base(message, t)
		{
			this.faultCode = null;
		}
		/// <summary>
		/// Constructs a GatewayException with a fault code and a faultstring
		/// the exception  instance identifying the cause of error.
		/// </summary>
		/// <param name="faultCode_">the fault code sent by the server side</param>
		/// <param name="faultString_">the faultstring sent by the server side</param>
		/// <param name="t">the exception instance identifying the cause of error</param>
		public GatewayException(string faultCode_, string faultString_, Exception t) : base(faultString_, t)
		{
			this.faultCode = faultCode_;
			this.faultString = faultString_;
		}
		/// <summary>
		/// Retrieves the fault code.
		/// </summary>
		public string FaultCode
		{
			get
			{
				return this.faultCode;
			}
		}
		/// <summary>
		/// Retrieves the faultstring.
		/// </summary>
		public string FaultString
		{
			get
			{
				return this.faultString;
			}
		}

	}
	
}
