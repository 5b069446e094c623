/*
 * Delegate types for the completion events of asynchronous payment calls: charging, refunding and
 * reserving by amount or by volume, adding to a reservation, charging or releasing it, and getting
 * an amount. A handler whose call yields a value gets its own event-args type; every other handler
 * gets the plain AsyncCompletedEventArgs.
 */
namespace org.csapi.www.schema.parlayx.payment.v1_0.service {

	public delegate void chargeAmountCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	public delegate void refundAmountCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	public delegate void chargeVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	public delegate void refundVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	public delegate void getAmountCompletedEventHandler(object sender, getAmountCompletedEventArgs e);

	public delegate void reserveAmountCompletedEventHandler(object sender, reserveAmountCompletedEventArgs e);

	public delegate void reserveAdditionalAmountCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	public delegate void reserveVolumeCompletedEventHandler(object sender, reserveVolumeCompletedEventArgs e);

	public delegate void reserveAdditionalVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	public delegate void chargeReservationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	/// <summary>
	/// Has the same signature as chargeReservationCompletedEventHandler but is a distinct type, so
	/// an instance of one cannot be assigned to a variable of the other without wrapping it.
	/// </summary>
	public delegate void chargeReservationCompletedEventHandler1(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

	public delegate void releaseReservationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
