using System;

namespace hr.brarerix.mgw.client.security
{
    /// <summary>
    /// hr.brarerix.mgw.client.security.NoRouteCredentialsException
    /// </summary>
	public class NoRouteCredentialsException : Exception
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Error message.</param>
		public NoRouteCredentialsException(string message) : base(message)
		{
		}
	}
}
