/*
 * Loyalty integration choices 0 to 5; Nenhum at 0 is the default.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpIntegracaoFidel
    {
        Nenhum = 0,
        Gestao = 1,
        Marka = 2,
        NetPoints = 3,
        Dotz = 4,
        Zoobox = 5
    }
}
