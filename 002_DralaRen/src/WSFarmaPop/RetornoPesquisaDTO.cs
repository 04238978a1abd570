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
    public partial class RetornoPesquisaDTO {
        
        private ItemPesquisaDTO[] arrItemPesquisaDTOField;
        
        private string codigoRetornoField;
        
        private System.Nullable<System.DateTime> dataFimField;
        
        private System.Nullable<System.DateTime> dataInicioField;
        
        private string mensagemRetornoField;
        
        private string nuCnpjField;
        
        private string nuCnpjMatrizField;
        
        private int numeroPaginaField;
        
        private int quantidadePaginasField;
        
        private string statusTransacaoField;
        
        private int totalTransacoesField;
        
        private int totalTransacoesPaginaField;
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public ItemPesquisaDTO[] arrItemPesquisaDTO {
            get {
                return this.arrItemPesquisaDTOField;
            }
            set {
                this.arrItemPesquisaDTOField = value;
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
        public System.Nullable<System.DateTime> dataFim {
            get {
                return this.dataFimField;
            }
            set {
                this.dataFimField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> dataInicio {
            get {
                return this.dataInicioField;
            }
            set {
                this.dataInicioField = value;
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
        public string nuCnpj {
            get {
                return this.nuCnpjField;
            }
            set {
                this.nuCnpjField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string nuCnpjMatriz {
            get {
                return this.nuCnpjMatrizField;
            }
            set {
                this.nuCnpjMatrizField = value;
            }
        }
        
        public int numeroPagina {
            get {
                return this.numeroPaginaField;
            }
            set {
                this.numeroPaginaField = value;
            }
        }
        
        public int quantidadePaginas {
            get {
                return this.quantidadePaginasField;
            }
            set {
                this.quantidadePaginasField = value;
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
        
        public int totalTransacoes {
            get {
                return this.totalTransacoesField;
            }
            set {
                this.totalTransacoesField = value;
            }
        }
        
        public int totalTransacoesPagina {
            get {
                return this.totalTransacoesPaginaField;
            }
            set {
                this.totalTransacoesPaginaField = value;
            }
        }
    }
}

#pragma warning restore 1591
