namespace hr.brarerix.mgw.client.message
{
	
	using StringBuilder = System.Text.StringBuilder;
	
	/// <summary>
	/// Holds an incoming SMS. The constructor checks no argument, so any field may be null.
	/// </summary>
	public class ReceivedSms
	{
		private string registrationIdentifier;
		private string text;
		private string senderAddress;
		private string destinationAddress;
		
		public ReceivedSms(string registrationIdentifier, string text, string senderAddress, string destinationAddress)
		{
			this.registrationIdentifier = registrationIdentifier;
			this.text = text;
			this.senderAddress = senderAddress;
			this.destinationAddress = destinationAddress;
		}
		
		public string RegistrationIdentifier
		{
			get
			{
				return registrationIdentifier;
			}
			
		}
		
		public string Text
		{
			get
			{
				return text;
			}
			
		}
		
		public string SenderAddress
		{
			get
			{
				return senderAddress;
			}
			
		}
		
		public string DestinationAddress
		{
			get
			{
				return destinationAddress;
			}
			
		}
		
		public override string ToString()
		{
			StringBuilder str = new StringBuilder();
			str.Append("MessageReceiptImpl{");
			str.Append("text='").Append(text).Append('\'');
			str.Append(", senderAddress='").Append(senderAddress).Append('\'');
			str.Append(", destinationAddress='").Append(destinationAddress).Append('\'');
			str.Append(", registrationIdentifier='").Append(registrationIdentifier).Append('\'');
			str.Append('}');
			
			return str.ToString();
		}
	}
}
