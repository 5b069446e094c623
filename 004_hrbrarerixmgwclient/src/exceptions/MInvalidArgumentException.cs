using System;

namespace hr.brarerix.mgw.client.exceptions
{
	/// <summary>
	/// MInvalidArgumentException.
	/// </summary>
	public class MInvalidArgumentException : GatewayException
	{
		/// <summary>
		/// Like the other gateway exceptions, this one can be created only through a cause
		/// parameter.
		/// </summary>
		public MInvalidArgumentException(Exception cause) : base(cause) {}
		
		public MInvalidArgumentException(String message, Exception cause) : base(message, cause) {}
	}
}
