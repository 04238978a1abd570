using PDVNFCe.Basicos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PDVNFCe.Nortadex.RetornoProdutosNortadex
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot("VALIDAR_PRODUTOS_RET")]
    public class RetornoProdutosNortadex
    {
        /// <summary>
        /// The list starts empty, so Produtos is not null after construction; if the response has
        /// no PRODUTOS element, the list stays empty.
        /// </summary>
        public RetornoProdutosNortadex()
        {
            Produtos = new List<Produto>();
        }
        [XmlElement("STATUS")]
        public int Status { get; set; }

        [XmlElement("TRANSID")]
        public int TransId { get; set; }

        /// <summary>
        /// XmlArray with XmlArrayItem reads a PRODUTOS wrapper whose PRODUTO children become the
        /// list items.
        /// </summary>
        [XmlArray(ElementName = "PRODUTOS")]
        [XmlArrayItem("PRODUTO", typeof(Produto))]
        public List<Produto> Produtos { get; set; }
    }
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class Produto
    {
        [XmlElement("CODBARRAS")]
        public string CodigoBarras { get; set; }

        [XmlElement("STATUSPROD")]
        public int StatusProduto { get; set; }

        [XmlElement("QTDE")]
        public int Quantidade { get; set; }

        [XmlElement("PRCUNIT")]
        public string PrecoUnitarioStr { get; set; }
        /// <summary>
        /// This value is computed on every read and ignored by the serializer; a converted value of
        /// 1250 gives 12.5.
        /// </summary>
        [XmlIgnore]
        public double PrecoUnitario => PrecoUnitarioStr.ToDouble() / 100;
        [XmlElement("VLRBRU")]
        public string ValorBrutoStr { get; set; }
        [XmlIgnore]
        public double ValorBruto => ValorBrutoStr.ToDouble() / 100;
        [XmlElement("PERCDESC")]
        public string PercentualDescontoStr { get; set; }
        [XmlIgnore]
        public double PercentualDesconto => PercentualDescontoStr.ToDouble() / 100;

        [XmlElement("VLRDESC")]
        public string ValorDescontoStr { get; set; }
        [XmlIgnore]
        public double ValorDesconto => ValorDescontoStr.ToDouble() / 100;

        [XmlElement("VLRLIQ")]
        public string ValorLiquidoStr { get; set; }
        [XmlIgnore]
        public double ValorLiquido => ValorLiquidoStr.ToDouble() / 100;
        [XmlElement("NOMEPROGRAMA")]
        public string NomePrograma { get; set; }

        [XmlElement("OBRIGRECEITA")]
        public string ObrigatorioReceitaString { get; set; }
        [XmlIgnore]
        public bool ObrigatorioReceita 
        { 
            // The comparison ignores case: "TRUE" and "true" give true, and any other text gives
            // false. The string must not be null when this getter runs.
            get { return ObrigatorioReceitaString.Equals("true", StringComparison.OrdinalIgnoreCase); }
            // Writes lower-case "true" or "false" back into the serialized string.
            set { ObrigatorioReceitaString = value ? "true" : "false"; }
        }
        
        [XmlElement(ElementName = "PEC_PBM")]
        public PecPbm PecPbm { get; set; }
    }

    /// <summary>
    /// This type is separate from the PecPbm in the ConsultarPecPbmsConveniadoRet namespace: it has
    /// no PEC_PBM_CONVENIADO element and no DTO conversion.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class PecPbm
    {
        [XmlElement(ElementName = "ID")]
        public int Id { get; set; }

        [XmlElement(ElementName = "DESCRICAO")]
        public string Descricao { get; set; }

        [XmlElement(ElementName = "ABRANGENCIA_ID")]
        public int AbrangenciaId { get; set; }

        [XmlElement(ElementName = "ABRANGENCIA_DESCRICAO")]
        public string AbrangenciaDescricao { get; set; }

        [XmlElement(ElementName = "TIPO_DESCONTO_ID")]
        public int TipoDescontoId { get; set; }

        [XmlElement(ElementName = "TIPO_DESCONTO_DESCRICAO")]
        public string TipoDescontoDescricao { get; set; }
    }
}
