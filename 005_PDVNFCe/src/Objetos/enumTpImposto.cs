/*
 * Tax kind ICMS at 0, which is the default, or ISS at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpImposto
    {
        tpImpostoICMS=0,
        tpImpostoISS=1
    }
}
