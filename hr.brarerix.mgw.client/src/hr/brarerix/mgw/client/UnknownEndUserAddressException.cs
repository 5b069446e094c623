/*
 * Exception type whose constructors forward message and cause to Exception; the cause-only form
 * uses the class name as its message.
 */
using System;

namespace hr.brarerix.mgw.client
{
	public class UnknownEndUserAddressException : Exception
	{
		public UnknownEndUserAddressException(String message) : base(message)
		{
		}
		public UnknownEndUserAddressException(String message, System.Exception cause) : base(message, cause)
		{
		}
		public UnknownEndUserAddressException(Exception cause) : base("UnknownEndUserAddressException", cause)
		{
		}
	}
}
