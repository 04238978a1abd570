/*
 * Response carrying the same payment, order and transaction IDs as DesfazerPagamento, plus a
 * date_time that Newtonsoft.Json parses into a DateTime.
 */
using Newtonsoft.Json;
using System;

namespace PDVNFCe.TEF
{
    public class RetornoDesfazerPagamento
    {
        [JsonProperty("payment_id")]
        public string payment_id { get; set; }
        [JsonProperty("order_id")]
        public string order_id { get; set; }
        [JsonProperty("transaction_id")]
        public string transaction_id { get; set; }
        [JsonProperty("date_time")]
        public DateTime date_time { get; set; }
    }
}
