/*
 * Receives the cancellation response payload. It declares no dispositivo, operacao or
 * processamento properties, so Newtonsoft's default handling skips those keys if they arrive.
 * Every value is read as a string, and missing keys leave nulls.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Cancelamento
{
    public class SuperTroco
    {
        [JsonProperty("transacao")]
        public string Transacao { get; set; }

        [JsonProperty("versaoplat")]
        public string VersaoPlat { get; set; }

        [JsonProperty("cnpj")]
        public string CNPJ { get; set; }

        [JsonProperty("pdv")]
        public string Pdv { get; set; }

        [JsonProperty("nsupdv")]
        public string NsuPdv { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("hora")]
        public string Hora { get; set; }

        /// <summary>
        /// Mirrors the nsupdvcancela key of the cancellation request.
        /// </summary>
        [JsonProperty("nsupdvcancela")]
        public string NsuPdvCancela { get; set; }

        /// <summary>
        /// Mirrors the valorsupertrococancela key of the cancellation request.
        /// </summary>
        [JsonProperty("valorsupertrococancela")]
        public string ValorSuperTrocoCancela { get; set; }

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
    }
}
