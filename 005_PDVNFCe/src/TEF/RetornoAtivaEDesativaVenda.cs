/*
 * Response echoing the POS ID, store CNPJ and description, plus date_active, which Newtonsoft.Json
 * parses into a DateTime during deserialization.
 */
using Newtonsoft.Json;
using System;

namespace PDVNFCe.TEF
{
    public class RetornoAtivaEDesativaVenda
    {
        [JsonProperty("pos_id")]
        public string pos_id { get; set; }
        [JsonProperty("store_cnpj")]
        public string store_cnpj { get; set; }
        [JsonProperty("pos_description")]
        public string pos_description { get; set; }
        [JsonProperty("date_active")]
        public DateTime date_active { get; set; }
    }
}
