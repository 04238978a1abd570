/*
 * Cancellation scope; Nenhum at 0 makes the default mean no cancellation.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpCancelamento
    {
        Nenhum = 0,
        VendaEmAndamento = 1,
        VendaFinalizada = 2
    }
}
