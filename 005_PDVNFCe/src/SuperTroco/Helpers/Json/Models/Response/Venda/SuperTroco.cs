/*
 * Receives the sale response payload. Its keys match the pre-sale response except for the Consulta
 * list, which is absent here. Every value is read as a string, and keys missing from the JSON
 * leave their properties null.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Venda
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
        /// Read back as a string in whatever format the service returns; it is not parsed into a
        /// number here.
        /// </summary>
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
    }
}
