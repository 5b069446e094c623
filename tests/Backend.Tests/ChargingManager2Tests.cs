/*
 * Runs ChargingManager2Impl against the shared gateway. No balance is ever read, so each balance
 * is checked by whether the next charge succeeds or throws MPolicyException. Charges, refunds and
 * reservations for amounts and volumes are each traced from the 10.00 start, so every failure
 * falls where the funds run out.
 */
using System;
using hr.brarerix.mgw.client.charging;
using hr.brarerix.mgw.client.exceptions;
using Xunit;

namespace Backend.Tests
{
	// Each test charges its own subscriber, who starts with 10.00; a volume unit costs 0.01.
	[Collection("gateway")]
	public class ChargingManager2Tests
	{
		readonly ChargingManager2Impl cm;

		public ChargingManager2Tests(GatewayFixture gateway)
		{
			cm = new ChargingManager2Impl(gateway.Url, "user", "pw");
		}

		[Fact]
		public void AmountChargesAndRefundsMoveTheBalance()
		{
			// Charging 6 leaves 4.00, which is too little for a second charge of 6.
			cm.chargeAmount("tel:+1001", 6m, "bill", "ref");
			Assert.Throws<MPolicyException>(() => cm.chargeAmount("tel:+1001", 6m, "bill", "ref"));
			// The 2 refund brings the balance back to 6.00, so the same charge of 6 now succeeds
			// and empties the account.
			cm.refundAmount("tel:+1001", 2m, "bill", "ref");
			cm.chargeAmount("tel:+1001", 6m, "bill", "ref");
			Assert.Throws<MUnknownEndUserException>(() => cm.chargeAmount("tel:+999", 1m, "bill", "ref"));
		}

		[Fact]
		public void VolumesArePricedAtTheRateThenChargedAndRefunded()
		{
			// 500 units at 0.01 price at 5.00, and the price is the same for a charge and for a
			// reservation.
			Assert.Equal(5m, cm.getAmount("tel:+1002", 500));
			Assert.Equal(5m, cm.getReservationAmount("tel:+1002", 500));
			// 600 units cost 6.00 and leave 4.00. Refunding 200 units restores 6.00 for the last
			// charge.
			cm.chargeVolume("tel:+1002", 600, "bill", "ref");
			Assert.Throws<MPolicyException>(() => cm.chargeVolume("tel:+1002", 600, "bill", "ref"));
			cm.refundVolume("tel:+1002", 200, "bill", "ref");
			cm.chargeVolume("tel:+1002", 600, "bill", "ref");
		}

		[Fact]
		public void AmountReservationHoldsFundsUntilChargedAndReleased()
		{
			Charging c = cm.reserveAmount("tel:+1003", 4m, "bill");
			cm.reserveAdditionalAmount(c, 2m, "bill");
			// Reserving 4 and then 2 more holds 6.00 and leaves 4.00 free. A direct charge of 5
			// therefore fails, and a reservation charge of 7 exceeds the 6 that is held.
			Assert.Throws<MPolicyException>(() => cm.chargeAmount("tel:+1003", 5m, "bill", "ref"));
			Assert.Throws<MPolicyException>(() => cm.chargeAmountReservation(c, 7m, "bill", "ref"));
			// Charging 5 from the reservation leaves 5.00. The release frees the unused 1.00, so
			// exactly 5 can be charged and then not even 0.01.
			cm.chargeAmountReservation(c, 5m, "bill", "ref");
			cm.releaseAmountReservation(c);
			cm.chargeAmount("tel:+1003", 5m, "bill", "ref");
			Assert.Throws<MPolicyException>(() => cm.chargeAmount("tel:+1003", 0.01m, "bill", "ref"));
			// Once released, the reservation is unknown.
			Assert.Throws<MUnknownReservationException>(() => cm.releaseAmountReservation(c));
		}

		[Fact]
		public void VolumeReservationHoldsFundsUntilChargedAndReleased()
		{
			Charging c = cm.reserveVolume("tel:+1004", 300, "bill");
			cm.reserveAdditionalVolume(c, 300, "bill");
			// 600 units hold 6.00 and the charge of 500 takes 5.00. The release frees the rest,
			// and the final 500 units empty the account.
			cm.chargeVolumeReservation(c, 500, "bill", "ref");
			cm.releaseVolumeReservation(c);
			cm.chargeVolume("tel:+1004", 500, "bill", "ref");
			Assert.Throws<MPolicyException>(() => cm.chargeVolume("tel:+1004", 1, "bill", "ref"));
			Assert.Throws<MUnknownReservationException>(() => cm.chargeVolumeReservation(c, 1, "bill", "ref"));
		}

		[Fact]
		public void ArgumentsAreRejectedBeforeAnyCall()
		{
			// Nothing is expected to answer on port 1. The typed argument exceptions therefore
			// show that the arguments are checked before any request is sent, while a valid call
			// ends in MRemoteException.
			ChargingManager2Impl closed = new ChargingManager2Impl("http://127.0.0.1:1/", "user", "pw");
			Assert.Throws<ArgumentNullException>(() => closed.chargeAmount(null, 1m, "bill", "ref"));
			Assert.Throws<ArgumentException>(() => closed.refundAmount("tel:+1001", -1m, "bill", "ref"));
			Assert.Throws<ArgumentException>(() => closed.reserveVolume("tel:+1001", -1, "bill"));
			Assert.Throws<MRemoteException>(() => closed.chargeAmount("tel:+1001", 1m, "bill", "ref"));
		}
	}
}
