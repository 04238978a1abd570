/*
 * Receipt kind CupomFiscal at 0, which is the default, or CupomNaoFiscal at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpCupom
    {
        CupomFiscal = 0,
        CupomNaoFiscal = 1
    }
}
