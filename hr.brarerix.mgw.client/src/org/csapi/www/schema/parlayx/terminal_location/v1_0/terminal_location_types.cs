namespace org.csapi.www.schema.parlayx.terminal_location.v1_0 {

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/terminal_location/v1_0")]
	public enum LocationAccuracy {
		Low,
		Medium,
		High,
	}

	public delegate void getLocationCompletedEventHandler(object sender, getLocationCompletedEventArgs e);
}
