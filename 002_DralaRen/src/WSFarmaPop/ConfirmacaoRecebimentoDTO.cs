#pragma warning disable 1591

namespace DralaRen.WSFarmaPop {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public partial class ConfirmacaoRecebimentoDTO {
        
        private MedicamentoDTO[] arrMedicamentoDTOField;
        
        private string codigoRetornoField;
        
        private string cupomVinculadoField;
        
        private string mensagemRetornoField;
        
        private string nuAutorizacaoField;
        
        private string statusRecebimentoField;
        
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
        public string codigoRetorno {
            get {
                return this.codigoRetornoField;
            }
            set {
                this.codigoRetornoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string cupomVinculado {
            get {
                return this.cupomVinculadoField;
            }
            set {
                this.cupomVinculadoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string mensagemRetorno {
            get {
                return this.mensagemRetornoField;
            }
            set {
                this.mensagemRetornoField = value;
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
        public string statusRecebimento {
            get {
                return this.statusRecebimentoField;
            }
            set {
                this.statusRecebimentoField = value;
            }
        }
    }
}

#pragma warning restore 1591
