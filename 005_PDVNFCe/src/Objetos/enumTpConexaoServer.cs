/*
 * Server connection mode WebService at 0, which is the default, or Direta at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpConexaoServer
    {
        WebService = 0,
        Direta = 1
    }
}
