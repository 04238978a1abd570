using System.Collections.Generic;

namespace PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido
{
    /// <summary>
    /// Order as read back from the service, with the charges paid on it.
    /// </summary>
    public class ConsultarPedidoResposta
    {
        public string id { get; set; }
        public string status { get; set; }
        public List<Charge> charges { get; set; }
    }

    public class Charge
    {
        public string id { get; set; }
        public string code { get; set; }
        public MetadataCharge metadata { get; set; }
        public Last_Transaction last_transaction { get; set; }
    }

    public class Last_Transaction
    {
        public string end_to_end_id { get; set; }
    }
}
