/*
 * Request body that names a payment by its payment, order, POS and transaction IDs, all serialized
 * as strings under snake_case JSON keys.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class DesfazerPagamento
    {
        [JsonProperty("payment_id")]
        public string IdPagamento { get; set; }
        [JsonProperty("order_id")]
        public string order_id { get; set; }
        [JsonProperty("pos_id")]
        public string IdPos { get; set; }
        [JsonProperty("transaction_id")]
        public string IdTransacao { get; set; }
    }
}
