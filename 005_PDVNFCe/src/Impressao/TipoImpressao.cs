/*
 * Two static boolean switches shared by the whole process, both starting false.
 */
namespace PDVNFCe.Impressao
{
    public class TipoImpressao
    {
        public static bool ImpressaoReduzida;

        public static bool CupomEnvaidoDigital;
    }
}
