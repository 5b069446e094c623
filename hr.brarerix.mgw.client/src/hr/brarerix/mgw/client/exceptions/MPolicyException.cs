namespace hr.brarerix.mgw.client.exceptions
{
  using System;

  /// <summary>
	/// This exception extends the
	/// <seealso cref="GatewayException">GatewayException</seealso> class and is used to
	/// indicate that a method call has resulted in a policy error.  Such
	/// exceptions might be raised when client system sends bursts of messages
	/// thus resulting in overload situations.
	/// </summary>
	public class MPolicyException : GatewayException
	{
		/// <summary>
		/// Constructs a new exception with the specified cause.
		/// </summary>
		/// <param name="cause">The cause, lets you chain exceptions (never null).
		/// 
		/// </param>
		public MPolicyException(Exception cause) : base(cause) { // end of MPolicyException constructor

		} // end of MPolicyException constructor

		/// <summary>
		/// Constructs a new exception with the specified message and cause.
		/// </summary>
		/// <param name="message">The message (never null).</param>
		/// <param name="cause">The cause, lets you chain exceptions (never null).
		/// </param>
		public MPolicyException(string message, Exception cause) : base(message, cause) { // end of MPolicyException constructor

		} // end of MPolicyException constructor

	} // end of MPolicyException
}
