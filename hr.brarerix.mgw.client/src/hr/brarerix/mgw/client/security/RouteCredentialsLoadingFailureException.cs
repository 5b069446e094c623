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
		/// <summary>
		/// Thrown when route credentials cannot be loaded.
		/// </summary>
		public RouteCredentialsLoadingFailureException() : base() {}

		public RouteCredentialsLoadingFailureException(String p0) : base(p0) {}

		/// <summary>
		/// The cause-only form uses the type name as its message.
		/// </summary>
		public RouteCredentialsLoadingFailureException(Exception p0) : base("RouteCredentialsLoadingFailureException", p0) {}

		public RouteCredentialsLoadingFailureException(String p0, Exception p1) : base(p0, p1) {}

	}
}
