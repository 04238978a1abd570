/*
 * Prints the customer receipt for an electronic fiscal coupon issued through SAT, using data for
 * one sale read from the v_nfce_env view. That view returns one row per normal-status item, and
 * the sale-level columns are read from the first row. EmiteSAT sends each block of text, the
 * barcode and the QR code to clsObjetos.iECNF in order, and it stops with false at the first call
 * that fails. Any exception is logged and also turns into false. After the footer prints, the
 * sale's st_imp is set to stEmitido through PersistenciaDB.Venda. utilizaOpenCashBack only decides
 * whether the vlr_ncc payment line is labelled CASHBACK or NCC.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using System.Security.Cryptography;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Returns true only when the PDV_VD_OPENCASHBACK row for the current company, branch and
        /// sale has cashback_utilizado above zero. The sale id comes from the static
        /// PersistenciaDB.Venda.lngCdVd and the query runs on clsObjetos.CN, not on the sale id or
        /// connection that EmiteSAT receives. When no row is found it returns false, so a sale
        /// without a cashback record is treated as a plain NCC payment.
        /// </summary>
        public Boolean utilizaOpenCashBack()
        {
            StringBuilder Sb = new StringBuilder();
            DataSet Ds = new DataSet();

            Sb.Append(" SELECT cashback_utilizado");
            Sb.Append(" FROM PDV_VD_OPENCASHBACK");
            Sb.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            Sb.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            Sb.Append(" AND cd_vd = " + PersistenciaDB.Venda.lngCdVd.ToString());

            if (clsObjetos.CN.getReg(ref Ds, Sb, 1))
            {
                // Only the first returned row is checked, so one positive value is enough to
                // return true.
                if (PDVNFCe.Basicos.ExtensionMethods.ToDouble(Ds.Tables[0].Rows[0]["cashback_utilizado"]) > 0)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Prints the SAT receipt for sale _lngCdVd and returns true when printing finished, or
        /// when the user chose not to print. ReimpressaoCred is never read or written here.
        /// Reimpressaoconv with intNrCaixaConv selects the sale from another register instead of
        /// clsObjetos.intNrCaixa. ReimpressaoDANFE skips the print prompt and adds a reprint
        /// banner.
        /// </summary>
        private bool EmiteSAT(ref bool ReimpressaoCred, Int64 _lngCdVd, bool Reimpressaoconv = false, Int32 intNrCaixaConv = 0,
            bool ReimpressaoDANFE = false)
        {
            try
            {
                var Sb = new StringBuilder();
                var Sb2 = new StringBuilder();
                var Ds = new DataSet();
                var strCliente = string.Empty;

                // The optional prompt is only shown on a first print. A reprint always goes ahead
                // without asking.
                if (!ReimpressaoDANFE)
                {
                    if (clsParametros.FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE)
                    {
                        if (clsFuncoes.Pergunta("Deseja realizar a impressão do DANFE da NFCe?", false) ==
                            DialogResult.No)
                        {
                            // Declining the print counts as success, so callers do not treat it as
                            // an error, and the sale's print status is left unchanged.
                            return true;
                        }
                    }
                }

                // In offline contingency the receipt prints only if the ImpContingOffLine setting
                // is enabled. Otherwise the method logs the reason and returns false before any
                // database or printer work.
                if (bContingOffLine &&
                    !clsFuncoes.GetConfig("ParametrosCaixa", "ImpContingOffLine", false).ToBool())
                {
                    clsFuncoes.LogSistema("Contingencia offline, impressão do DANFE não habilitada.", false, false);
                    return false;
                }

                // dblTotDesc collects the rounded per-item discounts while the item loop runs. The
                // three tax values are filled later from the first row.
                double dblTotDesc = 0;
                double dblVlrImp = 0;
                double dblVlrEst = 0;
                double dblVlrMun = 0;
                var strFonteIBPT = string.Empty;

                Sb2.Clear();
                Sb2.Append(" SELECT nr_ecf, dt_vd, cd_cli, cgc_cpf, nm_cli, vlr_dinh, vlr_chqs, vlr_cartao,vlr_qr_beltaro,");
                Sb2.Append("     vlr_crediario, vlr_conv, vlr_dup, vlr_tickets, vlr_ncc, vlr_conv_pbm,");
                Sb2.Append("     vlr_desc, vlr_to_bruto_it, vlr_to_liq_it, vlr_to_liq_vd, ean, cd_it,");
                Sb2.Append("     cd_prod, ds_prod, ncm_prod, cd_un_vd, qt_it, vlr_it, vlr_tot_it, vlr_desc_it,");
                Sb2.Append("     cd_trib_fc, tipo_imposto, tx_icms_it, vlr_liq_it, cd_nf_serie, cd_vend,");
                Sb2.Append("     vlr_imposto, vlr_imposto_uf, vlr_imposto_mun, vlr_desc_tot_rat,xml_nfce, ");
                Sb2.Append("     inf_cpl_nfce, homolog_nfce, url_danfe_nfce, chv_nfce, aut_nfce, sts_pend, ds_motivo, dt_emi,vlr_troco,nr_mfe,end_cli");
                Sb2.Append(" FROM v_nfce_env");
                Sb2.Append(" WHERE v_nfce_env.cd_emp = " + clsObjetos.intCdEmp);
                Sb2.Append(" AND v_nfce_env.cd_filial = " + clsObjetos.intCdFilial);

                if (Reimpressaoconv)
                {
                    Sb2.Append(" AND v_nfce_env.cd_cx = " + intNrCaixaConv.ToString());
                }
                else
                {
                    Sb2.Append(" AND v_nfce_env.cd_cx = " + clsObjetos.intNrCaixa);
                }

                Sb2.Append(" AND v_nfce_env.cd_vd = " + _lngCdVd);
                // An enum's GetHashCode gives its underlying value, so only items in normal status
                // are listed, and cancelled items add nothing to the item count or the discount.
                Sb2.Append(" AND v_nfce_env.st_it = " + enumStProdVd.stNormal.GetHashCode());
                // Ordering by cd_it keeps the receipt lines in the order the items were entered.
                Sb2.Append(" ORDER BY v_nfce_env.cd_it");

                // The sale is not found when no normal-status item exists for this company,
                // branch, register and sale. In that case the user is warned and nothing is
                // printed.
                if (!_CnDB.getReg(ref Ds, Sb2, 1))
                {
                    clsFuncoes.Critica("Dados da venda não encontrados para Emissao do Danfe MFE.");
                    return false;
                }

                // Stores the SAT number in the shared clsObjetos.intNrCoo before printing starts,
                // so it is set even when a later printer call fails.
                clsObjetos.intNrCoo = Ds.Tables[0].Rows[0]["nr_mfe"].ToInt32();

                // Totals, payment values, customer and fiscal fields repeat on every item row, so
                // the first row serves as the sale header.
                DataRow dr = Ds.Tables[0].Rows[0];
                #region imprimir cabecalho

                // The company header always prints first. If it fails, the whole receipt stops
                // before any coupon text is sent.
                if (!clsImpSoftwareBasico.ImprimeCabecalho()) //Cabeçalho Empresa
                {
                    return false;
                }

                if (ReimpressaoDANFE)
                {
                    Sb.Clear();
                    Sb.AppendLine("REIMPRESSAO DE COMPROVANTE");
                    if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0,
                            1, enumImpTextAlign.Center))
                    {
                        return false;
                    }
                }

                Sb.Clear();
                Sb.AppendLine("CUPOM FISCAL ELETRONICO - SAT ");
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1,
                        enumImpTextAlign.Center))
                {
                    return false;
                }

                if (clsFuncoes.LimpaNumeros(dr["cgc_cpf"].ToString().Trim()) != "")
                {
                    if (dr["homolog_nfce"].ToInt32() == 0)
                    {
                        if (clsFuncoes.LimpaNumeros(dr["cgc_cpf"].ToString().Trim()).Length == 11)
                            Sb.AppendLine("CPF/CNPJ - do Consumidor: " +
                                          clsFuncoes.MascaraCNPJCPF(dr["cgc_cpf"].ToString().Trim()) +
                                          "\nRazão Social/Nome: " + dr["nm_cli"].ToString() + "\nEndereco: " +
                                          dr["end_cli"].ToString().Left(clsObjetos.iECNF.getQtdeColImpressora() - 6));
                        else
                            Sb.AppendLine("CPF/CNPJ - do Consumidor: " +
                                          clsFuncoes.MascaraCNPJCPF(dr["cgc_cpf"].ToString().Trim()) + "\n" +
                                          dr["nm_cli"].ToString()
                                              .Left(clsObjetos.iECNF.getQtdeColImpressora()));
                    }
                    else
                    {
                        Sb.AppendLine("NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                    }
                }
                else
                {
                    Sb.Append("CONSUMIDOR NAO IDENTIFICADO");
                }

                #endregion
                #region imprimir detalhes

                // Sb is cleared here, so the item section starts with only the separator and
                // column titles.
                Sb.Clear();
                var dRow = string.Empty;

                // Separators are as wide as the printer's column count, so the layout follows the
                // paper width the driver reports.
                Sb.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                Sb.AppendLine("| COD |     DESC | QTD | UN | VLUN R$ | (VLTRR$)*|");

                Sb.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                        enumImpTextAlign.Left))
                {
                    return false;
                }

                // Prints one line per item, and each line is a separate printer call. A failure
                // partway through leaves a partly printed list and returns false.
                foreach (DataRow dRowProd in Ds.Tables[0].Rows)
                {
                    Sb.Clear();
                    // Each line starts with the product code in the 000000 pattern and the
                    // description cut to 15 characters.
                    Sb.Append(dRowProd["cd_prod"].ToInt32().Formatar("000000") + " ");
                    Sb.Append(dRowProd["ds_prod"].ToString().Left(15) + " ");
                    // The quantity, unit and unit price follow a fixed 24-space lead.
                    // PreparaTextoRelGerencial then joins that text with the net item value, and
                    // the result is trimmed before it is appended.
                    dRow = new string(' ', 24);
                    dRow = dRow + dRowProd["qt_it"].ToDouble().Formatar("N2") + " ";
                    dRow = dRow + dRowProd["cd_un_vd"].ToString() + "  ";
                    dRow = dRow + dRowProd["vlr_it"].ToDouble().Formatar("N2") + " ";
                    // The discount adds the item's own discount and its share of the sale-wide
                    // discount, rounded per item. For example, 1.20 + 0.35 gives 1.55, and a
                    // second item with 0.40 brings the total to 1.95.
                    dblTotDesc = dblTotDesc + Math.Round(((dRowProd["vlr_desc_it"].ToDouble()) +
                                                (dRowProd["vlr_desc_tot_rat"].ToDouble())), 2);
                    Sb.Append(clsFuncoes.PreparaTextoRelGerencial(dRow,
                        dRowProd["vlr_liq_it"].ToDouble().Formatar("N2")).Trim());
                    if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                            enumImpTextAlign.Left))
                    {
                        return false;
                    }
                }

                Sb.Clear();

                Sb.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                // The item count is the number of returned rows, so it counts item lines rather
                // than summing quantities.
                Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qtde.total de itens", Ds.Tables[0].Rows.Count.ToString()));
                Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor total R$",
                    dr["vlr_to_bruto_it"].ToDouble().Formatar("N2")));
                Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("DescontoR$", dblTotDesc.Formatar("N2")));
                Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor a Pagar",
                    dr["vlr_to_liq_vd"].ToDouble().Formatar("N2")));

                Sb.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("FORMA PAGAMENTO", "VALOR PAGO R$", ' '));

                // Each payment method gets a line only when its value is above zero, so a
                // cash-only sale shows just the Dinheiro line under the heading.
                if (dr["vlr_dinh"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Dinheiro",
                        dr["vlr_dinh"].ToDouble().Formatar("N2")));
                if (dr["vlr_chqs"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Cheques",
                        dr["vlr_chqs"].ToDouble().Formatar("N2")));
                if (dr["vlr_cartao"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Cartao",
                        dr["vlr_cartao"].ToDouble().Formatar("N2")));


                /* Qr Beltaro */
                if (dr["vlr_qr_beltaro"].ToDouble() > 0)
                {

                    // QR payments are read from the QrBeltaro API unless the TEF manager is Dtef or
                    // SiTef is used with Dtef for PIX, in which case the Dtef tables supply the
                    // method name and value.
                    if (clsParametros.GERENCIADOR_TEF != enumGerenciadorTEF.Dtef.GetHashCode() && !clsParametros.UTILIZA_SITEF_COM_DTEF_PIX)
                    {
                        // The QrBeltaroApi path lists each QR payment separately, labelled with
                        // its payment_method, instead of showing the single vlr_qr_beltaro total.
                        TEF.QrBeltaroApi tefQrBeltaro = new TEF.QrBeltaroApi(ref clsObjetos.CN);
                        var listaQrLinxs = tefQrBeltaro.ListaPagamentosQrBeltaroVenda(enumTpCupom.CupomFiscal, _lngCdVd, false);

                        foreach (ClassesBD.PDV_NSU_QR_BELTARO ORdrBeltaro in listaQrLinxs)
                        {
                            Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qr Beltaro " + ORdrBeltaro.payment_method,
                            ORdrBeltaro.vlr_qr_beltaro.ToDouble().Formatar("N2")));
                        }

                    }
                    else
                    {
                        DataSet dsQrBeltaro = new DataSet();
                        // On the Dtef path the QR payments come back as a DataSet. Each row's
                        // ds_forma_pag_qr_beltaro and vl_cartao build one line, and the code
                        // expects at least one table to be present.
                        TEF.DtefApi.ListaPagamentosQrBeltaroVenda(ref dsQrBeltaro, _lngCdVd);

                        foreach (DataRow drQrBeltaro in dsQrBeltaro.Tables[0].Rows)
                        {
                            Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qr Beltaro " + drQrBeltaro["ds_forma_pag_qr_beltaro"].ToString(),
                                drQrBeltaro["vl_cartao"].ToDouble().Formatar("N2")));
                        }
                    }
                }


                if (dr["vlr_crediario"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Crediario",
                        dr["vlr_crediario"].ToDouble().Formatar("N2")));
                if (dr["vlr_conv"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Convenio",
                        dr["vlr_conv"].ToDouble().Formatar("N2")));
                if (dr["vlr_dup"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Duplicata",
                        dr["vlr_dup"].ToDouble().Formatar("N2")));
                if (dr["vlr_tickets"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Vale Compra",
                        dr["vlr_tickets"].ToDouble().Formatar("N2")));
                // The vlr_ncc amount is printed once. Its label depends on whether the sale used
                // OpenCashBack.
                if (dr["vlr_ncc"].ToDouble() > 0)
                    if (utilizaOpenCashBack())
                    {
                        Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("CASHBACK",
                        dr["vlr_ncc"].ToDouble().Formatar("N2")));
                    }
                    else
                    {
                        Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("NCC",
                        dr["vlr_ncc"].ToDouble().Formatar("N2")));
                    }


                if (dr["vlr_conv_pbm"].ToDouble() > 0)
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("PBM",
                        dr["vlr_conv_pbm"].ToDouble().Formatar("N2")));
                // When change was given, the amount tendered is the net total plus the change. For
                // example, 47.50 due and 2.50 change prints 50.00 paid. The change line itself
                // always prints, even at 0.00.
                if (dr["vlr_troco"].ToDouble() > 0)
                {
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor Total Pago R$",
                    (dr["vlr_to_liq_vd"].ToDouble() + dr["vlr_troco"].ToDouble()).Formatar("N2")));
                }
                else
                {
                    Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor Total Pago R$",
                    dr["vlr_to_liq_vd"].ToDouble().Formatar("N2")));
                }
                Sb.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Troco R$", dr["vlr_troco"].ToDouble().Formatar("N2")));

                Sb.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                        enumImpTextAlign.Left))
                {
                    return false;
                }

                // The approximate tax values and the source label come from the first row and from
                // the FONTE_IBPT parameter. An empty parameter falls back to the fixed source text
                // below.
                strFonteIBPT = clsParametros.FONTE_IBPT.ToUpper();
                dblVlrImp = dr["vlr_imposto"].ToDouble();
                dblVlrEst = dr["vlr_imposto_uf"].ToDouble();
                dblVlrMun = dr["vlr_imposto_mun"].ToDouble();

                Sb.Clear();
                // The tax block is left out when the federal, state and municipal values are all
                // zero or less. Only the positive parts appear, for example Val Aprox R$: 3.10
                // Fed. 5.20 Est. when there is no municipal value.
                if ((dblVlrImp > 0 || dblVlrEst > 0) || dblVlrMun > 0)
                {
                    Sb.Append("Val Aprox R$: ");
                    if (dblVlrImp > 0) Sb.Append(dblVlrImp.Formatar("N2") + " Fed. ");
                    if (dblVlrEst > 0) Sb.Append(dblVlrEst.Formatar("N2") + " Est. ");
                    if (dblVlrMun > 0) Sb.Append(dblVlrMun.Formatar("N2") + " Mun. ");
                    if (strFonteIBPT == "") Sb.AppendLine("\nFonte: IBPT/FECOMERCIO-RJ      Xe67eQ");
                    else Sb.AppendLine("\nFonte: " + strFonteIBPT);
                }

                Sb.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                        enumImpTextAlign.Center))
                {
                    return false;
                }

                #endregion
                #region impressao mensagem final

                Sb.Clear();

                // The complementary information stored with the coupon is printed as it is,
                // centred.
                Sb.Append(dr["inf_cpl_nfce"].ToString());
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                        enumImpTextAlign.Center))
                {
                    return false;
                }

                Sb.Clear();
                // strXmlNFCe is split on pipe characters and not used after this point.
                var strXmlNFCe = dr["xml_nfce"].ToString().Split('|');

                // A customer with a document gets a CONSUMIDOR title followed by the name, which
                // is sent together with the control number below. Otherwise only CONSUMIDOR NAO
                // IDENTIFICADO is printed.
                if (clsFuncoes.LimpaNumeros(dr["cgc_cpf"].ToString().Trim()) != string.Empty)
                {
                    Sb.AppendLine("CONSUMIDOR");
                    if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1,
                            enumImpTextAlign.Center))
                    {
                        return false;
                    }

                    Sb.Clear();

                    // An 11-digit document is labelled CPF and any other length CNPJ. Both are
                    // masked by MascaraCNPJCPF, and the name is cut to the printer width.
                    if (clsFuncoes.LimpaNumeros(dr["cgc_cpf"].ToString().Trim()).Length == 11)
                        strCliente = "CPF: " + clsFuncoes.MascaraCNPJCPF(dr["cgc_cpf"].ToString().Trim()) +
                                     "\n" + dr["nm_cli"].ToString()
                                         .Left(clsObjetos.iECNF.getQtdeColImpressora());
                    else
                        strCliente = "CNPJ: " + clsFuncoes.MascaraCNPJCPF(dr["cgc_cpf"].ToString().Trim()) +
                                     "\n" + dr["nm_cli"].ToString()
                                         .Left(clsObjetos.iECNF.getQtdeColImpressora());

                    Sb.AppendLine(strCliente);
                }
                else
                {
                    Sb.AppendLine("CONSUMIDOR NAO IDENTIFICADO");
                    if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1,
                            enumImpTextAlign.Center))
                    {
                        return false;
                    }

                    Sb.Clear();
                }

                Sb.AppendLine();
                // The blank line and the control number from nr_ecf are appended to whatever
                // customer text is left in Sb, so they print in the same call.
                Sb.AppendLine("Nº Controle: " + dr["nr_ecf"].ToString());
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                        enumImpTextAlign.Center))
                {
                    return false;
                }

                Sb.Clear();
                string sURLDanfe = "";
                string sDadosSat = "";
                // The QR code content is the stored url_danfe_nfce, printed later. nr_mfe is
                // printed as the SAT number along with the issue date and time.
                sURLDanfe = Ds.Tables[0].Rows[0]["url_danfe_nfce"].ToString();
                sDadosSat = Ds.Tables[0].Rows[0]["nr_mfe"].ToString();
                Sb.AppendLine("SAT No:" + sDadosSat + "\n" +
                              dr["dt_emi"].ToDate().FormatarData("dd/MM/yyyy HH:mm:ss"));

                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1,
                        enumImpTextAlign.Center))
                {
                    return false;
                }

                Sb.Clear();
                // The access key is first stripped to digits and then spaced by
                // FormatarChaveAcesso for the condensed text line.
                Sb.Append(FormatarChaveAcesso(clsFuncoes.LimpaNumeros(dr["chv_nfce"].ToString())));
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0, 0,
                        enumImpTextAlign.Center))
                {
                    return false;
                }

                // The barcode reuses the formatted key in Sb. It strips it back to digits and cuts
                // it to the printer's column count, so a key longer than the paper width is
                // truncated in the barcode.
                if (!clsObjetos.iECNF.ImprimeCodigoBarras(
                        clsFuncoes.LimpaNumeros(Sb.ToString()).Left(clsObjetos.iECNF.getQtdeColImpressora()),
                        enumImpTextAlign.Center))
                {
                    return false;
                }


                // The QR code prints after the barcode. Its failure also returns false, before the
                // footer prints and before the status update.
                if (!clsObjetos.iECNF.EmiteQRCode(sURLDanfe, enumImpTextAlign.Center))
                {
                    return false;
                }

                Sb.Clear();
                if (!clsObjetos.iECNF.ImprimeTexto(Sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                        enumImpTextAlign.Center))
                {
                    return false;
                }

                #endregion
                #region rodapé impressão

                // The footer is the last printed part. Everything after it only updates the
                // database.
                if (!clsImpSoftwareBasico.ImprimeRodape(false, true))
                {
                    return false;
                }

                // The sale record is loaded by company, branch and sale id so its print status can
                // be saved once the receipt is complete.
                PDVNFCe.ClassesBD.PDV_VD DadosVenda = new PDVNFCe.ClassesBD.PDV_VD();
                PDVNFCe.PersistenciaDB.Venda venda = new PDVNFCe.PersistenciaDB.Venda(_CnDB);

                DadosVenda.cd_emp = clsObjetos.intCdEmp;
                DadosVenda.cd_filial = clsObjetos.intCdFilial;
                DadosVenda.cd_vd = _lngCdVd;

                // A missing sale record is only logged and the method still returns true, because
                // the receipt has already been printed.
                if (!_CnDB.getReg<PDVNFCe.ClassesBD.PDV_VD>(ref DadosVenda))
                {
                    clsFuncoes.LogSistema("Dados da venda não encontrado para a atualização do status da impressão.");
                    return true;
                }

                //ATUALIZA STATUS DA IMPRESSAO PARA IMPRESSO
                DadosVenda.st_imp = PDVNFCe.Objetos.enumStImpDANFE.stEmitido;

                // The updated record is handed to Venda before AlteraVenda saves it. A failed save
                // is logged and still returns true, so the sale may stay marked as not printed.
                venda.DadosVenda = DadosVenda;
                if (!venda.AlteraVenda())
                {
                    clsFuncoes.LogSistema("Não foi possivel alterar o status de emissão do DANFE na venda.");
                    return true;
                }

                return true;

                #endregion # region rodapé impressão
            }
            catch (Exception ex)
            {
                // Both the short message and the full exception text, including the stack, are
                // logged before returning false, so any unexpected error during printing reports a
                // failure to the caller.
                clsFuncoes.LogSistema(ex.Message, false, false);
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return false;
            }
        }
    }
}
