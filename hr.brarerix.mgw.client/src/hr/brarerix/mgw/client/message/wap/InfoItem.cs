using System;

namespace hr.brarerix.mgw.client.message.wap {

	/// <summary>
	/// Class <c>InfoItem</c> represents one info item of WAP push message
	/// </summary>
	public class InfoItem {
		private readonly string valueClass;
		private readonly string value;

		/// <summary>
		/// Constructs info item from its raw components.
		/// </summary>
		/// <param name="valueClass">Info item class</param>
		/// <param name="value">Value of the info item</param>
		public InfoItem(string valueClass, string value) {
			// Both parts must be non-null and non-empty, so Equals and GetHashCode use them
			// without null checks.
			if (valueClass == null || valueClass.Equals("")) {
				throw new System.ArgumentException("value class is null/empty");
			}
			if (value == null || value.Equals("")) {
				throw new System.ArgumentException("value is null/empty");
			}
			this.valueClass = valueClass;
			this.value = value;
		}

		/// <summary>
		/// Returns class of the info item
		/// </summary>
		/// <returns>Info item class</returns>
		public string getValueClass() {
			return valueClass;
		}

		/// <summary>
		/// Returns value of the info item
		/// </summary>
		/// <returns>Value</returns>
		public string getValue() {
			return value;
		}

		public override bool Equals(object o) {
			if (this == o) {
				return true;
			}
			// The "is" test also accepts subclasses of InfoItem.
			if (!(o is InfoItem)) {
				return false;
			}

			InfoItem infoItem = (InfoItem)o;

			if (!valueClass.Equals(infoItem.valueClass)) {
				return false;
			}
			if (!value.Equals(infoItem.value)) {
				return false;
			}
			return true;
		}

		public override int GetHashCode() {
			// Combines the two hashes as 29 * hash(valueClass) + hash(value), so it uses the same
			// fields that Equals compares.
			int result = valueClass.GetHashCode();
			result = 29 * result + value.GetHashCode();
			return result;
		}

		public override string ToString() {
			return "{class=" + valueClass + " value=" + value + "}";
		}
	}
}
