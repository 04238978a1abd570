/*
 * Customer data as lowercase, underscored properties. The referenced Phones type declares no
 * members, so it holds no phone data.
 */
using System;

namespace PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido
{
    public class Customer
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool delinquent { get; set; }
        public DateTime created_at { get; set; }
        public DateTime updated_at { get; set; }
        public Phones phones { get; set; }
    }

    public class Phones
    {
    }


}
