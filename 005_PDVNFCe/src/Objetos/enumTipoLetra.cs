/*
 * Letter case choice; zero, the default, is Ambos rather than a single case.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoLetra
    {
        Ambos = 0,
        Minuscula =1,
        Maiuscula = 2
    }
}
