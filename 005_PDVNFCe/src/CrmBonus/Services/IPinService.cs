using PDVNFCe.CrmBonus.Request;
using PDVNFCe.CrmBonus.Response;
using System.Threading;
using System.Threading.Tasks;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// PIN lifecycle: send a new PIN, validate what the customer typed, or resend the same PIN.
    /// </summary>
    public interface IPinService
    {
        /// <summary>
        /// Registrar um novo PIN numérico para uso das campanhas bonificadas por id de documento do cliente. 
        /// O PIN cadastrado é enviado via SMS e/ou email para atribuir firmeza e segurança para os passos de confirmação no PDV/Caixa ou Website/Portal.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<PinSendResponse> SendPinAsync(PinSendRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Confirmar se o PIN cadastrado é igual ao enviado pelo cliente em seu SMS e/ou email. 
        /// O ideal é usar o mesmo fluxo de conversação que a loja usa quando confirma uma venda em tabloide ou site de e-commerce.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<PinValidateResponse> ValidatePinAsync(PinValidateRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// Reenviar o mesmo PIN para o cliente recadastrar o estabelecimento. 
        /// Faça esta consulta sempre que algum erro ocorrer ou o cliente informar que não foi enviado o PIN.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<PinResendResponse> ResendPinAsync(PinResendRequest request, CancellationToken cancellationToken = default);
    }
}
