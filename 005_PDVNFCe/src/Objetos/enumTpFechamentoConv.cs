/*
 * Two closing rules: diaDoMes 0, the default, and diasAposACompra 1.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpFechamentoConv
    {
        diaDoMes=0,
        diasAposACompra=1
    }
}
