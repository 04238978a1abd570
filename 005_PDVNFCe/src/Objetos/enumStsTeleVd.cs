/*
 * Statuses 0 to 2; the default zero is Confirmado, not Pendente.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStsTeleVd
    {
        Confirmado = 0,
        Pendente = 1,
        Cancelado = 2
    }

}
