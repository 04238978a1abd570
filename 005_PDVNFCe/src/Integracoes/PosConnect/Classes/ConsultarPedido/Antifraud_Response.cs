/*
 * Declares no members, so it carries no antifraud response data.
 */
namespace PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido
{   
    public class Antifraud_Response
    {
    }
}
