using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PDV_NSU_QR_BELTARO: one QR/PIX wallet payment; cd_ctr is the NSU kept in PDV_VD_TEF.nsu_tef.
    /// </summary>
    public class PDV_NSU_QR_BELTARO
    {
        /// <summary>
        /// Names the key column, cd_ctr. It is static and settable, so a change applies to every
        /// use of the class.
        /// </summary>
        public static string FieldID { get; set; } = "cd_ctr";

        /// <summary>
        /// This value is what PDV_VD_TEF.nsu_tef holds for a QR/PIX payment.
        /// </summary>
        [Key]
        public long cd_ctr { get; set; }
        public string id_pos { get; set; }
        public int cd_cx { get; set; }
        public long cd_vd { get; set; }
        public long nr_coo { get; set; }
        public int tp_cupom { get; set; }
        public int st_pagamento { get; set; }
        public double vlr_qr_beltaro { get; set; }
        public string numberext { get; set; }
        public string id_payment { get; set; }
        public string id_order { get; set; }
        public string id_transaction { get; set; }
        public string qr_code { get; set; }
        public string rg_dinamico_qr_beltaro { get; set; }
        public string cnpj { get; set; }
        public string nome_carteira { get; set; }
        public string payment_method { get; set; }
        public string id_end_to_ends { get; set; }
        public string report { get; set; }
    }
}
