/*
 * Holds one entry of the Consulta list in a pre-sale response. It carries campaign names, dates,
 * limits and suggested amounts, all as strings. Each entry may hold its own list of ValorSugerido
 * pairs.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda
{
    public class Consulta
    {
        [JsonProperty("multiplopremio")]
        public string MultiploPremio { get; set; }

        [JsonProperty("multiplopontos")]
        public string MultiploPontos { get; set; }

        [JsonProperty("nomecampanha")]
        public string NomeCampanha { get; set; }

        [JsonProperty("iniciocampanha")]
        public string InicioCampanha { get; set; }

        [JsonProperty("finalcampanha")]
        public string FinalCampanha { get; set; }

        [JsonProperty("valorminimo")]
        public string ValorMinimo { get; set; }

        [JsonProperty("valormaximo")]
        public string ValorMaximo { get; set; }

        [JsonProperty("valorsugerido")]
        public string ValorSugerido { get; set; }

        [JsonProperty("mensagemdisplay")]
        public string MensagemDisplay { get; set; }

        [JsonProperty("valorsupertrocosugerido")]
        public string ValorSuperTrocoSugerido { get; set; }

        [JsonProperty("valortotalpremio")]
        public string ValorTotalPremio { get; set; }

        [JsonProperty("modoapresentaoferta")]
        public string ModoApresentaOferta { get; set; }

        /// <summary>
        /// Mapped from "listavalorsugerido". It has no initializer, so it stays null when the key
        /// is absent; check it before iterating.
        /// </summary>
        [JsonProperty("listavalorsugerido")]
        public List<ValorSugerido> ValoresSugeridos { get; set; }

    }
}
