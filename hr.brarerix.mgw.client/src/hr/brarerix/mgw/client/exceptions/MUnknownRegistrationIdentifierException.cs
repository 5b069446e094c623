/*
 * GatewayException subtype with two constructors that pass the cause, with or without a message,
 * to the base.
 */
namespace hr.brarerix.mgw.client.exceptions
{
	public class MUnknownRegistrationIdentifierException : GatewayException
	{
		public MUnknownRegistrationIdentifierException(System.Exception cause) : base(cause)
		{
		}
		public MUnknownRegistrationIdentifierException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}
}
