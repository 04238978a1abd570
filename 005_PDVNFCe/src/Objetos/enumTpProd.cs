/*
 * Product kinds; normal is 0, then 8 to 12, leaving 1 to 7 unnamed.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpProd
    {
        tpProdNormal = 0,
        tpProdBrinde = 8,
        tpProdKit = 9,
        tpProdServico = 10,
        tpProdManipulado = 11,
        tpProdNenhum = 12
    }
}
