/*
 * Models an MMS as an ordered list of MmsPart objects plus an optional subject. Sending is
 * double-dispatched: send and sendWithResult call back into the MessageManager2 MMS methods,
 * passing this instance. Attachments is a converted view over the parts. Reading it builds fresh
 * Attachment objects, and assigning replaces the whole part list with parts built from the given
 * array. Changing a returned Attachment array therefore does not change the message, whereas the
 * list returned by Parts is the live one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using hr.brarerix.mgw.client.charging;
namespace hr.brarerix.mgw.client.message
{
    public class MmsMessage : Message
    {
        private String subject = null;
        /// <summary>
        /// Shared with callers through Parts and with the list passed to the three-argument
        /// constructor, which is stored, not copied. A null list there makes addPart, clearParts
        /// and the Attachments getter throw.
        /// </summary>
        private List<MmsPart> parts ;

        public MmsMessage():this(null)
        {   
        }

        public MmsMessage(String subject) : this(subject, new List<MmsPart>())
        {
        }

        public MmsMessage(String subject, List<MmsPart> parts)
        {
            this.subject = subject;
            this.parts = parts;
        }

        internal override MessageId send(MessageManager2 manager, String[] dest, String orig, Priority priority, Charging charging, String username, String password)
		{
			return manager.sendMms(this, dest, orig, priority, charging, username, password);
        }

        internal override SendResult sendWithResult(MessageManager2 manager, String[] dest, String orig, Priority priority, Charging charging, String username, String password)
        {
            return manager.sendMmsWithResult(this, dest, orig, priority, charging, username, password);
        }

        public void addPart(MmsPart mmsPart)
        {
            parts.Add(mmsPart);
        }

        public void removePart(MmsPart mmsPart)
        {
            parts.Remove(mmsPart);
        }

        public List<MmsPart> Parts
        {
            get { return parts; }
        }

        public void clearParts()
        {
            parts.Clear();
        }

        public void addAttachment(Attachment attachment)
        {
            // Builds a new part from the attachment's bytes, content type, content id and content
            // location, and appends it after the existing parts.
            this.addPart(new MmsPart(attachment.Bytes, attachment.ContentType, attachment.ContentId, attachment.ContentLocation));
        }

        public override Attachment[] Attachments
        {
            get
            {
                // The array is sized from Count before the loop, so it holds exactly one
                // Attachment per part, in list order.
                Attachment[] attachments = new Attachment[this.parts.Count];

                int i = 0;
                foreach (MmsPart part in this.parts)
                {
                    attachments[i] = new Attachment(part.Bytes, part.ContentType, part.ContentId, part.ContentLocation);
                    ++i;
                }

                return attachments;
            }
            set
            {
                // A new list is assigned before value is read. A null value therefore leaves the
                // message with no parts and then throws, and a list obtained earlier from Parts
                // keeps the old parts.
                this.parts = new List<MmsPart>();
                for (int i = 0; i < value.Length; i++)
                {
                    MmsPart part = new MmsPart(value[i].Bytes, value[i].ContentType, value[i].ContentId, value[i].ContentLocation);
                    this.parts.Add(part);
                }
            }
        }

        public override String Subject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }

        public override System.String ToString()
        {
            StringBuilder str = new StringBuilder();

            str.Append("MmsMessage {Subject: ").Append(subject).Append(", Parts: ");
            // A null or empty part list prints "-- EMPTY --". Otherwise every part, including the
            // last, is followed by ", ".
            if (parts != null && parts.Count > 0)
            {
                foreach (MmsPart part in parts)
                {
                    str.Append(part);
                    str.Append(", ");
                }
            }
            else
            {
                str.Append("-- EMPTY --");
            }
            str.Append("}");

            return str.ToString();
        }
    }
}
