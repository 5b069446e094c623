/*
 * Plain-text SMS message that also exposes its text as a single text/plain attachment encoded in
 * the given charset, UTF-8 by default. Sending double-dispatches to the MessageManager2 SMS
 * methods. Equality and hash code use only the text, so messages with the same text but different
 * charsets or reassigned attachments compare equal.
 */
using System;
using hr.brarerix.mgw.client.charging;

namespace hr.brarerix.mgw.client.message
{
	public class SmsMessage:Message
	{
		private Attachment[] attachments = null;

		private string text;
		
		public SmsMessage(String text) : this(text, "utf-8")
		{
		}

		public SmsMessage(String text, String charset)
		{
			// Both checks run before any field is set, so a rejected message never reaches the
			// encoding step.
			if (text == null)
				throw new ArgumentNullException("text is null");
			if (charset == null)
				throw new ArgumentNullException("charset is null");
			
			this.text = text;
			// The attachment is built once here. A later Attachments assignment replaces it but
			// leaves Text unchanged, so the two can diverge.
			System.Text.Encoding encoding = Attachment.getEncoding(charset);
            // For text "Hi" and charset "utf-8", this is two bytes with content type "text/plain;
            // charset=utf-8".
            attachments = new Attachment[]{new Attachment(encoding.GetBytes(text), "text/plain; charset=" + charset, null, null)};
		}

        internal override MessageId send(MessageManager2 manager, String[] dest, String orig, Priority priority, Charging charging, String username, String password)
		{
			return manager.sendSms(this, dest, orig, priority, charging, username, password);
		}
		
        internal override SendResult sendWithResult(MessageManager2 manager, String[] dest, String orig, Priority priority, Charging charging, String username, String password)
		{
			return manager.sendSmsWithResult(this, dest, orig, priority, charging, username, password);
		}

		public String Text
		{
			get { return text;}
		}

		public override Attachment[] Attachments
		{
			get { return attachments; }
			set { attachments = value; }
		}

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null || !(obj is SmsMessage))
            {
                return false;
            }

            SmsMessage other = (SmsMessage)obj;

            return text.Equals(other.text);
        }

        public override int GetHashCode()
        {
            return text.GetHashCode();
        }

        public override string ToString()
        {
            return "SmsMessage {Text: " + text + "}";
        }
	}
}
