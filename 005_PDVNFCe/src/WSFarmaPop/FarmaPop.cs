namespace PDVNFCe.WSFarmaPop
{
    using System.Xml.Serialization;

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
