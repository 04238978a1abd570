/*
 * Register states; DiaFechado is -1, so default zero means MovFechado.
 */
namespace PDVNFCe.Objetos
{
    public enum enumStCaixa
    {
        DiaFechado = -1,
        MovFechado = 0,
        MovAberto = 1,
        SemECF = 2
    }
}
