/*
 * Discount kinds with explicit integer codes, so reordering lines leaves stored values unchanged.
 * TipoDescontoSem at 0 is also the value an unset field holds.
 */
using System.ComponentModel;


namespace PDVNFCe.Objetos
{
    public enum enumTipoDesconto
    {
        TipoDescontoSem = 0,
        TipoDescontoProduto = 1,
        TipoDescontoLoja = 2,
        TipoDescontoConvenio = 3,
        TipoDescontoFidelidade = 4,
        TipoDescontoPbm = 5,
        TipoDescontoOferta = 6,
        TipoDescontoValorFidelidade = 7,
        TipoDescontoCuponagem = 8,
        TipoDescontoCrm = 9,
        TipoDescontoTrocaPontos = 10,
        TipoDescontoAniversario = 11,
        TipoDescontoClassificacaoCliente = 12,
        TipoDescontoPrecoFabrica = 13,
        TipoDescontoQtde = 14,
        TipoDescontoPromocao = 15,
        TipoDescontoConvenioReceita = 16, //usado na venda apenas em casos de desconto convenio.Só adicionado na venda caso algum item obtenha o preço de receita
        TipoDescontoPercentual = 18,
        TipoDescontoCampanha = 20,
        PagueLeve = 24,
        TipoDescontoCresceVendas = 29,
        TipoDescontoApiPropz = 30,
        TipoDescontoParceiro = 31,
        TipoBeltaroPromo = 32,
        TipoCrmBonus = 33,
        /// <summary>
        /// Only this member has a Description, so reading that attribute from any other member here
        /// returns null.
        /// </summary>
        [Description("SCANNTECH")]
        TipoDescontoScanntech = 34,
        /// <summary>
        /// Codes 17, 19, 21 to 23 and 25 to 28 have no member, and 99 and 999 stand well above the
        /// 0 to 34 run.
        /// </summary>
        TipoDescontoNaoConhecidoPDV=99,
        TipoDescontoReshop = 999
    }
}
