using System;

namespace hr.brarerix.mgw.client.message
{
    public class UnsupportedEncodingException : Exception
    {
        public UnsupportedEncodingException(String message) : base(message)
        {
            
        }
        /// <summary>
        /// Keeps the underlying failure as InnerException so callers can inspect it.
        /// </summary>
        public UnsupportedEncodingException(string message, Exception cause) : base(message, cause)
        {
 
        }
    }
}
