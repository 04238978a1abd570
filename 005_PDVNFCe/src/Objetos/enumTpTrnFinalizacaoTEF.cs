/*
 * TEF finalization filters 0 to 4; Todas is 2, not the last value.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpTrnFinalizacaoTEF
    {
        SomentePagamentos=0,
        SomentePBM=1,
        Todas=2,
        SomenteRecarga=3,
        SomenteRecebimentoDiverso=4
    }
}
