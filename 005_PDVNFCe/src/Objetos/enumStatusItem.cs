/*
 * Item statuses 1 and 2; default zero matches no member.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStatusItem
    {
        Ativo = 1,
        Cancelado = 2
    }
}
