/*
 * Payment state: aberto at 0, which is the default, and baixado at 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumSituacaoPagamento
    {
        aberto = 0,
        baixado = 1
    }
}
