/*
 * Stock update kinds; zero, the default, is estorno, not baixa.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpAtualizacaoEstoque
    {
        estorno = 0,
        baixa = 1,
        estornoAutomaticoPDV = 2
    }
}
