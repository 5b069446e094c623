/*
 * Delivery outcomes; any Parlay X status without a same-named member converts to
 * DeliveryUncertain.
 */
namespace hr.brarerix.mgw.client.message
{
    public enum Status
    {
        Delivered,
        DeliveryUncertain,
        DeliveryImpossible,
        MessageWaiting
    }
}
