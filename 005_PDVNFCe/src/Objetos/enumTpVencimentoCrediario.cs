/*
 * Due rules 0 to 3, matching enumTpFechamentoCrediario values up to quinzenal.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpVencimentoCrediario
    {
        diaDoMes = 0,
        diasAposACompra = 1,
        diaDaSemana = 2,
        quinzenal = 3
    }
}
