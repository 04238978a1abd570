using System;
using System.Data;
using System.Text;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    public partial class CupomNaoFiscal
    {
        /// <summary>
        /// Prints the provisional service receipt (RPS) of the sale, one per EST_RPS linked to its
        /// items through PDV_VD_IT_EST_RPS; bln_mostrar_imp adds the approximate taxes line.
        /// False when the sale has no RPS or printing fails.
        /// </summary>
        public bool GerarImpressaoRPS(long lngCdVd, bool bln_mostrar_imp = false)
        {
            DataSet dsRps = new DataSet();
            DataSet dsItens = new DataSet();
            StringBuilder strSql = new StringBuilder();
            // The printer's column count sets the separator width and the right alignment of the
            // total line.
            int intCol = clsObjetos.iECNF.getQtdeColImpressora();
            string strLinha = new string('-', intCol);
            Usuario objUsu = new Usuario(clsObjetos.CN);
            bool blnRet = false;

            strSql.Append("SELECT DISTINCT r.id, r.num_rps, r.serie_rps, r.dt_emis, r.vlr_servicos, r.vlr_aprox_imposto, r.perc_alq_aprox_imposto");
            strSql.Append(" FROM est_rps r INNER JOIN pdv_vd_it_est_rps v ON v.id = r.id");
            strSql.Append(" WHERE v.cd_emp = @cd_emp AND v.cd_filial = @cd_filial AND v.cd_vd = @cd_vd ORDER BY r.id");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                new NpgsqlParameter("cd_vd", lngCdVd)
            };

            // Nothing is printed when this lookup fails.
            if (!clsObjetos.CN.getReg(ref dsRps, strSql, parametros, 1))
                return false;

            foreach (DataRow drRps in dsRps.Tables[0].Rows)
            {
                // strSql is reused for every RPS, so it is cleared before the item query is built.
                strSql.Clear();
                strSql.Append("SELECT desc_servico, item_lista_servico, qtd_serv, vlr_unitario, vlr_desconto, vlr_total FROM est_rps_it");
                strSql.Append(" WHERE rps_id = @rps_id ORDER BY id");
                // An RPS whose items can't be read is skipped; the other RPS of the sale still
                // print.
                if (!clsObjetos.CN.getReg(ref dsItens, strSql, new[] { new NpgsqlParameter("rps_id", drRps["id"].ToLong()) }, 1))
                    continue;

                StringBuilder sb = new StringBuilder();
                sb.AppendLine(clsObjetos.Filial.rz_filial.Trim());
                sb.AppendLine("CNPJ: " + clsFuncoes.MascaraCNPJCPF(clsObjetos.Filial.cgc) + " IM: " + clsObjetos.Filial.insc_muni);
                sb.AppendLine(clsObjetos.Filial.end_filial + " " + clsObjetos.Filial.bairro);
                sb.AppendLine(strLinha);
                sb.AppendLine("RECIBO PROVISÓRIO DE SERVIÇOS");
                sb.AppendLine("RPS: " + drRps["num_rps"] + " Série: " + drRps["serie_rps"]);
                // The seller shown is the operator of the current cash movement, not a value
                // stored on the RPS.
                sb.AppendLine(string.Format("Vendedor: {0} - {1}", MovimentoCaixa.lngCdUsu, objUsu.GetNomeOperador(MovimentoCaixa.lngCdUsu, 1)));
                sb.AppendLine("EMISSÃO: " + drRps["dt_emis"].FormatarData("dd/MM/yyyy HH:mm"));
                sb.AppendLine(strLinha);
                sb.AppendLine("DESCRIÇÃO " + new string(' ', 10) + "|VLR BRT |DESCTO |VLR SERV");

                foreach (DataRow drIt in dsItens.Tables[0].Rows)
                {
                    // Each column is padded and then cut to a fixed width: description 21
                    // characters, gross and discount 8 each, one space between. An amount of 9 or
                    // more characters, such as 123456.78, prints as "123456.7".
                    sb.AppendLine(drIt["desc_servico"].ToString().PadRight(21, ' ').Substring(0, 21) + " " +
                        drIt["vlr_unitario"].ToDouble().ToString("0.00").PadRight(8, ' ').Substring(0, 8) + " " +
                        drIt["vlr_desconto"].ToDouble().ToString("0.00").PadRight(8, ' ').Substring(0, 8) + " " +
                        drIt["vlr_total"].ToDouble().ToString("0.00"));
                    sb.AppendLine("  Qtde: " + drIt["qtd_serv"] + "  Atividade: " + FormatarNumeroAtividade(drIt["item_lista_servico"].ToString()));
                }

                sb.AppendLine(strLinha);
                // PadLeft right-aligns the total to the printer width. It never shortens the text,
                // so a total longer than intCol is printed as is.
                sb.AppendLine(("Total     " + drRps["vlr_servicos"].ToDouble().ToString("0.00")).PadLeft(intCol, ' '));
                if (bln_mostrar_imp)
                    sb.AppendLine(string.Format("Val. aprox. tributos R$ {0} ({1}%)", drRps["vlr_aprox_imposto"].ToDouble().Formatar("N2"), drRps["perc_alq_aprox_imposto"].ToDouble().Formatar("N2")));
                sb.AppendLine(strLinha);

                // A print failure stops at once and returns false, even if earlier RPS were
                // already printed. The paper is cut only after a successful print.
                if (!clsObjetos.iECNF.ImprimeTexto(sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false))
                    return false;
                clsObjetos.iECNF.AcionaCortePapel(enumImpTpCortePapel.TpCorteParcial);
                // Becomes true once at least one RPS has printed, so a sale whose RPS were all
                // skipped returns false.
                blnRet = true;
            }

            return blnRet;
        }
    }
}
