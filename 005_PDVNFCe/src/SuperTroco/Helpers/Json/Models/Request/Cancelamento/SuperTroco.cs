/*
 * Holds the cancellation request payload built by GetCancelamentoModel. It has none of the money,
 * currency or CPF fields of the sale payloads. Instead, it adds two keys that refer back to the
 * transaction being cancelled.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Cancelamento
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

        [JsonProperty("datapdv")]
        public string DataPdv { get; set; }

        [JsonProperty("horapdv")]
        public string HoraPdv { get; set; }

        /// <summary>
        /// Filled from the nsuPdvCancelamento argument, not from nsupdv.
        /// </summary>
        [JsonProperty("nsupdvcancela")]
        public string NsuPdvCancela { get; set; }

        /// <summary>
        /// Filled from the valorSuperTroco argument of GetCancelamentoModel.
        /// </summary>
        [JsonProperty("valorsupertrococancela")]
        public string ValorSuperTrocoCancela { get; set; }

        [JsonProperty("anterior")]
        public string Anterior { get; set; }

        /// <summary>
        /// Here this holds the revocation enum's member name, not the single space the other
        /// requests send.
        /// </summary>
        [JsonProperty("generico")]
        public string Generico { get; set; }

        [JsonProperty("pincontrole")]
        public string PinControle { get; set; }

        [JsonProperty("mid")]
        public string MID { get; set; }
    }
}
