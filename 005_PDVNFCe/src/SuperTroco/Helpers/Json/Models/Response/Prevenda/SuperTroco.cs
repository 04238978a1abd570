/*
 * Receives the pre-sale response payload. It adds valorsupertroco and a list of Consulta entries
 * to the response code, message and host sequence fields. Every scalar is read as a string.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda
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

        [JsonProperty("valorsupertroco")]
        public string ValorSuperTroco { get; set; }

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

        [JsonProperty("desresposta")]
        public string DesResposta { get; set; }

        [JsonProperty("mensagem")]
        public string Mensagem { get; set; }

        [JsonProperty("generico")]
        public string Generico { get; set; }

        [JsonProperty("cupomimp")]
        public string CupomImp { get; set; }

        /// <summary>
        /// Bound to the capitalized key "Consulta". On reading, Newtonsoft also matches other
        /// casings. It is null when the response carries no such key.
        /// </summary>
        [JsonProperty("Consulta")]
        public List<Consulta> Consultas { get; set; }
    }
}
