namespace hr.brarerix.mgw.client.exceptions
{
	/// <summary>
	/// Signals an unknown message. Both constructors pass the cause on to the base class.
	/// MUnknownMessageException is to be thrown where a message is 
	/// sent to the server but with no intialised handler.
	/// </summary>
	public class MUnknownMessageException : GatewayException
	{
		public MUnknownMessageException(System.Exception cause) : base(cause)
		{
		}
		public MUnknownMessageException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}
}
