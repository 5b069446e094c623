using System;

using hr.brarerix.mgw.client.charging;

namespace hr.brarerix.mgw.client.message
{


	/// <summary>
	/// LogoMessages are used to send logo messages to mobile.
	/// </summary>
	public class LogoMessage : Message {

		private byte [] image;
		private Format smsFormat;

		/// <summary>
		/// Constructs a logo message, using the specified inputs.
		/// </summary>
		/// <param name="image">The smart messaging image.  Can't be null.</param>
		/// <param name="smsFormat">The SMS binary format.</param>
		/// <exception cref="ArgumentNullException">
		/// If image is null.
		/// </exception>
		public LogoMessage(byte [] image, Format smsFormat) {
			// The null check has to come first because ToString reads image.Length and
			// Base64-encodes the whole array. A null image would make ToString throw.
			if(image == null) {
				throw new ArgumentNullException("image", "Binary content (image) must be set and can't be null.");
			} // end of if ()
			// The caller's array is stored as it is, not copied. Later changes
			// the caller makes to it show up in Image and in what gets sent.
			this.image = image;
		  this.smsFormat = smsFormat;
		}

		/// <summary>
		/// Sending is dispatched back to the manager, which handles the logo-specific call.
		/// </summary>
		internal override MessageId send(MessageManager2 manager, string [] dest, string orig, Priority priority, Charging charging, string username, string password){
			return manager.sendLogo(this, dest, orig, priority, charging, username, password);
		}

		internal override SendResult sendWithResult(MessageManager2 manager, string [] dest, string orig, Priority priority, Charging charging, string username, string password){			
			// Logo messages never produce a SendResult. Callers have to use send and take the
			// MessageId it returns.
			throw new NotSupportedException("Method not supported for logo messages");	 
		}

		/// <summary>
		/// Returns the binary content.
		/// </summary>
		/// <returns>The binary content.</returns>
		public byte [] Image {
			get {
				return image;
			}  
		}

		/// <summary>
		/// Returns the SMS binary format.
		/// </summary>
		/// <returns>The SMS binary format.</returns>
		public Format SmsFormat {
			get {
				return smsFormat;
			}  
		}

		/// <summary>
		/// Returns a textual representation of this LogoMessage.
		/// </summary> 
		/// <returns>A textual representation of the message (never null).</returns>
		public override string ToString() {
			// The whole image is encoded, so the output grows with the image, at about 4
			// characters per 3 bytes.
			return "LogoMessage {Bytes (Base64): " + Convert.ToBase64String(image) + ", Size: "
				+ image.Length + ", " + this.smsFormat + "}";
		}
	}

}
