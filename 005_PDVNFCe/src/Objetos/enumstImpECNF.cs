/*
 * Printer status codes 0, 5, 9, 24 and 32; any other code cast in stays unnamed.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStImpECNF
    {
        stErro = 0,
        stPoucoPapel = 5,
        stTampaAberta = 9,
        stOnline = 24,
        stSemPapel = 32
    }
}
