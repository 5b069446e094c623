namespace org.csapi.www.schema.parlayx.sms.v1_0.notification {

	/// <remarks/>
	[System.Web.Services.WebServiceBindingAttribute(Name="SmsNotificationBinding", Namespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification")]
	public interface ISmsNotificationBinding {

		/// <remarks/>
		[System.Web.Services.WebMethodAttribute()]
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("SmsNotification#notifySmsReception", RequestNamespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/notification")]
		void notifySmsReception(string registrationIdentifier, string smsServiceActivationNumber, org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier senderAddress, string message);
	}
}
