/*
 * Signals that route credentials could not be loaded. It derives directly from Exception, not
 * GatewayException, so a handler catching GatewayException does not catch it.
 */
using System;
using hr.brarerix.mgw.client.common;
using hr.brarerix.mgw.client;
using hr.brarerix.mgw.client.security;


namespace hr.brarerix.mgw.client.security
{
	/// <summary>
	/// Exception for throwing when failed to load route credentials
	/// </summary>
	public class RouteCredentialsLoadingFailureException: Exception
	{
		public RouteCredentialsLoadingFailureException() : base() {}

		public RouteCredentialsLoadingFailureException(String message) : base(message) {}

		/// <summary>
		/// With only a cause, the class name serves as the message.
		/// </summary>
		public RouteCredentialsLoadingFailureException(Exception cause) : base("RouteCredentialsLoadingFailureException", cause) {}

		public RouteCredentialsLoadingFailureException(String message, Exception cause) : base(message, cause) {}

	}
}
