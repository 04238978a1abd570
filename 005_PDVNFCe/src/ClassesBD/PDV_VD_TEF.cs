using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PDV_VD_TEF: one card (TEF/POS/PBM) transaction of a sale.
    /// </summary>
    public class PDV_VD_TEF
    {
        /// <summary>
        /// The four key columns together identify one transaction. A sale paid with several cards
        /// has several rows that differ only in cd_trn_tef.
        /// </summary>
        [Required, Key]
        public int cd_emp { get; set; }
        [Required, Key]
        public int cd_filial { get; set; }
        [Required, Key]
        public long cd_vd { get; set; }
        [Required, Key]
        public long cd_trn_tef { get; set; }
        public int cd_cx { get; set; }
        public long cd_adm_cartao { get; set; }
        public string nr_autorizacao { get; set; }
        public int cod_rede { get; set; }
        public string cod_modalidade { get; set; }
        public int cod_bandeira { get; set; }
        public string ds_bandeira { get; set; }
        public double vl_cartao { get; set; }
        public long nsu_tef { get; set; }
        public string nsu_autr_ecom { get; set; }
        public double vl_saque_cartao { get; set; }
        public int trn_pos { get; set; }
        public int gerenciador_tef { get; set; }
        public int qt_parc { get; set; }
        public string nr_comprovante { get; set; }
        public string nr_estabelecimento { get; set; }
        public int tipo_transacao { get; set; }
        public int st_transacao { get; set; }
        public int retorno_tef { get; set; }
        public int sts_imp_comp { get; set; }
        public string obs { get; set; }
        public string nr_controle_transacao { get; set; }
        /// <summary>
        /// Date and time are kept as text in two separate columns, not as one DateTime.
        /// </summary>
        public string dt_transacao { get; set; }
        public string hr_transacao { get; set; }
        public int id_terminal_pos { get; set; }
        public int idpgto_mfe { get; set; }

        /// <summary>
        /// Names the key column cd_trn_tef. It is static and settable, so a change applies to every
        /// use of the class.
        /// </summary>
        private static string _FieldID = "cd_trn_tef";
        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }
    }
}
