using System;
using hr.brarerix.mgw.client.common;
using hr.brarerix.mgw.client.exceptions;

namespace hr.brarerix.mgw.client.charging
{

    /// <summary>
    /// Provides Parlay X Charging services support.
    /// </summary>
  public  abstract class ChargingManager2 : AbstractManager2
  {

      /// <summary>
      /// Port names that are appended to ServerURL, which always ends with '/'.
      /// </summary>
      protected static readonly System.String AMOUNT_CHARGING_PORT = "AmountChargingPort";
      protected static readonly System.String VOLUME_CHARGING_PORT = "VolumeChargingPort";
      protected static readonly System.String RESERVE_AMOUNT_CHARGING_PORT = "ReserveAmountChargingPort";
      protected static readonly System.String RESERVE_VOLUME_CHARGING_PORT = "ReserveVolumeChargingPort";

      /// <summary> Charges user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  chargeAmount(System.String user, decimal amount, System.String billingText, System.String referenceCode);
      /// <summary> Charges user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  chargeAmount(System.String user, decimal amount, System.String billingText, System.String referenceCode, System.String username, System.String password);

      /// <summary> Refunds user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="amount">amount refund
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  refundAmount(System.String user, decimal amount, System.String billingText, System.String referenceCode);

      /// <summary> Refunds user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="amount">amount refund
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  refundAmount(System.String user, decimal amount, System.String billingText, System.String referenceCode, System.String username, System.String password);

      /// <summary> Charges user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  chargeVolume(System.String user, long volume, System.String billingText, System.String referenceCode);

      /// <summary> Charges user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  chargeVolume(System.String user, long volume, System.String billingText, System.String referenceCode, System.String username, System.String password);

      /// <summary> Refunds user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of refunded data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  refundVolume(System.String user, long volume, System.String billingText, System.String referenceCode);

      /// <summary> Refunds user account.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of refunded data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  refundVolume(System.String user, long volume, System.String billingText, System.String referenceCode, System.String username, System.String password);

      /// <summary> Returns charging amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>        
      /// <returns> charging amount
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>
      public abstract decimal getAmount(System.String user, long volume);

      /// <summary> Returns charging amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>        
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <returns> charging amount
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>
      public abstract decimal getAmount(System.String user, long volume, System.String username, System.String password);

      /// <summary> Reserves charging amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <returns> Charging instance
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract Charging reserveAmount(System.String user, decimal amount, System.String billingText);

      /// <summary> Reserves charging amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <returns> Charging instance
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract Charging reserveAmount(System.String user, decimal amount, System.String billingText, System.String username, System.String password);

      /// <summary> Reserves charging amount.
      /// 
      /// </summary>
      /// <param name="charging">already reserved amount
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  reserveAdditionalAmount(Charging charging, decimal amount, System.String billingText);

      /// <summary> reserve charging amount.
      /// 
      /// </summary>
      /// <param name="charging">already reserved amount
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>
      public abstract void reserveAdditionalAmount(Charging charging, decimal amount, System.String billingText, System.String username, System.String password);

      /// <summary> Charges reserved amount.
      /// 
      /// </summary>
      /// <param name="charging">reserved amount
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  chargeAmountReservation(Charging charging, decimal amount, System.String billingText, System.String referenceCode);

      /// <summary> Charges reserved amount.
      /// 
      /// </summary>
      /// <param name="charging">reserved amount
      /// </param>
      /// <param name="amount">amount charged
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  chargeAmountReservation(Charging charging, decimal amount, System.String billingText, System.String referenceCode, System.String username, System.String password);

      /// <summary> Releases charging amount reservation.
      /// 
      /// </summary>
      /// <param name="charging">reserved amount
      /// </param>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void releaseAmountReservation(Charging charging);

      /// <summary> Releases charging amount reservation.
      /// 
      /// </summary>
      /// <param name="charging">reserved amount
      /// </param>
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  releaseAmountReservation(Charging charging, System.String username, System.String password);

