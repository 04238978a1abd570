using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of PDV_VD_ENDERECO: the delivery address of a sale, as sent in the NFC-e dest group.
    /// </summary>
    public class PDV_VD_ENDERECO
    {
        [Key]
        public int cd_emp { get; set; }
        [Key]
        public int cd_filial { get; set; }
        [Key]
        public long cd_vd { get; set; }
        public int cd_cx { get; set; }
        public string end_cli { get; set; }
        public int nr_nro { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public int cd_municipio_ibge { get; set; }
        public string ds_cid { get; set; }
        public string uf { get; set; }
        public int cep { get; set; }
        public int cd_pais { get; set; }
        public string ds_pais { get; set; }
    }
}
