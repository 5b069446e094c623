namespace org.csapi.www.schema.parlayx.sms.v1_0 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ReceiveSmsBinding", Namespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/service")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(SmsType))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DeliveryStatusType))]
    public class ReceiveSmsBinding : org.csapi.www.schema.parlayx.common.v1_0.Stub  {
        
        private System.Threading.SendOrPostCallback getReceivedSmsOperationCompleted;
        
        public ReceiveSmsBinding() {
            this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
        }
        
        /// <remarks/>
        public event getReceivedSmsCompletedEventHandler getReceivedSmsCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("ReceiveSms#getReceivedSms", RequestNamespace="http://www.csapi.org/wsdl/parlayx/sms", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/sms")]
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
        public SmsType[] getReceivedSms(string registrationIdentifier) {
            object[] results = this.Invoke("getReceivedSms", new object[] {
                        registrationIdentifier});
            return ((SmsType[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetReceivedSms(string registrationIdentifier, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getReceivedSms", new object[] {
                        registrationIdentifier}, callback, asyncState);
        }
        
        /// <remarks/>
        public SmsType[] EndgetReceivedSms(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SmsType[])(results[0]));
        }
        
        /// <remarks/>
        public void getReceivedSmsAsync(string registrationIdentifier) {
            this.getReceivedSmsAsync(registrationIdentifier, null);
        }
        
        /// <remarks/>
        public void getReceivedSmsAsync(string registrationIdentifier, object userState) {
            if ((this.getReceivedSmsOperationCompleted == null)) {
                this.getReceivedSmsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetReceivedSmsOperationCompleted);
            }
            this.InvokeAsync("getReceivedSms", new object[] {
                        registrationIdentifier}, this.getReceivedSmsOperationCompleted, userState);
        }
        
        private void OngetReceivedSmsOperationCompleted(object arg) {
            if ((this.getReceivedSmsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getReceivedSmsCompleted(this, new getReceivedSmsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getReceivedSmsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getReceivedSmsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public SmsType[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SmsType[])(this.results[0]));
            }
        }
    }
}
