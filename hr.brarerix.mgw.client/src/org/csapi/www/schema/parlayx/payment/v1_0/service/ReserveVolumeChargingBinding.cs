using System;
using System.Web.Services;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services.Protocols;
using System.CodeDom.Compiler;
using org.csapi.www.schema.parlayx.common.v1_0;
namespace org.csapi.www.schema.parlayx.payment.v1_0.service {
    
    /// <remarks/>
    [GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBinding(Name="ReserveVolumeChargingBinding", Namespace="http://www.csapi.org/wsdl/parlayx/payment/v1_0/service")]
    public class ReserveVolumeChargingBinding : Stub {
        
        private System.Threading.SendOrPostCallback getAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback reserveVolumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback reserveAdditionalVolumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback chargeReservationOperationCompleted;
        
        private System.Threading.SendOrPostCallback releaseReservationOperationCompleted;
        
        /// <remarks/>
        public ReserveVolumeChargingBinding() {
            this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
        }

        /// <remarks/>
        public event getAmountCompletedEventHandler getAmountCompleted;

        /// <remarks/>
        public event reserveVolumeCompletedEventHandler reserveVolumeCompleted;

        /// <remarks/>
        public event reserveAdditionalVolumeCompletedEventHandler reserveAdditionalVolumeCompleted;

        /// <remarks/>
        public event chargeReservationCompletedEventHandler1 chargeReservationCompleted;

