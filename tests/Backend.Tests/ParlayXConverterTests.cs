/*
 * Checks that ParlayXConverter turns the client's Priority, Format, Status and Accuracy values
 * into the generated proxy enums and back, pairing members of the same name. It covers message
 * priority, SMS format, SMS and MM delivery status, and location accuracy.
 */
using hr.brarerix.mgw.client;
using hr.brarerix.mgw.client.location;
using hr.brarerix.mgw.client.message;
using Xunit;
using MM = org.csapi.www.schema.parlayx.mm.v1_0;
using SMS = org.csapi.www.schema.parlayx.sms.v1_0;
using TL = org.csapi.www.schema.parlayx.terminal_location.v1_0;

namespace Backend.Tests
{
	public class ParlayXConverterTests
	{
		[Fact]
		public void SdkEnumsMapByNameToTheProxyEnums()
		{
			Assert.Equal(MM.MessagePriority.Normal, ParlayXConverter.toParlayXMessagePriority(Priority.NORMAL));
			Assert.Equal(MM.MessagePriority.High, ParlayXConverter.toParlayXMessagePriority(Priority.HIGH));
			Assert.Equal(Priority.LOW, ParlayXConverter.fromParlayXMessagePriority(MM.MessagePriority.Low));
			Assert.Equal(SMS.SmsFormat.SmartMessaging, ParlayXConverter.toParlayXSmsFormat(Format.SmartMessaging));
			Assert.Equal(Status.MessageWaiting, ParlayXConverter.fromParlayXDeliveryStatus(SMS.DeliveryStatus.MessageWaiting));
			// fromParlayXDeliveryStatus takes the delivery status enum from both the SMS and the
			// MM proxy namespaces, and maps each onto the same client Status.
			Assert.Equal(Status.DeliveryImpossible, ParlayXConverter.fromParlayXDeliveryStatus(MM.DeliveryStatus.DeliveryImpossible));
			Assert.Equal(TL.LocationAccuracy.Medium, ParlayXConverter.toParlayXLocationAccuracy(Accuracy.Medium));
			Assert.Equal(Accuracy.High, ParlayXConverter.fromParlayXLocationAccuracy(TL.LocationAccuracy.High));
		}
	}
}
