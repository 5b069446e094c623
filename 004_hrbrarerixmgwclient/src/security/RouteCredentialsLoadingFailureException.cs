using System;

namespace hr.brarerix.mgw.client.security
{   
	/// <summary>
	/// RouteCredentialsLoadingFailureException.
	/// </summary>	
	public class RouteCredentialsLoadingFailureException : Exception
	{
		public RouteCredentialsLoadingFailureException() : base() {}
		
		public RouteCredentialsLoadingFailureException(String message) : base(message) {}
		
		/// <summary>
		/// The Message is the fixed class name, not the cause's text; the cause stays only in
		/// InnerException.
		/// </summary>
		public RouteCredentialsLoadingFailureException(Exception cause) : base("RouteCredentialsLoadingFailureException", cause) {}
		
		public RouteCredentialsLoadingFailureException(String message, Exception cause) : base(message, cause) {}
	}
}
