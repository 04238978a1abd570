/*
 * Declares no members, so it carries no metadata fields at all.
 */
namespace PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido
{
    public class Metadata
    {
    }
}
