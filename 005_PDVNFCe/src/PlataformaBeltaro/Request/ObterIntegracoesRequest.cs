namespace PDVNFCe.PlataformaBeltaro.Request
{
    /// <summary>
    /// Requisição para obter integrações ativas
    /// </summary>
    public class ObterIntegracoesRequest
    {
        /// <summary>
        /// Carries no fields; the integrations lookup is a GET with no body.
        /// </summary>
        public ObterIntegracoesRequest()
        {
        }
    }
}
