/*
 * Two data classes with identical properties describe a batch: number, quantity, manufacture and
 * expiry dates, an aggregation code and a numeric code. Neither class has any behaviour.
 */
using System;

namespace PDVNFCe.Lote
{
	public class LoteProdutoPDV
	{
		public string Numero { get; set; }
		public Double Quantidade { get; set; }
		public DateTime Fabricacao { get; set; }
		public DateTime Validade { get; set; }
		public string CodigoAgregacao { get; set; }
		public long Codigo { get; set; }
	}
    public class LoteProduto
    {
        public string Numero { get; set; }
        public Double Quantidade { get; set; }
        public DateTime Fabricacao { get; set; }
        public DateTime Validade { get; set; }
        public string CodigoAgregacao { get; set; }
        public long Codigo { get; set; }
    }
}
