/*
 * Declares no members, so it carries no gateway response data.
 */
namespace PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido
{
    public class Gateway_Response
    {
    }
}
