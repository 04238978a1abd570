/*
 * Discount lookup response with a name, a numeric type and its text form type_desc, a value, and a
 * validity window from initial_date to final_date.
 */
using Newtonsoft.Json;
using System;

namespace PDVNFCe.TEF
{
    public class RetornoConsultaDescontoDiario
    {
        [JsonProperty("store_cnpj")]
        public string store_cnpj { get; set; }
        [JsonProperty("discount_name")]
        public string discount_name { get; set; }
        [JsonProperty("type")]
        public int type { get; set; }
        /// <summary>
        /// Held as an int, unlike the double amounts used elsewhere in these types.
        /// </summary>
        [JsonProperty("value")]
        public int value { get; set; }
        [JsonProperty("initial_date")]
        public DateTime initial_date { get; set; }
        [JsonProperty("final_date")]
        public DateTime final_date { get; set; }
        [JsonProperty("type_desc")]
        public string type_desc { get; set; }
    }
}
