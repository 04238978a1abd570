/*
 * Refund request plus a one-field holder for a refund ID. EstornarPagamento sends the payment and
 * POS IDs, the amount as a double, and the cancelled sale's number under cancel_numberext.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class EstornarPagamento
    {
        [JsonProperty("payment_id")]
        public string IdPagamento { get; set; }
        [JsonProperty("pos_id")]
        public string IdPos { get; set; }
        [JsonProperty("value")]
        public double value { get; set; }
        [JsonProperty("cancel_numberext")] // onde deve ser o numero da venda cancelada.
        public string cancel_numberext { get; set; }
    }

    public class InfoCancelamento
    {
        [JsonProperty("refund_id")]
        public string refund_id { get; set; }
    }
}
