/*
 * Closing schedules 0 to 4; zero, the default, is DiaDoMes.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoFechamento
    {        
        DiaDoMes=0,
        DiasAposCompras=1,
        DiaDaSemana=2,
        Quinzenal=3,
        ImediadtoPorVenda=4
    }
}
