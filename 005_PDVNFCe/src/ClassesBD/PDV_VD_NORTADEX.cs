using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Nortadex (PEC convênio) data of one sale: card, transaction and the payment chosen.
    /// </summary>
    public class PDV_VD_NORTADEX
    {
        [Key]
        public int cd_emp { get; set; }
        [Key]
        public int cd_filial { get; set; }
        [Key]
        public long cd_vd { get; set; }
        public int id_empresa { get; set; }
        public string nr_cartao { get; set; }
        public string cpf_cgc { get; set; }
        public string nr_transacao { get; set; }
        public double vlr_aut { get; set; }
        public int prog_desc { get; set; }
        public int pede_senha { get; set; }
        public int cd_frm_pgto { get; set; }
        public double vlr_pgto { get; set; }
    }
}
