namespace org.csapi.www.schema.parlayx.sms.v1_0 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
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
