/*
 * Plain data holder with a numeric code, a description and a payment type string, and no
 * behaviour.
 */
namespace PDVNFCe.Objetos
{
    public class BandeiraTEF
    {
        public long CodigoBandeira { get; set; }
        public string DescricaoBandeira { get; set; }

        public string TipoPagamento { get; set; }
    }
}
