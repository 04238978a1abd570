/*
 * Response to payment creation: payment and order IDs, the QR text, a PaymentStatus object, and
 * the same RetornoWallet list the QR response uses.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.TEF
{
    public class RetornoCriarPagamentoPDV
    {
        public RetornoCriarPagamentoPDV()
        {
            wallets = new List<RetornoWallet>();
        }

        [JsonProperty("payment_id")]
        public string payment_id { get; set; }
        [JsonProperty("order_id")]
        public string order_id { get; set; }
        /// <summary>
        /// The C# name qr_code differs from the JSON key qrcode; the attribute ties them together.
        /// </summary>
        [JsonProperty("qrcode")]
        public string qr_code { get; set; }
        [JsonProperty("payment_status")]
        public PaymentStatus payment_status { get; set; }
        [JsonProperty("wallets")]
        public List<RetornoWallet> wallets { get; set; }
    }
}
