/*
 * JSON shapes for the customer and the terminal payment settings of a PosConnect order.
 * CustomerEnvio and CustomerEnvioSemEmail both exist so that PreencheClienteVenda can omit the
 * email key entirely when a customer has none. The same Payment_Setup_Criar_Pedido is sent in the
 * request settings and read back from the response settings, and the response settings also carry
 * server timestamps.
 */
using System;
using System.Collections.Generic;

namespace PDVNFCe.Integracoes.PosConnect.Classes.CriarPedido
{
    public class CustomerEnvio
    {
        public string name { get; set; }
        public string email { get; set; }
    }

    public class CustomerEnvioSemEmail
    {
        public string name { get; set; }        
    }

    public class Phones
    {
    }

    public class Poi_Payment_Settings_Envio
    {
        public bool visible { get; set; }
        public string display_name { get; set; }
        public bool print_order_receipt { get; set; }
        public Payment_Setup_Criar_Pedido payment_setup { get; set; }
        public List<string> devices_serial_number { get; set; }
    }

    public class Poi_Payment_Settings_Resposta
    {
        public bool visible { get; set; }
        public string display_name { get; set; }
        public bool print_order_receipt { get; set; }
        public Payment_Setup_Criar_Pedido payment_setup { get; set; }
        public List<string> devices_serial_number { get; set; }
        public DateTime updated_at { get; set; }
        public DateTime created_at { get; set; }
    }

    public class Payment_Setup_Criar_Pedido
    {
        public string type { get; set; }
        public int installments { get; set; }
        public string installment_type { get; set; }
    }
}
