using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PDV_VD_PESQ_ATEND: the answer (cd_resp) of the service survey keypad for a sale.
    /// </summary>
    public class PDV_VD_PESQ_ATEND
    {
        [Required, Key]
        public int cd_emp { get; set; }
        [Required, Key]
        public int cd_filial { get; set; }
        [Required, Key]
        public long cd_vd { get; set; }
        public int cd_resp { get; set; }
    }
}
