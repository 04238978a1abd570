/*
 * Yes/no answer where NAO is 0, which is also the default.
 */
namespace PDVNFCe.Objetos
{
    public enum enumRespostaObjetiva
    {
        NAO = 0,
        SIM = 1
    }
}
