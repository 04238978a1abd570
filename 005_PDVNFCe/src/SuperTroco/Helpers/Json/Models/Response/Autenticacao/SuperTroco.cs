/*
 * Receives the authentication response payload. Unlike the request, it has "data" and "hora" keys,
 * plus authorization, host sequence, response code, message and validity date and time. Any key
 * missing from the JSON leaves its property null.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Autenticacao
{
    public class SuperTroco
    {
        [JsonProperty("transacao")]
        public string Transacao { get; set; }

        [JsonProperty("versaoplat")]
        public string VersaoPlat { get; set; }

        [JsonProperty("cnpj")]
        public string CNPJ { get; set; }

        [JsonProperty("dispositivo")]
        public string Dispositivo { get; set; }

        [JsonProperty("operacao")]
        public string Operacao { get; set; }

        [JsonProperty("processamento")]
        public string Processamento { get; set; }

        [JsonProperty("pdv")]
        public string Pdv { get; set; }

        [JsonProperty("nsupdv")]
        public string NsuPdv { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("hora")]
        public string Hora { get; set; }

        [JsonProperty("autorizacao")]
        public string Autorizacao { get; set; }

        [JsonProperty("nsuhost")]
        public string NsuHost { get; set; }

        [JsonProperty("nschost")]
        public string NscHost { get; set; }

        [JsonProperty("codresposta")]
        public string CodResposta { get; set; }

        /// <summary>
        /// The key is written with a capital D. When reading, Newtonsoft falls back to a
        /// case-insensitive match, so a lowercase "desresposta" still fills this property.
        /// Serializing this class emits the capitalized key.
        /// </summary>
        [JsonProperty("DesResposta")]
        public string DesResposta { get; set; }

        [JsonProperty("mensagem")]
        public string Mensagem { get; set; }

        [JsonProperty("generico")]
        public string Generico { get; set; }

        [JsonProperty("datavalid")]
        public string DataValid { get; set; }

        [JsonProperty("horavalid")]
        public string HoraValid { get; set; }

        [JsonProperty("pincontrole")]
        public string PinControle { get; set; }

        [JsonProperty("mid")]
        public string MID { get; set; }
    }
}
