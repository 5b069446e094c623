using System;

namespace hr.brarerix.mgw.client.exceptions
{
    /// <summary>
    /// A GatewayException subtype; both constructors require a wrapped cause.
    /// </summary>
    public class MUnknownEndUserException : GatewayException
    {
        public MUnknownEndUserException(Exception cause) : base(cause) { }
        public MUnknownEndUserException(string message, Exception cause) : base(message, cause) { }
    }
}
