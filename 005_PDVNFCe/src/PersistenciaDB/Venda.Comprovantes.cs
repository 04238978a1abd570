/*
 * Partial class Venda that reads sale data through _CnDB.getReg and prints non-fiscal receipts: a
 * points-exchange receipt, a DermaClub PBM receipt and a receipt for a cancelled, unissued sale.
 * It also reads the PBM agreement payment value and the payment amounts of the current sale. The
 * company, branch and till come from the static values in Objetos.clsObjetos, and the sale code
 * comes from the static lngCdVd or a parameter. Every receipt follows the same sequence:
 * ImprimeCabecalho, one or more iECNF.ImprimeTexto blocks, then ImprimeRodape. The first step that
 * returns false makes the method return false at once, so whatever was already sent stays printed.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using PDVNFCe.Basicos;

namespace PDVNFCe.PersistenciaDB
{
    public partial class Venda
    {
        #region :: Atributos ::

        /// <summary>
        /// Database access used by every query here; getReg returns true when it fills the DataSet.
        /// Being readonly, it can only be assigned in an initializer or constructor.
        /// </summary>
        private readonly Conexao.clsDBConexao _CnDB;

        #endregion

        #region :: Propriedades ::

        /// <summary>
        /// Static, so one value is shared by every Venda instance. EmiteComprovanteTrocaPontos and
        /// BuscaValoresPagamentoVendaAtual select their sale with it.
        /// EmitiComprovanteCancelamentoVenda has a parameter of the same name that hides it inside
        /// that method.
        /// </summary>
        public static Int64 lngCdVd { get; set; }

        #endregion

        #region :: Métodos ::
        /// <summary>
        /// Joins the sale to its quote's payments through nr_orc = cd_orc and reads vlr_pagto for
        /// currency code 9. It returns 0 when no row is found and also when any exception is
        /// thrown, which is logged. Callers therefore cannot tell "no such payment" from an error.
        /// </summary>
        public double RetornaValorConvenioPbmPgtoTelevendas(int cd_emp, int cd_filial, Int64 cd_vd)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                DataSet ds = new DataSet();

                strSql.Append(" SELECT est_orc_pag.vlr_pagto ");
                strSql.Append(" FROM pdv_vd ");
                strSql.Append(" INNER JOIN est_orc_pag ON pdv_vd.nr_orc = est_orc_pag.cd_orc AND pdv_vd.cd_filial = est_orc_pag.cd_filial AND pdv_vd.cd_emp = est_orc_pag.cd_emp ");
                strSql.Append(" WHERE pdv_vd.cd_emp = " + cd_emp.ToString());
                strSql.Append(" AND pdv_vd.cd_filial = " + cd_filial.ToString());
                strSql.Append(" AND pdv_vd.cd_vd = " + cd_vd.ToString());
                strSql.Append(" AND est_orc_pag.cd_moeda = 9 ");

                if (_CnDB.getReg(ref ds, strSql, 1))
                {
                    // Only the first returned row is read, so further matching payment rows are
                    // ignored.
                    return ds.Tables[0].Rows[0]["vlr_pagto"].ToDouble();
                }
                return 0;
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema("Erro na rotina RetornaValorConvenioPbmPgtoTelevendas. " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// All three queries run before anything is printed. A missing sale, points total or item
        /// list shows a Critica message and returns false with nothing printed. Once printing
        /// starts, a failure leaves a partial receipt.
        /// </summary>
        public bool EmiteComprovanteTrocaPontos()
        {
            StringBuilder strCabecalho = new StringBuilder();
            StringBuilder strSql = new StringBuilder();
            DataSet dsPontos = new DataSet();
            DataSet dsItens = new DataSet();
            DataSet dsDadosCli = new DataSet();

            Basicos.clsFuncoes.LogSistema("Emitindo comprovante de troca de pontos.");

            // Customer data comes from the quote linked to the sale through pdv_vd_orc, so a sale
            // without that link fails here.
            strSql.Append(" SELECT pdv_vd.nr_cartao_marka, est_orc.nm_cli");
            strSql.Append(" FROM pdv_vd");
            strSql.Append("     INNER JOIN pdv_vd_orc");
            strSql.Append("         ON pdv_vd.cd_emp = pdv_vd_orc.cd_emp");
            strSql.Append("         AND pdv_vd.cd_filial = pdv_vd_orc.cd_filial");
            strSql.Append("         AND pdv_vd.cd_vd = pdv_vd_orc.cd_vd");
            strSql.Append("     INNER JOIN est_orc");
            strSql.Append("         ON pdv_vd_orc.cd_emp = est_orc.cd_emp");
            strSql.Append("         AND pdv_vd_orc.cd_filial = est_orc.cd_filial");
            strSql.Append("         AND pdv_vd_orc.cd_orc = est_orc.cd_orc");
            strSql.Append(" WHERE pdv_vd.cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND pdv_vd.cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString());
            strSql.Append(" AND pdv_vd.cd_vd = " + lngCdVd.ToString());

            if (!_CnDB.getReg(ref dsDadosCli, strSql, 1))
            {
                Basicos.clsFuncoes.Critica("Dados da venda não encontrada para a impressão do comprovante troca de pontos.");
                return false;
            }

            strSql.Clear();
            // An aggregate without GROUP BY yields exactly one row, and COALESCE turns the
            // empty-sale NULL into 0. For example, items with 50 points × qty 2 and 10 points ×
            // qty 1 give 110.
            strSql.Append(" SELECT coalesce(sum(qtde_ponto_fidel * qt_it),0) as qtde_ponto_fidel");
            strSql.Append(" FROM pdv_vd_it");
            strSql.Append(" WHERE cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString());
            strSql.Append(" AND cd_vd = " + lngCdVd.ToString());

            if (!_CnDB.getReg(ref dsPontos, strSql, 1))
            {
                Basicos.clsFuncoes.Critica("Problemas as buscar dados da Venda. \nComprovante de troca de pontos não pôde ser emitido.");
                return false;
            }

            strSql.Clear();
            // Lists each item with its product code, usual description and quantity for the body
            // of the receipt.
            strSql.Append(" SELECT est_prod.cd_prod, est_prod.ds_usual, pdv_vd_it.qt_it");
            strSql.Append(" FROM pdv_vd_it");
            strSql.Append("     INNER JOIN est_prod");
            strSql.Append("     ON pdv_vd_it.cd_emp = est_prod.cd_emp");
            strSql.Append("     AND pdv_vd_it.cd_prod = est_prod.cd_prod");
            strSql.Append(" WHERE pdv_vd_it.cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND pdv_vd_it.cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString());
            strSql.Append(" AND pdv_vd_it.cd_vd = " + lngCdVd.ToString());

            if (!_CnDB.getReg(ref dsItens, strSql, 1))
            {
                Basicos.clsFuncoes.Critica("Problemas as buscar dados dos itens trocados na Venda. \nComprovante de troca de pontos não pôde ser emitido.");
                return false;
            }

            if (!ECNFs.clsImpSoftwareBasico.ImprimeCabecalho())
            {
                return false;
            }

            strCabecalho.AppendLine();
            strCabecalho.AppendLine("COMPROVANTE DE TROCA DE PONTOS");
            strCabecalho.AppendLine();

            if (!Objetos.clsObjetos.iECNF.ImprimeTexto(strCabecalho.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Center))
            {
                return false;
            }

            strCabecalho.Clear();
            // Card number and customer name both come from the first row of the first query.
            strCabecalho.AppendFormat("NUMERO DO CARTAO: {0} \n", dsDadosCli.Tables[0].Rows[0]["nr_cartao_marka"].ToString());
            // The withdrawal time is the current date and time from GetDataHora, not the time of
            // the sale.
            strCabecalho.AppendFormat("DATA RETIRADA: {0} \n", Basicos.clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss"));
            strCabecalho.AppendFormat("CONFIRMO A TROCA DE {0} PONTO(S) \n", dsPontos.Tables[0].Rows[0]["qtde_ponto_fidel"].ToDouble().Formatar("N2"));
            strCabecalho.AppendLine("POR MERCADORIAS RELACIONADAS ABAIXO ");
            strCabecalho.AppendFormat("NA FARMACIA {0}", Objetos.clsObjetos.Filial.nm_fant);
            strCabecalho.AppendLine();
            // The separator width follows the printer's column count, so it matches any paper
            // width.
            strCabecalho.AppendLine(new string('-', Objetos.clsObjetos.iECNF.getQtdeColImpressora()));
            strCabecalho.AppendLine("CODIGO  DESCRICAO                   QTDE TROCADA");
            strCabecalho.AppendLine(new string('-', Objetos.clsObjetos.iECNF.getQtdeColImpressora()));

            if (!Objetos.clsObjetos.iECNF.ImprimeTexto(strCabecalho.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Left))
            {
                return false;
            }

            foreach (DataRow dr in dsItens.Tables[0].Rows)
            {
                strCabecalho.Clear();
                string strLinha = string.Empty;
                // Builds the CODIGO column: the code is padded to six digits, then spaces bring it
                // to 8 characters. For example, 123 becomes "000123" plus two spaces, which lines
                // up with the 8-character "CODIGO  " heading. Math.Max keeps the padding at zero
                // for codes longer than 8 digits.
                strLinha += dr["cd_prod"].ToLong().Formatar("000000");
                strLinha += new string(' ', Math.Max(0, 8 - strLinha.Length));
                // The description is cut to 27 characters. PreparaTextoRelGerencial then receives
                // the text, the quantity formatted as N2 and a space as the fill character to
                // build the printed line.
                strLinha += dr["ds_usual"].ToString().Left(27);
                strCabecalho.AppendLine(Basicos.clsFuncoes.PreparaTextoRelGerencial(strLinha, dr["qt_it"].ToDouble().Formatar("N2"), ' '));

                // Each item is sent in its own ImprimeTexto call. A failure midway stops the loop
                // with only the earlier items printed.
                if (!Objetos.clsObjetos.iECNF.ImprimeTexto(strCabecalho.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Left))
                {
                    return false;
                }
            }

            strCabecalho.Clear();
            strCabecalho.AppendLine(new string('-', Objetos.clsObjetos.iECNF.getQtdeColImpressora()));
            // The customer name closes the body, after the item list and a separator.
            strCabecalho.AppendLine("CLIENTE: " + dsDadosCli.Tables[0].Rows[0]["nm_cli"].ToString());

            if (!Objetos.clsObjetos.iECNF.ImprimeTexto(strCabecalho.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Left))
            {
                return false;
            }

            // This receipt calls ImprimeRodape with no arguments, unlike the DermaClub and
            // cancellation receipts.
            if (!ECNFs.clsImpSoftwareBasico.ImprimeRodape())
            {
                return false;
            }

            Basicos.clsFuncoes.LogSistema("Comprovante de troca de pontos emitido.");
            return true;
        }

        /// <summary>
        /// Reads no data from the database. It prints a centered title, then the msgPromocional
        /// text from the given finish-sale result, then the footer.
        /// </summary>
        public bool EmiteComprovanteDermaClub(ConcentradorPBM.FinalizarVendaRetorno finalizarVendaRetornoDermaClub = null)
        {
            StringBuilder strCabecalho = new StringBuilder();

            Basicos.clsFuncoes.LogSistema("Emitindo comprovante de pbm dermaclub.");

            if (!ECNFs.clsImpSoftwareBasico.ImprimeCabecalho())
            {
                return false;
            }

            strCabecalho.AppendLine();
            strCabecalho.AppendLine("COMPROVANTE DE PBM DERMACLUB");
            strCabecalho.AppendLine();

            if (!Objetos.clsObjetos.iECNF.ImprimeTexto(strCabecalho.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Center))
            {
                return false;
            }

            strCabecalho.Clear();
            strCabecalho.AppendFormat(finalizarVendaRetornoDermaClub.msgPromocional);
            strCabecalho.AppendLine();
           
            if (!Objetos.clsObjetos.iECNF.ImprimeTexto(strCabecalho.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Left))
            {
                return false;
            }

            // The footer is requested with the named argument DocumentoFiscal set to true.
            if (!ECNFs.clsImpSoftwareBasico.ImprimeRodape(DocumentoFiscal: true))
            {
                return false;
            }
            Basicos.clsFuncoes.LogSistema("Comprovante de pbm dermaclub.");
            return true;
        }

        /// <summary>
        /// Prints a cancellation receipt for a sale that was not issued, using the parameters
        /// rather than the static sale code. Objetos.clsObjetos.intNrCoo holds nrecf from before
        /// the header until just before the footer. Every early return and the catch leave it
        /// holding nrecf, because only the success path resets it to 0.
        /// </summary>
        public bool EmitiComprovanteCancelamentoVenda(long nrecf, string serie, long usuarioCancel, long lngCdVd)
        {
            try
            {
                StringBuilder comprovante = new StringBuilder();
                StringBuilder strSql = new StringBuilder("");
                DataSet ds = new DataSet();

                // ToInt32 narrows the long receipt number to fit intNrCoo.
                Objetos.clsObjetos.intNrCoo = nrecf.ToInt32();

                if (!PDVNFCe.ECNFs.clsImpSoftwareBasico.ImprimeCabecalho())
                {
                    return false;
                }

                comprovante.AppendLine("COMPROVANTE CANCELAMENTO VENDA NAO EMITIDA");
                if (!PDVNFCe.Objetos.clsObjetos.iECNF.ImprimeTexto(comprovante.ToString(), PDVNFCe.Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, PDVNFCe.Objetos.enumImpTextAlign.Center))
                {
                    return false;
                }

                // Items are listed only when this parameter is on. If the query finds nothing, the
                // item section is skipped and the receipt continues without it.
                if (Objetos.clsParametros.IMPRIMIR_ITENS_CANCELADOS_CUPOM)
                {
                    // The LEFT JOIN keeps items whose product has no sales unit; their ds_un is
                    // then printed as an empty string.
                    strSql.Append(" SELECT pdv_vd_it.cd_barras, pdv_vd_it.cd_it, est_prod.ds_prod, est_prod_un_med.ds_un, qt_it, pdv_vd_it.vlr_it,");
                    strSql.Append("     pdv_vd_it.vlr_desc_it, pdv_vd_it.vlr_liq_it, pdv_vd_it.vlr_desc_tot_rat");
                    strSql.Append(" FROM pdv_vd_it");
                    strSql.Append("     INNER JOIN est_prod");
                    strSql.Append("         ON pdv_vd_it.cd_emp = est_prod.cd_emp");
                    strSql.Append("         AND pdv_vd_it.cd_prod = est_prod.cd_prod");
                    strSql.Append("     LEFT JOIN est_prod_un_med");
                    strSql.Append("         ON est_prod.cd_emp = est_prod_un_med.cd_emp");
                    strSql.Append("         AND est_prod.cd_un_vd = est_prod_un_med.cd_ctr_un");
                    strSql.Append(" WHERE pdv_vd_it.cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
                    strSql.Append(" AND pdv_vd_it.cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString());
                    strSql.Append(" AND pdv_vd_it.cd_vd = " + lngCdVd.ToString());
                    // Ordered by item number, so the lines print in the order the items were
                    // entered.
                    strSql.Append(" ORDER BY pdv_vd_it.cd_it");

                    if (_CnDB.getReg(ref ds, strSql, 1))
                    {
                        comprovante.Clear();
                        comprovante.AppendLine(new string('-', Objetos.clsObjetos.iECNF.getQtdeColImpressora()));
                        comprovante.AppendLine("It. Codigo Descricao Qtde Un Vl.Unit Desc Vl.Tot");
                        comprovante.Append(new string('-', Objetos.clsObjetos.iECNF.getQtdeColImpressora()));

                        if (!Objetos.clsObjetos.iECNF.ImprimeTexto(comprovante.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Left))
                        {
                            return false;
                        }

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            comprovante.Clear();
                            // Each item takes two printed lines. The first holds a 3-digit item
                            // number, a 14-digit barcode and a description cut to 29 characters.
                            comprovante.Append(dr["cd_it"].ToInt32().Formatar("000") + " ");
                            comprovante.Append(dr["cd_barras"].ToLong().Formatar("00000000000000") + " ");
                            comprovante.AppendLine(dr["ds_prod"].ToString().Left(29));
                            // The second line starts after 15 spaces with quantity, unit, " X "
                            // and unit price. Next comes a discount that adds the item discount to
                            // the share of the total discount apportioned to the item, rounded to
                            // 2 places. For example, 0.50 + 0.25 prints 0.75, followed by the net
                            // value vlr_liq_it.
                            string linhaProd = new string(' ', 15);
                            linhaProd += "" + dr["qt_it"].ToDouble().Formatar("N2") + " ";
                            linhaProd += "" + dr["ds_un"].ToString() + " X ";
                            linhaProd += "" + dr["vlr_it"].ToDouble().Formatar("N2") + " ";
                            linhaProd += Math.Round((dr["vlr_desc_it"].ToDouble() + dr["vlr_desc_tot_rat"].ToDouble()), 2).Formatar("N2");

                            comprovante.Append(Basicos.clsFuncoes.PreparaTextoRelGerencial(linhaProd, dr["vlr_liq_it"].ToDouble().Formatar("N2"), ' '));

                            if (!Objetos.clsObjetos.iECNF.ImprimeTexto(comprovante.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Left))
                            {
                                return false;
                            }
                        }
                    }
                }

                comprovante.Clear();
                comprovante.AppendLine();

                // The series and cancelled sale number are printed only for a positive nrecf. With
                // 0 the receipt shows just the user and the date.
                if (nrecf > 0)
                {
                    comprovante.AppendFormat("Serie: " + serie + "\n");
                    comprovante.AppendFormat("Numero da Venda Cancelada: " + nrecf + "\n");
                }

                comprovante.AppendFormat("Cod. Usuario Cancelamento : " + usuarioCancel + "\n");
                // The cancellation time is the current date and time when the receipt is printed.
                comprovante.AppendFormat("Data Cancelamento: " + Basicos.clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss"));
                comprovante.AppendLine();

                if (!Objetos.clsObjetos.iECNF.ImprimeTexto(comprovante.ToString(), Objetos.enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, Objetos.enumImpTextAlign.Left))
                {
                    return false;
                }

                // Reset before the footer, so the footer is printed with intNrCoo at 0.
                Objetos.clsObjetos.intNrCoo = 0;
                if (!ECNFs.clsImpSoftwareBasico.ImprimeRodape(true))
                {
                    return false;
                }

                Basicos.clsFuncoes.LogSistema("CANCELAMENTO DE VENDA EMITIDO COM SUCESSO.");

                return true;
            }
            catch (Exception erro)
            {
                // Any exception shows a Critica message to the user, instead of only logging it,
                // and returns false.
                Basicos.clsFuncoes.Critica("Erro ao imprimir o comprovante de cancelamento. \nErro: " + erro.Message);
                return false;
            }
        }

        /// <summary>
        /// Fills the DataSet passed by reference and returns that same DataSet, or null when getReg
        /// finds nothing. The sale is matched on company, branch, till (intNrCaixa) and the static
        /// lngCdVd. The LEFT JOINs keep a sale without a TEF record, with TP_ADM defaulting to -1
        /// through COALESCE. A sale with several TEF records returns one row per record, each
        /// repeating the sale's amounts.
        /// </summary>
        public DataSet BuscaValoresPagamentoVendaAtual(ref DataSet ds)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@"SELECT 
                                PDV_VD.CD_EMP,
			                    PDV_VD.CD_FILIAL,
			                    PDV_VD.CD_VD,
			                    PDV_VD.ORIG_ORC,
			                    PDV_VD.NR_ORC,
			                    PDV_VD.NR_PED_TELEVD,
			                    PDV_VD.ST_VD,
                                COALESCE(ADM.TP_ADM, -1) TP_ADM,
			                    PDV_VD.VLR_CARTAO,
                                PDV_VD.VLR_DINH,
                                PDV_VD.VLR_DUP,
                                PDV_VD.VLR_NCC,
                                PDV_VD.VLR_CONV,
			                    PDV_VD.VLR_CONV_PBM,
                                PDV_VD.VLR_TICKETS,
                                PDV_VD.VLR_TROCO
                         FROM PDV_VD 
                              LEFT JOIN PDV_VD_TEF TEF ON PDV_VD.CD_EMP = TEF.CD_EMP
                                                           AND PDV_VD.CD_FILIAL = TEF.CD_FILIAL
                                                           AND PDV_VD.CD_VD = TEF.CD_VD
                              LEFT JOIN RC_ADM_CARTAO ADM ON TEF.CD_EMP = ADM.CD_EMP
                                                             AND TEF.CD_ADM_CARTAO = ADM.CD_ADM_CARTAO

                         WHERE      PDV_VD.CD_EMP = {0}
                                AND PDV_VD.CD_FILIAL = {1}
                                AND PDV_VD.CD_CX = {2}
                                AND PDV_VD.CD_VD = {3}
                               -- AND RC_ADM_CARTAO.TP_ADM = 6", Objetos.clsObjetos.intCdEmp,
                            Objetos.clsObjetos.intCdFilial,
                            Objetos.clsObjetos.intNrCaixa,
                            lngCdVd);

            // When the query fails or matches no sale, callers get null.
            if (!_CnDB.getReg(ref ds, strSql, 1))
            {
                return null;
            }

            return ds;
        }
        #endregion
    }
}
