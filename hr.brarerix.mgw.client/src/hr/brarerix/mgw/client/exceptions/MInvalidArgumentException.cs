/*
 * GatewayException subtype passing cause and optional message straight to the base; its
 * constructors do nothing else.
 */
namespace hr.brarerix.mgw.client.exceptions
{
	public class MInvalidArgumentException : GatewayException
	{
		public MInvalidArgumentException(System.Exception cause) : base(cause)
		{

		}
		public MInvalidArgumentException(string message, System.Exception cause) : base(message, cause)
		{

		}
	}
}
