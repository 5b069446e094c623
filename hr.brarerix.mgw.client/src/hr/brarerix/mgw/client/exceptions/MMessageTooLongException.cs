/*
 * GatewayException subtype whose constructors only forward the cause, and optionally a message, to
 * the base class.
 */
using hr.brarerix.mgw.client.message;

namespace hr.brarerix.mgw.client.exceptions
{
	public class MMessageTooLongException : GatewayException
	{
		public MMessageTooLongException(System.Exception cause) : base(cause)
		{

		}
		public MMessageTooLongException(string message, System.Exception cause) : base(message, cause)
		{

		}
	}
}
