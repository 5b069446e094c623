/*
 * Serializable holder built from a reservation id, which the ReservationId property and ToString
 * expose; nothing checks the id.
 */
using System;

namespace hr.brarerix.mgw.client.charging
{
	[Serializable]
	public class Charging
	{
		private String resId;
		private String billingText;
		private String referenceCode;
		private decimal amount;
		private String currency;

		public Charging(String id)
		{
			resId = id;
		}

		public String ReservationId
		{
			get
			{
				return resId;
			}
		}

		public override String ToString()
		{
			return "Charging {Reservation Id: " + resId + "}";
		}
	}
}
