namespace hr.brarerix.mgw.client.security
{
	/// <summary>
	/// Credentials handler that returns the same credentials for every route.
	/// </summary>
	public class SingleRouteCredentialsHandler : RouteCredentialsHandler {
		private string username;
		private string password;

		/// <summary>
		/// routeId is ignored. Both setters must be called first, since RouteCredentials rejects
		/// null values.
		/// </summary>
		public RouteCredentials getCredentials(string routeId) {
			return new RouteCredentials(username, password);
		}

		public string Password {
			set { password = value; }
		}

		public string Username {
			set { username = value; }
		}
	}
}
