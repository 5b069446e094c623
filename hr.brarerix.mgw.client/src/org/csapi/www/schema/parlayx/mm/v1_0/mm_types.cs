namespace org.csapi.www.schema.parlayx.mm.v1_0 {

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/mm/v1_0")]
	public enum MessagePriority {
		Default,
		Low,
		Normal,
		High,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/mm/v1_0")]
	public enum DeliveryStatus {
		Delivered,
		DeliveryUncertain,
		DeliveryImpossible,
		MessageWaiting,
	}

	public delegate void sendMessageCompletedEventHandler(object sender, sendMessageCompletedEventArgs e);

	public delegate void getMessageDeliveryStatusCompletedEventHandler(object sender, getMessageDeliveryStatusCompletedEventArgs e);

	public delegate void getReceivedMessagesCompletedEventHandler(object sender, getReceivedMessagesCompletedEventArgs e);

	public delegate void getMessageURIsCompletedEventHandler(object sender, getMessageURIsCompletedEventArgs e);

	public delegate void getMessageCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
