using System;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

// Generated from the operation signatures of OrcamentoSRVClient.cs.
namespace PDVNFCe.OrcSRV
{
    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class acessoSistema : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class AplicacaoException {
        /// <summary>
        /// Unqualified means the child element is written without the OrcSRVNs.Ns namespace that
        /// XmlType gives the type itself.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string message;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class arrayCombo : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class autorizaVenda : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class cadastraCartaoBean { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class chamadoCliente : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class chamadoClienteResposta : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class chqLancCpl : entidade {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string agChq;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int anoChq;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string cdBcChq;
        /// <summary>
        /// The attribute applies to every name in the list, so each becomes its own unqualified
        /// element.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int cdChq, cdCnt, cdEmi, cdEmp;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string cgccpf, cmc7;
        /// <summary>
        /// These dates have no Specified companion, so they are always written. An unset field goes
        /// out as DateTime.MinValue.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public System.DateTime dtCps, dtEmi, dtVencto;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string foneEmit, nmEmit, nrChq, nrCntChq, srChq;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int stsChq;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public double vlrChq;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class cliente : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteCartaoImpresso { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteCompraCartao : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteCompraCheque : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteCompraItens : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteCompras : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteContinuo : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteCrediario { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteDebito { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteDependente : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteOcorrencia : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteOrcamento : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteReceita : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteTelefone { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class clienteVendaFidelidade : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class concorrencia : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class condicaoPagamento : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class consulta : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class convenio : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class debitoCompras : entidade {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int cdCtr;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public double vlrCompra;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class debitoFatura : entidade {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public System.DateTime dtVencto;
        /// <summary>
        /// XmlSerializer writes dtVencto only when this flag is true, and sets it true when the
        /// element is read. Setting dtVencto alone sends nothing.
        /// </summary>
        [XmlIgnore] public bool dtVenctoSpecified;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string nrFatura;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int ordem;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public double vlrDesconto, vlrJuros, vlrSaldo, vlrTotal;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class empresa : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class etiqueta : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class etiquetaItens : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class etiquetaProduto : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class fatura : entidade {
        /// <summary>
        /// Each item is written as a repeated chqLancCpls element with no wrapper around the list.
        /// A null or empty array writes nothing.
        /// </summary>
        [XmlElement("chqLancCpls", Form = XmlSchemaForm.Unqualified)] public chqLancCpl[] chqLancCpls;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int cdEmp, cdFilial;
        /// <summary>
        /// Same unwrapped form as chqLancCpls, with each item written as a compras element.
        /// </summary>
        [XmlElement("compras", Form = XmlSchemaForm.Unqualified)] public debitoCompras[] compras;
        /// <summary>
        /// A string, not a date: whatever format the caller puts here is sent as is.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string dataBaixa;
        /// <summary>
        /// Same unwrapped form, with each item written as a faturas element.
        /// </summary>
        [XmlElement("faturas", Form = XmlSchemaForm.Unqualified)] public debitoFatura[] faturas;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string hashProtocolo;
        [XmlElement("rcCreds", Form = XmlSchemaForm.Unqualified)] public rcCred[] rcCreds;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public double vlrTotalDebitos, vlrTotalPagto;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class faturaPaga : entidade {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int cdCtrPgto;
        /// <summary>
        /// Items are written as repeated faturaPagaItems elements with no wrapper.
        /// </summary>
        [XmlElement("faturaPagaItems", Form = XmlSchemaForm.Unqualified)] public faturaPagaItem[] faturaPagaItems;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class faturaPagaItem : entidade {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int codDebito;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public bool fatura;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string nrFatura;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public double vlrPago;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class filial : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class filialVerba : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class funcionario : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class instituicao : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class LoginException {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string message;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class lote { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class lucratividade : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class medico : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orc { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcamento : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcamentoConcorrencia : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcamentoItens : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcamentoPagtoCartao : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcamentoProduto : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcamentoServidores : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcamentoTelevendas : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class orcCancelar : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class paramConsulta { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class parAplicacao : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class parEmpresa : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class pontosExt { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produto : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produtoDesconto : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produtoDescontoDados : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produtoEan : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produtoEquivApres : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produtoItem : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produtoMovHistorico : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class produtoPbm : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class rcCred : entidade {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int cdCnt, cdDoc, cdDpLanc, cdEmp, cdFilial, cdHist, cdRcDeb, cdUsu;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public System.DateTime dtPag;
        /// <summary>
        /// Same Specified rule as debitoFatura.dtVencto: dtPag is sent only when this flag is true.
        /// </summary>
        [XmlIgnore] public bool dtPagSpecified;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string hist;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int tpLanc;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public double vlDesc, vlJur, vlPgto, vlrComis, vlrGlosa;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class rcVdConv : entidade {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int cdCli, cdConv, cdCtr, cdCx, cdEmp, cdFilial, cdUsu;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public System.DateTime dtAtual;
        /// <summary>
        /// dtAtual, dtCad and dtFecha each have their own flag, and a date whose flag is false is
        /// omitted.
        /// </summary>
        [XmlIgnore] public bool dtAtualSpecified;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public System.DateTime dtCad;
        [XmlIgnore] public bool dtCadSpecified;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public System.DateTime dtFecha;
        [XmlIgnore] public bool dtFechaSpecified;
        /// <summary>
        /// Unlike the other dates of this class, dtVd is a string and is sent exactly as given.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string dtVd;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int flagConvAfastado;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string nrAutorizacao;
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int nrEcf, parc, qtProrrog, stFechvdConv, tpLanc;
        /// <summary>
        /// Single precision, unlike the double amounts elsewhere. It keeps about seven significant
        /// digits, so 123456.78 is held as 123456.78125.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public float vlrConv;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class receita : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class regiaoCliente : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class resultadoCliente : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class resultadoConsulta {
        /// <summary>
        /// IsNullable writes null entries as xsi:nil elements, so their positions in the array
        /// survive a round trip.
        /// </summary>
        [XmlElement("str", Form = XmlSchemaForm.Unqualified, IsNullable = true)] public string[] str;
    }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class resultadoEM : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class resultConsulta : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class semafaro : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class telefoneCliente : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class tipoEntrega { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class tipoPgtoTelevendas { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class transfEstoque : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class transfEstoqueProdutos : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class usuario : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class valeCompra : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class venda : entidade { }

    [Serializable, XmlType(Namespace = OrcSRVNs.Ns)]
    public partial class vlrParcelamento : entidade { }
}
