/*
 * Cash movements; TpMovAberturaDoDia is -1, so default zero is TpMovAberturaMovOperador.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTpMovimentacaoCaixa
    {
        TpMovAberturaDoDia = -1,
        TpMovAberturaMovOperador=0,
        TpMovSuprimentos=1,
        TpMovSangrias=2,
        TpMovFechamentoDia=3
    }
}
