/*
 * Holds a username and password pair and rejects null for either field, so equals and hashCode can
 * read both fields without null checks.
 */
using System;

namespace hr.brarerix.mgw.client.security {

	[Serializable()]
	public class RouteCredentials {
		public string username;
		public string password;

		public RouteCredentials(string username, string password) {
			if (null == username || null == password) {
				throw new ArgumentException(
					"username or password cannot be null");
			}
			this.username = username;
			this.password = password;
		}

		public string Username {
			get { return username;	}
		}

		public string Password {
			get { return password; }
		}

		public bool equals(object o) {
			if (this == o) {
				return true;
			}
			// Only an object of exactly this type can match; a subclass instance gives false.
			if (o == null || o.GetType() != typeof(RouteCredentials)) {
				return false;
			}
			RouteCredentials rc = (RouteCredentials) o;
			
			if (!this.password.Equals(rc.password)) {
				return false;
			}
			if (!this.username.Equals(rc.username)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// The username's hash is multiplied by 29 and the password's hash is added; int overflow
		/// wraps in the default unchecked context.
		/// </summary>
		public int hashCode() {
			int result = username.GetHashCode();
			result = 29 * result + password.GetHashCode();
			return result;
		}

		public string toString() {
			return "{username=" + username + " password=" + password + "}";
		}
	}
}
