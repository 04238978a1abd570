#pragma warning disable 1591

namespace DralaRen.WSFarmaPop {
    using System.Xml.Serialization;
    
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
}

#pragma warning restore 1591
