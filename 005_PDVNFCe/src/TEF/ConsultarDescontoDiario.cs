/*
 * Two-string request body: the Desconto property is serialized under the pos_id key and
 * DescontoDia under discount_day.
 */
using Newtonsoft.Json;

namespace PDVNFCe.TEF
{
    public class ConsultarDescontoDiario
    {
        [JsonProperty("pos_id")]
        public string Desconto { get; set; }

        [JsonProperty("discount_day")]
        public string DescontoDia { get; set; }
    }
}
