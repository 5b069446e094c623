/*
 * Maps an exception name, compared case-insensitively, to a typed GatewayException subclass
 * carrying the given message and inner exception. Four static tables cover the cases: one throws
 * the result, one returns it, and two return results for charging and location calls. Those two
 * add ChargeFailureException and UnknownReservationException but have no
 * EndUserAuthenticationException entry. Each table checks names in order and stops at the first
 * match; a name that matches nothing becomes a plain GatewayException that keeps the name.
 * LocationManagerImpl.HandleSoapException feeds LocationHandleException the last segment of a
 * dotted name read from a SOAP fault.
 */
namespace hr.brarerix.mgw.client.exceptions {

	using System;

	/// <summary>
	/// Class that encapsulate the logic to convert from an exception name to GatewayException 
	/// </summary>
	internal class ExceptionHandler {

		/// <summary>
		/// The private constructor keeps instances from being created; every member is static.
		/// </summary>
		private ExceptionHandler(){
		}

		/// <summary>
		/// Method that converts from an exception name to a typed GatewayException and
		/// thorws it.
		/// </summary>
		internal 
			static void 
			MessageHandleException(string exceptionName, string message, Exception exception){

			// String.Compare with ignoreCase true makes "policyexception" hit the same branch as
			// "PolicyException". A null exceptionName compares unequal to every entry, so it falls
			// through to the generic GatewayException at the end.
			if(String.Compare(exceptionName, "MessageTooLongException", true)==0) {
				throw new MMessageTooLongException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownEndUserException", true)==0) {
				throw new MUnknownEndUserException(message, exception);
			} else if(String.Compare(exceptionName, "InvalidArgumentException", true)==0) {
				throw new MInvalidArgumentException(message, exception);
			} else if(String.Compare(exceptionName, "ServiceException", true)==0) {
				throw new MServiceException(message, exception);
			} else if(String.Compare(exceptionName, "PolicyException", true)==0) {
				throw new MPolicyException(message, exception);
			} else if(String.Compare(exceptionName, "ApplicationException", true)==0) {
				throw new MApplicationException(message, exception);
			} else if(String.Compare(exceptionName, "EndUserAuthenticationException", true)==0) {
				// EndUserAuthenticationException has no type of its own here; it surfaces as
				// MUnknownEndUserException, so callers catching that type also see authentication
				// failures.
				throw new MUnknownEndUserException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRequestIdentifierException", true)==0) {
				throw new MUnknownRequestIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRegistrationIdentifierException", true)==0) {
				throw new MUnknownRegistrationIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownMessageException", true)==0) {
				throw new MUnknownMessageException(message, exception);
			}		
			// Reached only when no name matched; the GatewayException keeps exceptionName so the
			// fault name is not lost. This method never returns normally.
			throw new GatewayException(exceptionName, message, exception);		
		}

		/// <summary>
		/// Method that converts from an exception name to a typed GatewayException 
		/// </summary>
		internal 
		static 
		GatewayException MessageGetException(string exceptionName, string message, Exception exception) {

			// This is the same table as MessageHandleException, but the typed exception is handed
			// back to the caller.
			if(String.Compare(exceptionName, "MessageTooLongException", true)==0) {
				return new MMessageTooLongException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownEndUserException", true)==0) {
				return new MUnknownEndUserException(message, exception);
			} else if(String.Compare(exceptionName, "InvalidArgumentException", true)==0) {
				return new MInvalidArgumentException(message, exception);
			} else if(String.Compare(exceptionName, "ServiceException", true)==0) {
				return new MServiceException(message, exception);
			} else if(String.Compare(exceptionName, "PolicyException", true)==0) {
				return new MPolicyException(message, exception);
			} else if(String.Compare(exceptionName, "ApplicationException", true)==0) {
				return new MApplicationException(message, exception);
			} else if(String.Compare(exceptionName, "EndUserAuthenticationException", true)==0) {
				return new MUnknownEndUserException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRequestIdentifierException", true)==0) {
				return new MUnknownRequestIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRegistrationIdentifierException", true)==0) {
				return new MUnknownRegistrationIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownMessageException", true)==0) {
				return new MUnknownMessageException(message, exception);
			}		
			// Here an unmatched name is returned rather than thrown, so the caller decides whether
			// and when to throw it.
			return new GatewayException(exceptionName, message, exception);		
		}

