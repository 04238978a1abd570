/*
 * Terminal payment settings: visibility, display name and receipt printing. They also hold a
 * Payment_Setup with type, installment count and installment type, an array of device serial
 * numbers, and creation and update timestamps.
 */
using System;

namespace PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido
{
    public class Poi_Payment_Settings
    {
        public bool visible { get; set; }
        public string display_name { get; set; }
        public bool print_order_receipt { get; set; }
        public Payment_Setup payment_setup { get; set; }
        public string[] devices_serial_number { get; set; }
        public DateTime updated_at { get; set; }
        public DateTime created_at { get; set; }
    }

    public class Payment_Setup
    {
        public string type { get; set; }
        public int installments { get; set; }
        public string installment_type { get; set; }
    }
}
