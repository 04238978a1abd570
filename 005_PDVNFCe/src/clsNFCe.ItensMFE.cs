/*
 * Builds the item list and totals of a fiscal document from a sale DataSet. Each row of the first
 * table becomes one Det entry carrying product data, either ICMS or ISSQN tax, and PIS/COFINS, and
 * the entries are appended to NFe.det in row order. Sale-level amounts come from the first row
 * only, while running sums gathered in the loop fill NFe.Total.ICMSTot and, when service value was
 * summed, ISSQNtot. A false return means validation, an unlisted tax code or a caught exception
 * stopped the work, and any items already appended stay in NFe.det.
 */
using System.Data;
using ZalreRo;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using System.Data.SqlClient;
using System.Data.SQLite;
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml.Serialization;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ToolTip;
using NITGEN.SDK.NBioBSP;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using PDVNFCe.PersistenciaDB.Produtos;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Runtime.Remoting.Messaging;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        #region Preenche tags

        /// <summary>
        /// Fills NFe in place; NFe.ide and NFe.emit.enderEmit must already be set because the
        /// homologation text and the municipality and country codes are read from them. An empty
        /// first table makes the Rows[0] reads throw, which the catch turns into false.
        /// </summary>
        private bool PreencheItensMFE(ref NFe NFe, DataSet dsVenda)
        {
            try
            {
                //variaveis para os produtos

                PersistenciaDB.Produtos.Produto _CnProduto = new PersistenciaDB.Produtos.Produto(_CnDB);

                // Sequential item number written to nItem, starting at 1 and advanced only after
                // an item is fully built.
                int dsItem = 1;

                double vlr_desconto = Math.Round(dsVenda.Tables[0].Rows[0]["vlr_desc"].ToDouble(), 2);

                // Starts as the gross item total. Each service item's qTrib × vUnCom is subtracted
                // from it later, so vProd ends as the goods-only part: gross 150.00 with a service
                // of 2 × 25.00 leaves 100.00.
                double vlr_to_it = Math.Round(dsVenda.Tables[0].Rows[0]["vlr_to_bruto_it"].ToDouble(), 2);
                double vlr_liq_it = dsVenda.Tables[0].Rows[0]["vlr_to_liq_it"].ToDouble();
                // Sale net total; it becomes vNF as it stands, not as a sum of the item values.
                double vlr_liq_vd = dsVenda.Tables[0].Rows[0]["vlr_to_liq_vd"].ToDouble();
                // Only ICMS items add to this discount total; service discounts are left out of
                // vDesc.
                double tt_vDesc = 0;

                double tt_vBC = 0;
                double tt_vICMS = 0;
                double tt_vIsento = 0;
                double tt_vBCST = 0;
                double tt_vST = 0;
                double tt_vBCISS = 0;
                double tt_vISS = 0;
                double tt_vServ = 0;

                foreach (DataRow dr in dsVenda.Tables[0].Rows)
                {
                    Det NFeDetalhe = new Det();

                    // Any value other than tpImpostoICMS sends the row down the ISSQN branch.
                    enumTpImposto tipo_imposto = (enumTpImposto)dr["tipo_imposto"].ToInt32();

                    NFeDetalhe.Prod.nItem = dsItem;

                    // A row that fails validation aborts the whole document, not just that item.
                    if (!ValidaDadosProduto(dr))
                        return false;

                    // GTIN precedence: the code returned here, else the stored ean if it is
                    // positive and passes ValidaCodigoBarras, else a placeholder.
                    string cEAN = RetornarCodigoGTIN(dr["cd_prod"].ToString(), dr["ean"].ToString());

                    clsFuncoes.LogSistema("codigoBarrasGTIN: " + cEAN);

                    //preecnhendo gtin automatico caso nao tenha cadastrato o gtin
                    if (!string.IsNullOrEmpty(cEAN))
                    {
                        NFeDetalhe.Prod.cEAN = cEAN;
                        NFeDetalhe.Prod.cEANTrib = cEAN;
                    }
                    else
                    {
                        //caso nao tenha gtin cadastrado e nem preenchido o automatico carrega o gtin smnt caso tenha codigo de cadastro
                        if (dr["ean"].ToLong() > 0 && _CnProduto.ValidaCodigoBarras(dr["ean"].ToString()))
                        {
                            NFeDetalhe.Prod.cEAN = dr["ean"].ToString();
                            NFeDetalhe.Prod.cEANTrib = dr["ean"].ToString();
                        }
                        else
                        {
                            // With the flag on, the placeholder is always "SEM GTIN"; with it off,
                            // an MFE emitter gets an empty string instead. cEANTrib mirrors
                            // whichever value is chosen.
                            if (clsParametros.HABILITAR_LAYOUT_SAT_ATUALIZADO)
                                NFeDetalhe.Prod.cEAN = "SEM GTIN";
                            else
                                NFeDetalhe.Prod.cEAN = clsObjetos.Emissor == enumTipoEmissor.MFE ? string.Empty : "SEM GTIN";
                            NFeDetalhe.Prod.cEANTrib = NFeDetalhe.Prod.cEAN;
                        }
                    }

                    // In homologation only the first item, found by det still being empty, gets
                    // the fixed notice text; later items keep their cleaned description.
                    if (NFe.ide.tpAmb == enumTipoAmbiente.Homologacao && NFe.det.Count == 0)
                        NFeDetalhe.Prod.xProd = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                    else
                        NFeDetalhe.Prod.xProd = clsFuncoes.RemoverCharEspecial(dr["ds_prod"].ToString());

                    NFeDetalhe.Prod.cProd = dr["cd_prod"].ToString();

                    // NCM becomes "00" only with the flag on and either a zero NCM or a service
                    // item; with the flag off a zero NCM is passed through as it is.
                    if (((dr["ncm_prod"].ToLong() == 0) || tipo_imposto == enumTpImposto.tpImpostoISS) && clsParametros.HABILITAR_LAYOUT_SAT_ATUALIZADO)
                    {
                        NFeDetalhe.Prod.NCM = "00";
                    }
                    else
                    {
                        NFeDetalhe.Prod.NCM = dr["ncm_prod"].ToString();
                    }

                    NFeDetalhe.Prod.CdItem = dr["cd_it"].ToLong();
                    NFeDetalhe.Prod.uCom = dr["cd_un_vd"].ToString();
                    // Quantity and prices are rounded to two decimals, so a quantity of 0.333 is
                    // sent as 0.33.
                    NFeDetalhe.Prod.qCom = Math.Round(dr["qt_it"].ToDouble(), 2);
                    NFeDetalhe.Prod.qTrib = Math.Round(dr["qt_it"].ToDouble(), 2);
                    NFeDetalhe.Prod.vUnCom = Math.Round(dr["vlr_it"].ToDouble(), 2);
                    NFeDetalhe.Prod.vProd = Math.Round(dr["vlr_tot_it"].ToDouble(), 2);
                    NFeDetalhe.Prod.vUnTrib = Math.Round(dr["vlr_it"].ToDouble(), 2);
                    NFeDetalhe.Prod.EXTIPI = string.Empty;
                    NFeDetalhe.Prod.uTrib = dr["cd_un_vd"].ToString();
                    // Item discount plus its share of the prorated sale discount, for example 1.00
                    // + 0.25 = 1.25.
                    NFeDetalhe.Prod.vDesc = Math.Round(dr["vlr_desc_it"].ToDouble() + dr["vlr_desc_tot_rat"].ToDouble(), 2);
                    NFeDetalhe.Prod.vFrete = 0;
                    NFeDetalhe.Prod.vOutro = 0;
                    NFeDetalhe.Prod.vSeg = 0;
                    NFeDetalhe.Prod.CFOP = dr["cfop"].ToString();
                    NFeDetalhe.Prod.indTot = enumIndicadorTotal.ValorCompoeTotal;
                    NFeDetalhe.Prod.CEST = dr["nr_cest"].ToInt32();

                    string CST = string.Empty;
                    double vBC = 0;
                    double vICMS = 0;
                    double vBCSt = 0;
                    double vBCPro = 0;
                    double pICMSST = 0;
                    double pRedBC = 0;
                    double vIsento = 0;
                    double vOutros = 0;
                    double vICMSSt = 0;

                    if (tipo_imposto == enumTpImposto.tpImpostoICMS)
                    {
                        tt_vDesc += NFeDetalhe.Prod.vDesc;

                        // The tax code is padded to three digits and its last two kept, so 60 and
                        // 160 both give "60". Codes outside this list warn the user and abort the
                        // whole document.
                        switch (dr["cd_trib_fc"].ToInt32().Formatar("000").Right(2))
                        {
                            case "00":
                            case "10":
                            case "20":
                            case "40":
                            case "41":
                            case "50":
                            case "51":
                            case "60":
                            case "61":
                            case "70":
                            case "80":
                            case "81":
                            case "90":
                                CST = dr["cd_trib_fc"].ToInt32().Formatar("000").Right(2);
                                break;
                            default:
                                clsFuncoes.Advertencia("CST do produto " + dr["ds_prod"].ToString() + " não definida(tabela: EST_TRIB - campo tabela: CD_TRIB_FC).");
                                return false;
                        }

                        // Works out base, rate and tax for the CST. Codes 70, 80, 81 and 90 pass
                        // the first switch but match no case here, so their values stay zero.
                        switch (dr["cd_trib_fc"].ToInt32().Formatar("000").Right(2))
                        {
                            case "00":
                                vBCPro = dr["tx_icms_it"].ToDouble();
                                // Full base: net 100.00 at a rate of 18 gives vBC 100.00 and vICMS
                                // 18.00.
                                vBC = Math.Round((dr["vlr_liq_it"].ToDouble()), 2);
                                vICMS = Math.Round((vBC * (vBCPro / 100)), 2);
                                tt_vBC += vBC;
                                tt_vICMS += vICMS;
                                break;
                            case "20":
                                vBCPro = dr["tx_icms_it"].ToDouble();
                                pRedBC = dr["tx_red_it"].ToDouble();
                                // Base is the net value times pRedBC percent: net 200.00 with
                                // pRedBC 60 gives vBC 120.00 and vOutros 80.00, and at a rate of
                                // 12 vICMS is 14.40.
                                vBC = Math.Round((dr["vlr_liq_it"].ToDouble() * (pRedBC / 100)), 2);
                                vOutros = Math.Round((dr["vlr_liq_it"].ToDouble() - vBC), 2);
                                vICMS = Math.Round((vBC * (vBCPro / 100)), 2);
                                tt_vBC += vBC;
                                tt_vICMS += vICMS;
                                break;

                            case "40":
                            case "41":
                            case "50":
                            case "51":
                                // Exempt and non-taxed lines only add their net value to the
                                // exempt total; no ICMS values are set.
                                vIsento = dr["vlr_liq_it"].ToDouble();
                                tt_vIsento += vIsento;
                                break;
                            case "10":
                            case "30":
                                pICMSST = dr["tx_icms_it"].ToDouble();
                                // For code 10 the item's own ICMS base stays zero, and the net
                                // value is used as the ST base taxed at the row's rate.
                                vBCSt = Math.Round(dr["vlr_liq_it"].ToDouble(), 2);
                                vICMSSt = Math.Round(vBCSt * (pICMSST / 100), 2);
                                tt_vBCST += vBCSt;
                                tt_vST += vICMSSt;
                                break;
                            case "60":
                                vBCPro = 0;
                                vBC = 0;
                                vICMS = 0;
                                break;
                            case "61":
                                vBCPro = 0;
                                vBC = 0;
                                vICMS = 0;
                                break;
                        }
                        // Values the switch did not set stay at their initial zero.
                        NFeDetalhe.Imposto.ICMS.pICMS = Math.Round(vBCPro, 2);                                       // Alíquota
                        NFeDetalhe.Imposto.ICMS.vBC = Math.Round(vBC, 2);                                            // Valor BC
                        NFeDetalhe.Imposto.ICMS.vICMS = Math.Round(vICMS, 2);                                        // Valor final ICMS
                        NFeDetalhe.Imposto.ICMS.CST = CST;
                        NFeDetalhe.Imposto.ICMS.modBC = enumDeterminacaoBaseIcms.ValorOperacao;
                        NFeDetalhe.Imposto.ICMS.modBCST = enumDeterminacaoBaseIcmsST.ListaNegativa;
                        NFeDetalhe.Imposto.ICMS.orig = (enumOrigemMercadoria)dr["origem_produto"].ToInt32();
                        NFeDetalhe.Imposto.ICMS.pICMSST = pICMSST;
                        NFeDetalhe.Imposto.ICMS.pMVAST = 0;
                        NFeDetalhe.Imposto.ICMS.pRedBC = pRedBC;
                        NFeDetalhe.Imposto.ICMS.vBCST = Math.Round(vBCSt, 2);
                        NFeDetalhe.Imposto.ICMS.vICMSST = Math.Round(vICMSSt, 2);

                        // For a micro-company the CST is replaced by a CSOSN looked up from the
                        // three-digit code and the result of TipoRegimeEmpresa. The base, ICMS and
                        // exempt running totals are reset on each ICMS item, so they end at zero,
                        // while the ST totals keep accumulating.
                        if (clsObjetos.Filial.flag_micro_empresa == 1)
                        {
                            int uf = TipoRegimeEmpresa(dr["cd_trib_fc"].ToString());
                            NFeDetalhe.Imposto.ICMS.CSOSN = PersistenciaDB.Produtos.Imposto.BuscaCSTSN(dr["cd_trib_fc"].ToInt32().Formatar("000"), uf).ToInt32();
                            NFeDetalhe.Imposto.ICMS.CST = string.Empty;
                            tt_vBC = 0;
                            tt_vICMS = 0;
                            tt_vIsento = 0;
                        }
                    }
                    else
                    {
                        // Service tax uses the net value as base and the tx_icms_it column as
                        // rate: 50.00 at 5 gives vISSQN 2.50. Both municipality fields take the
                        // emitter's code.
                        NFeDetalhe.Imposto.ISSQN.vBC = Math.Round(dr["vlr_liq_it"].ToDouble(), 2);
                        NFeDetalhe.Imposto.ISSQN.vAliq = dr["tx_icms_it"].ToDouble();
                        NFeDetalhe.Imposto.ISSQN.vISSQN = Math.Round(dr["vlr_liq_it"].ToDouble() * (dr["tx_icms_it"].ToDouble() / 100), 2);
                        NFeDetalhe.Imposto.ISSQN.cMunFG = NFe.emit.enderEmit.cMun;
                        NFeDetalhe.Imposto.ISSQN.cListServ = dr["nr_serv"].ToString();
                        NFeDetalhe.Imposto.ISSQN.indISS = enumIndISS.ExigivelTomador;
                        NFeDetalhe.Imposto.ISSQN.cMun = NFe.emit.enderEmit.cMun;
                        NFeDetalhe.Imposto.ISSQN.cPais = NFe.emit.enderEmit.cPais;
                        NFeDetalhe.Imposto.ISSQN.indIncentivo = false;

                        // Removes the service amount from the goods total and adds the item's
                        // vProd to the service total.
                        vlr_to_it -= NFeDetalhe.Prod.qTrib * NFeDetalhe.Prod.vUnCom;
                        tt_vServ += NFeDetalhe.Prod.vProd;

                        tt_vBCISS += NFeDetalhe.Imposto.ISSQN.vBC;
                        tt_vISS += NFeDetalhe.Imposto.ISSQN.vISSQN;
                    }

                    DataSet dsPisCofins = null;

                    // The lookup fills dsPisCofins by reference, and only its first row is read.
                    // When it returns false, both taxes are sent with CST "04" and all values at
                    // zero.
                    if (BuscaPisConfins(ref dsPisCofins, dr["cd_prod"].ToString()))
                    {
                        double BCpis;

                        double vlr_pis = 0;

                        double BCCofins;

                        double vlr_cofins = 0;

                        // A tax type of 1 taxes the net value at the stored percent: 100.00 at
                        // 1.65 gives 1.65. Any other type keeps the net value as base but sends
                        // zero tax, while the percent is still copied below.
                        if (dsPisCofins.Tables[0].Rows[0]["CST_TP_TRIB_PIS"].ToInt32() == 1)
                        {
                            BCpis = dr["vlr_liq_it"].ToDouble();
                            vlr_pis = Math.Round(dr["vlr_liq_it"].ToDouble() * dsPisCofins.Tables[0].Rows[0]["PERC_PIS"].ToDouble() / 100, 2);
                        }
                        else
                        {
                            BCpis = dr["vlr_liq_it"].ToDouble();
                            vlr_pis = 0;
                        }

                        if (dsPisCofins.Tables[0].Rows[0]["CST_TP_TRIB_COFINS"].ToInt32() == 1)
                        {
                            BCCofins = dr["vlr_liq_it"].ToDouble();
                            vlr_cofins = Math.Round(dr["vlr_liq_it"].ToDouble() * dsPisCofins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble() / 100, 2);
                        }
                        else
                        {
                            BCCofins = dr["vlr_liq_it"].ToDouble();
                            vlr_cofins = 0;
                        }

                        // The stored CST number is padded to two digits, so a stored 1 becomes "01".
                        // A stored two-digit value is kept as it is.
                        NFeDetalhe.Imposto.PIS.CST = dsPisCofins.Tables[0].Rows[0]["CD_CST_PIS"].ToInt32().Formatar("00");
                        NFeDetalhe.Imposto.PIS.pPIS = dsPisCofins.Tables[0].Rows[0]["PERC_PIS"].ToDouble();
                        NFeDetalhe.Imposto.PIS.qBCProd = 0;
                        NFeDetalhe.Imposto.PIS.vAliqProd = 0;
                        NFeDetalhe.Imposto.PIS.vBC = BCpis;
                        NFeDetalhe.Imposto.PIS.vPIS = vlr_pis;

                        NFeDetalhe.Imposto.COFINS.CST = dsPisCofins.Tables[0].Rows[0]["CD_CST_COFINS"].ToInt32().Formatar("00");
                        NFeDetalhe.Imposto.COFINS.pCOFINS = dsPisCofins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble();
                        NFeDetalhe.Imposto.COFINS.qBCProd = 0;
                        NFeDetalhe.Imposto.COFINS.vAliqProd = 0;
                        NFeDetalhe.Imposto.COFINS.vBC = BCCofins;
                        NFeDetalhe.Imposto.COFINS.vCOFINS = vlr_cofins;
                    }
                    else
                    {
                        NFeDetalhe.Imposto.PIS.CST = "04";
                        NFeDetalhe.Imposto.PIS.pPIS = 0;
                        NFeDetalhe.Imposto.PIS.qBCProd = 0;
                        NFeDetalhe.Imposto.PIS.vAliqProd = 0;
                        NFeDetalhe.Imposto.PIS.vBC = 0;
                        NFeDetalhe.Imposto.PIS.vPIS = 0;

                        NFeDetalhe.Imposto.COFINS.CST = "04";
                        NFeDetalhe.Imposto.COFINS.pCOFINS = 0;
                        NFeDetalhe.Imposto.COFINS.qBCProd = 0;
                        NFeDetalhe.Imposto.COFINS.vAliqProd = 0;
                        NFeDetalhe.Imposto.COFINS.vBC = 0;
                        NFeDetalhe.Imposto.COFINS.vCOFINS = 0;
                    }

                    dsItem += 1;

                    // The item is appended only after every field is set, so an early return never
                    // leaves a half-filled entry.
                    NFe.det.Add(NFeDetalhe);
                }

                // The totals are rounded once here, not per addition. PIS and COFINS totals are
                // always zero, whatever the items carry.
                NFe.Total.ICMSTot.vBC = Math.Round(tt_vBC, 2);
                NFe.Total.ICMSTot.vBCST = Math.Round(tt_vBCST, 2);
                NFe.Total.ICMSTot.vDesc = Math.Round(tt_vDesc, 2);
                NFe.Total.ICMSTot.vICMS = Math.Round(tt_vICMS, 2);
                NFe.Total.ICMSTot.vNF = Math.Round(vlr_liq_vd, 2);
                NFe.Total.ICMSTot.vProd = Math.Round(vlr_to_it, 2);
                NFe.Total.ICMSTot.vST = Math.Round(tt_vST, 2);
                NFe.Total.ICMSTot.vICMSDeson = 0;
                NFe.Total.ICMSTot.vPIS = 0;
                NFe.Total.ICMSTot.vCOFINS = 0;
                NFe.Total.ICMSTot.vIPI = 0;
                NFe.Total.ICMSTot.vII = 0;
                NFe.Total.ICMSTot.vFrete = 0;
                NFe.Total.ICMSTot.vOutro = 0;
                NFe.Total.ICMSTot.vSeg = 0;
                NFe.Total.ICMSTot.vTotTrib = 0;

                // The service total block is filled only when at least one service item had a
                // positive value, and its competence date is taken from clsFuncoes.GetData().
                if (tt_vServ > 0)
                {
                    NFe.Total.ISSQNtot.vServ = tt_vServ;
                    NFe.Total.ISSQNtot.vBC = tt_vBCISS;
                    NFe.Total.ISSQNtot.vISS = tt_vISS;
                    NFe.Total.ISSQNtot.dCompet = clsFuncoes.GetData().ToDate();
                    NFe.Total.ISSQNtot.vPIS = 0;
                    NFe.Total.ISSQNtot.vCOFINS = 0;
                }

                return true;
            }
            catch (Exception exc)
            {
                // The error is both logged and shown to the user before the method reports
                // failure.
                clsFuncoes.LogSistema("Erro Preenche Itens na classe CLSNFCE.cs .\n " + exc.Message);
                clsFuncoes.Critica("Erro Preenche Itens na classe CLSNFCE.cs .\n " + exc.Message);
                return false;
            }
        }

        #endregion
    }
}
