/*
 * JSON body for the order-closing PATCH, carrying only the status name.
 */
namespace PDVNFCe.Integracoes.PosConnect.Classes.FecharPedido
{
    public class FecharPedidoEnvio
    {
        public string status { get; set; }
    }
}
