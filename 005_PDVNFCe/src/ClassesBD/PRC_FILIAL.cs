using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Branch (loja) record; loaded once at start into clsObjetos.Filial.
    /// </summary>
    public class PRC_FILIAL
    {
        [Required, Key]
        public int cd_emp { get; set; }
        [Required, Key]
        public int cd_filial { get; set; }
        /// <summary>
        /// The text fields start as "", so a new instance has no null strings until one is
        /// assigned.
        /// </summary>
        public string rz_filial { get; set; } = "";
        public string nm_fant { get; set; } = "";
        public string cgc { get; set; } = "";
        public string insc_est { get; set; } = "";
        public string insc_muni { get; set; } = "";
        public string end_filial { get; set; } = "";
        public string numero { get; set; } = "";
        public string complemento { get; set; } = "";
        public string bairro { get; set; } = "";
        public string cep { get; set; } = "";
        public string tel { get; set; } = "";
        public string email { get; set; } = "";
        public string cnae { get; set; } = "";
        public int cd_cid { get; set; }
        public int flag_micro_empresa { get; set; }
        public int cd_regime_trib_sn { get; set; }
        public double aliq_icms { get; set; }
    }
}
