namespace org.csapi.www.schema.parlayx.payment.v1_0.service
{
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Schema;
    using System.Web.Services.Description;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="VolumeChargingBinding", Namespace="http://www.csapi.org/wsdl/parlayx/payment/v1_0/service")]
    public class VolumeChargingBinding : org.csapi.www.schema.parlayx.common.v1_0.Stub {
        
        private System.Threading.SendOrPostCallback chargeVolumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback refundVolumeOperationCompleted;
        
        /// <remarks/>
        public event chargeVolumeCompletedEventHandler chargeVolumeCompleted;
        
        /// <remarks/>
        public event getAmountCompletedEventHandler getAmountCompleted;
        
        /// <remarks/>
        public event refundVolumeCompletedEventHandler refundVolumeCompleted;
        
        /// <remarks/>
        public VolumeChargingBinding() {
            this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("VolumeCharging#chargeVolume", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void chargeVolume(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode) {
            this.Invoke("chargeVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText,
                        referenceCode});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginchargeVolume(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("chargeVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText,
                        referenceCode}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndchargeVolume(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void chargeVolumeAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode) {
            this.chargeVolumeAsync(endUserIdentifier, volume, billingText, referenceCode, null);
        }
        
        /// <remarks/>
        public void chargeVolumeAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode, object userState) {
            if ((this.chargeVolumeOperationCompleted == null)) {
                this.chargeVolumeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchargeVolumeOperationCompleted);
            }
            this.InvokeAsync("chargeVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText,
                        referenceCode}, this.chargeVolumeOperationCompleted, userState);
        }
        
        private void OnchargeVolumeOperationCompleted(object arg) {
            if ((this.chargeVolumeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.chargeVolumeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("VolumeCharging#getAmount", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public decimal getAmount(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume) {
            object[] results = this.Invoke("getAmount", new object[] {
                        endUserIdentifier,
                        volume});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAmount(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAmount", new object[] {
                        endUserIdentifier,
                        volume}, callback, asyncState);
        }
        
        /// <remarks/>
        public decimal EndgetAmount(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public void getAmountAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume) {
            this.getAmountAsync(endUserIdentifier, volume, null);
        }
        
        /// <remarks/>
        public void getAmountAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, object userState) {
            if ((this.getAmountOperationCompleted == null)) {
                this.getAmountOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAmountOperationCompleted);
            }
            this.InvokeAsync("getAmount", new object[] {
                        endUserIdentifier,
                        volume}, this.getAmountOperationCompleted, userState);
        }
        
        private void OngetAmountOperationCompleted(object arg) {
            if ((this.getAmountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAmountCompleted(this, new getAmountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("VolumeCharging#refundVolume", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void refundVolume(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode) {
            this.Invoke("refundVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText,
                        referenceCode});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginrefundVolume(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("refundVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText,
                        referenceCode}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndrefundVolume(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void refundVolumeAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode) {
            this.refundVolumeAsync(endUserIdentifier, volume, billingText, referenceCode, null);
        }
        
        /// <remarks/>
        public void refundVolumeAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, long volume, string billingText, string referenceCode, object userState) {
            if ((this.refundVolumeOperationCompleted == null)) {
                this.refundVolumeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrefundVolumeOperationCompleted);
            }
            this.InvokeAsync("refundVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText,
                        referenceCode}, this.refundVolumeOperationCompleted, userState);
        }
        
        private void OnrefundVolumeOperationCompleted(object arg) {
            if ((this.refundVolumeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.refundVolumeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.Web.Services.WebServiceBindingAttribute(Name="AmountChargingBinding", Namespace="http://www.csapi.org/wsdl/parlayx/payment/v1_0/service")]
    public class AmountChargingBinding : org.csapi.www.schema.parlayx.common.v1_0.Stub {
        
        private System.Threading.SendOrPostCallback chargeAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback refundAmountOperationCompleted;
        
        /// <remarks/>
        public event chargeAmountCompletedEventHandler chargeAmountCompleted;
        
        /// <remarks/>
        public event refundAmountCompletedEventHandler refundAmountCompleted;
        
        /// <remarks/>
        public AmountChargingBinding() {
            this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("AmountCharging#chargeAmount", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void chargeAmount(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode) {
            this.Invoke("chargeAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText,
                        referenceCode});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginchargeAmount(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("chargeAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText,
                        referenceCode}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndchargeAmount(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void chargeAmountAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode) {
            this.chargeAmountAsync(endUserIdentifier, amount, billingText, referenceCode, null);
        }
        
        /// <remarks/>
        public void chargeAmountAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode, object userState) {
            if ((this.chargeAmountOperationCompleted == null)) {
                this.chargeAmountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchargeAmountOperationCompleted);
            }
            this.InvokeAsync("chargeAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText,
                        referenceCode}, this.chargeAmountOperationCompleted, userState);
        }
        
        private void OnchargeAmountOperationCompleted(object arg) {
            if ((this.chargeAmountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.chargeAmountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("AmountCharging#refundAmount", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void refundAmount(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode) {
            this.Invoke("refundAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText,
                        referenceCode});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginrefundAmount(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("refundAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText,
                        referenceCode}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndrefundAmount(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void refundAmountAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode) {
            this.refundAmountAsync(endUserIdentifier, amount, billingText, referenceCode, null);
        }
        
        /// <remarks/>
        public void refundAmountAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier, decimal amount, string billingText, string referenceCode, object userState) {
            if ((this.refundAmountOperationCompleted == null)) {
                this.refundAmountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrefundAmountOperationCompleted);
            }
            this.InvokeAsync("refundAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText,
                        referenceCode}, this.refundAmountOperationCompleted, userState);
        }
        
        private void OnrefundAmountOperationCompleted(object arg) {
            if ((this.refundAmountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.refundAmountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
