using System.Data;
using System.Text;
using Npgsql;
using PDVNFCe.Objetos;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// Stand-in for the D-TEF (DPOS driver) client, whose code is not in this PDV: TEF not
    /// available. The QR payments it would have stored are still read from PDV_VD_TEF.
    /// </summary>
    public class DtefApi : TEFNaoDisponivel
    {
        public override enumGerenciadorTEF TipoTEF { get { return enumGerenciadorTEF.Dtef; } }

        /// <summary>
        /// QR wallet payments of the sale not cancelled: ds_forma_pag_qr_beltaro (wallet name) and
        /// vl_cartao.
        /// </summary>
        public static bool ListaPagamentosQrBeltaroVenda(ref DataSet dsRet, long lngCdVd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ds_bandeira AS ds_forma_pag_qr_beltaro, vl_cartao FROM pdv_vd_tef");
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd = @cd_vd");
            strSql.Append(" AND trn_pos = @trn_pos AND st_transacao <> @cancelada");
            strSql.Append(" ORDER BY cd_trn_tef");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                new NpgsqlParameter("cd_vd", lngCdVd),
                new NpgsqlParameter("trn_pos", (int)enumCartaoTipo.QRLINX),
                new NpgsqlParameter("cancelada", (int)enumCartaoStatusTransacaoTEF.Cancelada)
            };
            return clsObjetos.CN.getReg(ref dsRet, strSql, parametros);
        }
    }
}
