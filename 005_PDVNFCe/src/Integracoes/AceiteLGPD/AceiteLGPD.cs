/*
 * Runs database lookups for the LGPD consent flow. Each method puts a numeric customer or
 * agreement code into its SQL and runs it through clsObjetos.CN.getReg. The methods share no state
 * and can be called in any order. ModelAceiteLGPD holds the consent answer and the document, with
 * DocumentoValido starting false.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System.Data;
using System.Text;

namespace PDVNFCe.Integracoes.AceiteLGPD
{
    public class AceiteLGPD
    {
        public class ModelAceiteLGPD
        {
            public bool ClienteAceitou { get; set; }
            public string Documento { get; set; }
            public bool DocumentoValido { get; set; } = false;
            public bool ClienteNaoRespondeu { get; set; }
        }

        /// <summary>
        /// Returns the next control number for a customer as MAX(CD_CTR) + 1. For example, a stored
        /// maximum of 4 gives 5. It returns 1 when getReg fails or the customer has no rows yet.
        /// </summary>
        public int VerificaCdCtrCliente(long cd_cli)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append($@"SELECT MAX(CD_CTR) as CD_CTR
                               FROM PDV_ACEITE_LGPD_RC_CLI
                               WHERE CD_CLI = {cd_cli};");
            DataSet dt = new DataSet();            

            // MAX over no matching rows still yields one row whose CD_CTR is NULL. That value
            // converts to an empty string, so the second check sends it to the default of 1.
            if (clsObjetos.CN.getReg(ref dt, strSQL, 1) && !string.IsNullOrEmpty(dt.Tables[0].Rows[0]["CD_CTR"].ToString()))
            {
                return dt.Tables[0].Rows[0]["CD_CTR"].ToInt32() + 1;
            }
            else
            {
                return 1;
            }                        
        }

        /// <summary>
        /// Returns ACEITE_LGPD converted by ToInt32. It returns null only when getReg returns
        /// false, so a NULL column comes back as whatever ToInt32 makes of it.
        /// </summary>
        public int? VerificaAceiteLgpdCliente(long cd_cli)
        {
            string strSQL = $@"SELECT ACEITE_LGPD
                               FROM rc_cli
                               WHERE CD_CLI = {cd_cli};";
            DataSet dt = new DataSet();

            if (clsObjetos.CN.getReg(ref dt, new StringBuilder(strSQL), 1))
            {
                return dt.Tables[0].Rows[0]["ACEITE_LGPD"].ToInt32();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// SELECT 1 only tests existence, and the result is getReg's own boolean for the customer's
        /// agreement links.
        /// </summary>
        public bool VerificaClienteConvenio(long cd_cli)
        {
            string strSQL = $@"SELECT 1
                               FROM RC_CLI_CONV_RC_CLI
                               WHERE CD_CLI = {cd_cli};";
            DataSet dt = new DataSet();

            return clsObjetos.CN.getReg(ref dt, new StringBuilder(strSQL), 1);
        }

        /// <summary>
        /// Uses the same existence test as the agreement check, against the customer's
        /// credit-account rows.
        /// </summary>
        public bool VerificaClienteCrediario(long cd_cli)
        {
            string strSQL = $@"SELECT 1
                               FROM RC_CLI_CREDIARIO
                               WHERE CD_CLI = {cd_cli};";

            DataSet dt = new DataSet();
            return clsObjetos.CN.getReg(ref dt, new StringBuilder(strSQL), 1);
        }

        /// <summary>
        /// Uses the same existence test, for an agreement configured with
        /// CD_CONFIG_IGNORA_ACEITE_LGPD = 1.
        /// </summary>
        public bool VerificaIgnoraConvenio(long CodigoConvenio)
        {
            string strSQL = $@"SELECT 1
                             FROM GLB_CONFIG_IGNORA_ACEITE_LGPD_CONV
                             WHERE CD_CONV = {CodigoConvenio} AND CD_CONFIG_IGNORA_ACEITE_LGPD = 1;";

            DataSet dt = new DataSet();
            return clsObjetos.CN.getReg(ref dt, new StringBuilder(strSQL), 1);
        }

        /// <summary>
        /// Uses the same existence test per customer: the result is true when the customer has an
        /// ignore-consent row with code 1.
        /// </summary>
        public bool VerificaIgnoraAceiteLgpdCliente(long cd_cli)
        {
            string strSQL = $@"SELECT CD_CONFIG_IGNORA_ACEITE_LGPD
                               FROM GLB_CONFIG_IGNORA_ACEITE_LGPD_CLI
                               WHERE CD_CLI = {cd_cli} AND CD_CONFIG_IGNORA_ACEITE_LGPD = 1;";
            
            DataSet dt = new DataSet();
            return clsObjetos.CN.getReg(ref dt, new StringBuilder(strSQL), 1);
        }
    }
}
