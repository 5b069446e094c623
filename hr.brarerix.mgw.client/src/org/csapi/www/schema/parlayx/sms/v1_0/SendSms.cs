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
    [System.Web.Services.WebServiceBindingAttribute(Name="SendSmsBinding", Namespace="http://www.csapi.org/wsdl/parlayx/sms/v1_0/service")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(SmsType))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DeliveryStatusType))]
    public class SendSmsBinding : org.csapi.www.schema.parlayx.common.v1_0.Stub  {
        
        private System.Threading.SendOrPostCallback sendSmsOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendSmsLogoOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendSmsRingToneOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSmsDeliveryStatusOperationCompleted;
        
        public SendSmsBinding() {
            this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
        }
        
        /// <remarks/>
        public event sendSmsCompletedEventHandler sendSmsCompleted;
        
        /// <remarks/>
        public event sendSmsLogoCompletedEventHandler sendSmsLogoCompleted;
        
        /// <remarks/>
        public event sendSmsRingToneCompletedEventHandler sendSmsRingToneCompleted;
        
        /// <remarks/>
        public event getSmsDeliveryStatusCompletedEventHandler getSmsDeliveryStatusCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("SendSms#sendSms", RequestNamespace="http://www.csapi.org/wsdl/parlayx/sms", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/sms")]
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
        public string sendSms(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message) {
            object[] results = this.Invoke("sendSms", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        message});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsendSms(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("sendSms", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        message}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndsendSms(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void sendSmsAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message) {
            this.sendSmsAsync(destinationAddressSet, senderName, charging, message, null);
        }
        
        /// <remarks/>
        public void sendSmsAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string message, object userState) {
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
            if ((this.sendSmsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendSmsCompleted(this, new sendSmsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("SendSms#sendSmsLogo", RequestNamespace="http://www.csapi.org/wsdl/parlayx/sms", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/sms")]
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
        public string sendSmsLogo(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")] byte[] image, SmsFormat smsFormat) {
            object[] results = this.Invoke("sendSmsLogo", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        image,
                        smsFormat});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsendSmsLogo(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, byte[] image, SmsFormat smsFormat, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("sendSmsLogo", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        image,
                        smsFormat}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndsendSmsLogo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void sendSmsLogoAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, byte[] image, SmsFormat smsFormat) {
            this.sendSmsLogoAsync(destinationAddressSet, senderName, charging, image, smsFormat, null);
        }
        
        /// <remarks/>
        public void sendSmsLogoAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, byte[] image, SmsFormat smsFormat, object userState) {
            if ((this.sendSmsLogoOperationCompleted == null)) {
                this.sendSmsLogoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendSmsLogoOperationCompleted);
            }
            this.InvokeAsync("sendSmsLogo", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        image,
                        smsFormat}, this.sendSmsLogoOperationCompleted, userState);
        }
        
        private void OnsendSmsLogoOperationCompleted(object arg) {
            if ((this.sendSmsLogoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendSmsLogoCompleted(this, new sendSmsLogoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("SendSms#sendSmsRingTone", RequestNamespace="http://www.csapi.org/wsdl/parlayx/sms", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/sms")]
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
        public string sendSmsRingTone(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string ringtone, SmsFormat smsFormat) {
            object[] results = this.Invoke("sendSmsRingTone", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        ringtone,
                        smsFormat});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsendSmsRingTone(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string ringtone, SmsFormat smsFormat, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("sendSmsRingTone", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        ringtone,
                        smsFormat}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndsendSmsRingTone(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void sendSmsRingToneAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string ringtone, SmsFormat smsFormat) {
            this.sendSmsRingToneAsync(destinationAddressSet, senderName, charging, ringtone, smsFormat, null);
        }
        
        /// <remarks/>
        public void sendSmsRingToneAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] destinationAddressSet, string senderName, string charging, string ringtone, SmsFormat smsFormat, object userState) {
            if ((this.sendSmsRingToneOperationCompleted == null)) {
                this.sendSmsRingToneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendSmsRingToneOperationCompleted);
            }
            this.InvokeAsync("sendSmsRingTone", new object[] {
                        destinationAddressSet,
                        senderName,
                        charging,
                        ringtone,
                        smsFormat}, this.sendSmsRingToneOperationCompleted, userState);
        }
        
        private void OnsendSmsRingToneOperationCompleted(object arg) {
            if ((this.sendSmsRingToneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendSmsRingToneCompleted(this, new sendSmsRingToneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("SendSms#getSmsDeliveryStatus", RequestNamespace="http://www.csapi.org/wsdl/parlayx/sms", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/sms")]
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
        public DeliveryStatusType[] getSmsDeliveryStatus(string requestIdentifier) {
            object[] results = this.Invoke("getSmsDeliveryStatus", new object[] {
                        requestIdentifier});
            return ((DeliveryStatusType[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetSmsDeliveryStatus(string requestIdentifier, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSmsDeliveryStatus", new object[] {
                        requestIdentifier}, callback, asyncState);
        }
        
        /// <remarks/>
        public DeliveryStatusType[] EndgetSmsDeliveryStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DeliveryStatusType[])(results[0]));
        }
        
        /// <remarks/>
        public void getSmsDeliveryStatusAsync(string requestIdentifier) {
            this.getSmsDeliveryStatusAsync(requestIdentifier, null);
        }
        
        /// <remarks/>
        public void getSmsDeliveryStatusAsync(string requestIdentifier, object userState) {
            if ((this.getSmsDeliveryStatusOperationCompleted == null)) {
                this.getSmsDeliveryStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSmsDeliveryStatusOperationCompleted);
            }
            this.InvokeAsync("getSmsDeliveryStatus", new object[] {
                        requestIdentifier}, this.getSmsDeliveryStatusOperationCompleted, userState);
        }
        
        private void OngetSmsDeliveryStatusOperationCompleted(object arg) {
            if ((this.getSmsDeliveryStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSmsDeliveryStatusCompleted(this, new getSmsDeliveryStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/sms/v1_0")]
    public class SmsType {
        
        private string messageField;
        
        private org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier senderAddressField;
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier senderAddress {
            get {
                return this.senderAddressField;
            }
            set {
                this.senderAddressField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/sms/v1_0")]
    public class DeliveryStatusType {
        
        private org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier destinationAddressField;
        
        private DeliveryStatus deliveryStatusField;
        
        /// <remarks/>
        public org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier destinationAddress {
            get {
                return this.destinationAddressField;
            }
            set {
                this.destinationAddressField = value;
            }
        }
        
        /// <remarks/>
        public DeliveryStatus deliveryStatus {
            get {
                return this.deliveryStatusField;
            }
            set {
                this.deliveryStatusField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sendSmsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendSmsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sendSmsLogoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendSmsLogoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sendSmsRingToneCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendSmsRingToneCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSmsDeliveryStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getSmsDeliveryStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DeliveryStatusType[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DeliveryStatusType[])(this.results[0]));
            }
        }
    }
}
