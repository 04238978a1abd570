/*
 * Command target: ECF at 0, which is the default, or serial at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpDestinoComandoECF
    {
        TpDestinoComandoECF=0,
        TpDestinoComandoSerial=1
    }
}
