namespace org.csapi.www.schema.parlayx.terminal_location.v1_0 {
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;
	using System;
	using org.csapi.www.schema.parlayx.common.v1_0;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name = "MobileTerminalLocationBinding", Namespace = "http://www.csapi.org/wsdl/parlayx/terminal_location/v1_0/service")]
	public class MobileTerminalLocationService : org.csapi.www.schema.parlayx.common.v1_0.Stub {
    
		private System.Threading.SendOrPostCallback getLocationOperationCompleted;
    
		public MobileTerminalLocationService() {
			this.Url = "http://localhost:8080/axis/servlet/AxisServlet";
		}
    
		public event getLocationCompletedEventHandler getLocationCompleted;
    
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("MobileTerminalLocation#getLocation", RequestNamespace="http://www.csapi.org/wsdl/parlayx/terminal_location", ResponseNamespace="http://www.csapi.org/wsdl/parlayx/terminal_location")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public LocationInfo getLocation(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUser, org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier requester, LocationAccuracy accuracy) {
			object[] results = this.Invoke("getLocation", new object[] {
				endUser,
				requester,
				accuracy});
			return ((LocationInfo)(results[0]));
		}
    
		public System.IAsyncResult BegingetLocation(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUser, org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier requester, LocationAccuracy accuracy, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getLocation", new object[] {
				endUser,
				requester,
				accuracy}, callback, asyncState);
		}
    
		public LocationInfo EndgetLocation(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((LocationInfo)(results[0]));
		}
    
		public void getLocationAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUser, org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier requester, LocationAccuracy accuracy) {
			this.getLocationAsync(endUser, requester, accuracy, null);
		}
    
		public void getLocationAsync(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUser, org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier requester, LocationAccuracy accuracy, object userState) {
			if ((this.getLocationOperationCompleted == null)) {
				this.getLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLocationOperationCompleted);
			}
			this.InvokeAsync("getLocation", new object[] {
				endUser,
				requester,
				accuracy}, this.getLocationOperationCompleted, userState);
		}
    
		private void OngetLocationOperationCompleted(object arg) {
			if ((this.getLocationCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getLocationCompleted(this, new getLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
    
		public new void CancelAsync(object userState) {
			base.CancelAsync(userState);
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/terminal_location/v1_0")]
	public class LocationInfo {
    
		private float longitudeField;
    
		private float latitudeField;
    
		private LocationAccuracy accuracyField;
    
		private System.DateTime dateTimeField;
    
		public float longitude {
			get {
				return this.longitudeField;
			}
			set {
				this.longitudeField = value;
			}
		}
    
		public float latitude {
			get {
				return this.latitudeField;
			}
			set {
				this.latitudeField = value;
			}
		}
    
		public LocationAccuracy accuracy {
			get {
				return this.accuracyField;
			}
			set {
				this.accuracyField = value;
			}
		}
    
		public System.DateTime dateTime {
			get {
				return this.dateTimeField;
			}
			set {
				this.dateTimeField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class getLocationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
		private object[] results;
    
		internal getLocationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
    
		public LocationInfo Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((LocationInfo)(this.results[0]));
			}
		}
	}
}
