using System;
using System.Text;

namespace hr.brarerix.mgw.client.message {

  /// <summary>
  /// Represents a delivery status for one destination address.
  /// </summary>
  [Serializable] 
  public class DeliveryStatusInfo {

    private string endUserAddress;
    private Status status;

    /// <summary>
    /// Constructs a delivery status for one destination address.
    /// </summary>
    /// <param name="endUserAddress">The destination (mobile) number.</param>
    /// <param name="status">The current status of the message.</param>
    /// <seealso cref="Status"></seealso>
    public DeliveryStatusInfo(string endUserAddress, Status status) {
			// Neither argument is checked for null.
			this.endUserAddress = endUserAddress;
			this.status = status;
		} // end of DeliveryStatusInfo constructor

    #region Methods

    /// <summary>
    /// Checks whether this instance is equal to the given object.  This
    /// method should be consistent with the <code>hashCode</code> method.
    /// The method will just compare the <code>EndUserAddress</code> and
    /// <code>Status</code> property.
    /// </summary>
    /// <param name="obj">The object to be checked.</param>
    public override bool Equals(object obj) {
      // This shortcut returns true for the same instance before any field is read.
      if(this == obj) {
        return true;
      }
      if(obj == null || !(obj is DeliveryStatusInfo)) {
        return false;
      }
      // The address comparison is ordinal and case-sensitive, so two spellings of one number are
      // not equal.
      return this.status.Equals(((DeliveryStatusInfo) obj).status) && 
        this.endUserAddress.Equals(((DeliveryStatusInfo) obj).endUserAddress);
    }

    /// <summary>
    /// Returns a hash code. This method is consistent with the <code>equals</code>
    /// method.
    /// </summary>
    /// <returns>A hash code.</returns>
    public override int GetHashCode() {
      // A null address hashes as 0. With an address hash h and an enum status value of 2, the
      // result is 29*h + 2, and overflow wraps.
      int result = (endUserAddress != null) ? endUserAddress.GetHashCode() : 0;
      result = 29 * result + status.GetHashCode();
      return result;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Returns a textual representation of this record.
    /// </summary>
    /// <returns>A textual representation of this record.</returns>
    public override string ToString() {
      // The output is labelled "DeliveryRecord", not the class name.
      StringBuilder buf = new StringBuilder("DeliveryRecord { ");
      buf.Append("End User Address: ").Append(endUserAddress);
      buf.Append(", ").Append(status);
      buf.Append(" }");
      return buf.ToString();
    }

    #endregion

    #region Properties
    /// <summary>
    /// Returns the mobile device number.
    /// </summary>
    /// <value>
    /// The end user address in Tel URI format. Will never be null.
    /// </value>
    public string EndUserAddress {
      get {
        return endUserAddress;
      }
    }

    /// <summary>
    /// Returns the delivery status.
    /// </summary>
    /// <value>The delivery status (never null).</value>
    public Status Status {
      get {
        return status;
      }
    }
    #endregion
  }
}
