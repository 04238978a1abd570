/*
 * Discount table kinds; SemDesconto is 3, so default zero is TabelaDesconto.
 */
namespace PDVNFCe.Objetos
{
    public enum enumTipoTabelaDesconto
    {        
        TabelaDesconto=0,
        PagueLeve=1,
        CampanhaKit=2,
        SemDesconto=3
    }
}
