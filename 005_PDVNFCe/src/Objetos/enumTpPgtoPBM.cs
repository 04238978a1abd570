/*
 * Payment mode tpPgtoAVista at 0, which is the default, or tpPgtoCartao at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpPgtoPBM
    {
        tpPgtoAVista = 0,
        tpPgtoCartao = 1
    }
}
