/*
 * Prints the auxiliary receipt (DANFE) of an NFC-e sale and then records on the sale that the
 * receipt was emitted. EmiteNFCE may stop early when the operator declines printing or when
 * offline contingency printing is off. Otherwise it reads the sale from the view v_nfce_env and
 * sends header, items, totals, payments, access key, consumer, protocol, QR code, tax estimate and
 * footer to clsObjetos.iECNF in that order. Any failed print call returns false, but a failed
 * status update after printing is only logged. The flag TipoImpressao.ImpressaoReduzida cuts the
 * receipt down to the lookup text, access key and QR code, and finally resets it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Impressao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PersistenciaDB.Produtos;
using PDVNFCe.SuperTroco.Domain.Models;
using PDVNFCe.PersistenciaDB.SuperTroco;

namespace PDVNFCe
{
    public partial class clsNFCe: IDisposable
    {
        /// <summary>
        /// Returns true when the receipt was printed or the operator declined it, and false when
        /// the sale data is missing, a print step fails or an exception is thrown. Reimpressaoconv
        /// with intNrCaixaConv reads the sale from another cash register. ReimpressaoDANFE marks a
        /// reprint, and ReimpressaoCred comes back true only on a reprint of a sale paid partly on
        /// store credit.
        /// </summary>
        private bool EmiteNFCE(ref bool ReimpressaoCred, long _lngCdVd, bool Reimpressaoconv = false, int intNrCaixaConv = 0, bool ReimpressaoDANFE = false)
        {
            // Declared outside the try so the finally block can clear its DadosVenda whichever way
            // the method exits.
            Venda venda = null;
            string temp = null;
            string strVlrDescRat = null;
            // The discount total and item count are built up through ref by both calls to
            // EnviaItensImpressaoCupom, so they must start at zero here.
            double dblVlrDesc = 0;
            double dblVlrImposto, dblVlrImpostoEst, dblVlrImpostoMun;
            int intQtdeProdVenda = 0;
            enumTpConv tpConv;
            DataSet ds = new DataSet();
            DataSet dsKit = new DataSet();

            try
            {
                //verifica se impressao do danfe nfce deve ser opkional pellos parametros
                if (!ReimpressaoDANFE)
                {
                    // The question is asked only on a first print, never on a reprint. Answering
                    // No returns true, so the caller sees success and the sale's print status is
                    // left unchanged.
                    if (FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE)
                    {
                        if (clsFuncoes.Pergunta("Deseja realizar a impressão do DANFE da NFCe?") == DialogResult.No)
                        { return true; }
                    }
                }
                // In offline contingency the receipt prints only when
                // ParametrosCaixa/ImpContingOffLine is set. Otherwise the skip is logged and false
                // is returned.
                if (bContingOffLine)
                {
                    if (clsFuncoes.GetConfig("ParametrosCaixa", "ImpContingOffLine", false).ToBool() == false)
                    {
                        GravaLog("Contingencia offline, impressão do DANFE não habilitada.");
                        return false;
                    }
                }

                StringBuilder sbMensagem = new StringBuilder();
                StringBuilder strQuery = new StringBuilder();
                

                // The view gives one row per sale item, and the sale-level columns such as
                // payments, totals, key and customer repeat on each row. That is why row 0 serves
                // as the sale header below. The filter is company, branch, cash register and sale,
                // and ORDER BY cd_it keeps items in entry order.
                strQuery.Clear();
                strQuery.Append(" SELECT nr_ecf, dt_vd, cd_cli, cgc_cpf, nm_cli, vlr_dinh, vlr_chqs, vlr_cartao_debito, vlr_cartao_credito, vlr_qr_beltaro, vlr_pix_scope, ");
                strQuery.Append("     vlr_crediario, vlr_conv, vlr_dup, vlr_tickets, vlr_ncc, vlr_conv_pbm,");
                strQuery.Append("     vlr_desc, vlr_to_bruto_it, vlr_to_liq_it, vlr_to_liq_vd, ean, cd_it,");
                strQuery.Append("     cd_prod, ds_prod, ncm_prod, cd_un_vd, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_frete_tot, vlr_frete_rat,");
                strQuery.Append("     cd_trib_fc, tipo_imposto, tx_icms_it, vlr_liq_it, cd_nf_serie, cd_vend,");
                strQuery.Append("     vlr_imposto, vlr_imposto_uf, vlr_imposto_mun, vlr_desc_tot_rat,");
                strQuery.Append("     inf_cpl_nfce, homolog_nfce, url_danfe_nfce, chv_nfce, aut_nfce, sts_pend, ds_motivo, dt_emi, vlr_troco, cd_prod_kit, end_cli");
                strQuery.Append(" FROM v_nfce_env");
                strQuery.Append(" WHERE v_nfce_env.cd_emp = " + clsObjetos.intCdEmp.ToString());
                strQuery.Append(" AND v_nfce_env.cd_filial = " + clsObjetos.intCdFilial.ToString());
                // A convênio reprint reads the sale from the register passed in, because the sale
                // may not belong to this terminal's register.
                if (Reimpressaoconv)
                { strQuery.Append(" AND v_nfce_env.cd_cx = " + intNrCaixaConv.ToString()); }
                else
                { strQuery.Append(" AND v_nfce_env.cd_cx = " + clsObjetos.intNrCaixa.ToString()); }
                strQuery.Append(" AND v_nfce_env.cd_vd = " + _lngCdVd.ToString());
                // Only items with normal status are read. GetHashCode on the enum value yields its
                // underlying integer for the comparison.
                strQuery.Append(" AND v_nfce_env.st_it = " + enumStProdVd.stNormal.GetHashCode().ToString());
                strQuery.Append(" ORDER BY v_nfce_env.cd_it");
                // If no sale rows come back, the operator sees a critical message and nothing is
                // printed.
                if (!_CnDB.getReg(ref ds, strQuery, 1))
                {
                    Mensagem("Dados da venda não encontrado para transmissão da NFCe.", enumTpMensagem.Critica);
                    return false;
                }
                // The receipt number is stored in the shared clsObjetos before printing starts.
                clsObjetos.intNrCoo = ds.Tables[0].Rows[0]["nr_ecf"].ToInt32();

                var row = ds.Tables[0].Rows[0];

                // SuperTroco data for this sale is looked up once. The model stays null when the
                // sale has none, and later the change line subtracts its coupon value and an extra
                // line prints it.
                var supertrocoBD = new PersistenciaDB.SuperTroco.SuperTroco(clsObjetos.CN);
                var supertrocoModel = supertrocoBD.VerificaSeVendaAtualPossuiSuperTroco(_lngCdVd);

                if (supertrocoModel != null)
                    supertrocoModel = supertrocoBD.AtualizaSuperTrocoModel(supertrocoModel);

                // The printer header must go out first. Every later block is appended below it.
                if (!clsImpSoftwareBasico.ImprimeCabecalho())
                { return false; }

                if (ReimpressaoDANFE)
                {
                    sbMensagem.Clear();
                    sbMensagem.AppendLine("REIMPRESSAO DE COMPROVANTE");
                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0, 1, enumImpTextAlign.Center, 7, false, false)) { return false; }
                }

                sbMensagem.Clear();
                sbMensagem.AppendLine("Documento Auxiliar da Nota Fiscal de\n Consumidor Eletronica");
                if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 8, false, false)) { return false; }

                // A sts_pend of 0 marks an authorized note and gets a plain separator as wide as
                // the printer's column count. A non-zero value marks contingency, which prints its
                // pending-authorization banner instead in the full layout.
                if (row["sts_pend"].ToInt32() == 0)
                {
                    sbMensagem.Clear();
                    sbMensagem.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString().Trim(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false))
                    { return false; }
                }

                // Full layout: items, totals, payments, access key, consumer and protocol. The
                // reduced branch prints only the lookup text and the key.
                if (!TipoImpressao.ImpressaoReduzida)
                {
                    sbMensagem.Clear();
                    if (row["sts_pend"].ToInt32() != 0)
                    {
                        ImprimeLinha(ref sbMensagem);
                        // LAYOUT_IMPRESSAO_NFCE picks a single left-aligned sentence, while the
                        // other layout prints two centered lines.
                        if (clsParametros.LAYOUT_IMPRESSAO_NFCE)
                        {
                            sbMensagem.AppendLine("Emitida em contingencia. Pendente de autorizacao");
                            if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false))
                                return false;
                        }
                        else
                        {
                            sbMensagem.AppendLine("EMITIDA EM CONTIGENCIA");
                            sbMensagem.AppendLine("Pendente de autorizacao");
                            if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false))
                                return false;
                        }

                        sbMensagem.Clear();
                        ImprimeLinha(ref sbMensagem);
                    }
                    sbMensagem.AppendLine("Codigo  Descricao        Qtde  UN VlUnit VlTotal");
                    sbMensagem.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false))
                    { return false; }

                    // Cleared once before both item passes so kit items and normal items add into
                    // the same discount and quantity accumulators.
                    strVlrDescRat = string.Empty;
                    
                    //Verifica se foi utilizado kit virtual para busca os itens
                    Produto produtoBD = new Produto(clsObjetos.CN);
                    // Virtual-kit items are printed first with the kit flag true. The normal rows
                    // of the sale follow, so both sets add to dblVlrDesc and intQtdeProdVenda.
                    if (produtoBD.BuscaProdKitVirtual(ref dsKit, _lngCdVd))
                    {
                        //Envia Itens Kit Virtual
                        EnviaItensImpressaoCupom(true, dsKit.Tables[0].Rows, ref dblVlrDesc, ref intQtdeProdVenda, ref strVlrDescRat);
                    }

                    EnviaItensImpressaoCupom(false, ds.Tables[0].Rows, ref dblVlrDesc, ref intQtdeProdVenda, ref strVlrDescRat);

                    
                    sbMensagem.Clear();
                    sbMensagem.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    // The item count is an integer but is printed with the two-decimal format.
                    sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qtde. total de itens", intQtdeProdVenda.Formatar("N2")));
                    // When the non-conjugated ISS total is positive, it is taken off the gross
                    // item total. For example, a gross total of 100 with 20 of ISS prints 80.00.
                    // With no ISS the gross total prints as read.
                    string temp3 = vlrTotalISSNaoConjugada > 0 ? (row["vlr_to_bruto_it"].ToDouble() - vlrTotalISSNaoConjugada).Formatar("N2") : row["vlr_to_bruto_it"].ToDouble().Formatar("N2");
                    sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor total R$ ", temp3));
                    sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Desconto R$", dblVlrDesc.Formatar("N2")));

                    if (clsParametros.UTILIZA_FRETE_NFCE && row["vlr_frete_tot"].ToDouble() > 0)
                    {
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Frete R$", row["vlr_frete_tot"].ToDouble().Formatar("N2")));
                    }

                    // With ISS, the amount to pay is recomputed from the printed total minus the
                    // accumulated discount, so 80.00 less 5 of discount prints 75.00. Without ISS,
                    // vlr_to_liq_vd from the view is used.
                    string temp2 = vlrTotalISSNaoConjugada > 0 ? (temp3.ToDouble() - dblVlrDesc).Formatar("N2") : row["vlr_to_liq_vd"].ToDouble().Formatar("N2");
                    sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor a Pagar ", temp2));
                    sbMensagem.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("FORMA PAGAMENTO", "VALOR PAGO R$"));

                    // Each payment method prints only when its value is positive. The cash line
                    // adds the change, less any card donation from ExisteDoacaoCartao, back onto
                    // the cash value. For example, 50 cash, 10 change and 2 donated print 58.00,
                    // or 38.00 when 20 of ISS is also taken off.
                    if (row["vlr_dinh"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = row["vlr_dinh"].ToDouble() + (row["vlr_troco"].ToDouble() - ExisteDoacaoCartao(_lngCdVd));
                        aux = vlrTotalISSNaoConjugada > 0 ? aux - vlrTotalISSNaoConjugada : aux;
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Dinheiro", (aux.ToDouble()).Formatar("N2")));
                    }
                    // Every payment line below follows one pattern: the non-conjugated ISS total
                    // is subtracted from it when that total is positive.
                    if (row["vlr_chqs"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_chqs"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_chqs"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Cheques", aux.Formatar("N2")));
                    }
                    
                    if (row["vlr_cartao_debito"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_cartao_debito"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_cartao_debito"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Cartao Debito", aux.Formatar("N2")));
                    }
                    if (row["vlr_cartao_credito"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_cartao_credito"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_cartao_credito"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Cartao Credito", aux.Formatar("N2")));
                    }
                    // QR payments print one line per payment, labelled with that payment's method,
                    // instead of a single total line.
                    if (row["vlr_qr_beltaro"].ToDouble() > 0)
                    {
                        double vlrAux = 0;
                        // Payments come from the QR Beltaro API unless the TEF manager is Dtef or
                        // SiTef is used with Dtef PIX. In those cases the Dtef table is read
                        // instead.
                        if (clsParametros.GERENCIADOR_TEF != (int)enumGerenciadorTEF.Dtef && !clsParametros.UTILIZA_SITEF_COM_DTEF_PIX)
                        {
                            TEF.QrBeltaroApi _qrBeltaroApi = new TEF.QrBeltaroApi(ref clsObjetos.CN);
                            // Payments for this sale are listed as fiscal-coupon payments, and the
                            // ISS total is subtracted from each payment separately.
                            var lstPagamentos = _qrBeltaroApi.ListaPagamentosQrBeltaroVenda(enumTpCupom.CupomFiscal, _lngCdVd);

                            // Each QR Beltaro payment prints as its own line labelled with its
                            // method, and the ISS amount is subtracted from each of them.
                            foreach (var pagamento in lstPagamentos)
                            {
                                vlrAux = vlrTotalISSNaoConjugada > 0 ? pagamento.vlr_qr_beltaro - vlrTotalISSNaoConjugada : pagamento.vlr_qr_beltaro;
                                sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qr Beltaro " + pagamento.payment_method, vlrAux.Formatar("N2")));
                            }
                        }
                        else
                        {
                            var ds_qr_beltaro = new DataSet();
                            // This source fills a DataSet, and each row gives its amount in
                            // vl_cartao and its method label in ds_forma_pag_qr_beltaro.
                            TEF.DtefApi.ListaPagamentosQrBeltaroVenda(ref ds_qr_beltaro, _lngCdVd);

                            foreach (DataRow row_qr_beltaro in ds_qr_beltaro.Tables[0].Rows)
                            {
                                vlrAux = vlrTotalISSNaoConjugada > 0 ? row_qr_beltaro["vl_cartao"].ToDouble() - vlrTotalISSNaoConjugada : row_qr_beltaro["vl_cartao"].ToDouble();
                                sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Qr Beltaro " + row_qr_beltaro["ds_forma_pag_qr_beltaro"].ToString(), vlrAux.Formatar("N2")));
                            }
                        }

                    }
                    if (row["vlr_pix_scope"].ToDouble() > 0)
                    {
                        double vlrAux = 0;
                        vlrAux = vlrTotalISSNaoConjugada > 0 ? row["vlr_pix_scope"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_pix_scope"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Pix", vlrAux.Formatar("N2")));
                    }

                    if (row["vlr_crediario"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_crediario"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_crediario"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Crediario", aux.Formatar("N2")));
                        // The caller gets this flag back through ref only when a reprint includes
                        // a store-credit payment.
                        if (ReimpressaoDANFE)
                        { ReimpressaoCred = true; }
                        
                    }
                    if (row["vlr_conv"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_conv"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_conv"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Convenio", aux.Formatar("N2")));
                    }
                    if (row["vlr_dup"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_dup"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_dup"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Duplicata", aux.Formatar("N2")));
                    }
                    if (row["vlr_tickets"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_tickets"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_tickets"].ToDouble();
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Vale Compra", aux.Formatar("N2")));
                    }
                    if (row["vlr_ncc"].ToDouble() > 0)
                    {
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_ncc"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_ncc"].ToDouble();
                        // The same NCC value is labelled CASHBACK when utilizaOpenCashBack is
                        // true, and NCC otherwise.
                        if (utilizaOpenCashBack())
                        {
                            sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("CASHBACK", aux.Formatar("N2")));
                        }
                        else
                        {
                            sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("NCC", aux.Formatar("N2")));
                        }
                    }
                    if (row["vlr_conv_pbm"].ToDouble() > 0)
                    {
                        // forma pagto referente ao credito sobre a compra
                        Venda _venda = new Venda(_CnDB);
                        // The PBM type comes from a new Venda over the same connection. Two of its
                        // types print as store credit, and every other type prints as PBM cash.
                        tpConv = _venda.GetTipoPBMVenda();
                        double aux = 0;
                        aux = vlrTotalISSNaoConjugada > 0 ? row["vlr_conv_pbm"].ToDouble() - vlrTotalISSNaoConjugada : row["vlr_conv_pbm"].ToDouble();
                        if (tpConv == enumTpConv.EPharma || tpConv == enumTpConv.VidaLink)
                            sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Credito Loja", aux.Formatar("N2")));
                        else
                            sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Pbm Dinheiro", aux.Formatar("N2")));
                    }

                    // Printed change takes off the ISS total and the SuperTroco coupon value. For
                    // example, 10 of change with a coupon of 3 prints 7.00, and with 2 of ISS it
                    // prints 5.00.
                    if (row["vlr_troco"].ToDouble() > 0)
                    {
                        var vlrTroco = row["vlr_troco"].ToDouble();
                        var vlrTrocoTemp = 0.0;
                        var supertrocoValorCupom = supertrocoModel == null ? 0 : supertrocoModel.ValorCupom.ToDouble();

                        vlrTrocoTemp = vlrTotalISSNaoConjugada > 0 ? vlrTroco - vlrTotalISSNaoConjugada - supertrocoValorCupom : vlrTroco - supertrocoValorCupom;
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Troco R$", vlrTrocoTemp.Formatar("N2")));
                    }

                    if (supertrocoModel != null)
                    {
                        sbMensagem.AppendLine(clsFuncoes.PreparaTextoRelGerencial("Valor do SuperTroco R$", supertrocoModel.ValorCupom.Formatar("N2")));
                    }

                    // Append rather than AppendLine, so the closing separator adds no empty line
                    // before this block is printed.
                    sbMensagem.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false))
                    { return false; }

                    // The lookup text and URL print centered in a separate call before the access
                    // key.
                    sbMensagem.Clear();
                    sbMensagem.AppendLine("Consulta pela chave de acesso em");
                    sbMensagem.Append(URL_CONSULTA_NFCE);

                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false))
                    { return false; }

                    sbMensagem.Clear();
                    // The access key is formatted by FormatarChaveAcesso, in condensed font under
                    // LAYOUT_IMPRESSAO_NFCE and in normal font otherwise.
                    sbMensagem.AppendLine(FormatarChaveAcesso(row["chv_nfce"].ToString()));
                    if (clsParametros.LAYOUT_IMPRESSAO_NFCE)
                    {
                        if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false))
                            return false;
                    }
                    else
                    {
                        if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false))
                            return false;
                    }
                    sbMensagem.Clear();
                    sbMensagem.Append("CONSUMIDOR-");
                    // The customer document is reduced to digits. Eleven digits print as CPF with
                    // name and address. Any other non-empty length prints as CNPJ with the name
                    // cut to the printer's column count, and an empty value prints the
                    // unidentified-consumer text.
                    if (row["cgc_cpf"].ToString().Trim().LimpaNumeros() != "")
                    {
                        if (row["cgc_cpf"].ToString().Trim().LimpaNumeros().Length == 11)
                        {
                            sbMensagem.AppendLine("CPF: " + row["cgc_cpf"].ToString().Trim().MascaraCNPJCPF() + "\nNome: " + row["nm_cli"].ToString() + "\nEndereco:" + row["end_cli"].ToString());
                        }
                        else
                        {
                            sbMensagem.AppendLine("CNPJ: " + row["cgc_cpf"].ToString().Trim().MascaraCNPJCPF() + "\n" + row["nm_cli"].ToString().Left(clsObjetos.iECNF.getQtdeColImpressora()));
                        }
                    }
                    else
                    {
                        sbMensagem.Append("CONSUMIDOR NAO IDENTIFICADO");
                    }

                    // The copy is labelled for the establishment only on a reprint of a
                    // contingency note. In all other cases it is the consumer copy.
                    bool bMensagemContijg = row["sts_pend"].ToInt32() != 0;
                    string cVia = bMensagemContijg && ReimpressaoDANFE ? "Estabelecimento" : "Consumidor";

                    sbMensagem.Append("\n Numero Ecf:" + row["nr_ecf"].ToString() + " Serie:" + row["cd_nf_serie"].ToString().ToString() + " " + row["dt_emi"].ToDate().FormatarData("dd/MM/yyyy HH:mm:ss") + "\n Via " + cVia + "\n");

                    sbMensagem.AppendLine("Protocolo de Autorizacao: " + row["aut_nfce"].ToString());
                    sbMensagem.AppendLine("Data/Hora: " + row["dt_emi"].ToDate().FormatarData("dd/MM/yyyy HH:mm:ss"));
                    // A homolog_nfce of 1 adds the test-environment notice stating the note has no
                    // fiscal value.
                    if (row["homolog_nfce"].ToInt32() == 1)
                    {
                        sbMensagem.AppendLine("NFC-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                    }

                    // The contingency notice repeats here after the protocol, using the same
                    // layout choice as the banner at the top.
                    if (bMensagemContijg)
                    {
                        if (clsParametros.LAYOUT_IMPRESSAO_NFCE)
                        {
                            sbMensagem.AppendLine("Emitida em contingencia. Pendente de autorizacao");
                        }
                        else
                        {
                            sbMensagem.AppendLine("EMITIDA EM CONTIGENCIA");
                            sbMensagem.Append("Pendente de autorizacao");
                        }
                    }

                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 7, false, false))
                    { return false; }
                }
                else
                {
                    // The reduced layout keeps only the lookup URL and access key, at size 6
                    // instead of 7, before the QR code.
                    sbMensagem.Clear();
                    sbMensagem.AppendLine("Consulta pela chave de acesso em");
                    sbMensagem.Append(URL_CONSULTA_NFCE);
                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false))
                    { return false; }

                    sbMensagem.Clear();
                    sbMensagem.AppendLine(FormatarChaveAcesso(row["chv_nfce"].ToString()));

                    if (clsParametros.LAYOUT_IMPRESSAO_NFCE)
                    {
                        if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0, 0, enumImpTextAlign.Center, 6, false, false))
                            return false;
                    }
                    else
                    {
                        if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 6, false, false))
                            return false;
                    }
                }

                sbMensagem.Clear();
                // The QR code holds url_danfe_nfce and prints in both layouts. A failure here
                // stops the receipt before the footer.
                sbMensagem.Append(row["url_danfe_nfce"].ToString());
                if (!clsObjetos.iECNF.EmiteQRCode(sbMensagem.ToString(), enumImpTextAlign.Center, false))
                { return false; }

                if (!TipoImpressao.ImpressaoReduzida)
                {
                    // The tax block prints only if at least one of the federal, state or municipal
                    // estimates is positive, and each part appears only when it is positive. The
                    // source line uses FONTE_IBPT in upper case, or a fixed text when that setting
                    // is empty.
                    temp = FONTE_IBPT.ToUpper();
                    dblVlrImposto = row["vlr_imposto"].ToDouble();
                    dblVlrImpostoEst = row["vlr_imposto_uf"].ToDouble();
                    dblVlrImpostoMun = row["vlr_imposto_mun"].ToDouble();

                    sbMensagem.Clear();
                    if ((dblVlrImposto > 0 || dblVlrImpostoEst > 0) || dblVlrImpostoMun > 0)
                    {
                        sbMensagem.Append("Val Aprox.Tributos R$: ");
                        if (dblVlrImposto > 0)
                            sbMensagem.Append(dblVlrImposto.Formatar("N2") + " Fed. ");
                        if (dblVlrImpostoEst > 0)
                            sbMensagem.Append(dblVlrImpostoEst.Formatar("N2") + " Est. ");
                        if (dblVlrImpostoMun > 0)
                            sbMensagem.Append(dblVlrImpostoMun.Formatar("N2") + " Mun. ");

                        // FONTE DO IMPOSTO 
                        if (temp == "")
                            sbMensagem.AppendLine("\nFonte: IBPT/FECOMERCIO-RJ      Xe67eQ");
                        else
                            sbMensagem.AppendLine("\nFonte: " + temp);
                    }
                    // The separator and the text from inf_cpl_nfce print even when no tax estimate
                    // was shown.
                    sbMensagem.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false))
                    { return false; }

                    sbMensagem.Clear();
                    sbMensagem.Append(row["inf_cpl_nfce"].ToString());
                    if (!clsObjetos.iECNF.ImprimeTexto(sbMensagem.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false))
                    { return false; }

                    sbMensagem.Clear();
                }

                
                // The footer closes the receipt. Only after it prints is the sale's status
                // updated.
                if (!clsImpSoftwareBasico.ImprimeRodape(false, true, 0, 0, true))
                { return false; }
 
                // The sale record is loaded by company, branch and sale code, its print status is
                // set to emitted, and it is saved through Venda.AlteraVenda. Both failures are
                // only logged and still return true, because the receipt is already printed.
                PDV_VD _vd = new PDV_VD();
                venda = new Venda(_CnDB);

                _vd.cd_emp = clsObjetos.intCdEmp;
                _vd.cd_filial = clsObjetos.intCdFilial;
                _vd.cd_vd = _lngCdVd;
                if (!_CnDB.getReg<PDV_VD>(ref _vd, 1))
                {
                    GravaLog("Dados da venda nao encontrado para a atualizacao do status da impressao.");
                    return true;
                }
                _vd.st_imp = enumStImpDANFE.stEmitido;
                venda.DadosVenda = _vd;
                if (!venda.AlteraVenda(true))
                {
                    GravaLog("Nao foi possivel alterar o status de emissao do DANFE na venda.");
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {

                // Both the message and the full exception text with stack trace are logged before
                // returning false.
                GravaLog(ex.Message);
                GravaLog(ex.ToString());
                return false;
            }
            finally
            {
                // Clearing DadosVenda releases the loaded sale record from the Venda instance.
                if (venda != null)
                {
                    // Zera instância
                    venda.DadosVenda = null;
                }
                // The reduced-print flag is cleared on every way out, including a declined print
                // or a printer failure, so it never carries over to the next receipt.
                TipoImpressao.ImpressaoReduzida = false;
            }
        }
    }
}
