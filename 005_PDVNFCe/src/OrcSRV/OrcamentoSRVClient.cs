namespace PDVNFCe.OrcSRV {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OrcamentoSRVClient : System.ServiceModel.ClientBase<OrcamentoSRV>, OrcamentoSRV {
        
        public OrcamentoSRVClient() {
        }
        
        public OrcamentoSRVClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OrcamentoSRVClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OrcamentoSRVClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OrcamentoSRVClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        validaStatusOrcResponse OrcamentoSRV.validaStatusOrc(validaStatusOrc request) {
            return base.Channel.validaStatusOrc(request);
        }

        public bool validaStatusOrc(orcamento arg0, int arg1) {
            validaStatusOrc inValue = new validaStatusOrc();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            validaStatusOrcResponse retVal = ((OrcamentoSRV)(this)).validaStatusOrc(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaProdutoBrindeResponse OrcamentoSRV.getConsultaProdutoBrinde(getConsultaProdutoBrinde request) {
            return base.Channel.getConsultaProdutoBrinde(request);
        }

        public resultConsulta[] getConsultaProdutoBrinde(int arg0) {
            getConsultaProdutoBrinde inValue = new getConsultaProdutoBrinde();
            inValue.arg0 = arg0;
            getConsultaProdutoBrindeResponse retVal = ((OrcamentoSRV)(this)).getConsultaProdutoBrinde(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        vincularCartaoResponse OrcamentoSRV.vincularCartao(vincularCartao request) {
            return base.Channel.vincularCartao(request);
        }

        public void vincularCartao(orcamento arg0) {
            vincularCartao inValue = new vincularCartao();
            inValue.arg0 = arg0;
            vincularCartaoResponse retVal = ((OrcamentoSRV)(this)).vincularCartao(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosReqEntradaProdutosResponse OrcamentoSRV.getParametrosReqEntradaProdutos(getParametrosReqEntradaProdutos request) {
            return base.Channel.getParametrosReqEntradaProdutos(request);
        }

        public resultConsulta[] getParametrosReqEntradaProdutos(int arg0, int arg1, int arg2, int arg3) {
            getParametrosReqEntradaProdutos inValue = new getParametrosReqEntradaProdutos();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getParametrosReqEntradaProdutosResponse retVal = ((OrcamentoSRV)(this)).getParametrosReqEntradaProdutos(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosClienteDependenteResponse OrcamentoSRV.getParametrosClienteDependente(getParametrosClienteDependente request) {
            return base.Channel.getParametrosClienteDependente(request);
        }

        public consulta getParametrosClienteDependente(paramConsulta[] arg0) {
            getParametrosClienteDependente inValue = new getParametrosClienteDependente();
            inValue.arg0 = arg0;
            getParametrosClienteDependenteResponse retVal = ((OrcamentoSRV)(this)).getParametrosClienteDependente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFuncionarioResponse OrcamentoSRV.getFuncionario(getFuncionario request) {
            return base.Channel.getFuncionario(request);
        }

        public funcionario getFuncionario(int arg0) {
            getFuncionario inValue = new getFuncionario();
            inValue.arg0 = arg0;
            getFuncionarioResponse retVal = ((OrcamentoSRV)(this)).getFuncionario(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AlterarInfomacaoSenhaPDVResponse OrcamentoSRV.AlterarInfomacaoSenhaPDV(AlterarInfomacaoSenhaPDV request) {
            return base.Channel.AlterarInfomacaoSenhaPDV(request);
        }

        public bool AlterarInfomacaoSenhaPDV(clienteOrcamento arg0, int arg1) {
            AlterarInfomacaoSenhaPDV inValue = new AlterarInfomacaoSenhaPDV();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            AlterarInfomacaoSenhaPDVResponse retVal = ((OrcamentoSRV)(this)).AlterarInfomacaoSenhaPDV(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosClienteByTelefoneResponse OrcamentoSRV.getParametrosClienteByTelefone(getParametrosClienteByTelefone request) {
            return base.Channel.getParametrosClienteByTelefone(request);
        }

        public consulta getParametrosClienteByTelefone(paramConsulta[] arg0) {
            getParametrosClienteByTelefone inValue = new getParametrosClienteByTelefone();
            inValue.arg0 = arg0;
            getParametrosClienteByTelefoneResponse retVal = ((OrcamentoSRV)(this)).getParametrosClienteByTelefone(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosCidadesResponse OrcamentoSRV.getParametrosCidades(getParametrosCidades request) {
            return base.Channel.getParametrosCidades(request);
        }

        public consulta getParametrosCidades(paramConsulta[] arg0) {
            getParametrosCidades inValue = new getParametrosCidades();
            inValue.arg0 = arg0;
            getParametrosCidadesResponse retVal = ((OrcamentoSRV)(this)).getParametrosCidades(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addOrcTeleResponse OrcamentoSRV.addOrcTele(addOrcTele request) {
            return base.Channel.addOrcTele(request);
        }

        public resultadoEM addOrcTele(orc arg0, acessoSistema arg1) {
            addOrcTele inValue = new addOrcTele();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            addOrcTeleResponse retVal = ((OrcamentoSRV)(this)).addOrcTele(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboTipoClienteResponse OrcamentoSRV.getComboTipoCliente(getComboTipoCliente request) {
            return base.Channel.getComboTipoCliente(request);
        }

        public arrayCombo[] getComboTipoCliente() {
            getComboTipoCliente inValue = new getComboTipoCliente();
            getComboTipoClienteResponse retVal = ((OrcamentoSRV)(this)).getComboTipoCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelOrcResponse OrcamentoSRV.cancelOrc(cancelOrc request) {
            return base.Channel.cancelOrc(request);
        }

        public bool cancelOrc(int arg0, int arg1, int arg2) {
            cancelOrc inValue = new cancelOrc();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            cancelOrcResponse retVal = ((OrcamentoSRV)(this)).cancelOrc(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUsuarioAcessoResponse OrcamentoSRV.getUsuarioAcesso(getUsuarioAcesso request) {
            return base.Channel.getUsuarioAcesso(request);
        }

        public bool getUsuarioAcesso(int arg0, int arg1, int arg2) {
            getUsuarioAcesso inValue = new getUsuarioAcesso();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getUsuarioAcessoResponse retVal = ((OrcamentoSRV)(this)).getUsuarioAcesso(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCdBarrasByIdResponse OrcamentoSRV.getCdBarrasById(getCdBarrasById request) {
            return base.Channel.getCdBarrasById(request);
        }

        public string[] getCdBarrasById(int arg0, int arg1) {
            getCdBarrasById inValue = new getCdBarrasById();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getCdBarrasByIdResponse retVal = ((OrcamentoSRV)(this)).getCdBarrasById(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosFuncionarioResponse OrcamentoSRV.getParametrosFuncionario(getParametrosFuncionario request) {
            return base.Channel.getParametrosFuncionario(request);
        }

        public consulta getParametrosFuncionario(paramConsulta[] arg0) {
            getParametrosFuncionario inValue = new getParametrosFuncionario();
            inValue.arg0 = arg0;
            getParametrosFuncionarioResponse retVal = ((OrcamentoSRV)(this)).getParametrosFuncionario(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosPrincipioAtivoResponse OrcamentoSRV.getParametrosPrincipioAtivo(getParametrosPrincipioAtivo request) {
            return base.Channel.getParametrosPrincipioAtivo(request);
        }

        public consulta getParametrosPrincipioAtivo(paramConsulta[] arg0) {
            getParametrosPrincipioAtivo inValue = new getParametrosPrincipioAtivo();
            inValue.arg0 = arg0;
            getParametrosPrincipioAtivoResponse retVal = ((OrcamentoSRV)(this)).getParametrosPrincipioAtivo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AlterarInfomacaoPDVResponse OrcamentoSRV.AlterarInfomacaoPDV(AlterarInfomacaoPDV request) {
            return base.Channel.AlterarInfomacaoPDV(request);
        }

        public bool AlterarInfomacaoPDV(clienteOrcamento arg0, int arg1) {
            AlterarInfomacaoPDV inValue = new AlterarInfomacaoPDV();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            AlterarInfomacaoPDVResponse retVal = ((OrcamentoSRV)(this)).AlterarInfomacaoPDV(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosClienteDescontoResponse OrcamentoSRV.getParametrosClienteDesconto(getParametrosClienteDesconto request) {
            return base.Channel.getParametrosClienteDesconto(request);
        }

        public resultConsulta[] getParametrosClienteDesconto(string arg0, int arg1, int arg2) {
            getParametrosClienteDesconto inValue = new getParametrosClienteDesconto();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getParametrosClienteDescontoResponse retVal = ((OrcamentoSRV)(this)).getParametrosClienteDesconto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        nxtOrcamentoResponse OrcamentoSRV.nxtOrcamento(nxtOrcamento request) {
            return base.Channel.nxtOrcamento(request);
        }

        public int nxtOrcamento(int arg0, int arg1) {
            nxtOrcamento inValue = new nxtOrcamento();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            nxtOrcamentoResponse retVal = ((OrcamentoSRV)(this)).nxtOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getImpressaoOrcamentoResponse OrcamentoSRV.getImpressaoOrcamento(getImpressaoOrcamento request) {
            return base.Channel.getImpressaoOrcamento(request);
        }

        public string getImpressaoOrcamento(orcamento arg0, condicaoPagamento[] arg1) {
            getImpressaoOrcamento inValue = new getImpressaoOrcamento();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getImpressaoOrcamentoResponse retVal = ((OrcamentoSRV)(this)).getImpressaoOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getResultadoConsultaResponse OrcamentoSRV.getResultadoConsulta(getResultadoConsulta request) {
            return base.Channel.getResultadoConsulta(request);
        }

        public resultadoConsulta getResultadoConsulta(consulta arg0, int arg1) {
            getResultadoConsulta inValue = new getResultadoConsulta();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getResultadoConsultaResponse retVal = ((OrcamentoSRV)(this)).getResultadoConsulta(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTipoValorPBMResponse OrcamentoSRV.getTipoValorPBM(getTipoValorPBM request) {
            return base.Channel.getTipoValorPBM(request);
        }

        public bool getTipoValorPBM(int arg0, int arg1) {
            getTipoValorPBM inValue = new getTipoValorPBM();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getTipoValorPBMResponse retVal = ((OrcamentoSRV)(this)).getTipoValorPBM(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cadProdutosResponse OrcamentoSRV.cadProdutos(cadProdutos request) {
            return base.Channel.cadProdutos(request);
        }

        public bool cadProdutos(produtoItem arg0) {
            cadProdutos inValue = new cadProdutos();
            inValue.arg0 = arg0;
            cadProdutosResponse retVal = ((OrcamentoSRV)(this)).cadProdutos(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addClienteResponse OrcamentoSRV.addCliente(addCliente request) {
            return base.Channel.addCliente(request);
        }

        public string addCliente(int arg0, int arg1, string arg2, string arg3, int arg4, string arg5, string arg6, string arg7, string arg8, string arg9, string arg10, string arg11, int arg12, int arg13, string arg14, string arg15, string arg16, string arg17, string arg18) {
            addCliente inValue = new addCliente();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            inValue.arg5 = arg5;
            inValue.arg6 = arg6;
            inValue.arg7 = arg7;
            inValue.arg8 = arg8;
            inValue.arg9 = arg9;
            inValue.arg10 = arg10;
            inValue.arg11 = arg11;
            inValue.arg12 = arg12;
            inValue.arg13 = arg13;
            inValue.arg14 = arg14;
            inValue.arg15 = arg15;
            inValue.arg16 = arg16;
            inValue.arg17 = arg17;
            inValue.arg18 = arg18;
            addClienteResponse retVal = ((OrcamentoSRV)(this)).addCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        adicionarOrcamentoProdManipuladoResponse OrcamentoSRV.adicionarOrcamentoProdManipulado(adicionarOrcamentoProdManipulado request) {
            return base.Channel.adicionarOrcamentoProdManipulado(request);
        }

        public void adicionarOrcamentoProdManipulado(int arg0, byte[] arg1) {
            adicionarOrcamentoProdManipulado inValue = new adicionarOrcamentoProdManipulado();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            adicionarOrcamentoProdManipuladoResponse retVal = ((OrcamentoSRV)(this)).adicionarOrcamentoProdManipulado(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uptOrcamentoResponse OrcamentoSRV.uptOrcamento(uptOrcamento request) {
            return base.Channel.uptOrcamento(request);
        }

        public bool uptOrcamento(orcamento arg0, orcamentoItens[] arg1, orcamentoConcorrencia[] arg2) {
            uptOrcamento inValue = new uptOrcamento();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            uptOrcamentoResponse retVal = ((OrcamentoSRV)(this)).uptOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosMedicoResponse OrcamentoSRV.getParametrosMedico(getParametrosMedico request) {
            return base.Channel.getParametrosMedico(request);
        }

        public consulta getParametrosMedico(paramConsulta[] arg0) {
            getParametrosMedico inValue = new getParametrosMedico();
            inValue.arg0 = arg0;
            getParametrosMedicoResponse retVal = ((OrcamentoSRV)(this)).getParametrosMedico(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getEtiquetaProdutoResponse OrcamentoSRV.getEtiquetaProduto(getEtiquetaProduto request) {
            return base.Channel.getEtiquetaProduto(request);
        }

        public etiquetaProduto getEtiquetaProduto(int arg0, int arg1, int arg2) {
            getEtiquetaProduto inValue = new getEtiquetaProduto();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getEtiquetaProdutoResponse retVal = ((OrcamentoSRV)(this)).getEtiquetaProduto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAutPbmResponse OrcamentoSRV.getAutPbm(getAutPbm request) {
            return base.Channel.getAutPbm(request);
        }

        public resultConsulta[] getAutPbm(int arg0, string arg1, System.DateTime arg2, System.DateTime arg3) {
            getAutPbm inValue = new getAutPbm();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getAutPbmResponse retVal = ((OrcamentoSRV)(this)).getAutPbm(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addOrcamentoPosPDVResponse OrcamentoSRV.addOrcamentoPosPDV(addOrcamentoPosPDV request) {
            return base.Channel.addOrcamentoPosPDV(request);
        }

        public bool addOrcamentoPosPDV(orcamento arg0, orcamentoItens[] arg1, orcamentoConcorrencia[] arg2) {
            addOrcamentoPosPDV inValue = new addOrcamentoPosPDV();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            addOrcamentoPosPDVResponse retVal = ((OrcamentoSRV)(this)).addOrcamentoPosPDV(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addVendaConvenioResponse OrcamentoSRV.addVendaConvenio(addVendaConvenio request) {
            return base.Channel.addVendaConvenio(request);
        }

        public bool addVendaConvenio(rcVdConv[] arg0, int arg1) {
            addVendaConvenio inValue = new addVendaConvenio();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            addVendaConvenioResponse retVal = ((OrcamentoSRV)(this)).addVendaConvenio(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaReqFiliaisResponse OrcamentoSRV.getConsultaReqFiliais(getConsultaReqFiliais request) {
            return base.Channel.getConsultaReqFiliais(request);
        }

        public resultConsulta[] getConsultaReqFiliais(int arg0, int arg1) {
            getConsultaReqFiliais inValue = new getConsultaReqFiliais();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getConsultaReqFiliaisResponse retVal = ((OrcamentoSRV)(this)).getConsultaReqFiliais(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosProdDescFideliadadeResponse OrcamentoSRV.getParametrosProdDescFideliadade(getParametrosProdDescFideliadade request) {
            return base.Channel.getParametrosProdDescFideliadade(request);
        }

        public consulta getParametrosProdDescFideliadade(paramConsulta[] arg0) {
            getParametrosProdDescFideliadade inValue = new getParametrosProdDescFideliadade();
            inValue.arg0 = arg0;
            getParametrosProdDescFideliadadeResponse retVal = ((OrcamentoSRV)(this)).getParametrosProdDescFideliadade(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCepBYCepResponse OrcamentoSRV.getCepBYCep(getCepBYCep request) {
            return base.Channel.getCepBYCep(request);
        }

        public logradouro[] getCepBYCep(string arg0) {
            getCepBYCep inValue = new getCepBYCep();
            inValue.arg0 = arg0;
            getCepBYCepResponse retVal = ((OrcamentoSRV)(this)).getCepBYCep(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConvenioResponse OrcamentoSRV.getConvenio(getConvenio request) {
            return base.Channel.getConvenio(request);
        }

        public convenio getConvenio(int arg0, int arg1) {
            getConvenio inValue = new getConvenio();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getConvenioResponse retVal = ((OrcamentoSRV)(this)).getConvenio(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getValidaOperadorMarkaResponse OrcamentoSRV.getValidaOperadorMarka(getValidaOperadorMarka request) {
            return base.Channel.getValidaOperadorMarka(request);
        }

        public int getValidaOperadorMarka(string arg0, string arg1) {
            getValidaOperadorMarka inValue = new getValidaOperadorMarka();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getValidaOperadorMarkaResponse retVal = ((OrcamentoSRV)(this)).getValidaOperadorMarka(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrcSrvResponse OrcamentoSRV.getOrcSrv(getOrcSrv request) {
            return base.Channel.getOrcSrv(request);
        }

        public orcamentoServidores[] getOrcSrv(int arg0) {
            getOrcSrv inValue = new getOrcSrv();
            inValue.arg0 = arg0;
            getOrcSrvResponse retVal = ((OrcamentoSRV)(this)).getOrcSrv(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateMedicoResponse OrcamentoSRV.updateMedico(updateMedico request) {
            return base.Channel.updateMedico(request);
        }

        public medico updateMedico(medico arg0) {
            updateMedico inValue = new updateMedico();
            inValue.arg0 = arg0;
            updateMedicoResponse retVal = ((OrcamentoSRV)(this)).updateMedico(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isMoedaOutroTipoResponse OrcamentoSRV.isMoedaOutroTipo(isMoedaOutroTipo request) {
            return base.Channel.isMoedaOutroTipo(request);
        }

        public bool isMoedaOutroTipo(int arg0, int arg1) {
            isMoedaOutroTipo inValue = new isMoedaOutroTipo();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            isMoedaOutroTipoResponse retVal = ((OrcamentoSRV)(this)).isMoedaOutroTipo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMedicoResponse OrcamentoSRV.getMedico(getMedico request) {
            return base.Channel.getMedico(request);
        }

        public medico getMedico(int arg0, int arg1, int arg2, string arg3, string arg4) {
            getMedico inValue = new getMedico();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            getMedicoResponse retVal = ((OrcamentoSRV)(this)).getMedico(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrcamentoByClienteResponse OrcamentoSRV.getOrcamentoByCliente(getOrcamentoByCliente request) {
            return base.Channel.getOrcamentoByCliente(request);
        }

        public orcamento[] getOrcamentoByCliente(int arg0, int arg1, int arg2, int arg3) {
            getOrcamentoByCliente inValue = new getOrcamentoByCliente();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getOrcamentoByClienteResponse retVal = ((OrcamentoSRV)(this)).getOrcamentoByCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        inserirDebitoPontosAjusteExternoResponse OrcamentoSRV.inserirDebitoPontosAjusteExterno(inserirDebitoPontosAjusteExterno request) {
            return base.Channel.inserirDebitoPontosAjusteExterno(request);
        }

        public bool inserirDebitoPontosAjusteExterno(pontosExt arg0) {
            inserirDebitoPontosAjusteExterno inValue = new inserirDebitoPontosAjusteExterno();
            inValue.arg0 = arg0;
            inserirDebitoPontosAjusteExternoResponse retVal = ((OrcamentoSRV)(this)).inserirDebitoPontosAjusteExterno(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addMedicoResponse OrcamentoSRV.addMedico(addMedico request) {
            return base.Channel.addMedico(request);
        }

        public medico addMedico(medico arg0) {
            addMedico inValue = new addMedico();
            inValue.arg0 = arg0;
            addMedicoResponse retVal = ((OrcamentoSRV)(this)).addMedico(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaProdPrincAtivoResponse OrcamentoSRV.getConsultaProdPrincAtivo(getConsultaProdPrincAtivo request) {
            return base.Channel.getConsultaProdPrincAtivo(request);
        }

        public resultConsulta[] getConsultaProdPrincAtivo(int arg0, int arg1, int arg2, int arg3) {
            getConsultaProdPrincAtivo inValue = new getConsultaProdPrincAtivo();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getConsultaProdPrincAtivoResponse retVal = ((OrcamentoSRV)(this)).getConsultaProdPrincAtivo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAutValeCompraResponse OrcamentoSRV.getAutValeCompra(getAutValeCompra request) {
            return base.Channel.getAutValeCompra(request);
        }

        public resultConsulta[] getAutValeCompra(int arg0, string arg1, System.DateTime arg2, System.DateTime arg3) {
            getAutValeCompra inValue = new getAutValeCompra();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getAutValeCompraResponse retVal = ((OrcamentoSRV)(this)).getAutValeCompra(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaProdFPopularResponse OrcamentoSRV.getConsultaProdFPopular(getConsultaProdFPopular request) {
            return base.Channel.getConsultaProdFPopular(request);
        }

        public resultConsulta[] getConsultaProdFPopular(System.DateTime arg0, int arg1, int arg2, int arg3, int arg4) {
            getConsultaProdFPopular inValue = new getConsultaProdFPopular();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            getConsultaProdFPopularResponse retVal = ((OrcamentoSRV)(this)).getConsultaProdFPopular(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClienteOrcamentoMarkaResponse OrcamentoSRV.getClienteOrcamentoMarka(getClienteOrcamentoMarka request) {
            return base.Channel.getClienteOrcamentoMarka(request);
        }

        public clienteOrcamento getClienteOrcamentoMarka(string arg0) {
            getClienteOrcamentoMarka inValue = new getClienteOrcamentoMarka();
            inValue.arg0 = arg0;
            getClienteOrcamentoMarkaResponse retVal = ((OrcamentoSRV)(this)).getClienteOrcamentoMarka(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConcorrenciaResponse OrcamentoSRV.getConcorrencia(getConcorrencia request) {
            return base.Channel.getConcorrencia(request);
        }

        public concorrencia getConcorrencia(int arg0, int arg1) {
            getConcorrencia inValue = new getConcorrencia();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getConcorrenciaResponse retVal = ((OrcamentoSRV)(this)).getConcorrencia(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClienteOrcamentoResponse OrcamentoSRV.getClienteOrcamento(getClienteOrcamento request) {
            return base.Channel.getClienteOrcamento(request);
        }

        public clienteOrcamento[] getClienteOrcamento(int arg0, string arg1, bool arg2) {
            getClienteOrcamento inValue = new getClienteOrcamento();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getClienteOrcamentoResponse retVal = ((OrcamentoSRV)(this)).getClienteOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPbmsProdutoResponse OrcamentoSRV.getPbmsProduto(getPbmsProduto request) {
            return base.Channel.getPbmsProduto(request);
        }

        public produtoPbm[] getPbmsProduto(int arg0, int arg1) {
            getPbmsProduto inValue = new getPbmsProduto();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getPbmsProdutoResponse retVal = ((OrcamentoSRV)(this)).getPbmsProduto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        validaCartaoFidelidadeResponse OrcamentoSRV.validaCartaoFidelidade(validaCartaoFidelidade request) {
            return base.Channel.validaCartaoFidelidade(request);
        }

        public clienteCartaoImpresso validaCartaoFidelidade(int arg0, string arg1) {
            validaCartaoFidelidade inValue = new validaCartaoFidelidade();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            validaCartaoFidelidadeResponse retVal = ((OrcamentoSRV)(this)).validaCartaoFidelidade(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaReqFiliaisProdutosResponse OrcamentoSRV.getConsultaReqFiliaisProdutos(getConsultaReqFiliaisProdutos request) {
            return base.Channel.getConsultaReqFiliaisProdutos(request);
        }

        public resultConsulta[] getConsultaReqFiliaisProdutos(int arg0, int arg1, int arg2) {
            getConsultaReqFiliaisProdutos inValue = new getConsultaReqFiliaisProdutos();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getConsultaReqFiliaisProdutosResponse retVal = ((OrcamentoSRV)(this)).getConsultaReqFiliaisProdutos(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaProdutoCampanhaResponse OrcamentoSRV.getConsultaProdutoCampanha(getConsultaProdutoCampanha request) {
            return base.Channel.getConsultaProdutoCampanha(request);
        }

        public resultConsulta[] getConsultaProdutoCampanha(int arg0) {
            getConsultaProdutoCampanha inValue = new getConsultaProdutoCampanha();
            inValue.arg0 = arg0;
            getConsultaProdutoCampanhaResponse retVal = ((OrcamentoSRV)(this)).getConsultaProdutoCampanha(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParAplicacaoResponse OrcamentoSRV.getParAplicacao(getParAplicacao request) {
            return base.Channel.getParAplicacao(request);
        }

        public parAplicacao getParAplicacao(int arg0, int arg1) {
            getParAplicacao inValue = new getParAplicacao();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getParAplicacaoResponse retVal = ((OrcamentoSRV)(this)).getParAplicacao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCliContResponse OrcamentoSRV.getCliCont(getCliCont request) {
            return base.Channel.getCliCont(request);
        }

        public clienteContinuo getCliCont(int arg0) {
            getCliCont inValue = new getCliCont();
            inValue.arg0 = arg0;
            getCliContResponse retVal = ((OrcamentoSRV)(this)).getCliCont(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        executeSqlResponse OrcamentoSRV.executeSql(executeSql request) {
            return base.Channel.executeSql(request);
        }

        public int executeSql(string arg0) {
            executeSql inValue = new executeSql();
            inValue.arg0 = arg0;
            executeSqlResponse retVal = ((OrcamentoSRV)(this)).executeSql(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosConvenioResponse OrcamentoSRV.getParametrosConvenio(getParametrosConvenio request) {
            return base.Channel.getParametrosConvenio(request);
        }

        public consulta getParametrosConvenio(paramConsulta[] arg0) {
            getParametrosConvenio inValue = new getParametrosConvenio();
            inValue.arg0 = arg0;
            getParametrosConvenioResponse retVal = ((OrcamentoSRV)(this)).getParametrosConvenio(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getVersaoResponse OrcamentoSRV.getVersao(getVersao request) {
            return base.Channel.getVersao(request);
        }

        public string getVersao() {
            getVersao inValue = new getVersao();
            getVersaoResponse retVal = ((OrcamentoSRV)(this)).getVersao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosCEPResponse OrcamentoSRV.getParametrosCEP(getParametrosCEP request) {
            return base.Channel.getParametrosCEP(request);
        }

        public consulta getParametrosCEP(paramConsulta[] arg0) {
            getParametrosCEP inValue = new getParametrosCEP();
            inValue.arg0 = arg0;
            getParametrosCEPResponse retVal = ((OrcamentoSRV)(this)).getParametrosCEP(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClienteResponse OrcamentoSRV.getCliente(getCliente request) {
            return base.Channel.getCliente(request);
        }

        public cliente getCliente(string arg0) {
            getCliente inValue = new getCliente();
            inValue.arg0 = arg0;
            getClienteResponse retVal = ((OrcamentoSRV)(this)).getCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrcamentoProdutoResponse OrcamentoSRV.getOrcamentoProduto(getOrcamentoProduto request) {
            return base.Channel.getOrcamentoProduto(request);
        }

        public orcamentoProduto getOrcamentoProduto(int arg0, int arg1, string arg2, string arg3, int arg4, int arg5, int arg6, int arg7, int arg8, int arg9, int arg10, int arg11) {
            getOrcamentoProduto inValue = new getOrcamentoProduto();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            inValue.arg5 = arg5;
            inValue.arg6 = arg6;
            inValue.arg7 = arg7;
            inValue.arg8 = arg8;
            inValue.arg9 = arg9;
            inValue.arg10 = arg10;
            inValue.arg11 = arg11;
            getOrcamentoProdutoResponse retVal = ((OrcamentoSRV)(this)).getOrcamentoProduto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addValeComprasResponse OrcamentoSRV.addValeCompras(addValeCompras request) {
            return base.Channel.addValeCompras(request);
        }

        public string addValeCompras(valeCompra arg0) {
            addValeCompras inValue = new addValeCompras();
            inValue.arg0 = arg0;
            addValeComprasResponse retVal = ((OrcamentoSRV)(this)).addValeCompras(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUltimoOrcamentoSQLResponse OrcamentoSRV.getUltimoOrcamentoSQL(getUltimoOrcamentoSQL request) {
            return base.Channel.getUltimoOrcamentoSQL(request);
        }

        public long getUltimoOrcamentoSQL(int arg0, int arg1) {
            getUltimoOrcamentoSQL inValue = new getUltimoOrcamentoSQL();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getUltimoOrcamentoSQLResponse retVal = ((OrcamentoSRV)(this)).getUltimoOrcamentoSQL(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDBToLongResponse OrcamentoSRV.getDBToLong(getDBToLong request) {
            return base.Channel.getDBToLong(request);
        }

        public long getDBToLong() {
            getDBToLong inValue = new getDBToLong();
            getDBToLongResponse retVal = ((OrcamentoSRV)(this)).getDBToLong(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setOcorrenciaLidaResponse OrcamentoSRV.setOcorrenciaLida(setOcorrenciaLida request) {
            return base.Channel.setOcorrenciaLida(request);
        }

        public bool setOcorrenciaLida(int arg0) {
            setOcorrenciaLida inValue = new setOcorrenciaLida();
            inValue.arg0 = arg0;
            setOcorrenciaLidaResponse retVal = ((OrcamentoSRV)(this)).setOcorrenciaLida(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboMotivoCancelOrcamentoResponse OrcamentoSRV.getComboMotivoCancelOrcamento(getComboMotivoCancelOrcamento request) {
            return base.Channel.getComboMotivoCancelOrcamento(request);
        }

        public arrayCombo[] getComboMotivoCancelOrcamento() {
            getComboMotivoCancelOrcamento inValue = new getComboMotivoCancelOrcamento();
            getComboMotivoCancelOrcamentoResponse retVal = ((OrcamentoSRV)(this)).getComboMotivoCancelOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addEtiquetaResponse OrcamentoSRV.addEtiqueta(addEtiqueta request) {
            return base.Channel.addEtiqueta(request);
        }

        public int addEtiqueta(etiqueta arg0, etiquetaItens[] arg1) {
            addEtiqueta inValue = new addEtiqueta();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            addEtiquetaResponse retVal = ((OrcamentoSRV)(this)).addEtiqueta(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getEtiquetaResponse OrcamentoSRV.getEtiqueta(getEtiqueta request) {
            return base.Channel.getEtiqueta(request);
        }

        public etiqueta getEtiqueta(int arg0, int arg1, int arg2) {
            getEtiqueta inValue = new getEtiqueta();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getEtiquetaResponse retVal = ((OrcamentoSRV)(this)).getEtiqueta(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProdutoEquivApresResponse OrcamentoSRV.getProdutoEquivApres(getProdutoEquivApres request) {
            return base.Channel.getProdutoEquivApres(request);
        }

        public produtoEquivApres[] getProdutoEquivApres(int arg0, int arg1, bool arg2) {
            getProdutoEquivApres inValue = new getProdutoEquivApres();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getProdutoEquivApresResponse retVal = ((OrcamentoSRV)(this)).getProdutoEquivApres(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboFilialResponse OrcamentoSRV.getComboFilial(getComboFilial request) {
            return base.Channel.getComboFilial(request);
        }

        public arrayCombo[] getComboFilial() {
            getComboFilial inValue = new getComboFilial();
            getComboFilialResponse retVal = ((OrcamentoSRV)(this)).getComboFilial(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCliCrediarioParcResponse OrcamentoSRV.getCliCrediarioParc(getCliCrediarioParc request) {
            return base.Channel.getCliCrediarioParc(request);
        }

        public clienteCrediario getCliCrediarioParc(int arg0) {
            getCliCrediarioParc inValue = new getCliCrediarioParc();
            inValue.arg0 = arg0;
            getCliCrediarioParcResponse retVal = ((OrcamentoSRV)(this)).getCliCrediarioParc(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSemafaroByFilialResponse OrcamentoSRV.getSemafaroByFilial(getSemafaroByFilial request) {
            return base.Channel.getSemafaroByFilial(request);
        }

        public semafaro getSemafaroByFilial(int arg0, int arg1) {
            getSemafaroByFilial inValue = new getSemafaroByFilial();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getSemafaroByFilialResponse retVal = ((OrcamentoSRV)(this)).getSemafaroByFilial(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        upperResponse OrcamentoSRV.upper(upper request) {
            return base.Channel.upper(request);
        }

        public string upper(string arg0) {
            upper inValue = new upper();
            inValue.arg0 = arg0;
            upperResponse retVal = ((OrcamentoSRV)(this)).upper(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFuncionarioByCdUsuResponse OrcamentoSRV.getFuncionarioByCdUsu(getFuncionarioByCdUsu request) {
            return base.Channel.getFuncionarioByCdUsu(request);
        }

        public funcionario getFuncionarioByCdUsu(int arg0) {
            getFuncionarioByCdUsu inValue = new getFuncionarioByCdUsu();
            inValue.arg0 = arg0;
            getFuncionarioByCdUsuResponse retVal = ((OrcamentoSRV)(this)).getFuncionarioByCdUsu(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClientePontuacaoResponse OrcamentoSRV.getClientePontuacao(getClientePontuacao request) {
            return base.Channel.getClientePontuacao(request);
        }

        public double getClientePontuacao(int arg0) {
            getClientePontuacao inValue = new getClientePontuacao();
            inValue.arg0 = arg0;
            getClientePontuacaoResponse retVal = ((OrcamentoSRV)(this)).getClientePontuacao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosClienteResponse OrcamentoSRV.getParametrosCliente(getParametrosCliente request) {
            return base.Channel.getParametrosCliente(request);
        }

        public consulta getParametrosCliente(paramConsulta[] arg0) {
            getParametrosCliente inValue = new getParametrosCliente();
            inValue.arg0 = arg0;
            getParametrosClienteResponse retVal = ((OrcamentoSRV)(this)).getParametrosCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosReqEntradaResponse OrcamentoSRV.getParametrosReqEntrada(getParametrosReqEntrada request) {
            return base.Channel.getParametrosReqEntrada(request);
        }

        public resultConsulta[] getParametrosReqEntrada(int arg0, int arg1) {
            getParametrosReqEntrada inValue = new getParametrosReqEntrada();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getParametrosReqEntradaResponse retVal = ((OrcamentoSRV)(this)).getParametrosReqEntrada(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboRegiaoClienteResponse OrcamentoSRV.getComboRegiaoCliente(getComboRegiaoCliente request) {
            return base.Channel.getComboRegiaoCliente(request);
        }

        public arrayCombo[] getComboRegiaoCliente() {
            getComboRegiaoCliente inValue = new getComboRegiaoCliente();
            getComboRegiaoClienteResponse retVal = ((OrcamentoSRV)(this)).getComboRegiaoCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboTipoDocResponse OrcamentoSRV.getComboTipoDoc(getComboTipoDoc request) {
            return base.Channel.getComboTipoDoc(request);
        }

        public arrayCombo[] getComboTipoDoc() {
            getComboTipoDoc inValue = new getComboTipoDoc();
            getComboTipoDocResponse retVal = ((OrcamentoSRV)(this)).getComboTipoDoc(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getEmpresaResponse OrcamentoSRV.getEmpresa(getEmpresa request) {
            return base.Channel.getEmpresa(request);
        }

        public empresa getEmpresa(int arg0, int arg1) {
            getEmpresa inValue = new getEmpresa();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getEmpresaResponse retVal = ((OrcamentoSRV)(this)).getEmpresa(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosProdutoResponse OrcamentoSRV.getParametrosProduto(getParametrosProduto request) {
            return base.Channel.getParametrosProduto(request);
        }

        public consulta getParametrosProduto(paramConsulta[] arg0) {
            getParametrosProduto inValue = new getParametrosProduto();
            inValue.arg0 = arg0;
            getParametrosProdutoResponse retVal = ((OrcamentoSRV)(this)).getParametrosProduto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addChamadoRespostaResponse OrcamentoSRV.addChamadoResposta(addChamadoResposta request) {
            return base.Channel.addChamadoResposta(request);
        }

        public bool addChamadoResposta(chamadoClienteResposta arg0) {
            addChamadoResposta inValue = new addChamadoResposta();
            inValue.arg0 = arg0;
            addChamadoRespostaResponse retVal = ((OrcamentoSRV)(this)).addChamadoResposta(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addInstituicaoResponse OrcamentoSRV.addInstituicao(addInstituicao request) {
            return base.Channel.addInstituicao(request);
        }

        public instituicao addInstituicao(instituicao arg0) {
            addInstituicao inValue = new addInstituicao();
            inValue.arg0 = arg0;
            addInstituicaoResponse retVal = ((OrcamentoSRV)(this)).addInstituicao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaEstoqueFiliaisResponse OrcamentoSRV.getConsultaEstoqueFiliais(getConsultaEstoqueFiliais request) {
            return base.Channel.getConsultaEstoqueFiliais(request);
        }

        public resultConsulta[] getConsultaEstoqueFiliais(int arg0, int arg1, int arg2) {
            getConsultaEstoqueFiliais inValue = new getConsultaEstoqueFiliais();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getConsultaEstoqueFiliaisResponse retVal = ((OrcamentoSRV)(this)).getConsultaEstoqueFiliais(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProdutoTransferenciaResponse OrcamentoSRV.getProdutoTransferencia(getProdutoTransferencia request) {
            return base.Channel.getProdutoTransferencia(request);
        }

        public transfEstoqueProdutos getProdutoTransferencia(int arg0, int arg1, int arg2, int arg3) {
            getProdutoTransferencia inValue = new getProdutoTransferencia();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getProdutoTransferenciaResponse retVal = ((OrcamentoSRV)(this)).getProdutoTransferencia(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosDevCumponResponse OrcamentoSRV.getParametrosDevCumpon(getParametrosDevCumpon request) {
            return base.Channel.getParametrosDevCumpon(request);
        }

        public resultConsulta[] getParametrosDevCumpon(int arg0, int arg1, int arg2, int arg3, System.DateTime arg4) {
            getParametrosDevCumpon inValue = new getParametrosDevCumpon();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            getParametrosDevCumponResponse retVal = ((OrcamentoSRV)(this)).getParametrosDevCumpon(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInfProdutoResponse OrcamentoSRV.getInfProduto(getInfProduto request) {
            return base.Channel.getInfProduto(request);
        }

        public produto getInfProduto(int arg0, int arg1) {
            getInfProduto inValue = new getInfProduto();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getInfProdutoResponse retVal = ((OrcamentoSRV)(this)).getInfProduto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uptOrcamentoPosPDVResponse OrcamentoSRV.uptOrcamentoPosPDV(uptOrcamentoPosPDV request) {
            return base.Channel.uptOrcamentoPosPDV(request);
        }

        public bool uptOrcamentoPosPDV(orcamento arg0, orcamentoItens[] arg1, orcamentoConcorrencia[] arg2) {
            uptOrcamentoPosPDV inValue = new uptOrcamentoPosPDV();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            uptOrcamentoPosPDVResponse retVal = ((OrcamentoSRV)(this)).uptOrcamentoPosPDV(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompraByEcfResponse OrcamentoSRV.getCompraByEcf(getCompraByEcf request) {
            return base.Channel.getCompraByEcf(request);
        }

        public clienteCompras getCompraByEcf(int arg0, int arg1, int arg2, int arg3) {
            getCompraByEcf inValue = new getCompraByEcf();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getCompraByEcfResponse retVal = ((OrcamentoSRV)(this)).getCompraByEcf(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPercDescByLinhaByVendResponse OrcamentoSRV.getPercDescByLinhaByVend(getPercDescByLinhaByVend request) {
            return base.Channel.getPercDescByLinhaByVend(request);
        }

        public double getPercDescByLinhaByVend(int arg0, int arg1) {
            getPercDescByLinhaByVend inValue = new getPercDescByLinhaByVend();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getPercDescByLinhaByVendResponse retVal = ((OrcamentoSRV)(this)).getPercDescByLinhaByVend(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getServidoresTelevendasResponse OrcamentoSRV.getServidoresTelevendas(getServidoresTelevendas request) {
            return base.Channel.getServidoresTelevendas(request);
        }

        public string[] getServidoresTelevendas(int arg0) {
            getServidoresTelevendas inValue = new getServidoresTelevendas();
            inValue.arg0 = arg0;
            getServidoresTelevendasResponse retVal = ((OrcamentoSRV)(this)).getServidoresTelevendas(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProdutoCampanhaPontuacaoResponse OrcamentoSRV.getProdutoCampanhaPontuacao(getProdutoCampanhaPontuacao request) {
            return base.Channel.getProdutoCampanhaPontuacao(request);
        }

        public resultConsulta[] getProdutoCampanhaPontuacao() {
            getProdutoCampanhaPontuacao inValue = new getProdutoCampanhaPontuacao();
            getProdutoCampanhaPontuacaoResponse retVal = ((OrcamentoSRV)(this)).getProdutoCampanhaPontuacao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConvenioByIdResponse OrcamentoSRV.getConvenioById(getConvenioById request) {
            return base.Channel.getConvenioById(request);
        }

        public string getConvenioById(int arg0) {
            getConvenioById inValue = new getConvenioById();
            inValue.arg0 = arg0;
            getConvenioByIdResponse retVal = ((OrcamentoSRV)(this)).getConvenioById(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaEstasticaClienteResponse OrcamentoSRV.getConsultaEstasticaCliente(getConsultaEstasticaCliente request) {
            return base.Channel.getConsultaEstasticaCliente(request);
        }

        public resultConsulta[] getConsultaEstasticaCliente(int arg0) {
            getConsultaEstasticaCliente inValue = new getConsultaEstasticaCliente();
            inValue.arg0 = arg0;
            getConsultaEstasticaClienteResponse retVal = ((OrcamentoSRV)(this)).getConsultaEstasticaCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboInstituicoesResponse OrcamentoSRV.getComboInstituicoes(getComboInstituicoes request) {
            return base.Channel.getComboInstituicoes(request);
        }

        public arrayCombo[] getComboInstituicoes() {
            getComboInstituicoes inValue = new getComboInstituicoes();
            getComboInstituicoesResponse retVal = ((OrcamentoSRV)(this)).getComboInstituicoes(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddDevCupomResponse OrcamentoSRV.AddDevCupom(AddDevCupom request) {
            return base.Channel.AddDevCupom(request);
        }

        public bool AddDevCupom(produtoMovHistorico[] arg0, int arg1, int arg2, System.DateTime arg3, int arg4) {
            AddDevCupom inValue = new AddDevCupom();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            AddDevCupomResponse retVal = ((OrcamentoSRV)(this)).AddDevCupom(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uptClienteResponse OrcamentoSRV.uptCliente(uptCliente request) {
            return base.Channel.uptCliente(request);
        }

        public int uptCliente(cliente arg0) {
            uptCliente inValue = new uptCliente();
            inValue.arg0 = arg0;
            uptClienteResponse retVal = ((OrcamentoSRV)(this)).uptCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        connResponse OrcamentoSRV.conn(conn request) {
            return base.Channel.conn(request);
        }

        public acessoSistema conn(acessoSistema arg0) {
            conn inValue = new conn();
            inValue.arg0 = arg0;
            connResponse retVal = ((OrcamentoSRV)(this)).conn(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isCnpjCpfCadastradoResponse OrcamentoSRV.isCnpjCpfCadastrado(isCnpjCpfCadastrado request) {
            return base.Channel.isCnpjCpfCadastrado(request);
        }

        public bool isCnpjCpfCadastrado(string arg0) {
            isCnpjCpfCadastrado inValue = new isCnpjCpfCadastrado();
            inValue.arg0 = arg0;
            isCnpjCpfCadastradoResponse retVal = ((OrcamentoSRV)(this)).isCnpjCpfCadastrado(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFilialVerbaResponse OrcamentoSRV.getFilialVerba(getFilialVerba request) {
            return base.Channel.getFilialVerba(request);
        }

        public filialVerba getFilialVerba(int arg0) {
            getFilialVerba inValue = new getFilialVerba();
            inValue.arg0 = arg0;
            getFilialVerbaResponse retVal = ((OrcamentoSRV)(this)).getFilialVerba(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addCartaoBeanResponse OrcamentoSRV.addCartaoBean(addCartaoBean request) {
            return base.Channel.addCartaoBean(request);
        }

        public cadastraCartaoBean addCartaoBean(cadastraCartaoBean arg0) {
            addCartaoBean inValue = new addCartaoBean();
            inValue.arg0 = arg0;
            addCartaoBeanResponse retVal = ((OrcamentoSRV)(this)).addCartaoBean(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getChamadoClienteResponse OrcamentoSRV.getChamadoCliente(getChamadoCliente request) {
            return base.Channel.getChamadoCliente(request);
        }

        public chamadoCliente getChamadoCliente(int arg0, int arg1, int arg2) {
            getChamadoCliente inValue = new getChamadoCliente();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getChamadoClienteResponse retVal = ((OrcamentoSRV)(this)).getChamadoCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelOrcsResponse OrcamentoSRV.cancelOrcs(cancelOrcs request) {
            return base.Channel.cancelOrcs(request);
        }

        public bool cancelOrcs(orcCancelar arg0) {
            cancelOrcs inValue = new cancelOrcs();
            inValue.arg0 = arg0;
            cancelOrcsResponse retVal = ((OrcamentoSRV)(this)).cancelOrcs(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCondicaoPagamentoResponse OrcamentoSRV.getCondicaoPagamento(getCondicaoPagamento request) {
            return base.Channel.getCondicaoPagamento(request);
        }

        public condicaoPagamento[] getCondicaoPagamento(int arg0) {
            getCondicaoPagamento inValue = new getCondicaoPagamento();
            inValue.arg0 = arg0;
            getCondicaoPagamentoResponse retVal = ((OrcamentoSRV)(this)).getCondicaoPagamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateReceitaResponse OrcamentoSRV.updateReceita(updateReceita request) {
            return base.Channel.updateReceita(request);
        }

        public clienteReceita updateReceita(clienteReceita arg0) {
            updateReceita inValue = new updateReceita();
            inValue.arg0 = arg0;
            updateReceitaResponse retVal = ((OrcamentoSRV)(this)).updateReceita(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProdutoDescontoResponse OrcamentoSRV.getProdutoDesconto(getProdutoDesconto request) {
            return base.Channel.getProdutoDesconto(request);
        }

        public produtoDesconto[] getProdutoDesconto(produtoDescontoDados arg0) {
            getProdutoDesconto inValue = new getProdutoDesconto();
            inValue.arg0 = arg0;
            getProdutoDescontoResponse retVal = ((OrcamentoSRV)(this)).getProdutoDesconto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addReceitaResponse OrcamentoSRV.addReceita(addReceita request) {
            return base.Channel.addReceita(request);
        }

        public clienteReceita addReceita(clienteReceita arg0) {
            addReceita inValue = new addReceita();
            inValue.arg0 = arg0;
            addReceitaResponse retVal = ((OrcamentoSRV)(this)).addReceita(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getResultadoClienteResponse OrcamentoSRV.getResultadoCliente(getResultadoCliente request) {
            return base.Channel.getResultadoCliente(request);
        }

        public resultadoCliente getResultadoCliente(int arg0, int arg1) {
            getResultadoCliente inValue = new getResultadoCliente();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getResultadoClienteResponse retVal = ((OrcamentoSRV)(this)).getResultadoCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboTipoCartaoResponse OrcamentoSRV.getComboTipoCartao(getComboTipoCartao request) {
            return base.Channel.getComboTipoCartao(request);
        }

        public arrayCombo[] getComboTipoCartao() {
            getComboTipoCartao inValue = new getComboTipoCartao();
            getComboTipoCartaoResponse retVal = ((OrcamentoSRV)(this)).getComboTipoCartao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addClienteContinuoResponse OrcamentoSRV.addClienteContinuo(addClienteContinuo request) {
            return base.Channel.addClienteContinuo(request);
        }

        public bool addClienteContinuo(clienteContinuo arg0) {
            addClienteContinuo inValue = new addClienteContinuo();
            inValue.arg0 = arg0;
            addClienteContinuoResponse retVal = ((OrcamentoSRV)(this)).addClienteContinuo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelarBaixaFaturaByProtocoloResponse OrcamentoSRV.cancelarBaixaFaturaByProtocolo(cancelarBaixaFaturaByProtocolo request) {
            return base.Channel.cancelarBaixaFaturaByProtocolo(request);
        }

        public bool cancelarBaixaFaturaByProtocolo(string arg0, int arg1, string arg2) {
            cancelarBaixaFaturaByProtocolo inValue = new cancelarBaixaFaturaByProtocolo();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            cancelarBaixaFaturaByProtocoloResponse retVal = ((OrcamentoSRV)(this)).cancelarBaixaFaturaByProtocolo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        obtemAutorizacaoResponse OrcamentoSRV.obtemAutorizacao(obtemAutorizacao request) {
            return base.Channel.obtemAutorizacao(request);
        }

        public autorizaVenda obtemAutorizacao(venda arg0) {
            obtemAutorizacao inValue = new obtemAutorizacao();
            inValue.arg0 = arg0;
            obtemAutorizacaoResponse retVal = ((OrcamentoSRV)(this)).obtemAutorizacao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboOrgExpedidorResponse OrcamentoSRV.getComboOrgExpedidor(getComboOrgExpedidor request) {
            return base.Channel.getComboOrgExpedidor(request);
        }

        public arrayCombo[] getComboOrgExpedidor() {
            getComboOrgExpedidor inValue = new getComboOrgExpedidor();
            getComboOrgExpedidorResponse retVal = ((OrcamentoSRV)(this)).getComboOrgExpedidor(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getReceitaByIdResponse OrcamentoSRV.getReceitaById(getReceitaById request) {
            return base.Channel.getReceitaById(request);
        }

        public clienteReceita getReceitaById(int arg0, int arg1, int arg2) {
            getReceitaById inValue = new getReceitaById();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getReceitaByIdResponse retVal = ((OrcamentoSRV)(this)).getReceitaById(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTipoEntregaResponse OrcamentoSRV.getTipoEntrega(getTipoEntrega request) {
            return base.Channel.getTipoEntrega(request);
        }

        public tipoEntrega[] getTipoEntrega() {
            getTipoEntrega inValue = new getTipoEntrega();
            getTipoEntregaResponse retVal = ((OrcamentoSRV)(this)).getTipoEntrega(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getImpressaoEntregaPremioResponse OrcamentoSRV.getImpressaoEntregaPremio(getImpressaoEntregaPremio request) {
            return base.Channel.getImpressaoEntregaPremio(request);
        }

        public string getImpressaoEntregaPremio(orcamento arg0, condicaoPagamento[] arg1) {
            getImpressaoEntregaPremio inValue = new getImpressaoEntregaPremio();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getImpressaoEntregaPremioResponse retVal = ((OrcamentoSRV)(this)).getImpressaoEntregaPremio(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosReceitaResponse OrcamentoSRV.getParametrosReceita(getParametrosReceita request) {
            return base.Channel.getParametrosReceita(request);
        }

        public consulta getParametrosReceita(paramConsulta[] arg0) {
            getParametrosReceita inValue = new getParametrosReceita();
            inValue.arg0 = arg0;
            getParametrosReceitaResponse retVal = ((OrcamentoSRV)(this)).getParametrosReceita(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDateDBTIMEResponse OrcamentoSRV.getDateDBTIME(getDateDBTIME request) {
            return base.Channel.getDateDBTIME(request);
        }

        public System.DateTime getDateDBTIME() {
            getDateDBTIME inValue = new getDateDBTIME();
            getDateDBTIMEResponse retVal = ((OrcamentoSRV)(this)).getDateDBTIME(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getItensByCompraResponse OrcamentoSRV.getItensByCompra(getItensByCompra request) {
            return base.Channel.getItensByCompra(request);
        }

        public clienteCompraItens[] getItensByCompra(int arg0, int arg1) {
            getItensByCompra inValue = new getItensByCompra();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getItensByCompraResponse retVal = ((OrcamentoSRV)(this)).getItensByCompra(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isValorTabelaPBMByProdutoResponse OrcamentoSRV.isValorTabelaPBMByProduto(isValorTabelaPBMByProduto request) {
            return base.Channel.isValorTabelaPBMByProduto(request);
        }

        public bool isValorTabelaPBMByProduto(int arg0, int arg1, int arg2) {
            isValorTabelaPBMByProduto inValue = new isValorTabelaPBMByProduto();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            isValorTabelaPBMByProdutoResponse retVal = ((OrcamentoSRV)(this)).isValorTabelaPBMByProduto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrcamentoPeriodoResponse OrcamentoSRV.getOrcamentoPeriodo(getOrcamentoPeriodo request) {
            return base.Channel.getOrcamentoPeriodo(request);
        }

        public resultConsulta[] getOrcamentoPeriodo(int arg0, int arg1, System.DateTime arg2, System.DateTime arg3) {
            getOrcamentoPeriodo inValue = new getOrcamentoPeriodo();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getOrcamentoPeriodoResponse retVal = ((OrcamentoSRV)(this)).getOrcamentoPeriodo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaTransferenciaResponse OrcamentoSRV.getConsultaTransferencia(getConsultaTransferencia request) {
            return base.Channel.getConsultaTransferencia(request);
        }

        public resultConsulta[] getConsultaTransferencia(int arg0) {
            getConsultaTransferencia inValue = new getConsultaTransferencia();
            inValue.arg0 = arg0;
            getConsultaTransferenciaResponse retVal = ((OrcamentoSRV)(this)).getConsultaTransferencia(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaClienteByConvenioResponse OrcamentoSRV.getConsultaClienteByConvenio(getConsultaClienteByConvenio request) {
            return base.Channel.getConsultaClienteByConvenio(request);
        }

        public resultadoConsulta[] getConsultaClienteByConvenio(int arg0, string arg1) {
            getConsultaClienteByConvenio inValue = new getConsultaClienteByConvenio();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getConsultaClienteByConvenioResponse retVal = ((OrcamentoSRV)(this)).getConsultaClienteByConvenio(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        baixarFaturaResponse OrcamentoSRV.baixarFatura(baixarFatura request) {
            return base.Channel.baixarFatura(request);
        }

        public faturaPaga baixarFatura(fatura arg0) {
            baixarFatura inValue = new baixarFatura();
            inValue.arg0 = arg0;
            baixarFaturaResponse retVal = ((OrcamentoSRV)(this)).baixarFatura(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMoedasPorTipoPagamentoResponse OrcamentoSRV.getMoedasPorTipoPagamento(getMoedasPorTipoPagamento request) {
            return base.Channel.getMoedasPorTipoPagamento(request);
        }

        public bool getMoedasPorTipoPagamento(int arg0) {
            getMoedasPorTipoPagamento inValue = new getMoedasPorTipoPagamento();
            inValue.arg0 = arg0;
            getMoedasPorTipoPagamentoResponse retVal = ((OrcamentoSRV)(this)).getMoedasPorTipoPagamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelarBaixaFaturaResponse OrcamentoSRV.cancelarBaixaFatura(cancelarBaixaFatura request) {
            return base.Channel.cancelarBaixaFatura(request);
        }

        public bool cancelarBaixaFatura(int arg0, int arg1, string arg2) {
            cancelarBaixaFatura inValue = new cancelarBaixaFatura();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            cancelarBaixaFaturaResponse retVal = ((OrcamentoSRV)(this)).cancelarBaixaFatura(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addMesclagemResponse OrcamentoSRV.addMesclagem(addMesclagem request) {
            return base.Channel.addMesclagem(request);
        }

        public bool addMesclagem(int arg0, int arg1, int arg2, int[] arg3) {
            addMesclagem inValue = new addMesclagem();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            addMesclagemResponse retVal = ((OrcamentoSRV)(this)).addMesclagem(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaPremiosPontuacaoResponse OrcamentoSRV.getConsultaPremiosPontuacao(getConsultaPremiosPontuacao request) {
            return base.Channel.getConsultaPremiosPontuacao(request);
        }

        public resultConsulta[] getConsultaPremiosPontuacao(double arg0, int arg1, int arg2) {
            getConsultaPremiosPontuacao inValue = new getConsultaPremiosPontuacao();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getConsultaPremiosPontuacaoResponse retVal = ((OrcamentoSRV)(this)).getConsultaPremiosPontuacao(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComprasResponse OrcamentoSRV.getCompras(getCompras request) {
            return base.Channel.getCompras(request);
        }

        public clienteCompras[] getCompras(int arg0, System.DateTime arg1, System.DateTime arg2, int arg3, int arg4) {
            getCompras inValue = new getCompras();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            getComprasResponse retVal = ((OrcamentoSRV)(this)).getCompras(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getControleLoteResponse OrcamentoSRV.getControleLote(getControleLote request) {
            return base.Channel.getControleLote(request);
        }

        public lote[] getControleLote(int arg0, int arg1) {
            getControleLote inValue = new getControleLote();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getControleLoteResponse retVal = ((OrcamentoSRV)(this)).getControleLote(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        delAcessoSistemaResponse OrcamentoSRV.delAcessoSistema(delAcessoSistema request) {
            return base.Channel.delAcessoSistema(request);
        }

        public string delAcessoSistema(acessoSistema arg0) {
            delAcessoSistema inValue = new delAcessoSistema();
            inValue.arg0 = arg0;
            delAcessoSistemaResponse retVal = ((OrcamentoSRV)(this)).delAcessoSistema(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosOrcamentoResponse OrcamentoSRV.getParametrosOrcamento(getParametrosOrcamento request) {
            return base.Channel.getParametrosOrcamento(request);
        }

        public consulta getParametrosOrcamento(paramConsulta[] arg0) {
            getParametrosOrcamento inValue = new getParametrosOrcamento();
            inValue.arg0 = arg0;
            getParametrosOrcamentoResponse retVal = ((OrcamentoSRV)(this)).getParametrosOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaCurvaEstoqueResponse OrcamentoSRV.getConsultaCurvaEstoque(getConsultaCurvaEstoque request) {
            return base.Channel.getConsultaCurvaEstoque(request);
        }

        public resultConsulta[] getConsultaCurvaEstoque(int arg0) {
            getConsultaCurvaEstoque inValue = new getConsultaCurvaEstoque();
            inValue.arg0 = arg0;
            getConsultaCurvaEstoqueResponse retVal = ((OrcamentoSRV)(this)).getConsultaCurvaEstoque(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrcamentoResponse OrcamentoSRV.getOrcamento(getOrcamento request) {
            return base.Channel.getOrcamento(request);
        }

        public orcamento getOrcamento(int arg0, int arg1, int arg2) {
            getOrcamento inValue = new getOrcamento();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getOrcamentoResponse retVal = ((OrcamentoSRV)(this)).getOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaSqlResponse OrcamentoSRV.getConsultaSql(getConsultaSql request) {
            return base.Channel.getConsultaSql(request);
        }

        public resultadoConsulta[] getConsultaSql(string arg0) {
            getConsultaSql inValue = new getConsultaSql();
            inValue.arg0 = arg0;
            getConsultaSqlResponse retVal = ((OrcamentoSRV)(this)).getConsultaSql(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        validaCartaoFidelidadeVendaResponse OrcamentoSRV.validaCartaoFidelidadeVenda(validaCartaoFidelidadeVenda request) {
            return base.Channel.validaCartaoFidelidadeVenda(request);
        }

        public clienteCartaoImpresso validaCartaoFidelidadeVenda(int arg0, string arg1) {
            validaCartaoFidelidadeVenda inValue = new validaCartaoFidelidadeVenda();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            validaCartaoFidelidadeVendaResponse retVal = ((OrcamentoSRV)(this)).validaCartaoFidelidadeVenda(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParEmpresaResponse OrcamentoSRV.getParEmpresa(getParEmpresa request) {
            return base.Channel.getParEmpresa(request);
        }

        public parEmpresa getParEmpresa(int arg0) {
            getParEmpresa inValue = new getParEmpresa();
            inValue.arg0 = arg0;
            getParEmpresaResponse retVal = ((OrcamentoSRV)(this)).getParEmpresa(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboEspecialidadesResponse OrcamentoSRV.getComboEspecialidades(getComboEspecialidades request) {
            return base.Channel.getComboEspecialidades(request);
        }

        public arrayCombo[] getComboEspecialidades() {
            getComboEspecialidades inValue = new getComboEspecialidades();
            getComboEspecialidadesResponse retVal = ((OrcamentoSRV)(this)).getComboEspecialidades(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDateDBResponse OrcamentoSRV.getDateDB(getDateDB request) {
            return base.Channel.getDateDB(request);
        }

        public System.DateTime getDateDB() {
            getDateDB inValue = new getDateDB();
            getDateDBResponse retVal = ((OrcamentoSRV)(this)).getDateDB(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isMoedaResponse OrcamentoSRV.isMoeda(isMoeda request) {
            return base.Channel.isMoeda(request);
        }

        public bool isMoeda(int arg0, int arg1) {
            isMoeda inValue = new isMoeda();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            isMoedaResponse retVal = ((OrcamentoSRV)(this)).isMoeda(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClienteByCpfResponse OrcamentoSRV.getClienteByCpf(getClienteByCpf request) {
            return base.Channel.getClienteByCpf(request);
        }

        public cliente getClienteByCpf(string arg0) {
            getClienteByCpf inValue = new getClienteByCpf();
            inValue.arg0 = arg0;
            getClienteByCpfResponse retVal = ((OrcamentoSRV)(this)).getClienteByCpf(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addDebitoPontosFidelidadeResponse OrcamentoSRV.addDebitoPontosFidelidade(addDebitoPontosFidelidade request) {
            return base.Channel.addDebitoPontosFidelidade(request);
        }

        public bool addDebitoPontosFidelidade(int arg0, int arg1, int arg2) {
            addDebitoPontosFidelidade inValue = new addDebitoPontosFidelidade();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            addDebitoPontosFidelidadeResponse retVal = ((OrcamentoSRV)(this)).addDebitoPontosFidelidade(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProdutoPremioByPontosResponse OrcamentoSRV.getProdutoPremioByPontos(getProdutoPremioByPontos request) {
            return base.Channel.getProdutoPremioByPontos(request);
        }

        public string[] getProdutoPremioByPontos(double arg0) {
            getProdutoPremioByPontos inValue = new getProdutoPremioByPontos();
            inValue.arg0 = arg0;
            getProdutoPremioByPontosResponse retVal = ((OrcamentoSRV)(this)).getProdutoPremioByPontos(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConsultaCompraTeleVendasResponse OrcamentoSRV.getConsultaCompraTeleVendas(getConsultaCompraTeleVendas request) {
            return base.Channel.getConsultaCompraTeleVendas(request);
        }

        public resultConsulta[] getConsultaCompraTeleVendas(int arg0) {
            getConsultaCompraTeleVendas inValue = new getConsultaCompraTeleVendas();
            inValue.arg0 = arg0;
            getConsultaCompraTeleVendasResponse retVal = ((OrcamentoSRV)(this)).getConsultaCompraTeleVendas(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        validarNccResponse OrcamentoSRV.validarNcc(validarNcc request) {
            return base.Channel.validarNcc(request);
        }

        public bool validarNcc(int arg0) {
            validarNcc inValue = new validarNcc();
            inValue.arg0 = arg0;
            validarNccResponse retVal = ((OrcamentoSRV)(this)).validarNcc(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isAtivoResponse OrcamentoSRV.isAtivo(isAtivo request) {
            return base.Channel.isAtivo(request);
        }

        public bool isAtivo() {
            isAtivo inValue = new isAtivo();
            isAtivoResponse retVal = ((OrcamentoSRV)(this)).isAtivo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCodigosDeBarraResponse OrcamentoSRV.getCodigosDeBarra(getCodigosDeBarra request) {
            return base.Channel.getCodigosDeBarra(request);
        }

        public string[] getCodigosDeBarra(int arg0) {
            getCodigosDeBarra inValue = new getCodigosDeBarra();
            inValue.arg0 = arg0;
            getCodigosDeBarraResponse retVal = ((OrcamentoSRV)(this)).getCodigosDeBarra(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosOrcamentoPbmResponse OrcamentoSRV.getParametrosOrcamentoPbm(getParametrosOrcamentoPbm request) {
            return base.Channel.getParametrosOrcamentoPbm(request);
        }

        public consulta getParametrosOrcamentoPbm(paramConsulta[] arg0) {
            getParametrosOrcamentoPbm inValue = new getParametrosOrcamentoPbm();
            inValue.arg0 = arg0;
            getParametrosOrcamentoPbmResponse retVal = ((OrcamentoSRV)(this)).getParametrosOrcamentoPbm(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        validaAdminResponse OrcamentoSRV.validaAdmin(validaAdmin request) {
            return base.Channel.validaAdmin(request);
        }

        public bool validaAdmin(string arg0) {
            validaAdmin inValue = new validaAdmin();
            inValue.arg0 = arg0;
            validaAdminResponse retVal = ((OrcamentoSRV)(this)).validaAdmin(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        inserirCreditoPontosAjusteExternoResponse OrcamentoSRV.inserirCreditoPontosAjusteExterno(inserirCreditoPontosAjusteExterno request) {
            return base.Channel.inserirCreditoPontosAjusteExterno(request);
        }

        public bool inserirCreditoPontosAjusteExterno(pontosExt arg0) {
            inserirCreditoPontosAjusteExterno inValue = new inserirCreditoPontosAjusteExterno();
            inValue.arg0 = arg0;
            inserirCreditoPontosAjusteExternoResponse retVal = ((OrcamentoSRV)(this)).inserirCreditoPontosAjusteExterno(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        adicionarOrcamentoFarmaciaPopularResponse OrcamentoSRV.adicionarOrcamentoFarmaciaPopular(adicionarOrcamentoFarmaciaPopular request) {
            return base.Channel.adicionarOrcamentoFarmaciaPopular(request);
        }

        public void adicionarOrcamentoFarmaciaPopular(string arg0, int arg1, byte[] arg2) {
            adicionarOrcamentoFarmaciaPopular inValue = new adicionarOrcamentoFarmaciaPopular();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            adicionarOrcamentoFarmaciaPopularResponse retVal = ((OrcamentoSRV)(this)).adicionarOrcamentoFarmaciaPopular(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addTransferenciaResponse OrcamentoSRV.addTransferencia(addTransferencia request) {
            return base.Channel.addTransferencia(request);
        }

        public int addTransferencia(orcamento arg0, transfEstoque[] arg1) {
            addTransferencia inValue = new addTransferencia();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            addTransferenciaResponse retVal = ((OrcamentoSRV)(this)).addTransferencia(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isProdutoPbmResponse OrcamentoSRV.isProdutoPbm(isProdutoPbm request) {
            return base.Channel.isProdutoPbm(request);
        }

        public bool isProdutoPbm(int arg0, int arg1) {
            isProdutoPbm inValue = new isProdutoPbm();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            isProdutoPbmResponse retVal = ((OrcamentoSRV)(this)).isProdutoPbm(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPercDescProdVendResponse OrcamentoSRV.getPercDescProdVend(getPercDescProdVend request) {
            return base.Channel.getPercDescProdVend(request);
        }

        public double getPercDescProdVend(int arg0, int arg1, int arg2, int arg3) {
            getPercDescProdVend inValue = new getPercDescProdVend();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            getPercDescProdVendResponse retVal = ((OrcamentoSRV)(this)).getPercDescProdVend(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDebitosClienteResponse OrcamentoSRV.getDebitosCliente(getDebitosCliente request) {
            return base.Channel.getDebitosCliente(request);
        }

        public clienteDebito[] getDebitosCliente(int arg0, int arg1) {
            getDebitosCliente inValue = new getDebitosCliente();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getDebitosClienteResponse retVal = ((OrcamentoSRV)(this)).getDebitosCliente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addOrcamentoResponse OrcamentoSRV.addOrcamento(addOrcamento request) {
            return base.Channel.addOrcamento(request);
        }

        public int addOrcamento(orcamento arg0, orcamentoItens[] arg1, orcamentoConcorrencia[] arg2) {
            addOrcamento inValue = new addOrcamento();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            addOrcamentoResponse retVal = ((OrcamentoSRV)(this)).addOrcamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isProdutoValidoTransferenciaResponse OrcamentoSRV.isProdutoValidoTransferencia(isProdutoValidoTransferencia request) {
            return base.Channel.isProdutoValidoTransferencia(request);
        }

        public bool isProdutoValidoTransferencia(int arg0, int arg1, int arg2) {
            isProdutoValidoTransferencia inValue = new isProdutoValidoTransferencia();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            isProdutoValidoTransferenciaResponse retVal = ((OrcamentoSRV)(this)).isProdutoValidoTransferencia(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTipoPgtoTelevendasResponse OrcamentoSRV.getTipoPgtoTelevendas(getTipoPgtoTelevendas request) {
            return base.Channel.getTipoPgtoTelevendas(request);
        }

        public tipoPgtoTelevendas[] getTipoPgtoTelevendas() {
            getTipoPgtoTelevendas inValue = new getTipoPgtoTelevendas();
            getTipoPgtoTelevendasResponse retVal = ((OrcamentoSRV)(this)).getTipoPgtoTelevendas(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addEntradaLibTransfResponse OrcamentoSRV.addEntradaLibTransf(addEntradaLibTransf request) {
            return base.Channel.addEntradaLibTransf(request);
        }

        public bool addEntradaLibTransf(produtoMovHistorico[] arg0, int arg1, int arg2) {
            addEntradaLibTransf inValue = new addEntradaLibTransf();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            addEntradaLibTransfResponse retVal = ((OrcamentoSRV)(this)).addEntradaLibTransf(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getLoteResponse OrcamentoSRV.getLote(getLote request) {
            return base.Channel.getLote(request);
        }

        public lote getLote(string arg0, int arg1) {
            getLote inValue = new getLote();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getLoteResponse retVal = ((OrcamentoSRV)(this)).getLote(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getImagemProdutoResponse OrcamentoSRV.getImagemProduto(getImagemProduto request) {
            return base.Channel.getImagemProduto(request);
        }

        public byte[] getImagemProduto(int arg0, int arg1) {
            getImagemProduto inValue = new getImagemProduto();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getImagemProdutoResponse retVal = ((OrcamentoSRV)(this)).getImagemProduto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addLibTransfereciaResponse OrcamentoSRV.addLibTransferecia(addLibTransferecia request) {
            return base.Channel.addLibTransferecia(request);
        }

        public bool addLibTransferecia(liberacaoTransferencia arg0) {
            addLibTransferecia inValue = new addLibTransferecia();
            inValue.arg0 = arg0;
            addLibTransfereciaResponse retVal = ((OrcamentoSRV)(this)).addLibTransferecia(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isFilialBalancoProgramadoDiaResponse OrcamentoSRV.isFilialBalancoProgramadoDia(isFilialBalancoProgramadoDia request) {
            return base.Channel.isFilialBalancoProgramadoDia(request);
        }

        public bool isFilialBalancoProgramadoDia(int arg0, int arg1) {
            isFilialBalancoProgramadoDia inValue = new isFilialBalancoProgramadoDia();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            isFilialBalancoProgramadoDiaResponse retVal = ((OrcamentoSRV)(this)).isFilialBalancoProgramadoDia(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getParametrosConcorrenteResponse OrcamentoSRV.getParametrosConcorrente(getParametrosConcorrente request) {
            return base.Channel.getParametrosConcorrente(request);
        }

        public consulta getParametrosConcorrente(paramConsulta[] arg0) {
            getParametrosConcorrente inValue = new getParametrosConcorrente();
            inValue.arg0 = arg0;
            getParametrosConcorrenteResponse retVal = ((OrcamentoSRV)(this)).getParametrosConcorrente(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getComboFormaPagamentoResponse OrcamentoSRV.getComboFormaPagamento(getComboFormaPagamento request) {
            return base.Channel.getComboFormaPagamento(request);
        }

        public arrayCombo[] getComboFormaPagamento() {
            getComboFormaPagamento inValue = new getComboFormaPagamento();
            getComboFormaPagamentoResponse retVal = ((OrcamentoSRV)(this)).getComboFormaPagamento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPdfFilipetaPropzResponse OrcamentoSRV.GetPdfFilipetaPropz(GetPdfFilipetaPropz request) {
            return base.Channel.GetPdfFilipetaPropz(request);
        }

        public string GetPdfFilipetaPropz(string arg0, string arg1) {
            GetPdfFilipetaPropz inValue = new GetPdfFilipetaPropz();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            GetPdfFilipetaPropzResponse retVal = ((OrcamentoSRV)(this)).GetPdfFilipetaPropz(inValue);
            return retVal.@return;
        }
    }
}
