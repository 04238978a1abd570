namespace PDVNFCe.br.com.fidelize.www
{
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:fidelize")]
    public partial class TDados_prod
    {
        private string codigoField;
        
        private string grupoField;
        
        private string eanField;
        
        private string cd_unidField;
        
        private string desc_unidField;
        
        private string desc_produtoField;
        
        private float vl_brutoField;
        
        private float vl_liquidoField;
        
        private string quantField;
        
        private string tipo_receitaField;
        
        private string crmField;
        
        private string estadoField;
        
        private string data_receitaField;
        
        private string doses_compradasField;
        
        private string doses_diaField;
        
        private string doses_tratamentoField;
        
        private string inicio_tratamentoField;
        
        public string codigo
        {
            get
            {
                return this.codigoField;
            }
            set
            {
                this.codigoField = value;
            }
        }
        
        public string grupo
        {
            get
            {
                return this.grupoField;
            }
            set
            {
                this.grupoField = value;
            }
        }
        
        public string ean
        {
            get
            {
                return this.eanField;
            }
            set
            {
                this.eanField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string cd_unid
        {
            get
            {
                return this.cd_unidField;
            }
            set
            {
                this.cd_unidField = value;
            }
        }
        
        public string desc_unid
        {
            get
            {
                return this.desc_unidField;
            }
            set
            {
                this.desc_unidField = value;
            }
        }
        
        public string desc_produto
        {
            get
            {
                return this.desc_produtoField;
            }
            set
            {
                this.desc_produtoField = value;
            }
        }
        
        public float vl_bruto
        {
            get
            {
                return this.vl_brutoField;
            }
            set
            {
                this.vl_brutoField = value;
            }
        }
        
        public float vl_liquido
        {
            get
            {
                return this.vl_liquidoField;
            }
            set
            {
                this.vl_liquidoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string quant
        {
            get
            {
                return this.quantField;
            }
            set
            {
                this.quantField = value;
            }
        }
        
        public string tipo_receita
        {
            get
            {
                return this.tipo_receitaField;
            }
            set
            {
                this.tipo_receitaField = value;
            }
        }
        
        public string crm
        {
            get
            {
                return this.crmField;
            }
            set
            {
                this.crmField = value;
            }
        }
        
        public string estado
        {
            get
            {
                return this.estadoField;
            }
            set
            {
                this.estadoField = value;
            }
        }
        
        public string data_receita
        {
            get
            {
                return this.data_receitaField;
            }
            set
            {
                this.data_receitaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string doses_compradas
        {
            get
            {
                return this.doses_compradasField;
            }
            set
            {
                this.doses_compradasField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string doses_dia
        {
            get
            {
                return this.doses_diaField;
            }
            set
            {
                this.doses_diaField = value;
            }
        }

        [System.Xml.Serialization.SoapElementAttribute(DataType = "integer")]
        public string doses_tratamento
        {
            get
            {
                return this.doses_tratamentoField;
            }
            set
            {
                this.doses_tratamentoField = value;
            }
        }

        public string inicio_tratamento
        {
            get
            {
                return this.inicio_tratamentoField;
            }
            set
            {
                this.inicio_tratamentoField = value;
            }
        }
    }
}
