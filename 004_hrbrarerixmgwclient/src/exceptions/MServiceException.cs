using System;

namespace hr.brarerix.mgw.client.exceptions
{
	/// <summary>
	/// MServiceException.
	/// </summary>
	public class MServiceException : GatewayException
	{
		/// <summary>
		/// With no message given, only the cause is passed on to GatewayException.
		/// </summary>
		public MServiceException(Exception cause) : base(cause) {}
		
		public MServiceException(String message, Exception cause) : base(message, cause) {}
	}
}
