using System;
using System.Data;
using System.Text;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    public partial class Venda
    {
        /// <summary>
        /// Percentual de FECOP do produto na UF informada (0 quando não cadastrado).
        /// </summary>
        public double RetornarFecopUF(long cd_prod, string uf)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT perc_fcp FROM est_prod_fecop_uf");
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_prod = @cd_prod AND uf = @uf");

            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_prod", cd_prod),
                new NpgsqlParameter("uf", (uf ?? string.Empty).Trim().ToUpper())
            };

            // No row for the company, product and UF gives 0, so an unregistered pair means no
            // FECOP.
            if (!_CnDB.getReg(ref ds, strSql, parametros, 1))
                return 0;
            return ds.Tables[0].Rows[0]["perc_fcp"].ToDouble();
        }

        /// <summary>
        /// Pagamento TEF com resgate de pontos Dotz: acumula o valor resgatado e a transação na PDV_VD_IT_DOTZ da venda.
        /// </summary>
        public void AdicionaResgateDotz(PDV_VD_TEF objVendaTEF, PDV_VD objVenda)
        {
            try
            {
                // Only bands whose name contains "DOTZ", in any case, are recorded; a null payment
                // is ignored.
                if (objVendaTEF == null || !(objVendaTEF.ds_bandeira ?? string.Empty).ToUpper().Contains("DOTZ"))
                    return;

                PDV_VD_IT_DOTZ objDotz = new PDV_VD_IT_DOTZ();
                objDotz.cd_emp = objVenda.cd_emp;
                objDotz.cd_filial = objVenda.cd_filial;
                objDotz.cd_cx = objVenda.cd_cx;
                objDotz.cd_vd = objVenda.cd_vd;

                // An existing row for this sale is read first, so several Dotz payments in one
                // sale add up: 10.00 already redeemed plus a 5.50 card value stores 15.50.
                double dblResgatado = _CnDB.getReg(ref objDotz, 1, "") ? objDotz.dotz : 0;

                // transactionid is overwritten on every call, so the row keeps only the NSU of the
                // latest Dotz payment.
                objDotz.transactionid = objVendaTEF.nsu_tef.ToString();
                objDotz.dotz = Math.Round(dblResgatado + objVendaTEF.vl_cartao, 2);

                _CnDB.UpdateOrInsertClass(objDotz);
            }
            catch (Exception ex)
            {
                // Errors are only logged; the TEF payment that called this is not interrupted.
                clsFuncoes.LogSistema("Erro ao gravar resgate Dotz: " + ex.Message);
            }
        }
    }
}
