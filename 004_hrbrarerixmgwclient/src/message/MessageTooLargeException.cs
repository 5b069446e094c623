using System;

namespace hr.brarerix.mgw.client.message
{
    public class MessageTooLargeException : Exception
    {
        public MessageTooLargeException(string message) : base(message) { }
        public MessageTooLargeException(string message, Exception cause) : base(message, cause) { }
        /// <summary>
        /// Extends plain Exception; this overload fixes the message to the class name.
        /// </summary>
        public MessageTooLargeException(Exception cause) : base("MessageTooLargeException", cause) { }
    }
}
