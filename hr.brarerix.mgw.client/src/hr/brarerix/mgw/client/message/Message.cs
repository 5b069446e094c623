using System;

namespace hr.brarerix.mgw.client.message
{

    /// <summary>
    /// Base class for all Message types.
    /// </summary>
    [Serializable]
    public abstract class Message
    {
        /// <summary>
        /// Each subclass picks the manager call that sends it, so adding a message type means
        /// overriding this rather than branching in the manager.
        /// </summary>
        internal abstract MessageId send(MessageManager2 manager, String[] dest, String orig, Priority priority, hr.brarerix.mgw.client.charging.Charging charging, String username, String password);
        internal abstract SendResult sendWithResult(MessageManager2 manager, String[] dest, String orig, Priority priority, hr.brarerix.mgw.client.charging.Charging charging, String username, String password);

        /// <summary> Returns the message's Subject.
        /// 
        /// </summary>
        /// <returns> Returns Subject.
        /// </returns>
        public virtual String Subject
        {
            // Base messages have no subject; the setter discards the value unless a subclass
            // overrides both accessors.
            get { return null; }
            set { }
        }

        /// <summary> Returns message's attachments.
        /// 
        /// </summary>
        /// <returns> Attachments of this Message.
        /// </returns>
        public virtual Attachment[] Attachments
        {
            // Null, not an empty array, is returned when a type has no attachments, so callers
            // must check for null.
            get { return null; }
            set { }
        }

    }
}
