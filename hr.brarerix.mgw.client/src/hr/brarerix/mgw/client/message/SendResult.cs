namespace hr.brarerix.mgw.client.message{

	using System;
	using System.Text;

	/// <summary>
	/// Send result is a class that contains <see cref="MessageId">MessageId</see>
	/// and number of recipients that message is sent to. Send result is used instead of returning 
	/// only <see cref="MessageId">MessageId</see> for newer methods in 
	/// <see cref="MessageManager">MessageManager</see>.
	/// </summary>
	public class SendResult {

		private MessageId messageId;

		private int count;

		/// <summary>
		/// Constructs a new send result with given values
		/// </summary>
		/// <param name="messageId">the id of the sent message</param>
		/// <param name="count">integer the count of recipients</param> 
		public SendResult(MessageId messageId, int count) {
			// Neither value is checked, so messageId may be null and count may be zero or
			// negative.
			this.messageId = messageId;
			this.count = count;
		}

		/// <summary>
		/// Returns the message id
		/// </summary>
		public MessageId MessageId {
			get {
				return messageId;
			}
		}

		/// <summary>
		/// Gets the count of message recipients
		/// </summary>
		public int Count {
			get {
				return count;
			}
		}

		/// <summary>
		/// Gets the <code>String</code> representation for this
		/// <code>SendResult</code>
		/// </summary>
		/// <returns> resulting <code>String</code> 
		/// </returns>
		public override string ToString() {
			StringBuilder buf = new StringBuilder();
			buf.Append("SendResult");
			// There is no "messageId=" label. A null id appends nothing, giving "SendResult{,
			// count=3}".
			buf.Append("{").Append(this.messageId);
			buf.Append(", count=").Append(this.count);
			buf.Append('}');
			return buf.ToString();
		}
	}

}
