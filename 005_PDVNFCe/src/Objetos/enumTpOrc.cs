/*
 * Quote origins 0 to 5; zero, the default, is Balcao.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpOrc
    {
        Balcao=0,
        TeleVendas=1,
        PBM=2,
        PreVD=3,
        Perdido=4,
        PbmDelivery=5
    }
}
