using System;

namespace hr.brarerix.mgw.client.exceptions {
	/// <summary>
	/// Passes an underlying cause on to callers as a GatewayException.
	/// </summary>
	public class MUnsupportedFormatException : GatewayException {
		public MUnsupportedFormatException(Exception cause) : base(cause) {
		}

		public MUnsupportedFormatException(string message, Exception cause) 
			: base(message, cause) {
		}
	}
}
