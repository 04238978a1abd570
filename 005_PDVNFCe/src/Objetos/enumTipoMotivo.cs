/*
 * Reason categories 0 to 2; default zero is Cancelamento.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoMotivo
    {
        Cancelamento = 0,
        Sangria = 1,
        Suprimento = 2
    }
}
