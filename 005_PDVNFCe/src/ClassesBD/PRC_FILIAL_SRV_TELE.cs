using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PRC_FILIAL_SRV_TELE: one televendas server of the branch and whether it was last found offline (1).
    /// </summary>
    public class PRC_FILIAL_SRV_TELE
    {
        [Required, Key]
        public int cd_emp { get; set; }
        [Required, Key]
        public int cd_filial { get; set; }
        [Required, Key]
        public int cd_srv { get; set; }
        public string srv { get; set; }
        public int offline { get; set; }
    }
}
