using System;

namespace hr.brarerix.mgw.client.exceptions
{
    /// <summary>
    /// No constructor takes only a message, so every instance must wrap a cause.
    /// </summary>
    public class MUnknownReservationException : GatewayException
    {
        public MUnknownReservationException(Exception cause) : base(cause) { }
        public MUnknownReservationException(string message, Exception cause) : base(message, cause) { }
    }
}
