/*
 * Serializable GatewayException subtype whose two constructors hand the cause, with or without a
 * message, to the base.
 */
namespace hr.brarerix.mgw.client.exceptions
{
	[System.Serializable]
	public class MApplicationException : GatewayException
	{
		public MApplicationException(System.Exception cause) : base(cause)
		{
		}
		public MApplicationException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}
}
