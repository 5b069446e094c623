using System;
using hr.brarerix.mgw.client.exceptions;

namespace hr.brarerix.mgw.client.exceptions
{
	/// <summary>
	/// Exception is raised when an unknown reservation is used for commiting or cancelling
	/// </summary> 
	[Serializable()]
	public class MUnknownReservationException: GatewayException
	{
		/// <summary>
		/// Carries no fault code, since both constructors go through the cause-based base
		/// constructors.
		/// </summary>
		public MUnknownReservationException(Exception cause) : base(cause){
		}
		public MUnknownReservationException(string message, Exception cause) : base(message, cause){
		}
	}
}
