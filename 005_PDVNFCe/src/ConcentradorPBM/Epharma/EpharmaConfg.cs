/*
 * Reads the concentrator credentials for Epharma for the current company and branch from
 * pbm_credencial, and reports whether they are complete. All four outputs start as empty strings
 * before the query runs.
 */
using System;
using System.Data;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.ConcentradorPBM.Epharma
{
    public static class EpharmaConfg
    {
        public static bool DadosAutenticacaoEpharmaConcentrador(out string usuarioEpharma, out string senhaEpharma, out string cliente_idEpharma, out string urlConcentrador)
        {
            usuarioEpharma = string.Empty;
            senhaEpharma = string.Empty;
            urlConcentrador = string.Empty;
            cliente_idEpharma = string.Empty;

            try
            {
                DataSet ds = new DataSet();

                // Filters on clsObjetos.intCdEmp, intCdFilial and the EPharma type, and skips rows
                // whose usuario is empty or NULL.
                string strSQL = string.Format($@"SELECT usuario, senha, url, codigo_loja FROM pbm_credencial
                               WHERE cd_emp = {clsObjetos.intCdEmp}
                                 AND cd_filial = {clsObjetos.intCdFilial}
                                 AND cd_tp_pbm = {enumTpConv.EPharma.GetHashCode()}
                                 AND usuario != ''
                                 AND usuario IS NOT NULL;");

                // When getReg returns false, the missing configuration is logged and the method
                // returns false.
                if (!clsObjetos.CN.getReg(ref ds, new System.Text.StringBuilder(strSQL), 1))
                {
                    clsFuncoes.LogSistema($"PBM Epharma não está configurada para utilizar o novo concentrador PBM. Tabela 'pbm_credencial' não possui registro com tipo Epharma (3).", false, false);
                    return false;
                }

                // If several rows match, only the first one is used.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dataRow = ds.Tables[0].Rows[0];

                    usuarioEpharma = dataRow["usuario"].ToString();
                    senhaEpharma = dataRow["senha"].ToString();
                    urlConcentrador = dataRow["url"].ToString();
                    cliente_idEpharma = dataRow["codigo_loja"].ToString();

                    // True only when all four values are non-empty. For example, a row with a
                    // blank url still fills the outputs but returns false.
                    return !(string.IsNullOrEmpty(usuarioEpharma)
                        || string.IsNullOrEmpty(senhaEpharma)
                        || string.IsNullOrEmpty(urlConcentrador)
                        || string.IsNullOrEmpty(cliente_idEpharma));
                }

                return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {System.Reflection.MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return false;
            }
        }
    }
}
