/*
 * Sold-item states start at 1, so default zero matches no member.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStProdVd
    {
        stNormal = 1,
        stCancelado = 2
    }
}
