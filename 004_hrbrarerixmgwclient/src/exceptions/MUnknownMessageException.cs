using System;

namespace hr.brarerix.mgw.client.exceptions
{
	/// <summary>
	/// MUnknownMessageException is to be thrown where a message is 
	/// sent to the server but with no intialised handler.
	/// </summary>
	public class MUnknownMessageException : GatewayException
	{
		/// <summary>
		/// There is no parameterless or message-only constructor, so every instance is built around
		/// a cause.
		/// </summary>
		public MUnknownMessageException(Exception cause) : base(cause) {}
		
		public MUnknownMessageException(String message, Exception cause) : base(message, cause) {}
	}
}
