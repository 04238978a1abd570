using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PDV_CX_NFCE_CERTIFICADO: the A1 certificate of a branch (PFX bytes and password).
    /// </summary>
    public class PDV_CX_NFCE_CERTIFICADO
    {
        [Key]
        public int cd_filial { get; set; }
        public byte[] arq_certificado { get; set; }
        public string pintoken { get; set; }
        public string serie { get; set; }
        public string id_token { get; set; }
        public string csc_token { get; set; }
    }
}
