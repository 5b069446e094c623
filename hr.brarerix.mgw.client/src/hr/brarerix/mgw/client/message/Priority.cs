/*
 * Message priority levels, mapped by name to and from Parlay X MessagePriority.
 */
namespace hr.brarerix.mgw.client.message
{
	public enum Priority
	{
		DEFAULT,
		LOW,
		NORMAL,
		HIGH
	}
}
