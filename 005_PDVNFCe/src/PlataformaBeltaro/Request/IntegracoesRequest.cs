using Newtonsoft.Json;
using System.Collections.Generic;

namespace PDVNFCe.PlataformaBeltaro.Request
{
    /// <summary>
    /// Configuração de integrações a serem utilizadas no cálculo de descontos
    /// </summary>
    public class IntegracoesRequest
    {
        [JsonProperty("habilitadas")]
        public List<string> Habilitadas { get; set; }

        public IntegracoesRequest()
        {
            // The default enables SCANNTECH only; callers must replace or extend the list to ask
            // for other integrations.
            Habilitadas = new List<string> { "SCANNTECH" };
        }
    }
}
