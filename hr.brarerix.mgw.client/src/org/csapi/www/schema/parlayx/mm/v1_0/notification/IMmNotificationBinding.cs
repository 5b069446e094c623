namespace org.csapi.www.schema.parlayx.mm.v1_0.notification {

	/// <remarks/>
	[System.Web.Services.WebServiceBindingAttribute(Name="MmNotificationBinding", Namespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification")]
	public interface IMmNotificationBinding {

		/// <remarks/>
		[System.Web.Services.WebMethodAttribute()]
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("MmNotification#notifyMessageReception", RequestNamespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/notification")]
		void notifyMessageReception(string registrationIdentifier, org.csapi.www.schema.parlayx.mm.v1_0.MessageRef messageRef);
	}

	/// <remarks/>
	[System.Web.Services.WebServiceBindingAttribute(Name="NotificationExtensionBinding", Namespace="http://mgw-vendor.example/wsdl/parlayx/v1_0/notification")]
	public interface INotificationExtensionBinding {

		/// <remarks/>
		[System.Web.Services.WebMethodAttribute()]
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("NotificationExtension#notifyLongSmsReception", RequestNamespace="http://mgw-vendor.example/wsdl/parlayx/v1_0/notification", ResponseNamespace="http://mgw-vendor.example/wsdl/parlayx/v1_0/notification")]
		void notifyLongSmsReception(string registrationIdentifier, string smsServiceActivationNumber, string senderAddress, string message, int sarMsgRefNum, int sarTotalSegments, int sarSegmentSeqNum);
	}
}
