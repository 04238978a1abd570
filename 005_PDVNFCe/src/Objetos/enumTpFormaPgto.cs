/*
 * Payment methods numbered 0 to 11 without gaps, each with a short Description caption. Zero, the
 * value an unset field holds, is TpFormaPgtoDinheiro.
 */
using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    public enum enumTpFormaPgto
    {
        [Description("Dinheiro")]
        TpFormaPgtoDinheiro = 0,

        /// <summary>
        /// Cheques split into 1 and 2, so a test for any cheque must check both values.
        /// </summary>
        [Description("Cheque a Vista")]
        TpFormaPgtoChequeAVista = 1,

        [Description("Cheque a Prazo")]
        TpFormaPgtoChequeAPrazo = 2,

        [Description("Cartao")]
        TpFormaPgtoCartao = 3,

        [Description("Convenio")]
        TpFormaPgtoConvenio = 4,
        
        [Description("Crediario")]
        TpFormaPgtoCrediario = 5,
        
        [Description("Vale Compra")]
        TpFormaPgtoValeCompra = 6,
        
        [Description("Duplicata")]
        TpFormaPgtoDuplicata = 7,
        
        [Description("NCC")]
        TpFormaPgtoNCC = 8,
        
        [Description("PBM")]
        TpFormaPgtoPBM = 9,
        
        /// <summary>
        /// Outra is 10, not the highest value, because 11 follows it.
        /// </summary>
        [Description("Outra")]
        TpFormaPgtoOutra = 10,

        [Description("Cartões Beltaro Promo")]
        TpFormaPgtoCartoesBeltaroPromo = 11
    }
}
