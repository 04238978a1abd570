/*
 * Cancellation kind Cancelamento at 0, which is the default, or Inutilizacao at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpCancel
    {
        Cancelamento=0,
        Inutilizacao=1        
    }
}
