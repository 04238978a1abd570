#pragma warning disable 1591

namespace PDVNFCe.br.com.fidelize.www {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:fidelize")]
    public partial class TDados_cliente {
        
        private string statusField;
        
        private string nome_empresaField;
        
        private string nome_clienteField;
        
        private string nome_titularField;
        
        private float valor_limiteField;
        
        private float saldo_clienteField;
        
        private string status_clienteField;
        
        private string mensagemField;
        
        private float valor_faturaField;
        
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string nome_empresa {
            get {
                return this.nome_empresaField;
            }
            set {
                this.nome_empresaField = value;
            }
        }
        
        public string nome_cliente {
            get {
                return this.nome_clienteField;
            }
            set {
                this.nome_clienteField = value;
            }
        }
        
        public string nome_titular {
            get {
                return this.nome_titularField;
            }
            set {
                this.nome_titularField = value;
            }
        }
        
        public float valor_limite {
            get {
                return this.valor_limiteField;
            }
            set {
                this.valor_limiteField = value;
            }
        }
        
        public float saldo_cliente {
            get {
                return this.saldo_clienteField;
            }
            set {
                this.saldo_clienteField = value;
            }
        }
        
        public string status_cliente {
            get {
                return this.status_clienteField;
            }
            set {
                this.status_clienteField = value;
            }
        }
        
        public string mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
        
        public float valor_fatura {
            get {
                return this.valor_faturaField;
            }
            set {
                this.valor_faturaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:fidelize")]
    public partial class TDados_prod_conf {
        
        private string codigoField;
        
        private float vl_final_prodField;
        
        private float vl_final_desp_prodField;
        
        public string codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        public float vl_final_prod {
            get {
                return this.vl_final_prodField;
            }
            set {
                this.vl_final_prodField = value;
            }
        }
        
        public float vl_final_desp_prod {
            get {
                return this.vl_final_desp_prodField;
            }
            set {
                this.vl_final_desp_prodField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:fidelize")]
    public partial class TDados_prod_ret {
        
        private string codigoField;
        
        private string grupoField;
        
        private string eanField;
        
        private string cd_unidField;
        
        private string desc_unidField;
        
        private string desc_produtoField;
        
        private float vl_brutoField;
        
        private float vl_liquidoField;
        
        private string quantField;
        
        private string aprovadoField;
        
        private string subsidioField;
        
        public string codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        public string grupo {
            get {
                return this.grupoField;
            }
            set {
                this.grupoField = value;
            }
        }
        
        public string ean {
            get {
                return this.eanField;
            }
            set {
                this.eanField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string cd_unid {
            get {
                return this.cd_unidField;
            }
            set {
                this.cd_unidField = value;
            }
        }
        
        public string desc_unid {
            get {
                return this.desc_unidField;
            }
            set {
                this.desc_unidField = value;
            }
        }
        
        public string desc_produto {
            get {
                return this.desc_produtoField;
            }
            set {
                this.desc_produtoField = value;
            }
        }
        
        public float vl_bruto {
            get {
                return this.vl_brutoField;
            }
            set {
                this.vl_brutoField = value;
            }
        }
        
        public float vl_liquido {
            get {
                return this.vl_liquidoField;
            }
            set {
                this.vl_liquidoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string quant {
            get {
                return this.quantField;
            }
            set {
                this.quantField = value;
            }
        }
        
        public string aprovado {
            get {
                return this.aprovadoField;
            }
            set {
                this.aprovadoField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(DataType="integer")]
        public string subsidio {
            get {
                return this.subsidioField;
            }
            set {
                this.subsidioField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:fidelize")]
    public partial class TDados_venda {
        
        private sbyte statusField;
        
        private string liberacaoField;
        
        private float valor_liberadoField;
        
        private float valor_descontoField;
        
        private float valor_limiteField;
        
        private float saldo_atualField;
        
        private string matriculaField;
        
        private string nome_clienteField;
        
        private string msgField;
        
        private TDados_prod_ret[] produtosField;
        
        private string[] cupomField;
        
        public sbyte status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string liberacao {
            get {
                return this.liberacaoField;
            }
            set {
                this.liberacaoField = value;
            }
        }
        
        public float valor_liberado {
            get {
                return this.valor_liberadoField;
            }
            set {
                this.valor_liberadoField = value;
            }
        }
        
        public float valor_desconto {
            get {
                return this.valor_descontoField;
            }
            set {
                this.valor_descontoField = value;
            }
        }
        
        public float valor_limite {
            get {
                return this.valor_limiteField;
            }
            set {
                this.valor_limiteField = value;
            }
        }
        
        public float saldo_atual {
            get {
                return this.saldo_atualField;
            }
            set {
                this.saldo_atualField = value;
            }
        }
        
        public string matricula {
            get {
                return this.matriculaField;
            }
            set {
                this.matriculaField = value;
            }
        }
        
        public string nome_cliente {
            get {
                return this.nome_clienteField;
            }
            set {
                this.nome_clienteField = value;
            }
        }
        
        public string msg {
            get {
                return this.msgField;
            }
            set {
                this.msgField = value;
            }
        }
        
        public TDados_prod_ret[] produtos {
            get {
                return this.produtosField;
            }
            set {
                this.produtosField = value;
            }
        }
        
        public string[] cupom {
            get {
                return this.cupomField;
            }
            set {
                this.cupomField = value;
            }
        }
    }
}

#pragma warning restore 1591
