/*
 * Emission modes 0 to 4; zero, the default, is TpEmisNormal.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpEmis
    {
        TpEmisNormal=0,
        TpEmisConting=1,
        TpEmisContingOff=2,
        EcfAcrescPercentual=3,
        TpEmisSAT=4
    }
}
