/*
 * Shared enumerations for sale options, TEF and PBM card operations, payment providers,
 * consolidation and SEFAZ send states, database types and printer function codes. Many members
 * carry Description attributes whose text is read separately from the numeric value, so the two
 * must be kept in step by hand. Several enums have no member at 0, so default(T) for them is an
 * unnamed value.
 */
using System;
using System.ComponentModel;


namespace PDVNFCe.Objetos
{
    public enum enumOpcaoDeVenda
    {
        /// <summary>
        /// Each Description starts with the member's own numeric value, for example "2 - Venda PBM"
        /// for pbm = 2. There is no member at 0.
        /// </summary>
        [System.ComponentModel.Description("1 - Venda Convênio")]
        convenio = 1,
        [System.ComponentModel.Description("2 - Venda PBM")]
        pbm = 2,
        [System.ComponentModel.Description("3 - Reimp. Comprovante Convênio")]
        reimpressaoConv = 3,
        [System.ComponentModel.Description("4 - Venda Convênio Fidelize")]
        convenioFidelize = 4,
    }
    public enum enumModoOpCaixa
    {
        NFCe = 0,
        PAF = 1
    }

    public enum enumGerenciadorTEF
    {
        Sitef = 0,
        Scope = 1,
        Auttar = 2,
        Dtef = 3
    }

    public enum enumGerenciadorPBM
    {
        TEF = 0,
        Concentrador = 1
    }

    public enum enumMotorDesconto
	{
		/// <summary>
		/// ambos = 2 selects both discount engines rather than one of the first two.
		/// </summary>
		procedure = 0,
		reshop = 1,
		ambos = 2
	}

    public enum enumFabricanteKitDesenvMFE
    {
        nenhum = 0,
        tanca = 1,
        elgin = 2,
        bematech = 3
    }

    /// <summary>
    /// Values start at 1, and 99 catches every other card brand, so a default of 0 matches no
    /// member.
    /// </summary>
    public enum enumBandCartao
    {
        bcVisa = 1,
        bcMasterCard = 2,
        bcAmericanExpress = 3,
        bcSorocred = 4,
        bcOutros = 99
    }

    public enum enumFabricanteLeitorBiometrico
    {
        NBio = 0,
        CIDBio = 1
    }

    public enum enumDemonstaPontos
    {
        [System.ComponentModel.Description("Cupom Não Fiscal")]
        Cupom = 0,
        [System.ComponentModel.Description("Pin Pad")]
        PinPad = 1,
        [System.ComponentModel.Description("Monitor")]
        Monitor = 2,
    }

    public enum enumNortadex
    { 
        Fechar = 0,
        Confirmar = 1    
    }

    public enum enumCartaoTpOperacaoTEF
    {
        /// <summary>
        /// Description is the member name without the "TpOper" prefix. Values run contiguously from
        /// 0 to 25.
        /// </summary>
        [Description("PgtoGenerico")]
        TpOperPgtoGenerico = 0,
        [Description("PgtoChq")]
        TpOperPgtoChq = 1,
        [Description("PgtoDebito")]
        TpOperPgtoDebito = 2,
        [Description("PgtoCredito")]
        TpOperPgtoCredito = 3,
        [Description("PgtoCrediario")]
        TpOperPgtoCrediario = 4,
        [Description("RecargaCel")]
        TpOperRecargaCel = 5,
        [Description("PBMCapturaAutorizacao")]
        TpOperPBMCapturaAutorizacao = 6,
        [Description("PBMPreAutorizacao")]
        TpOperPBMPreAutorizacao = 7,
        [Description("PBMConsultaCliente")]
        TpOperPBMConsultaCliente = 8,
        [Description("PBMVenda")]
        TpOperPBMVenda = 9,
        [Description("Gerenciais")]
        TpOperGerenciais = 10,
        [Description("GerenciaisCancPgtoDebito")]
        TpOperGerenciaisCancPgtoDebito = 11,
        [Description("GerenciaisCancPgtoCredito")]
        TpOperGerenciaisCancPgtoCredito = 12,
        [Description("GerenciaisConsCDC")]
        TpOperGerenciaisConsCDC = 13,
        [Description("GerenciaisCompraCDC")]
        TpOperGerenciaisCompraCDC = 14,
        [Description("GerenciaisReimpressao")]
        TpOperGerenciaisReimpressao = 15,
        [Description("GerenciaisResumoVendas")]
        TpOperGerenciaisResumoVendas = 16,
        [Description("GerenciaisPreAutorizacaoCredito")]
        TpOperGerenciaisPreAutorizacaoCredito = 17,
        [Description("ConsultaDotz")]
        TpOperConsultaDotz = 18,
        [Description("ResgataPontosDotz")]
        TpOperResgataPontosDotz = 19,
        [Description("CorrespondenteBancario")]
        TpOperCorrespondenteBancario = 20,
        [Description("QrBeltaro-Pix")]
        TpOperQrBeltaroPix = 21,
        [Description("QrBeltaro-Saldo")]
        TpOperQrBeltaroSaldo = 22,
        [Description("GerenciaisCancPgtoQrCodePix")]
        TpOperGerenciaisCancPgtoQrCodePix = 23,
        [Description("GiftCard")]
        TpOperGiftCard = 24,
        [Description("PBMCancelamento")]
        TpOperPBMCancelamento = 25
    }

