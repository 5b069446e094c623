using System;

namespace hr.brarerix.mgw.client.message
{
    /// <summary>
    /// Extends plain Exception, so a GatewayException handler will not catch it.
    /// </summary>
    public class UnknownMessageIdentifierException : Exception
    {
        /// <summary>
        /// Message is the literal class name, not the cause's text.
        /// </summary>
        public UnknownMessageIdentifierException(Exception cause) : base("UnknownMessageIdentifierException", cause) { }
        public UnknownMessageIdentifierException(string message) : base(message) { }
        public UnknownMessageIdentifierException(string message, Exception cause) : base(message, cause) { }
    }
}