        /// <remarks/>
        public event releaseReservationCompletedEventHandler releaseReservationCompleted;

        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveVolumeCharging#getAmount", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        [return: SoapElementAttribute("result")]
        public decimal getAmount(EndUserIdentifier endUserIdentifier, long volume) {
            object[] results = this.Invoke("getAmount", new object[] {
                        endUserIdentifier,
                        volume});
            return ((decimal)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetAmount(EndUserIdentifier endUserIdentifier, long volume, System.AsyncCallback callback, object asyncState) {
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
        public void getAmountAsync(EndUserIdentifier endUserIdentifier, long volume) {
            this.getAmountAsync(endUserIdentifier, volume, null);
        }

        /// <remarks/>
        public void getAmountAsync(EndUserIdentifier endUserIdentifier, long volume, object userState) {
            if ((this.getAmountOperationCompleted == null)) {
                this.getAmountOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAmountOperationCompleted);
            }
            this.InvokeAsync("getAmount", new object[] {
                        endUserIdentifier,
                        volume}, this.getAmountOperationCompleted, userState);
        }

        private void OngetAmountOperationCompleted(object arg) {
            if ((this.getAmountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.getAmountCompleted(this, new getAmountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveVolumeCharging#reserveVolume", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        [return: SoapElementAttribute("result")]
        public string reserveVolume(EndUserIdentifier endUserIdentifier, long volume, string billingText) {
            object[] results = this.Invoke("reserveVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginreserveVolume(EndUserIdentifier endUserIdentifier, long volume, string billingText, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("reserveVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText}, callback, asyncState);
        }

        /// <remarks/>
        public string EndreserveVolume(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void reserveVolumeAsync(EndUserIdentifier endUserIdentifier, long volume, string billingText) {
            this.reserveVolumeAsync(endUserIdentifier, volume, billingText, null);
        }

        /// <remarks/>
        public void reserveVolumeAsync(EndUserIdentifier endUserIdentifier, long volume, string billingText, object userState) {
            if ((this.reserveVolumeOperationCompleted == null)) {
                this.reserveVolumeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreserveVolumeOperationCompleted);
            }
            this.InvokeAsync("reserveVolume", new object[] {
                        endUserIdentifier,
                        volume,
                        billingText}, this.reserveVolumeOperationCompleted, userState);
        }

        private void OnreserveVolumeOperationCompleted(object arg) {
            if ((this.reserveVolumeCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.reserveVolumeCompleted(this, new reserveVolumeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveVolumeCharging#reserveAdditionalVolume", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void reserveAdditionalVolume(string reservationIdentifier, long volume, string billingText) {
            this.Invoke("reserveAdditionalVolume", new object[] {
                        reservationIdentifier,
                        volume,
                        billingText});
        }

        /// <remarks/>
        public System.IAsyncResult BeginreserveAdditionalVolume(string reservationIdentifier, long volume, string billingText, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("reserveAdditionalVolume", new object[] {
                        reservationIdentifier,
                        volume,
                        billingText}, callback, asyncState);
        }

        /// <remarks/>
        public void EndreserveAdditionalVolume(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <remarks/>
        public void reserveAdditionalVolumeAsync(string reservationIdentifier, long volume, string billingText) {
            this.reserveAdditionalVolumeAsync(reservationIdentifier, volume, billingText, null);
        }

        /// <remarks/>
        public void reserveAdditionalVolumeAsync(string reservationIdentifier, long volume, string billingText, object userState) {
            if ((this.reserveAdditionalVolumeOperationCompleted == null)) {
                this.reserveAdditionalVolumeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreserveAdditionalVolumeOperationCompleted);
            }
            this.InvokeAsync("reserveAdditionalVolume", new object[] {
                        reservationIdentifier,
                        volume,
                        billingText}, this.reserveAdditionalVolumeOperationCompleted, userState);
        }

        private void OnreserveAdditionalVolumeOperationCompleted(object arg) {
            if ((this.reserveAdditionalVolumeCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.reserveAdditionalVolumeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveVolumeCharging#chargeReservation", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void chargeReservation(string reservationIdentifier, long volume, string billingText, string referenceCode) {
            this.Invoke("chargeReservation", new object[] {
                        reservationIdentifier,
                        volume,
                        billingText,
                        referenceCode});
        }

        /// <remarks/>
        public System.IAsyncResult BeginchargeReservation(string reservationIdentifier, long volume, string billingText, string referenceCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("chargeReservation", new object[] {
                        reservationIdentifier,
                        volume,
                        billingText,
                        referenceCode}, callback, asyncState);
        }

        /// <remarks/>
        public void EndchargeReservation(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <remarks/>
        public void chargeReservationAsync(string reservationIdentifier, long volume, string billingText, string referenceCode) {
            this.chargeReservationAsync(reservationIdentifier, volume, billingText, referenceCode, null);
        }

        /// <remarks/>
        public void chargeReservationAsync(string reservationIdentifier, long volume, string billingText, string referenceCode, object userState) {
            if ((this.chargeReservationOperationCompleted == null)) {
                this.chargeReservationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchargeReservationOperationCompleted);
            }
            this.InvokeAsync("chargeReservation", new object[] {
                        reservationIdentifier,
                        volume,
                        billingText,
                        referenceCode}, this.chargeReservationOperationCompleted, userState);
        }

        private void OnchargeReservationOperationCompleted(object arg) {
            if ((this.chargeReservationCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.chargeReservationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveVolumeCharging#releaseReservation", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void releaseReservation(string reservationIdentifier) {
            this.Invoke("releaseReservation", new object[] {
                        reservationIdentifier});
        }

        /// <remarks/>
        public System.IAsyncResult BeginreleaseReservation(string reservationIdentifier, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("releaseReservation", new object[] {
                        reservationIdentifier}, callback, asyncState);
        }

        /// <remarks/>
        public void EndreleaseReservation(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <remarks/>
        public void releaseReservationAsync(string reservationIdentifier) {
            this.releaseReservationAsync(reservationIdentifier, null);
        }

        /// <remarks/>
        public void releaseReservationAsync(string reservationIdentifier, object userState) {
            if ((this.releaseReservationOperationCompleted == null)) {
                this.releaseReservationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreleaseReservationOperationCompleted);
            }
            this.InvokeAsync("releaseReservation", new object[] {
                        reservationIdentifier}, this.releaseReservationOperationCompleted, userState);
        }

        private void OnreleaseReservationOperationCompleted(object arg) {
            if ((this.releaseReservationCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.releaseReservationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
