/*
 * Exception subclass that can be built from a cause, a message, or both.
 */
using System;

namespace hr.brarerix.mgw.client.message {
	public class UnknownMessageIdentifierException : Exception {
		/// <summary>
		/// When only a cause is given, the message is the fixed text
		/// "UnknownMessageIdentifierException".
		/// </summary>
		public UnknownMessageIdentifierException(Exception cause) 
			: base("UnknownMessageIdentifierException", cause) {
		}

		public UnknownMessageIdentifierException(string message) 
			: base(message) {
		}

		public UnknownMessageIdentifierException(string message, Exception cause)
			: base(message, cause) {
		}
	}
}
