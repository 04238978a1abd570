/*
 * Identification by senha 1 or biometria 2; default zero matches neither.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoIdentificacaoCliUsu
    {        
        senha = 1,
        biometria = 2
    }
}
