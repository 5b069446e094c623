/*
 * GatewayException subtype; both constructors forward the cause, and optionally a message,
 * unchanged to the base class.
 */
using hr.brarerix.mgw.client.message;

namespace hr.brarerix.mgw.client.exceptions
{
	public class MChargeFailureException : GatewayException
	{
		public MChargeFailureException(System.Exception cause) : base(cause)
		{
		}
		public MChargeFailureException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}
}
