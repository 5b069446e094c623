using System;

using hr.brarerix.mgw.client.exceptions;

namespace hr.brarerix.mgw.client.message {

	/// <summary>
	/// This exception is thrown when the Base64 encoded binary content exceeds
	/// the allowed maximum size on server.
	/// </summary>
	public class MessageTooLargeException : Exception {
		/// <summary>
		/// This derives from System.Exception, not GatewayException, so handlers written for
		/// GatewayException do not catch it.
		/// </summary>
		public MessageTooLargeException(string message) : base(message) {

		}

		public MessageTooLargeException(string message, Exception cause) : base(message, cause) {

		}

		/// <summary>
		/// Constructs a message exception with the message set to the class name.
		/// </summary>
		/// <param name="cause">The cause.</param>
		public MessageTooLargeException(Exception cause) : base("MessageTooLargeException", cause) {
		}

	}
}
