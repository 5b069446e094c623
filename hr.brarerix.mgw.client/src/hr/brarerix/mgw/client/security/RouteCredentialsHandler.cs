/*
 * Supplies the credentials to use for a given route id.
 */
namespace hr.brarerix.mgw.client.security
{
	public interface RouteCredentialsHandler
	{
		RouteCredentials getCredentials(string routeId);
	}
}