    public enum enumCartaoTipo
    {
        [Description("TEF")]
        TEF = 0, //SITEF
        [Description("POS")]
        POS = 1, //TRNCenter
        [Description("CREDIARIO")]
        CREDIARIO = 2,
        [Description("DOTZ")]
        DOTZ = 3, // ANTIGO PROGRAMA DE FIDELIDADE QUE VIROU CORRESPONDENTE BANCARIO E HOJE QR BELTARO/PIXSCOPE
        [Description("QRLINX")]
        QRLINX = 4,
        [Description("PIXSCOPE")]
        PIXSCOPE = 5,
        [Description("POSCONNECT")]
        POSCONNECT = 6,
        [Description("TRILHO VOUCHER")]
        TRILHOVOUCHER = 7
    }

    public enum enumCartaoTpEscolha
    {
        /// <summary>
        /// -1 marks a card type still to be chosen. No member has value 0.
        /// </summary>
        TpCartaoAEscolher = -1,
        TpCartaoMagnetico = 1, 
        TpCartaoDigitado = 2
    }

    public enum enumDiasBloqAtrasoCrediario
    {
        Desabilitado = 0,
        Habilitado = 1
    }

    public enum enumECFTpDescAcresc
    {
        ECFDescValor = 0,
        ECFAcrescValor = 1,
        EcfDescPercentual = 2,
        EcfAcrescPercentual = 3
    }

    public enum enumCartaoTpTransacaoTEF
    {
        TransacaoPgtoTEF = 0,
        TransacaoPBM = 1,
        TransacaoRecargaCel = 2,
        TransacaoCrediario = 3,        
        TransacaoRecebimentoDiverso = 4
    }

    public enum enumCartaoStatusTransacaoTEF
    {
        /// <summary>
        /// Pendente is -1, so the 0 default matches no status.
        /// </summary>
        Pendente = -1,
        Confirmada = 1,
        Cancelada = 2
    }

    public enum enumCartaoStatusImpComprovante
    {
        Pendente = 0,
        Impresso = 1
    }

    public enum enumFlagConsolidado
    {
        /// <summary>
        /// Pendente is -1, and 0 means ready to consolidate, not pending.
        /// </summary>
        Pendente = -1,
        ProntoPraConsolidar = 0,
        Consolidado = 1,
        NaoConsolidar = 2
    }

    public enum EnumStEnvioSefaz
    {
        /// <summary>
        /// 0 - PENDENTE ENVIO PARA SEFAZ(STORED PROCEDURE E_ST_ENVIO_SEFAZ)
        /// </summary>
        PendenteSefaz = 0,
        /// <summary>
        /// 1 - ENVIADO PARA SEFAZ
        /// </summary>
        EnviadoSefaz = 1,
        /// <summary>
        /// 2 - CANCELADO OU INUTILIZADO
        /// </summary>
        CanceladoOuInutilizado = 2
    }

