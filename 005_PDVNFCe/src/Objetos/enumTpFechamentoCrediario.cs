/*
 * Closing rules 0 to 4; values 0 and 1 match enumTpFechamentoConv.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpFechamentoCrediario
    {
        diaDoMes = 0,
        diasAposACompra = 1,
        diaDaSemana = 2,
        quinzenal = 3,
        fechamentoImediato = 4
    }
}
