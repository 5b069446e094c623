using System;


namespace hr.brarerix.mgw.client.exceptions
{
	/// <summary>
	/// A <code>GatewayException</code> indicating problems 
	/// when attempting to create an <code>MValue</code> from another object.  
	/// </summary>
	public class MUnsupportedFormatException : GatewayException
	{
        /// <summary>
        /// A generic <code>MUnsupportedFormatException</code> constructor.
        /// </summary>
		public MUnsupportedFormatException(Exception cause) : base (cause)
		{
		}

		/// <summary>
		/// Constructor that keeps a caller-supplied message alongside the cause; both are passed
		/// straight to GatewayException.
		/// </summary>
		public MUnsupportedFormatException(string message, Exception cause)
            : base(message, cause)
		{
		}
	}
}
