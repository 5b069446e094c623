using System;

namespace hr.brarerix.mgw.client.exceptions
{
    /// <summary>
    /// Derives from GatewayException, so handlers catching that base type also catch this.
    /// </summary>
    public class MUnknownRegistrationIdentifierException : GatewayException
    {
        public MUnknownRegistrationIdentifierException(Exception cause) : base(cause) { }
        public MUnknownRegistrationIdentifierException(string message, Exception cause) : base(message, cause) { }
    }
}
