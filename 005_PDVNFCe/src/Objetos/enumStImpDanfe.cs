/*
 * Print states 0 to 2; zero, the default, is stPendente.
 */
namespace PDVNFCe.Objetos
{    
    public enum enumStImpDANFE
    {        
        stPendente = 0,
        stEmitido = 1,
        stCancelado = 2
    }
}
