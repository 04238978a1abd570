using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.PlataformaBeltaro.Response
{
    /// <summary>
    /// Resposta da API de obtenção de integrações ativas
    /// </summary>
    public class IntegracaoResponse
    {
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("urlIcone")]
        public string UrlIcone { get; set; }

        [JsonProperty("opcoes")]
        public List<OpcaoIntegracaoResponse> Opcoes { get; set; }

        /// <summary>
        /// Opcoes starts empty so iteration is safe when the field is absent from the JSON.
        /// </summary>
        public IntegracaoResponse()
        {
            Opcoes = new List<OpcaoIntegracaoResponse>();
        }
    }

    /// <summary>
    /// Opção de integração com nome, momento, descrição, verbo e rota
    /// </summary>
    public class OpcaoIntegracaoResponse
    {
        /// <summary>
        /// Each option describes a call by verb and route, to be made at the given moment.
        /// </summary>
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("momento")]
        public string Momento { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("verbo")]
        public string Verbo { get; set; }

        [JsonProperty("rota")]
        public string Rota { get; set; }
    }
}
