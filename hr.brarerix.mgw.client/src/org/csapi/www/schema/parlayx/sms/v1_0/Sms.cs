using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using org.csapi.www.schema.parlayx.common.v1_0;

namespace org.csapi.www.schema.parlayx.sms.v1_0 {
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[WebServiceBindingAttribute(Name="SendSmsExtensionBinding", Namespace="http://daldetia.hr/wsdl/parlayx/sms/v1_0/service")]
    [SoapInclude(typeof(SmsType))]
    [SoapInclude(typeof(DeliveryStatusType))]
    public class SendSmsExtensionBinding : org.csapi.www.schema.parlayx.common.v1_0.Stub {
        
        private System.Threading.SendOrPostCallback sendSmsOperationCompleted;
        
        private sendSmsCompletedEventHandler1 sendSmsCompletedEvent;
        
        /// <remarks/>
        public SendSmsExtensionBinding() {
            this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
        }
        
        /// <remarks/>
        public event sendSmsCompletedEventHandler1 sendSmsCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.sendSmsCompletedEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.sendSmsCompletedEvent -= value;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("SendSms#sendSms", RequestNamespace="http://www.csapi.org/wsdl/parlayx/sms", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/sms")]
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
        public SendResultType sendSms(EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message) {
            object[] results = this.Invoke("sendSms", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        message});
            return ((SendResultType)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsendSms(EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("sendSms", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        message}, callback, asyncState);
        }
        
        /// <remarks/>
        public SendResultType EndsendSms(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SendResultType)(results[0]));
        }
        
        /// <remarks/>
        public void sendSmsAsync(EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message) {
            this.sendSmsAsync(destinationAddressSet, senderName, charging, message, null);
        }
        
        /// <remarks/>
        public void sendSmsAsync(EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message, object userState) {
            if ((this.sendSmsOperationCompleted == null)) {
                this.sendSmsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendSmsOperationCompleted);
            }
            this.InvokeAsync("sendSms", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        message}, this.sendSmsOperationCompleted, userState);
        }
        
        private void OnsendSmsOperationCompleted(object arg) {
            if ((this.sendSmsCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendSmsCompletedEvent(this, new sendSmsCompletedEventArgs1(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://daldetia.hr/schema/parlayx/common/v1_0")]
    public class SendResultType {
        
        private string requestIdentifierField;
		
        private int countField;
		
        public string requestIdentifier {
            get {
                return this.requestIdentifierField;
            }
            set {
                this.requestIdentifierField = value;
            }
        }
        
        public int count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sendSmsCompletedEventArgs1 : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal sendSmsCompletedEventArgs1(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public SendResultType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SendResultType)(this.results[0]));
            }
        }
    }
}
