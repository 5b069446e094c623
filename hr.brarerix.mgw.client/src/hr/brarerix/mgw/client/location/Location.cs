using System;
using hr.brarerix.mgw.client.message;

namespace hr.brarerix.mgw.client.location {
	/// <summary>
	/// Class <c>Location</c> represents location information about user's mobile phone.
	/// </summary>
	[Serializable()]
	public class Location {
		private float longitude;
		private float latitude;
		private Accuracy accuracy;
		private DateTime time;
		private string toString;

		/// <summary>
		/// Creates location object from its raw components
		/// </summary>
		/// <param name="longitude">Degrees of longitude</param>
		/// <param name="latitude">Degrees of latitude</param>
		/// <param name="accuracy">Accuracy of the location, contant from location.Accuracy class.</param>
		/// <param name="time">Datetime of the location</param>
		public Location(float longitude, float latitude, Accuracy accuracy, DateTime time) {
			this.longitude = longitude;
			this.latitude = latitude;
			this.accuracy = accuracy;
			this.time = time;
			// Built once with current-culture formatting. The fields never change afterwards, so
			// the text stays accurate.
			toString = "{longitude=" + longitude
				+ " latitude=" + latitude
				+ " accuracy=" + accuracy
				+ " time=" + time + "}";
		}

		/// <summary>
		/// Returns degrees of longitude
		/// </summary>
		/// <returns>Degrees of longitude</returns>
		public float Longitude {
			get {
				return longitude;
			}
		}

		/// <summary>
		/// Returns degrees of latitude
		/// </summary>
		/// <returns>Degrees of latitude</returns>
		public float Latitude {
			get {
				return latitude;
			}
		}

		/// <summary>
		/// Returns acccuracy of the location
		/// </summary>
		/// <returns>Accuracy of location</returns>
		public Accuracy Accuracy {
			get {
				return accuracy;
			}
		}

		/// <summary>
		/// Returns time of the location
		/// </summary>
		/// <returns>Time of the location</returns>
		public DateTime Time {
			get {
				return time;
			}
		}

		/// <summary>
		/// Equal only when all four fields match exactly. A Location with a NaN coordinate is equal
		/// only to itself.
		/// </summary>
		public override bool Equals(object o) {
			if (this == o) {
				return true;
			}
			if (!(o is Location)) {
				return false;
			}
			Location location = (Location) o;
			if (Latitude != location.Latitude) {
				return false;
			}
			if (Longitude != location.Longitude) {
				return false;
			}
			if (!Accuracy.Equals(location.Accuracy)) {
				return false;
			}
			if (!Time.Equals(location.Time)) {
				return false;
			}
			return true;
		}

		public override int GetHashCode() {
			// Coordinates are rounded to whole degrees for the hash, e.g. 15.6 gives 16. Locations
			// that Equals treats as equal therefore get the same hash.
			int result = Longitude == 0 || Double.IsNaN(Longitude) ?
				0 : Convert.ToInt32(Longitude);
			result = 29 * result + (Latitude == 0 || Double.IsNaN(Latitude) ?
				0 : Convert.ToInt32(Latitude));
			result = 29 * result + Accuracy.GetHashCode();
			result = 29 * result + Time.GetHashCode();
			return result;
		}

		public override string ToString() {
			return toString;
		}
	}
}
