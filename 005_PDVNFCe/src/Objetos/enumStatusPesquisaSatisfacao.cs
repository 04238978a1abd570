/*
 * Ratings 0 to 4 run from least to most satisfied, and 5 to 7 are codes that are not ratings.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStatusPesquisaSatisfacao
    {
        MuitoInsatisfeito=0,
        Insatisfeito=1,
        Neutro=2,
        Satisfeito=3,
        MuitoSatisfeito=4,
        NaoOpinar=5,
        NaoInformado=6,
        TeleVendas_Ecommerce = 7
    }   
}
