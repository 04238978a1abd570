namespace DralaRen.WSFarmaPop {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServicoSolicitacaoWSSoapBinding", Namespace="http://service.datasus.org/")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ItemPesquisaDTO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(UsuarioDTO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(MedicamentoDTO))]
    public partial class ServicoSolicitacaoWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback confirmarRecebimentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback pesquisarAutorizacoesOperationCompleted;
        
        private System.Threading.SendOrPostCallback executarSolicitacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback confirmarAutorizacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback executarEstornoOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public ServicoSolicitacaoWSService() {
            this.Url = global::DralaRen.Properties.Settings.Default.DralaRen_WSFarmaPop_ServicoSolicitacaoWSService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event confirmarRecebimentoCompletedEventHandler confirmarRecebimentoCompleted;
        
        public event pesquisarAutorizacoesCompletedEventHandler pesquisarAutorizacoesCompleted;
        
        public event executarSolicitacaoCompletedEventHandler executarSolicitacaoCompleted;
        
        public event confirmarAutorizacaoCompletedEventHandler confirmarAutorizacaoCompleted;
        
        public event executarEstornoCompletedEventHandler executarEstornoCompleted;

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://service.datasus.org/", ResponseNamespace="http://service.datasus.org/")]
        [return: System.Xml.Serialization.SoapElementAttribute("confirmarRecebimentoReturn")]
        public ConfirmacaoRecebimentoDTO confirmarRecebimento(RecebimentoDTO in0, UsuarioFarmaciaDTO in1) {
            object[] results = this.Invoke("confirmarRecebimento", new object[] {
                        in0,
                        in1});
            return ((ConfirmacaoRecebimentoDTO)(results[0]));
        }
        
        public void confirmarRecebimentoAsync(RecebimentoDTO in0, UsuarioFarmaciaDTO in1) {
            this.confirmarRecebimentoAsync(in0, in1, null);
        }
        
        public void confirmarRecebimentoAsync(RecebimentoDTO in0, UsuarioFarmaciaDTO in1, object userState) {
            if ((this.confirmarRecebimentoOperationCompleted == null)) {
                this.confirmarRecebimentoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconfirmarRecebimentoOperationCompleted);
            }
            this.InvokeAsync("confirmarRecebimento", new object[] {
                        in0,
                        in1}, this.confirmarRecebimentoOperationCompleted, userState);
        }
        
        private void OnconfirmarRecebimentoOperationCompleted(object arg) {
            if ((this.confirmarRecebimentoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.confirmarRecebimentoCompleted(this, new confirmarRecebimentoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://service.datasus.org/", ResponseNamespace="http://service.datasus.org/")]
        [return: System.Xml.Serialization.SoapElementAttribute("pesquisarAutorizacoesReturn")]
        public RetornoPesquisaDTO pesquisarAutorizacoes(PesquisaDTO in0, UsuarioFarmaciaDTO in1) {
            object[] results = this.Invoke("pesquisarAutorizacoes", new object[] {
                        in0,
                        in1});
            return ((RetornoPesquisaDTO)(results[0]));
        }
        
        public void pesquisarAutorizacoesAsync(PesquisaDTO in0, UsuarioFarmaciaDTO in1) {
            this.pesquisarAutorizacoesAsync(in0, in1, null);
        }
        
        public void pesquisarAutorizacoesAsync(PesquisaDTO in0, UsuarioFarmaciaDTO in1, object userState) {
            if ((this.pesquisarAutorizacoesOperationCompleted == null)) {
                this.pesquisarAutorizacoesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnpesquisarAutorizacoesOperationCompleted);
            }
            this.InvokeAsync("pesquisarAutorizacoes", new object[] {
                        in0,
                        in1}, this.pesquisarAutorizacoesOperationCompleted, userState);
        }
        
        private void OnpesquisarAutorizacoesOperationCompleted(object arg) {
            if ((this.pesquisarAutorizacoesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pesquisarAutorizacoesCompleted(this, new pesquisarAutorizacoesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://service.datasus.org/", ResponseNamespace="http://service.datasus.org/")]
        [return: System.Xml.Serialization.SoapElementAttribute("executarSolicitacaoReturn")]
        public AutorizacaoDTO executarSolicitacao(SolicitacaoDTO in0, UsuarioFarmaciaDTO in1) {
            object[] results = this.Invoke("executarSolicitacao", new object[] {
                        in0,
                        in1});
            return ((AutorizacaoDTO)(results[0]));
        }
        
        public void executarSolicitacaoAsync(SolicitacaoDTO in0, UsuarioFarmaciaDTO in1) {
            this.executarSolicitacaoAsync(in0, in1, null);
        }
        
        public void executarSolicitacaoAsync(SolicitacaoDTO in0, UsuarioFarmaciaDTO in1, object userState) {
            if ((this.executarSolicitacaoOperationCompleted == null)) {
                this.executarSolicitacaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexecutarSolicitacaoOperationCompleted);
            }
            this.InvokeAsync("executarSolicitacao", new object[] {
                        in0,
                        in1}, this.executarSolicitacaoOperationCompleted, userState);
        }
        
        private void OnexecutarSolicitacaoOperationCompleted(object arg) {
            if ((this.executarSolicitacaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.executarSolicitacaoCompleted(this, new executarSolicitacaoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://service.datasus.org/", ResponseNamespace="http://service.datasus.org/")]
        [return: System.Xml.Serialization.SoapElementAttribute("confirmarAutorizacaoReturn")]
        public ConfirmacaoAutorizacaoDTO confirmarAutorizacao(ConfirmacaoDTO in0, UsuarioFarmaciaDTO in1) {
            object[] results = this.Invoke("confirmarAutorizacao", new object[] {
                        in0,
                        in1});
            return ((ConfirmacaoAutorizacaoDTO)(results[0]));
        }
        
        public void confirmarAutorizacaoAsync(ConfirmacaoDTO in0, UsuarioFarmaciaDTO in1) {
            this.confirmarAutorizacaoAsync(in0, in1, null);
        }
        
        public void confirmarAutorizacaoAsync(ConfirmacaoDTO in0, UsuarioFarmaciaDTO in1, object userState) {
            if ((this.confirmarAutorizacaoOperationCompleted == null)) {
                this.confirmarAutorizacaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconfirmarAutorizacaoOperationCompleted);
            }
            this.InvokeAsync("confirmarAutorizacao", new object[] {
                        in0,
                        in1}, this.confirmarAutorizacaoOperationCompleted, userState);
        }
        
        private void OnconfirmarAutorizacaoOperationCompleted(object arg) {
            if ((this.confirmarAutorizacaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.confirmarAutorizacaoCompleted(this, new confirmarAutorizacaoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://service.datasus.org/", ResponseNamespace="http://service.datasus.org/")]
        [return: System.Xml.Serialization.SoapElementAttribute("executarEstornoReturn")]
        public ConfirmacaoEstornoDTO executarEstorno(EstornoDTO in0, UsuarioFarmaciaDTO in1) {
            object[] results = this.Invoke("executarEstorno", new object[] {
                        in0,
                        in1});
            return ((ConfirmacaoEstornoDTO)(results[0]));
        }
        
        public void executarEstornoAsync(EstornoDTO in0, UsuarioFarmaciaDTO in1) {
            this.executarEstornoAsync(in0, in1, null);
        }
        
        public void executarEstornoAsync(EstornoDTO in0, UsuarioFarmaciaDTO in1, object userState) {
            if ((this.executarEstornoOperationCompleted == null)) {
                this.executarEstornoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexecutarEstornoOperationCompleted);
            }
            this.InvokeAsync("executarEstorno", new object[] {
                        in0,
                        in1}, this.executarEstornoOperationCompleted, userState);
        }
        
        private void OnexecutarEstornoOperationCompleted(object arg) {
            if ((this.executarEstornoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.executarEstornoCompleted(this, new executarEstornoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public partial class RecebimentoDTO {
        
        private MedicamentoDTO[] arrMedicamentoDTOField;
        
        private string nuAutorizacaoField;
        
        private string nuCupomFiscalField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public MedicamentoDTO[] arrMedicamentoDTO {
            get {
                return this.arrMedicamentoDTOField;
            }
            set {
                this.arrMedicamentoDTOField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string nuAutorizacao {
            get {
                return this.nuAutorizacaoField;
            }
            set {
                this.nuAutorizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string nuCupomFiscal {
            get {
                return this.nuCupomFiscalField;
            }
            set {
                this.nuCupomFiscalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public partial class MedicamentoDTO {
        
        private string coCodigoBarraField;
        
        private string dsUnidApresentacaoField;
        
        private string inAutorizacaoEstornoField;
        
        private string inAutorizacaoMedicamentoField;
        
        private double qtAutorizadaField;
        
        private double qtDevolvidaField;
        
        private double qtEstornadaField;
        
        private double qtPrescritaField;
        
        private double qtSolicitadaField;
        
        private string statusTransacaoField;
        
        private double vlPrecoSubsidiadoMSField;
        
        private double vlPrecoSubsidiadoPacienteField;
        
        private double vlPrecoSubsidiadoPacientePosEstornoField;
        
        private double vlPrecoVendaField;
        
        private double vlrSubsidiadoMSPosEstornoField;
        
        private double vlrTotalVendaPosEstornoField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string coCodigoBarra {
            get {
                return this.coCodigoBarraField;
            }
            set {
                this.coCodigoBarraField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string dsUnidApresentacao {
            get {
                return this.dsUnidApresentacaoField;
            }
            set {
                this.dsUnidApresentacaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string inAutorizacaoEstorno {
            get {
                return this.inAutorizacaoEstornoField;
            }
            set {
                this.inAutorizacaoEstornoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string inAutorizacaoMedicamento {
            get {
                return this.inAutorizacaoMedicamentoField;
            }
            set {
                this.inAutorizacaoMedicamentoField = value;
            }
        }
        
        public double qtAutorizada {
            get {
                return this.qtAutorizadaField;
            }
            set {
                this.qtAutorizadaField = value;
            }
        }
        
        public double qtDevolvida {
            get {
                return this.qtDevolvidaField;
            }
            set {
                this.qtDevolvidaField = value;
            }
        }
        
        public double qtEstornada {
            get {
                return this.qtEstornadaField;
            }
            set {
                this.qtEstornadaField = value;
            }
        }
        
        public double qtPrescrita {
            get {
                return this.qtPrescritaField;
            }
            set {
                this.qtPrescritaField = value;
            }
        }
        
        public double qtSolicitada {
            get {
                return this.qtSolicitadaField;
            }
            set {
                this.qtSolicitadaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string statusTransacao {
            get {
                return this.statusTransacaoField;
            }
            set {
                this.statusTransacaoField = value;
            }
        }
        
        public double vlPrecoSubsidiadoMS {
            get {
                return this.vlPrecoSubsidiadoMSField;
            }
            set {
                this.vlPrecoSubsidiadoMSField = value;
            }
        }
        
        public double vlPrecoSubsidiadoPaciente {
            get {
                return this.vlPrecoSubsidiadoPacienteField;
            }
            set {
                this.vlPrecoSubsidiadoPacienteField = value;
            }
        }
        
        public double vlPrecoSubsidiadoPacientePosEstorno {
            get {
                return this.vlPrecoSubsidiadoPacientePosEstornoField;
            }
            set {
                this.vlPrecoSubsidiadoPacientePosEstornoField = value;
            }
        }
        
        public double vlPrecoVenda {
            get {
                return this.vlPrecoVendaField;
            }
            set {
                this.vlPrecoVendaField = value;
            }
        }
        
        public double vlrSubsidiadoMSPosEstorno {
            get {
                return this.vlrSubsidiadoMSPosEstornoField;
            }
            set {
                this.vlrSubsidiadoMSPosEstornoField = value;
            }
        }
        
        public double vlrTotalVendaPosEstorno {
            get {
                return this.vlrTotalVendaPosEstornoField;
            }
            set {
                this.vlrTotalVendaPosEstornoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public partial class ConfirmacaoEstornoDTO {
        
        private MedicamentoDTO[] arrMedicamentoDTOField;
        
        private string descMensagemErroField;
        
        private string inSituacaoEstornoField;
        
        private string nuEstornoField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public MedicamentoDTO[] arrMedicamentoDTO {
            get {
                return this.arrMedicamentoDTOField;
            }
            set {
                this.arrMedicamentoDTOField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string descMensagemErro {
            get {
                return this.descMensagemErroField;
            }
            set {
                this.descMensagemErroField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string inSituacaoEstorno {
            get {
                return this.inSituacaoEstornoField;
            }
            set {
                this.inSituacaoEstornoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string nuEstorno {
            get {
                return this.nuEstornoField;
            }
            set {
                this.nuEstornoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public partial class EstornoDTO {
        
        private MedicamentoDTO[] arrMedicamentoDTOField;
        
        private string nuAutorizacaoField;
        
        private string nuCnpjField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public MedicamentoDTO[] arrMedicamentoDTO {
            get {
                return this.arrMedicamentoDTOField;
            }
            set {
                this.arrMedicamentoDTOField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string nuAutorizacao {
            get {
                return this.nuAutorizacaoField;
            }
            set {
                this.nuAutorizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string nuCnpj {
            get {
                return this.nuCnpjField;
            }
            set {
                this.nuCnpjField = value;
            }
        }
    }
}
