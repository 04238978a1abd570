using System.Data;
using System.Text;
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
            strSql.AppendFormat(" WHERE cd_emp = {0} AND cd_filial = {1} AND cd_vd = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdVd);
            strSql.AppendFormat(" AND trn_pos = {0} AND st_transacao <> {1}", (int)enumCartaoTipo.QRLINX, (int)enumCartaoStatusTransacaoTEF.Cancelada);
            strSql.Append(" ORDER BY cd_trn_tef");
            return clsObjetos.CN.getReg(ref dsRet, strSql);
        }
    }
}
