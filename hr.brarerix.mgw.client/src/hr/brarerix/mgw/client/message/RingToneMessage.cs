/*
 * Ring-tone message carrying a melody string and an SMS format. Construction rejects a missing
 * melody. send dispatches to MessageManager2.sendRingTone, while sendWithResult always throws
 * NotSupportedException, so callers needing a SendResult cannot use this type.
 */
using System;
using hr.brarerix.mgw.client.charging;


namespace hr.brarerix.mgw.client.message
{
	public class RingToneMessage : Message
	{
		public RingToneMessage(String melody, Format smsFormat)
		{
			// Trim means a melody of only spaces is rejected along with null and empty.
			if (melody == null || melody.Trim().Length == 0)
			{
				throw new ArgumentException("Melody must have value and can't be null or empty.");
			}
			this.melody = melody;
			this.smsFormat = smsFormat;
		}

        internal override MessageId send(MessageManager2 manager, String[] dest, String orig, Priority priority, Charging charging, String username, String password)
		{
			return manager.sendRingTone(this, dest, orig, priority, charging, username, password);
		}

		internal override SendResult sendWithResult(MessageManager2 manager, string[] dest, string orig, Priority priority, Charging charging, string username, string password)
		{
			throw new NotSupportedException("Method not supported for ringtone messages");
		}

		public String Melody
		{
			get
			{
				return melody;
			}
		}

		public Format SmsFormat
		{
			get
			{
				return smsFormat;
			}
		}

		public override string ToString()
		{
			return ("RingtoneMessage {" + smsFormat + ", Melody: " + melody + "}");
		}
		

		private String melody;
		private Format smsFormat;
	}
}
