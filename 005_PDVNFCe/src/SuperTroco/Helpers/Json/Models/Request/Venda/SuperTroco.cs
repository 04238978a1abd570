/*
 * Holds the sale request payload, which GetVendaModel fills in full. Its keys match the pre-sale
 * payload, but the super troco value and customer CPF come from the caller instead of fixed zeros.
 * Every value is a string.
 */
using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Venda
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

        /// <summary>
        /// Holds the bare Operacao enum number, without the zero-padding extension the pre-sale
        /// applies.
        /// </summary>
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

        [JsonProperty("moeda")]
        public string Moeda { get; set; }

        [JsonProperty("modoentrada")]
        public string ModoEntrada { get; set; }

        [JsonProperty("valorcompra")]
        public string ValorCompra { get; set; }

        [JsonProperty("meiopagto")]
        public string MeioPagto { get; set; }

        [JsonProperty("valormeiopgto")]
        public string ValorMeioPgto { get; set; }

        /// <summary>
        /// Taken from the valorSuperTroco argument as given, with no formatting applied.
        /// </summary>
        [JsonProperty("valorsupertroco")]
        public string ValorSuperTroco { get; set; }

        [JsonProperty("cpfcliente")]
        public string CPFCliente { get; set; }

        /// <summary>
        /// Holds the operator's digits, left-padded with zeros to eleven characters.
        /// </summary>
        [JsonProperty("cpfoperadora")]
        public string CPFOperadora { get; set; }

        [JsonProperty("anterior")]
        public string Anterior { get; set; }

        [JsonProperty("generico")]
        public string Generico { get; set; }

        [JsonProperty("pincontrole")]
        public string PinControle { get; set; }

        [JsonProperty("mid")]
        public string MID { get; set; }
    }
}
