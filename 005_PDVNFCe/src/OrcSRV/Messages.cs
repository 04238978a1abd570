using System;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

// Generated from the operation signatures of OrcamentoSRVClient.cs.
namespace PDVNFCe.OrcSRV
{
    /// <summary>
    /// Attribute arguments must be compile-time constants, so this has to stay a const; a static
    /// readonly field would not compile in the attributes below. Every wrapper and body member
    /// reads this one value, so editing it moves all messages to another namespace at once. The
    /// namespace is compared as an exact string, so case and every trailing character count.
    /// </summary>
    internal static class OrcSRVNs { public const string Ns = "http://web.server.orcamento.lanriren.br/"; }

    [MessageContract(WrapperName = "validaStatusOrc", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaStatusOrc {
        /// <summary>
        /// IsWrapped puts the whole body inside one element named by WrapperName, in the namespace
        /// above. The server picks the operation from that name. Form Unqualified writes each child
        /// element with no namespace, even though MessageBodyMember names one, so only the wrapper
        /// is qualified. Without it the children would be qualified and a server that expects
        /// unqualified elements would not bind them, leaving its parameters at their defaults. The
        /// XmlElement settings apply when the XmlSerializer formats the message; the
        /// DataContractSerializer ignores them.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        /// <summary>
        /// Order sets the position of each element inside the wrapper, and the element name, not
        /// the field, is what the server matches. Value types such as int are always written, so an
        /// unset field goes out as 0 rather than being left out, and the server cannot tell it from
        /// a real 0.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "validaStatusOrcResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaStatusOrcResponse {
        /// <summary>
        /// The @ escapes the C# keyword so the field can be named return, which is also the element
        /// name. A response with no return element leaves this bool at false, the same as a real
        /// false answer.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getConsultaProdutoBrinde", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaProdutoBrinde {
        /// <summary>
        /// A single int sent by value; leaving it unset sends 0, not an empty request.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "vincularCartao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class vincularCartao {
        /// <summary>
        /// The response wrapper for this call has no members, so a call that returns without a
        /// fault is the only acknowledgement. A null orcamento omits arg0 altogether instead of
        /// sending an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
    }

    [MessageContract(WrapperName = "vincularCartaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class vincularCartaoResponse { }

    [MessageContract(WrapperName = "getParametrosReqEntradaProdutos", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosReqEntradaProdutos {
        /// <summary>
        /// Four ints of the same type in a row: swapping two of them compiles and serializes fine,
        /// but the server reads each by its element name, so the values land in the wrong
        /// parameters.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        /// <summary>
        /// Order values run 0 to 3 with no gaps; a new member takes the next number and must match
        /// a parameter the server declares at that position.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
    }

    [MessageContract(WrapperName = "getParametrosClienteDependenteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosClienteDependenteResponse {
        /// <summary>
        /// A reference-typed result: when the return element is absent the field stays null, so
        /// check it before use.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getFuncionario", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getFuncionario {
        /// <summary>
        /// Unset, this sends 0 as the key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getFuncionarioResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getFuncionarioResponse {
        /// <summary>
        /// Null when the server sends no return element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public funcionario @return;
    }

    [MessageContract(WrapperName = "AlterarInfomacaoSenhaPDV", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class AlterarInfomacaoSenhaPDV {
        /// <summary>
        /// The wrapper name is matched exactly, case included, so this message keeps its leading
        /// capital while most others start in lower case. Its body has the same shape as
        /// AlterarInfomacaoPDV; only the wrapper name tells the server which operation to run.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public clienteOrcamento arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "AlterarInfomacaoSenhaPDVResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class AlterarInfomacaoSenhaPDVResponse {
        /// <summary>
        /// False both for a real false and for an absent element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getParametrosClienteByTelefoneResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosClienteByTelefoneResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getParametrosCidadesResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosCidadesResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "addOrcTele", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addOrcTele {
        /// <summary>
        /// Two complex arguments; either one left null is omitted from the body rather than sent
        /// empty.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orc arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public acessoSistema arg1;
    }

    [MessageContract(WrapperName = "addOrcTeleResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addOrcTeleResponse {
        /// <summary>
        /// Null when no return element arrives.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultadoEM @return;
    }

    [MessageContract(WrapperName = "getComboTipoCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboTipoCliente { }

    [MessageContract(WrapperName = "getComboTipoClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboTipoClienteResponse {
        /// <summary>
        /// An array with XmlElement is flattened: each item becomes its own return element directly
        /// inside the wrapper, with no container element. Zero items can arrive as null or as an
        /// empty array, so treat both the same.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "cancelOrc", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelOrc {
        /// <summary>
        /// Three positional ints; the server binds them by element name, not by meaning.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "cancelOrcResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelOrcResponse {
        /// <summary>
        /// Absent and false read the same.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getUsuarioAcesso", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getUsuarioAcesso {
        /// <summary>
        /// Values are bound by position name arg0 to arg2; the response is a bool that reads false
        /// when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getUsuarioAcessoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getUsuarioAcessoResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getCdBarrasById", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCdBarrasById {
        /// <summary>
        /// Two ints; the result at this wrapper's response is a flattened string array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getCdBarrasByIdResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCdBarrasByIdResponse {
        /// <summary>
        /// Each string becomes a separate return element. A null entry inside the array is skipped
        /// on writing, so the receiver sees one item fewer and later items move up.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string[] @return;
    }

    [MessageContract(WrapperName = "getParametrosFuncionario", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosFuncionario {
        /// <summary>
        /// Each paramConsulta item becomes its own arg0 element, in array order. A null array and
        /// an empty array both produce no arg0 elements, so the server cannot tell them apart. A
        /// null entry in the array is dropped rather than sent empty.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosFuncionarioResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosFuncionarioResponse {
        /// <summary>
        /// Null when the response carries no return element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getParametrosPrincipioAtivo", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosPrincipioAtivo {
        /// <summary>
        /// Same body shape as the other paramConsulta[] requests; only the wrapper name selects
        /// which query runs, so reusing a filled request object under another wrapper sends the
        /// same parameters to a different operation.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosPrincipioAtivoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosPrincipioAtivoResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "AlterarInfomacaoPDV", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class AlterarInfomacaoPDV {
        /// <summary>
        /// Same shape as AlterarInfomacaoSenhaPDV; the leading capital in the wrapper name must be
        /// kept exactly.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public clienteOrcamento arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "AlterarInfomacaoPDVResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class AlterarInfomacaoPDVResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getParametrosClienteDesconto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosClienteDesconto {
        /// <summary>
        /// A null string omits arg0, while an empty string is written as an empty arg0 element; the
        /// server sees these as two different inputs.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getParametrosClienteDescontoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosClienteDescontoResponse {
        /// <summary>
        /// Flattened array of return elements; handle null and empty alike.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "nxtOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class nxtOrcamento {
        /// <summary>
        /// Two ints; the response is a single int that reads 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "nxtOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class nxtOrcamentoResponse {
        /// <summary>
        /// A missing return element leaves 0 here, indistinguishable from a real 0.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public int @return;
    }

    [MessageContract(WrapperName = "getImpressaoOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getImpressaoOrcamento {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        /// <summary>
        /// Each condicaoPagamento becomes its own arg1 element after arg0, in array order; a null
        /// entry is dropped.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public condicaoPagamento[] arg1;
    }

    [MessageContract(WrapperName = "getImpressaoOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getImpressaoOrcamentoResponse {
        /// <summary>
        /// Null means no return element arrived; an empty return element reads as an empty string.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "getResultadoConsulta", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getResultadoConsulta {
        /// <summary>
        /// A consulta object is sent back as a request argument; a null one omits arg0.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public consulta arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getResultadoConsultaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getResultadoConsultaResponse {
        /// <summary>
        /// Null when no return element arrives.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultadoConsulta @return;
    }

    [MessageContract(WrapperName = "getTipoValorPBM", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getTipoValorPBM {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        /// <summary>
        /// Reads false when the response has no return element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getTipoValorPBMResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getTipoValorPBMResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "cadProdutos", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cadProdutos {
        /// <summary>
        /// A null produtoItem sends an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public produtoItem arg0;
    }

    [MessageContract(WrapperName = "cadProdutosResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cadProdutosResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "addCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addCliente {
        /// <summary>
        /// Nineteen positional members with mixed types: ints at Order 0, 1, 4, 12 and 13, strings
        /// elsewhere. Every Order value here is explicit; without them WCF falls back to
        /// alphabetical order by name, which would place arg10 to arg18 between arg1 and arg2 and
        /// shift every later value.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Null strings are omitted and empty strings are sent as empty elements, so leave a field
        /// null only when the server should see no element at all.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public string arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public string arg3;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 4), XmlElement("arg4", Form = XmlSchemaForm.Unqualified)] public int arg4;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 5), XmlElement("arg5", Form = XmlSchemaForm.Unqualified)] public string arg5;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 6), XmlElement("arg6", Form = XmlSchemaForm.Unqualified)] public string arg6;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 7), XmlElement("arg7", Form = XmlSchemaForm.Unqualified)] public string arg7;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 8), XmlElement("arg8", Form = XmlSchemaForm.Unqualified)] public string arg8;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 9), XmlElement("arg9", Form = XmlSchemaForm.Unqualified)] public string arg9;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 10), XmlElement("arg10", Form = XmlSchemaForm.Unqualified)] public string arg10;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 11), XmlElement("arg11", Form = XmlSchemaForm.Unqualified)] public string arg11;
        /// <summary>
        /// Two ints between string runs; assigning a string field's value here would not compile,
        /// but moving an int between arg12 and arg13 would, and would reach the wrong parameter.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 12), XmlElement("arg12", Form = XmlSchemaForm.Unqualified)] public int arg12;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 13), XmlElement("arg13", Form = XmlSchemaForm.Unqualified)] public int arg13;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 14), XmlElement("arg14", Form = XmlSchemaForm.Unqualified)] public string arg14;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 15), XmlElement("arg15", Form = XmlSchemaForm.Unqualified)] public string arg15;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 16), XmlElement("arg16", Form = XmlSchemaForm.Unqualified)] public string arg16;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 17), XmlElement("arg17", Form = XmlSchemaForm.Unqualified)] public string arg17;
        /// <summary>
        /// Last member, Order 18; a new one takes Order 19.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 18), XmlElement("arg18", Form = XmlSchemaForm.Unqualified)] public string arg18;
    }

    [MessageContract(WrapperName = "addClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addClienteResponse {
        /// <summary>
        /// Null when the return element is absent, empty string when it is present but empty.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "adicionarOrcamentoProdManipulado", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class adicionarOrcamentoProdManipulado {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        /// <summary>
        /// Unlike the other arrays, byte[] is not flattened: the XmlSerializer writes the whole
        /// array as one arg1 element of base64 text, so 3,000 bytes travel as 4,000 characters. A
        /// null array omits the element. The response wrapper has no members, so completing without
        /// a fault is the only acknowledgement.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public byte[] arg1;
    }

    [MessageContract(WrapperName = "adicionarOrcamentoProdManipuladoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class adicionarOrcamentoProdManipuladoResponse { }

    [MessageContract(WrapperName = "uptOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class uptOrcamento {
        /// <summary>
        /// This body shape is shared with addOrcamento, addOrcamentoPosPDV and uptOrcamentoPosPDV;
        /// the wrapper name alone picks the operation, and addOrcamento answers with an int while
        /// the other three answer with a bool.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        /// <summary>
        /// Each item becomes its own arg1 element between arg0 and arg2; a null entry is dropped
        /// and the remaining items keep their relative order.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public orcamentoItens[] arg1;
        /// <summary>
        /// A null or empty array sends no arg2 elements, so arg1 is followed directly by the end of
        /// the wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public orcamentoConcorrencia[] arg2;
    }

    [MessageContract(WrapperName = "uptOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class uptOrcamentoResponse {
        /// <summary>
        /// False both on a real false and on an absent element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getParametrosMedico", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosMedico {
        /// <summary>
        /// Flattened paramConsulta items, same shape as the other parameter queries.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosMedicoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosMedicoResponse {
        /// <summary>
        /// Null when no return element arrives.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getEtiquetaProduto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getEtiquetaProduto {
        /// <summary>
        /// Three ints; the server binds by element name.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getEtiquetaProdutoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getEtiquetaProdutoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public etiquetaProduto @return;
    }

    [MessageContract(WrapperName = "getAutPbm", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getAutPbm {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
        /// <summary>
        /// XmlSerializer writes DateTime as xs:dateTime and its Kind decides the suffix: Utc adds
        /// Z, Local adds this machine's offset, Unspecified adds none. A Local 14:30 on a machine
        /// at -03:00 goes out as 14:30 with -03:00 appended. An unset field is still written, as
        /// the minimum DateTime value, not omitted.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg2;
        /// <summary>
        /// Same Kind rules as arg2; give both values the same Kind so the server does not compare
        /// one with an offset against one without.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg3;
    }

    [MessageContract(WrapperName = "getAutPbmResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getAutPbmResponse {
        /// <summary>
        /// Flattened array; handle null and empty alike.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "addOrcamentoPosPDV", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addOrcamentoPosPDV {
        /// <summary>
        /// Same body shape as addOrcamento and uptOrcamento; only the wrapper name differs.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public orcamentoItens[] arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public orcamentoConcorrencia[] arg2;
    }

    [MessageContract(WrapperName = "addOrcamentoPosPDVResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addOrcamentoPosPDVResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "addVendaConvenio", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addVendaConvenio {
        /// <summary>
        /// Each rcVdConv becomes its own arg0 element before arg1; a null entry is dropped and an
        /// empty array sends no arg0 at all.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public rcVdConv[] arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "addVendaConvenioResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addVendaConvenioResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getConsultaReqFiliais", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaReqFiliais {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getConsultaReqFiliaisResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaReqFiliaisResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getParametrosProdDescFideliadade", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosProdDescFideliadade {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosProdDescFideliadadeResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosProdDescFideliadadeResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getCepBYCep", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCepBYCep {
        /// <summary>
        /// The wrapper name is matched exactly, including its upper-case letters. A null string
        /// omits arg0 and an empty one sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "getCepBYCepResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCepBYCepResponse {
        /// <summary>
        /// Flattened logradouro items; null and empty mean the same here.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public logradouro[] @return;
    }

    [MessageContract(WrapperName = "getConvenio", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConvenio {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getConvenioResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConvenioResponse {
        /// <summary>
        /// Null when no return element arrives.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public convenio @return;
    }

    [MessageContract(WrapperName = "getValidaOperadorMarka", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getValidaOperadorMarka {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
        /// <summary>
        /// Two strings in a row: swapping them compiles but each value is bound by its element name
        /// on the server.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
    }

    [MessageContract(WrapperName = "getValidaOperadorMarkaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getValidaOperadorMarkaResponse {
        /// <summary>
        /// Reads 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public int @return;
    }

    [MessageContract(WrapperName = "getOrcSrv", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcSrv {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getOrcSrvResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcSrvResponse {
        /// <summary>
        /// Flattened orcamentoServidores items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public orcamentoServidores[] @return;
    }

    [MessageContract(WrapperName = "updateMedico", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class updateMedico {
        /// <summary>
        /// The argument is serialized into the request and never modified by the call; whatever the
        /// server changes arrives only in the returned medico.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public medico arg0;
    }

    [MessageContract(WrapperName = "updateMedicoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class updateMedicoResponse {
        /// <summary>
        /// Use this returned instance rather than the request argument; null when no return element
        /// arrives.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public medico @return;
    }

    [MessageContract(WrapperName = "isMoedaOutroTipo", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isMoedaOutroTipo {
        /// <summary>
        /// Same shape as isMoeda; only the wrapper name tells them apart.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "isMoedaOutroTipoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isMoedaOutroTipoResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getMedico", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getMedico {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Three ints, then two strings at Order 3 and 4.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public string arg3;
        /// <summary>
        /// Null omits the element; empty sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 4), XmlElement("arg4", Form = XmlSchemaForm.Unqualified)] public string arg4;
    }

    [MessageContract(WrapperName = "getMedicoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getMedicoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public medico @return;
    }

    [MessageContract(WrapperName = "getOrcamentoByCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamentoByCliente {
        /// <summary>
        /// Four positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
    }

    [MessageContract(WrapperName = "getOrcamentoByClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamentoByClienteResponse {
        /// <summary>
        /// Flattened orcamento items; handle null and empty alike.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public orcamento[] @return;
    }

    [MessageContract(WrapperName = "inserirDebitoPontosAjusteExterno", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class inserirDebitoPontosAjusteExterno {
        /// <summary>
        /// Same body shape as inserirCreditoPontosAjusteExterno; sending a pontosExt to the wrong
        /// wrapper compiles and is accepted as the other operation.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public pontosExt arg0;
    }

    [MessageContract(WrapperName = "inserirDebitoPontosAjusteExternoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class inserirDebitoPontosAjusteExternoResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "addMedico", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addMedico {
        /// <summary>
        /// The server's changes come back only in the returned medico; the argument is not updated.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public medico arg0;
    }

    [MessageContract(WrapperName = "addMedicoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addMedicoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public medico @return;
    }

    [MessageContract(WrapperName = "getConsultaProdPrincAtivo", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaProdPrincAtivo {
        /// <summary>
        /// Four positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
    }

    [MessageContract(WrapperName = "getConsultaProdPrincAtivoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaProdPrincAtivoResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getAutValeCompra", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getAutValeCompra {
        /// <summary>
        /// Same shape as getAutPbm: an int, a string and two DateTime values, with the same Kind
        /// rules for the dates.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
        /// <summary>
        /// An unset DateTime is written as the minimum value, not left out.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg3;
    }

    [MessageContract(WrapperName = "getAutValeCompraResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getAutValeCompraResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getConsultaProdFPopular", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaProdFPopular {
        /// <summary>
        /// DateTime first, then four ints; Kind decides whether an offset is written.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 4), XmlElement("arg4", Form = XmlSchemaForm.Unqualified)] public int arg4;
    }

    [MessageContract(WrapperName = "getConsultaProdFPopularResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaProdFPopularResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getClienteOrcamentoMarka", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClienteOrcamentoMarka {
        /// <summary>
        /// Returns a single clienteOrcamento, unlike getClienteOrcamento, which returns an array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "getClienteOrcamentoMarkaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClienteOrcamentoMarkaResponse {
        /// <summary>
        /// Null when no return element arrives.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteOrcamento @return;
    }

    [MessageContract(WrapperName = "getConcorrencia", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConcorrencia {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getConcorrenciaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConcorrenciaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public concorrencia @return;
    }

    [MessageContract(WrapperName = "getClienteOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClienteOrcamento {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
        /// <summary>
        /// bool is written as true or false; an unset field is still sent as false, never omitted.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public bool arg2;
    }

    [MessageContract(WrapperName = "getClienteOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClienteOrcamentoResponse {
        /// <summary>
        /// Flattened array; null and empty alike.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteOrcamento[] @return;
    }

    [MessageContract(WrapperName = "getPbmsProduto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getPbmsProduto {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getPbmsProdutoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getPbmsProdutoResponse {
        /// <summary>
        /// Flattened produtoPbm items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public produtoPbm[] @return;
    }

    [MessageContract(WrapperName = "validaCartaoFidelidade", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaCartaoFidelidade {
        /// <summary>
        /// Same shape as validaCartaoFidelidadeVenda; the wrapper name selects the operation.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
    }

    [MessageContract(WrapperName = "validaCartaoFidelidadeResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaCartaoFidelidadeResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteCartaoImpresso @return;
    }

    [MessageContract(WrapperName = "getConsultaReqFiliaisProdutos", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaReqFiliaisProdutos {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getConsultaReqFiliaisProdutosResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaReqFiliaisProdutosResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getConsultaProdutoCampanha", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaProdutoCampanha {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getConsultaProdutoCampanhaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaProdutoCampanhaResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getParAplicacao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParAplicacao {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getParAplicacaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParAplicacaoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public parAplicacao @return;
    }

    [MessageContract(WrapperName = "getCliCont", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCliCont {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getCliContResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCliContResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteContinuo @return;
    }

    [MessageContract(WrapperName = "executeSql", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class executeSql {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "executeSqlResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class executeSqlResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public int @return;
    }

    [MessageContract(WrapperName = "getParametrosConvenio", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosConvenio {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosConvenioResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosConvenioResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getVersao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getVersao { }

    [MessageContract(WrapperName = "getVersaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getVersaoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "getParametrosCEP", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosCEP {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosCEPResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosCEPResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCliente {
        /// <summary>
        /// Null omits arg0; empty sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "getClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClienteResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public cliente @return;
    }

    [MessageContract(WrapperName = "getOrcamentoProduto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamentoProduto {
        /// <summary>
        /// Twelve members, Order 0 to 11: two ints, two strings, then eight ints. Without explicit
        /// Order WCF would sort by name and put arg10 and arg11 right after arg1.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Null strings are omitted; empty strings are sent as empty elements.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public string arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public string arg3;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 4), XmlElement("arg4", Form = XmlSchemaForm.Unqualified)] public int arg4;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 5), XmlElement("arg5", Form = XmlSchemaForm.Unqualified)] public int arg5;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 6), XmlElement("arg6", Form = XmlSchemaForm.Unqualified)] public int arg6;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 7), XmlElement("arg7", Form = XmlSchemaForm.Unqualified)] public int arg7;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 8), XmlElement("arg8", Form = XmlSchemaForm.Unqualified)] public int arg8;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 9), XmlElement("arg9", Form = XmlSchemaForm.Unqualified)] public int arg9;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 10), XmlElement("arg10", Form = XmlSchemaForm.Unqualified)] public int arg10;
        /// <summary>
        /// Last member, Order 11; a new one takes Order 12.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 11), XmlElement("arg11", Form = XmlSchemaForm.Unqualified)] public int arg11;
    }

    [MessageContract(WrapperName = "getOrcamentoProdutoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamentoProdutoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public orcamentoProduto @return;
    }

    [MessageContract(WrapperName = "addValeCompras", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addValeCompras {
        /// <summary>
        /// A null valeCompra sends an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public valeCompra arg0;
    }

    [MessageContract(WrapperName = "addValeComprasResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addValeComprasResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "getUltimoOrcamentoSQL", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getUltimoOrcamentoSQL {
        /// <summary>
        /// Two positional ints; the response is a long.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getUltimoOrcamentoSQLResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getUltimoOrcamentoSQLResponse {
        /// <summary>
        /// xs:long: keep this a long, because a value above 2,147,483,647, such as 3,000,000,000,
        /// would fail to parse into an int field. Reads 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public long @return;
    }

    [MessageContract(WrapperName = "getDBToLong", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDBToLong { }

    [MessageContract(WrapperName = "getDBToLongResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDBToLongResponse {
        /// <summary>
        /// Same long range rule as getUltimoOrcamentoSQL; 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public long @return;
    }

    [MessageContract(WrapperName = "setOcorrenciaLida", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class setOcorrenciaLida {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "setOcorrenciaLidaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class setOcorrenciaLidaResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getComboMotivoCancelOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboMotivoCancelOrcamento { }

    [MessageContract(WrapperName = "getComboMotivoCancelOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboMotivoCancelOrcamentoResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "addEtiqueta", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addEtiqueta {
        /// <summary>
        /// A header object followed by its items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public etiqueta arg0;
        /// <summary>
        /// Each etiquetaItens becomes its own arg1 element after arg0; a null entry is dropped.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public etiquetaItens[] arg1;
    }

    [MessageContract(WrapperName = "addEtiquetaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addEtiquetaResponse {
        /// <summary>
        /// Reads 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public int @return;
    }

    [MessageContract(WrapperName = "getEtiqueta", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getEtiqueta {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getEtiquetaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getEtiquetaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public etiqueta @return;
    }

    [MessageContract(WrapperName = "getProdutoEquivApres", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoEquivApres {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Sent as true or false; false is always written when unset.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public bool arg2;
    }

    [MessageContract(WrapperName = "getProdutoEquivApresResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoEquivApresResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public produtoEquivApres[] @return;
    }

    [MessageContract(WrapperName = "getComboFilial", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboFilial { }

    [MessageContract(WrapperName = "getComboFilialResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboFilialResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "getCliCrediarioParc", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCliCrediarioParc {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getCliCrediarioParcResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCliCrediarioParcResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteCrediario @return;
    }

    [MessageContract(WrapperName = "getSemafaroByFilial", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getSemafaroByFilial {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getSemafaroByFilialResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getSemafaroByFilialResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public semafaro @return;
    }

    [MessageContract(WrapperName = "upper", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class upper {
        /// <summary>
        /// Null omits arg0; empty sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "upperResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class upperResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "getFuncionarioByCdUsu", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getFuncionarioByCdUsu {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getFuncionarioByCdUsuResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getFuncionarioByCdUsuResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public funcionario @return;
    }

    [MessageContract(WrapperName = "getClientePontuacao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClientePontuacao {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getClientePontuacaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClientePontuacaoResponse {
        /// <summary>
        /// xs:double, read with the invariant format, so a dot is always the decimal separator; 0
        /// when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public double @return;
    }

    [MessageContract(WrapperName = "getParametrosCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosCliente {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosClienteResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getParametrosReqEntrada", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosReqEntrada {
        /// <summary>
        /// Two positional ints; the response is a flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getParametrosReqEntradaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosReqEntradaResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getComboRegiaoCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboRegiaoCliente { }

    [MessageContract(WrapperName = "getComboRegiaoClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboRegiaoClienteResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "getComboTipoDoc", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboTipoDoc { }

    [MessageContract(WrapperName = "getComboTipoDocResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboTipoDocResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "getEmpresa", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getEmpresa {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getEmpresaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getEmpresaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public empresa @return;
    }

    [MessageContract(WrapperName = "getParametrosProduto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosProduto {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosProdutoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosProdutoResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "addChamadoResposta", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addChamadoResposta {
        /// <summary>
        /// A null object sends an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public chamadoClienteResposta arg0;
    }

    [MessageContract(WrapperName = "addChamadoRespostaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addChamadoRespostaResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "addInstituicao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addInstituicao {
        /// <summary>
        /// The server's changes come back only in the returned instituicao.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public instituicao arg0;
    }

    [MessageContract(WrapperName = "addInstituicaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addInstituicaoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public instituicao @return;
    }

    [MessageContract(WrapperName = "getConsultaEstoqueFiliais", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaEstoqueFiliais {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getConsultaEstoqueFiliaisResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaEstoqueFiliaisResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getProdutoTransferencia", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoTransferencia {
        /// <summary>
        /// Four positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
    }

    [MessageContract(WrapperName = "getProdutoTransferenciaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoTransferenciaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public transfEstoqueProdutos @return;
    }

    [MessageContract(WrapperName = "getParametrosDevCumpon", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosDevCumpon {
        /// <summary>
        /// Four ints then a DateTime at Order 4.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
        /// <summary>
        /// Kind decides whether an offset is written; an unset value goes out as the minimum
        /// DateTime.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 4), XmlElement("arg4", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg4;
    }

    [MessageContract(WrapperName = "getParametrosDevCumponResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosDevCumponResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getInfProduto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getInfProduto {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getInfProdutoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getInfProdutoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public produto @return;
    }

    [MessageContract(WrapperName = "uptOrcamentoPosPDV", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class uptOrcamentoPosPDV {
        /// <summary>
        /// Same shape as uptOrcamento, addOrcamento and addOrcamentoPosPDV; only the wrapper name
        /// differs.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public orcamentoItens[] arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public orcamentoConcorrencia[] arg2;
    }

    [MessageContract(WrapperName = "uptOrcamentoPosPDVResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class uptOrcamentoPosPDVResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getCompraByEcf", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCompraByEcf {
        /// <summary>
        /// Four positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
    }

    [MessageContract(WrapperName = "getCompraByEcfResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCompraByEcfResponse {
        /// <summary>
        /// A single clienteCompras, while getCompras returns an array of the same type.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteCompras @return;
    }

    [MessageContract(WrapperName = "getPercDescByLinhaByVend", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getPercDescByLinhaByVend {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getPercDescByLinhaByVendResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getPercDescByLinhaByVendResponse {
        /// <summary>
        /// xs:double; 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public double @return;
    }

    [MessageContract(WrapperName = "getServidoresTelevendas", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getServidoresTelevendas {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getServidoresTelevendasResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getServidoresTelevendasResponse {
        /// <summary>
        /// Flattened strings; null entries are skipped on writing.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string[] @return;
    }

    [MessageContract(WrapperName = "getProdutoCampanhaPontuacao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoCampanhaPontuacao { }

    [MessageContract(WrapperName = "getProdutoCampanhaPontuacaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoCampanhaPontuacaoResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getConvenioById", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConvenioById {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getConvenioByIdResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConvenioByIdResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "getConsultaEstasticaCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaEstasticaCliente {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getConsultaEstasticaClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaEstasticaClienteResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getComboInstituicoes", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboInstituicoes { }

    [MessageContract(WrapperName = "getComboInstituicoesResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboInstituicoesResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "AddDevCupom", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class AddDevCupom {
        /// <summary>
        /// The wrapper name begins with a capital letter and is matched exactly. Each
        /// produtoMovHistorico becomes its own arg0 element; an empty array sends none, and a null
        /// entry is dropped.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public produtoMovHistorico[] arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        /// <summary>
        /// Kind decides whether an offset is written; an unset value goes out as the minimum
        /// DateTime.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg3;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 4), XmlElement("arg4", Form = XmlSchemaForm.Unqualified)] public int arg4;
    }

    [MessageContract(WrapperName = "AddDevCupomResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class AddDevCupomResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "uptCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class uptCliente {
        /// <summary>
        /// A null cliente sends an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public cliente arg0;
    }

    [MessageContract(WrapperName = "uptClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class uptClienteResponse {
        /// <summary>
        /// Reads 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public int @return;
    }

    [MessageContract(WrapperName = "conn", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class conn {
        /// <summary>
        /// acessoSistema goes out as the request and comes back as a separate instance; the
        /// argument is not updated by the call.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public acessoSistema arg0;
    }

    [MessageContract(WrapperName = "connResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class connResponse {
        /// <summary>
        /// Use this returned object for any value the server sets; null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public acessoSistema @return;
    }

    [MessageContract(WrapperName = "isCnpjCpfCadastrado", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isCnpjCpfCadastrado {
        /// <summary>
        /// Null omits arg0; empty sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "isCnpjCpfCadastradoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isCnpjCpfCadastradoResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getFilialVerba", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getFilialVerba {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getFilialVerbaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getFilialVerbaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public filialVerba @return;
    }

    [MessageContract(WrapperName = "addCartaoBean", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addCartaoBean {
        /// <summary>
        /// The server's changes come back only in the returned object.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public cadastraCartaoBean arg0;
    }

    [MessageContract(WrapperName = "addCartaoBeanResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addCartaoBeanResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public cadastraCartaoBean @return;
    }

    [MessageContract(WrapperName = "getChamadoCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getChamadoCliente {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getChamadoClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getChamadoClienteResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public chamadoCliente @return;
    }

    [MessageContract(WrapperName = "cancelOrcs", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelOrcs {
        /// <summary>
        /// A null orcCancelar sends an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcCancelar arg0;
    }

    [MessageContract(WrapperName = "cancelOrcsResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelOrcsResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getCondicaoPagamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCondicaoPagamento {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "updateReceita", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class updateReceita {
        /// <summary>
        /// The server's changes come back only in the returned clienteReceita.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public clienteReceita arg0;
    }

    [MessageContract(WrapperName = "updateReceitaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class updateReceitaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteReceita @return;
    }

    [MessageContract(WrapperName = "getProdutoDesconto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoDesconto {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public produtoDescontoDados arg0;
    }

    [MessageContract(WrapperName = "addReceita", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addReceita {
        /// <summary>
        /// Same request and response types as updateReceita; only the wrapper name selects the
        /// operation.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public clienteReceita arg0;
    }

    [MessageContract(WrapperName = "addReceitaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addReceitaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteReceita @return;
    }

    [MessageContract(WrapperName = "getResultadoCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getResultadoCliente {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getResultadoClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getResultadoClienteResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultadoCliente @return;
    }

    [MessageContract(WrapperName = "getComboTipoCartao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboTipoCartao { }

    [MessageContract(WrapperName = "addClienteContinuo", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addClienteContinuo {
        /// <summary>
        /// A null clienteContinuo sends an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public clienteContinuo arg0;
    }

    [MessageContract(WrapperName = "addClienteContinuoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addClienteContinuoResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "cancelarBaixaFaturaByProtocolo", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelarBaixaFaturaByProtocolo {
        /// <summary>
        /// Unlike cancelarBaixaFatura, whose first member is an int, this one starts with a string,
        /// so the two requests cannot share field assignments.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Null omits arg2; empty sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public string arg2;
    }

    [MessageContract(WrapperName = "cancelarBaixaFaturaByProtocoloResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelarBaixaFaturaByProtocoloResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "obtemAutorizacao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class obtemAutorizacao {
        /// <summary>
        /// The request type venda differs from the response type autorizaVenda.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public venda arg0;
    }

    [MessageContract(WrapperName = "obtemAutorizacaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class obtemAutorizacaoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public autorizaVenda @return;
    }

    [MessageContract(WrapperName = "getComboOrgExpedidor", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboOrgExpedidor { }

    [MessageContract(WrapperName = "getComboOrgExpedidorResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboOrgExpedidorResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "getReceitaById", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getReceitaById {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getReceitaByIdResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getReceitaByIdResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteReceita @return;
    }

    [MessageContract(WrapperName = "getTipoEntrega", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getTipoEntrega { }

    [MessageContract(WrapperName = "getTipoEntregaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getTipoEntregaResponse {
        /// <summary>
        /// Flattened tipoEntrega items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public tipoEntrega[] @return;
    }

    [MessageContract(WrapperName = "getImpressaoEntregaPremio", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getImpressaoEntregaPremio {
        /// <summary>
        /// Same shape as getImpressaoOrcamento; the wrapper name selects which output is built.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        /// <summary>
        /// Each condicaoPagamento becomes its own arg1 element; a null entry is dropped.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public condicaoPagamento[] arg1;
    }

    [MessageContract(WrapperName = "getImpressaoEntregaPremioResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getImpressaoEntregaPremioResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "getParametrosReceita", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosReceita {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosReceitaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosReceitaResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getDateDBTIME", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDateDBTIME { }

    [MessageContract(WrapperName = "getDateDBTIMEResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDateDBTIMEResponse {
        /// <summary>
        /// A DateTime read from xs:dateTime: check its Kind before comparing it with local clock
        /// values, since a value sent with and one sent without an offset can be read differently.
        /// An absent element leaves the minimum DateTime.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public System.DateTime @return;
    }

    [MessageContract(WrapperName = "getItensByCompra", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getItensByCompra {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getItensByCompraResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getItensByCompraResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteCompraItens[] @return;
    }

    [MessageContract(WrapperName = "isValorTabelaPBMByProduto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isValorTabelaPBMByProduto {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "isValorTabelaPBMByProdutoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isValorTabelaPBMByProdutoResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getOrcamentoPeriodo", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamentoPeriodo {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Two ints then two DateTime values; Kind decides whether each carries an offset, so give
        /// both the same Kind.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg3;
    }

    [MessageContract(WrapperName = "getOrcamentoPeriodoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamentoPeriodoResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getConsultaTransferencia", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaTransferencia {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getConsultaTransferenciaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaTransferenciaResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getConsultaClienteByConvenio", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaClienteByConvenio {
        /// <summary>
        /// An int then a string; null omits arg1.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
    }

    [MessageContract(WrapperName = "getConsultaClienteByConvenioResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaClienteByConvenioResponse {
        /// <summary>
        /// Flattened resultadoConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultadoConsulta[] @return;
    }

    [MessageContract(WrapperName = "baixarFatura", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class baixarFatura {
        /// <summary>
        /// The request type fatura differs from the response type faturaPaga.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public fatura arg0;
    }

    [MessageContract(WrapperName = "baixarFaturaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class baixarFaturaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public faturaPaga @return;
    }

    [MessageContract(WrapperName = "getMoedasPorTipoPagamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getMoedasPorTipoPagamento {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getMoedasPorTipoPagamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getMoedasPorTipoPagamentoResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "cancelarBaixaFatura", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelarBaixaFatura {
        /// <summary>
        /// Starts with an int, unlike cancelarBaixaFaturaByProtocolo, which starts with a string.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Null omits arg2; empty sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public string arg2;
    }

    [MessageContract(WrapperName = "cancelarBaixaFaturaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class cancelarBaixaFaturaResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "addMesclagem", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addMesclagem {
        /// <summary>
        /// Three ints, then an int array at Order 3.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        /// <summary>
        /// Each int becomes its own arg3 element, so four values produce four arg3 elements in a
        /// row; an empty or null array sends none.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int[] arg3;
    }

    [MessageContract(WrapperName = "addMesclagemResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addMesclagemResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getConsultaPremiosPontuacao", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaPremiosPontuacao {
        /// <summary>
        /// double is written in the invariant format, so 1234.5 goes out with a dot even on a
        /// machine whose culture uses a comma.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public double arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getConsultaPremiosPontuacaoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaPremiosPontuacaoResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getCompras", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCompras {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        /// <summary>
        /// Two DateTime values between ints; Kind decides whether an offset is written, and unset
        /// ones go out as the minimum DateTime.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public System.DateTime arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 4), XmlElement("arg4", Form = XmlSchemaForm.Unqualified)] public int arg4;
    }

    [MessageContract(WrapperName = "getComprasResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComprasResponse {
        /// <summary>
        /// Flattened clienteCompras items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteCompras[] @return;
    }

    [MessageContract(WrapperName = "getControleLote", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getControleLote {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getControleLoteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getControleLoteResponse {
        /// <summary>
        /// Flattened lote items, while getLote returns a single lote.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public lote[] @return;
    }

    [MessageContract(WrapperName = "delAcessoSistema", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class delAcessoSistema {
        /// <summary>
        /// A null acessoSistema sends an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public acessoSistema arg0;
    }

    [MessageContract(WrapperName = "delAcessoSistemaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class delAcessoSistemaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }

    [MessageContract(WrapperName = "getParametrosOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosOrcamento {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosOrcamentoResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getConsultaCurvaEstoque", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaCurvaEstoque {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getConsultaCurvaEstoqueResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaCurvaEstoqueResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "getOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamento {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "getOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getOrcamentoResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public orcamento @return;
    }

    [MessageContract(WrapperName = "getConsultaSql", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaSql {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "getConsultaSqlResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaSqlResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultadoConsulta[] @return;
    }

    [MessageContract(WrapperName = "validaCartaoFidelidadeVenda", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaCartaoFidelidadeVenda {
        /// <summary>
        /// Same shape as validaCartaoFidelidade; the wrapper name selects the operation.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
    }

    [MessageContract(WrapperName = "validaCartaoFidelidadeVendaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaCartaoFidelidadeVendaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteCartaoImpresso @return;
    }

    [MessageContract(WrapperName = "getParEmpresa", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParEmpresa {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getParEmpresaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParEmpresaResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public parEmpresa @return;
    }

    [MessageContract(WrapperName = "getComboEspecialidades", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboEspecialidades { }

    [MessageContract(WrapperName = "getComboEspecialidadesResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboEspecialidadesResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "getDateDB", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDateDB { }

    [MessageContract(WrapperName = "getDateDBResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDateDBResponse {
        /// <summary>
        /// Check Kind before comparing with local clock values; the minimum DateTime when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public System.DateTime @return;
    }

    [MessageContract(WrapperName = "isMoeda", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isMoeda {
        /// <summary>
        /// Same shape as isMoedaOutroTipo.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "isMoedaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isMoedaResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getClienteByCpf", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClienteByCpf {
        /// <summary>
        /// Null omits arg0; empty sends an empty element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "getClienteByCpfResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getClienteByCpfResponse {
        /// <summary>
        /// Null when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public cliente @return;
    }

    [MessageContract(WrapperName = "addDebitoPontosFidelidade", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addDebitoPontosFidelidade {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "addDebitoPontosFidelidadeResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addDebitoPontosFidelidadeResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getProdutoPremioByPontos", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoPremioByPontos {
        /// <summary>
        /// double in the invariant format, dot as decimal separator.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public double arg0;
    }

    [MessageContract(WrapperName = "getProdutoPremioByPontosResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getProdutoPremioByPontosResponse {
        /// <summary>
        /// Flattened strings; a null entry is skipped on writing.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string[] @return;
    }

    [MessageContract(WrapperName = "getConsultaCompraTeleVendas", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaCompraTeleVendas {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getConsultaCompraTeleVendasResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getConsultaCompraTeleVendasResponse {
        /// <summary>
        /// Flattened array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public resultConsulta[] @return;
    }

    [MessageContract(WrapperName = "validarNcc", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validarNcc {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "validarNccResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validarNccResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "isAtivo", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isAtivo { }

    [MessageContract(WrapperName = "isAtivoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isAtivoResponse {
        /// <summary>
        /// The request wrapper is empty; a response without a return element reads as false here.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getCodigosDeBarra", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCodigosDeBarra {
        /// <summary>
        /// A single int key.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
    }

    [MessageContract(WrapperName = "getCodigosDeBarraResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getCodigosDeBarraResponse {
        /// <summary>
        /// Flattened strings; null entries are skipped.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string[] @return;
    }

    [MessageContract(WrapperName = "getParametrosOrcamentoPbm", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosOrcamentoPbm {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosOrcamentoPbmResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosOrcamentoPbmResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "validaAdmin", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaAdmin {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
    }

    [MessageContract(WrapperName = "validaAdminResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class validaAdminResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "inserirCreditoPontosAjusteExterno", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class inserirCreditoPontosAjusteExterno {
        /// <summary>
        /// Same shape as inserirDebitoPontosAjusteExterno; the wrapper name alone decides which
        /// operation runs.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public pontosExt arg0;
    }

    [MessageContract(WrapperName = "inserirCreditoPontosAjusteExternoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class inserirCreditoPontosAjusteExternoResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "adicionarOrcamentoFarmaciaPopular", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class adicionarOrcamentoFarmaciaPopular {
        /// <summary>
        /// A string and an int before the byte array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        /// <summary>
        /// Written as one arg2 element of base64 text, not as repeated elements; 3,000 bytes travel
        /// as 4,000 characters. The response has no members, so only the absence of a fault
        /// confirms the call.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public byte[] arg2;
    }

    [MessageContract(WrapperName = "adicionarOrcamentoFarmaciaPopularResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class adicionarOrcamentoFarmaciaPopularResponse { }

    [MessageContract(WrapperName = "addTransferencia", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addTransferencia {
        /// <summary>
        /// An orcamento followed by its transfer items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        /// <summary>
        /// Each transfEstoque becomes its own arg1 element; a null entry is dropped.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public transfEstoque[] arg1;
    }

    [MessageContract(WrapperName = "addTransferenciaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addTransferenciaResponse {
        /// <summary>
        /// Reads 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public int @return;
    }

    [MessageContract(WrapperName = "isProdutoPbm", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isProdutoPbm {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "isProdutoPbmResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isProdutoPbmResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getPercDescProdVend", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getPercDescProdVend {
        /// <summary>
        /// Four positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 3), XmlElement("arg3", Form = XmlSchemaForm.Unqualified)] public int arg3;
    }

    [MessageContract(WrapperName = "getPercDescProdVendResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getPercDescProdVendResponse {
        /// <summary>
        /// xs:double; 0 when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public double @return;
    }

    [MessageContract(WrapperName = "getDebitosCliente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDebitosCliente {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getDebitosClienteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getDebitosClienteResponse {
        /// <summary>
        /// Flattened clienteDebito items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public clienteDebito[] @return;
    }

    [MessageContract(WrapperName = "addOrcamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addOrcamento {
        /// <summary>
        /// Same body as uptOrcamento and the PosPDV pair, but this operation answers with an int
        /// rather than a bool.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public orcamento arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public orcamentoItens[] arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public orcamentoConcorrencia[] arg2;
    }

    [MessageContract(WrapperName = "addOrcamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addOrcamentoResponse {
        /// <summary>
        /// Reads 0 when absent, the same as a real 0.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public int @return;
    }

    [MessageContract(WrapperName = "isProdutoValidoTransferencia", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isProdutoValidoTransferencia {
        /// <summary>
        /// Three positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "isProdutoValidoTransferenciaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isProdutoValidoTransferenciaResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getTipoPgtoTelevendas", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getTipoPgtoTelevendas { }

    [MessageContract(WrapperName = "getTipoPgtoTelevendasResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getTipoPgtoTelevendasResponse {
        /// <summary>
        /// Flattened tipoPgtoTelevendas items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public tipoPgtoTelevendas[] @return;
    }

    [MessageContract(WrapperName = "addEntradaLibTransf", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addEntradaLibTransf {
        /// <summary>
        /// Same first member type as AddDevCupom; each produtoMovHistorico becomes its own arg0
        /// element.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public produtoMovHistorico[] arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 2), XmlElement("arg2", Form = XmlSchemaForm.Unqualified)] public int arg2;
    }

    [MessageContract(WrapperName = "addEntradaLibTransfResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addEntradaLibTransfResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getLote", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getLote {
        /// <summary>
        /// A string then an int; null omits arg0.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getLoteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getLoteResponse {
        /// <summary>
        /// A single lote, while getControleLote returns an array.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public lote @return;
    }

    [MessageContract(WrapperName = "getImagemProduto", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getImagemProduto {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "getImagemProdutoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getImagemProdutoResponse {
        /// <summary>
        /// Arrives as one base64 element and is decoded into bytes, so 48,000 bytes of content
        /// travel as 64,000 characters and count against the binding's message size quota. Null
        /// when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public byte[] @return;
    }

    [MessageContract(WrapperName = "addLibTransferecia", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addLibTransferecia {
        /// <summary>
        /// The wrapper name is matched exactly as written.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public liberacaoTransferencia arg0;
    }

    [MessageContract(WrapperName = "addLibTransfereciaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class addLibTransfereciaResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "isFilialBalancoProgramadoDia", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isFilialBalancoProgramadoDia {
        /// <summary>
        /// Two positional ints.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public int arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public int arg1;
    }

    [MessageContract(WrapperName = "isFilialBalancoProgramadoDiaResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class isFilialBalancoProgramadoDiaResponse {
        /// <summary>
        /// Reads false when absent.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public bool @return;
    }

    [MessageContract(WrapperName = "getParametrosConcorrente", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosConcorrente {
        /// <summary>
        /// Flattened paramConsulta items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public paramConsulta[] arg0;
    }

    [MessageContract(WrapperName = "getParametrosConcorrenteResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getParametrosConcorrenteResponse {
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public consulta @return;
    }

    [MessageContract(WrapperName = "getComboFormaPagamento", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboFormaPagamento { }

    [MessageContract(WrapperName = "getComboFormaPagamentoResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class getComboFormaPagamentoResponse {
        /// <summary>
        /// Flattened arrayCombo items.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public arrayCombo[] @return;
    }

    [MessageContract(WrapperName = "GetPdfFilipetaPropz", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class GetPdfFilipetaPropz {
        /// <summary>
        /// The wrapper name begins with a capital letter and is matched exactly. Two strings in a
        /// row: swapping them compiles but each is bound by its element name.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("arg0", Form = XmlSchemaForm.Unqualified)] public string arg0;
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 1), XmlElement("arg1", Form = XmlSchemaForm.Unqualified)] public string arg1;
    }

    [MessageContract(WrapperName = "GetPdfFilipetaPropzResponse", WrapperNamespace = OrcSRVNs.Ns, IsWrapped = true)]
    public partial class GetPdfFilipetaPropzResponse {
        /// <summary>
        /// Null when absent, empty string when the element is present but empty.
        /// </summary>
        [MessageBodyMember(Namespace = OrcSRVNs.Ns, Order = 0), XmlElement("return", Form = XmlSchemaForm.Unqualified)] public string @return;
    }
}
