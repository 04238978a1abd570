namespace PDVNFCe.WSFarmaPop
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public class ConfirmacaoAutorizacaoDTO {
        private MedicamentoDTO[] arrMedicamentoDTOField;
        
        private string coSolicitacaoFarmaciaField;
        
        private string descMensagemErroField;
        
        private string inAutorizacaoSolicitacaoField;
        
        private string noPessoaField;
        
        private string nuAutorizacaoField;
        
        private string nuCupomFiscalField;
        
        private string statusConfirmacaoField;
        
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
        public string coSolicitacaoFarmacia {
            get {
                return this.coSolicitacaoFarmaciaField;
            }
            set {
                this.coSolicitacaoFarmaciaField = value;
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
        public string inAutorizacaoSolicitacao {
            get {
                return this.inAutorizacaoSolicitacaoField;
            }
            set {
                this.inAutorizacaoSolicitacaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string noPessoa {
            get {
                return this.noPessoaField;
            }
            set {
                this.noPessoaField = value;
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
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string statusConfirmacao {
            get {
                return this.statusConfirmacaoField;
            }
            set {
                this.statusConfirmacaoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public class ConfirmacaoDTO {
        private string coSolicitacaoFarmaciaField;
        
        private string descMensagemField;
        
        private string nuAutorizacaoField;
        
        private string nuCupomFiscalField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string coSolicitacaoFarmacia {
            get {
                return this.coSolicitacaoFarmaciaField;
            }
            set {
                this.coSolicitacaoFarmaciaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string descMensagem {
            get {
                return this.descMensagemField;
            }
            set {
                this.descMensagemField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public class AutorizacaoDTO {
        private MedicamentoDTO[] arrMedicamentoDTOField;
        
        private string coSolicitacaoFarmaciaField;
        
        private string descMensagemErroField;
        
        private string inAutorizacaoSolicitacaoField;
        
        private string noPessoaField;
        
        private string nuAutorizacaoField;
        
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
        public string coSolicitacaoFarmacia {
            get {
                return this.coSolicitacaoFarmaciaField;
            }
            set {
                this.coSolicitacaoFarmaciaField = value;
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
        public string inAutorizacaoSolicitacao {
            get {
                return this.inAutorizacaoSolicitacaoField;
            }
            set {
                this.inAutorizacaoSolicitacaoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string noPessoa {
            get {
                return this.noPessoaField;
            }
            set {
                this.noPessoaField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(UsuarioFarmaciaDTO))]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public class UsuarioDTO {
        private string senhaFarmaciaField;
        
        private string senhaVendedorField;
        
        private string usuarioFarmaciaField;
        
        private string usuarioVendedorField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string senhaFarmacia {
            get {
                return this.senhaFarmaciaField;
            }
            set {
                this.senhaFarmaciaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string senhaVendedor {
            get {
                return this.senhaVendedorField;
            }
            set {
                this.senhaVendedorField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string usuarioFarmacia {
            get {
                return this.usuarioFarmaciaField;
            }
            set {
                this.usuarioFarmaciaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string usuarioVendedor {
            get {
                return this.usuarioVendedorField;
            }
            set {
                this.usuarioVendedorField = value;
            }
        }
    }
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public class UsuarioFarmaciaDTO : UsuarioDTO {
    }

}
