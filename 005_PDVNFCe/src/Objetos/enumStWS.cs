/*
 * Connection states; -1 marks not configured, so default zero reads Offline.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStWS
    {
        NaoConfig = -1,
        Offline = 0,
        Online = 1
    }
}
