/*
 * Empty JSON placeholder type in the order-closing namespace.
 */
namespace PDVNFCe.Integracoes.PosConnect.Classes.FecharPedido
{
    public class Phones
    {
    }
}
