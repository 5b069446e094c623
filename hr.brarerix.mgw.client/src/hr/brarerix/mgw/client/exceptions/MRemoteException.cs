namespace hr.brarerix.mgw.client.exceptions
{
  using System;

  /// <summary>
	/// This exception extends the
	/// <seealso cref="GatewayException">GatewayException</seealso> class and is used to
	/// indicate that the target MRemote is unavailable for operations. It may be
	/// due to socket connection being down or the MRemote was not even started.
	/// </summary>
	public class MRemoteException : GatewayException
	{
		/// <summary>
		/// Constructs a new exception with the specified cause.
		/// </summary>
		/// <param name="cause">The cause, lets you chain exceptions (never null).
		/// 
		/// </param>
		public MRemoteException(Exception cause) : base(cause) { // end of MRemoteException constructor

		} // end of MRemoteException constructor

		/// <summary>
		/// Constructs a new exception with the specified message and cause.
		/// </summary>
		/// <param name="message">The message (never null).</param>
		/// <param name="cause">The cause, lets you chain exceptions (never null).
		/// </param>
		public MRemoteException(string message, Exception cause) : base(message, cause) { // end of MRemoteException constructor

		} // end of MRemoteException constructor

	} // end of MRemoteException
}