		/// <summary>
		/// Method that converts from an exception name to a typed GatewayException and
		/// returns it. This method only works for charge requests
		/// </summary>
		internal 
		static 
		GatewayException ChargingHandleException(string exceptionName, string message, Exception exception) {

			// The charging table has no EndUserAuthenticationException entry, so that name falls
			// through to the generic exception, and it adds the two charge-related names at the
			// end.
			if(String.Compare(exceptionName, "MessageTooLongException", true)==0) {
				return new MMessageTooLongException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownEndUserException", true)==0) {
				return new MUnknownEndUserException(message, exception);
			} else if(String.Compare(exceptionName, "InvalidArgumentException", true)==0) {
				return new MInvalidArgumentException(message, exception);
			} else if(String.Compare(exceptionName, "ServiceException", true)==0) {
				return new MServiceException(message, exception);
			} else if(String.Compare(exceptionName, "PolicyException", true)==0) {
				return new MPolicyException(message, exception);
			} else if(String.Compare(exceptionName, "ApplicationException", true)==0) {
				return new MApplicationException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRequestIdentifierException", true)==0) {
				return new MUnknownRequestIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRegistrationIdentifierException", true)==0) {
				return new MUnknownRegistrationIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownMessageException", true)==0) {
				return new MUnknownMessageException(message, exception);
			} else if(String.Compare(exceptionName, "ChargeFailureException", true)==0) {
				return new MChargeFailureException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownReservationException", true)==0) {
				return new MUnknownReservationException(message, exception);
			}		
			// An unmatched name is thrown here rather than returned, so a caller that writes
			// "throw ChargingHandleException(...)" still ends with a GatewayException, but it is
			// raised inside this method and never handed back.
			throw new GatewayException(exceptionName, message, exception);		
		}

		/// <summary>
		/// Method that converts from an exception name to a typed GatewayException and
		/// returns it. This method only works for location
		/// </summary>
		internal 
		static 
		GatewayException LocationHandleException(string exceptionName, string message, Exception exception) {

			// Names and order match ChargingHandleException entry for entry. Example from
			// HandleSoapException: a fault naming "x.y.UnknownReservationException" arrives here
			// as "UnknownReservationException" and comes back as MUnknownReservationException.
			if(String.Compare(exceptionName, "MessageTooLongException", true)==0) {
				return new MMessageTooLongException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownEndUserException", true)==0) {
				return new MUnknownEndUserException(message, exception);
			} else if(String.Compare(exceptionName, "InvalidArgumentException", true)==0) {
				return new MInvalidArgumentException(message, exception);
			} else if(String.Compare(exceptionName, "ServiceException", true)==0) {
				return new MServiceException(message, exception);
			} else if(String.Compare(exceptionName, "PolicyException", true)==0) {
				return new MPolicyException(message, exception);
			} else if(String.Compare(exceptionName, "ApplicationException", true)==0) {
				return new MApplicationException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRequestIdentifierException", true)==0) {
				return new MUnknownRequestIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownRegistrationIdentifierException", true)==0) {
				return new MUnknownRegistrationIdentifierException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownMessageException", true)==0) {
				return new MUnknownMessageException(message, exception);
			} else if(String.Compare(exceptionName, "ChargeFailureException", true)==0) {
				return new MChargeFailureException(message, exception);
			} else if(String.Compare(exceptionName, "UnknownReservationException", true)==0) {
				return new MUnknownReservationException(message, exception);
			}		
			// In HandleSoapException this throw lands in its catch-all, which then returns a plain
			// GatewayException wrapping the SoapException, so an unknown fault name is not kept in
			// that path.
			throw new GatewayException(exceptionName, message, exception);		
		}

	}
}
