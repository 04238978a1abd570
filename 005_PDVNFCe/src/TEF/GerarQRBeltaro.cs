/*
 * Request body pairing a store CNPJ with a POS ID under snake_case keys.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class GerarQRBeltaro
    {
        [JsonProperty("store_cnpj")]
        public string Cnpj { get; set; }
        [JsonProperty("pos_id")]
        public string Pos_Id { get; set; }
    }
}
