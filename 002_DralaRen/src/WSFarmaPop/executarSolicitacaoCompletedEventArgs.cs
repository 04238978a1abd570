#pragma warning disable 1591

namespace DralaRen.WSFarmaPop {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class executarSolicitacaoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal executarSolicitacaoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public AutorizacaoDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AutorizacaoDTO)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
