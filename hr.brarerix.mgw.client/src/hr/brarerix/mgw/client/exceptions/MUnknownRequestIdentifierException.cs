/*
 * Exception type that passes an underlying cause on as a GatewayException, with or without a
 * message.
 */
using System;

namespace hr.brarerix.mgw.client.exceptions {
	public class MUnknownRequestIdentifierException : GatewayException {
		public MUnknownRequestIdentifierException(Exception cause) : base(cause) {
		}

		public MUnknownRequestIdentifierException(string message, Exception cause) 
			: base(message, cause) {
		}
	}
}
