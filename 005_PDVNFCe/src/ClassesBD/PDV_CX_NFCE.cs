using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PDV_CX_NFCE: NFC-e/SAT settings of one register.
    /// </summary>
    public class PDV_CX_NFCE
    {
        [Key]
        public int cd_emp { get; set; }
        [Key]
        public int cd_filial { get; set; }
        [Key]
        public int cd_cx { get; set; }
        public string csc_token { get; set; }
        public string id_token { get; set; }
        /// <summary>
        /// The key is the pair emp/filial plus cx, so each register of a branch has its own row.
        /// </summary>
        public string serial_cert { get; set; }
        public string pin_cert { get; set; }
        public string ativacao_sat { get; set; }
        public int fabricante_sat { get; set; }
        public string sign_sat { get; set; }
    }
}
