/*
 * SMS encoding formats; ParlayXConverter maps them to SmsFormat by name.
 */
namespace hr.brarerix.mgw.client.message
{
	public enum Format
	{
		Ems,
		SmartMessaging
	}
}