      /// <summary> Reserves charging amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <returns> Charging instance
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract Charging reserveVolume(System.String user, long volume, System.String billingText);

      /// <summary> Reserves charging amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <returns> Charging instance
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract Charging reserveVolume(System.String user, long volume, System.String billingText, System.String username, System.String password);

      /// <summary> Reserves charging amount.
      /// 
      /// </summary>
      /// <param name="charging">already reserved volume
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  reserveAdditionalVolume(Charging charging, long volume, System.String billingText);

      /// <summary> Reserves charging amount.
      /// 
      /// </summary>
      /// <param name="charging">already reserved volume
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  reserveAdditionalVolume(Charging charging, long volume, System.String billingText, System.String username, System.String password);

      /// <summary> Charges reserved volume.
      /// 
      /// </summary>
      /// <param name="charging">reserved volume
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void chargeVolumeReservation(Charging charging, long volume, System.String billingText, System.String referenceCode);

      /// <summary> Charges reserved volume.
      /// 
      /// </summary>
      /// <param name="charging">reserved volume
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>
      /// <param name="billingText">billing description
      /// </param>       
      /// <param name="referenceCode">transaction identifier
      /// </param>       
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void chargeVolumeReservation(Charging charging, long volume, System.String billingText, System.String referenceCode, System.String username, System.String password);

      /// <summary> Releases charging volume reservation.
      /// 
      /// </summary>
      /// <param name="charging">reserved volume
      /// </param>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void releaseVolumeReservation(Charging charging);

      /// <summary> Releases charging volume reservation.
      /// 
      /// </summary>
      /// <param name="charging">reserved volume
      /// </param>
      /// <param name="username">
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>            
      public abstract void  releaseVolumeReservation(Charging charging, System.String username, System.String password);

      /// <summary> Returns volume reservation amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>        
      /// <returns> charging amount
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>
      public abstract decimal getReservationAmount(System.String user, long volume);

      /// <summary> Returns volume reservation amount.
      /// 
      /// </summary>
      /// <param name="user">user identification
      /// </param>
      /// <param name="volume">volume of charged data in bytes
      /// </param>        
      /// <param name="username">to log in
      /// </param>
      /// <param name="password">
      /// </param>       
      /// <returns> charging amount
      /// </returns>
      /// <exception cref="T:PaymentException">raised if operation fails
      /// </exception>
      public abstract decimal getReservationAmount(System.String user, long volume, System.String username, System.String password);


      /// <summary>
      /// Shared argument checks for subclasses; each throws before any call to the server is made.
      /// </summary>
      protected void  validateCharging(Charging charging)
        {
            if (charging == null)
            {
                throw new System.ArgumentNullException("Charging must be specified but is null.");
            }
        }

        protected void  validateUser(System.String user)
        {
            if (user == null)
            {
                throw new System.ArgumentNullException("User must be specified but is null.");
            }
        }
        protected void  validateAmount(decimal amount)
        {
            // Zero passes the check, so a zero amount can be charged or refunded.
            if (amount < 0)
            {
                throw new System.ArgumentException("Amount must be pozitive number.");
            }
        }
        protected void  validateVolume(long volume)
        {
            // Zero passes the check, so a zero volume is accepted.
            if (volume < 0)
            {
                throw new System.ArgumentException("Volume must be pozitive number.");
            }
        }
        protected void  validateBillingText(System.String billingText)
        {
            // Only null is rejected; an empty billing text passes.
            if (billingText == null)
            {
                throw new System.ArgumentNullException("BillingText must be specified but is null.");
            }
        }
        protected void  validateReferenceCode(System.String referenceCode)
        {
            // Only null is rejected; an empty reference code passes.
            if (referenceCode == null)
            {
                throw new System.ArgumentNullException("ReferenceCode must be specified but is null.");
            }
        }
    }
}
