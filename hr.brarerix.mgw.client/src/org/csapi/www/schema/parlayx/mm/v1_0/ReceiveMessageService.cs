namespace org.csapi.www.schema.parlayx.mm.v1_0
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="ReceiveMessageBinding", Namespace="http://www.csapi.org/wsdl/parlayx/mm/v1_0/service")]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(DeliveryStatusType))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(MessageRef))]
	public class ReceiveMessageBinding : org.csapi.www.schema.parlayx.common.v1_0.Stub {

		private System.Threading.SendOrPostCallback getReceivedMessagesOperationCompleted;

		private System.Threading.SendOrPostCallback getMessageURIsOperationCompleted;

		private System.Threading.SendOrPostCallback getMessageOperationCompleted;

		private getReceivedMessagesCompletedEventHandler getReceivedMessagesCompletedEvent;

		private getMessageURIsCompletedEventHandler getMessageURIsCompletedEvent;

		private getMessageCompletedEventHandler getMessageCompletedEvent;

		/// <remarks/>
		public ReceiveMessageBinding() {
			this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
		}

		/// <remarks/>
		public event getReceivedMessagesCompletedEventHandler getReceivedMessagesCompleted {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getReceivedMessagesCompletedEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getReceivedMessagesCompletedEvent -= value;
			}
		}
		
		/// <remarks/>
		public event getMessageURIsCompletedEventHandler getMessageURIsCompleted {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getMessageURIsCompletedEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getMessageURIsCompletedEvent -= value;
			}
		}
		
		/// <remarks/>
		public event getMessageCompletedEventHandler getMessageCompleted {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.getMessageCompletedEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.getMessageCompletedEvent -= value;
			}
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("ReceiveMessage#getReceivedMessages", RequestNamespace="http://www.csapi.org/wsdl/parlayx/mm", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/mm")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public MessageRef[] getReceivedMessages(string registrationIdentifier, MessagePriority priority) {
			object[] results = this.Invoke("getReceivedMessages", new object[] {
			registrationIdentifier,
			priority});
			return ((MessageRef[])(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BegingetReceivedMessages(string registrationIdentifier, MessagePriority priority, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getReceivedMessages", new object[] {
			registrationIdentifier,
			priority}, callback, asyncState);
		}
		
		/// <remarks/>
		public MessageRef[] EndgetReceivedMessages(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((MessageRef[])(results[0]));
		}
		
		/// <remarks/>
		public void getReceivedMessagesAsync(string registrationIdentifier, MessagePriority priority) {
			this.getReceivedMessagesAsync(registrationIdentifier, priority, null);
		}
		
		/// <remarks/>
		public void getReceivedMessagesAsync(string registrationIdentifier, MessagePriority priority, object userState) {
			if ((this.getReceivedMessagesOperationCompleted == null)) {
				this.getReceivedMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetReceivedMessagesOperationCompleted);
			}
			this.InvokeAsync("getReceivedMessages", new object[] {
			registrationIdentifier,
			priority}, this.getReceivedMessagesOperationCompleted, userState);
		}
		
		private void OngetReceivedMessagesOperationCompleted(object arg) {
			if ((this.getReceivedMessagesCompletedEvent != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getReceivedMessagesCompletedEvent(this, new getReceivedMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("ReceiveMessage#getMessageURIs", RequestNamespace="http://www.csapi.org/wsdl/parlayx/mm", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/mm")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public MessageURI getMessageURIs(string messageRefIdentifier) {
			object[] results = this.Invoke("getMessageURIs", new object[] {
			messageRefIdentifier});
			return ((MessageURI)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BegingetMessageURIs(string messageRefIdentifier, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getMessageURIs", new object[] {
			messageRefIdentifier}, callback, asyncState);
		}
		
		/// <remarks/>
		public MessageURI EndgetMessageURIs(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((MessageURI)(results[0]));
		}
		
		/// <remarks/>
		public void getMessageURIsAsync(string messageRefIdentifier) {
			this.getMessageURIsAsync(messageRefIdentifier, null);
		}
		
		/// <remarks/>
		public void getMessageURIsAsync(string messageRefIdentifier, object userState) {
			if ((this.getMessageURIsOperationCompleted == null)) {
				this.getMessageURIsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMessageURIsOperationCompleted);
			}
			this.InvokeAsync("getMessageURIs", new object[] {
			messageRefIdentifier}, this.getMessageURIsOperationCompleted, userState);
		}
		
		private void OngetMessageURIsOperationCompleted(object arg) {
			if ((this.getMessageURIsCompletedEvent != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getMessageURIsCompletedEvent(this, new getMessageURIsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("ReceiveMessage#getMessage", RequestNamespace="http://www.csapi.org/wsdl/parlayx/mm", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/mm")]
		public void getMessage(string messageRefIdentifier) {
			this.Invoke("getMessage", new object[] {
			messageRefIdentifier});
		}

		/// <remarks/>
		public System.IAsyncResult BegingetMessage(string messageRefIdentifier, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getMessage", new object[] {
			messageRefIdentifier}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndgetMessage(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
		
		/// <remarks/>
		public void getMessageAsync(string messageRefIdentifier) {
			this.getMessageAsync(messageRefIdentifier, null);
		}
		
		/// <remarks/>
		public void getMessageAsync(string messageRefIdentifier, object userState) {
			if ((this.getMessageOperationCompleted == null)) {
				this.getMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMessageOperationCompleted);
			}
			this.InvokeAsync("getMessage", new object[] {
			messageRefIdentifier}, this.getMessageOperationCompleted, userState);
		}
		
		private void OngetMessageOperationCompleted(object arg) {
			if ((this.getMessageCompletedEvent != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getMessageCompletedEvent(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		/// <remarks/>
		new public void CancelAsync(object userState) {
			base.CancelAsync(userState);
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/mm/v1_0")]
	public class MessageURI {
		
		private string bodyTextField;
		
		private string[] fileReferencesField;
		
		/// <remarks/>
		public string bodyText {
			get {
				return this.bodyTextField;
			}
			set {
				this.bodyTextField = value;
			}
		}
		
		/// <remarks/>
		public string[] fileReferences {
			get {
				return this.fileReferencesField;
			}
			set {
				this.fileReferencesField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/mm/v1_0")]
	public class MessageRef {
		
		private string messageRefIdentifierField;
		
		private string messageServiceActivationNumberField;
		
		private org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier senderAddressField;
		
		private string subjectField;
		
		private MessagePriority priorityField;
		
		private string messageField;
		
		/// <remarks/>
		public string messageRefIdentifier {
			get {
				return this.messageRefIdentifierField;
			}
			set {
				this.messageRefIdentifierField = value;
			}
		}
		
		/// <remarks/>
		public string messageServiceActivationNumber {
			get {
				return this.messageServiceActivationNumberField;
			}
			set {
				this.messageServiceActivationNumberField = value;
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
		
		/// <remarks/>
		public string subject {
			get {
				return this.subjectField;
			}
			set {
				this.subjectField = value;
			}
		}
		
		/// <remarks/>
		public MessagePriority priority {
			get {
				return this.priorityField;
			}
			set {
				this.priorityField = value;
			}
		}
		
		/// <remarks/>
		public string message {
			get {
				return this.messageField;
			}
			set {
				this.messageField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/mm/v1_0")]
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
	public class sendMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal sendMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
	public class getMessageDeliveryStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal getMessageDeliveryStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class getReceivedMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal getReceivedMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
		
		/// <remarks/>
		public MessageRef[] Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((MessageRef[])(this.results[0]));
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class getMessageURIsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal getMessageURIsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
		
		/// <remarks/>
		public MessageURI Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((MessageURI)(this.results[0]));
			}
		}
	}
}
