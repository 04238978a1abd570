using PDVNFCe.Basicos;
using PDVNFCe.CrmBonus.Response;
using PDVNFCe.CrmBonus.Util;
using PDVNFCe.Objetos;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Reads the store's credentials by its CNPJ; any failure becomes a StoreCredentialsException.
    /// </summary>
    public class StoreCredentialsService : IStoreCredentialsService
    {
        /// <summary>
        /// A separate client from MessageSenderService; this request carries no Authorization
        /// header.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();
        private readonly IJsonDataSerializer _jsonDataSerializer;

        public StoreCredentialsService(IJsonDataSerializer jsonDataSerializer)
        {
            _jsonDataSerializer = jsonDataSerializer ?? throw new ArgumentNullException(nameof(jsonDataSerializer));
        }

        public async Task<StoreCredentialsResponse> GetStoreCredentialsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            StoreCredentialsResponse credenciais;
            try
            {
                // The store is identified by the cgc of the current branch in clsObjetos.Filial.
                string url = clsParametros.CRM_BONUS_URL.TrimEnd('/') + "/api/Store/credentials/" + clsObjetos.Filial.cgc;
                using (var mensagem = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    mensagem.Headers.Add(HeaderName.Accept, "application/json");
                    using (var resposta = await _httpClient.SendAsync(mensagem, cancellationToken))
                    {
                        // The body is read before the status check so that the error message can
                        // include it.
                        string conteudo = await resposta.Content.ReadAsStringAsync();
                        if (!resposta.IsSuccessStatusCode)
                            throw new StoreCredentialsException($"Credenciais da loja não obtidas ({(int)resposta.StatusCode}): {conteudo}");
                        credenciais = _jsonDataSerializer.Deserialize<StoreCredentialsResponse>(conteudo);
                    }
                }
            }
            catch (StoreCredentialsException)
            {
                // Rethrown as is, so the non-success message is not wrapped again by the general
                // catch below.
                throw;
            }
            catch (Exception ex)
            {
                // Network, deserialization and cancellation errors all end here, wrapped with the
                // original as the inner exception.
                throw new StoreCredentialsException("Falha ao consultar as credenciais da loja: " + ex.Message, ex);
            }

            // A success response with an empty Authorization still counts as credentials not
            // found.
            if (credenciais == null || string.IsNullOrEmpty(credenciais.Authorization))
                throw new StoreCredentialsException("Credenciais da loja não encontradas.");

            return credenciais;
        }
    }
}
