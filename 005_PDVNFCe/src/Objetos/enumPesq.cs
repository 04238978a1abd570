/*
 * Two search kinds: products at 0, the default, and clients at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumPesq
    {
        ePesqProdutos = 0,
        ePesqClientes = 1
    }
}
