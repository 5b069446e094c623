namespace org.csapi.www.schema.parlayx.common.v1_0
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.csapi.org/schema/parlayx/common/v1_0")]
	public class EndUserIdentifier {
		
		private string valueField;
		
		/// <remarks/>
		[System.Xml.Serialization.SoapElementAttribute(DataType="anyURI")]
		public string value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
}
