/*
 * Register operations, each tied to an explicit integer code and an uppercase Description caption.
 * The codes are sparse but declared in ascending order, which matches the order Enum.GetValues
 * returns them in. A new member needs an unused number, because C# accepts duplicate values and
 * would make two names aliases of one code.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumOutrosProcedimentos
    {
        /// <summary>
        /// Default zero matches no member, so an unset field or an unknown stored code holds an
        /// unnamed value whose ToString gives only digits.
        /// </summary>
        [Description("EFETUAR ABERTURA DE CAIXA")]
        AbrirCaixaPdv = 1,
        [Description("TROCA DE OPERADOR")]
        TrocaDeOperador = 2,
        [Description("EFETUAR SUPRIMENTO")]
        EfetuarSuprimento = 3,
        [Description("EFETUAR SANGRIA")]
        EfetuarSangria = 4,
        [Description("EFETUAR BLOQUEIO DO CAIXA")]
        BloquearCaixaPdv = 5,
        /// <summary>
        /// Codes 6 and 7 have no member. This caption speaks of closing the day while the member is
        /// named EmitirLeituraZ; both refer to code 8.
        /// </summary>
        [Description("EFETUAR FECHAMENTO DO DIA")]
        EmitirLeituraZ = 8,
        [Description("CONCEDER DESCONTO NA VENDA")]
        ConcederDescVenda = 9,
        [Description("EFETUAR CANCELAMENTO DE PRODUTO")]
        CancelarProduto = 10,
        [Description("EFETUAR CANCELAMENTO DE VENDA")]
        CancelarVenda = 11,
        /// <summary>
        /// From here the numbers jump widely (11 to 22, 22 to 28, 28 to 42), so a member's place in
        /// the list says nothing about its code.
        /// </summary>
        [Description("VINCULAR CHEQUES")]
        VinculoCheques = 22,
        /// <summary>
        /// The caption speaks of cancelling the opening of the quote screen, while the member name
        /// speaks of closing it.
        /// </summary>
        [Description("CANCELAR ABERTURA DA TELA DE ORÇAMENTO")]
        FecharTelaOrcamento = 28,
        [Description("DESCONTO DE VERBA LIBERADA")]
        PermitirDescontoVerba = 42,
        [Description("CONSULTAR VENDAS POR OPERADOR NO PDV")]
        ConsultarVendaPorOperadorPdv = 52,
        [Description("CANCELAR CONFIRMAÇÃO DO TELEVENDAS")]
        CancelaConfirmacaoTelevendas = 55,
        [Description("ABRIR VENDAS CONVENIO")]
        AbrirVendaConvenioNoPDV = 56,
        [Description("FECHAR TELA DE VENDAS PBM")]
        FecharTelaVendasPBM = 61,
        [Description("CONSULTAR PRECOS")]
        ConsultarPrecoPDV = 66,
        [Description("PAGAMENTO DE FATURA")]
        PagamentoFatura = 70,
        [Description("ESTORNO DE FATURA")]
        EstornoFatura = 71,
        [Description("PERMITE VENDA FIDELIDADE EXCESSO")]
        PermiteVendaFidelidadeExcesso = 73,
        [Description("REMOVER PEDIDO TELEVENDAS PENDENTE")]
        RemoverPedidoPendenteTelevendas = 76,
        [Description("EFETUAR ABERTURA DE GAVETA")]
        AbrirGavetaPDV = 77,
        [Description("CANCELAR OPERACAO TEF")]
        CancelarTransacaoTEF = 87,
        /// <summary>
        /// The caption reads as permitting a sale without limit, while the name mentions exceeding
        /// a credit limit. Codes 90, 91, 93 and 94 are unlock codes, with configuration code 92
        /// between them.
        /// </summary>
        [Description("PERMITIR VENDA SEM LIMITE")]
        DesbloqueioVendaCrediarioLimiteUtrapassado = 90,
        [Description("DESBLOQUEIO DE VENDA CREDIARIO CLIENTE BLOQUEADO")]
        DesbloqueioVendaCrediarioClienteBloqueado = 91,
        [Description("CONFIGURAR COMUNICACAO DE SERVIDORES ON LINE")]
        ConfigurarComunicacaoServidoresONLinePDV = 92,
        [Description("DESBLOQUEIO DE VENDA CONVENIO LIMITE ULTRAPASSADO")]
        DesbloqueioVendaConvenioLimiteUtrapassado = 93,
        [Description("DESBLOQUEIO DE VENDA CONVENIADO BLOQUEADO")]
        DesbloqueioVendaConvenioClienteBloqueado = 94,
        [Description("CANCELAR ORCAMENTO")]
        CancelarOrcamentoPDV = 108,
        [Description("DESTRAVAR CUPOM NO ECF")]
        DestravaCupomECF = 114,
        [Description("RETENÇAO CUPOM FISCAL")]
        RetencaoCupomTEF = 116,
        [Description("EFETUAR RECARGA CELULAR")]
        EfetuarRecargaWS = 118,
        [Description("ABRIR VENDA CLIENTE DIRETO NO PDV")]
        AbrirVendaClientePDV = 141,
        [Description("CANCELAR PESQUISA DE SATISFACAO")]
        CancelaPesquisaSatisfacao = 142,
        [Description("ALTERAR MODO CONTINGENCIA PDV-NFCE")]
        AlterarModoContigenciaPDVNFCe = 143,
        [Description("PERMITIR VENDA PRODUTO INATIVO")]
        PermitirVendaProdutoInativo = 150,
        [Description("PERMITIR VENDA PRODUTO ESTOQUE NEGATIVO")]
        PermitirVendaProdutoEstoqueNegativo = 151,
        /// <summary>
        /// Codes jump from 151 to 201, then 201 to 206 run without gaps.
        /// </summary>
        [Description("ALTERAR JUROS E DESCONTOS NO RECEBIMENTO CREDIARIO")]
        AlterarJurosDescontosRecbtoCrediario = 201,
        [Description("PERMITIR REABERTURA DO DIA")]
        PermitirReaberturaDia = 202,
        [Description("PERMITIR ESTORNO FIDELIZE")]
        PermitirEstornoFidelize = 203,
        [Description("PERMITIR REIMPRESSÃO CUPOM")]
        PermitirReimpressaoCupom = 204,    
        [Description("AUTORIZAR DESCONTO PÓS PBM")]
        PermitirAlteraDescontoPosPBM = 205,
        [Description("BIOMETRIA COM LIMITE DE TENTATIVAS EXCEDIDO, SOLICITAR LIBERAÇÃO PARA VENDA CONVÊNIO")]
        PermitirVendaAposLimiteTentativas = 206,
        [Description("CONSIGNET AUTORIZA VENDA SENHA ARMAZENADA")]
        ConsignetAutorizaVendaComSenhaArmazenada = 214,
        [Description("CONSIGNET PROSSEGUIR SEM COMUNICACAO")]
        ConsignetProsseguirSemComunicacao = 215,
        [Description("ESTORNAR VENDAS QRLINX")]
        PermitirEstornoVendaQrBeltaro = 226,
        [Description("LIMPAR VENDA ABERTA NO CAIXA")]
        LimparVendaAbertaCaixa = 238,
        [Description("PERMITIR UTILIZAÇÃO TOKEN FARMACIA")]
        PermitirUtilizacaoTokenFarmacia = 241,
        [Description("LIBERAR A ABERTURA DE TELA FUNCOES GERENCIAIS TEF")]
        LiberarAberturaDeTelaFuncoesGerenciaisTef = 243,
        /// <summary>
        /// At 250 this is the highest code, so a new member placed after it keeps the list sorted
        /// by value.
        /// </summary>
        [Description("AUTORIZAR UTILIZAÇÃO PIN MASTER CRM BONUS")]
        AutorizarUtilizacaoPinMasterCrmBonus = 250
    }
}
