namespace hr.brarerix.mgw.client.exceptions
{
  using System;

	/// <summary>
	/// This exception extends the
	/// <seealso cref="GatewayException">GatewayException</seealso> class and is used to
	/// indicate that account data for end user is not available including
	/// end user has not (yet) subscribed to the service.
	/// </summary>
	public class MUnknownEndUserException : GatewayException
	{
		/// <summary>
		/// Constructs a new exception with the specified cause.
		/// </summary>
		/// <param name="cause">The cause, lets you chain exceptions (never null).
		/// 
		/// </param>
		public MUnknownEndUserException(Exception cause) : base(cause) { // end of MUnknownEndUserException constructor

		} // end of MUnknownEndUserException constructor

		/// <summary>
		/// Constructs a new exception with the specified message and cause.
		/// </summary>
		/// <param name="message">The message (never null).</param>
		/// <param name="cause">The cause, lets you chain exceptions (never null).
		/// </param>
		public MUnknownEndUserException(string message, Exception cause) : base(message, cause) { // end of MUnknownEndUserException constructor

		} // end of MUnknownEndUserException constructor

	} // end of MUnknownEndUserException
}
