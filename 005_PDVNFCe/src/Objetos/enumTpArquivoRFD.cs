/*
 * Five file kinds with explicit sequential values 0 to 4; zero is the default.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpArquivoRFD
    {
        TpArqMF=0,
        TpArqMFD=1,
        TpArqTDM=2,
        TpArqRZ=3,
        TpArqRFD=4
    }

}
