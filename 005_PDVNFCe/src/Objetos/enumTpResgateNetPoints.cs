/*
 * Transaction kinds: redemption 1 and reversal 2; default zero matches neither.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpResgateNetPoints
    {
        TpTransacaoResgate = 1,
        TpTransacaoEstorno = 2
    }
}
