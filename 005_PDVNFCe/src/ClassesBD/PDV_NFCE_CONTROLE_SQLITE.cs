using System;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Row of the SQLite table PDV_NFCE_CONTROLE_SQLITE (ConexaoSqLite).
    /// </summary>
    public class PDV_NFCE_CONTROLE_SQLITE
    {
        public long cd_vd { get; set; }
        public int status_id { get; set; }
        public string serie { get; set; }
        public long numero_nf { get; set; }
        public string chave { get; set; }
        public string aut_nfce { get; set; }
        public DateTime dt_vd { get; set; }
    }
}
