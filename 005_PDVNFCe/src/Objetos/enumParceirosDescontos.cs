/*
 * Two discount partners coded 1 and 2; default zero matches neither.
 */
namespace PDVNFCe.Objetos
{
    public enum enumParceirosDescontos
    {        
        Daldaren = 1,
        
        Gazeta = 2
    }
}
