using PDVNFCe.PlataformaBeltaro.Request;
using PDVNFCe.PlataformaBeltaro.Response;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Interface para o serviço de Token de Autenticação (AuthToken Service).
    /// Responsável por gerenciar o ciclo de vida dos tokens JWT, incluindo autenticação,
    /// renovação e armazenamento seguro.
    /// </summary>
    public interface IAuthTokenService
    {
        /// <summary>
        /// Autentica na API Plataforma Beltaro usando client_id e client_secret
        /// </summary>
        /// <param name="request">Dados de autenticação (client_id e client_secret)</param>
        /// <returns>Resposta com access_token e refresh_token</returns>
        AuthTokenResponse Authenticate(AuthTokenRequest request);

        /// <summary>
        /// Renova um access_token expirado usando o refresh_token
        /// </summary>
        /// <param name="request">Dados para renovação (refresh_token e client_id)</param>
        /// <returns>Resposta com novo access_token e refresh_token</returns>
        AuthTokenResponse RefreshToken(RefreshTokenRequest request);

        /// <summary>
        /// Obtém um token válido, renovando se necessário (automático)
        /// </summary>
        /// <returns>JWT access_token válido</returns>
        string GetValidToken();

        /// <summary>
        /// Força a renovação do token (limpa cache e faz nova autenticação)
        /// </summary>
        void Refresh();

        /// <summary>
        /// Verifica se há um token válido armazenado
        /// </summary>
        /// <returns>True se há um token válido, false caso contrário</returns>
        bool IsTokenValid();
    }
}
