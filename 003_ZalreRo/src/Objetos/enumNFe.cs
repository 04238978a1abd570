namespace ZalreRo.Objetos
{
    // Codes of the NF-e/NFC-e 4.00 layout. Several library versions named the same code
    // differently; every name the callers use stands with its code.

    public enum enumTipoAmbiente
    {
        /// <summary>
        /// Names sharing a value are the same member. ToString on such a value may return any of
        /// them, so compare values, not names.
        /// </summary>
        Producao = 1, taProducao = 1,
        Homologacao = 2, homologacao = 2, taHomologacao = 2, tpAmbHomologacao = 2, Homolagacao = 2
    }

    public enum enumTipoEmissao
    {
        Normal = 1, teNormal = 1, EmitidaNormal = 1,
        ContigenciaFSDA = 5,
        /// <summary>
        /// 9 is the NFC-e off-line contingency. clsServicos answers cStat 5001 when SEFAZ does not
        /// respond.
        /// </summary>
        Offline = 9, teOffLine = 9, ContingenciaOffLine = 9, EmitidaContigencia = 9, tm_contingencia_off_line = 9
    }

    public enum enumCRT
    {
        SimplesNacional = 1, crtSimplesNacional = 1, crtRegimeSimples = 1,
        SimplesNacionalExcessodesublimite = 2, crtSimplesNacionalExcessoSublimite = 2, crtSimpleNacionalExcessoSublimite = 2,
        RegimeNormal = 3, crtRegimeNormal = 3
    }

    public enum enumMod
    {
        /// <summary>
        /// Only model 65 is named.
        /// </summary>
        moNFCe = 65, _65NFCeModeloE = 65, modNFCe = 65, NFCe = 65
    }

    public enum enumTipoNFe
    {
        tnSaida = 1, tpNFSaida = 1, _1Saida = 1
    }

    public enum enumFinalidadeNFe
    {
        fnNormal = 1, finNFeNORMAL = 1, _1NFeNormal = 1
    }

    public enum enumIndIEDest
    {
        Contribuinte = 1, inContribuinte = 1,
        ContribuinteIsento = 2, inIsento = 2,
        NaoContribuinte = 9, inNaoContribuinte = 9, _9NoContribuinte = 9
    }

    public enum enumPresencaComprador
    {
        /// <summary>
        /// pcNenhum is 0, so an unset field reads as pcNenhum.
        /// </summary>
        pcNenhum = 0,
        pcPresencial = 1, indPresPresencial = 1, _1Operacaopresencial = 1,
        pcEntregaDomicilio = 4
    }

    public enum enumConsumidorFinal
    {
        cfConsumidorFinal = 1, indFinalConsumidorFinal = 1, _1NF3eConsumidordeNF3e = 1
    }

    public enum enumDestinoOperacao
    {
        doOperacaoInterna = 1, idDestInterna = 1, _1OperacaonaMesmaUF = 1
    }

    public enum enumIndicadorPagamento
    {
        indPagPrazo = 1, _1Pagamentoaprazo = 1
    }

    public enum enumModalidadeFrete
    {
        mfSemFrete = 9, mfNadaConsignado = 9, _9SemOcorrenciadeTransporte = 9
    }

    public enum enumProcessoEmissao
    {
        peAplicativoContribuinte = 0, AplicativoContribuinte = 0
    }

    public enum enumTipoImpressao
    {
        tiNFCe = 4, ptNFCe = 4, _4NFCeEmitidaemAmbienteOffLine = 4
    }

    public enum enumIndicadorIntermediador
    {
        iiNenhum = 0
    }

    /// <summary>
    /// This has no members. Any value of it, including default, has no name.
    /// </summary>
    public enum enumOrigemMercadoria
    {
    }

    public enum enumDeterminacaoBaseIcms
    {
        ValorOperacao = 3, vlrOperacao = 3, dbiValorOperacao = 3
    }

    public enum enumDeterminacaoBaseIcmsST
    {
        dbisTabelado = 0, ListaNegativa = 1
    }

    public enum enumIndicadorTotal
    {
        ValorCompoeTotal = 1, valorDoItemCompoeTotalNF = 1, indTotSim = 1
    }

    public enum enumIndISS
    {
        exigivel = 1, ExigivelTomador = 1,
        issNaoIncidencia = 2
    }

    public enum enumRegimeTributario
    {
        opSimplesNacional = 6
    }

    public enum enumFormaPagamento
    {
        /// <summary>
        /// Numbers follow the layout's tPag codes. 17 is named pixqrlinx.
        /// </summary>
        Dinheiro = 1, dinheiro = 1,
        cheque = 2, ChequePreDatado = 2,
        CartaoCredito = 3, cartaoCredito = 3,
        CartaoDebito = 4, cartaoDebito = 4,
        CreditoLoja = 5, creditoLoja = 5, ConvenioLoja = 5,
        ValeRefeicao = 11,
        pixqrlinx = 17,
        Outros = 99, outros = 99
    }

    public enum enumTipoPagamento
    {
        aVista = 0, ALVISTA = 0,
        aPrazo = 1
    }

    public enum enumBandeiraCartao
    {
        Visa = 1, visa = 1,
        MasterCard = 2, mastercard = 2,
        AmericanExpress = 3, americanExpress = 3,
        Sorocred = 4, sorocred = 4,
        DinersClub = 5, Elo = 6, Hipercard = 7, Aura = 8, Cabal = 9, Alelo = 10, Banes = 11, calcard = 12,
        Credz = 13, Discover = 14, Goodcard = 15, GreenCard = 16, Hiper = 17, JCB = 18, Mais = 19, Maxvan = 20,
        Policard = 21, RedeCompras = 22, Sodexo = 23, Valecard = 24, Verocheque = 25, VR = 26, Ticket = 27,
        Outros = 99, outros = 99
    }

    public enum IndRatISSQN
    {
        Nao = 0,
        Sim = 1, S = 1
    }

    public enum RegTribISSQN
    {
        exigAtivNorm = 0, PrestadordeServicosdoMunicipioouRegimedeNormal = 0
    }

    public enum enumTpValidacaoLotePDV
    {
        /// <summary>
        /// NaoExigido and NaoVlaida are the same value, 0.
        /// </summary>
        NaoExigido = 0, NaoVlaida = 0,
        Caixa = 1,
        Produto = 2,
        alterarPorGrid = 3
    }

    public enum Indicador
    {
        IndicadorSim = 1
    }

    public enum enumLocExec
    {
        WS = 1
    }

    public enum TipoEmissao
    {
        Pendente = 0
    }

    public enum TipoEmissorExterno
    {
        /// <summary>
        /// 0 is the default, so an unset value reads as DiretoSefaz.
        /// </summary>
        DiretoSefaz = 0, NFeEmissaoPropria = 0,
        Painel = 1, PainelNfeEmpresa = 1,
        MidE = 2,
        NewPainel = 3,
        Homologacao = 99
    }

    public enum enumTpEventos
    {
        /// <summary>
        /// 110111 is also part of the schema name NFEenvEvento110111.
        /// </summary>
        tpEvCancelamentoNFe = 110111
    }

    public enum enumSchema
    {
        /// <summary>
        /// The values are implicit (0 to 4). Inserting or reordering names changes them.
        /// </summary>
        NFENFe, NFEconsSitNFe, NFEconsStatServ, NFEenvEvento110111, NFEinutNFe
    }

    public static class versoes
    {
        /// <summary>
        /// Events use layout 1.00 while the other services use 4.00.
        /// </summary>
        public const string VersaoXMLEvento = "1.00";
        public const string VersaoXMLStatusServico = "4.00";
    }
}
