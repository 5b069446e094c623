/*
 * Three callbacks, one for each kind of inbound notification, each first taking the registration
 * identifier: a short message with an EndUserIdentifier sender, a multimedia message reference,
 * and a long short message with a plain string sender and three sar integers.
 */
using org.csapi.www.schema.parlayx.common.v1_0;
using org.csapi.www.schema.parlayx.mm.v1_0;

namespace hr.brarerix.mgw.client.message.notification {

	/// <summary>
	/// Receives the notifications that NotificationManager2 routes by registration ID.
	/// </summary>
	public interface NotificationManagerReceiver {

		void notifySmsReception(string registrationIdentifier, string smsServiceActivationNumber,
			EndUserIdentifier senderAddress, string message);

		void notifyMessageReception(string registrationIdentifier, MessageRef messageRef);

		void notifyLongSmsReception(string registrationIdentifier,
			string smsServiceActivationNumber, string senderAddress,
			string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum);
	}
}
