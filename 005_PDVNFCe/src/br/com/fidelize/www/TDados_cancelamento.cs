namespace PDVNFCe.br.com.fidelize.www
{
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:fidelize")]
    public partial class TDados_cancelamento
    {
        private string statusField;
        
        private string nome_empresaField;
        
        private string nome_clienteField;
        
        private string nome_titularField;
        
        private float valor_limiteField;
        
        private float saldo_clienteField;
        
        private float valor_canceladoField;
        
        private string mensagemField;
        
        public string status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        public string nome_empresa
        {
            get
            {
                return this.nome_empresaField;
            }
            set
            {
                this.nome_empresaField = value;
            }
        }
        
        public string nome_cliente
        {
            get
            {
                return this.nome_clienteField;
            }
            set
            {
                this.nome_clienteField = value;
            }
        }
        
        public string nome_titular
        {
            get
            {
                return this.nome_titularField;
            }
            set
            {
                this.nome_titularField = value;
            }
        }
        
        public float valor_limite
        {
            get
            {
                return this.valor_limiteField;
            }
            set
            {
                this.valor_limiteField = value;
            }
        }
        
        public float saldo_cliente
        {
            get
            {
                return this.saldo_clienteField;
            }
            set
            {
                this.saldo_clienteField = value;
            }
        }
        
        public float valor_cancelado
        {
            get
            {
                return this.valor_canceladoField;
            }
            set
            {
                this.valor_canceladoField = value;
            }
        }
        
        public string mensagem
        {
            get
            {
                return this.mensagemField;
            }
            set
            {
                this.mensagemField = value;
            }
        }
    }
}
