#pragma warning disable 1591

namespace DralaRen.WSFarmaPop {
    using System.Xml.Serialization;
    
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
}

#pragma warning restore 1591
