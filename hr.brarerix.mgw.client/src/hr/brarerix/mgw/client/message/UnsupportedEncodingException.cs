using System;

namespace hr.brarerix.mgw.client.message
{
    /// <summary>
    /// hr.brarerix.mgw.client.message.UnsupportedEncodingException
    /// Exception thrown when the specified character encoding is not supported by implementation.
    /// </summary>
    public class UnsupportedEncodingException : Exception
    {
        public UnsupportedEncodingException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure as InnerException so its cause is not lost.
        /// </summary>
        public UnsupportedEncodingException(string message, Exception cause)
            : base(message, cause)
        {
        }
    }
}
