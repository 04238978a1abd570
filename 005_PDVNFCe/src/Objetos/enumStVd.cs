/*
 * Sale states -1 to 1; zero, the default value, is stNormal.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStVd
    {
        stEmAndamento = -1,
        stNormal = 0,        
        stCancelada = 1
            
    }
}
