/*
 * Statuses -1, 0 and 2; 1 has no member, and default zero is Confirmada.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStatusCrediario
    {
        Pendente = -1,
        Confirmada = 0,
        Cancelada = 2
    }
}