    public enum enumCartaoStTEFFinaliza
    { 
        eStTransacaoTEFCancela = 0,
        eStTransacaoTEFConfirma = 1
    }

    public enum enumCodigoFuncaoSitef
    {
        [Description("Correspondente Bancario")]
        CorrespondenteBancario = 310
    }
    public enum enumCorrespondenteBancTricard
    {
        nenhum = 0,
        [Description("PAGAMENTO DE FATURA TRICARD")]
        tipoFatura = 1,
        [Description("CONSULTA SALDO TRICARD")]
        tipoConsultaSaldo = 2

    }

    /// <summary>
    /// Values are provider codes. ContaBeltaro and ContaTesteBeltaro share 202, so converting 202
    /// back gives a single name and Description lookups on it can return either text.
    /// </summary>
    public enum enumDSQRlinx
    {
        [Description("ITI")]
        Iti = 169,
        [Description("MERCADO PAGO")]
        MercadoPago = 190,
        [Description("AME DIGITAL")]
        AmeDigital = 196,
        [Description("PICPAY")]
        PicPay = 201,
        [Description("CONTA BELTARO")]
        ContaBeltaro = 202,
        [Description("CARTEIRA TESTE BELTARO")]
        ContaTesteBeltaro = 202,
        [Description("PIX")]
        Pix = 221
    }
    public enum enumDSPixScope
    {
        [Description("PIX")]
        Pix = 432,
    }

    public enum enumModalidadePagamento
    {
        /// <summary>
        /// Values are spaced by hundreds and are not contiguous.
        /// </summary>
        [Description("DEBITO")]
        DEBITO = 100,
        [Description("CREDITO")]
        CREDITO = 200,
        [Description("PIX")]
        PIX = 700,
        [Description("SALDO")]
        SALDO = 800
    }

    //Enum para PBM convênio
    public enum PbmConv_TpConv
    {
        /// <summary>
        /// Descriptions match the numeric values only up to epharma. funcionalCard = 5 carries "6"
        /// and globalSaude = 6 carries "15", so reading the Description and casting to int give
        /// different codes for those two members.
        /// </summary>
        [Description("0")]
        Nenhum = 0,
        [Description("1")]
        prevSaude = 1,
        [Description("2")]
        vidalink = 2,
        [Description("3")]
        epharma = 3,
        [Description("4")]
        trnCentre = 4,
        [Description("6")]
        funcionalCard = 5,
        [Description("15")]
        globalSaude = 6
    }

    public enum TipoBD
    { 
        Nenhum = 0,
        pgSQL = 1,
        SQLServer = 2,
        SqLite = 3
    }
    public enum eTipoPgto
    {
        eTipoPgtoDebito = 0,
        eTipoPgtoCredito = 1,
        eTipoPgtoVoucher = 2,
        eTipoPgtoPix = 3,
        /// <summary>
        /// Shares value 2 with eTipoPgtoVoucher, so the two members are indistinguishable at run
        /// time. Converting 2 to text yields a single name, and both cannot appear as separate case
        /// labels in one switch.
        /// </summary>
        eTipoPgtoTrilhoVoucher = 2
    } 
    
    
    //Códigos para funções iECNF que necessitam ser atualizadas
    //Campo = código           Descrição 
    //1     LeStatus           LeStatusImpressora
    //2     AbrePorta          Open
    //3     Fechar             FechaComunicacao
    //4     Imprime            UsaLibImprimir
    //5     EmiteQRCode        ZPMPrintQRCode
    //6     AcionaCorte        CortaPapel
    //7     GetQtdeColImp      GetNumColImpressora
    //8     GetTamMaxTexto     GetTamTextoImpressora
    //9     AbrirGaveta        AbrirGaveta    
    //10    ImprimeCodBarras   ZPMCodigoBarra
    public enum EnumVersaoArquivos
    {
        LeStatus = 1,
        AbrePorta = 2,
        Fechar = 3,
        Imprime = 4,
        EmiteQrCode = 5,
        AcionaCorte = 6,
        GetQtdeColImp = 7,
        GetTamMaxTexto = 8,
        AbrirGaveta = 9,
        ImprimeCodBarras = 10
    }
}
