/*
 * Turns the rows of a sale DataSet into the item list and totals of an NFC-e document.
 * PreencheItens walks the first table row by row and builds one Det per row. Each Det gets product
 * data, an ICMS or ISSQN group, FCP values, PIS/COFINS and, when the reform parameter is on,
 * IBS/CBS groups. Each Det is appended to NFe.det while local accumulators collect the totals.
 * After the loop it writes ICMSTot, and when they apply, IBSCBSTot and ISSQNtot. It also sets the
 * class fields itemISSQN and nfeTotalICMSNaoConjugada and passes the desoneration flag to
 * AtualizaFlagDesonerado.
 */
using System;
using System.Data;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB.Produtos;
using PDVNFCe.Properties;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        #region void PreencheItens(NFe NFe, DataSet dsVenda)

        /// <summary>
        /// Returns true once every row is processed. Returns false if ValidaDadosProduto rejects a
        /// row, if required lot data is missing, or if any exception is thrown. Dets already
        /// appended to NFe.det stay there on a false return. The first table of dsVenda needs at
        /// least one row, because its first row is read before the loop; an empty table throws and
        /// ends in the catch.
        /// </summary>
        public bool PreencheItens(ref ZalreRo.ClassesNFe.NFe NFe, DataSet dsVenda)
        {
            // Any exception in the body, such as a missing column or an empty table, is logged,
            // shown as a critical message and turned into a false return.
            try
            {
                // Both helpers share the class connection _CnDB. Produto validates barcodes and
                // Venda decides whether a product needs lot records.
                Produto oProduto = new Produto(_CnDB);
                PersistenciaDB.Venda bd = new PersistenciaDB.Venda(_CnDB);
                // Sequential item number. It advances only for rows that reach the end of the
                // loop, so ISS rows skipped in non-conjugated mode leave no gap in the numbering.
                int intItem = 1;
                // Starts as the gross total read from the first row. ISS items are subtracted from
                // it in conjugated mode, and the result becomes the base of vProd.
                double dblTotalVenda = 0;
                double dblTotalDesconto = 0;
                double dblTotalICMS = 0;
                double dblTotalBASEICMS = 0;
                double dblTotalPIS = 0;
                double dblTotalPISServ = 0;
                double dblFrete = 0;
                double dblTotalNaoTributado = 0;
                double dblTotalCOFINS = 0;
                double dblTotalCOFINSServ = 0;
                //Variável para guardar dadaos do Produto(COFINS/PIS)
                DataSet ObjDsPisConfins = null;
                // VARIÁVES PARA IMPOSTOS
                // ICMS-ST
                double dblTotalICMSsST = 0;
                //Base Calculo ICMS-ST
                double dblTotalBASEICMSsST = 0;
                double dblTotalICMSDeson = 0;
                double dblTotalFCP = 0;
                double dblTotalFCPST = 0;
                double dblTotalFCPSTRet = 0;
                double dblTotalICMSEfetivo = 0;
                double dblTotalBASEICMSEfetivo = 0;
                // Sticky flag: once any row has desonerated ICMS and the abatement parameter is
                // on, it stays true for all later rows. Those rows then also get indDeduzDeson =
                // 1.
                bool bolICMSDesonerado = false; //Totalizador ICMS Deson. para não repetir o laço
                // Set when any row has IBS/CBS CST "410". The IBS/CBS total group is then written
                // even if the summed base is zero.
                bool bolReformaTrib = false; //Controle (410)

                #region Dados Venda

                // Read from row 0 only, so this column is treated as the whole sale's gross value
                // rather than summed per row.
                dblTotalVenda = dsVenda.Tables[0].Rows[0]["vlr_to_bruto_it"].ToDouble();
                #endregion

                #region Variaveis de Controle

                // Sum of the rounded net value (vlr_liq_it) of every non-ICMS row, whether the row
                // is skipped or kept as an ISSQN item. It is later added to or removed from the
                // note total depending on the conjugated mode.
                double valorTotalISSNFCePreenche = 0;
                // Receives the rounded vISSQN of each ISSQN item and ends up in ISSQNtot.vISS.
                double dblTotalVenda2 = 0;
                // Sum of ISSQN item bases, written to ISSQNtot.vBC.
                double dblTotalServ = 0;
                // IBS/CBS accumulators. They are filled only for rows whose IBS/CBS base is
                // positive or whose CST is "410", and they feed IBSCBSTot.
                double dblTotalBaseCalcIBSCBS = 0;
                double dblTotalGIBSUF = 0;
                double dblTotalGIBSMun = 0;
                double dblTotalCBS = 0;
                double dblTotalIBS = 0;
                double dblTotalDifIBSUF = 0;
                double dblTotalDifIBSMun = 0;
                double dblTotalDifCBS = 0;
                #endregion

                #region Monta Dets

                // Each row of the first table becomes one Det, except service rows skipped in
                // non-conjugated mode.
                foreach (DataRow dr in dsVenda.Tables[0].Rows)
                {
                    ZalreRo.ClassesNFe.Det Det = new ZalreRo.ClassesNFe.Det();

                    // The integer column is cast straight to the enum. Later code only tests for
                    // tpImpostoICMS, so any other value is handled as a service (ISSQN) item.
                    enumTpImposto tpImposto = (enumTpImposto)dr["tipo_imposto"].ToInt32();


                    // Without conjugated emission, service rows are left out of the document. Only
                    // their net value is kept so it can be removed from the product total later.
                    // The continue also skips the item-number increment.
                    if (!EMISSAO_NFC_E_CONJUGADA && (tpImposto.Equals(enumTpImposto.tpImpostoISS)))
                    {
                        itemISSQN = true;
                        valorTotalISSNFCePreenche += Math.Round(dr["vlr_liq_it"].ToDouble(), 2);
                        continue;
                    }


                    // The number is assigned before validation, but it is consumed only if the row
                    // completes.
                    Det.Prod.nItem = intItem;

                    // One invalid row aborts the whole document; Dets added earlier remain in
                    // NFe.det.
                    if (!ValidaDadosProduto(dr))
                    {
                        return false;
                    }

                    #region Monta detalhes do item

                    // The EAN is used only when its numeric value is positive and
                    // ValidaCodigoBarras accepts it. Otherwise the item has no barcode.
                    if (dr["ean"].ToLong() > 0 && oProduto.ValidaCodigoBarras(dr["ean"].ToString(), false))
                    {
                        Det.Prod.cEAN = dr["ean"].ToString();
                        Det.Prod.cEANTrib = dr["ean"].ToString();
                    }
                    else
                    {
                        // Vir SEM GTIN para itens sem CEAN, validar de acordo com o PDV.
                        Det.Prod.cEAN = clsObjetos.Emissor == enumTipoEmissor.MFE ? "" : "SEM GTIN";
                        // The taxable-unit EAN mirrors the commercial one: an empty string for the
                        // MFE emitter, "SEM GTIN" for the others.
                        Det.Prod.cEANTrib = Det.Prod.cEAN;
                    }

                    // In the homologation environment, the item added while NFe.det is still empty
                    // gets the fixed no-value description. That is the first item only if NFe.det
                    // was empty on entry.
                    if (NFe.ide.tpAmb == ZalreRo.Objetos.enumTipoAmbiente.tpAmbHomologacao && NFe.det.Count == 0)
                    {
                        Det.Prod.xProd = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                    }
                    else
                    {
                        // Special characters are stripped from the product description before it
                        // goes into the document.
                        Det.Prod.xProd = clsFuncoes.RemoverCharEspecial(dr["ds_prod"].ToString());
                    }

                    Det.Prod.cProd = dr["cd_prod"].ToString();

                    // A zero NCM is replaced: ICMS items get "00" and any other tax type gets
                    // eight zeros.
                    if (dr["ncm_prod"].ToLong() == 0)
                    {
                        Det.Prod.NCM = tpImposto == enumTpImposto.tpImpostoICMS ? "00" : "00000000"; //SERVIÇOS
                    }
                    else
                    {
                        Det.Prod.NCM = dr["ncm_prod"].ToString();
                    }

                    Det.Prod.cBenef = dr["cd_benef"].ToString();

                    // Commercial and taxable units both come from cd_un_vd, and both quantities
                    // come from qt_it, so the two unit groups stay identical.
                    Det.Prod.uCom = dr["cd_un_vd"].ToString();

                    Det.Prod.qTrib = dr["qt_it"].ToDouble();

                    Det.Prod.qCom = dr["qt_it"].ToDouble();

                    // Keeps the sale item code on the Det. The same cd_it is passed to
                    // AdicionaRastro for lot lookup.
                    Det.Prod.CdItem = dr["cd_it"].ToLong();

                    //ICMS DESONERADO
                    double dblICMSDesonItem = dr["vlr_icms_desonerado_it"].ToDouble();
                    // Summed for every row that reaches this point, ICMS or service. It becomes
                    // ICMSTot.vICMSDeson.
                    dblTotalICMSDeson += dblICMSDesonItem;

                    // A reason code is set only for rows with desonerated ICMS, and a stored zero
                    // falls back to reason 9.
                    if (dblICMSDesonItem > 0)
                    {
                        // The sticky flag changes only when the parameter allows deducting
                        // desonerated ICMS from the note value.
                        if (ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL)
                        {
                            bolICMSDesonerado = true;
                        }

                        var motivoIcmsDesonerado = dr["MOTIVO_DESONERADO_ICMS"].ToInt32();
                        Det.Imposto.ICMS.motDesICMS = motivoIcmsDesonerado == 0 ? 9 : motivoIcmsDesonerado; //DEFAULT
                    }

                    //CONTROLE VALOR UNITARIO RECEBE ACRESCIMO DEVIDO AO ICMS DESONERADO
                    if (ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL && bolICMSDesonerado)
                    {
                        // The desonerated amount is added back into the prices. Example: vlr_it
                        // 10.00, qt_it 2, desonerated 1.80 gives 0.90 per unit, so vUnCom = 10.90
                        // and vProd = 20.00 + 1.80 = 21.80. On later rows with no desoneration
                        // this adds zero.
                        double icmsDesonPorItem =
                            (dr["vlr_icms_desonerado_it"].ToDouble()) / dr["qt_it"].ToDouble();

                        Det.Prod.vUnCom = dr["vlr_it"].ToDouble() + icmsDesonPorItem;
                        Det.Prod.vProd = dr["vlr_tot_it"].ToDouble() + dr["vlr_icms_desonerado_it"].ToDouble();
                        Det.Prod.vUnTrib = dr["vlr_it"].ToDouble() + icmsDesonPorItem;

                        // Writes a log entry for each row that takes this path.
                        clsFuncoes.LogSistema("Validação ICMS-Desonerado", false, false);
                    }
                    else
                    {
                        // Without the add-back, the prices come straight from the row.
                        Det.Prod.vUnCom = dr["vlr_it"].ToDouble();
                        Det.Prod.vProd = dr["vlr_tot_it"].ToDouble();
                        Det.Prod.vUnTrib = dr["vlr_it"].ToDouble();
                    }

                    Det.Prod.EXTIPI = string.Empty;

                    Det.Prod.uTrib = dr["cd_un_vd"].ToString();

                    // Item discount plus the item's share of the sale-level discount, rounded to
                    // two places. Example: 0.333 + 1.005 = 1.338, which becomes 1.34.
                    Det.Prod.vDesc = Math.Round(dr["vlr_desc_it"].ToDouble() + dr["vlr_desc_tot_rat"].ToDouble(), 2);

                    // Prorated freight per item. It is accumulated into dblFrete for both ICMS and
                    // ISSQN items that stay in the document.
                    Det.Prod.vFrete = dr["vlr_frete_rat"].ToDouble();

                    Det.Prod.vOutro = 0.00;

                    Det.Prod.vSeg = 0.00;

                    Det.Prod.CFOP = dr["cfop"].ToString();

                    // Marks the item as counting toward the note total.
                    Det.Prod.indTot = ZalreRo.Objetos.enumIndicadorTotal.indTotSim;

                    dblFrete += Det.Prod.vFrete;

                    // True when the NCM text starts with "30". It is passed to AdicionaRastro as
                    // its second argument.
                    bool cestNcmExige = Det.Prod.NCM.ToString().StartsWith("30");


                    // Lot (rastro) data is attached only when all of these hold: SNGPC does not
                    // confront lot quantities, lot adjustment control is on, lot validation is not
                    // set to NaoExigido, and the database says the product controls lots.
                    if (clsParametros.SNGPC_CONFRONTA_QUANTIDADE_LOTE_VENDA == false &&
                        clsParametros.SNGPC_CONTROLE_AJUSTE_LOTE == true)
                    {
                        if (clsParametros.TP_VALIDACAO_LOTE_PDV != (int)ZalreRo.Objetos.enumTpValidacaoLotePDV.NaoExigido)
                        {
                            if (bd.ControlaInsercaoDeLote(dr["cd_prod"].ToLong()))
                            {
                                // If AdicionaRastro cannot find the required lot data, the
                                // operator sees a critical message naming the product and the
                                // document is abandoned.
                                if (!AdicionaRastro(ref Det.Prod, cestNcmExige, dr["cd_it"].ToInt32()))
                                {
                                    clsFuncoes.Critica(string.Format("As informações obrigatórias de lote para o produto {0} não foram encontradas.",
                                        Det.Prod.xProd.ToUpper()));
                                    return false;
                                }
                            }
                        }
                    }

                    // The ICMS tax code is padded to three digits before lookup, so 60 becomes
                    // "060". The CEST column is reduced to its digits before conversion.
                    Det.Prod.CEST = Imposto.RetornaCEST(dr["cd_trib_fc"].ToInt32().Formatar("000"),
                        clsFuncoes.LimpaNumeros(dr["nr_cest"].ToString()).ToInt32());

                    #endregion
                    #region ICMS-ISS

                    // ICMS rows fill the ICMS group and its totals. Every other row is emitted as
                    // an ISSQN item.
                    if (tpImposto == enumTpImposto.tpImpostoICMS)
                    {
                        #region Monta detalhes de impostos - ICMS

                        // Percentage fields are copied as stored. Monetary ICMS fields below are
                        // rounded to two decimal places.
                        Det.Imposto.ICMS.pICMS = dr["perc_icms"].ToDouble();

                        Det.Imposto.ICMS.vBC = Math.Round(dr["vlr_base_calc"].ToDouble(), 2);

                        Det.Imposto.ICMS.pRedBC = dr["perc_red_base_calc"].ToDouble();

                        Det.Imposto.ICMS.vICMS = Math.Round(dr["vlr_icms"].ToDouble(), 2);

                        // The determination modes of the ICMS base and the ST base are fixed and
                        // do not come from the row.
                        Det.Imposto.ICMS.modBC = ZalreRo.Objetos.enumDeterminacaoBaseIcms.dbiValorOperacao;

                        Det.Imposto.ICMS.orig = (ZalreRo.Objetos.enumOrigemMercadoria)dr["origem_produto"].ToInt32();

                        Det.Imposto.ICMS.modBCST = ZalreRo.Objetos.enumDeterminacaoBaseIcmsST.dbisTabelado;

                        Det.Imposto.ICMS.pICMSST = dr["perc_icms_subst"].ToDouble();

                        Det.Imposto.ICMS.vBCST = Math.Round(dr["vlr_base_subst"].ToDouble(), 2);

                        Det.Imposto.ICMS.vICMSST = Math.Round(dr["vlr_icms_subst"].ToDouble(), 2);

                        // The item's desonerated ICMS is recorded whether or not it is deducted.
                        // indDeduzDeson says whether vItem and the note value subtract it.
                        Det.Imposto.ICMS.vICMSDeson = Math.Round(dr["vlr_icms_desonerado_it"].ToDouble(), 2);

                        Det.Imposto.ICMS.indDeduzDeson = ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL && bolICMSDesonerado ? 1 : 0;

                        // Both vICMSSubstituto and vICMSSTRet are taken from the same vlr_icms_ret
                        // column.
                        Det.Imposto.ICMS.vICMSSubstituto = Math.Round(dr["vlr_icms_ret"].ToDouble(), 2);

                        Det.Imposto.ICMS.pST = Math.Round(dr["perc_st"].ToDouble(), 2);

                        Det.Imposto.ICMS.vBCSTRet = Math.Round(dr["vlr_base_calc_ret"].ToDouble(), 2);

                        Det.Imposto.ICMS.vICMSSTRet = Math.Round(dr["vlr_icms_ret"].ToDouble(), 2);

                        // Effective-ICMS fields are copied per item and also summed into vBCEfet
                        // and vICMSEfet of the totals.
                        Det.Imposto.ICMS.pRedBCEfet = Math.Round(dr["perc_red_base_calc_efet"].ToDouble(), 2);

                        Det.Imposto.ICMS.pICMSEfet = Math.Round(dr["perc_icms_efet"].ToDouble(), 2);

                        Det.Imposto.ICMS.vBCEfet = Math.Round(dr["vlr_base_calc_efet"].ToDouble(), 2);

                        Det.Imposto.ICMS.vICMSEfet = Math.Round(dr["vlr_icms_efet"].ToDouble(), 2);

                        #endregion


                        #region Totais ICMS

                        // Only ICMS items contribute to the discount total, so discounts on ISSQN
                        // items do not reach ICMSTot.vDesc.
                        dblTotalDesconto += Det.Prod.vDesc;

                        dblTotalBASEICMS += Det.Imposto.ICMS.vBC;

                        dblTotalICMS += Det.Imposto.ICMS.vICMS;

                        dblTotalNaoTributado += dr["vlr_isento"].ToDouble();

                        dblTotalBASEICMSsST += Det.Imposto.ICMS.vBCST;

                        dblTotalICMSsST += Det.Imposto.ICMS.vICMSST;

                        dblTotalBASEICMSEfetivo += Det.Imposto.ICMS.vBCEfet;

                        dblTotalICMSEfetivo += Det.Imposto.ICMS.vICMSEfet;

                        #endregion

                        // For companies not flagged as micro, the CST is the last two digits of
                        // the three-digit code. For example, 60 becomes "060" and then "60".
                        if (!(clsObjetos.Filial.flag_micro_empresa == 1))
                        {
                            Det.Imposto.ICMS.CST = dr["cd_trib_fc"].ToInt32().Formatar("000").Right(2);
                        }
                        else
                        {
                            // For micro companies, the CSOSN comes from Imposto.BuscaCSTSN, using
                            // the three-digit code and the regime returned by TipoRegimeEmpresa.
                            var rTipoRegime = TipoRegimeEmpresa(dr["cd_trib_fc"].ToString());

                            Det.Imposto.ICMS.CSOSN = Imposto.BuscaCSTSN(dr["cd_trib_fc"].ToInt32().Formatar("000"), rTipoRegime).ToInt32();

                            //Totais para Micro-Empresa
                            dblTotalBASEICMS = 0;
                            // These resets run after this row's values were added. For a micro
                            // company the ICMS base, ICMS and non-taxed totals therefore end at
                            // zero.
                            dblTotalICMS = 0;
                            dblTotalNaoTributado = 0;
                        }
                    }
                    else
                    {
                        // Reached by every non-ICMS row that was not skipped earlier. The
                        // itemISSQN class field records that the sale has a service item.
                        itemISSQN = true;

                        // The ISS base is the row's net value rounded to two places, and the rate
                        // comes from tx_icms_it.
                        Det.Imposto.ISSQN.vBC = Math.Round(dr["vlr_liq_it"].ToDouble(), 2);
                        Det.Imposto.ISSQN.vAliq = dr["tx_icms_it"].ToDouble();
                        // The item ISS value is written as 0.00, so the ISS sum built from it
                        // stays zero.
                        Det.Imposto.ISSQN.vISSQN = 0.00;
                        // The municipality and country of the service are copied from the
                        // emitter's address.
                        Det.Imposto.ISSQN.cMunFG = NFe.emit.enderEmit.cMun;
                        Det.Imposto.ISSQN.cListServ = dr["nr_serv"].ToString(); //Dados de cadastro especifico Ixledor.
                        Det.Imposto.ISSQN.indISS = ZalreRo.Objetos.enumIndISS.issNaoIncidencia;
                        Det.Imposto.ISSQN.cMun = NFe.emit.enderEmit.cMun;
                        Det.Imposto.ISSQN.cPais = NFe.emit.enderEmit.cPais;
                        Det.Imposto.ISSQN.indIncentivo = false;

                        //SUBTRAIR O TOTAL PARCIAL DE SERVIÇOS(ISS).
                        dblTotalVenda -= (Det.Prod.qTrib) * (Det.Prod.vUnCom);
                        // In conjugated mode the service value counts twice: quantity times unit
                        // price leaves the product total, and the net value joins the ISS total.
                        // Example: 2 × 15.00 = 30.00 is removed, and a net 28.00 is added.
                        valorTotalISSNFCePreenche += Math.Round(dr["vlr_liq_it"].ToDouble(), 2);

                        //Totais para ISSQN.
                        dblTotalServ += Det.Imposto.ISSQN.vBC;
                        // This sum is later written to ISSQNtot.vISS. It is the sum of the item
                        // ISS values.
                        dblTotalVenda2 += Math.Round(Det.Imposto.ISSQN.vISSQN, 2);
                    }

                    #endregion

                    #region FCP-FECOP

                    //FCP.
                    if (dr["perc_fcp"].ToDouble() > 0 && dr["vlr_base_calc"].ToDouble() > 0)
                    {
                        // The FCP group is filled only when both the percentage and the ICMS base
                        // are positive. The base is reused unrounded from vlr_base_calc.
                        Det.Imposto.ICMS.vBCFCP = dr["vlr_base_calc"].ToDouble();
                        Det.Imposto.ICMS.pFCP = dr["perc_fcp"].ToDouble();
                        Det.Imposto.ICMS.vFCP = dr["vlr_fecop"].ToDouble();

                        dblTotalFCP += Det.Imposto.ICMS.vFCP;
                    }

                    //FCP-ST.
                    if (dr["perc_fecop_st"].ToDouble() > 0 && dr["vlr_base_subst"].ToDouble() > 0)
                    {
                        // FCP-ST follows the same rule, using the ST base column.
                        Det.Imposto.ICMS.vBCFCPST = dr["vlr_base_subst"].ToDouble();
                        Det.Imposto.ICMS.pFCPST = dr["perc_fecop_st"].ToDouble();
                        Det.Imposto.ICMS.vFCPST = dr["vlr_fecop_st"].ToDouble();

                        dblTotalFCPST += Det.Imposto.ICMS.vFCPST;
                    }

                    //FCP-STRET.
                    if (dr["perc_fecop_ret"].ToDouble() > 0 && dr["vlr_base_calc_ret"].ToDouble() > 0)
                    {
                        // FCP on retained ST follows the same rule, using the retained-base
                        // column.
                        Det.Imposto.ICMS.vBCFCPSTRet = dr["vlr_base_calc_ret"].ToDouble();
                        Det.Imposto.ICMS.pFCPSTRet = dr["perc_fecop_ret"].ToDouble();
                        Det.Imposto.ICMS.vFCPSTRet = dr["vlr_fecop_ret"].ToDouble();

                        dblTotalFCPSTRet += Det.Imposto.ICMS.vFCPSTRet;
                    }

                    #endregion

                    #region PIS-COFINS

                    // Outside São Paulo, PIS/COFINS come from the product's registration. ICMS
                    // items feed the ICMSTot sums and service items feed the ISSQNtot sums;
                    // otherwise the two branches compute alike.
                    if (NFe.ide.cUF != (int)IxledorCFe.Classes.SatUF.SAO_PAULO)
                    {
                        if (tpImposto == enumTpImposto.tpImpostoICMS)
                        {
                            // BuscaPisConfins fills ObjDsPisConfins by reference, and only the
                            // first row of its first table is read. When no data is found, both
                            // taxes get CST "04" with zero values.
                            if (BuscaPisConfins(ref ObjDsPisConfins, dr["cd_prod"].ToString()))
                            {

                                double _basecalculoPIS = 0;
                                double _basecalculoCOFINS = 0;
                                double _vPIS = 0;
                                double _vCOFINS = 0;


                                #region Iva - problema flag micro
                                // PIS is charged only when its rate is positive and
                                // CST_TP_TRIB_PIS is 1. The value is base × rate / 100, rounded;
                                // for example, 100.00 at 1.65 gives 1.65. Otherwise the base is
                                // kept and the value is zero.
                                if (ObjDsPisConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble() > 0 && ObjDsPisConfins.Tables[0].Rows[0]["CST_TP_TRIB_PIS"].ToInt32() == 1) // PIS
                                {
                                    _basecalculoPIS = Math.Round(dr["vlr_base_calc_pis"].ToDouble(), 2);
                                    _vPIS = Math.Round(_basecalculoPIS * (ObjDsPisConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble() / 100), 2);
                                }
                                else
                                {
                                    _basecalculoPIS = Math.Round(dr["vlr_base_calc_pis"].ToDouble(), 2);
                                    _vPIS = 0;
                                }

                                // COFINS uses the same test with its own columns. For example, a
                                // base of 100.00 at 7.6 gives 7.60.
                                if (ObjDsPisConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble() > 0 && ObjDsPisConfins.Tables[0].Rows[0]["CST_TP_TRIB_COFINS"].ToInt32() == 1) // COFINS
                                {
                                    _basecalculoCOFINS = Math.Round(dr["vlr_base_calc_cofins"].ToDouble(), 2);
                                    _vCOFINS = Math.Round(_basecalculoCOFINS * (ObjDsPisConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble() / 100), 2);
                                }
                                else
                                {
                                    _basecalculoCOFINS = Math.Round(dr["vlr_base_calc_pis"].ToDouble(), 2);
                                    _vCOFINS = 0;
                                }
                                #endregion

                                // The stored code is padded to form the 2-digit CST, so 1 gives
                                // "01" and 49 stays "49".
                                Det.Imposto.PIS.CST = ObjDsPisConfins.Tables[0].Rows[0]["CD_CST_PIS"].ToInt32().Formatar("00");
                                Det.Imposto.PIS.pPIS = ObjDsPisConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble();
                                // These are rate-based taxes, so the quantity base and per-unit
                                // rate stay zero.
                                Det.Imposto.PIS.qBCProd = 0.00;
                                Det.Imposto.PIS.vAliqProd = 0.00;
                                Det.Imposto.PIS.vBC = _basecalculoPIS;
                                Det.Imposto.PIS.vPIS = _vPIS;
                                // Collected for ICMS items only; the total goes to ICMSTot.vPIS.
                                dblTotalPIS += Det.Imposto.PIS.vPIS;

                                Det.Imposto.COFINS.CST = ObjDsPisConfins.Tables[0].Rows[0]["CD_CST_COFINS"].ToInt32().Formatar("00");
                                Det.Imposto.COFINS.pCOFINS = ObjDsPisConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble();
                                Det.Imposto.COFINS.qBCProd = 0.00;
                                Det.Imposto.COFINS.vAliqProd = 0.00;
                                Det.Imposto.COFINS.vBC = _basecalculoCOFINS;
                                Det.Imposto.COFINS.vCOFINS = _vCOFINS;
                                dblTotalCOFINS += Det.Imposto.COFINS.vCOFINS;

                            }
                            else
                            {
                                // Fallback when the product has no PIS/COFINS data: CST "04" with
                                // zero rate, base and value.
                                Det.Imposto.PIS.CST = "04";
                                Det.Imposto.PIS.pPIS = 0;
                                Det.Imposto.PIS.qBCProd = 0.00;
                                Det.Imposto.PIS.vAliqProd = 0.00;
                                Det.Imposto.PIS.vBC = 0;
                                Det.Imposto.PIS.vPIS = 0;
                                dblTotalPIS += Det.Imposto.PIS.vPIS;

                                Det.Imposto.COFINS.CST = "04";
                                Det.Imposto.COFINS.pCOFINS = 0;
                                Det.Imposto.COFINS.qBCProd = 0.00;
                                Det.Imposto.COFINS.vAliqProd = 0.00;
                                Det.Imposto.COFINS.vBC = 0;
                                Det.Imposto.COFINS.vCOFINS = 0;
                                dblTotalCOFINS += Det.Imposto.COFINS.vCOFINS;
                            }
                        }

                        else
                        {
                            // Service-item version of the same PIS/COFINS calculation.
                            if (BuscaPisConfins(ref ObjDsPisConfins, dr["cd_prod"].ToString()))
                            {
                                double _basecalculoPIS = 0;
                                double _basecalculoCOFINS = 0;
                                double _vPIS = 0;
                                double _vCOFINS = 0;

                                if (ObjDsPisConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble() > 0 && ObjDsPisConfins.Tables[0].Rows[0]["CST_TP_TRIB_PIS"].ToInt32() == 1) // PIS
                                {
                                    _basecalculoPIS = Math.Round(dr["vlr_base_calc_pis"].ToDouble(), 2);
                                    _vPIS = Math.Round(_basecalculoPIS * (ObjDsPisConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble() / 100), 2);
                                }
                                else
                                {
                                    _basecalculoPIS = Math.Round(dr["vlr_base_calc_pis"].ToDouble(), 2);
                                    _vPIS = 0;
                                }

                                if (ObjDsPisConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble() > 0 && ObjDsPisConfins.Tables[0].Rows[0]["CST_TP_TRIB_COFINS"].ToInt32() == 1) // COFINS
                                {
                                    _basecalculoCOFINS = Math.Round(dr["vlr_base_calc_cofins"].ToDouble(), 2);
                                    _vCOFINS = Math.Round(_basecalculoCOFINS * (ObjDsPisConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble() / 100), 2);
                                }
                                else
                                {
                                    _basecalculoCOFINS = Math.Round(dr["vlr_base_calc_pis"].ToDouble(), 2);
                                    _vCOFINS = 0;
                                }

                                Det.Imposto.PIS.CST = ObjDsPisConfins.Tables[0].Rows[0]["CD_CST_PIS"].ToInt32().Formatar("00");
                                Det.Imposto.PIS.pPIS = ObjDsPisConfins.Tables[0].Rows[0]["PERC_PIS"].ToDouble();
                                Det.Imposto.PIS.qBCProd = 0.00;
                                Det.Imposto.PIS.vAliqProd = 0.00;
                                Det.Imposto.PIS.vBC = _basecalculoPIS;
                                Det.Imposto.PIS.vPIS = _vPIS;
                                // Service PIS and COFINS go to separate accumulators that are
                                // written only to ISSQNtot.
                                dblTotalPISServ += Det.Imposto.PIS.vPIS;

                                Det.Imposto.COFINS.CST = ObjDsPisConfins.Tables[0].Rows[0]["CD_CST_COFINS"].ToInt32().Formatar("00");
                                Det.Imposto.COFINS.pCOFINS = ObjDsPisConfins.Tables[0].Rows[0]["PERC_COFINS"].ToDouble();
                                Det.Imposto.COFINS.qBCProd = 0.00;
                                Det.Imposto.COFINS.vAliqProd = 0.00;
                                Det.Imposto.COFINS.vBC = _basecalculoCOFINS;
                                Det.Imposto.COFINS.vCOFINS = _vCOFINS;
                                dblTotalCOFINSServ += Det.Imposto.COFINS.vCOFINS;
                            }
                            else
                            {
                                // Service fallback: CST "04" with zero values, as for ICMS items.
                                Det.Imposto.PIS.CST = "04";
                                Det.Imposto.PIS.pPIS = 0;
                                Det.Imposto.PIS.qBCProd = 0.00;
                                Det.Imposto.PIS.vAliqProd = 0.00;
                                Det.Imposto.PIS.vBC = 0;
                                Det.Imposto.PIS.vPIS = 0;
                                dblTotalPISServ += Det.Imposto.PIS.vPIS;

                                Det.Imposto.COFINS.CST = "04";
                                Det.Imposto.COFINS.pCOFINS = 0.00;
                                Det.Imposto.COFINS.qBCProd = 0.00;
                                Det.Imposto.COFINS.vAliqProd = 0.00;
                                Det.Imposto.COFINS.vBC = 0;
                                Det.Imposto.COFINS.vCOFINS = 0;
                                dblTotalCOFINSServ += Det.Imposto.COFINS.vCOFINS;
                            }
                        }
                    }


                    // For São Paulo, every item gets PIS and COFINS CST "09" with zero values,
                    // whatever its tax type. The totals therefore gain nothing.
                    if ((NFe.ide.cUF == (int)IxledorCFe.Classes.SatUF.SAO_PAULO))
                    {
                        Det.Imposto.PIS.CST = "09";
                        Det.Imposto.PIS.pPIS = 0.00;
                        Det.Imposto.PIS.qBCProd = 0.00;
                        Det.Imposto.PIS.vAliqProd = 0.00;
                        Det.Imposto.PIS.vBC = 0.00;
                        Det.Imposto.PIS.vPIS = 0.00;
                        dblTotalPIS += Det.Imposto.PIS.vPIS;

                        Det.Imposto.COFINS.CST = "09";
                        Det.Imposto.COFINS.pCOFINS = 0.00;
                        Det.Imposto.COFINS.qBCProd = 0.00;
                        Det.Imposto.COFINS.vAliqProd = 0.00;
                        Det.Imposto.COFINS.vBC = 0.00;
                        Det.Imposto.COFINS.vBCProd = 0.00;
                        Det.Imposto.COFINS.vCOFINS = 0.00;
                        dblTotalCOFINS += Det.Imposto.COFINS.vCOFINS;
                    }

                    #endregion

                    #region RFORMA_TRIBUTARIA
                    // IBS/CBS groups are built only when the tax-reform parameter is on.
                    if (HABILITAR_REFORMA_TRIBUTARIA)
                    {
                        // The CST is compared as text, so the value must be exactly "410".
                        var CSTIBSCBS410 = dr["cst_ibs_cbs"].ToString() == "410";
                        if (CSTIBSCBS410) { bolReformaTrib = true; }


                        //Controle (410) Impostos: IBS/CBS (Alíquotas) Obs.: Deferimento tem que ser 0.
                        if (dr["vlr_bc_ibs_cbs"].ToDouble() > 0 || CSTIBSCBS410)
                        {
                            // Reached when the IBS/CBS base is positive, or when the CST is "410"
                            // even with a zero base. The row's values feed both the item groups
                            // and the totals.
                            var Dr_vlr_bc_ibs_cbs = dr["vlr_bc_ibs_cbs"].ToDouble();

                            var Dr_vlr_ibs_uf = dr["vlr_ibs_uf"].ToDouble();
                            var Dr_vlr_ibs_mun = dr["vlr_ibs_mun"].ToDouble();
                            var Dr_vlr_cbs = dr["vlr_cbs"].ToDouble();
                            var Dr_vlr_ibs = dr["vlr_ibs"].ToDouble();

                            dblTotalBaseCalcIBSCBS += Dr_vlr_bc_ibs_cbs;
                            dblTotalGIBSUF += Dr_vlr_ibs_uf;
                            dblTotalGIBSMun += Dr_vlr_ibs_mun;
                            dblTotalCBS += Dr_vlr_cbs;
                            dblTotalIBS += Dr_vlr_ibs;

                            //Parâmetro obrigatório (Preservar valor errado no itemXml.em outras situações)
                            Det.Imposto.IBSCBS.CST = dr["cst_ibs_cbs"].ToString();
                            // CST and classification are copied only inside this block, so rows
                            // outside it leave the IBS/CBS group unset.
                            Det.Imposto.IBSCBS.CClassTrib = dr["class_trib_ibs_cbs"].ToString();


                            Det.Imposto.IBSCBS.GIBSCBS.VBC = Dr_vlr_bc_ibs_cbs;

                            // CST "510" and "515" fill the deferral groups. "011", "200" and "515"
                            // fill the reduction groups, so "515" gets both.
                            var CSTIBSCBS510 = dr["cst_ibs_cbs"].ToString() == "510";
                            var CSTIBSCBS515 = dr["cst_ibs_cbs"].ToString() == "515";

                            var clcIBSCBS_OPPadrao =
                                (dr["cst_ibs_cbs"].ToString() == "011" || dr["cst_ibs_cbs"].ToString() == "200") ||
                                 CSTIBSCBS515;

                            //Máquina de Estado.
                            if (CSTIBSCBS510 || CSTIBSCBS515)
                            {
                                // Deferral percentage and value for each sphere: municipal IBS,
                                // state IBS and CBS. The values are summed into the deferral
                                // totals.
                                Det.Imposto.IBSCBS.GIBSCBS.GIBSMun.GIBSMUNGDIF.GIBSMUNGDIFPDIF = dr["perc_ibs_mun_diferimento"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GIBSMun.GIBSMUNGDIF.GIBSMUNGDIFVDIF = dr["vlr_ibs_mun_diferimento"].ToDouble();

                                Det.Imposto.IBSCBS.GIBSCBS.GIBSUF.GIBSUFGDIF.GIBSUFGDIFPDIF = dr["perc_ibs_uf_diferimento"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GIBSUF.GIBSUFGDIF.GIBSUFGDIFVDIF = dr["vlr_ibs_uf_diferimento"].ToDouble();

                                Det.Imposto.IBSCBS.GIBSCBS.GCBS.GCBSGDIF.GCBSGDIFPDIF = dr["perc_cbs_diferimento"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GCBS.GCBSGDIF.GCBSGDIFVDIF = dr["vlr_cbs_diferimento"].ToDouble();

                                dblTotalDifIBSMun += dr["vlr_ibs_mun_diferimento"].ToDouble();
                                dblTotalDifIBSUF += dr["vlr_ibs_uf_diferimento"].ToDouble();
                                dblTotalDifCBS += dr["vlr_cbs_diferimento"].ToDouble();
                            }

                            if (clcIBSCBS_OPPadrao)
                            {
                                // Reduction percentage and resulting effective rate for each
                                // sphere.
                                Det.Imposto.IBSCBS.GIBSCBS.GIBSUF.GIBSUFGRED.PIBSUFREDALIQ = dr["perc_ibs_uf_red"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GIBSUF.GIBSUFGRED.PIBSUFALIQEFET = dr["perc_ibs_uf_red_efet"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GIBSMun.GIBSMUNGRED.PIBSMUNREDALIQ = dr["perc_ibs_mun_red"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GIBSMun.GIBSMUNGRED.PIBSMUNALIQEFET = dr["perc_ibs_mun_red_efet"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GCBS.GCBSGRED.PCBSREDALIQ = dr["perc_cbs_red"].ToDouble();
                                Det.Imposto.IBSCBS.GIBSCBS.GCBS.GCBSGRED.PCBSALIQEFET = dr["perc_cbs_red_efet"].ToDouble();
                            }

                            // Full rates and values are set for every row in this block, whichever
                            // groups were filled above.
                            Det.Imposto.IBSCBS.GIBSCBS.GIBSUF.PIBSUF = dr["perc_ibs_uf"].ToDouble();
                            Det.Imposto.IBSCBS.GIBSCBS.GIBSUF.VIBSUF = Dr_vlr_ibs_uf;

                            Det.Imposto.IBSCBS.GIBSCBS.GIBSMun.PIBSMun = dr["perc_ibs_mun"].ToDouble();
                            Det.Imposto.IBSCBS.GIBSCBS.GIBSMun.VIBSMun = Dr_vlr_ibs_mun;

                            Det.Imposto.IBSCBS.GIBSCBS.VIBS = Dr_vlr_ibs;

                            Det.Imposto.IBSCBS.GIBSCBS.GCBS.PCBS = dr["perc_cbs"].ToDouble();
                            Det.Imposto.IBSCBS.GIBSCBS.GCBS.VCBS = Dr_vlr_cbs;
                        }
                    }
                    #endregion

                    // The increment happens only after the whole item is built. Rows that returned
                    // false or were skipped do not consume a number.
                    intItem += 1;

                    if (HABILITAR_REFORMA_TRIBUTARIA)
                    {
                        // The item total is product value minus discount, minus desonerated ICMS
                        // when deducted, plus ST, FCP-ST, freight, insurance and other. Example:
                        // 21.80 − 1.00 − 1.80 + 0 + 0 + 0.50 = 19.50.
                        var vItemTemp = Det.Prod.vProd
                                        - Det.Prod.vDesc
                                        - (Det.Imposto.ICMS.indDeduzDeson == 1 ? Det.Imposto.ICMS.vICMSDeson : 0)
                                        + Det.Imposto.ICMS.vICMSST
                                        + Det.Imposto.ICMS.vFCPST
                                        + Det.Prod.vFrete
                                        + Det.Prod.vSeg
                                        + Det.Prod.vOutro;

                        Det.vItem = Math.Round(vItemTemp, 2);
                    }
                    // The Det is added only after all of its groups are filled.
                    NFe.det.Add(Det);
                }

                #endregion

                #region Monta Totais ICMS

                // The totals are rounded once here, from sums of item values that were themselves
                // mostly already rounded.
                NFe.Total.ICMSTot.vBC = Math.Round(dblTotalBASEICMS, 2);

                NFe.Total.ICMSTot.vBCST = Math.Round(dblTotalBASEICMSsST, 2);

                NFe.Total.ICMSTot.vDesc = Math.Round(dblTotalDesconto, 2);

                NFe.Total.ICMSTot.vICMS = Math.Round(dblTotalICMS, 2);

                #region ICMS DESONERADO

                // Includes desonerated ICMS from every row, whether or not it is deducted from the
                // note.
                NFe.Total.ICMSTot.vICMSDeson = Math.Round(dblTotalICMSDeson, 2);

                // Passes on the sticky flag, which is true only if the parameter is on and some
                // row had desonerated ICMS.
                AtualizaFlagDesonerado(bolICMSDesonerado);

                // bolValidaAbaterICMS decides the add-back to vProd and the deduction from vNF.
                // bolValidaTotalIcmsDeson checks that a positive total exists.
                var bolValidaAbaterICMS = ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL && bolICMSDesonerado;
                var bolValidaTotalIcmsDeson = NFe.Total.ICMSTot.vICMSDeson > 0;

                #endregion
                #region VALOR NOTA FISCAL
                double vProdTemp;
                // Conjugated mode: vProd is the gross total without the service items, plus
                // desonerated ICMS when abated. vNF adds freight and the service net, then
                // subtracts discount and the abated amount. Example: 100 − 30 = 70; 70 + 28 − 2 =
                // 96.
                if (EMISSAO_NFC_E_CONJUGADA)
                {
                    vProdTemp = bolValidaAbaterICMS ? Math.Round(dblTotalVenda + dblTotalICMSDeson, 2) : Math.Round(dblTotalVenda, 2);
                    if (bolValidaTotalIcmsDeson)
                    {
                        if (bolValidaAbaterICMS)
                        {
                            // With abatement the desonerated amount is added to vProd and
                            // subtracted again here. Example: 75 + 28 − 2 − 5 = 96, the same note
                            // value as without it.
                            NFe.Total.ICMSTot.vNF = Math.Round(vProdTemp + dblFrete + valorTotalISSNFCePreenche - NFe.Total.ICMSTot.vDesc - NFe.Total.ICMSTot.vICMSDeson, 2);
                        }
                        else
                        {
                            NFe.Total.ICMSTot.vNF = Math.Round(vProdTemp + dblFrete + valorTotalISSNFCePreenche - NFe.Total.ICMSTot.vDesc, 2);
                        }
                    }
                    else
                    {
                        NFe.Total.ICMSTot.vNF = Math.Round(vProdTemp + dblFrete + valorTotalISSNFCePreenche - NFe.Total.ICMSTot.vDesc, 2);
                    }
                }
                else
                {
                    // Non-conjugated mode: service rows were skipped, so their net total is
                    // removed from the gross total here. Example: 100 − 28 = 72; with freight 1
                    // and discount 2, vNF = 71. nfeTotalICMSNaoConjugada keeps the value before
                    // any desoneration deduction.
                    vProdTemp = bolValidaAbaterICMS ? Math.Round((dblTotalVenda + dblTotalICMSDeson) - valorTotalISSNFCePreenche, 2) : Math.Round((dblTotalVenda) - valorTotalISSNFCePreenche, 2);
                    if (bolValidaTotalIcmsDeson)
                    {
                        nfeTotalICMSNaoConjugada = Math.Round(vProdTemp + dblFrete - NFe.Total.ICMSTot.vDesc, 2);

                        if (bolValidaAbaterICMS)
                        {
                            // Only the abated case subtracts the desonerated total from the stored
                            // pre-deduction value.
                            NFe.Total.ICMSTot.vNF = Math.Round(nfeTotalICMSNaoConjugada - NFe.Total.ICMSTot.vICMSDeson, 2);
                        }
                        else
                        {
                            NFe.Total.ICMSTot.vNF = nfeTotalICMSNaoConjugada;
                        }
                    }
                    else
                    {
                        nfeTotalICMSNaoConjugada = Math.Round(vProdTemp + dblFrete - NFe.Total.ICMSTot.vDesc, 2);

                        NFe.Total.ICMSTot.vNF = nfeTotalICMSNaoConjugada;
                    }
                }
                #endregion

                // vProd takes whichever vProdTemp the mode branch computed; it is already rounded.
                NFe.Total.ICMSTot.vProd = vProdTemp;

                NFe.Total.ICMSTot.vST = Math.Round(dblTotalICMSsST, 2);

                // These sums hold PIS/COFINS from ICMS items and the zero São Paulo entries;
                // service PIS/COFINS go to ISSQNtot instead.
                NFe.Total.ICMSTot.vPIS = Math.Round(dblTotalPIS, 2);

                NFe.Total.ICMSTot.vCOFINS = Math.Round(dblTotalCOFINS, 2);

                // IPI, import tax, other, insurance and approximate total tax are fixed at zero in
                // the totals.
                NFe.Total.ICMSTot.vIPI = 0;

                NFe.Total.ICMSTot.vII = 0;

                // Freight is written as summed, without rounding.
                NFe.Total.ICMSTot.vFrete = dblFrete;

                NFe.Total.ICMSTot.vOutro = 0;

                NFe.Total.ICMSTot.vSeg = 0;

                NFe.Total.ICMSTot.vTotTrib = 0;
                //FCP
                NFe.Total.ICMSTot.vFCP = Math.Round(dblTotalFCP, 2);
                // The FCP-ST and retained FCP-ST totals are rounded sums of the item values set in
                // the FCP section.
                NFe.Total.ICMSTot.vFCPST = Math.Round(dblTotalFCPST, 2);
                NFe.Total.ICMSTot.vFCPSTRet = Math.Round(dblTotalFCPSTRet, 2);
                NFe.Total.ICMSTot.vIPIDevol = 0;

                //ICMS Efetivo
                NFe.Total.ICMSTot.vBCEfet = Math.Round(dblTotalBASEICMSEfetivo, 2);
                // Effective-ICMS totals are summed from ICMS items only.
                NFe.Total.ICMSTot.vICMSEfet = Math.Round(dblTotalICMSEfetivo, 2);

                //REF_TRIBUTARIA
                if (HABILITAR_REFORMA_TRIBUTARIA)
                {
                    //Montar total ibscbs.
                    if (dblTotalBaseCalcIBSCBS > 0 || bolReformaTrib)
                    {
                        // Written when the summed base is positive or any row had CST "410". The
                        // returned-tax and presumed-credit fields are fixed at zero.
                        NFe.Total.IBSCBSTot.VBCIBSCBS = Math.Round(dblTotalBaseCalcIBSCBS, 2);

                        // The deferral totals come from CST "510"/"515" rows only, and the rest
                        // from every row in the IBS/CBS block.
                        NFe.Total.IBSCBSTot.GIBS.GIBSUF.VDif = Math.Round(dblTotalDifIBSUF, 2);
                        NFe.Total.IBSCBSTot.GIBS.GIBSUF.VDevTrib = 0;
                        NFe.Total.IBSCBSTot.GIBS.GIBSUF.VIBSUF = Math.Round(dblTotalGIBSUF, 2);
                        NFe.Total.IBSCBSTot.GIBS.GIBSMun.VDif = Math.Round(dblTotalDifIBSMun, 2);
                        NFe.Total.IBSCBSTot.GIBS.GIBSMun.VDevTrib = 0;
                        NFe.Total.IBSCBSTot.GIBS.GIBSMun.VIBSMun = Math.Round(dblTotalGIBSMun, 2);
                        NFe.Total.IBSCBSTot.GIBS.VIBS = Math.Round(dblTotalIBS, 2);
                        NFe.Total.IBSCBSTot.GIBS.VCredPres = 0;
                        NFe.Total.IBSCBSTot.GIBS.VCredPresCondSus = 0;

                        NFe.Total.IBSCBSTot.GCBS.VDif = Math.Round(dblTotalDifCBS, 2);
                        NFe.Total.IBSCBSTot.GCBS.VDevTrib = 0;
                        NFe.Total.IBSCBSTot.GCBS.VCBS = Math.Round(dblTotalCBS, 2);
                        NFe.Total.IBSCBSTot.GCBS.VCredPres = 0;
                        NFe.Total.IBSCBSTot.GCBS.VCredPresCondSus = 0;

                        //Fechamento dos Totais
                        NFe.Total.VNFTot = Math.Round(NFe.Total.ICMSTot.vNF, 2);

                        // VNFTot copies vNF, and the document is marked as carrying IBS/CBS only
                        // inside this block.
                        NFe.HabilitaIBS_CBS = true;
                    }
                }

                // The ISSQN total group is written only in conjugated mode, and only when some
                // service value exists.
                if (EMISSAO_NFC_E_CONJUGADA && valorTotalISSNFCePreenche > 0)
                {
                    NFe.Total.ISSQNtot.vServ = valorTotalISSNFCePreenche;
                    // In this mode vServ and vBC end up equal, because both sum the same rounded
                    // net values of service rows.
                    NFe.Total.ISSQNtot.vBC = dblTotalServ;
                    NFe.Total.ISSQNtot.vISS = dblTotalVenda2;
                    // The competence date comes from clsFuncoes.GetData(). The regime code is
                    // fixed as Simples Nacional.
                    NFe.Total.ISSQNtot.dCompet = clsFuncoes.GetData().ToDate();
                    NFe.Total.ISSQNtot.vPIS = Math.Round(dblTotalPISServ, 2);
                    NFe.Total.ISSQNtot.vCOFINS = Math.Round(dblTotalCOFINSServ, 2);
                    NFe.Total.ISSQNtot.cRegTrib = ZalreRo.Objetos.enumRegimeTributario.opSimplesNacional;
                }

                #endregion

                return true;
            }
            catch (Exception exp)
            {
                // On any failure the error text is logged, shown as a critical message, and false
                // is returned to the caller.
                GravaLog("Erro Preenche Itens na classe CLSNFCE.cs .\n " + exp.Message);
                Mensagem("Erro Preenche Itens na classe CLSNFCE.cs .\n " + exp.Message, clsNFCe.enumTpMensagem.Critica);
                return false;
            }
        }
        #endregion
    }
}
