namespace org.csapi.www.schema.parlayx.sms.v1_0 {

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/sms/v1_0")]
	public enum DeliveryStatus {
		Delivered,
		DeliveryUncertain,
		DeliveryImpossible,
		MessageWaiting,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/sms/v1_0")]
	public enum SmsFormat {
		Ems,
		SmartMessaging,
	}

	public delegate void sendSmsCompletedEventHandler(object sender, sendSmsCompletedEventArgs e);

	public delegate void sendSmsLogoCompletedEventHandler(object sender, sendSmsLogoCompletedEventArgs e);

	public delegate void sendSmsRingToneCompletedEventHandler(object sender, sendSmsRingToneCompletedEventArgs e);

	public delegate void getSmsDeliveryStatusCompletedEventHandler(object sender, getSmsDeliveryStatusCompletedEventArgs e);

	public delegate void getReceivedSmsCompletedEventHandler(object sender, getReceivedSmsCompletedEventArgs e);

	public delegate void sendSmsCompletedEventHandler1(object sender, sendSmsCompletedEventArgs1 e);
}
