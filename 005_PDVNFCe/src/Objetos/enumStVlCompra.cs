/*
 * Pendente at 0, which is also the default, and Utilizada at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStVlCompra
    {
        Pendente = 0,
        Utilizada = 1,
    }
}
