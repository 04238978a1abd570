/*
 * Write-off mode online at 0, which is the default, or offline at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoBaixaFat
    {
        online = 0,
        offline = 1
    }
}
