/*
 * Due month 0 to 2, counted forward from the current month.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpVencimentoConv
    {
        mesCorrente=0,
        mesSeguinteAoMesCorrente=1,
        mesPosteriorAoSeguinte=2
    }
}
