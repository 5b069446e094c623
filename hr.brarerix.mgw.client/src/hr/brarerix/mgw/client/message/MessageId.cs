/*
 * Immutable, serializable pairing of a message id with a port number that tells SMS ids apart from
 * other message ids.
 */
using System;

namespace hr.brarerix.mgw.client.message
{
	[Serializable]
	public class MessageId
	{
		public static readonly int SMS_PORT = 1;
        public static readonly int MESSAGE_PORT = 2;

		private String id;
		private int port;
		
		public MessageId(String id, int port)
		{
			this.id = id;
			this.port = port;
		}
		
		public String Id
		{
			get
			{
				return id;
			}
		}
		
		public int Port
		{
			get
			{
				return port;
			}
		}
		
		public override String ToString()
		{
			// Any port other than SMS_PORT, not only MESSAGE_PORT, prints as "message".
			String portStr = port == SMS_PORT?"sms":"message";
			return "MessageId {ID: " + id + ", Port: " + portStr + "}";
		}
	}
}
