using System;
using System.Collections;
using System.Text;

namespace hr.brarerix.mgw.client.message
{

    /// <summary> Class representing smpp message. 
    /// 
    /// </summary>
    public class SmppMessage : AbstractBinaryMessage
    {
        /// <summary>
        /// Kept separate from MessageManager2.SMPP_CONTENT_TYPE, which Attachments uses; changing
        /// one without the other makes ContentType and the attachment types disagree.
        /// </summary>
        private static readonly System.String SMPP_CONTENT_TYPE = "application/vnd.draveza.mgw.smpp";
        /// <summary>
        /// At most this many leading bytes of each part are shown in ToString.
        /// </summary>
        private static readonly int PREVIEW_LENGTH = 32;

        /// <summary>
        /// Each element must be a byte array; ToString and Attachments cast every element and throw
        /// on anything else.
        /// </summary>
        private IList parts;

        /// <summary> Constructs empty SMPP message.
        /// 
        /// </summary>
        public SmppMessage()
        {
            parts = new System.Collections.ArrayList();
        }

        /// <summary> Constructs SMPP message that contains given part.
        /// 
        /// </summary>
        /// <param name="part">Part of the message.
        /// </param>
        public SmppMessage(byte[] part)
        {
            parts = new System.Collections.ArrayList();
            addPart(part);
        }

        /// <summary> Constructs SMPP message containing parts from given List.
        /// 
        /// </summary>
        /// <param name="parts">List containing parts of the message.
        /// </param>
        public SmppMessage(System.Collections.IList parts)
        {
            // The given list is kept, not copied, so later changes by the caller show up in the
            // message. A null list makes every later call throw.
            this.parts = parts;
        }

        /// <summary> Adds given part to the message.
        /// 
        /// </summary>
        /// <param name="part">Part of the message.
        /// </param>
        public void addPart(byte[] part)
        {
            parts.Add(part);
        }

        /// <summary> Returns message parts.
        /// 
        /// </summary>
        /// <returns> Parts of the message.
        /// </returns>
        public IList getParts()
        {
            return this.parts;
        }

        /// <summary> Returns message parts.
        /// 
        /// </summary>
        /// <returns> Parts of the message.
        /// </returns>
        public override System.Collections.IList BinaryAttachmentsList
        {
            // Returns the live parts list, so adding to it changes the message.
            get { return getParts(); }
        }

        /// <summary> Returns SmppMessage's content type. It is 'application/vnd.draveza.mgw.smpp'.
        /// 
        /// </summary>
        /// <returns> 'application/vnd.draveza.mgw.smpp'.
        /// </returns>
        public override System.String ContentType
        {
            get { return SMPP_CONTENT_TYPE; }
        }

        /// <summary>
        /// Overrides the binary default so SMPP messages use the manager's SMPP send instead of
        /// Push SI.
        /// </summary>
        internal override MessageId send(MessageManager2 manager, String[] dest, String orig, Priority priority, hr.brarerix.mgw.client.charging.Charging charging, String username, String password)
        {
            return manager.sendSmppMessage(this, dest, orig, priority, charging, username, password);
        }

        internal override SendResult sendWithResult(MessageManager2 manager, String[] dest, String orig, Priority priority, hr.brarerix.mgw.client.charging.Charging charging, String username, String password)
        {
            return manager.sendBinaryMessageWithResult(this, dest, orig, priority, charging, username, password);
        }

        public override System.String ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The trailing ", " here is trimmed by the Remove below. Without it, the Remove would
            // cut the last character of the final part.
            sb.Append("{SmppMessage ").Append("parts=").Append(parts.Count).Append(", ");

            // Parts are appended with no separator between them.
            System.Collections.IEnumerator en = parts.GetEnumerator();
            while (en.MoveNext())
            {
                sb.Append(partToString((byte[])en.Current));
            }
            // Removes the last character, the space from ", " when there are no parts, otherwise
            // the closing "}" of the last part. The result never ends with a closing brace.
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        private System.String partToString(byte[] part)
        {
            // Only the first PREVIEW_LENGTH bytes are printed; Length still reports the full size.
            int len = part.Length > PREVIEW_LENGTH ? PREVIEW_LENGTH : part.Length;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sbHex = new System.Text.StringBuilder();
            for (int i = 0; i < len; i++)
            {
                int cVal = part[i];
                // Bytes print in hex without zero padding, so 0x0A shows as "A". For bytes 0x01
                // 0xFF 0x10 the preview is "1-FF-10".
                sbHex.Append(cVal.ToString("X"));
                if (i < len - 1)
                    sbHex.Append("-");
            }
            sb.Append("Part {Length: ").Append(part.Length);
            sb.Append(", Hex-L").Append(PREVIEW_LENGTH).Append(": ").Append(sbHex).Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// Builds a new array on each read; attachments have no subtype or charset.
        /// </summary>
        public override Attachment[] Attachments
        {
            get
            {
                Attachment[] attachments = new Attachment[parts.Count];
                int i = 0;
                System.Collections.IEnumerator en = parts.GetEnumerator();
                while (en.MoveNext())
                {
                    byte[] msg = (byte[])en.Current;
                    attachments[i] = new Attachment(msg, MessageManager2.SMPP_CONTENT_TYPE, null, null);
                    i++;
                }
                return attachments;
            }
        }

    }
}
