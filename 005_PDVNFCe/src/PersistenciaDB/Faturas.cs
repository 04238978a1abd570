/*
 * Prints the debit-authorization receipt for a sale paid in installments, and looks up installment
 * settlements through the web service. MontaComprovanteRecebimentoCrediario reads the sale's
 * installment rows from v_pdv_vd_cred and its items from v_pdv_vd_cred_produtos. It builds each
 * copy of the receipt in a StringBuilder sized to the printer's column count and sends it to
 * clsObjetos.iECNF in several ImprimeTexto calls, followed by a footer. On a reprint the sale
 * comes from the arguments; otherwise it comes from the static current sale and the cash-movement
 * date. The two lookup methods run stored procedures through clsObjetos.WsOrc and hand back the
 * DataSet only when the call succeeds.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using System;
using System.Text;

namespace PDVNFCe.PersistenciaDB
{
    public class Faturas
    {
        /// <summary>
        /// Returns true only when every copy and its footer print. A false from any query or print
        /// call returns at once, so copies already printed stay printed. cdVd and data are read
        /// only when ReimpCompCre is true.
        /// </summary>
        public bool MontaComprovanteRecebimentoCrediario(bool ReimpCompCre = false, long cdVd = 0, string data = "")
        {
            System.Data.DataSet rs = new System.Data.DataSet();
            StringBuilder strSql = new StringBuilder();
            int iqtParc = 0;
            try
            {
                rs.Clear();
                strSql.Clear();

                strSql.Append(" SELECT v_pdv_vd_cred.*");
                strSql.Append(" FROM v_pdv_vd_cred");
                strSql.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());
                
                // The filter is company, sale code, sale date and cash register. A reprint uses
                // the given code and date; a normal print uses Venda.lngCdVd and
                // MovimentoCaixa.sDtMovimento.
                if (ReimpCompCre)
                {
                    strSql.Append(" AND CD_VD = " + cdVd.ToString());
                    strSql.Append(" AND DT_VD = " + data.PreparaData());
                }
                else
                {
                    strSql.Append(" AND CD_VD = " + Venda.lngCdVd.ToString());
                    strSql.Append(" AND DT_VD = " + MovimentoCaixa.sDtMovimento.PreparaData());
                }

                strSql.Append(" AND CD_CX = " + clsObjetos.intNrCaixa.ToString());

                // A failed query returns false with no message, unlike the exception path below.
                if (!clsObjetos.CN.getReg(ref rs, strSql))
                {
                    return false;
                }

                // Each row of this view carries one installment (CD_PARC, dt_parc, vl_parc).
                // Header fields such as the client, the invoice number and the print mode are read
                // from the first row.
                System.Data.DataRow dr = rs.Tables[0].Rows[0];

                iqtParc = dr["QT_PARC"].ToInt32();

                // When TP_IMPRESSAO is 1, one receipt is printed per installment; for example,
                // QT_PARC 3 gives three copies. Any other value prints a single receipt listing
                // every installment.
                var cont = dr["TP_IMPRESSAO"].ToInt32() == 1 ? iqtParc : 1;

                for (int i = 0; i < cont; i++)
                {
                    StringBuilder linhaImpressao = new StringBuilder();
                    CadastrosBasicos dadosPDV = new CadastrosBasicos(clsObjetos.CN);

                    string parcela = string.Empty;
                    string vlTotParcelaFormatado = string.Empty;
                    string dataVencimento = string.Empty;
                    // vlTotImpresso is declared inside the loop, so the total restarts at zero for
                    // each copy.
                    double vlTotImpresso = 0.00;
                    int codParc = 0;

                    linhaImpressao.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    if (!clsObjetos.iECNF.ImprimeTexto(linhaImpressao.ToString()))
                        return false;

                    linhaImpressao.Clear();
                    linhaImpressao.AppendLine(new string(' ', 6) + "AUTORIZACAO DE DEBITO");

                    if (!clsObjetos.iECNF.ImprimeTexto(linhaImpressao.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 1, 1))
                        return false;

                    linhaImpressao.Clear();

                    var msgVenda = dr["MSG_VENDA_CREDIARIO"].ToString();
                    if (!string.IsNullOrEmpty(msgVenda))
                    {
                        linhaImpressao.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                        linhaImpressao.AppendLine(msgVenda);
                    }

                    linhaImpressao.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    linhaImpressao.AppendLine(new string(' ', 16) + "PRODUTOS DA VENDA");
                    linhaImpressao.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    // The product query runs again for every copy, so each copy lists the full
                    // item list.
                    System.Data.DataSet rsProd = new System.Data.DataSet();
                    strSql.Clear();

                    strSql.Append(" SELECT v_pdv_vd_cred_produtos.*");
                    strSql.Append(" FROM v_pdv_vd_cred_produtos");
                    strSql.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());

                    if (ReimpCompCre)
                    {
                        strSql.Append(" AND CD_VD = " + cdVd.ToString());
                        strSql.Append(" AND DT_VD = " + data.PreparaData());
                    }
                    else
                    {
                        strSql.Append(" AND CD_VD = " + Venda.lngCdVd.ToString());
                        strSql.Append(" AND DT_VD = " + MovimentoCaixa.sDtMovimento.PreparaData());
                    }

                    strSql.Append(" AND CD_CX = " + clsObjetos.intNrCaixa.ToString());

                    if (!clsObjetos.CN.getReg(ref rsProd, strSql))
                    {
                        return false;
                    }

                    string sLinha = string.Empty;
                    double dblVl = 0.00;

                    foreach (System.Data.DataRow dr1 in rsProd.Tables[0].Rows)
                    {
                        sLinha = string.Empty;
                        dblVl = 0.00;

                        // Items with the cancel-previous-sequence status or the surcharge status
                        // are left off the receipt.
                        if (dr1["ST_IT"].ToInt32() != Objetos.enumStIt.StCancelaSeqAnt.GetHashCode()
                            && dr1["ST_IT"].ToInt32() != Objetos.enumStIt.StAcrescimo.GetHashCode())
                        {
                            // With IMP_COD_BARRA_NFCE set, the EAN is followed directly by the
                            // description cut to 23 characters. Otherwise the product code is
                            // zero-padded to six digits, then a space, then the description cut to
                            // 13 characters.
                            if (Objetos.clsParametros.IMP_COD_BARRA_NFCE)
                            {
                                sLinha += dr1["ean"].ToString();
                                sLinha = sLinha + dr1["ds_prod"].ToString().Left(23) + " ";
                            }
                            else
                            {
                                sLinha += dr1["cd_prod"].ToInt32().Formatar("000000") + " ";
                                sLinha = sLinha + dr1["ds_prod"].ToString().Left(13) + " ";
                            }
                           
                            // Right-aligns the quantity in six columns. A formatted quantity of
                            // four characters gets two leading spaces.
                            if (dr1["qt_it"].ToDouble().Formatar().Length < 6)
                            {
                                sLinha = sLinha + new string(' ', 6 - dr1["qt_it"].ToDouble().Formatar().Length) + dr1["qt_it"].ToDouble().Formatar();
                            }
                            else
                            {
                                sLinha += dr1["qt_it"].ToDouble().Formatar();
                            }

                            if (dr1["vlr_liq_it"].ToDouble().Formatar().Length < 8)
                            {
                                dblVl = dr1["vlr_liq_it"].ToDouble();
                            }
                            else
                            {
                                dblVl = dr1["vlr_liq_it"].ToDouble();
                            }

                            // A formatted value shorter than 8 characters is padded on the left to
                            // 10 columns. For example, a 6-character value gets 4 spaces. A value
                            // of 8 or more characters is appended as it is.
                            if (dblVl.Formatar().Length < 8)
                            {
                                sLinha = sLinha + new string(' ', 10 - dblVl.Formatar().Length) + dblVl.Formatar();
                            }
                            else
                            {
                                sLinha += dblVl.Formatar();
                            }

                            // Pads the line with spaces up to the printer's column count. Longer
                            // lines are left as they are.
                            if (sLinha.Length < clsObjetos.iECNF.getQtdeColImpressora())
                            {
                                sLinha += new string(' ', (clsObjetos.iECNF.getQtdeColImpressora() - sLinha.Length));
                            }

                            linhaImpressao.AppendLine(sLinha);
                        }
                    }
                    
                    linhaImpressao.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    linhaImpressao.AppendLine(new string(' ', 16) + "NUMERO DO TITULO");
                    linhaImpressao.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    linhaImpressao.AppendLine(new string(' ', 8) + dr["nr_fatura"].ToString());
                    linhaImpressao.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    linhaImpressao.AppendLine("Parcela" + new string(' ', 10) + "Data Venc." + new string(' ', 11) + "Valor (R$)");
                    // In single-receipt mode every installment row is listed, followed by the sum
                    // of all installment values.
                    if (!(dr["TP_IMPRESSAO"].ToInt32() == 1))
                    {
                        foreach (System.Data.DataRow dr2 in rs.Tables[0].Rows)
                        {
                            codParc = dr2["CD_PARC"].ToInt32();
                            dataVencimento = dr2["dt_parc"].ToDate().FormatarData("dd/MM/yyyy");
                            parcela = codParc.Formatar("00") + " de " + iqtParc.Formatar("00");
                            vlTotParcelaFormatado = Convert.ToDouble(dr2["vl_parc"].ToDouble()).Formatar();

                            // Each installment is rounded to two decimals before it is added. For
                            // example, 33.333 and 33.337 add up to 33.33 + 33.34 = 66.67.
                            vlTotImpresso += Math.Round(dr2["vl_parc"].ToDouble(), 2);

                            linhaImpressao.AppendLine(parcela + new string(' ', 10) + dataVencimento + new string(' ', 14) + vlTotParcelaFormatado);
                        }
                        linhaImpressao.AppendLine("Total da(s) parcela(s): " + new string(' ', 15) + "R$: " + Convert.ToDouble(vlTotImpresso).Formatar());
                        linhaImpressao.AppendLine(" ");
                    }
                    else
                    {
                        // In per-copy mode, copy i shows only row i of the first query. This needs
                        // at least QT_PARC rows there, and the printed total is that one
                        // installment.
                        System.Data.DataRow dr2 = rs.Tables[0].Rows[i];
                        codParc = dr2["CD_PARC"].ToInt32();
                        dataVencimento = dr2["dt_parc"].ToDate().FormatarData("dd/MM/yyyy");
                        parcela = codParc.Formatar("00") + " de " + iqtParc.Formatar("00");
                        vlTotParcelaFormatado = Convert.ToDouble(dr2["vl_parc"].ToDouble()).Formatar();

                        vlTotImpresso += Math.Round(dr2["vl_parc"].ToDouble(), 2);

                        linhaImpressao.AppendLine(parcela + new string(' ', 10) + dataVencimento + new string(' ', 14) + vlTotParcelaFormatado);
                    }

                    linhaImpressao.AppendLine("CLI : " + dr["CD_CLI"].ToString().Formatar("00000000") + " " + dr["RZ_CLI"].ToString());
                    linhaImpressao.AppendLine("CPF : " + dr["CGC_CPF"].ToString());
                    linhaImpressao.AppendLine(" ");
                    linhaImpressao.AppendLine(" ");
                    linhaImpressao.AppendLine(new string('_', clsObjetos.iECNF.getQtdeColImpressora()));
                    linhaImpressao.AppendLine(new string(' ', 16) + "   ASSINATURA     ");
                    linhaImpressao.AppendLine(" ");
                    linhaImpressao.AppendLine(new string(' ', 8) + "Autorizo o debito em minha conta");
                    linhaImpressao.AppendLine(new string(' ', 11) + "do valor acima descrito");
                    linhaImpressao.AppendLine("");

                    // The total is printed again under the signature block, using the same running
                    // sum built above.
                    linhaImpressao.AppendLine("Total da(s) parcela(s): " + new string(' ', 15) + "R$:" + Convert.ToDouble(vlTotImpresso).Formatar());

                    if (dr["nm_comprador"].ToString() != "")
                    {
                        linhaImpressao.AppendLine("COMPRADOR:" + dr["nm_comprador"].ToString());
                    }

                    linhaImpressao.AppendLine(new string('.', clsObjetos.iECNF.getQtdeColImpressora()));

                    if (!clsObjetos.iECNF.ImprimeTexto(linhaImpressao.ToString()))
                        return false;

                    // The footer is printed after each copy using the sale's nr_ecf. If it fails,
                    // the remaining copies are not printed.
                    if (!clsImpSoftwareBasico.ImprimeRodape(true, false, dr["nr_ecf"].ToLong()))
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception shows a message to the operator, logs the full exception text and
                // returns false.
                clsFuncoes.Critica("Não foi possivel montar comprovante de recebimento crediario.");
                clsFuncoes.LogSistema(e.ToString(), false, false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false without querying when opcaoselecionada is not a whole number.
        /// objlistarecebimento is replaced only when the web service call succeeds.
        /// </summary>
        public bool getConsultaRecebimentoOnline(ref System.Data.DataSet objlistarecebimento, string codpagamento, string opcaoselecionada)
        {
            StringBuilder sql = new StringBuilder();
            System.Data.DataSet rs = new System.Data.DataSet();

            if (!long.TryParse(opcaoselecionada, out long opcao))
            {
                return false;
            }

            sql.Append("EXECUTE P_LOCALIZA_BAIXA");
            // A null codpagamento becomes an empty string, and each single quote is doubled so the
            // value stays one SQL literal. For example, A'B becomes 'A''B', followed by a comma
            // and the option number.
            sql.Append("'" + (codpagamento ?? string.Empty).Replace("'", "''") + "'," + opcao.ToString());

            if (!clsObjetos.WsOrc.getConsultaSql(ref rs, sql))
            {
                return false;
            }

            objlistarecebimento = rs;

            return true;
        }

        /// <summary>
        /// Sends the client code to P_LOCALIZA_BAIXA_CLIENTE through the web service.
        /// objlistarecebimento changes only when the call succeeds.
        /// </summary>
        public bool getConsultaRecebimentoOnlineFaturasClientes(ref System.Data.DataSet objlistarecebimento, long cdCli)
        {
            StringBuilder sql = new StringBuilder();
            System.Data.DataSet rs = new System.Data.DataSet();

            sql.Append("EXECUTE P_LOCALIZA_BAIXA_CLIENTE ");
            // cdCli is appended as a number, so no quoting is needed after the trailing space of
            // the procedure name.
            sql.Append(cdCli);

            if (!clsObjetos.WsOrc.getConsultaSql(ref rs, sql))
            {
                return false;
            }

            objlistarecebimento = rs;

            return true;
        }
    }
}
