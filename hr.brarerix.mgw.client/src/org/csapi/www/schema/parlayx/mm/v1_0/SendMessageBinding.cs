using System;
using org.csapi.www.schema.parlayx.mm.v1_0;
using org.csapi.www.schema.parlayx.common.v1_0;

namespace org.csapi.www.schema.parlayx.mm.v1_0 {


using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="SendMessageBinding", Namespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/service")]
[System.Xml.Serialization.SoapIncludeAttribute(typeof(DeliveryStatusType))]
[System.Xml.Serialization.SoapIncludeAttribute(typeof(MessageRef))]
public class SendMessageBinding : org.csapi.www.schema.parlayx.common.v1_0.Stub {
    
    private System.Threading.SendOrPostCallback sendMessageOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMessageDeliveryStatusOperationCompleted;
    
    private sendMessageCompletedEventHandler sendMessageCompletedEvent;
    
    private getMessageDeliveryStatusCompletedEventHandler getMessageDeliveryStatusCompletedEvent;
    
    /// <remarks/>
    public SendMessageBinding() {
        this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
    }
    
    /// <remarks/>
    public event sendMessageCompletedEventHandler sendMessageCompleted {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add {
            this.sendMessageCompletedEvent += value;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove {
            this.sendMessageCompletedEvent -= value;
        }
    }
    
    /// <remarks/>
    public event getMessageDeliveryStatusCompletedEventHandler getMessageDeliveryStatusCompleted {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add {
            this.getMessageDeliveryStatusCompletedEvent += value;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove {
            this.getMessageDeliveryStatusCompletedEvent -= value;
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("SendMessage#sendMessage", RequestNamespace="http://www.csapi.org/wsdl/parlayx/mm", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/mm")]
    [return: System.Xml.Serialization.SoapElementAttribute("result")]
    public string sendMessage(EndUserIdentifier[] destinationAddressSet, string senderAddress, string subject, MessagePriority priority, string charging) {
        object[] results = this.Invoke("sendMessage", new object[] {
                    destinationAddressSet,
                    senderAddress,
                    subject,
                    priority,
                    charging});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginsendMessage(EndUserIdentifier[] destinationAddressSet, string senderAddress, string subject, MessagePriority priority, string charging, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("sendMessage", new object[] {
                    destinationAddressSet,
                    senderAddress,
                    subject,
                    priority,
                    charging}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndsendMessage(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void sendMessageAsync(EndUserIdentifier[] destinationAddressSet, string senderAddress, string subject, MessagePriority priority, string charging) {
        this.sendMessageAsync(destinationAddressSet, senderAddress, subject, priority, charging, null);
    }
    
    /// <remarks/>
    public void sendMessageAsync(EndUserIdentifier[] destinationAddressSet, string senderAddress, string subject, MessagePriority priority, string charging, object userState) {
        if ((this.sendMessageOperationCompleted == null)) {
            this.sendMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendMessageOperationCompleted);
        }
        this.InvokeAsync("sendMessage", new object[] {
                    destinationAddressSet,
                    senderAddress,
                    subject,
                    priority,
                    charging}, this.sendMessageOperationCompleted, userState);
    }
    
    private void OnsendMessageOperationCompleted(object arg) {
        if ((this.sendMessageCompletedEvent != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.sendMessageCompletedEvent(this, new sendMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("SendMessage#getMessageDeliveryStatus", RequestNamespace="http://www.csapi.org/wsdl/parlayx/mm", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/mm")]
    [return: System.Xml.Serialization.SoapElementAttribute("result")]
    public DeliveryStatusType[] getMessageDeliveryStatus(string requestIdentifier) {
        object[] results = this.Invoke("getMessageDeliveryStatus", new object[] {
                    requestIdentifier});
        return ((DeliveryStatusType[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetMessageDeliveryStatus(string requestIdentifier, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getMessageDeliveryStatus", new object[] {
                    requestIdentifier}, callback, asyncState);
    }
    
    /// <remarks/>
    public DeliveryStatusType[] EndgetMessageDeliveryStatus(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((DeliveryStatusType[])(results[0]));
    }
    
    /// <remarks/>
    public void getMessageDeliveryStatusAsync(string requestIdentifier) {
        this.getMessageDeliveryStatusAsync(requestIdentifier, null);
    }
    
    /// <remarks/>
    public void getMessageDeliveryStatusAsync(string requestIdentifier, object userState) {
        if ((this.getMessageDeliveryStatusOperationCompleted == null)) {
            this.getMessageDeliveryStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMessageDeliveryStatusOperationCompleted);
        }
        this.InvokeAsync("getMessageDeliveryStatus", new object[] {
                    requestIdentifier}, this.getMessageDeliveryStatusOperationCompleted, userState);
    }
    
    private void OngetMessageDeliveryStatusOperationCompleted(object arg) {
        if ((this.getMessageDeliveryStatusCompletedEvent != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getMessageDeliveryStatusCompletedEvent(this, new getMessageDeliveryStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
    }
}
