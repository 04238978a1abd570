using PDVNFCe.PlataformaBeltaro.Request;
using PDVNFCe.PlataformaBeltaro.Response;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Serviço responsável por consumir a API de Promoções da Plataforma Beltaro
    /// </summary>
    public interface IPromocaoService
    {
        /// <summary>
        /// Consulta promoções aplicáveis fazendo uma requisição API rest sincrona
        /// </summary>
        /// <param name="request">Dados dos produtos para consulta de promoções</param>
        /// <returns>Resposta com promoções aplicáveis</returns>
        CalcularDescontosResponse CalcularDescontos(CalcularDescontosRequest request);

        /// <summary>
        /// Verifica quais integrações estão ativas e retorna apenas as que estão ativas
        /// </summary>
        /// <returns>Resposta com o código das integrações ativas</returns>
        ObterIntegracoesResponse ObterIntegracoesAtivas();
    }
}
