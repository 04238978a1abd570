/*
 * Quote statuses 0 to 3; EmAndamento takes 3, after the closing states.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStsOrc
    {
        Pendente = 0,
        Finalizado = 1,
        Cancelado = 2,
        EmAndamento = 3
    }
}
