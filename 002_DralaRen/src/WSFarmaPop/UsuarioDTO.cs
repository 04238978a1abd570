#pragma warning disable 1591

namespace DralaRen.WSFarmaPop {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(UsuarioFarmaciaDTO))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://service.datasus.org/")]
    public partial class UsuarioDTO {
        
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
}

#pragma warning restore 1591
