/*
 * GatewayException subtype; each constructor just forwards cause and optional message to the base.
 */
namespace hr.brarerix.mgw.client.exceptions
{
	public class MServiceException : GatewayException
	{
		public MServiceException(System.Exception cause) : base(cause)
		{
		}
		public MServiceException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}
}
