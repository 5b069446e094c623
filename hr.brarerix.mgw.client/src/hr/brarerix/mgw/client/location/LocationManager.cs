/*
 * Contract for locating an end user on a given route at a requested accuracy.
 */
namespace hr.brarerix.mgw.client.location
{
	public interface LocationManager
	{
		Location getLocation(string routeId, string requesterAddress, string endUserAddress, Accuracy accuracy);
	}
}
