using System.Runtime.Serialization;
using System.ServiceModel;

// Service contract and messages of wsconvenio.asmx, written from the operations of wsconvenioSoapClient.cs.
namespace PDVNFCe.WsNortadex
{
    /// <summary>
    /// Used for every action, body element and data member here. Changing it changes all of them at
    /// once, and it must match the service's namespace or no element or action will match.
    /// </summary>
    internal static class WsConvenioNs { public const string Ns = "http://tempuri.org/"; }

    /// <summary>
    /// Every action is this namespace plus the operation name, sent as SOAPAction. ReplyAction "*"
    /// accepts a reply whatever action it declares. An endpoint in configuration must name the
    /// contract as WsNortadex.wsconvenioSoap.
    /// </summary>
    [ServiceContract(Namespace = WsConvenioNs.Ns, ConfigurationName = "WsNortadex.wsconvenioSoap")]
    public interface wsconvenioSoap
    {
        /// <summary>
        /// This is the pattern for the xml-string operations. The request element named after the
        /// operation holds one string child, xml, which is left out when null because
        /// EmitDefaultValue is false. The answer comes from the child named after the operation
        /// plus Result.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterEmpresasIncCart", ReplyAction = "*")] MObterEmpresasIncCartResponse MObterEmpresasIncCart(MObterEmpresasIncCartRequest request);
        /// <summary>
        /// The payload is a plain string, so any XML placed in xml is sent escaped as text, not as
        /// child elements, and the Result string comes back the same way.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MAdicionarConveniado", ReplyAction = "*")] MAdicionarConveniadoResponse MAdicionarConveniado(MAdicionarConveniadoRequest request);
        /// <summary>
        /// The unprefixed ObterGruposProd is a separate action whose request body has no members,
        /// so only this M variant carries an xml parameter.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterGruposProd", ReplyAction = "*")] MObterGruposProdResponse MObterGruposProd(MObterGruposProdRequest request);
        /// <summary>
        /// MListarEmpresas and ListarEmpresas are distinct actions with their own message classes;
        /// changing one leaves the other unchanged.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MListarEmpresas", ReplyAction = "*")] MListarEmpresasResponse MListarEmpresas(MListarEmpresasRequest request);
        /// <summary>
        /// DataMember has no Name here, so the field name is the element name. Renaming the Result
        /// field would stop the answer being read.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MListarEmpresasComAutorizadorDeComprasHabilitado", ReplyAction = "*")] MListarEmpresasComAutorizadorDeComprasHabilitadoResponse MListarEmpresasComAutorizadorDeComprasHabilitado(MListarEmpresasComAutorizadorDeComprasHabilitadoRequest request);
        /// <summary>
        /// MConsultarCartoes, MConsultarCartoesV2 and ConsultarCartoes are three separate actions,
        /// each with its own request and response types.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarCartoes", ReplyAction = "*")] MConsultarCartoesResponse MConsultarCartoes(MConsultarCartoesRequest request);
        /// <summary>
        /// The contract has no typed date member; whatever selects by date must travel inside the
        /// xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarCartoesPorData", ReplyAction = "*")] MConsultarCartoesPorDataResponse MConsultarCartoesPorData(MConsultarCartoesPorDataRequest request);
        /// <summary>
        /// One xml string in and one Result string out; nothing in this contract looks inside
        /// either.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarVendasPontos", ReplyAction = "*")] MConsultarVendasPontosResponse MConsultarVendasPontos(MConsultarVendasPontosRequest request);
        /// <summary>
        /// Distinct from AbrirTransacao: the action, body element and Result element names all
        /// differ, though both take a single xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MAbrirTransacao", ReplyAction = "*")] MAbrirTransacaoResponse MAbrirTransacao(MAbrirTransacaoRequest request);
        /// <summary>
        /// MValidarProdutos and ValidarProdutos share a shape but no types, so editing one message
        /// class leaves the other untouched.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MValidarProdutos", ReplyAction = "*")] MValidarProdutosResponse MValidarProdutos(MValidarProdutosRequest request);
        /// <summary>
        /// Separate from FecharTransacao. Calling the wrong one sends a different SOAPAction and
        /// body element name.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MFecharTransacao", ReplyAction = "*")] MFecharTransacaoResponse MFecharTransacao(MFecharTransacaoRequest request);
        /// <summary>
        /// MConfirmarTransacao and ConfirmarTransacao are independent actions; both carry only the
        /// xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConfirmarTransacao", ReplyAction = "*")] MConfirmarTransacaoResponse MConfirmarTransacao(MConfirmarTransacaoRequest request);
        /// <summary>
        /// Takes a single xml string; the Result string is null when the answer lacks
        /// MObterTransacoesPendentesResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterTransacoesPendentes", ReplyAction = "*")] MObterTransacoesPendentesResponse MObterTransacoesPendentes(MObterTransacoesPendentesRequest request);
        /// <summary>
        /// The body element is MCancelarTransacao in the contract namespace, and its only child is
        /// xml.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MCancelarTransacao", ReplyAction = "*")] MCancelarTransacaoResponse MCancelarTransacao(MCancelarTransacaoRequest request);
        /// <summary>
        /// Same single-string shape as MCancelarTransacao, but a different action and different
        /// element names.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MCancelarProdTrans", ReplyAction = "*")] MCancelarProdTransResponse MCancelarProdTrans(MCancelarProdTransRequest request);
        /// <summary>
        /// The request holds only xml; the reply is read from MSolicitarResgateResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MSolicitarResgate", ReplyAction = "*")] MSolicitarResgateResponse MSolicitarResgate(MSolicitarResgateRequest request);
        /// <summary>
        /// Separate from ValidarFormasPagto, which has its own action and message classes with the
        /// same single xml member.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MValidarFormasPagto", ReplyAction = "*")] MValidarFormasPagtoResponse MValidarFormasPagto(MValidarFormasPagtoRequest request);
        /// <summary>
        /// MConsultarTransacao and MConsultarTransacaoSimples are distinct actions, each with its
        /// own Result element.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarTransacao", ReplyAction = "*")] MConsultarTransacaoResponse MConsultarTransacao(MConsultarTransacaoRequest request);
        /// <summary>
        /// The Result element is MConsultarTransacaoSimplesResult, not the MConsultarTransacao one,
        /// so the two answers are not interchangeable.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarTransacaoSimples", ReplyAction = "*")] MConsultarTransacaoSimplesResponse MConsultarTransacaoSimples(MConsultarTransacaoSimplesRequest request);
        /// <summary>
        /// One of several card lookups: MConsultarCartao, MConsultarCartaoSeg, MConsultarCartaoV2,
        /// MConsultarCartaoLGPD and ConsultarCartao are all separate actions.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarCartao", ReplyAction = "*")] MConsultarCartaoResponse MConsultarCartao(MConsultarCartaoRequest request);
        /// <summary>
        /// Differs from MConsultarCartao only in action and element names; the body is still a
        /// single xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarCartaoSeg", ReplyAction = "*")] MConsultarCartaoSegResponse MConsultarCartaoSeg(MConsultarCartaoSegRequest request);
        /// <summary>
        /// Separate from InformarNF and InformarNFHist, each with its own action and types.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MInformarNF", ReplyAction = "*")] MInformarNFResponse MInformarNF(MInformarNFRequest request);
        /// <summary>
        /// MSolicitarAutorizacao and SolicitarAutorizacao are distinct actions; only the names on
        /// the wire differ.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MSolicitarAutorizacao", ReplyAction = "*")] MSolicitarAutorizacaoResponse MSolicitarAutorizacao(MSolicitarAutorizacaoRequest request);
        /// <summary>
        /// The body is the element MCancelarAutorizacao holding xml, and the answer is
        /// MCancelarAutorizacaoResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MCancelarAutorizacao", ReplyAction = "*")] MCancelarAutorizacaoResponse MCancelarAutorizacao(MCancelarAutorizacaoRequest request);
        /// <summary>
        /// Unlike ConsultarFormasPagto, whose request body is empty, this M variant sends an xml
        /// string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarFormasPagto", ReplyAction = "*")] MConsultarFormasPagtoResponse MConsultarFormasPagto(MConsultarFormasPagtoRequest request);
        /// <summary>
        /// Both MConsultarRegrasDesc and ConsultarRegrasDesc take an xml string, under different
        /// actions and element names.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarRegrasDesc", ReplyAction = "*")] MConsultarRegrasDescResponse MConsultarRegrasDesc(MConsultarRegrasDescRequest request);
        /// <summary>
        /// Singular MConsultarEmpresa and plural MConsultarEmpresas are separate actions with
        /// separate types.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarEmpresa", ReplyAction = "*")] MConsultarEmpresaResponse MConsultarEmpresa(MConsultarEmpresaRequest request);
        /// <summary>
        /// Takes an xml string, whereas the unprefixed ConsultarEmpresas sends an empty request
        /// body.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarEmpresas", ReplyAction = "*")] MConsultarEmpresasResponse MConsultarEmpresas(MConsultarEmpresasRequest request);
        /// <summary>
        /// The request holds only xml; a null xml sends an empty MObterSaldoRestante element.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterSaldoRestante", ReplyAction = "*")] MObterSaldoRestanteResponse MObterSaldoRestante(MObterSaldoRestanteRequest request);
        /// <summary>
        /// MObterProdutosBloqueados and ObterProdutosBloqueados are independent actions with
        /// identical member shapes.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterProdutosBloqueados", ReplyAction = "*")] MObterProdutosBloqueadosResponse MObterProdutosBloqueados(MObterProdutosBloqueadosRequest request);
        /// <summary>
        /// Separate from ObterPagamentos; the reply element is MObterPagamentosResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterPagamentos", ReplyAction = "*")] MObterPagamentosResponse MObterPagamentos(MObterPagamentosRequest request);
        /// <summary>
        /// One xml string in, MObterDetalhePagtoResult out.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterDetalhePagto", ReplyAction = "*")] MObterDetalhePagtoResponse MObterDetalhePagto(MObterDetalhePagtoRequest request);
        /// <summary>
        /// Distinct from ObterAutorizacoesPagto: different action and element names, same single
        /// xml member.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterAutorizacoesPagto", ReplyAction = "*")] MObterAutorizacoesPagtoResponse MObterAutorizacoesPagto(MObterAutorizacoesPagtoRequest request);
        /// <summary>
        /// Separate from InformarProdutos; both send only the xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MInformarProdutos", ReplyAction = "*")] MInformarProdutosResponse MInformarProdutos(MInformarProdutosRequest request);
        /// <summary>
        /// The single xml string is the whole request; there are no typed search fields.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterPesquisaPorChapaCpfNome", ReplyAction = "*")] MObterPesquisaPorChapaCpfNomeResponse MObterPesquisaPorChapaCpfNome(MObterPesquisaPorChapaCpfNomeRequest request);
        /// <summary>
        /// The body element is MConsultarPecPbmsConveniado, and the answer is read from
        /// MConsultarPecPbmsConveniadoResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarPecPbmsConveniado", ReplyAction = "*")] MConsultarPecPbmsConveniadoResponse MConsultarPecPbmsConveniado(MConsultarPecPbmsConveniadoRequest request);
        /// <summary>
        /// The unprefixed twin of MAbrirTransacao. Its SOAPAction is the namespace plus
        /// "AbrirTransacao".
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "AbrirTransacao", ReplyAction = "*")] AbrirTransacaoResponse AbrirTransacao(AbrirTransacaoRequest request);
        /// <summary>
        /// Its own action and types, with the same xml-in, Result-out shape as MValidarProdutos.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ValidarProdutos", ReplyAction = "*")] ValidarProdutosResponse ValidarProdutos(ValidarProdutosRequest request);
        /// <summary>
        /// Unprefixed twin of MFecharTransacao; the reply element is FecharTransacaoResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "FecharTransacao", ReplyAction = "*")] FecharTransacaoResponse FecharTransacao(FecharTransacaoRequest request);
        /// <summary>
        /// Separate from MConfirmarTransacao; it carries only the xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConfirmarTransacao", ReplyAction = "*")] ConfirmarTransacaoResponse ConfirmarTransacao(ConfirmarTransacaoRequest request);
        /// <summary>
        /// Unprefixed twin of MValidarFormasPagto, with the same single xml member.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ValidarFormasPagto", ReplyAction = "*")] ValidarFormasPagtoResponse ValidarFormasPagto(ValidarFormasPagtoRequest request);
        /// <summary>
        /// There is no M-prefixed counterpart in this contract. It takes one xml string and returns
        /// ConsultarAutorizacaoResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarAutorizacao", ReplyAction = "*")] ConsultarAutorizacaoResponse ConsultarAutorizacao(ConsultarAutorizacaoRequest request);
        /// <summary>
        /// Separate from MConsultarCartao and the other card lookups, with its own action and
        /// element names.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarCartao", ReplyAction = "*")] ConsultarCartaoResponse ConsultarCartao(ConsultarCartaoRequest request);
        /// <summary>
        /// Unprefixed twin of MConsultarCartaoSeg; the body is a single xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarCartaoSeg", ReplyAction = "*")] ConsultarCartaoSegResponse ConsultarCartaoSeg(ConsultarCartaoSegRequest request);
        /// <summary>
        /// InformarNF and InformarNFHist are distinct actions; each has its own Result element.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "InformarNF", ReplyAction = "*")] InformarNFResponse InformarNF(InformarNFRequest request);
        /// <summary>
        /// The reply element is InformarNFHistResult, not InformarNFResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "InformarNFHist", ReplyAction = "*")] InformarNFHistResponse InformarNFHist(InformarNFHistRequest request);
        /// <summary>
        /// Unprefixed twin of MSolicitarAutorizacao, sent under its own SOAPAction.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "SolicitarAutorizacao", ReplyAction = "*")] SolicitarAutorizacaoResponse SolicitarAutorizacao(SolicitarAutorizacaoRequest request);
        /// <summary>
        /// Unprefixed twin of MCancelarAutorizacao; it takes one xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "CancelarAutorizacao", ReplyAction = "*")] CancelarAutorizacaoResponse CancelarAutorizacao(CancelarAutorizacaoRequest request);
        /// <summary>
        /// Unprefixed twin of MListarEmpresas, with the same single xml member.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ListarEmpresas", ReplyAction = "*")] ListarEmpresasResponse ListarEmpresas(ListarEmpresasRequest request);
        /// <summary>
        /// Separate from MConsultarCartoes and MConsultarCartoesV2; the reply element is
        /// ConsultarCartoesResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarCartoes", ReplyAction = "*")] ConsultarCartoesResponse ConsultarCartoes(ConsultarCartoesRequest request);
        /// <summary>
        /// The request body class has no members, so the request element ObterGruposProd is sent
        /// empty and no parameter can be passed.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ObterGruposProd", ReplyAction = "*")] ObterGruposProdResponse ObterGruposProd(ObterGruposProdRequest request);
        /// <summary>
        /// The request body class is empty, so ConsultarFormasPagto always goes out with no
        /// parameters.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarFormasPagto", ReplyAction = "*")] ConsultarFormasPagtoResponse ConsultarFormasPagto(ConsultarFormasPagtoRequest request);
        /// <summary>
        /// Unlike ConsultarFormasPagto, this unprefixed operation does carry an xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarRegrasDesc", ReplyAction = "*")] ConsultarRegrasDescResponse ConsultarRegrasDesc(ConsultarRegrasDescRequest request);
        /// <summary>
        /// Singular ConsultarEmpresa takes an xml string; plural ConsultarEmpresas takes nothing.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarEmpresa", ReplyAction = "*")] ConsultarEmpresaResponse ConsultarEmpresa(ConsultarEmpresaRequest request);
        /// <summary>
        /// The request body class has no members, so the request element is always empty.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ConsultarEmpresas", ReplyAction = "*")] ConsultarEmpresasResponse ConsultarEmpresas(ConsultarEmpresasRequest request);
        /// <summary>
        /// Unprefixed twin of MObterSaldoRestante; the reply element is ObterSaldoRestanteResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ObterSaldoRestante", ReplyAction = "*")] ObterSaldoRestanteResponse ObterSaldoRestante(ObterSaldoRestanteRequest request);
        /// <summary>
        /// Unprefixed twin of MObterProdutosBloqueados, with the same single xml member.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ObterProdutosBloqueados", ReplyAction = "*")] ObterProdutosBloqueadosResponse ObterProdutosBloqueados(ObterProdutosBloqueadosRequest request);
        /// <summary>
        /// Unprefixed twin of MObterPagamentos, sent under its own SOAPAction.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ObterPagamentos", ReplyAction = "*")] ObterPagamentosResponse ObterPagamentos(ObterPagamentosRequest request);
        /// <summary>
        /// Unprefixed twin of MObterDetalhePagto; it takes one xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ObterDetalhePagto", ReplyAction = "*")] ObterDetalhePagtoResponse ObterDetalhePagto(ObterDetalhePagtoRequest request);
        /// <summary>
        /// Unprefixed twin of MObterAutorizacoesPagto; the answer is ObterAutorizacoesPagtoResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ObterAutorizacoesPagto", ReplyAction = "*")] ObterAutorizacoesPagtoResponse ObterAutorizacoesPagto(ObterAutorizacoesPagtoRequest request);
        /// <summary>
        /// Unprefixed twin of MInformarProdutos, with the same xml-in, Result-out shape.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "InformarProdutos", ReplyAction = "*")] InformarProdutosResponse InformarProdutos(InformarProdutosRequest request);
        /// <summary>
        /// MObterDadosBig, MObterDadosBigNovo and MObterDadosBigLoja are three separate actions
        /// with separate types.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterDadosBig", ReplyAction = "*")] MObterDadosBigResponse MObterDadosBig(MObterDadosBigRequest request);
        /// <summary>
        /// Same shape as MObterDadosBig but a different action and Result element.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterDadosBigNovo", ReplyAction = "*")] MObterDadosBigNovoResponse MObterDadosBigNovo(MObterDadosBigNovoRequest request);
        /// <summary>
        /// Its own action and types; the reply element is MObterDadosBigLojaResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterDadosBigLoja", ReplyAction = "*")] MObterDadosBigLojaResponse MObterDadosBigLoja(MObterDadosBigLojaRequest request);
        /// <summary>
        /// One xml string in, MObterDadosOffResult out.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterDadosOff", ReplyAction = "*")] MObterDadosOffResponse MObterDadosOff(MObterDadosOffRequest request);
        /// <summary>
        /// Separate from MObterCartoesImpressaoPorData, which has its own action and Result
        /// element.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterCartoesImpressao", ReplyAction = "*")] MObterCartoesImpressaoResponse MObterCartoesImpressao(MObterCartoesImpressaoRequest request);
        /// <summary>
        /// The contract has no typed date member; the selection travels inside xml.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterCartoesImpressaoPorData", ReplyAction = "*")] MObterCartoesImpressaoPorDataResponse MObterCartoesImpressaoPorData(MObterCartoesImpressaoPorDataRequest request);
        /// <summary>
        /// This is the only request here with two typed members instead of xml. senhaEnviada (order
        /// 0) must come before codigo (order 1), and a null value leaves that element out.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "validaTransacaoPromocao", ReplyAction = "*")] validaTransacaoPromocaoResponse validaTransacaoPromocao(validaTransacaoPromocaoRequest request);
        /// <summary>
        /// The request is a single xml string, and the reply is read from ValidarLoginResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "ValidarLogin", ReplyAction = "*")] ValidarLoginResponse ValidarLogin(ValidarLoginRequest request);
        /// <summary>
        /// Separate from MConsultarCartao. Only the names on the wire differ; the body is still one
        /// xml string.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarCartaoV2", ReplyAction = "*")] MConsultarCartaoV2Response MConsultarCartaoV2(MConsultarCartaoV2Request request);
        /// <summary>
        /// Separate from MConsultarCartoes; the reply element is MConsultarCartoesV2Result.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarCartoesV2", ReplyAction = "*")] MConsultarCartoesV2Response MConsultarCartoesV2(MConsultarCartoesV2Request request);
        /// <summary>
        /// One xml string in, MSolicitarConsentimentoResult out.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MSolicitarConsentimento", ReplyAction = "*")] MSolicitarConsentimentoResponse MSolicitarConsentimento(MSolicitarConsentimentoRequest request);
        /// <summary>
        /// Another card lookup with its own action and types, separate from MConsultarCartao and
        /// MConsultarCartaoV2.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarCartaoLGPD", ReplyAction = "*")] MConsultarCartaoLGPDResponse MConsultarCartaoLGPD(MConsultarCartaoLGPDRequest request);
        /// <summary>
        /// The body element is MConsultarDadosTitularAutosservico, holding only xml.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MConsultarDadosTitularAutosservico", ReplyAction = "*")] MConsultarDadosTitularAutosservicoResponse MConsultarDadosTitularAutosservico(MConsultarDadosTitularAutosservicoRequest request);
        /// <summary>
        /// The request holds only xml, and the reply is read from MObterFidelizaMaisResult.
        /// </summary>
        [OperationContract(Action = WsConvenioNs.Ns + "MObterFidelizaMais", ReplyAction = "*")] MObterFidelizaMaisResponse MObterFidelizaMais(MObterFidelizaMaisRequest request);
    }

    [MessageContract(IsWrapped = false)] public partial class MObterEmpresasIncCartRequest { [MessageBodyMember(Name = "MObterEmpresasIncCart", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterEmpresasIncCartRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterEmpresasIncCartRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterEmpresasIncCartResponse { [MessageBodyMember(Name = "MObterEmpresasIncCartResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterEmpresasIncCartResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterEmpresasIncCartResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterEmpresasIncCartResult; }

    [MessageContract(IsWrapped = false)] public partial class MAdicionarConveniadoRequest { [MessageBodyMember(Name = "MAdicionarConveniado", Namespace = WsConvenioNs.Ns, Order = 0)] public MAdicionarConveniadoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MAdicionarConveniadoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MAdicionarConveniadoResponse { [MessageBodyMember(Name = "MAdicionarConveniadoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MAdicionarConveniadoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MAdicionarConveniadoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MAdicionarConveniadoResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterGruposProdRequest { [MessageBodyMember(Name = "MObterGruposProd", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterGruposProdRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterGruposProdRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterGruposProdResponse { [MessageBodyMember(Name = "MObterGruposProdResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterGruposProdResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterGruposProdResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterGruposProdResult; }

    [MessageContract(IsWrapped = false)] public partial class MListarEmpresasRequest { [MessageBodyMember(Name = "MListarEmpresas", Namespace = WsConvenioNs.Ns, Order = 0)] public MListarEmpresasRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MListarEmpresasRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MListarEmpresasResponse { [MessageBodyMember(Name = "MListarEmpresasResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MListarEmpresasResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MListarEmpresasResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MListarEmpresasResult; }

    [MessageContract(IsWrapped = false)] public partial class MListarEmpresasComAutorizadorDeComprasHabilitadoRequest { [MessageBodyMember(Name = "MListarEmpresasComAutorizadorDeComprasHabilitado", Namespace = WsConvenioNs.Ns, Order = 0)] public MListarEmpresasComAutorizadorDeComprasHabilitadoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MListarEmpresasComAutorizadorDeComprasHabilitadoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MListarEmpresasComAutorizadorDeComprasHabilitadoResponse { [MessageBodyMember(Name = "MListarEmpresasComAutorizadorDeComprasHabilitadoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MListarEmpresasComAutorizadorDeComprasHabilitadoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MListarEmpresasComAutorizadorDeComprasHabilitadoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MListarEmpresasComAutorizadorDeComprasHabilitadoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarCartoesRequest { [MessageBodyMember(Name = "MConsultarCartoes", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartoesRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartoesRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarCartoesResponse { [MessageBodyMember(Name = "MConsultarCartoesResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartoesResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartoesResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarCartoesResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarCartoesPorDataRequest { [MessageBodyMember(Name = "MConsultarCartoesPorData", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartoesPorDataRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartoesPorDataRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarCartoesPorDataResponse { [MessageBodyMember(Name = "MConsultarCartoesPorDataResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartoesPorDataResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartoesPorDataResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarCartoesPorDataResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarVendasPontosRequest { [MessageBodyMember(Name = "MConsultarVendasPontos", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarVendasPontosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarVendasPontosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarVendasPontosResponse { [MessageBodyMember(Name = "MConsultarVendasPontosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarVendasPontosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarVendasPontosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarVendasPontosResult; }

    [MessageContract(IsWrapped = false)] public partial class MAbrirTransacaoRequest { [MessageBodyMember(Name = "MAbrirTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public MAbrirTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MAbrirTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MAbrirTransacaoResponse { [MessageBodyMember(Name = "MAbrirTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MAbrirTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MAbrirTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MAbrirTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MValidarProdutosRequest { [MessageBodyMember(Name = "MValidarProdutos", Namespace = WsConvenioNs.Ns, Order = 0)] public MValidarProdutosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MValidarProdutosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MValidarProdutosResponse { [MessageBodyMember(Name = "MValidarProdutosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MValidarProdutosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MValidarProdutosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MValidarProdutosResult; }

    [MessageContract(IsWrapped = false)] public partial class MFecharTransacaoRequest { [MessageBodyMember(Name = "MFecharTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public MFecharTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MFecharTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MFecharTransacaoResponse { [MessageBodyMember(Name = "MFecharTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MFecharTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MFecharTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MFecharTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConfirmarTransacaoRequest { [MessageBodyMember(Name = "MConfirmarTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public MConfirmarTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConfirmarTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConfirmarTransacaoResponse { [MessageBodyMember(Name = "MConfirmarTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConfirmarTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConfirmarTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConfirmarTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterTransacoesPendentesRequest { [MessageBodyMember(Name = "MObterTransacoesPendentes", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterTransacoesPendentesRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterTransacoesPendentesRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterTransacoesPendentesResponse { [MessageBodyMember(Name = "MObterTransacoesPendentesResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterTransacoesPendentesResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterTransacoesPendentesResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterTransacoesPendentesResult; }

    [MessageContract(IsWrapped = false)] public partial class MCancelarTransacaoRequest { [MessageBodyMember(Name = "MCancelarTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public MCancelarTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MCancelarTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MCancelarTransacaoResponse { [MessageBodyMember(Name = "MCancelarTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MCancelarTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MCancelarTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MCancelarTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MCancelarProdTransRequest { [MessageBodyMember(Name = "MCancelarProdTrans", Namespace = WsConvenioNs.Ns, Order = 0)] public MCancelarProdTransRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MCancelarProdTransRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MCancelarProdTransResponse { [MessageBodyMember(Name = "MCancelarProdTransResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MCancelarProdTransResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MCancelarProdTransResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MCancelarProdTransResult; }

    [MessageContract(IsWrapped = false)] public partial class MSolicitarResgateRequest { [MessageBodyMember(Name = "MSolicitarResgate", Namespace = WsConvenioNs.Ns, Order = 0)] public MSolicitarResgateRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MSolicitarResgateRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MSolicitarResgateResponse { [MessageBodyMember(Name = "MSolicitarResgateResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MSolicitarResgateResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MSolicitarResgateResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MSolicitarResgateResult; }

    [MessageContract(IsWrapped = false)] public partial class MValidarFormasPagtoRequest { [MessageBodyMember(Name = "MValidarFormasPagto", Namespace = WsConvenioNs.Ns, Order = 0)] public MValidarFormasPagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MValidarFormasPagtoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MValidarFormasPagtoResponse { [MessageBodyMember(Name = "MValidarFormasPagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MValidarFormasPagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MValidarFormasPagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MValidarFormasPagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarTransacaoRequest { [MessageBodyMember(Name = "MConsultarTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarTransacaoResponse { [MessageBodyMember(Name = "MConsultarTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarTransacaoSimplesRequest { [MessageBodyMember(Name = "MConsultarTransacaoSimples", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarTransacaoSimplesRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarTransacaoSimplesRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarTransacaoSimplesResponse { [MessageBodyMember(Name = "MConsultarTransacaoSimplesResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarTransacaoSimplesResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarTransacaoSimplesResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarTransacaoSimplesResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoRequest { [MessageBodyMember(Name = "MConsultarCartao", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoResponse { [MessageBodyMember(Name = "MConsultarCartaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarCartaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoSegRequest { [MessageBodyMember(Name = "MConsultarCartaoSeg", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoSegRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoSegRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoSegResponse { [MessageBodyMember(Name = "MConsultarCartaoSegResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoSegResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoSegResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarCartaoSegResult; }

    [MessageContract(IsWrapped = false)] public partial class MInformarNFRequest { [MessageBodyMember(Name = "MInformarNF", Namespace = WsConvenioNs.Ns, Order = 0)] public MInformarNFRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MInformarNFRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MInformarNFResponse { [MessageBodyMember(Name = "MInformarNFResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MInformarNFResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MInformarNFResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MInformarNFResult; }

    [MessageContract(IsWrapped = false)] public partial class MSolicitarAutorizacaoRequest { [MessageBodyMember(Name = "MSolicitarAutorizacao", Namespace = WsConvenioNs.Ns, Order = 0)] public MSolicitarAutorizacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MSolicitarAutorizacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MSolicitarAutorizacaoResponse { [MessageBodyMember(Name = "MSolicitarAutorizacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MSolicitarAutorizacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MSolicitarAutorizacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MSolicitarAutorizacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MCancelarAutorizacaoRequest { [MessageBodyMember(Name = "MCancelarAutorizacao", Namespace = WsConvenioNs.Ns, Order = 0)] public MCancelarAutorizacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MCancelarAutorizacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MCancelarAutorizacaoResponse { [MessageBodyMember(Name = "MCancelarAutorizacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MCancelarAutorizacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MCancelarAutorizacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MCancelarAutorizacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarFormasPagtoRequest { [MessageBodyMember(Name = "MConsultarFormasPagto", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarFormasPagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarFormasPagtoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarFormasPagtoResponse { [MessageBodyMember(Name = "MConsultarFormasPagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarFormasPagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarFormasPagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarFormasPagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarRegrasDescRequest { [MessageBodyMember(Name = "MConsultarRegrasDesc", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarRegrasDescRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarRegrasDescRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarRegrasDescResponse { [MessageBodyMember(Name = "MConsultarRegrasDescResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarRegrasDescResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarRegrasDescResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarRegrasDescResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarEmpresaRequest { [MessageBodyMember(Name = "MConsultarEmpresa", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarEmpresaRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarEmpresaRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarEmpresaResponse { [MessageBodyMember(Name = "MConsultarEmpresaResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarEmpresaResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarEmpresaResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarEmpresaResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarEmpresasRequest { [MessageBodyMember(Name = "MConsultarEmpresas", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarEmpresasRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarEmpresasRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarEmpresasResponse { [MessageBodyMember(Name = "MConsultarEmpresasResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarEmpresasResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarEmpresasResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarEmpresasResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterSaldoRestanteRequest { [MessageBodyMember(Name = "MObterSaldoRestante", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterSaldoRestanteRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterSaldoRestanteRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterSaldoRestanteResponse { [MessageBodyMember(Name = "MObterSaldoRestanteResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterSaldoRestanteResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterSaldoRestanteResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterSaldoRestanteResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterProdutosBloqueadosRequest { [MessageBodyMember(Name = "MObterProdutosBloqueados", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterProdutosBloqueadosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterProdutosBloqueadosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterProdutosBloqueadosResponse { [MessageBodyMember(Name = "MObterProdutosBloqueadosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterProdutosBloqueadosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterProdutosBloqueadosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterProdutosBloqueadosResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterPagamentosRequest { [MessageBodyMember(Name = "MObterPagamentos", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterPagamentosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterPagamentosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterPagamentosResponse { [MessageBodyMember(Name = "MObterPagamentosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterPagamentosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterPagamentosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterPagamentosResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterDetalhePagtoRequest { [MessageBodyMember(Name = "MObterDetalhePagto", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDetalhePagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDetalhePagtoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterDetalhePagtoResponse { [MessageBodyMember(Name = "MObterDetalhePagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDetalhePagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDetalhePagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterDetalhePagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterAutorizacoesPagtoRequest { [MessageBodyMember(Name = "MObterAutorizacoesPagto", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterAutorizacoesPagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterAutorizacoesPagtoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterAutorizacoesPagtoResponse { [MessageBodyMember(Name = "MObterAutorizacoesPagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterAutorizacoesPagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterAutorizacoesPagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterAutorizacoesPagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class MInformarProdutosRequest { [MessageBodyMember(Name = "MInformarProdutos", Namespace = WsConvenioNs.Ns, Order = 0)] public MInformarProdutosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MInformarProdutosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MInformarProdutosResponse { [MessageBodyMember(Name = "MInformarProdutosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MInformarProdutosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MInformarProdutosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MInformarProdutosResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterPesquisaPorChapaCpfNomeRequest { [MessageBodyMember(Name = "MObterPesquisaPorChapaCpfNome", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterPesquisaPorChapaCpfNomeRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterPesquisaPorChapaCpfNomeRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterPesquisaPorChapaCpfNomeResponse { [MessageBodyMember(Name = "MObterPesquisaPorChapaCpfNomeResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterPesquisaPorChapaCpfNomeResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterPesquisaPorChapaCpfNomeResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterPesquisaPorChapaCpfNomeResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarPecPbmsConveniadoRequest { [MessageBodyMember(Name = "MConsultarPecPbmsConveniado", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarPecPbmsConveniadoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarPecPbmsConveniadoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarPecPbmsConveniadoResponse { [MessageBodyMember(Name = "MConsultarPecPbmsConveniadoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarPecPbmsConveniadoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarPecPbmsConveniadoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarPecPbmsConveniadoResult; }

    [MessageContract(IsWrapped = false)] public partial class AbrirTransacaoRequest { [MessageBodyMember(Name = "AbrirTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public AbrirTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class AbrirTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class AbrirTransacaoResponse { [MessageBodyMember(Name = "AbrirTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public AbrirTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class AbrirTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string AbrirTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class ValidarProdutosRequest { [MessageBodyMember(Name = "ValidarProdutos", Namespace = WsConvenioNs.Ns, Order = 0)] public ValidarProdutosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ValidarProdutosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ValidarProdutosResponse { [MessageBodyMember(Name = "ValidarProdutosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ValidarProdutosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ValidarProdutosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ValidarProdutosResult; }

    [MessageContract(IsWrapped = false)] public partial class FecharTransacaoRequest { [MessageBodyMember(Name = "FecharTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public FecharTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class FecharTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class FecharTransacaoResponse { [MessageBodyMember(Name = "FecharTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public FecharTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class FecharTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string FecharTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class ConfirmarTransacaoRequest { [MessageBodyMember(Name = "ConfirmarTransacao", Namespace = WsConvenioNs.Ns, Order = 0)] public ConfirmarTransacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConfirmarTransacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ConfirmarTransacaoResponse { [MessageBodyMember(Name = "ConfirmarTransacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConfirmarTransacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConfirmarTransacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConfirmarTransacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class ValidarFormasPagtoRequest { [MessageBodyMember(Name = "ValidarFormasPagto", Namespace = WsConvenioNs.Ns, Order = 0)] public ValidarFormasPagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ValidarFormasPagtoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ValidarFormasPagtoResponse { [MessageBodyMember(Name = "ValidarFormasPagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ValidarFormasPagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ValidarFormasPagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ValidarFormasPagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarAutorizacaoRequest { [MessageBodyMember(Name = "ConsultarAutorizacao", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarAutorizacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarAutorizacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ConsultarAutorizacaoResponse { [MessageBodyMember(Name = "ConsultarAutorizacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarAutorizacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarAutorizacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarAutorizacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarCartaoRequest { [MessageBodyMember(Name = "ConsultarCartao", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarCartaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarCartaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ConsultarCartaoResponse { [MessageBodyMember(Name = "ConsultarCartaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarCartaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarCartaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarCartaoResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarCartaoSegRequest { [MessageBodyMember(Name = "ConsultarCartaoSeg", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarCartaoSegRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarCartaoSegRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ConsultarCartaoSegResponse { [MessageBodyMember(Name = "ConsultarCartaoSegResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarCartaoSegResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarCartaoSegResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarCartaoSegResult; }

    [MessageContract(IsWrapped = false)] public partial class InformarNFRequest { [MessageBodyMember(Name = "InformarNF", Namespace = WsConvenioNs.Ns, Order = 0)] public InformarNFRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class InformarNFRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class InformarNFResponse { [MessageBodyMember(Name = "InformarNFResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public InformarNFResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class InformarNFResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string InformarNFResult; }

    [MessageContract(IsWrapped = false)] public partial class InformarNFHistRequest { [MessageBodyMember(Name = "InformarNFHist", Namespace = WsConvenioNs.Ns, Order = 0)] public InformarNFHistRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class InformarNFHistRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class InformarNFHistResponse { [MessageBodyMember(Name = "InformarNFHistResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public InformarNFHistResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class InformarNFHistResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string InformarNFHistResult; }

    [MessageContract(IsWrapped = false)] public partial class SolicitarAutorizacaoRequest { [MessageBodyMember(Name = "SolicitarAutorizacao", Namespace = WsConvenioNs.Ns, Order = 0)] public SolicitarAutorizacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class SolicitarAutorizacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class SolicitarAutorizacaoResponse { [MessageBodyMember(Name = "SolicitarAutorizacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public SolicitarAutorizacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class SolicitarAutorizacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string SolicitarAutorizacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class CancelarAutorizacaoRequest { [MessageBodyMember(Name = "CancelarAutorizacao", Namespace = WsConvenioNs.Ns, Order = 0)] public CancelarAutorizacaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class CancelarAutorizacaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class CancelarAutorizacaoResponse { [MessageBodyMember(Name = "CancelarAutorizacaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public CancelarAutorizacaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class CancelarAutorizacaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string CancelarAutorizacaoResult; }

    [MessageContract(IsWrapped = false)] public partial class ListarEmpresasRequest { [MessageBodyMember(Name = "ListarEmpresas", Namespace = WsConvenioNs.Ns, Order = 0)] public ListarEmpresasRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ListarEmpresasRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ListarEmpresasResponse { [MessageBodyMember(Name = "ListarEmpresasResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ListarEmpresasResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ListarEmpresasResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ListarEmpresasResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarCartoesRequest { [MessageBodyMember(Name = "ConsultarCartoes", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarCartoesRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarCartoesRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ConsultarCartoesResponse { [MessageBodyMember(Name = "ConsultarCartoesResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarCartoesResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarCartoesResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarCartoesResult; }

    [MessageContract(IsWrapped = false)] public partial class ObterGruposProdRequest { [MessageBodyMember(Name = "ObterGruposProd", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterGruposProdRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterGruposProdRequestBody { }
    [MessageContract(IsWrapped = false)] public partial class ObterGruposProdResponse { [MessageBodyMember(Name = "ObterGruposProdResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterGruposProdResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterGruposProdResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ObterGruposProdResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarFormasPagtoRequest { [MessageBodyMember(Name = "ConsultarFormasPagto", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarFormasPagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarFormasPagtoRequestBody { }
    [MessageContract(IsWrapped = false)] public partial class ConsultarFormasPagtoResponse { [MessageBodyMember(Name = "ConsultarFormasPagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarFormasPagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarFormasPagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarFormasPagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarRegrasDescRequest { [MessageBodyMember(Name = "ConsultarRegrasDesc", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarRegrasDescRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarRegrasDescRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ConsultarRegrasDescResponse { [MessageBodyMember(Name = "ConsultarRegrasDescResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarRegrasDescResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarRegrasDescResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarRegrasDescResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarEmpresaRequest { [MessageBodyMember(Name = "ConsultarEmpresa", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarEmpresaRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarEmpresaRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ConsultarEmpresaResponse { [MessageBodyMember(Name = "ConsultarEmpresaResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarEmpresaResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarEmpresaResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarEmpresaResult; }

    [MessageContract(IsWrapped = false)] public partial class ConsultarEmpresasRequest { [MessageBodyMember(Name = "ConsultarEmpresas", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarEmpresasRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarEmpresasRequestBody { }
    [MessageContract(IsWrapped = false)] public partial class ConsultarEmpresasResponse { [MessageBodyMember(Name = "ConsultarEmpresasResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ConsultarEmpresasResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ConsultarEmpresasResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ConsultarEmpresasResult; }

    [MessageContract(IsWrapped = false)] public partial class ObterSaldoRestanteRequest { [MessageBodyMember(Name = "ObterSaldoRestante", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterSaldoRestanteRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterSaldoRestanteRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ObterSaldoRestanteResponse { [MessageBodyMember(Name = "ObterSaldoRestanteResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterSaldoRestanteResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterSaldoRestanteResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ObterSaldoRestanteResult; }

    [MessageContract(IsWrapped = false)] public partial class ObterProdutosBloqueadosRequest { [MessageBodyMember(Name = "ObterProdutosBloqueados", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterProdutosBloqueadosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterProdutosBloqueadosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ObterProdutosBloqueadosResponse { [MessageBodyMember(Name = "ObterProdutosBloqueadosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterProdutosBloqueadosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterProdutosBloqueadosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ObterProdutosBloqueadosResult; }

    [MessageContract(IsWrapped = false)] public partial class ObterPagamentosRequest { [MessageBodyMember(Name = "ObterPagamentos", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterPagamentosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterPagamentosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ObterPagamentosResponse { [MessageBodyMember(Name = "ObterPagamentosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterPagamentosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterPagamentosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ObterPagamentosResult; }

    [MessageContract(IsWrapped = false)] public partial class ObterDetalhePagtoRequest { [MessageBodyMember(Name = "ObterDetalhePagto", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterDetalhePagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterDetalhePagtoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ObterDetalhePagtoResponse { [MessageBodyMember(Name = "ObterDetalhePagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterDetalhePagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterDetalhePagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ObterDetalhePagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class ObterAutorizacoesPagtoRequest { [MessageBodyMember(Name = "ObterAutorizacoesPagto", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterAutorizacoesPagtoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterAutorizacoesPagtoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ObterAutorizacoesPagtoResponse { [MessageBodyMember(Name = "ObterAutorizacoesPagtoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ObterAutorizacoesPagtoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ObterAutorizacoesPagtoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ObterAutorizacoesPagtoResult; }

    [MessageContract(IsWrapped = false)] public partial class InformarProdutosRequest { [MessageBodyMember(Name = "InformarProdutos", Namespace = WsConvenioNs.Ns, Order = 0)] public InformarProdutosRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class InformarProdutosRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class InformarProdutosResponse { [MessageBodyMember(Name = "InformarProdutosResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public InformarProdutosResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class InformarProdutosResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string InformarProdutosResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterDadosBigRequest { [MessageBodyMember(Name = "MObterDadosBig", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosBigRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosBigRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterDadosBigResponse { [MessageBodyMember(Name = "MObterDadosBigResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosBigResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosBigResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterDadosBigResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterDadosBigNovoRequest { [MessageBodyMember(Name = "MObterDadosBigNovo", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosBigNovoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosBigNovoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterDadosBigNovoResponse { [MessageBodyMember(Name = "MObterDadosBigNovoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosBigNovoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosBigNovoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterDadosBigNovoResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterDadosBigLojaRequest { [MessageBodyMember(Name = "MObterDadosBigLoja", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosBigLojaRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosBigLojaRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterDadosBigLojaResponse { [MessageBodyMember(Name = "MObterDadosBigLojaResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosBigLojaResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosBigLojaResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterDadosBigLojaResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterDadosOffRequest { [MessageBodyMember(Name = "MObterDadosOff", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosOffRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosOffRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterDadosOffResponse { [MessageBodyMember(Name = "MObterDadosOffResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterDadosOffResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterDadosOffResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterDadosOffResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterCartoesImpressaoRequest { [MessageBodyMember(Name = "MObterCartoesImpressao", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterCartoesImpressaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterCartoesImpressaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterCartoesImpressaoResponse { [MessageBodyMember(Name = "MObterCartoesImpressaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterCartoesImpressaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterCartoesImpressaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterCartoesImpressaoResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterCartoesImpressaoPorDataRequest { [MessageBodyMember(Name = "MObterCartoesImpressaoPorData", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterCartoesImpressaoPorDataRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterCartoesImpressaoPorDataRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterCartoesImpressaoPorDataResponse { [MessageBodyMember(Name = "MObterCartoesImpressaoPorDataResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterCartoesImpressaoPorDataResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterCartoesImpressaoPorDataResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterCartoesImpressaoPorDataResult; }

    [MessageContract(IsWrapped = false)] public partial class validaTransacaoPromocaoRequest { [MessageBodyMember(Name = "validaTransacaoPromocao", Namespace = WsConvenioNs.Ns, Order = 0)] public validaTransacaoPromocaoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class validaTransacaoPromocaoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string senhaEnviada; [DataMember(EmitDefaultValue = false, Order = 1)] public string codigo; }
    [MessageContract(IsWrapped = false)] public partial class validaTransacaoPromocaoResponse { [MessageBodyMember(Name = "validaTransacaoPromocaoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public validaTransacaoPromocaoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class validaTransacaoPromocaoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string validaTransacaoPromocaoResult; }

    [MessageContract(IsWrapped = false)] public partial class ValidarLoginRequest { [MessageBodyMember(Name = "ValidarLogin", Namespace = WsConvenioNs.Ns, Order = 0)] public ValidarLoginRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ValidarLoginRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class ValidarLoginResponse { [MessageBodyMember(Name = "ValidarLoginResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public ValidarLoginResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class ValidarLoginResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string ValidarLoginResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoV2Request { [MessageBodyMember(Name = "MConsultarCartaoV2", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoV2RequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoV2RequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoV2Response { [MessageBodyMember(Name = "MConsultarCartaoV2Response", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoV2ResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoV2ResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarCartaoV2Result; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarCartoesV2Request { [MessageBodyMember(Name = "MConsultarCartoesV2", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartoesV2RequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartoesV2RequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarCartoesV2Response { [MessageBodyMember(Name = "MConsultarCartoesV2Response", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartoesV2ResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartoesV2ResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarCartoesV2Result; }

    [MessageContract(IsWrapped = false)] public partial class MSolicitarConsentimentoRequest { [MessageBodyMember(Name = "MSolicitarConsentimento", Namespace = WsConvenioNs.Ns, Order = 0)] public MSolicitarConsentimentoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MSolicitarConsentimentoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MSolicitarConsentimentoResponse { [MessageBodyMember(Name = "MSolicitarConsentimentoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MSolicitarConsentimentoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MSolicitarConsentimentoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MSolicitarConsentimentoResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoLGPDRequest { [MessageBodyMember(Name = "MConsultarCartaoLGPD", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoLGPDRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoLGPDRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarCartaoLGPDResponse { [MessageBodyMember(Name = "MConsultarCartaoLGPDResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarCartaoLGPDResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarCartaoLGPDResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarCartaoLGPDResult; }

    [MessageContract(IsWrapped = false)] public partial class MConsultarDadosTitularAutosservicoRequest { [MessageBodyMember(Name = "MConsultarDadosTitularAutosservico", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarDadosTitularAutosservicoRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarDadosTitularAutosservicoRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MConsultarDadosTitularAutosservicoResponse { [MessageBodyMember(Name = "MConsultarDadosTitularAutosservicoResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MConsultarDadosTitularAutosservicoResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MConsultarDadosTitularAutosservicoResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MConsultarDadosTitularAutosservicoResult; }

    [MessageContract(IsWrapped = false)] public partial class MObterFidelizaMaisRequest { [MessageBodyMember(Name = "MObterFidelizaMais", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterFidelizaMaisRequestBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterFidelizaMaisRequestBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string xml; }
    [MessageContract(IsWrapped = false)] public partial class MObterFidelizaMaisResponse { [MessageBodyMember(Name = "MObterFidelizaMaisResponse", Namespace = WsConvenioNs.Ns, Order = 0)] public MObterFidelizaMaisResponseBody Body; }
    [DataContract(Namespace = WsConvenioNs.Ns)] public partial class MObterFidelizaMaisResponseBody { [DataMember(EmitDefaultValue = false, Order = 0)] public string MObterFidelizaMaisResult; }
}
