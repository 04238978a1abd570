namespace PDVNFCe.WsNortadex {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class wsconvenioSoapClient : System.ServiceModel.ClientBase<wsconvenioSoap>, wsconvenioSoap {
        
        public wsconvenioSoapClient() {
        }
        
        public wsconvenioSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public wsconvenioSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public wsconvenioSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public wsconvenioSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterEmpresasIncCartResponse wsconvenioSoap.MObterEmpresasIncCart(MObterEmpresasIncCartRequest request) {
            return base.Channel.MObterEmpresasIncCart(request);
        }
        
        public string MObterEmpresasIncCart(string xml) {
            MObterEmpresasIncCartRequest inValue = new MObterEmpresasIncCartRequest();
            inValue.Body = new MObterEmpresasIncCartRequestBody();
            inValue.Body.xml = xml;
            MObterEmpresasIncCartResponse retVal = ((wsconvenioSoap)(this)).MObterEmpresasIncCart(inValue);
            return retVal.Body.MObterEmpresasIncCartResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MAdicionarConveniadoResponse wsconvenioSoap.MAdicionarConveniado(MAdicionarConveniadoRequest request) {
            return base.Channel.MAdicionarConveniado(request);
        }
        
        public string MAdicionarConveniado(string xml) {
            MAdicionarConveniadoRequest inValue = new MAdicionarConveniadoRequest();
            inValue.Body = new MAdicionarConveniadoRequestBody();
            inValue.Body.xml = xml;
            MAdicionarConveniadoResponse retVal = ((wsconvenioSoap)(this)).MAdicionarConveniado(inValue);
            return retVal.Body.MAdicionarConveniadoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterGruposProdResponse wsconvenioSoap.MObterGruposProd(MObterGruposProdRequest request) {
            return base.Channel.MObterGruposProd(request);
        }
        
        public string MObterGruposProd(string xml) {
            MObterGruposProdRequest inValue = new MObterGruposProdRequest();
            inValue.Body = new MObterGruposProdRequestBody();
            inValue.Body.xml = xml;
            MObterGruposProdResponse retVal = ((wsconvenioSoap)(this)).MObterGruposProd(inValue);
            return retVal.Body.MObterGruposProdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MListarEmpresasResponse wsconvenioSoap.MListarEmpresas(MListarEmpresasRequest request) {
            return base.Channel.MListarEmpresas(request);
        }
        
        public string MListarEmpresas(string xml) {
            MListarEmpresasRequest inValue = new MListarEmpresasRequest();
            inValue.Body = new MListarEmpresasRequestBody();
            inValue.Body.xml = xml;
            MListarEmpresasResponse retVal = ((wsconvenioSoap)(this)).MListarEmpresas(inValue);
            return retVal.Body.MListarEmpresasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MListarEmpresasComAutorizadorDeComprasHabilitadoResponse wsconvenioSoap.MListarEmpresasComAutorizadorDeComprasHabilitado(MListarEmpresasComAutorizadorDeComprasHabilitadoRequest request) {
            return base.Channel.MListarEmpresasComAutorizadorDeComprasHabilitado(request);
        }
        
        public string MListarEmpresasComAutorizadorDeComprasHabilitado(string xml) {
            MListarEmpresasComAutorizadorDeComprasHabilitadoRequest inValue = new MListarEmpresasComAutorizadorDeComprasHabilitadoRequest();
            inValue.Body = new MListarEmpresasComAutorizadorDeComprasHabilitadoRequestBody();
            inValue.Body.xml = xml;
            MListarEmpresasComAutorizadorDeComprasHabilitadoResponse retVal = ((wsconvenioSoap)(this)).MListarEmpresasComAutorizadorDeComprasHabilitado(inValue);
            return retVal.Body.MListarEmpresasComAutorizadorDeComprasHabilitadoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarCartoesResponse wsconvenioSoap.MConsultarCartoes(MConsultarCartoesRequest request) {
            return base.Channel.MConsultarCartoes(request);
        }
        
        public string MConsultarCartoes(string xml) {
            MConsultarCartoesRequest inValue = new MConsultarCartoesRequest();
            inValue.Body = new MConsultarCartoesRequestBody();
            inValue.Body.xml = xml;
            MConsultarCartoesResponse retVal = ((wsconvenioSoap)(this)).MConsultarCartoes(inValue);
            return retVal.Body.MConsultarCartoesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarCartoesPorDataResponse wsconvenioSoap.MConsultarCartoesPorData(MConsultarCartoesPorDataRequest request) {
            return base.Channel.MConsultarCartoesPorData(request);
        }
        
        public string MConsultarCartoesPorData(string xml) {
            MConsultarCartoesPorDataRequest inValue = new MConsultarCartoesPorDataRequest();
            inValue.Body = new MConsultarCartoesPorDataRequestBody();
            inValue.Body.xml = xml;
            MConsultarCartoesPorDataResponse retVal = ((wsconvenioSoap)(this)).MConsultarCartoesPorData(inValue);
            return retVal.Body.MConsultarCartoesPorDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarVendasPontosResponse wsconvenioSoap.MConsultarVendasPontos(MConsultarVendasPontosRequest request) {
            return base.Channel.MConsultarVendasPontos(request);
        }
        
        public string MConsultarVendasPontos(string xml) {
            MConsultarVendasPontosRequest inValue = new MConsultarVendasPontosRequest();
            inValue.Body = new MConsultarVendasPontosRequestBody();
            inValue.Body.xml = xml;
            MConsultarVendasPontosResponse retVal = ((wsconvenioSoap)(this)).MConsultarVendasPontos(inValue);
            return retVal.Body.MConsultarVendasPontosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MAbrirTransacaoResponse wsconvenioSoap.MAbrirTransacao(MAbrirTransacaoRequest request) {
            return base.Channel.MAbrirTransacao(request);
        }
        
        public string MAbrirTransacao(string xml) {
            MAbrirTransacaoRequest inValue = new MAbrirTransacaoRequest();
            inValue.Body = new MAbrirTransacaoRequestBody();
            inValue.Body.xml = xml;
            MAbrirTransacaoResponse retVal = ((wsconvenioSoap)(this)).MAbrirTransacao(inValue);
            return retVal.Body.MAbrirTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MValidarProdutosResponse wsconvenioSoap.MValidarProdutos(MValidarProdutosRequest request) {
            return base.Channel.MValidarProdutos(request);
        }
        
        public string MValidarProdutos(string xml) {
            MValidarProdutosRequest inValue = new MValidarProdutosRequest();
            inValue.Body = new MValidarProdutosRequestBody();
            inValue.Body.xml = xml;
            MValidarProdutosResponse retVal = ((wsconvenioSoap)(this)).MValidarProdutos(inValue);
            return retVal.Body.MValidarProdutosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MFecharTransacaoResponse wsconvenioSoap.MFecharTransacao(MFecharTransacaoRequest request) {
            return base.Channel.MFecharTransacao(request);
        }
        
        public string MFecharTransacao(string xml) {
            MFecharTransacaoRequest inValue = new MFecharTransacaoRequest();
            inValue.Body = new MFecharTransacaoRequestBody();
            inValue.Body.xml = xml;
            MFecharTransacaoResponse retVal = ((wsconvenioSoap)(this)).MFecharTransacao(inValue);
            return retVal.Body.MFecharTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConfirmarTransacaoResponse wsconvenioSoap.MConfirmarTransacao(MConfirmarTransacaoRequest request) {
            return base.Channel.MConfirmarTransacao(request);
        }
        
        public string MConfirmarTransacao(string xml) {
            MConfirmarTransacaoRequest inValue = new MConfirmarTransacaoRequest();
            inValue.Body = new MConfirmarTransacaoRequestBody();
            inValue.Body.xml = xml;
            MConfirmarTransacaoResponse retVal = ((wsconvenioSoap)(this)).MConfirmarTransacao(inValue);
            return retVal.Body.MConfirmarTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterTransacoesPendentesResponse wsconvenioSoap.MObterTransacoesPendentes(MObterTransacoesPendentesRequest request) {
            return base.Channel.MObterTransacoesPendentes(request);
        }
        
        public string MObterTransacoesPendentes(string xml) {
            MObterTransacoesPendentesRequest inValue = new MObterTransacoesPendentesRequest();
            inValue.Body = new MObterTransacoesPendentesRequestBody();
            inValue.Body.xml = xml;
            MObterTransacoesPendentesResponse retVal = ((wsconvenioSoap)(this)).MObterTransacoesPendentes(inValue);
            return retVal.Body.MObterTransacoesPendentesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MCancelarTransacaoResponse wsconvenioSoap.MCancelarTransacao(MCancelarTransacaoRequest request) {
            return base.Channel.MCancelarTransacao(request);
        }
        
        public string MCancelarTransacao(string xml) {
            MCancelarTransacaoRequest inValue = new MCancelarTransacaoRequest();
            inValue.Body = new MCancelarTransacaoRequestBody();
            inValue.Body.xml = xml;
            MCancelarTransacaoResponse retVal = ((wsconvenioSoap)(this)).MCancelarTransacao(inValue);
            return retVal.Body.MCancelarTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MCancelarProdTransResponse wsconvenioSoap.MCancelarProdTrans(MCancelarProdTransRequest request) {
            return base.Channel.MCancelarProdTrans(request);
        }
        
        public string MCancelarProdTrans(string xml) {
            MCancelarProdTransRequest inValue = new MCancelarProdTransRequest();
            inValue.Body = new MCancelarProdTransRequestBody();
            inValue.Body.xml = xml;
            MCancelarProdTransResponse retVal = ((wsconvenioSoap)(this)).MCancelarProdTrans(inValue);
            return retVal.Body.MCancelarProdTransResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MSolicitarResgateResponse wsconvenioSoap.MSolicitarResgate(MSolicitarResgateRequest request) {
            return base.Channel.MSolicitarResgate(request);
        }
        
        public string MSolicitarResgate(string xml) {
            MSolicitarResgateRequest inValue = new MSolicitarResgateRequest();
            inValue.Body = new MSolicitarResgateRequestBody();
            inValue.Body.xml = xml;
            MSolicitarResgateResponse retVal = ((wsconvenioSoap)(this)).MSolicitarResgate(inValue);
            return retVal.Body.MSolicitarResgateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MValidarFormasPagtoResponse wsconvenioSoap.MValidarFormasPagto(MValidarFormasPagtoRequest request) {
            return base.Channel.MValidarFormasPagto(request);
        }
        
        public string MValidarFormasPagto(string xml) {
            MValidarFormasPagtoRequest inValue = new MValidarFormasPagtoRequest();
            inValue.Body = new MValidarFormasPagtoRequestBody();
            inValue.Body.xml = xml;
            MValidarFormasPagtoResponse retVal = ((wsconvenioSoap)(this)).MValidarFormasPagto(inValue);
            return retVal.Body.MValidarFormasPagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarTransacaoResponse wsconvenioSoap.MConsultarTransacao(MConsultarTransacaoRequest request) {
            return base.Channel.MConsultarTransacao(request);
        }
        
        public string MConsultarTransacao(string xml) {
            MConsultarTransacaoRequest inValue = new MConsultarTransacaoRequest();
            inValue.Body = new MConsultarTransacaoRequestBody();
            inValue.Body.xml = xml;
            MConsultarTransacaoResponse retVal = ((wsconvenioSoap)(this)).MConsultarTransacao(inValue);
            return retVal.Body.MConsultarTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarTransacaoSimplesResponse wsconvenioSoap.MConsultarTransacaoSimples(MConsultarTransacaoSimplesRequest request) {
            return base.Channel.MConsultarTransacaoSimples(request);
        }
        
        public string MConsultarTransacaoSimples(string xml) {
            MConsultarTransacaoSimplesRequest inValue = new MConsultarTransacaoSimplesRequest();
            inValue.Body = new MConsultarTransacaoSimplesRequestBody();
            inValue.Body.xml = xml;
            MConsultarTransacaoSimplesResponse retVal = ((wsconvenioSoap)(this)).MConsultarTransacaoSimples(inValue);
            return retVal.Body.MConsultarTransacaoSimplesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarCartaoResponse wsconvenioSoap.MConsultarCartao(MConsultarCartaoRequest request) {
            return base.Channel.MConsultarCartao(request);
        }
        
        public string MConsultarCartao(string xml) {
            MConsultarCartaoRequest inValue = new MConsultarCartaoRequest();
            inValue.Body = new MConsultarCartaoRequestBody();
            inValue.Body.xml = xml;
            MConsultarCartaoResponse retVal = ((wsconvenioSoap)(this)).MConsultarCartao(inValue);
            return retVal.Body.MConsultarCartaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarCartaoSegResponse wsconvenioSoap.MConsultarCartaoSeg(MConsultarCartaoSegRequest request) {
            return base.Channel.MConsultarCartaoSeg(request);
        }
        
        public string MConsultarCartaoSeg(string xml) {
            MConsultarCartaoSegRequest inValue = new MConsultarCartaoSegRequest();
            inValue.Body = new MConsultarCartaoSegRequestBody();
            inValue.Body.xml = xml;
            MConsultarCartaoSegResponse retVal = ((wsconvenioSoap)(this)).MConsultarCartaoSeg(inValue);
            return retVal.Body.MConsultarCartaoSegResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MInformarNFResponse wsconvenioSoap.MInformarNF(MInformarNFRequest request) {
            return base.Channel.MInformarNF(request);
        }
        
        public string MInformarNF(string xml) {
            MInformarNFRequest inValue = new MInformarNFRequest();
            inValue.Body = new MInformarNFRequestBody();
            inValue.Body.xml = xml;
            MInformarNFResponse retVal = ((wsconvenioSoap)(this)).MInformarNF(inValue);
            return retVal.Body.MInformarNFResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MSolicitarAutorizacaoResponse wsconvenioSoap.MSolicitarAutorizacao(MSolicitarAutorizacaoRequest request) {
            return base.Channel.MSolicitarAutorizacao(request);
        }
        
        public string MSolicitarAutorizacao(string xml) {
            MSolicitarAutorizacaoRequest inValue = new MSolicitarAutorizacaoRequest();
            inValue.Body = new MSolicitarAutorizacaoRequestBody();
            inValue.Body.xml = xml;
            MSolicitarAutorizacaoResponse retVal = ((wsconvenioSoap)(this)).MSolicitarAutorizacao(inValue);
            return retVal.Body.MSolicitarAutorizacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MCancelarAutorizacaoResponse wsconvenioSoap.MCancelarAutorizacao(MCancelarAutorizacaoRequest request) {
            return base.Channel.MCancelarAutorizacao(request);
        }
        
        public string MCancelarAutorizacao(string xml) {
            MCancelarAutorizacaoRequest inValue = new MCancelarAutorizacaoRequest();
            inValue.Body = new MCancelarAutorizacaoRequestBody();
            inValue.Body.xml = xml;
            MCancelarAutorizacaoResponse retVal = ((wsconvenioSoap)(this)).MCancelarAutorizacao(inValue);
            return retVal.Body.MCancelarAutorizacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarFormasPagtoResponse wsconvenioSoap.MConsultarFormasPagto(MConsultarFormasPagtoRequest request) {
            return base.Channel.MConsultarFormasPagto(request);
        }
        
        public string MConsultarFormasPagto(string xml) {
            MConsultarFormasPagtoRequest inValue = new MConsultarFormasPagtoRequest();
            inValue.Body = new MConsultarFormasPagtoRequestBody();
            inValue.Body.xml = xml;
            MConsultarFormasPagtoResponse retVal = ((wsconvenioSoap)(this)).MConsultarFormasPagto(inValue);
            return retVal.Body.MConsultarFormasPagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarRegrasDescResponse wsconvenioSoap.MConsultarRegrasDesc(MConsultarRegrasDescRequest request) {
            return base.Channel.MConsultarRegrasDesc(request);
        }
        
        public string MConsultarRegrasDesc(string xml) {
            MConsultarRegrasDescRequest inValue = new MConsultarRegrasDescRequest();
            inValue.Body = new MConsultarRegrasDescRequestBody();
            inValue.Body.xml = xml;
            MConsultarRegrasDescResponse retVal = ((wsconvenioSoap)(this)).MConsultarRegrasDesc(inValue);
            return retVal.Body.MConsultarRegrasDescResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarEmpresaResponse wsconvenioSoap.MConsultarEmpresa(MConsultarEmpresaRequest request) {
            return base.Channel.MConsultarEmpresa(request);
        }
        
        public string MConsultarEmpresa(string xml) {
            MConsultarEmpresaRequest inValue = new MConsultarEmpresaRequest();
            inValue.Body = new MConsultarEmpresaRequestBody();
            inValue.Body.xml = xml;
            MConsultarEmpresaResponse retVal = ((wsconvenioSoap)(this)).MConsultarEmpresa(inValue);
            return retVal.Body.MConsultarEmpresaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarEmpresasResponse wsconvenioSoap.MConsultarEmpresas(MConsultarEmpresasRequest request) {
            return base.Channel.MConsultarEmpresas(request);
        }
        
        public string MConsultarEmpresas(string xml) {
            MConsultarEmpresasRequest inValue = new MConsultarEmpresasRequest();
            inValue.Body = new MConsultarEmpresasRequestBody();
            inValue.Body.xml = xml;
            MConsultarEmpresasResponse retVal = ((wsconvenioSoap)(this)).MConsultarEmpresas(inValue);
            return retVal.Body.MConsultarEmpresasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterSaldoRestanteResponse wsconvenioSoap.MObterSaldoRestante(MObterSaldoRestanteRequest request) {
            return base.Channel.MObterSaldoRestante(request);
        }
        
        public string MObterSaldoRestante(string xml) {
            MObterSaldoRestanteRequest inValue = new MObterSaldoRestanteRequest();
            inValue.Body = new MObterSaldoRestanteRequestBody();
            inValue.Body.xml = xml;
            MObterSaldoRestanteResponse retVal = ((wsconvenioSoap)(this)).MObterSaldoRestante(inValue);
            return retVal.Body.MObterSaldoRestanteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterProdutosBloqueadosResponse wsconvenioSoap.MObterProdutosBloqueados(MObterProdutosBloqueadosRequest request) {
            return base.Channel.MObterProdutosBloqueados(request);
        }
        
        public string MObterProdutosBloqueados(string xml) {
            MObterProdutosBloqueadosRequest inValue = new MObterProdutosBloqueadosRequest();
            inValue.Body = new MObterProdutosBloqueadosRequestBody();
            inValue.Body.xml = xml;
            MObterProdutosBloqueadosResponse retVal = ((wsconvenioSoap)(this)).MObterProdutosBloqueados(inValue);
            return retVal.Body.MObterProdutosBloqueadosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterPagamentosResponse wsconvenioSoap.MObterPagamentos(MObterPagamentosRequest request) {
            return base.Channel.MObterPagamentos(request);
        }
        
        public string MObterPagamentos(string xml) {
            MObterPagamentosRequest inValue = new MObterPagamentosRequest();
            inValue.Body = new MObterPagamentosRequestBody();
            inValue.Body.xml = xml;
            MObterPagamentosResponse retVal = ((wsconvenioSoap)(this)).MObterPagamentos(inValue);
            return retVal.Body.MObterPagamentosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterDetalhePagtoResponse wsconvenioSoap.MObterDetalhePagto(MObterDetalhePagtoRequest request) {
            return base.Channel.MObterDetalhePagto(request);
        }
        
        public string MObterDetalhePagto(string xml) {
            MObterDetalhePagtoRequest inValue = new MObterDetalhePagtoRequest();
            inValue.Body = new MObterDetalhePagtoRequestBody();
            inValue.Body.xml = xml;
            MObterDetalhePagtoResponse retVal = ((wsconvenioSoap)(this)).MObterDetalhePagto(inValue);
            return retVal.Body.MObterDetalhePagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterAutorizacoesPagtoResponse wsconvenioSoap.MObterAutorizacoesPagto(MObterAutorizacoesPagtoRequest request) {
            return base.Channel.MObterAutorizacoesPagto(request);
        }
        
        public string MObterAutorizacoesPagto(string xml) {
            MObterAutorizacoesPagtoRequest inValue = new MObterAutorizacoesPagtoRequest();
            inValue.Body = new MObterAutorizacoesPagtoRequestBody();
            inValue.Body.xml = xml;
            MObterAutorizacoesPagtoResponse retVal = ((wsconvenioSoap)(this)).MObterAutorizacoesPagto(inValue);
            return retVal.Body.MObterAutorizacoesPagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MInformarProdutosResponse wsconvenioSoap.MInformarProdutos(MInformarProdutosRequest request) {
            return base.Channel.MInformarProdutos(request);
        }
        
        public string MInformarProdutos(string xml) {
            MInformarProdutosRequest inValue = new MInformarProdutosRequest();
            inValue.Body = new MInformarProdutosRequestBody();
            inValue.Body.xml = xml;
            MInformarProdutosResponse retVal = ((wsconvenioSoap)(this)).MInformarProdutos(inValue);
            return retVal.Body.MInformarProdutosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterPesquisaPorChapaCpfNomeResponse wsconvenioSoap.MObterPesquisaPorChapaCpfNome(MObterPesquisaPorChapaCpfNomeRequest request) {
            return base.Channel.MObterPesquisaPorChapaCpfNome(request);
        }
        
        public string MObterPesquisaPorChapaCpfNome(string xml) {
            MObterPesquisaPorChapaCpfNomeRequest inValue = new MObterPesquisaPorChapaCpfNomeRequest();
            inValue.Body = new MObterPesquisaPorChapaCpfNomeRequestBody();
            inValue.Body.xml = xml;
            MObterPesquisaPorChapaCpfNomeResponse retVal = ((wsconvenioSoap)(this)).MObterPesquisaPorChapaCpfNome(inValue);
            return retVal.Body.MObterPesquisaPorChapaCpfNomeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarPecPbmsConveniadoResponse wsconvenioSoap.MConsultarPecPbmsConveniado(MConsultarPecPbmsConveniadoRequest request) {
            return base.Channel.MConsultarPecPbmsConveniado(request);
        }
        
        public string MConsultarPecPbmsConveniado(string xml) {
            MConsultarPecPbmsConveniadoRequest inValue = new MConsultarPecPbmsConveniadoRequest();
            inValue.Body = new MConsultarPecPbmsConveniadoRequestBody();
            inValue.Body.xml = xml;
            MConsultarPecPbmsConveniadoResponse retVal = ((wsconvenioSoap)(this)).MConsultarPecPbmsConveniado(inValue);
            return retVal.Body.MConsultarPecPbmsConveniadoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AbrirTransacaoResponse wsconvenioSoap.AbrirTransacao(AbrirTransacaoRequest request) {
            return base.Channel.AbrirTransacao(request);
        }
        
        public string AbrirTransacao(string xml) {
            AbrirTransacaoRequest inValue = new AbrirTransacaoRequest();
            inValue.Body = new AbrirTransacaoRequestBody();
            inValue.Body.xml = xml;
            AbrirTransacaoResponse retVal = ((wsconvenioSoap)(this)).AbrirTransacao(inValue);
            return retVal.Body.AbrirTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ValidarProdutosResponse wsconvenioSoap.ValidarProdutos(ValidarProdutosRequest request) {
            return base.Channel.ValidarProdutos(request);
        }
        
        public string ValidarProdutos(string xml) {
            ValidarProdutosRequest inValue = new ValidarProdutosRequest();
            inValue.Body = new ValidarProdutosRequestBody();
            inValue.Body.xml = xml;
            ValidarProdutosResponse retVal = ((wsconvenioSoap)(this)).ValidarProdutos(inValue);
            return retVal.Body.ValidarProdutosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FecharTransacaoResponse wsconvenioSoap.FecharTransacao(FecharTransacaoRequest request) {
            return base.Channel.FecharTransacao(request);
        }
        
        public string FecharTransacao(string xml) {
            FecharTransacaoRequest inValue = new FecharTransacaoRequest();
            inValue.Body = new FecharTransacaoRequestBody();
            inValue.Body.xml = xml;
            FecharTransacaoResponse retVal = ((wsconvenioSoap)(this)).FecharTransacao(inValue);
            return retVal.Body.FecharTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConfirmarTransacaoResponse wsconvenioSoap.ConfirmarTransacao(ConfirmarTransacaoRequest request) {
            return base.Channel.ConfirmarTransacao(request);
        }
        
        public string ConfirmarTransacao(string xml) {
            ConfirmarTransacaoRequest inValue = new ConfirmarTransacaoRequest();
            inValue.Body = new ConfirmarTransacaoRequestBody();
            inValue.Body.xml = xml;
            ConfirmarTransacaoResponse retVal = ((wsconvenioSoap)(this)).ConfirmarTransacao(inValue);
            return retVal.Body.ConfirmarTransacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ValidarFormasPagtoResponse wsconvenioSoap.ValidarFormasPagto(ValidarFormasPagtoRequest request) {
            return base.Channel.ValidarFormasPagto(request);
        }
        
        public string ValidarFormasPagto(string xml) {
            ValidarFormasPagtoRequest inValue = new ValidarFormasPagtoRequest();
            inValue.Body = new ValidarFormasPagtoRequestBody();
            inValue.Body.xml = xml;
            ValidarFormasPagtoResponse retVal = ((wsconvenioSoap)(this)).ValidarFormasPagto(inValue);
            return retVal.Body.ValidarFormasPagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarAutorizacaoResponse wsconvenioSoap.ConsultarAutorizacao(ConsultarAutorizacaoRequest request) {
            return base.Channel.ConsultarAutorizacao(request);
        }
        
        public string ConsultarAutorizacao(string xml) {
            ConsultarAutorizacaoRequest inValue = new ConsultarAutorizacaoRequest();
            inValue.Body = new ConsultarAutorizacaoRequestBody();
            inValue.Body.xml = xml;
            ConsultarAutorizacaoResponse retVal = ((wsconvenioSoap)(this)).ConsultarAutorizacao(inValue);
            return retVal.Body.ConsultarAutorizacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarCartaoResponse wsconvenioSoap.ConsultarCartao(ConsultarCartaoRequest request) {
            return base.Channel.ConsultarCartao(request);
        }
        
        public string ConsultarCartao(string xml) {
            ConsultarCartaoRequest inValue = new ConsultarCartaoRequest();
            inValue.Body = new ConsultarCartaoRequestBody();
            inValue.Body.xml = xml;
            ConsultarCartaoResponse retVal = ((wsconvenioSoap)(this)).ConsultarCartao(inValue);
            return retVal.Body.ConsultarCartaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarCartaoSegResponse wsconvenioSoap.ConsultarCartaoSeg(ConsultarCartaoSegRequest request) {
            return base.Channel.ConsultarCartaoSeg(request);
        }
        
        public string ConsultarCartaoSeg(string xml) {
            ConsultarCartaoSegRequest inValue = new ConsultarCartaoSegRequest();
            inValue.Body = new ConsultarCartaoSegRequestBody();
            inValue.Body.xml = xml;
            ConsultarCartaoSegResponse retVal = ((wsconvenioSoap)(this)).ConsultarCartaoSeg(inValue);
            return retVal.Body.ConsultarCartaoSegResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InformarNFResponse wsconvenioSoap.InformarNF(InformarNFRequest request) {
            return base.Channel.InformarNF(request);
        }
        
        public string InformarNF(string xml) {
            InformarNFRequest inValue = new InformarNFRequest();
            inValue.Body = new InformarNFRequestBody();
            inValue.Body.xml = xml;
            InformarNFResponse retVal = ((wsconvenioSoap)(this)).InformarNF(inValue);
            return retVal.Body.InformarNFResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InformarNFHistResponse wsconvenioSoap.InformarNFHist(InformarNFHistRequest request) {
            return base.Channel.InformarNFHist(request);
        }
        
        public string InformarNFHist(string xml) {
            InformarNFHistRequest inValue = new InformarNFHistRequest();
            inValue.Body = new InformarNFHistRequestBody();
            inValue.Body.xml = xml;
            InformarNFHistResponse retVal = ((wsconvenioSoap)(this)).InformarNFHist(inValue);
            return retVal.Body.InformarNFHistResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SolicitarAutorizacaoResponse wsconvenioSoap.SolicitarAutorizacao(SolicitarAutorizacaoRequest request) {
            return base.Channel.SolicitarAutorizacao(request);
        }
        
        public string SolicitarAutorizacao(string xml) {
            SolicitarAutorizacaoRequest inValue = new SolicitarAutorizacaoRequest();
            inValue.Body = new SolicitarAutorizacaoRequestBody();
            inValue.Body.xml = xml;
            SolicitarAutorizacaoResponse retVal = ((wsconvenioSoap)(this)).SolicitarAutorizacao(inValue);
            return retVal.Body.SolicitarAutorizacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelarAutorizacaoResponse wsconvenioSoap.CancelarAutorizacao(CancelarAutorizacaoRequest request) {
            return base.Channel.CancelarAutorizacao(request);
        }
        
        public string CancelarAutorizacao(string xml) {
            CancelarAutorizacaoRequest inValue = new CancelarAutorizacaoRequest();
            inValue.Body = new CancelarAutorizacaoRequestBody();
            inValue.Body.xml = xml;
            CancelarAutorizacaoResponse retVal = ((wsconvenioSoap)(this)).CancelarAutorizacao(inValue);
            return retVal.Body.CancelarAutorizacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListarEmpresasResponse wsconvenioSoap.ListarEmpresas(ListarEmpresasRequest request) {
            return base.Channel.ListarEmpresas(request);
        }
        
        public string ListarEmpresas(string xml) {
            ListarEmpresasRequest inValue = new ListarEmpresasRequest();
            inValue.Body = new ListarEmpresasRequestBody();
            inValue.Body.xml = xml;
            ListarEmpresasResponse retVal = ((wsconvenioSoap)(this)).ListarEmpresas(inValue);
            return retVal.Body.ListarEmpresasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarCartoesResponse wsconvenioSoap.ConsultarCartoes(ConsultarCartoesRequest request) {
            return base.Channel.ConsultarCartoes(request);
        }
        
        public string ConsultarCartoes(string xml) {
            ConsultarCartoesRequest inValue = new ConsultarCartoesRequest();
            inValue.Body = new ConsultarCartoesRequestBody();
            inValue.Body.xml = xml;
            ConsultarCartoesResponse retVal = ((wsconvenioSoap)(this)).ConsultarCartoes(inValue);
            return retVal.Body.ConsultarCartoesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterGruposProdResponse wsconvenioSoap.ObterGruposProd(ObterGruposProdRequest request) {
            return base.Channel.ObterGruposProd(request);
        }
        
        public string ObterGruposProd() {
            ObterGruposProdRequest inValue = new ObterGruposProdRequest();
            inValue.Body = new ObterGruposProdRequestBody();
            ObterGruposProdResponse retVal = ((wsconvenioSoap)(this)).ObterGruposProd(inValue);
            return retVal.Body.ObterGruposProdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarFormasPagtoResponse wsconvenioSoap.ConsultarFormasPagto(ConsultarFormasPagtoRequest request) {
            return base.Channel.ConsultarFormasPagto(request);
        }
        
        public string ConsultarFormasPagto() {
            ConsultarFormasPagtoRequest inValue = new ConsultarFormasPagtoRequest();
            inValue.Body = new ConsultarFormasPagtoRequestBody();
            ConsultarFormasPagtoResponse retVal = ((wsconvenioSoap)(this)).ConsultarFormasPagto(inValue);
            return retVal.Body.ConsultarFormasPagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarRegrasDescResponse wsconvenioSoap.ConsultarRegrasDesc(ConsultarRegrasDescRequest request) {
            return base.Channel.ConsultarRegrasDesc(request);
        }
        
        public string ConsultarRegrasDesc(string xml) {
            ConsultarRegrasDescRequest inValue = new ConsultarRegrasDescRequest();
            inValue.Body = new ConsultarRegrasDescRequestBody();
            inValue.Body.xml = xml;
            ConsultarRegrasDescResponse retVal = ((wsconvenioSoap)(this)).ConsultarRegrasDesc(inValue);
            return retVal.Body.ConsultarRegrasDescResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarEmpresaResponse wsconvenioSoap.ConsultarEmpresa(ConsultarEmpresaRequest request) {
            return base.Channel.ConsultarEmpresa(request);
        }
        
        public string ConsultarEmpresa(string xml) {
            ConsultarEmpresaRequest inValue = new ConsultarEmpresaRequest();
            inValue.Body = new ConsultarEmpresaRequestBody();
            inValue.Body.xml = xml;
            ConsultarEmpresaResponse retVal = ((wsconvenioSoap)(this)).ConsultarEmpresa(inValue);
            return retVal.Body.ConsultarEmpresaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsultarEmpresasResponse wsconvenioSoap.ConsultarEmpresas(ConsultarEmpresasRequest request) {
            return base.Channel.ConsultarEmpresas(request);
        }
        
        public string ConsultarEmpresas() {
            ConsultarEmpresasRequest inValue = new ConsultarEmpresasRequest();
            inValue.Body = new ConsultarEmpresasRequestBody();
            ConsultarEmpresasResponse retVal = ((wsconvenioSoap)(this)).ConsultarEmpresas(inValue);
            return retVal.Body.ConsultarEmpresasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterSaldoRestanteResponse wsconvenioSoap.ObterSaldoRestante(ObterSaldoRestanteRequest request) {
            return base.Channel.ObterSaldoRestante(request);
        }
        
        public string ObterSaldoRestante(string xml) {
            ObterSaldoRestanteRequest inValue = new ObterSaldoRestanteRequest();
            inValue.Body = new ObterSaldoRestanteRequestBody();
            inValue.Body.xml = xml;
            ObterSaldoRestanteResponse retVal = ((wsconvenioSoap)(this)).ObterSaldoRestante(inValue);
            return retVal.Body.ObterSaldoRestanteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterProdutosBloqueadosResponse wsconvenioSoap.ObterProdutosBloqueados(ObterProdutosBloqueadosRequest request) {
            return base.Channel.ObterProdutosBloqueados(request);
        }
        
        public string ObterProdutosBloqueados(string xml) {
            ObterProdutosBloqueadosRequest inValue = new ObterProdutosBloqueadosRequest();
            inValue.Body = new ObterProdutosBloqueadosRequestBody();
            inValue.Body.xml = xml;
            ObterProdutosBloqueadosResponse retVal = ((wsconvenioSoap)(this)).ObterProdutosBloqueados(inValue);
            return retVal.Body.ObterProdutosBloqueadosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterPagamentosResponse wsconvenioSoap.ObterPagamentos(ObterPagamentosRequest request) {
            return base.Channel.ObterPagamentos(request);
        }
        
        public string ObterPagamentos(string xml) {
            ObterPagamentosRequest inValue = new ObterPagamentosRequest();
            inValue.Body = new ObterPagamentosRequestBody();
            inValue.Body.xml = xml;
            ObterPagamentosResponse retVal = ((wsconvenioSoap)(this)).ObterPagamentos(inValue);
            return retVal.Body.ObterPagamentosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterDetalhePagtoResponse wsconvenioSoap.ObterDetalhePagto(ObterDetalhePagtoRequest request) {
            return base.Channel.ObterDetalhePagto(request);
        }
        
        public string ObterDetalhePagto(string xml) {
            ObterDetalhePagtoRequest inValue = new ObterDetalhePagtoRequest();
            inValue.Body = new ObterDetalhePagtoRequestBody();
            inValue.Body.xml = xml;
            ObterDetalhePagtoResponse retVal = ((wsconvenioSoap)(this)).ObterDetalhePagto(inValue);
            return retVal.Body.ObterDetalhePagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObterAutorizacoesPagtoResponse wsconvenioSoap.ObterAutorizacoesPagto(ObterAutorizacoesPagtoRequest request) {
            return base.Channel.ObterAutorizacoesPagto(request);
        }
        
        public string ObterAutorizacoesPagto(string xml) {
            ObterAutorizacoesPagtoRequest inValue = new ObterAutorizacoesPagtoRequest();
            inValue.Body = new ObterAutorizacoesPagtoRequestBody();
            inValue.Body.xml = xml;
            ObterAutorizacoesPagtoResponse retVal = ((wsconvenioSoap)(this)).ObterAutorizacoesPagto(inValue);
            return retVal.Body.ObterAutorizacoesPagtoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InformarProdutosResponse wsconvenioSoap.InformarProdutos(InformarProdutosRequest request) {
            return base.Channel.InformarProdutos(request);
        }
        
        public string InformarProdutos(string xml) {
            InformarProdutosRequest inValue = new InformarProdutosRequest();
            inValue.Body = new InformarProdutosRequestBody();
            inValue.Body.xml = xml;
            InformarProdutosResponse retVal = ((wsconvenioSoap)(this)).InformarProdutos(inValue);
            return retVal.Body.InformarProdutosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterDadosBigResponse wsconvenioSoap.MObterDadosBig(MObterDadosBigRequest request) {
            return base.Channel.MObterDadosBig(request);
        }
        
        public string MObterDadosBig(string xml) {
            MObterDadosBigRequest inValue = new MObterDadosBigRequest();
            inValue.Body = new MObterDadosBigRequestBody();
            inValue.Body.xml = xml;
            MObterDadosBigResponse retVal = ((wsconvenioSoap)(this)).MObterDadosBig(inValue);
            return retVal.Body.MObterDadosBigResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterDadosBigNovoResponse wsconvenioSoap.MObterDadosBigNovo(MObterDadosBigNovoRequest request) {
            return base.Channel.MObterDadosBigNovo(request);
        }
        
        public string MObterDadosBigNovo(string xml) {
            MObterDadosBigNovoRequest inValue = new MObterDadosBigNovoRequest();
            inValue.Body = new MObterDadosBigNovoRequestBody();
            inValue.Body.xml = xml;
            MObterDadosBigNovoResponse retVal = ((wsconvenioSoap)(this)).MObterDadosBigNovo(inValue);
            return retVal.Body.MObterDadosBigNovoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterDadosBigLojaResponse wsconvenioSoap.MObterDadosBigLoja(MObterDadosBigLojaRequest request) {
            return base.Channel.MObterDadosBigLoja(request);
        }
        
        public string MObterDadosBigLoja(string xml) {
            MObterDadosBigLojaRequest inValue = new MObterDadosBigLojaRequest();
            inValue.Body = new MObterDadosBigLojaRequestBody();
            inValue.Body.xml = xml;
            MObterDadosBigLojaResponse retVal = ((wsconvenioSoap)(this)).MObterDadosBigLoja(inValue);
            return retVal.Body.MObterDadosBigLojaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterDadosOffResponse wsconvenioSoap.MObterDadosOff(MObterDadosOffRequest request) {
            return base.Channel.MObterDadosOff(request);
        }
        
        public string MObterDadosOff(string xml) {
            MObterDadosOffRequest inValue = new MObterDadosOffRequest();
            inValue.Body = new MObterDadosOffRequestBody();
            inValue.Body.xml = xml;
            MObterDadosOffResponse retVal = ((wsconvenioSoap)(this)).MObterDadosOff(inValue);
            return retVal.Body.MObterDadosOffResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterCartoesImpressaoResponse wsconvenioSoap.MObterCartoesImpressao(MObterCartoesImpressaoRequest request) {
            return base.Channel.MObterCartoesImpressao(request);
        }
        
        public string MObterCartoesImpressao(string xml) {
            MObterCartoesImpressaoRequest inValue = new MObterCartoesImpressaoRequest();
            inValue.Body = new MObterCartoesImpressaoRequestBody();
            inValue.Body.xml = xml;
            MObterCartoesImpressaoResponse retVal = ((wsconvenioSoap)(this)).MObterCartoesImpressao(inValue);
            return retVal.Body.MObterCartoesImpressaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterCartoesImpressaoPorDataResponse wsconvenioSoap.MObterCartoesImpressaoPorData(MObterCartoesImpressaoPorDataRequest request) {
            return base.Channel.MObterCartoesImpressaoPorData(request);
        }
        
        public string MObterCartoesImpressaoPorData(string xml) {
            MObterCartoesImpressaoPorDataRequest inValue = new MObterCartoesImpressaoPorDataRequest();
            inValue.Body = new MObterCartoesImpressaoPorDataRequestBody();
            inValue.Body.xml = xml;
            MObterCartoesImpressaoPorDataResponse retVal = ((wsconvenioSoap)(this)).MObterCartoesImpressaoPorData(inValue);
            return retVal.Body.MObterCartoesImpressaoPorDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        validaTransacaoPromocaoResponse wsconvenioSoap.validaTransacaoPromocao(validaTransacaoPromocaoRequest request) {
            return base.Channel.validaTransacaoPromocao(request);
        }
        
        public string validaTransacaoPromocao(string senhaEnviada, string codigo) {
            validaTransacaoPromocaoRequest inValue = new validaTransacaoPromocaoRequest();
            inValue.Body = new validaTransacaoPromocaoRequestBody();
            inValue.Body.senhaEnviada = senhaEnviada;
            inValue.Body.codigo = codigo;
            validaTransacaoPromocaoResponse retVal = ((wsconvenioSoap)(this)).validaTransacaoPromocao(inValue);
            return retVal.Body.validaTransacaoPromocaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ValidarLoginResponse wsconvenioSoap.ValidarLogin(ValidarLoginRequest request) {
            return base.Channel.ValidarLogin(request);
        }
        
        public string ValidarLogin(string xml) {
            ValidarLoginRequest inValue = new ValidarLoginRequest();
            inValue.Body = new ValidarLoginRequestBody();
            inValue.Body.xml = xml;
            ValidarLoginResponse retVal = ((wsconvenioSoap)(this)).ValidarLogin(inValue);
            return retVal.Body.ValidarLoginResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarCartaoV2Response wsconvenioSoap.MConsultarCartaoV2(MConsultarCartaoV2Request request) {
            return base.Channel.MConsultarCartaoV2(request);
        }
        
        public string MConsultarCartaoV2(string xml) {
            MConsultarCartaoV2Request inValue = new MConsultarCartaoV2Request();
            inValue.Body = new MConsultarCartaoV2RequestBody();
            inValue.Body.xml = xml;
            MConsultarCartaoV2Response retVal = ((wsconvenioSoap)(this)).MConsultarCartaoV2(inValue);
            return retVal.Body.MConsultarCartaoV2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarCartoesV2Response wsconvenioSoap.MConsultarCartoesV2(MConsultarCartoesV2Request request) {
            return base.Channel.MConsultarCartoesV2(request);
        }
        
        public string MConsultarCartoesV2(string xml) {
            MConsultarCartoesV2Request inValue = new MConsultarCartoesV2Request();
            inValue.Body = new MConsultarCartoesV2RequestBody();
            inValue.Body.xml = xml;
            MConsultarCartoesV2Response retVal = ((wsconvenioSoap)(this)).MConsultarCartoesV2(inValue);
            return retVal.Body.MConsultarCartoesV2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MSolicitarConsentimentoResponse wsconvenioSoap.MSolicitarConsentimento(MSolicitarConsentimentoRequest request) {
            return base.Channel.MSolicitarConsentimento(request);
        }
        
        public string MSolicitarConsentimento(string xml) {
            MSolicitarConsentimentoRequest inValue = new MSolicitarConsentimentoRequest();
            inValue.Body = new MSolicitarConsentimentoRequestBody();
            inValue.Body.xml = xml;
            MSolicitarConsentimentoResponse retVal = ((wsconvenioSoap)(this)).MSolicitarConsentimento(inValue);
            return retVal.Body.MSolicitarConsentimentoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarCartaoLGPDResponse wsconvenioSoap.MConsultarCartaoLGPD(MConsultarCartaoLGPDRequest request) {
            return base.Channel.MConsultarCartaoLGPD(request);
        }
        
        public string MConsultarCartaoLGPD(string xml) {
            MConsultarCartaoLGPDRequest inValue = new MConsultarCartaoLGPDRequest();
            inValue.Body = new MConsultarCartaoLGPDRequestBody();
            inValue.Body.xml = xml;
            MConsultarCartaoLGPDResponse retVal = ((wsconvenioSoap)(this)).MConsultarCartaoLGPD(inValue);
            return retVal.Body.MConsultarCartaoLGPDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MConsultarDadosTitularAutosservicoResponse wsconvenioSoap.MConsultarDadosTitularAutosservico(MConsultarDadosTitularAutosservicoRequest request) {
            return base.Channel.MConsultarDadosTitularAutosservico(request);
        }
        
        public string MConsultarDadosTitularAutosservico(string xml) {
            MConsultarDadosTitularAutosservicoRequest inValue = new MConsultarDadosTitularAutosservicoRequest();
            inValue.Body = new MConsultarDadosTitularAutosservicoRequestBody();
            inValue.Body.xml = xml;
            MConsultarDadosTitularAutosservicoResponse retVal = ((wsconvenioSoap)(this)).MConsultarDadosTitularAutosservico(inValue);
            return retVal.Body.MConsultarDadosTitularAutosservicoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MObterFidelizaMaisResponse wsconvenioSoap.MObterFidelizaMais(MObterFidelizaMaisRequest request) {
            return base.Channel.MObterFidelizaMais(request);
        }
        
        public string MObterFidelizaMais(string xml) {
            MObterFidelizaMaisRequest inValue = new MObterFidelizaMaisRequest();
            inValue.Body = new MObterFidelizaMaisRequestBody();
            inValue.Body.xml = xml;
            MObterFidelizaMaisResponse retVal = ((wsconvenioSoap)(this)).MObterFidelizaMais(inValue);
            return retVal.Body.MObterFidelizaMaisResult;
        }
    }
}
