/*
 * Deserialization target for a payment status lookup. Flat IDs and amounts sit on
 * RetornoConsultaSituacaoPagamento, while status, wallet and order details arrive as nested
 * objects. The constructors pre-create wallet, order and order.integration_type_pix, so those
 * chains are not null when the JSON omits the keys. An explicit JSON null still overwrites them.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class RetornoConsultaSituacaoPagamento
    {
        public RetornoConsultaSituacaoPagamento()
        {
            wallet = new Wallet();
            order = new Order();
        }

        [JsonProperty("payment_id")]
        public string payment_id { get; set; }
        [JsonProperty("order_id")]
        public string order_id { get; set; }
        [JsonProperty("transaction_id")]
        public string transaction_id { get; set; }
        [JsonProperty("discount_value")]
        public double discount_value { get; set; }
        [JsonProperty("value")]
        public double value { get; set; }
        /// <summary>
        /// Kept as a string, unlike the DateTime date_time in the other responses, so no date
        /// parsing happens here.
        /// </summary>
        [JsonProperty("date_time")]
        public string date_time { get; set; }
        /// <summary>
        /// Unlike wallet and order, this is not created in the constructor, so it stays null when
        /// the response lacks the key.
        /// </summary>
        [JsonProperty("payment_status")]
        public PaymentStatus payment_status { get; set; }
        [JsonProperty("payment_method")]
        public string payment_method { get; set; }
        [JsonProperty("id_end_to_end")]
        public string id_end_to_end { get; set; }
        [JsonProperty("wallet")]
        public Wallet wallet { get; set; }
        [JsonProperty("order")]
        public Order order { get; set; }
    }

    public class Order
    {
        public Order()
        {
            integration_type_pix = new IntegrationTypePix();
        }

        [JsonProperty("order_number_ext")]
        public string order_number_ext { get; set; }
        [JsonProperty("integration_type_pix")]
        public IntegrationTypePix integration_type_pix{get;set;}

    }

    /// <summary>
    /// Status arrives as an object holding only a numeric id; the meaning of each id is not defined
    /// here.
    /// </summary>
    public class PaymentStatus
    {
        [JsonProperty("id")]
        public int id { get; set; }
    }

    public class IntegrationTypePix
    {
        [JsonProperty("id")]
        public int id { get; set; }
    }

    public class Wallet
    {
        [JsonProperty("cnpj")]
        public string cnpj { get; set; }
        [JsonProperty("trading_name")]
        public string nomeEmpresa { get; set; }
    }
}
