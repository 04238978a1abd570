/*
 * Fills the item, tax and payment sections of an NFe object from a sale DataSet. The first table
 * of that DataSet holds one row per item, and sale-level amounts are read from its first row.
 * PreencheItens turns each row into a Det with product data, ICMS or ISSQN data and PIS/COFINS
 * data, and sums running totals that it writes to NFe.Total after the loop. PreenchePagamentos
 * adds one pag for each positive non-card amount. For a card sale, it loads the stored card
 * transactions, asks the MFE for a payment id and status through SolicitaPagamentoMfe,
 * StatusPagamento or EnviaStatusPagamento, saves the outcome, and adds one pag per transaction.
 * ValidaConfiguracoesTerminalPOS checks a dynamic set of POS settings for empty values. Both fill
 * methods append to the NFe passed by ref, use the shared connection _CnDB and read company,
 * branch and till settings from clsObjetos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Text;
using System.Web;
using System.Windows.Forms;

using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;

using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using ZalreRo;

using Newtonsoft.Json;
using PDVNFCe.PersistenciaDB;
using System.Runtime.Serialization.Json;
using System.Runtime.Remoting.Contexts;

namespace PDVNFCe {
    public partial class Mfe: IDisposable {
        /// <summary>
        /// Returns false, without throwing, in three cases: a row fails ValidaDadosProduto, a row
        /// has a CST outside the accepted list, or any exception is raised. Det entries appended
        /// before that point stay in NFe.det because NFe is passed by ref. An empty item table
        /// makes the Rows[0] reads below throw, which also ends in the catch and returns false.
        /// </summary>
        private bool PreencheItens(ref NFe NFe, DataSet dsVenda)
        {
            try
            {
                // Used only to check each item's bar code through ValidaCodigoBarras.
                PersistenciaDB.Produtos.Produto oProduto = new PersistenciaDB.Produtos.Produto(_CnDB);
                // Item numbering starts at 1 and rises by one for each row appended to NFe.det.
                Int32 iItem = 1;
                Double fCupomVlrDesconto,
                    vlr_tot_bruto,
                    vlr_tot_liq,
                    vlr_tot_liq_vd;

                // These running totals are accumulated across all rows and written to NFe.Total
                // after the loop.
                Double fTotalICMSBase = 0;
                Double fTotalICMSValor = 0;
                Double fTotalSubst = 0;
                Double fValorTotalICMSBaseIsento = 0;
                Double fTotalICMSBaseRed = 0;
                Double fIsento = 0;
                Double fRedBase = 0;
                Double fTotalICMSSubst = 0;
                Double fTotalISSQNBase = 0;
                Double fTotalISSQNValor = 0;
                Double fTotalISSQNServ = 0;
                Double vlr_tot_desconto_nf = 0;

                string sCST;
                // fBaseSubTit and fTotSubTit hold the substitution base and value of the current
                // item; they are reset on every row.
                Double fBaseIcms, fIcms, fTxIcms, fIcmsST = 0, fBaseSubTit = 0, fTotSubTit = 0;
                DataSet dsPcConfins = null;

                // Sale-level amounts come only from the first row. vlr_tot_bruto is reduced later
                // by every service item, so the vProd total covers goods only.
                fCupomVlrDesconto = Math.Round(dsVenda.Tables[0].Rows[0]["vlr_desc"].ToDouble(), 4);
                vlr_tot_bruto = Math.Round(dsVenda.Tables[0].Rows[0]["vlr_to_bruto_it"].ToDouble(),4); //total da nota sem acrescimos/descontos
                vlr_tot_liq = dsVenda.Tables[0].Rows[0]["vlr_to_liq_it"].ToDouble();
                vlr_tot_liq_vd = dsVenda.Tables[0].Rows[0]["vlr_to_liq_vd"].ToDouble(); //total da nota com acrescimos/descontos

                foreach (DataRow drItem in dsVenda.Tables[0].Rows)
                {
                    //instacia os objetos
                    Det det = new Det();
                    // tipo_imposto selects the ICMS branch; every other value goes to the else
                    // branch, which treats the item as ISSQN.
                    enumTpImposto TpImposto = (enumTpImposto)drItem["tipo_imposto"].ToInt32();

                    //dados do item
                    det.Prod.nItem = iItem;

                    // One invalid product stops the whole note rather than skipping the row.
                    if (!ValidaDadosProduto(drItem)) return false;

                    // The EAN is used only when it reads as a positive number and passes
                    // ValidaCodigoBarras. Otherwise both EAN fields get "SEM GTIN" for a non-MFE
                    // emitter and an empty string for MFE.
                    if (drItem["ean"].ToLong() > 0 && oProduto.ValidaCodigoBarras(drItem["ean"].ToString(), false))
                    {
                        det.Prod.cEAN = drItem["ean"].ToString();
                        det.Prod.cEANTrib = drItem["ean"].ToString();
                    }
                    else
                    {
                        det.Prod.cEAN = (clsObjetos.Emissor != enumTipoEmissor.MFE ? "SEM GTIN" : string.Empty);
                        det.Prod.cEANTrib = det.Prod.cEAN;
                    }
                    
                    // In the homologation environment, only the first item (when no Det has been
                    // added yet) gets the fixed test description; later items keep their own
                    // cleaned description.
                    if ((NFe.ide.tpAmb == enumTipoAmbiente.homologacao) && (NFe.det.Count == 0))
                        det.Prod.xProd = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                    else
                        det.Prod.xProd = clsFuncoes.RemoverCharEspecial(drItem["ds_prod"].ToString());
                    
                    det.Prod.cProd = drItem["cd_prod"].ToString();
                    det.Prod.NCM = drItem["ncm_prod"].ToString();
                    det.Prod.uCom = drItem["cd_un_vd"].ToString();
                    // Quantities and prices are rounded to four decimals, and the commercial and
                    // taxable units, quantities and prices are identical.
                    det.Prod.qCom = Math.Round(drItem["qt_it"].ToDouble(), 4);
                    det.Prod.qTrib = Math.Round(drItem["qt_it"].ToDouble(), 4);
                    det.Prod.vUnCom = Math.Round(drItem["vlr_it"].ToDouble(), 4);
                    det.Prod.vProd = Math.Round(drItem["vlr_tot_it"].ToDouble(), 4);
                    det.Prod.vUnTrib = Math.Round(drItem["vlr_it"].ToDouble(), 4);
                    det.Prod.EXTIPI = string.Empty;
                    det.Prod.uTrib = drItem["cd_un_vd"].ToString();
                    // The item discount is its own discount plus its share of the sale discount,
                    // rounded to two decimals; for example, 1.20 plus 0.35 gives 0.00 + 1.55.
                    det.Prod.vDesc = Math.Round(drItem["vlr_desc_it"].ToDouble() + drItem["vlr_desc_tot_rat"].ToDouble(), 2);
                    det.Prod.vFrete = 0;
                    det.Prod.vOutro = 0;
                    det.Prod.vSeg = 0;
                    det.Prod.CFOP = drItem["cfop"].ToString();
                    det.Prod.indTot = enumIndicadorTotal.valorDoItemCompoeTotalNF;
                    det.Prod.CEST = drItem["nr_cest"].ToInt32();
                    // sCST is cleared on every row so that an ISSQN item never carries the
                    // previous item's CST.
                    sCST = string.Empty;

                    //dados do imposto
                    fBaseIcms = 0;
                    fIcms = 0;
                    fIcmsST = 0;
                    fTxIcms = 0;
                    fRedBase = 0;
                    fIsento = 0;
                    fTotalICMSBaseRed = 0;

                    //tratamento dos campos de valores
                    fBaseSubTit = 0;
                    fTotSubTit = 0;

                    if (TpImposto == enumTpImposto.tpImpostoICMS)
                    {
                        // Only ICMS items add their discount to the note's total discount; ISSQN
                        // item discounts are not counted there.
                        vlr_tot_desconto_nf += det.Prod.vDesc;

                        // The CST is taken as the last two characters of cd_trib_fc formatted with
                        // "000". For example, 20 gives "020" and then "20", while 160 gives "60".
                        // Any code outside this list stops the note with a warning that names the
                        // table and field.
                        switch (drItem["cd_trib_fc"].ToInt32().Formatar("000").Right(2))
                        {
                            case "00":
                            case "10":
                            case "20":
                            case "40":
                            case "41":
                            case "50":
                            case "51":
                            case "60":
                            case "70":
                            case "80":
                            case "81":
                            case "90":
                                sCST = drItem["cd_trib_fc"].ToInt32().Formatar("000").Right(2);
                                break;
                            default:
                                clsFuncoes.Advertencia("CST do produto " + drItem["ds_prod"].ToString() + " não definida(tabela: EST_TRIB - campo tabela: CD_TRIB_FC).");
                                return false;
                        }

                        switch (drItem["cd_trib_fc"].ToInt32().Formatar("000").Right(2))
                        {
                            // CST 00 taxes the full net item value; for example, 50.00 at 18
                            // percent gives an ICMS of 9.00.
                            case "00":
                                //totalização
                                fTxIcms = drItem["tx_icms_it"].ToDouble();
                                fBaseIcms = Math.Round(drItem["vlr_liq_it"].ToDouble(),2);
                                fIcms = Math.Round(fBaseIcms * (fTxIcms / 100), 2);

                                fTotalICMSBase += fBaseIcms;
                                fTotalICMSValor += fIcms;
                                break;
                            // For CST 20, tx_red_it is the percentage of the net value kept as the
                            // base. For example, a net of 100.00 with tx_red 60 gives a base of
                            // 60.00 and a reduced part of 40.00, and at 18 percent the ICMS is
                            // 10.80.
                            case "20":
                                //totalização
                                fTxIcms = drItem["tx_icms_it"].ToDouble();
                                fRedBase = drItem["tx_red_it"].ToDouble(); 
                                fBaseIcms = Math.Round(drItem["vlr_liq_it"].ToDouble() * (fRedBase / 100),2);
                                fTotalICMSBaseRed = Math.Round(drItem["vlr_liq_it"].ToDouble() - fBaseIcms,2);
                                fIcms = Math.Round(fBaseIcms * (fTxIcms / 100), 2);

                                fTotalICMSBase += fBaseIcms;
                                fTotalICMSValor += fIcms;
                                break;
                            // For these CSTs only the net value is summed into the exempt total;
                            // the base, rate and ICMS stay at zero.
                            case "40":
                            case "41":
                            case "50":
                            case "51":
                                //totalização
                                fIsento = drItem["vlr_liq_it"].ToDouble();
                                fValorTotalICMSBaseIsento += fIsento;
                                break;
                            // For substitution, tx_icms_it is used as the ST rate on the net
                            // value; for example, 200.00 at 12 percent gives an ST base of 200.00
                            // and an ST value of 24.00.
                            case "10":
                            case "30":
                                //totalização
                                fIcmsST = drItem["tx_icms_it"].ToDouble();
                                fBaseSubTit = Math.Round(drItem["vlr_liq_it"].ToDouble(),2);
                                fTotSubTit = Math.Round(fBaseSubTit * (fIcmsST / 100),2);
                                fTotalSubst += fBaseSubTit;
                                fTotalICMSSubst += fTotSubTit;
                                break;
                            // CST 60 writes an explicit zero rate, base and ICMS.
                            case "60":
                                fTxIcms = 0;
                                fBaseIcms = 0;
                                fIcms = 0;
                                break;
                        }

                        // The item's ICMS group always uses the operation value as modBC and the
                        // enum default for modBCST, whatever the CST.
                        det.Imposto.ICMS.pICMS = Math.Round(fTxIcms, 2);
                        det.Imposto.ICMS.vBC = Math.Round(fBaseIcms, 2);
                        det.Imposto.ICMS.vICMS = Math.Round(fIcms, 2);
                        det.Imposto.ICMS.CST = sCST;
                        det.Imposto.ICMS.modBC = enumDeterminacaoBaseIcms.vlrOperacao;
                        det.Imposto.ICMS.modBCST = default(enumDeterminacaoBaseIcmsST);
                        det.Imposto.ICMS.orig = (enumOrigemMercadoria)drItem["origem_produto"].ToInt32();
                        det.Imposto.ICMS.pICMSST = fIcmsST;
                        det.Imposto.ICMS.pMVAST = 0;
                        // For CST 20, pRedBC holds 100 minus the kept percentage, so the example
                        // above writes 40. For other CSTs it passes fRedBase, which was reset to
                        // zero.
                        det.Imposto.ICMS.pRedBC = (sCST == "20" ? Math.Round(100 - fRedBase, 2) : fRedBase);
                        det.Imposto.ICMS.vBCST = Math.Round(fBaseSubTit, 2);
                        det.Imposto.ICMS.vICMSST = Math.Round(fTotSubTit, 2);

                        // For a micro-enterprise branch, the CSOSN comes from BuscaCSTSN and the
                        // CST is cleared. The ICMS base, value and exempt totals are zeroed after
                        // this item has added to them, so they end at zero whenever the last ICMS
                        // item takes this path.
                        if (clsObjetos.Filial.flag_micro_empresa == 1)
                        {
                            det.Imposto.ICMS.CSOSN = BuscaCSTSN(sCST.Trim()).ToInt32();
                            det.Imposto.ICMS.CST = string.Empty;

                            //TOTALIZAÇÕES ICMS 
                            fTotalICMSBase = 0;
                            fTotalICMSValor = 0;
                            fValorTotalICMSBaseIsento = 0;
                        }

                    }
                    else //ISSQN
                    {
                        // The ISSQN base is the net item value, and the rate is read from
                        // tx_icms_it. For example, 80.00 at 5 percent gives an ISSQN of 4.00. The
                        // municipality and country come from the emitter's address.
                        det.Imposto.ISSQN.vBC = Math.Round(drItem["vlr_liq_it"].ToDouble(),2);
                        det.Imposto.ISSQN.vAliq = drItem["tx_icms_it"].ToDouble();
                        det.Imposto.ISSQN.vISSQN = Math.Round((drItem["vlr_liq_it"].ToDouble() * (drItem["tx_icms_it"].ToDouble() / 100)),2);
                        det.Imposto.ISSQN.cMunFG = NFe.emit.enderEmit.cMun;
                        det.Imposto.ISSQN.cListServ = drItem["nr_serv"].ToString();
                        det.Imposto.ISSQN.indISS = enumIndISS.exigivel;
                        det.Imposto.ISSQN.cMun = NFe.emit.enderEmit.cMun;
                        det.Imposto.ISSQN.cPais = NFe.emit.enderEmit.cPais;
                        det.Imposto.ISSQN.indIncentivo = false;

                        // The service's quantity times unit price is removed from the note's gross
                        // total, while its vProd goes to the service total. This keeps goods and
                        // services in separate totals.
                        vlr_tot_bruto -= (det.Prod.qTrib * det.Prod.vUnCom);
                        fTotalISSQNServ += det.Prod.vProd;

                        fTotalISSQNBase += det.Imposto.ISSQN.vBC;
                        fTotalISSQNValor += det.Imposto.ISSQN.vISSQN;
                    }

                    // BuscaPisConfins fills dsPcConfins by ref and reports whether a PIS/COFINS
                    // setting exists for the product. The same DataSet variable is reused for
                    // every row.
                    if (BuscaPisConfins(ref dsPcConfins, drItem["cd_prod"].ToString()))
                    {
                        double pis_bc = 0;
                        double pis_vlr = 0;
                        double cofins_bc = 0;
                        double cofins_vlr = 0;

                        // Tax type 1 computes the value as the net item value times PERC_PIS/100,
                        // rounded to two decimals; for example, 100.00 at 1.65 gives 1.65. Other
                        // types keep the net value as the base with a zero value. COFINS below
                        // follows the same rule with its own columns.
                        if (dsPcConfins.Tables[0].Rows[0]["CST_TP_TRIB_PIS"].ToInt32() == 1)
                        {
                            pis_bc = drItem["vlr_liq_it"].ToDouble();
                            pis_vlr = Math.Round(drItem["vlr_liq_it"].ToDouble() * (dsPcConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble() / 100), 2);
                        }
                        else
                        {
                            pis_bc = drItem["vlr_liq_it"].ToDouble();
                            pis_vlr = 0;
                        }


                        if (dsPcConfins.Tables[0].Rows[0]["CST_TP_TRIB_COFINS"].ToInt32() == 1)
                        {
                            cofins_bc = drItem["vlr_liq_it"].ToDouble();
                            cofins_vlr = Math.Round(drItem["vlr_liq_it"].ToDouble() * (dsPcConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble() / 100), 2);
                        }
                        else
                        {
                            cofins_bc = drItem["vlr_liq_it"].ToDouble();
                            cofins_vlr = 0;
                        }

                        // The stored CST is padded to two digits. For example, 1 becomes "01".
                        det.Imposto.PIS.CST = dsPcConfins.Tables[0].Rows[0]["CD_CST_PIS"].ToInt32().Formatar("00");
                        det.Imposto.PIS.pPIS = dsPcConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble();
                        det.Imposto.PIS.qBCProd = 0;
                        det.Imposto.PIS.vAliqProd = 0;
                        det.Imposto.PIS.vBC = pis_bc;
                        det.Imposto.PIS.vPIS = pis_vlr;

                        det.Imposto.COFINS.CST = dsPcConfins.Tables[0].Rows[0]["CD_CST_COFINS"].ToInt32().Formatar("00");
                        det.Imposto.COFINS.pCOFINS = dsPcConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble();
                        det.Imposto.COFINS.qBCProd = 0;
                        det.Imposto.COFINS.vAliqProd = 0;
                        det.Imposto.COFINS.vBC = cofins_bc;
                        det.Imposto.COFINS.vCOFINS = cofins_vlr;
                    }
                    else
                    {
                        // With no setting found, both PIS and COFINS get CST "04" with every
                        // amount at zero.
                        det.Imposto.PIS.CST = "04";
                        det.Imposto.PIS.pPIS = 0;
                        det.Imposto.PIS.qBCProd = 0;
                        det.Imposto.PIS.vAliqProd = 0;
                        det.Imposto.PIS.vBC = 0;
                        det.Imposto.PIS.vPIS = 0;

                        det.Imposto.COFINS.CST = "04";
                        det.Imposto.COFINS.pCOFINS = 0;
                        det.Imposto.COFINS.qBCProd = 0;
                        det.Imposto.COFINS.vAliqProd = 0;
                        det.Imposto.COFINS.vBC = 0;
                        det.Imposto.COFINS.vCOFINS = 0;
                    }

                    iItem++;

                    // Rows are appended in table order, so nItem matches each Det's position in
                    // NFe.det.
                    NFe.det.Add(det);
                }

                // vNF is the sale's total after additions and discounts, and vProd is the gross
                // total minus services. PIS, COFINS and the other listed totals are written as
                // zero regardless of the item values computed above.
                NFe.Total.ICMSTot.vBC = Math.Round(fTotalICMSBase, 2);
                NFe.Total.ICMSTot.vBCST = Math.Round(fTotalSubst, 2);
                NFe.Total.ICMSTot.vDesc = Math.Round(vlr_tot_desconto_nf, 2);
                NFe.Total.ICMSTot.vICMS = Math.Round(fTotalICMSValor, 2);
                NFe.Total.ICMSTot.vNF = Math.Round(vlr_tot_liq_vd, 2);
                NFe.Total.ICMSTot.vProd = Math.Round(vlr_tot_bruto, 2);   
                NFe.Total.ICMSTot.vST = Math.Round(fTotalICMSSubst, 2);   
                NFe.Total.ICMSTot.vICMSDeson = 0;
                NFe.Total.ICMSTot.vPIS = 0;
                NFe.Total.ICMSTot.vCOFINS = 0;
                NFe.Total.ICMSTot.vIPI = 0;
                NFe.Total.ICMSTot.vII = 0;
                NFe.Total.ICMSTot.vFrete = 0;
                NFe.Total.ICMSTot.vOutro = 0;
                NFe.Total.ICMSTot.vSeg = 0;
                NFe.Total.ICMSTot.vTotTrib = 0;

                //Tratamentos ISSQN
                if (fTotalISSQNServ > 0)
                {
                    // The service totals are filled only when at least one ISSQN item had a
                    // positive vProd. The competence date comes from clsFuncoes.GetData.
                    NFe.Total.ISSQNtot.vServ = fTotalISSQNServ;
                    NFe.Total.ISSQNtot.vBC = fTotalISSQNBase;
                    NFe.Total.ISSQNtot.vISS = fTotalISSQNValor;
                    NFe.Total.ISSQNtot.dCompet = clsFuncoes.GetData().ToDate();
                    NFe.Total.ISSQNtot.vPIS = 0;
                    NFe.Total.ISSQNtot.vCOFINS = 0;
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error is logged and also shown to the operator before false is returned.
                clsFuncoes.LogSistema("Erro Preenche Itens na classe CLSNFCE.cs .\n " + ex.Message, false, false);
                clsFuncoes.Critica("Erro Preenche Itens na classe CLSNFCE.cs .\n " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Always returns true when it completes. There is no try/catch here, so errors from
        /// database reads or MFE calls reach the caller. Each positive non-card amount adds exactly
        /// one pag entry.
        /// </summary>
        private bool PreenchePagamentos(ref NFe NFe, DataSet dsVenda) {
            DataRow drVenda = dsVenda.Tables[0].Rows[0];

            if (drVenda["vlr_dinh"].ToDouble() > 0) {
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.dinheiro;
                formaPgt.vPag = drVenda["vlr_dinh"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe recebimento em cheque
            if (drVenda["vlr_chqs"].ToDouble() > 0) {
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.cheque;
                formaPgt.vPag = drVenda["vlr_chqs"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe recebimento em crediario
            if (drVenda["vlr_crediario"].ToDouble() > 0) {
                // Store credit, agreement, duplicate, ticket, NCC and PBM amounts all map to
                // creditoLoja but are added as separate entries, so two positive amounts give two
                // creditoLoja payments.
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.creditoLoja;
                formaPgt.vPag = drVenda["vlr_crediario"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe conveniado
            if (drVenda["vlr_conv"].ToDouble() > 0) {
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.creditoLoja;
                formaPgt.vPag = drVenda["vlr_conv"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe vouchers
            if (drVenda["vlr_dup"].ToDouble() > 0) {
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.creditoLoja;
                formaPgt.vPag = drVenda["vlr_dup"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe ticket
            if (drVenda["vlr_tickets"].ToDouble() > 0) {
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.creditoLoja;
                formaPgt.vPag = drVenda["vlr_tickets"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe NCC
            if (drVenda["vlr_ncc"].ToDouble() > 0) {
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.creditoLoja;
                formaPgt.vPag = drVenda["vlr_ncc"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe PBM
            if (drVenda["vlr_conv_pbm"].ToDouble() > 0) {
                pag formaPgt = new pag();
                formaPgt.tPag = enumFormaPagamento.creditoLoja;
                formaPgt.vPag = drVenda["vlr_conv_pbm"].ToDouble();

                NFe.pag.Add(formaPgt);
            }

            //verifica se existe recebimento em cartao
            if (drVenda["vlr_cartao"].ToDouble() > 0) {
                StringBuilder stbSql = new StringBuilder();
                DataSet dsTef = new DataSet();
                DataSet dsPos = new DataSet();

                string codRede, bandeira;
                string intPolCartao = "0";
                string codModalidade = "0";
                string[] resposta;
                string statusBandeira = string.Empty;
                string idPagamento = string.Empty;
                string serialDispositivo = string.Empty;
                string formaPagamento = string.Empty;

                // idPlataforma and the MFE fields are reset for each transaction in the loop. The
                // POS settings row for this company, branch and till is loaded by parameterized
                // query, and both the POS and TEF paths below read its first row.
                string idPlataforma = string.Empty;

                //Buscando as configurações do terminal POS do caixa
                _CnDB.getReg(ref dsPos, new StringBuilder(" SELECT chaverequisicaopos, chavevalidadorpos, serialpos, codest, merchanid FROM pdv_cx_terminal_pos WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_cx = @cd_cx"),
                    new[] { new Npgsql.NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new Npgsql.NpgsqlParameter("cd_filial", clsObjetos.intCdFilial), new Npgsql.NpgsqlParameter("cd_cx", clsObjetos.intNrCaixa) }, 1);

                //Buscando se existem transacoes cartão para uma venda
                stbSql.Append(" SELECT cod_rede, nr_autorizacao, cod_modalidade, vl_cartao, trn_pos, gerenciador_tef, ");
                // Selects the card transactions of the current sale, Venda.lngCdVd, where trn_pos
                // is below 2, tp_adm is not 6 and st_transacao is not 2. nr_ecf is taken from the
                // matching pdv_vd row through a subquery.
                stbSql.Append("      ds_bandeira, cd_trn_tef, qt_parc,nsu_tef, idpgto_mfe, id_terminal_pos, cd_vd,");
                stbSql.Append("      (SELECT nr_ecf FROM pdv_vd WHERE pdv_vd.cd_emp = pdv_vd_tef.cd_emp AND pdv_vd.cd_filial = pdv_vd_tef.cd_filial AND pdv_vd.cd_vd = pdv_vd_tef.cd_vd) AS nr_ecf");
                stbSql.Append(" FROM pdv_vd_tef");
                stbSql.Append(" WHERE pdv_vd_tef.trn_pos < 2");
                stbSql.Append(" AND pdv_vd_tef.tp_adm <> 6");
                stbSql.Append(" AND pdv_vd_tef.st_transacao <> 2");
                stbSql.Append(" AND pdv_vd_tef.cd_emp = " + clsObjetos.intCdEmp);
                stbSql.Append(" AND pdv_vd_tef.cd_filial = " + clsObjetos.intCdFilial);
                stbSql.Append(" AND pdv_vd_tef.cd_vd = " + PersistenciaDB.Venda.lngCdVd);

                //executar sql
                if (_CnDB.getReg(ref dsTef, stbSql, 1)) {
                    foreach (DataRow drtef in dsTef.Tables[0].Rows) {
                        pag formaPgt = new pag();
                        // intPolCartao and codModalidade are reset to "0" on each transaction
                        // because StatusPagamento and EnviaStatusPagamento fill them by ref;
                        // without the reset, one card's values could carry over to the next.
                        intPolCartao = codModalidade = "0";
                        idPlataforma = string.Empty;


                        // A QRLINX transaction becomes an outros payment with only its amount; it
                        // skips the MFE exchange, the saving step and the brand data.
                        if (drtef["trn_pos"].ToInt32() == enumCartaoTipo.QRLINX.GetHashCode()) {
                            formaPgt.tPag = enumFormaPagamento.outros;
                        }
                        else {
                            // codRede is the first two characters of cod_modalidade and later
                            // decides between debit and credit.
                            codRede = drtef["cod_modalidade"].ToString().Trim().Left(2);
                            bandeira = drtef["ds_bandeira"].ToString().Trim().ToLower();

                            string cnpjRede = getCNPJRedeCartao(drtef["cd_vd"].ToInt32(), drtef["cd_trn_tef"].ToInt32());

                            // The POS serial is used only for a POS transaction linked to a
                            // terminal id above zero; otherwise the text "TEF" is used. Either
                            // value is passed as the payment form to SolicitaPagamentoMfe.
                            serialDispositivo = (drtef["id_terminal_pos"].ToInt32() > 0 && drtef["trn_pos"].ToInt32() == enumCartaoTipo.POS.GetHashCode()) ? dsPos.Tables[0].Rows[0]["serialpos"].ToString() : "TEF";
                            formaPagamento = serialDispositivo;
                            if (drtef["trn_pos"].ToInt32() == enumCartaoTipo.POS.GetHashCode()) {
                                // Envia Pagamento para MFE no POS
                                    idPagamento = SolicitaPagamentoMfe(drtef["nr_ecf"].ToString(), dsPos.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), 
                                    dsPos.Tables[0].Rows[0]["chaverequisicaopos"].ToString(), formaPagamento, dsPos.Tables[0].Rows[0]["codest"].ToString().Trim(), 
                                    dsPos.Tables[0].Rows[0]["merchanid"].ToString().Trim(), drtef["vl_cartao"].ToDouble().ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                if (!string.IsNullOrEmpty(idPagamento)) {
                                    // The reply is expected as "id|platform". The part before the
                                    // first bar becomes the payment id, and the part after it
                                    // becomes the platform id.
                                    resposta = idPagamento.Split(new char[] { '|' });
                                    idPagamento = resposta[0].ToString();
                                    idPlataforma = resposta[1].ToString();
                                }

                                // Consulta Status do pagamento - Utilizar idPagamento da resposta do método solicitaPagamento
                                if (idPagamento.ToInt32() > 0) {
                                    clsFuncoes.LogSistema($"Id pagamento: {idPagamento}", false, false);
                                    StatusPagamento(drtef["nr_ecf"].ToString(), dsPos.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), idPagamento, ref intPolCartao, 
                                        ref codModalidade, ref statusBandeira);
                                }

                                if (idPagamento.ToInt32() == 0) {
                                    clsFuncoes.LogSistema("Não foi retornado ID POS do MFE para prosseguir com envio Pagamento.", false, false);
                                }
                            }
                            else {
                                // The TEF path sends the same request and status query as the POS
                                // path; only its log text differs.
                                idPagamento = SolicitaPagamentoMfe(drtef["nr_ecf"].ToString(), dsPos.Tables[0].Rows[0]["chavevalidadorpos"].ToString(),
                                dsPos.Tables[0].Rows[0]["chaverequisicaopos"].ToString(),  formaPagamento, 
                                dsPos.Tables[0].Rows[0]["codest"].ToString().Trim(),
                                dsPos.Tables[0].Rows[0]["merchanid"].ToString().Trim(), drtef["vl_cartao"].ToDouble().ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                if (!String.IsNullOrEmpty(idPagamento)) {
                                    resposta = idPagamento.Split(new char[] { '|' });
                                    idPagamento = resposta[0].ToString();
                                    idPlataforma = resposta[1].ToString();
                                }

                                if (idPagamento.ToInt32() > 0) {
                                    clsFuncoes.LogSistema($"Id pagamento: {idPagamento}", false, false);
                                    StatusPagamento(drtef["nr_ecf"].ToString(), dsPos.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), idPagamento, ref intPolCartao, 
                                    ref codModalidade, ref statusBandeira);
                                }
                                if (idPagamento.ToInt32() == 0) {
                                    clsFuncoes.LogSistema("Não foi retornado ID TEF do MFE para prosseguir com envio Pagamento.", false, false);
                                }
                    }

                            // A second step runs when an id came back or when a stored idpgto_mfe
                            // is positive. A POS transaction queries the status again, preferring
                            // the stored id. Any other transaction sends its authorization,
                            // installments, NSU, amount and brand through EnviaStatusPagamento.
                            if (idPagamento.Length > 0 || drtef["idpgto_mfe"].ToInt32() > 0) {
                                if (drtef["trn_pos"].ToInt32() == enumCartaoTipo.POS.GetHashCode()) {

                                    if (drtef["idpgto_mfe"].ToInt32() > 0) {
                                        idPagamento = drtef["idpgto_mfe"].ToString();
                                    }

                                    StatusPagamento(drtef["nr_ecf"].ToString(), dsPos.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), idPagamento, ref intPolCartao, 
                                        ref codModalidade, ref statusBandeira);
                    }
                    else {
                                    EnviaStatusPagamento(drtef["nr_ecf"].ToString(), dsPos.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), drtef["nr_autorizacao"].ToString(), 
                                        drtef["qt_parc"].ToString(), drtef["nsu_tef"].ToString(), drtef["vl_cartao"].ToString(), 
                                        idPagamento, drtef["ds_bandeira"].ToString().Trim().ToLower(), ref intPolCartao, ref codModalidade);
                                }
                            }
                            else {
                                clsFuncoes.LogSistema("Não foi retornado ID TEF/POS do MFE para prosseguir validação pagamento!", false, false);
                        }

                            //Gravando os dados do pagamento no banco
                            GravarDadosPagamentoMfe(idPagamento, intPolCartao, codModalidade, drtef["trn_pos"].ToInt32(), idPlataforma, drtef["cd_trn_tef"].ToLong());

                            // The saving call just above runs even when no id was obtained. A
                            // trn_pos of 1 maps to tpIntegra 2, and every other value maps to 1.
                            if (drtef["trn_pos"].ToInt32() == 1) {
                                formaPgt.tpIntegra = 2;
                            }
                            else {
                                formaPgt.tpIntegra = 1;
                            }
                            // Modality codes "01" and "03" mean debit, and everything else means
                            // credit; for example, cod_modalidade "0312" gives "03", which is
                            // debit.
                            if (codRede == "01" || codRede == "03") {
                                formaPgt.tPag = enumFormaPagamento.cartaoDebito;
                            }
                            else {
                                formaPgt.tPag = enumFormaPagamento.cartaoCredito;
                            }

                            //se tiver Cnpj da rede, trata as informações complementratares
                            if (((cnpjRede != string.Empty) && (formaPgt.tpIntegra == 1)) || (formaPgt.tpIntegra == 2)) {
                                // Brands are matched by substring on the lowercased name, in this
                                // order, and the first match wins; for example, "Visa Electron"
                                // gives visa.
                                if (bandeira.IndexOf("visa") >= 0) {
                                    formaPgt.tBand = enumBandeiraCartao.visa;
                                }
                                else if (bandeira.IndexOf("mastercard") >= 0) {
                                    formaPgt.tBand = enumBandeiraCartao.mastercard;
                                }
                                else if ((bandeira.IndexOf("amex") >= 0) || (bandeira.IndexOf("express") >= 0)) {
                                    formaPgt.tBand = enumBandeiraCartao.americanExpress;
                                }
                                else if ((bandeira.IndexOf("soro") >= 0) || (bandeira.IndexOf("scard") >= 0)) {
                                    formaPgt.tBand = enumBandeiraCartao.sorocred;
                                }
                                else {
                                    formaPgt.tBand = enumBandeiraCartao.outros;
                                }

                                formaPgt.CNPJ = cnpjRede;
                                formaPgt.cAut = drtef["nr_autorizacao"].ToString();
                            }
                        }

                        // The amount comes from vl_cartao for every transaction, including QRLINX
                        // ones.
                        formaPgt.vPag = drtef["vl_cartao"].ToDouble();
                    

                        NFe.pag.Add(formaPgt);
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Expects an object that can be cast to IDictionary&lt;string, dynamic&gt;, such as an
        /// ExpandoObject; any other object makes the cast throw. Every key and value is logged, and
        /// false is returned when any value is empty.
        /// </summary>
        private bool ValidaConfiguracoesTerminalPOS(dynamic configuracaoTerminalPOS)
        {
            List<string> camposComErro = new List<string>();
            IDictionary<string, dynamic> parametros = configuracaoTerminalPOS;

            string mensagemLog = string.Empty;

            foreach (string key in parametros.Keys)
            {
                // A value counts as missing when its ToString result is empty; key names are
                // collected in upper case.
                if (string.IsNullOrEmpty(parametros[key].ToString()))
                    camposComErro.Add(key.ToUpper());

                // Each key adds one new line of the form "KEY: value" to a single log message,
                // which is written once after the loop.
                mensagemLog = string.Format("{0}\n{1}: {2}", mensagemLog, key.ToUpper(), parametros[key]);
            }

            clsFuncoes.LogSistema(mensagemLog, false, false);

            // One missing field produces a singular message and several produce a plural one; both
            // list the field names separated by commas.
            if (camposComErro.Count == 1)
            {
                clsFuncoes.Critica(string.Format("O terminal POS não foi configurado corretamente. A informação {0} não foi encontrada.", string.Join(", ", camposComErro.ToArray())));
                return false;
            }
            else if (camposComErro.Count > 1)
            {
                clsFuncoes.Critica(string.Format("O terminal POS não foi configurado corretamente. As informações {0} não foram encontradas.", string.Join(", ", camposComErro.ToArray())));
                return false;
            }

            return true;
        }
    }
}
