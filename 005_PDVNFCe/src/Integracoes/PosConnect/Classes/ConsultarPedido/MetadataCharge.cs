/*
 * Card transaction details: scheme, funding source, authorization code, installments, timestamp
 * and terminal serial number. Installment quantity is held as a string, and account_holder_name is
 * typed object, so it accepts any value.
 */
using System;

namespace PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido
{
    public class MetadataCharge
    {
        public string scheme_name { get; set; }
        public object account_holder_name { get; set; }
        public string account_funding_source { get; set; }
        public string authorization_code { get; set; }
        public string initiator_transaction_key { get; set; }
        public string installment_quantity { get; set; }
        public string installment_type { get; set; }
        public DateTime transaction_timestamp { get; set; }
        public string terminal_serial_number { get; set; }
    }

}
