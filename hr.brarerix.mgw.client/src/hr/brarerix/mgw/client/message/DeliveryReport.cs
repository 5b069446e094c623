using System;
using System.Text;

namespace hr.brarerix.mgw.client.message
{
	/// <summary>
	/// A report of a delivery. Contains information about the message that
	/// was sent, it's destination and it's delivery status.
	/// </summary>
	public class DeliveryReport
	{
        private String senderAddress;
        private String destAddress;
		private String messageId;
		private String registrationId;
		private Status status;

        /// <summary>
        /// Constructor with paramiters.
        /// </summary>
		public DeliveryReport(String senderAddress, String destAddress, String messageId, String registrationId, Status status)
		{
            this.senderAddress = senderAddress;
            this.destAddress = destAddress;
			this.messageId = messageId;
			this.registrationId = registrationId;
			this.status = status;
		}

        /// <summary>
        /// The phone number of the original sender of the message. This value
        /// can be null. For example if the sender-address wasn't given 
        /// when sending the message.
        /// </summary>
        public String SenderAddress
        {
            get 
            {
                return this.senderAddress;
            }
        }

        /// <summary>
        /// The phone number of the receiver of the message.
        /// </summary>
        public String DestAddress
        {
            get
            {
                return this.destAddress;
            }
        }

		/// <summary>
		/// The id of the original message.
		/// </summary>
		public String MessageId
        {
            get
            {
                return this.messageId;
            }
        }

		/// <summary>
		/// The id if the registration. Can be null if the registration failed.
		/// </summary>
		public String RegistrationId
        {
            get
            {
                return this.registrationId;
            }
        }

		/// <summary>
		/// The status of the message.
		/// </summary>
		public Status Status
        {
            get
            {
                return this.status;
            }
        }

		/// <summary>
		/// Returns true iff the object <code>o</code> is of the same class and its properties are the same as this DeliveryReport.
		/// </summary>
		public override bool Equals(Object o)
		{
			// Equality uses messageId, registrationId and status only. Sender and destination
			// addresses are ignored, so reports differing only in address compare equal.
			if (this == o) return true;
			if (!(o is DeliveryReport)) return false;
      
			DeliveryReport that = (DeliveryReport) o;

			// messageId must be non-null for Equals and GetHashCode to work. registrationId may be
			// null, and two nulls count as equal.
			if (!messageId.Equals(that.messageId)) return false;
			if (registrationId != null ? !registrationId.Equals(that.registrationId) : that.registrationId != null) return false;
			if (!status.Equals(that.status)) return false;
      
			return true;
		}

        /// <summary>
        /// Gets the hash code of the object for hash table storage.
        /// </summary>
		public override int GetHashCode()
		{
			int result;
			// The hash combines the same three fields as Equals, so equal reports always hash
			// alike. Example: result = 31 * (31 * h(messageId) + h(registrationId) or 0) +
			// h(status).
			result = messageId.GetHashCode();
			result = 31 * result + (registrationId != null ? registrationId.GetHashCode() : 0);
			result = 31 * result + status.GetHashCode();
			return result;
		}

        /// <summary>
        /// Converts the property and value pairs of the object into a 
        /// human-readable form for use in logging.
        /// </summary>
		public override String ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("DeliveryReport");
			// Unlike Equals, this includes both addresses, so two "equal" reports can print
			// differently.
			sb.Append("{senderAddress=").Append(senderAddress);
            sb.Append(", destAddress=").Append(destAddress);
			sb.Append(", messageId=").Append(messageId);
			sb.Append(", status=").Append(status);
			sb.Append(", registrationId=").Append(registrationId);
			sb.Append('}');
			return sb.ToString();
		}
	}
}
