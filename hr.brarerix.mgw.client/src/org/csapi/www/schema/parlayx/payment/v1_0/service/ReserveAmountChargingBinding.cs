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
    [WebServiceBinding(Name="ReserveAmountChargingBinding", Namespace="http://www.csapi.org/wsdl/parlayx/payment/v1_0/service")]
    public class ReserveAmountChargingBinding : Stub {
        
        private System.Threading.SendOrPostCallback reserveAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback reserveAdditionalAmountOperationCompleted;
        
        private System.Threading.SendOrPostCallback chargeReservationOperationCompleted;
        
        private System.Threading.SendOrPostCallback releaseReservationOperationCompleted;
        
        /// <remarks/>
        public ReserveAmountChargingBinding() {
            this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
        }

        /// <remarks/>
        public event reserveAmountCompletedEventHandler reserveAmountCompleted;

        /// <remarks/>
        public event reserveAdditionalAmountCompletedEventHandler reserveAdditionalAmountCompleted;

        /// <remarks/>
        public event chargeReservationCompletedEventHandler chargeReservationCompleted;

        /// <remarks/>
        public event releaseReservationCompletedEventHandler releaseReservationCompleted;

        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveAmountCharging#reserveAmount", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        [return: SoapElementAttribute("result")]
        public string reserveAmount(EndUserIdentifier endUserIdentifier, decimal amount, string billingText) {
            object[] results = this.Invoke("reserveAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginreserveAmount(EndUserIdentifier endUserIdentifier, decimal amount, string billingText, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("reserveAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText}, callback, asyncState);
        }

        /// <remarks/>
        public string EndreserveAmount(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void reserveAmountAsync(EndUserIdentifier endUserIdentifier, decimal amount, string billingText) {
            this.reserveAmountAsync(endUserIdentifier, amount, billingText, null);
        }

        /// <remarks/>
        public void reserveAmountAsync(EndUserIdentifier endUserIdentifier, decimal amount, string billingText, object userState) {
            if ((this.reserveAmountOperationCompleted == null)) {
                this.reserveAmountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreserveAmountOperationCompleted);
            }
            this.InvokeAsync("reserveAmount", new object[] {
                        endUserIdentifier,
                        amount,
                        billingText}, this.reserveAmountOperationCompleted, userState);
        }

        private void OnreserveAmountOperationCompleted(object arg) {
            if ((this.reserveAmountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.reserveAmountCompleted(this, new reserveAmountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveAmountCharging#reserveAdditionalAmount", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void reserveAdditionalAmount(string reservationIdentifier, decimal amount, string billingText) {
            this.Invoke("reserveAdditionalAmount", new object[] {
                        reservationIdentifier,
                        amount,
                        billingText});
        }

        /// <remarks/>
        public System.IAsyncResult BeginreserveAdditionalAmount(string reservationIdentifier, decimal amount, string billingText, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("reserveAdditionalAmount", new object[] {
                        reservationIdentifier,
                        amount,
                        billingText}, callback, asyncState);
        }

        /// <remarks/>
        public void EndreserveAdditionalAmount(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <remarks/>
        public void reserveAdditionalAmountAsync(string reservationIdentifier, decimal amount, string billingText) {
            this.reserveAdditionalAmountAsync(reservationIdentifier, amount, billingText, null);
        }

        /// <remarks/>
        public void reserveAdditionalAmountAsync(string reservationIdentifier, decimal amount, string billingText, object userState) {
            if ((this.reserveAdditionalAmountOperationCompleted == null)) {
                this.reserveAdditionalAmountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreserveAdditionalAmountOperationCompleted);
            }
            this.InvokeAsync("reserveAdditionalAmount", new object[] {
                        reservationIdentifier,
                        amount,
                        billingText}, this.reserveAdditionalAmountOperationCompleted, userState);
        }

        private void OnreserveAdditionalAmountOperationCompleted(object arg) {
            if ((this.reserveAdditionalAmountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.reserveAdditionalAmountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapRpcMethodAttribute("ReserveAmountCharging#chargeReservation", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
        public void chargeReservation(string reservationIdentifier, decimal amount, string billingText, string referenceCode) {
            this.Invoke("chargeReservation", new object[] {
                        reservationIdentifier,
                        amount,
                        billingText,
                        referenceCode});
        }

        /// <remarks/>
        public System.IAsyncResult BeginchargeReservation(string reservationIdentifier, decimal amount, string billingText, string referenceCode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("chargeReservation", new object[] {
                        reservationIdentifier,
                        amount,
                        billingText,
                        referenceCode}, callback, asyncState);
        }

        /// <remarks/>
        public void EndchargeReservation(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <remarks/>
        public void chargeReservationAsync(string reservationIdentifier, decimal amount, string billingText, string referenceCode) {
            this.chargeReservationAsync(reservationIdentifier, amount, billingText, referenceCode, null);
        }

        /// <remarks/>
        public void chargeReservationAsync(string reservationIdentifier, decimal amount, string billingText, string referenceCode, object userState) {
            if ((this.chargeReservationOperationCompleted == null)) {
                this.chargeReservationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchargeReservationOperationCompleted);
            }
            this.InvokeAsync("chargeReservation", new object[] {
                        reservationIdentifier,
                        amount,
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
        [SoapRpcMethodAttribute("ReserveAmountCharging#releaseReservation", RequestNamespace="http://www.csapi.org/wsdl/parlayx/payment", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/payment")]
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
