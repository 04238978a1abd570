namespace PDVNFCe.OrcSRV {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://web.server.orcamento.lanriren.br/", ConfigurationName="OrcSRV.OrcamentoSRV")]
    public interface OrcamentoSRV {

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        validaStatusOrcResponse validaStatusOrc(validaStatusOrc request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaProdutoBrindeResponse getConsultaProdutoBrinde(getConsultaProdutoBrinde request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        vincularCartaoResponse vincularCartao(vincularCartao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosReqEntradaProdutosResponse getParametrosReqEntradaProdutos(getParametrosReqEntradaProdutos request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosClienteDependenteResponse getParametrosClienteDependente(getParametrosClienteDependente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getFuncionarioResponse getFuncionario(getFuncionario request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        AlterarInfomacaoSenhaPDVResponse AlterarInfomacaoSenhaPDV(AlterarInfomacaoSenhaPDV request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosClienteByTelefoneResponse getParametrosClienteByTelefone(getParametrosClienteByTelefone request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosCidadesResponse getParametrosCidades(getParametrosCidades request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.LoginException), Action="", Name="LoginException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addOrcTeleResponse addOrcTele(addOrcTele request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboTipoClienteResponse getComboTipoCliente(getComboTipoCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        cancelOrcResponse cancelOrc(cancelOrc request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getUsuarioAcessoResponse getUsuarioAcesso(getUsuarioAcesso request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getCdBarrasByIdResponse getCdBarrasById(getCdBarrasById request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosFuncionarioResponse getParametrosFuncionario(getParametrosFuncionario request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosPrincipioAtivoResponse getParametrosPrincipioAtivo(getParametrosPrincipioAtivo request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        AlterarInfomacaoPDVResponse AlterarInfomacaoPDV(AlterarInfomacaoPDV request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosClienteDescontoResponse getParametrosClienteDesconto(getParametrosClienteDesconto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        nxtOrcamentoResponse nxtOrcamento(nxtOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getImpressaoOrcamentoResponse getImpressaoOrcamento(getImpressaoOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getResultadoConsultaResponse getResultadoConsulta(getResultadoConsulta request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getTipoValorPBMResponse getTipoValorPBM(getTipoValorPBM request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        cadProdutosResponse cadProdutos(cadProdutos request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addClienteResponse addCliente(addCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        adicionarOrcamentoProdManipuladoResponse adicionarOrcamentoProdManipulado(adicionarOrcamentoProdManipulado request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        uptOrcamentoResponse uptOrcamento(uptOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosMedicoResponse getParametrosMedico(getParametrosMedico request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getEtiquetaProdutoResponse getEtiquetaProduto(getEtiquetaProduto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getAutPbmResponse getAutPbm(getAutPbm request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addOrcamentoPosPDVResponse addOrcamentoPosPDV(addOrcamentoPosPDV request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addVendaConvenioResponse addVendaConvenio(addVendaConvenio request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaReqFiliaisResponse getConsultaReqFiliais(getConsultaReqFiliais request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosProdDescFideliadadeResponse getParametrosProdDescFideliadade(getParametrosProdDescFideliadade request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getCepBYCepResponse getCepBYCep(getCepBYCep request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConvenioResponse getConvenio(getConvenio request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getValidaOperadorMarkaResponse getValidaOperadorMarka(getValidaOperadorMarka request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getOrcSrvResponse getOrcSrv(getOrcSrv request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        updateMedicoResponse updateMedico(updateMedico request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isMoedaOutroTipoResponse isMoedaOutroTipo(isMoedaOutroTipo request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getMedicoResponse getMedico(getMedico request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getOrcamentoByClienteResponse getOrcamentoByCliente(getOrcamentoByCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        inserirDebitoPontosAjusteExternoResponse inserirDebitoPontosAjusteExterno(inserirDebitoPontosAjusteExterno request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addMedicoResponse addMedico(addMedico request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaProdPrincAtivoResponse getConsultaProdPrincAtivo(getConsultaProdPrincAtivo request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getAutValeCompraResponse getAutValeCompra(getAutValeCompra request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaProdFPopularResponse getConsultaProdFPopular(getConsultaProdFPopular request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getClienteOrcamentoMarkaResponse getClienteOrcamentoMarka(getClienteOrcamentoMarka request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConcorrenciaResponse getConcorrencia(getConcorrencia request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getClienteOrcamentoResponse getClienteOrcamento(getClienteOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getPbmsProdutoResponse getPbmsProduto(getPbmsProduto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        validaCartaoFidelidadeResponse validaCartaoFidelidade(validaCartaoFidelidade request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaReqFiliaisProdutosResponse getConsultaReqFiliaisProdutos(getConsultaReqFiliaisProdutos request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaProdutoCampanhaResponse getConsultaProdutoCampanha(getConsultaProdutoCampanha request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParAplicacaoResponse getParAplicacao(getParAplicacao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getCliContResponse getCliCont(getCliCont request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        executeSqlResponse executeSql(executeSql request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosConvenioResponse getParametrosConvenio(getParametrosConvenio request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getVersaoResponse getVersao(getVersao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosCEPResponse getParametrosCEP(getParametrosCEP request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getClienteResponse getCliente(getCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getOrcamentoProdutoResponse getOrcamentoProduto(getOrcamentoProduto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addValeComprasResponse addValeCompras(addValeCompras request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getUltimoOrcamentoSQLResponse getUltimoOrcamentoSQL(getUltimoOrcamentoSQL request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getDBToLongResponse getDBToLong(getDBToLong request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        setOcorrenciaLidaResponse setOcorrenciaLida(setOcorrenciaLida request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboMotivoCancelOrcamentoResponse getComboMotivoCancelOrcamento(getComboMotivoCancelOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addEtiquetaResponse addEtiqueta(addEtiqueta request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getEtiquetaResponse getEtiqueta(getEtiqueta request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getProdutoEquivApresResponse getProdutoEquivApres(getProdutoEquivApres request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboFilialResponse getComboFilial(getComboFilial request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getCliCrediarioParcResponse getCliCrediarioParc(getCliCrediarioParc request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getSemafaroByFilialResponse getSemafaroByFilial(getSemafaroByFilial request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        upperResponse upper(upper request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getFuncionarioByCdUsuResponse getFuncionarioByCdUsu(getFuncionarioByCdUsu request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getClientePontuacaoResponse getClientePontuacao(getClientePontuacao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosClienteResponse getParametrosCliente(getParametrosCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosReqEntradaResponse getParametrosReqEntrada(getParametrosReqEntrada request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboRegiaoClienteResponse getComboRegiaoCliente(getComboRegiaoCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboTipoDocResponse getComboTipoDoc(getComboTipoDoc request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getEmpresaResponse getEmpresa(getEmpresa request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosProdutoResponse getParametrosProduto(getParametrosProduto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addChamadoRespostaResponse addChamadoResposta(addChamadoResposta request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addInstituicaoResponse addInstituicao(addInstituicao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaEstoqueFiliaisResponse getConsultaEstoqueFiliais(getConsultaEstoqueFiliais request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getProdutoTransferenciaResponse getProdutoTransferencia(getProdutoTransferencia request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosDevCumponResponse getParametrosDevCumpon(getParametrosDevCumpon request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getInfProdutoResponse getInfProduto(getInfProduto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        uptOrcamentoPosPDVResponse uptOrcamentoPosPDV(uptOrcamentoPosPDV request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getCompraByEcfResponse getCompraByEcf(getCompraByEcf request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getPercDescByLinhaByVendResponse getPercDescByLinhaByVend(getPercDescByLinhaByVend request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getServidoresTelevendasResponse getServidoresTelevendas(getServidoresTelevendas request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getProdutoCampanhaPontuacaoResponse getProdutoCampanhaPontuacao(getProdutoCampanhaPontuacao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConvenioByIdResponse getConvenioById(getConvenioById request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaEstasticaClienteResponse getConsultaEstasticaCliente(getConsultaEstasticaCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboInstituicoesResponse getComboInstituicoes(getComboInstituicoes request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        AddDevCupomResponse AddDevCupom(AddDevCupom request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        uptClienteResponse uptCliente(uptCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        connResponse conn(conn request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isCnpjCpfCadastradoResponse isCnpjCpfCadastrado(isCnpjCpfCadastrado request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getFilialVerbaResponse getFilialVerba(getFilialVerba request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addCartaoBeanResponse addCartaoBean(addCartaoBean request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getChamadoClienteResponse getChamadoCliente(getChamadoCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        cancelOrcsResponse cancelOrcs(cancelOrcs request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getCondicaoPagamentoResponse getCondicaoPagamento(getCondicaoPagamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        updateReceitaResponse updateReceita(updateReceita request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getProdutoDescontoResponse getProdutoDesconto(getProdutoDesconto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addReceitaResponse addReceita(addReceita request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getResultadoClienteResponse getResultadoCliente(getResultadoCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboTipoCartaoResponse getComboTipoCartao(getComboTipoCartao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addClienteContinuoResponse addClienteContinuo(addClienteContinuo request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        cancelarBaixaFaturaByProtocoloResponse cancelarBaixaFaturaByProtocolo(cancelarBaixaFaturaByProtocolo request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        obtemAutorizacaoResponse obtemAutorizacao(obtemAutorizacao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboOrgExpedidorResponse getComboOrgExpedidor(getComboOrgExpedidor request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getReceitaByIdResponse getReceitaById(getReceitaById request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getTipoEntregaResponse getTipoEntrega(getTipoEntrega request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getImpressaoEntregaPremioResponse getImpressaoEntregaPremio(getImpressaoEntregaPremio request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosReceitaResponse getParametrosReceita(getParametrosReceita request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getDateDBTIMEResponse getDateDBTIME(getDateDBTIME request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getItensByCompraResponse getItensByCompra(getItensByCompra request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isValorTabelaPBMByProdutoResponse isValorTabelaPBMByProduto(isValorTabelaPBMByProduto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getOrcamentoPeriodoResponse getOrcamentoPeriodo(getOrcamentoPeriodo request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaTransferenciaResponse getConsultaTransferencia(getConsultaTransferencia request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaClienteByConvenioResponse getConsultaClienteByConvenio(getConsultaClienteByConvenio request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        baixarFaturaResponse baixarFatura(baixarFatura request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getMoedasPorTipoPagamentoResponse getMoedasPorTipoPagamento(getMoedasPorTipoPagamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        cancelarBaixaFaturaResponse cancelarBaixaFatura(cancelarBaixaFatura request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addMesclagemResponse addMesclagem(addMesclagem request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaPremiosPontuacaoResponse getConsultaPremiosPontuacao(getConsultaPremiosPontuacao request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComprasResponse getCompras(getCompras request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getControleLoteResponse getControleLote(getControleLote request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        delAcessoSistemaResponse delAcessoSistema(delAcessoSistema request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosOrcamentoResponse getParametrosOrcamento(getParametrosOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaCurvaEstoqueResponse getConsultaCurvaEstoque(getConsultaCurvaEstoque request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getOrcamentoResponse getOrcamento(getOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaSqlResponse getConsultaSql(getConsultaSql request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        validaCartaoFidelidadeVendaResponse validaCartaoFidelidadeVenda(validaCartaoFidelidadeVenda request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParEmpresaResponse getParEmpresa(getParEmpresa request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboEspecialidadesResponse getComboEspecialidades(getComboEspecialidades request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getDateDBResponse getDateDB(getDateDB request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isMoedaResponse isMoeda(isMoeda request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getClienteByCpfResponse getClienteByCpf(getClienteByCpf request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addDebitoPontosFidelidadeResponse addDebitoPontosFidelidade(addDebitoPontosFidelidade request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getProdutoPremioByPontosResponse getProdutoPremioByPontos(getProdutoPremioByPontos request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getConsultaCompraTeleVendasResponse getConsultaCompraTeleVendas(getConsultaCompraTeleVendas request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        validarNccResponse validarNcc(validarNcc request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isAtivoResponse isAtivo(isAtivo request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getCodigosDeBarraResponse getCodigosDeBarra(getCodigosDeBarra request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosOrcamentoPbmResponse getParametrosOrcamentoPbm(getParametrosOrcamentoPbm request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        validaAdminResponse validaAdmin(validaAdmin request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        inserirCreditoPontosAjusteExternoResponse inserirCreditoPontosAjusteExterno(inserirCreditoPontosAjusteExterno request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        adicionarOrcamentoFarmaciaPopularResponse adicionarOrcamentoFarmaciaPopular(adicionarOrcamentoFarmaciaPopular request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addTransferenciaResponse addTransferencia(addTransferencia request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isProdutoPbmResponse isProdutoPbm(isProdutoPbm request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getPercDescProdVendResponse getPercDescProdVend(getPercDescProdVend request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getDebitosClienteResponse getDebitosCliente(getDebitosCliente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addOrcamentoResponse addOrcamento(addOrcamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isProdutoValidoTransferenciaResponse isProdutoValidoTransferencia(isProdutoValidoTransferencia request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getTipoPgtoTelevendasResponse getTipoPgtoTelevendas(getTipoPgtoTelevendas request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addEntradaLibTransfResponse addEntradaLibTransf(addEntradaLibTransf request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getLoteResponse getLote(getLote request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getImagemProdutoResponse getImagemProduto(getImagemProduto request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        addLibTransfereciaResponse addLibTransferecia(addLibTransferecia request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        isFilialBalancoProgramadoDiaResponse isFilialBalancoProgramadoDia(isFilialBalancoProgramadoDia request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getParametrosConcorrenteResponse getParametrosConcorrente(getParametrosConcorrente request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        getComboFormaPagamentoResponse getComboFormaPagamento(getComboFormaPagamento request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(PDVNFCe.OrcSRV.AplicacaoException), Action="", Name="AplicacaoException")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(entidade))]
        [return: System.ServiceModel.MessageParameter(Name="return")]
        GetPdfFilipetaPropzResponse GetPdfFilipetaPropz(GetPdfFilipetaPropz request);
    }
}
