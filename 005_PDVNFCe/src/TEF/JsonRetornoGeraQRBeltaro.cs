/*
 * Response to the QR request: the store CNPJ, the qrcode string, and a list of wallets with names
 * and logo links.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.TEF
{
    public class RetornoQrCode
    {
        /// <summary>
        /// The wallets list starts empty, so callers can iterate it when the key is absent. An
        /// explicit null in the JSON still replaces it.
        /// </summary>
        public RetornoQrCode()
        {
            wallets = new List<RetornoWallet>();
        }

        [JsonProperty("store_cnpj")]
        public string store_cnpj { get; set; }
        [JsonProperty("qrcode")]
        public string qrcode { get; set; }
        [JsonProperty("wallets")]
        public List<RetornoWallet> wallets { get; set; }
    }

    public class RetornoWallet
    {
        [JsonProperty("cnpj")]
        public string cnpj { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("trading_name")]
        public string trading_name { get; set; }
        [JsonProperty("logo_link")]
        public string logo_link { get; set; }
        [JsonProperty("logo_link_download")]
        public string logo_link_download { get; set; }
    }
}
