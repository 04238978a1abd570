/*
 * Two detail levels: complete at 0, which is the default, and simplified at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpDadosMF
    {
        TPDadosMFCompleta = 0,
        TPDadosMFSimplificada = 1
    } 
}
