/*
 * Request body for creating a PosConnect order, serialized to JSON by Newtonsoft in
 * CallRestPosConnect.
 */
using System.Collections.Generic;

namespace PDVNFCe.Integracoes.PosConnect.Classes.CriarPedido
{
    public class CriarPedidoEnvio
    {
        public object customer { get; set; }
        public List<ItemEnvio> items { get; set; }
        public bool closed { get; set; }
        public Poi_Payment_Settings_Envio poi_payment_settings { get; set; }
    }
}
