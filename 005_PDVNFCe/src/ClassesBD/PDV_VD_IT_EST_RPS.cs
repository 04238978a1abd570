using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PDV_VD_IT_EST_RPS: links a sale's service item to its RPS (EST_RPS.id).
    /// </summary>
    public class PDV_VD_IT_EST_RPS
    {
        [Required, Key]
        public int cd_emp { get; set; }
        [Required, Key]
        public int cd_filial { get; set; }
        [Required, Key]
        public int cd_vd { get; set; }
        [Required, Key]
        public int cd_it { get; set; }
        public long id { get; set; }
    }
}
