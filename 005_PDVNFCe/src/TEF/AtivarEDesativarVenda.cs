/*
 * Request body carrying a status, store CNPJ, POS description and external code, with a nested
 * FormatQR object under the formatqr key. The JsonProperty attributes set the wire names, so the
 * Portuguese property names never appear in the JSON.
 */
namespace PDVNFCe.TEF
{
    public class AtivarEDesativarVenda
    {
        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get; set; }
        [Newtonsoft.Json.JsonProperty("store_cnpj")]
        public string StoreCnpj { get; set; }
        [Newtonsoft.Json.JsonProperty("pos_description")]
        public string PosDescricao { get; set; }
        [Newtonsoft.Json.JsonProperty("external_code")]
        public string CdExterno { get; set; }
        [Newtonsoft.Json.JsonProperty("formatqr")]
        public FormatQR FormatarQr { get; set; }
    }

    public class FormatQR
    {
        [Newtonsoft.Json.JsonProperty("type")]
        public string type { get; set; }
        [Newtonsoft.Json.JsonProperty("description")]
        public string description { get; set; }
    }
}
