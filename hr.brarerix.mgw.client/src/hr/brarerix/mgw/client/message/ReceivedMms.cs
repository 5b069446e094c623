/*
 * Notification of a received MMS holding sender, destination, priority, registration id, and an
 * MmsMessage built from the subject. With a null or empty reference id, the message text becomes
 * the only part and Populated is set at once. Otherwise the MmsMessage starts with no parts and
 * Populated stays false, while the internal RefId getter and Populated setter expose the reference
 * and the flag to the rest of the assembly.
 */
using System;

namespace hr.brarerix.mgw.client.message
{
	public class ReceivedMms
	{
		public ReceivedMms(String refId, String senderAddress, String destAddress, String subject, String message, Priority priority, String regId)
		{
			this.refId = refId;
			this.senderAddress = senderAddress;
			this.destAddress = destAddress;
			this.priority = priority;
			this.regId = regId;
			
			populated = false;
			mms = new MmsMessage(subject);
			// For example, refId "" with message "hi" gives one part holding "hi", whereas refId
			// "42" ignores the message argument entirely.
			if (refId == null || refId.Length == 0)
			{
				this.mms.addPart(new MmsPart(message));
				this.populated = true;
			}
		}

		public String DestinationAddress
		{
			get
			{
				return destAddress;
			}
		}

		public MmsMessage MmsMessage
		{
			get
			{
				return mms;
			}
		}

		public Priority Priority
		{
			get
			{
				return priority;
			}
		}

		public String SenderAddress
		{
			get
			{
				return senderAddress;
			}
		}

		public String RegistrationIdentifier
		{
			get
			{
				return regId;
			}
		}

		internal bool Populated
		{
			get { return populated;}
			set { populated = value;}
		}

		internal string RefId
		{
			get
			{
				return refId;
			}
		}

		public override System.String ToString()
		{
			return ("ReceivedMms {" + mms + ", Sender Address: " + senderAddress + ", " + "Dest. Address: " + destAddress + ", " + this.priority + ", " + "Reference ID: " + refId + ", " + "Registration ID: " + regId + "}");
		}

        private MmsMessage mms = null;
		private String refId = null;
		private String senderAddress = null;
		private String destAddress = null;
		private Priority priority;
		private String regId = null;
		private bool populated = false;
	}
}
