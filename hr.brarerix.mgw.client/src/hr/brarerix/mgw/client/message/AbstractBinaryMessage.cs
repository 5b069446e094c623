using System;
using System.Collections;

namespace hr.brarerix.mgw.client.message
{

    /// <summary> Base class for all binary messages. 
    /// 
    /// </summary>
    public abstract class AbstractBinaryMessage : Message
    {

        /// <summary> Returns message's content type.
        /// 
        /// </summary>
        /// <returns> Content type of the message.
        /// </returns>
        public abstract System.String ContentType
        {
            get;

        }

        /// <summary> Returns message's attachments.
        /// 
        /// </summary>
        /// <returns> Attachments of this Message.
        /// </returns>
        public abstract System.Collections.IList BinaryAttachmentsList { get; }

        /// <summary>
        /// Binary messages go out through the manager's Push SI send unless a subclass overrides
        /// this, as SmppMessage does.
        /// </summary>
        internal override MessageId send(MessageManager2 manager, String[] dest, String orig, Priority priority, hr.brarerix.mgw.client.charging.Charging charging, String username, String password)
        {
            return manager.sendPushSIMessage(this, dest, orig, priority, charging, username, password);
        }

        /// <summary>
        /// The result-returning path uses the generic binary send for every binary subclass.
        /// </summary>
        internal override SendResult sendWithResult(MessageManager2 manager, String[] dest, String orig, Priority priority, hr.brarerix.mgw.client.charging.Charging charging, String username, String password)
        {
            return manager.sendBinaryMessageWithResult(this, dest, orig, priority, charging, username, password);
        }
    }
}
