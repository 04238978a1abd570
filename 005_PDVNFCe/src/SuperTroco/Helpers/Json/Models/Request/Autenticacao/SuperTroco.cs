/*
 * Holds the authentication request payload, which GetAutenticacaoModel fills completely. Each
 * property maps to a lowercase JSON key through JsonProperty, and every value is a string,
 * including numeric codes.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Autenticacao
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

        /// <summary>
        /// The date and the time are sent as separate strings, both formatted by DataFunction from
        /// DateTime.Now.
        /// </summary>
        [JsonProperty("datapdv")]
        public string DataPdv { get; set; }

        [JsonProperty("horapdv")]
        public string HoraPdv { get; set; }

        [JsonProperty("generico")]
        public string Generico { get; set; }

        [JsonProperty("pincontrole")]
        public string PinControle { get; set; }
    }
}
