/*
 * Plain data holder for one product's discount: type and table codes with a description, discount
 * value, item count, item price, per-item discount, ehAgregacao and cdIt.
 */
namespace PDVNFCe.PersistenciaDB.Produtos
{
    public class DadosDescontoProduto
    {
        public int codPoduto { get; set; }
        public int codTpDesc { get; set; }
        public int codTblDesc { get; set; }
        public string dsTblDesc { get; set; }
        public double vlrDesconto { get; set; }
        public int qtItens { get; set; }
        public double vlrItem { get; set; }
        public double vlrDescontoItem { get; set; }
        public int ehAgregacao { get; set; }
        public int cdIt { get; set; }
    }
}
