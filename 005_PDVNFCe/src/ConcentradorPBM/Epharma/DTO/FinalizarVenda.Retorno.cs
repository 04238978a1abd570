/*
 * Describes the JSON reply to the sale-finalization post. Epharma.FinalizarVenda deserializes it,
 * and when error is non-null it shows error to the user and logs messages.
 */
using System.Collections.Generic;

namespace PDVNFCe.ConcentradorPBM.Epharma.DTO
{
    public class RetornoFinalizarVenda
    {
        public bool success { get; set; }
        public Pagination pagination { get; set; }
        /// <summary>
        /// Typed as object so Json.NET accepts any JSON shape here; the shown callers only call
        /// ToString on it.
        /// </summary>
        public object messages { get; set; }
        public object error { get; set; }
        public Data data { get; set; }

        public class Pagination
        {
            public int page { get; set; }
            public int itemsPerPage { get; set; }
            public int totalItems { get; set; }
            public int totalPages { get; set; }
        }

        public class Data
        {
            public int saleId { get; set; }
            public string saleReceipt { get; set; }
            public string cnpj { get; set; }
            public List<object> items { get; set; }
            public int code { get; set; }
            public int storeId { get; set; }
            public int storeSequenceId { get; set; }
            public object message { get; set; }
        }

    }
}
