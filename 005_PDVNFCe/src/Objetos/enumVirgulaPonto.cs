/*
 * Separator handling modes 0 to 4; Nenhum at 0 is the default.
 */
namespace PDVNFCe.Objetos
{
    public enum enumVirgulaPonto
    {
        Nenhum=0,
        Ambos=1,
        Virgula=2,
        Ponto=3,
        ConvertePontoVirgula=4
    }
}
