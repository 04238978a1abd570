/*
 * Reads the Funcional Card credentials for the current company and branch from pbm_credencial, and
 * holds as static state the card and cash values that FuncionalCard.ConverteRetorno writes after
 * each capture. UsaFuncionalCardConcentrador performs the lookup.
 * CarregarConfiguracaoFuncionalCard exposes the same outputs without the result flag.
 */
using PDVNFCe.Basicos;
using System.Data;
using System.Text;

namespace PDVNFCe.ConcentradorPBM.FuncionalCard
{
    public static class FuncionalCardConfg
    {
        /// <summary>
        /// Static, so there is one value per process, and each capture overwrites the previous one.
        /// </summary>
        public static double vlrCartaoPBM { get; set; }
        public static double vlrAvistaPBM { get; set; }

        public static bool UsaFuncionalCardConcentrador(out string usuario, out string senha, out string url, out bool funcionalCardConcentrador)
        {
            usuario = string.Empty;
            senha = string.Empty;
            url = string.Empty;
            funcionalCardConcentrador = false;

            DataSet ds = new DataSet();
            // Rows with an empty or null usuario are excluded. If several rows match, only the
            // first one returned is used.
            string sql = string.Format(@"SELECT usuario
                                 , senha
                                 , url
                               FROM pbm_credencial
                               WHERE cd_emp = {0}
                                 AND cd_filial = {1}
                                 AND cd_tp_pbm = '6'
                                 AND usuario != ''
                                 AND usuario IS NOT NULL;", Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial);

            // A failed query is logged and reported as not configured, with every out value left
            // empty.
            if (!Objetos.clsObjetos.CN.getReg(ref ds, new StringBuilder(sql), 1))
            {
                clsFuncoes.LogSistema("PBM Funcional Card não está configurada para utilizar o novo concentrador PBM. Tabela 'pbm_credencial' não possui registro com tipo Funcional Card (6).", false, false);
                return false;
            }

            // No matching row returns false without logging, and the out values stay empty.
            if (ds.Tables[0].Rows.Count == 0)
                return false;

            DataRow dr = ds.Tables[0].Rows[0];

            usuario = dr["usuario"].ToString();
            senha = dr["senha"].ToString();
            url = dr["url"].ToString();
            // The out flag is true only when a credential row is found.
            funcionalCardConcentrador = true;

            return true;
        }

        /// <summary>
        /// Drops the boolean result, but funcionalCardConcentrador carries the same information: it
        /// is true exactly when the lookup found a row.
        /// </summary>
        public static void CarregarConfiguracaoFuncionalCard(out string usuario, out string senha, out string url, out bool funcionalCardConcentrador)
        {
            bool intUsaFuncionalCardNc = UsaFuncionalCardConcentrador(out string fc_usuario, out string fc_senha, out string fc_url, out bool fc_funcionalCardConcentrador);

            usuario = fc_usuario;
            senha = fc_senha;
            url = fc_url;
            funcionalCardConcentrador = fc_funcionalCardConcentrador;
        }
    }
}
