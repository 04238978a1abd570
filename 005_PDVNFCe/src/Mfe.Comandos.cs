/*
 * Prints the SAT electronic fiscal receipt for one sale on the receipt printer, then marks the
 * sale's print status as emitted. EmiteDANFE reads every normal-status item row of the sale from
 * v_nfce_env in item order. It takes header, payment, tax, QR and status data from the first row.
 * Blocks of text go to clsObjetos.iECNF one after another, between the clsImpSoftwareBasico header
 * and footer calls, and a failed print call usually ends the method with false. The text is also
 * gathered in sbMFe as it goes. utilizaOpenCashBack only chooses the label for the credit-note
 * payment line, and the remaining public methods have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using ZXing;
using System.Xml.Linq;
using PDVNFCe.Conexao;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.ECNFs;
using PDVNFCe.TEF;

namespace PDVNFCe
{
    public partial class Mfe : IDisposable
    {
        /// <summary>
        /// Returns true when the receipt printed, or when the operator chose not to print. Returns
        /// false when the sale is missing, a print step fails, offline contingency printing is off,
        /// or any exception is thrown. Reimpressaoconv makes the query use intNrCaixaConv as the
        /// register number instead of the current one, so leaving it at the default 0 queries
        /// register 0. ReimpressaoDANFE skips the print prompt and adds a reprint line.
        /// compCancelamento changes only the title to the cancelled wording.
        /// </summary>
        public bool EmiteDANFE(long _lngCdVd, bool Reimpressaoconv = false, int intNrCaixaConv = 0, bool ReimpressaoDANFE = false, bool compCancelamento = false)
        {
            try
            {
                // strMessage holds the block currently being sent to the printer. sbMFe gathers
                // the printed blocks in parallel.
                StringBuilder strMessage = new StringBuilder();
                StringBuilder strBuffer = new StringBuilder();
                DataSet dtSource = new DataSet();

                string strMensagemCNPJC = string.Empty;
                StringBuilder sbMFe = new StringBuilder();

                // The print prompt is asked only on a first print; reprints always go ahead.
                if (!ReimpressaoDANFE)
                {
                    if (clsParametros.FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE)
                    {
                        if (clsFuncoes.Pergunta("Deseja realizar a impressão do DANFE da NFCe?", false) == DialogResult.No)
                        {
                            // Declining the prompt counts as success: nothing is printed and the
                            // print status is not updated.
                            return true;
                        }
                    }
                }
                // In offline contingency the receipt prints only when the ImpContingOffLine
                // setting under ParametrosCaixa is true. Otherwise the method returns false
                // without printing.
                if (bContingOffLine)
                {
                    if (!clsFuncoes.GetConfig("ParametrosCaixa", "ImpContingOffLine", false).ToBool())
                    {
                        clsFuncoes.LogSistema("Contingencia offline, impressão do DANFE não habilitada.");
                        return false;
                    }
                }

                // dblVlrDescTot is summed over the item rows. The three tax totals come from the
                // first row only.
                double dblVlrDescTot = 0;
                double dblVlrImpTot = 0;
                double dblVlrImpFedTot = 0;
                double dblVlrImpMunTot = 0;
                string strFonteIPBT = "";
                string strLinhaItem = string.Empty;
                strBuffer.Clear();
                // One row per item comes back, with sale-level columns repeated on each row. The
                // query filters by company, branch, register, sale and normal item status.
                strBuffer.Append(" SELECT nr_ecf, dt_vd, cd_cli, cgc_cpf, nm_cli, vlr_dinh, vlr_chqs, vlr_cartao,vlr_qr_beltaro,");
                strBuffer.Append("     vlr_crediario, vlr_conv, vlr_dup, vlr_tickets, vlr_ncc, vlr_conv_pbm,");
                strBuffer.Append("     vlr_desc, vlr_to_bruto_it, vlr_to_liq_it, vlr_to_liq_vd, ean, cd_it,");
                strBuffer.Append("     cd_prod, ds_prod, ncm_prod, cd_un_vd, qt_it, vlr_it, vlr_tot_it, vlr_desc_it,");
                strBuffer.Append("     cd_trib_fc, tipo_imposto, tx_icms_it, vlr_liq_it, cd_nf_serie, cd_vend,");
                strBuffer.Append("     vlr_imposto, vlr_imposto_uf, vlr_imposto_mun, vlr_desc_tot_rat,xml_nfce, ");
                strBuffer.Append("     inf_cpl_nfce, homolog_nfce, url_danfe_nfce, chv_nfce, aut_nfce, sts_pend, ds_motivo, dt_emi,vlr_troco,nr_mfe,end_cli");
                strBuffer.Append(" FROM v_nfce_env");
                strBuffer.Append(" WHERE v_nfce_env.cd_emp = " + clsObjetos.intCdEmp.ToString());
                strBuffer.Append(" AND v_nfce_env.cd_filial = " + clsObjetos.intCdFilial.ToString());
                if (Reimpressaoconv)
                {
                    strBuffer.Append(" AND v_nfce_env.cd_cx = " + intNrCaixaConv.ToString());
                }
                else
                {
                    strBuffer.Append(" AND v_nfce_env.cd_cx = " + clsObjetos.intNrCaixa.ToString());
                }
                strBuffer.Append(" AND v_nfce_env.cd_vd = " + _lngCdVd.ToString());
                // GetHashCode on an int-based enum gives its underlying value, so the filter
                // compares st_it with the numeric code of stNormal.
                strBuffer.Append(" AND v_nfce_env.st_it = " + enumStProdVd.stNormal.GetHashCode().ToString());
                strBuffer.Append(" ORDER BY v_nfce_env.cd_it");
                // When no row is found, the operator sees an error and nothing is printed.
                if (!_CnDB.getReg(ref dtSource, strBuffer, 1))
                {
                    clsFuncoes.Critica("Dados da venda não encontrados para Emissao do Danfe MFE.");
                    return false;
                }
                // Stores the MFE number of this sale in shared state on clsObjetos before anything
                // is printed.
                clsObjetos.intNrCoo = dtSource.Tables[0].Rows[0]["nr_mfe"].ToInt32();
                // Sale-level values (customer, payment amounts, totals, taxes, XML, key) are all
                // read from this first row.
                DataRow drvResult = dtSource.Tables[0].Rows[0];

                // The printer header comes first. If it fails, the method stops before any receipt
                // text is sent.
                if (!clsImpSoftwareBasico.ImprimeCabecalho())
                {
                    return false;
                }
                // Reimpressão
                if (ReimpressaoDANFE)
                {
                    strMessage.Clear();
                    strMessage.AppendLine("REIMPRESSAO DE COMPROVANTE");
                    // The reprint notice uses the condensed font and is printed before the title.
                    if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false, false))
                    {
                        return false;
                    }
                    sbMFe.Append(strMessage);
                }
                if (compCancelamento)
                {
                    strMessage.Clear();
                    strMessage.AppendLine("CUPOM FISCAL ELETRONICO CANCELADO - SAT ");
                }
                else
                {
                    strMessage.Clear();
                    strMessage.AppendLine("CUPOM FISCAL ELETRONICO - SAT ");
                }
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }
                sbMFe.Append(strMessage);
                // Indentificação do cliente
                if (clsFuncoes.LimpaNumeros(drvResult["cgc_cpf"].ToString().Trim()) != "")
                {
                    // A nonzero homolog_nfce replaces the customer lines with the no-fiscal-value
                    // notice. This happens only when a customer document exists.
                    if (drvResult["homolog_nfce"].ToInt32() == 0)
                    {
                        if (clsFuncoes.LimpaNumeros(drvResult["cgc_cpf"].ToString().Trim()).Length == 11)
                            strMessage.AppendLine("CPF/CNPJ - do Consumidor: " + clsFuncoes.MascaraCNPJCPF(drvResult["cgc_cpf"].ToString().Trim()) + "\n" +
                                                  "Razão Social/Nome: " + drvResult["nm_cli"].ToString() + "\n" +
                                                  "Endereco: " + drvResult["end_cli"].ToString().Left(clsObjetos.iECNF.getQtdeColImpressora() -6));
                        else
                            strMessage.AppendLine("CPF/CNPJ - do Consumidor: " + clsFuncoes.MascaraCNPJCPF(drvResult["cgc_cpf"].ToString().Trim()) + "\n" +
                                                        drvResult["nm_cli"].ToString().Left(clsObjetos.iECNF.getQtdeColImpressora()));
                    }
                    else
                    {
                        strMessage.AppendLine("NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                    }
                }
                else
                {
                    strMessage.Append("CONSUMIDOR NAO IDENTIFICADO");
                }

                sbMFe.Append(strMessage);

                // Itens da Venda
                strMessage.Clear();
                // Rulers are as wide as the printer's column count, so the layout follows the
                // printer model.
                strMessage.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                strMessage.AppendLine("| COD |     DESC | QTD | UN | VLUN R$ | (VLTRR$)*|");
                strMessage.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    return false;
                }
                sbMFe.Append(strMessage);
                strLinhaItem = string.Empty;
                foreach (DataRow linha in dtSource.Tables[0].Rows)
                {
                    strMessage.Clear();
                    // Each item line starts with the product code padded to six digits and the
                    // description cut to 15 characters.
                    strMessage.Append(linha["cd_prod"].ToInt32().Formatar("000000") + " ");
                    strMessage.Append(linha["ds_prod"].ToString().Left(15) + " ");
                    // The quantity, unit and unit price part starts with 24 spaces.
                    // PreparaTextoRelGerencial then combines it with the item's net value, and the
                    // result is trimmed before it is added to the line.
                    strLinhaItem = new string(' ', 24);
                    strLinhaItem = strLinhaItem + linha["qt_it"].ToDouble().Formatar("N2") + " ";
                    strLinhaItem = strLinhaItem + linha["cd_un_vd"].ToString() + "  ";
                    strLinhaItem = strLinhaItem + linha["vlr_it"].ToDouble().Formatar("N2") + " ";
                    // Each item adds its own discount plus its share of the sale discount, rounded
                    // to two places. For example, 0.333 + 0.105 rounds to 0.44 for that item.
                    dblVlrDescTot = dblVlrDescTot + System.Math.Round(linha["vlr_desc_it"].ToDouble() + linha["vlr_desc_tot_rat"].ToDouble(), 2);
                    strMessage.Append(clsFuncoes.PreparaTextoRelGerencial(strLinhaItem, linha["vlr_liq_it"].ToDouble().Formatar("N2"), ' ').Trim());
                    if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                    {
                        return false;
                    }
                    // AppendLine is used here so each item sits on its own line in sbMFe. Items go
                    // to the printer one line at a time.
                    sbMFe.AppendLine(strMessage.ToString());
                }
                // Each item line is sent to the printer and added to sbMFe inside the loop.
                strMessage.Clear();
                strMessage.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                // The item count is the number of normal-status rows returned, not the sum of
                // quantities.
                strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qtde.total de itens", dtSource.Tables[0].Rows.Count.ToString(), ' '));
                // The gross total and the amount to pay come from the view. Only the discount
                // total is computed locally.
                strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor total R$", drvResult["vlr_to_bruto_it"].ToDouble().Formatar("N2"), ' '));
                strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("DescontoR$", dblVlrDescTot.Formatar("N2"), ' '));
                strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor a Pagar", drvResult["vlr_to_liq_vd"].ToDouble().Formatar("N2"), ' '));
                strMessage.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("FORMA PAGAMENTO", "VALOR PAGO R$", ' '));
                // Each payment type gets a line only when its amount is above zero, so unused
                // types are left out.
                if (drvResult["vlr_dinh"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Dinheiro", drvResult["vlr_dinh"].ToDouble().Formatar("N2"), ' '));
                if (drvResult["vlr_chqs"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Cheques", drvResult["vlr_chqs"].ToDouble().Formatar("N2"), ' '));
                if (drvResult["vlr_cartao"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Cartao", drvResult["vlr_cartao"].ToDouble().Formatar("N2"), ' '));
                // QR payments are listed one per transaction. The source depends on the TEF
                // manager: the Dtef manager reads them through DtefApi, and any other manager uses
                // QrBeltaroApi.
                if (drvResult["vlr_qr_beltaro"].ToDouble() > 0)
                {
                    if (clsParametros.GERENCIADOR_TEF != (int)enumGerenciadorTEF.Dtef)
                    {
                        // The shared connection clsObjetos.CN is passed by reference to the API
                        // object.
                        QrBeltaroApi objQrBeltaroApi = new QrBeltaroApi(ref clsObjetos.CN);
                        List<PDV_NSU_QR_BELTARO> arrListQrBeltaro = objQrBeltaroApi.ListaPagamentosQrBeltaroVenda(enumTpCupom.CupomFiscal, _lngCdVd, false);
                        foreach (PDV_NSU_QR_BELTARO itemQr in arrListQrBeltaro)
                        {
                            // Each QR transaction prints its own line, labelled with its payment
                            // method.
                            strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qr Beltaro " + itemQr.payment_method, ((object)itemQr.vlr_qr_beltaro).ToDouble().Formatar("N2"), ' '));
                        }
                    }
                    else
                    {
                        DataSet dtsQrBeltaro = new DataSet();
                        DtefApi.ListaPagamentosQrBeltaroVenda(ref dtsQrBeltaro, _lngCdVd);
                        // Assumes DtefApi has filled at least one table; each row's vl_cartao is
                        // the amount printed.
                        foreach (DataRow drQrBeltaro in dtsQrBeltaro.Tables[0].Rows)
                        {
                            strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qr Beltaro " + drQrBeltaro["ds_forma_pag_qr_beltaro"].ToString(), drQrBeltaro["vl_cartao"].ToDouble().Formatar("N2"), ' '));
                        }
                    }
                }
                if (drvResult["vlr_crediario"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Crediario", drvResult["vlr_crediario"].ToDouble().Formatar("N2"), ' '));
                if (drvResult["vlr_conv"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Convenio", drvResult["vlr_conv"].ToDouble().Formatar("N2"), ' '));
                if (drvResult["vlr_dup"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Duplicata", drvResult["vlr_dup"].ToDouble().Formatar("N2"), ' '));
                if (drvResult["vlr_tickets"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Vale Compra", drvResult["vlr_tickets"].ToDouble().Formatar("N2"), ' '));
                // The nested if has no braces, so the else belongs to the inner test. When vlr_ncc
                // is not positive, no line is printed at all. When it is positive, the label is
                // CASHBACK if the sale used cashback and NCC otherwise.
                if (drvResult["vlr_ncc"].ToDouble() > 0)
                    if (utilizaOpenCashBack())
                    {
                        strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("CASHBACK", drvResult["vlr_ncc"].ToDouble().Formatar("N2"), ' '));
                    }
                    else
                    {
                        strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("NCC", drvResult["vlr_ncc"].ToDouble().Formatar("N2"), ' '));
                    }
                if (drvResult["vlr_conv_pbm"].ToDouble() > 0)
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("PBM", drvResult["vlr_conv_pbm"].ToDouble().Formatar("N2"), ' '));

                // With change, the total paid is the net sale value plus the change. For example,
                // 47.50 + 2.50 gives 50.00. The change line is printed even when the change is
                // zero.
                if (drvResult["vlr_troco"].ToDouble() > 0)
                {
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor Total Pago R$", (drvResult["vlr_to_liq_vd"].ToDouble() + drvResult["vlr_troco"].ToDouble()).Formatar("N2"), ' '));
                }
                else
                {
                    strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor Total Pago R$", drvResult["vlr_to_liq_vd"].ToDouble().Formatar("N2"), ' '));
                }
                strMessage.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Troco R$", drvResult["vlr_troco"].ToDouble().Formatar("N2"), ' '));
                strMessage.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                // The totals and payments block is sent as one print call.
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    return false;
                }
                // Imposto    
                strFonteIPBT = clsParametros.FONTE_IBPT.ToUpper();
                // Each value is followed by its own label in the text: vlr_imposto is tagged Fed.,
                // vlr_imposto_uf is tagged Est., and vlr_imposto_mun is tagged Mun.
                dblVlrImpTot = drvResult["vlr_imposto"].ToDouble();
                dblVlrImpFedTot = drvResult["vlr_imposto_uf"].ToDouble();
                dblVlrImpMunTot = drvResult["vlr_imposto_mun"].ToDouble();
                sbMFe.Append(strMessage);
                strMessage.Clear();
                // The approximate tax line appears only when at least one of the three amounts is
                // positive. Only the positive amounts are listed.
                if (dblVlrImpTot > 0 || dblVlrImpFedTot > 0 || dblVlrImpMunTot > 0)
                {
                    strMessage.Append("Val Aprox R$: ");
                    if (dblVlrImpTot > 0) strMessage.Append(dblVlrImpTot.Formatar("N2") + " Fed. ");
                    if (dblVlrImpFedTot > 0) strMessage.Append(dblVlrImpFedTot.Formatar("N2") + " Est. ");
                    if (dblVlrImpMunTot > 0) strMessage.Append(dblVlrImpMunTot.Formatar("N2") + " Mun. ");
                    // When the FONTE_IBPT parameter is empty, a fixed source text is printed in
                    // its place.
                    if (strFonteIPBT == "")
                        strMessage.AppendLine("\nFonte: IBPT/FECOMERCIO-RJ      Xe67eQ");
                    else
                        strMessage.AppendLine("\nFonte: " + strFonteIPBT);
                }
                strMessage.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }
                sbMFe.Append(strMessage);
                strMessage.Clear();
                // The additional information text of the sale is printed as it is, centred.
                strMessage.Append(drvResult["inf_cpl_nfce"].ToString());
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }
                sbMFe.Append(strMessage);
                strMessage.Clear();
                //Qr code

                string[] arrXmlSATNFCe = drvResult["xml_nfce"].ToString().Split('|');

                // This is the second customer block. Here strMensagemCNPJC is filled for the
                // printed customer line.
                if (clsFuncoes.LimpaNumeros(drvResult["cgc_cpf"].ToString().Trim()) != string.Empty)
                {
                    // The printed customer block starts with the CONSUMIDOR heading. The document
                    // and name lines are not printed on their own here; they go out in the next
                    // print call.
                    strMessage.AppendLine("CONSUMIDOR");
                    if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false, false))
                    {
                        return false;
                    }
                    sbMFe.Append(strMessage);
                    strMessage.Clear();
                    // The label depends on digit count: 11 digits print as CPF, and any other
                    // count prints as CNPJ. The name is cut to the printer width.
                    if (clsFuncoes.LimpaNumeros(drvResult["cgc_cpf"].ToString().Trim()).Length == 11)
                        strMensagemCNPJC = "CPF: " + clsFuncoes.MascaraCNPJCPF(drvResult["cgc_cpf"].ToString().Trim()) +
                            "\n" + drvResult["nm_cli"].ToString().Left(clsObjetos.iECNF.getQtdeColImpressora());
                    else
                        strMensagemCNPJC = "CNPJ: " + clsFuncoes.MascaraCNPJCPF(drvResult["cgc_cpf"].ToString().Trim()) +
                            "\n" + drvResult["nm_cli"].ToString().Left(clsObjetos.iECNF.getQtdeColImpressora());
                    // The customer document and name stay in strMessage, so they print together
                    // with the control number below.
                    strMessage.AppendLine(strMensagemCNPJC);
                }
                else
                {
                    strMessage.AppendLine("CONSUMIDOR NAO IDENTIFICADO");
                    if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false, false))
                    {
                        return false;
                    }
                    sbMFe.Append(strMessage);
                    strMessage.Clear();
                }
                strMessage.AppendLine();
                // nr_ecf is printed as the control number.
                strMessage.AppendLine("Nº Controle: " + drvResult["nr_ecf"].ToString());
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }
                sbMFe.Append(strMessage);
                strMessage.Clear();

                string strChaveQrCode = string.Empty;
                string strNumSAT = string.Empty;

                // Monta String chave QrCode
                if (clsParametros.MFE_VIA_DLL)
                {
                    // In DLL mode the QR content is the stored url_danfe_nfce, and the SAT number
                    // is the nr_mfe column, both taken without parsing.
                    strChaveQrCode = dtSource.Tables[0].Rows[0]["url_danfe_nfce"].ToString();
                    strNumSAT = dtSource.Tables[0].Rows[0]["nr_mfe"].ToString();
                }
                else
                {
                    // Built from fields 7, 8, 9 and 11 of the '|'-separated xml_nfce value, with
                    // the customer document digits (empty when none exists) in the middle. An
                    // xml_nfce with fewer than 12 fields throws IndexOutOfRangeException here,
                    // which the outer catch turns into a false return after the header has already
                    // printed.
                    strChaveQrCode = clsFuncoes.LimpaNumeros(arrXmlSATNFCe[7].ToString()) + "|" + arrXmlSATNFCe[11].ToString() + "|" + arrXmlSATNFCe[8].ToString() + "|" + clsFuncoes.LimpaNumeros(drvResult["cgc_cpf"].ToString().Trim()) + "|" + arrXmlSATNFCe[9].ToString();
                    // Keeps the nine digits at positions 22 to 30 of the numbers in field 8.
                    // Remove(0, 22) drops the first 22 digits, and Remove(9) cuts what is left to
                    // nine. With fewer than 31 digits this throws, and the catch returns false.
                    strNumSAT = clsFuncoes.LimpaNumeros(arrXmlSATNFCe[8].ToString()).Remove(0, 22).Remove(9);
                }

                // The SAT number and the emission date and time print together on one centred
                // block.
                strMessage.AppendLine("SAT No:" + strNumSAT + "\n"
                    + drvResult["dt_emi"].ToDate().FormatarData("dd/MM/yyyy HH:mm:ss"));

                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }
                sbMFe.Append(strMessage);
                strMessage.Clear();
                // The access key is printed in the condensed font as text, formatted by
                // FormatarChaveAcesso. The barcode below uses the raw digits.
                strMessage.Append(this.FormatarChaveAcesso(clsFuncoes.LimpaNumeros(drvResult["chv_nfce"].ToString())));
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }
                if (!clsObjetos.iECNF.ImprimeCodigoBarras(clsFuncoes.LimpaNumeros(drvResult["chv_nfce"].ToString()), enumImpTextAlign.Center))
                {
                    return false;
                }
                // The QR content is the string built above, which depends on MFE_VIA_DLL.
                if (!clsObjetos.iECNF.EmiteQRCode(strChaveQrCode, enumImpTextAlign.Center, false))
                {
                    return false;
                }
                sbMFe.Append(strMessage);
                strMessage.Clear();
                if (!clsObjetos.iECNF.ImprimeTexto(strMessage.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false))
                {
                    return false;
                }

                // The footer is printed only after the barcode and QR code succeed.
                if (!clsImpSoftwareBasico.ImprimeRodape(false, true, 0, 0, true))
                {
                    return false;
                }

                // Atualiza Status da Impressão
                PDV_VD clsPdvVd = new PDV_VD();
                Venda clsVendaPDV = new Venda(_CnDB);
                clsPdvVd.cd_emp = clsObjetos.intCdEmp;
                clsPdvVd.cd_filial = clsObjetos.intCdFilial;
                clsPdvVd.cd_vd = _lngCdVd;
                // A missing record is only logged. True is still returned because the receipt has
                // already printed.
                if (!_CnDB.getReg(ref clsPdvVd, 1))
                {
                    clsFuncoes.LogSistema("Dados da venda não encontrado para a atualização do status da impressão.");
                    return true;
                }
                // Marks the receipt as printed so the sale's status shows it was emitted.
                clsPdvVd.st_imp = enumStImpDANFE.stEmitido;
                clsVendaPDV.DadosVenda = clsPdvVd;
                // A failed save is logged, and the method still returns true for the same reason.
                if (!clsVendaPDV.AlteraVenda(true))
                {
                    clsFuncoes.LogSistema("Não foi possivel alterar o status de emissão do DANFE na venda.");
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Both the short message and the full exception text are logged. Some of the
                // receipt may already have printed by this point.
                clsFuncoes.LogSistema(ex.Message);
                clsFuncoes.LogSistema(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Reads cashback_utilizado from PDV_VD_OPENCASHBACK for the current company, branch and
        /// the sale code in Venda.lngCdVd. Returns true only when the first row exists and its
        /// value is above zero. Returns false when no row is found or the value is zero or
        /// negative.
        /// </summary>
        private bool utilizaOpenCashBack()
        {
            StringBuilder strBuffer = new StringBuilder();
            DataSet dtSource = new DataSet();
            strBuffer.Append(" SELECT cashback_utilizado");
            strBuffer.Append(" FROM PDV_VD_OPENCASHBACK");
            strBuffer.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strBuffer.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            strBuffer.Append(" AND cd_vd = " + Venda.lngCdVd.ToString());
            if (clsObjetos.CN.getReg(ref dtSource, strBuffer, 1))
            {
                {
                    if (dtSource.Tables[0].Rows[0]["cashback_utilizado"].ToDouble() > 0)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void ComunicarCertificadoIcpbrasil() { }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void AssociarAssinatura() { }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void AtivarMFe() { }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void AtivarSAT() { }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void AtualizarSoftwareMFe() { }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void AtualizarSoftwareSAT() { }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void BloquearMFe() { }

        /// <summary>
        /// Has an empty body and returns at once without doing anything.
        /// </summary>
        public void BloquearSAT() { }
    }
}
