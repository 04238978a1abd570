/*
 * Refund response giving the payment and order IDs, the refunded value as a double, and the
 * refund's ID and status, with the status as plain text.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class RetornoEstornarPagamento
    {
        [JsonProperty("payment_id")]
        public string payment_id { get; set; }
        [JsonProperty("order_id")]
        public string order_id { get; set; }
        [JsonProperty("value")]
        public double value { get; set; }
        [JsonProperty("refund_id")]
        public string refund_id { get; set; }
        [JsonProperty("refund_status")]
        public string refund_status { get; set; }
    }
}
