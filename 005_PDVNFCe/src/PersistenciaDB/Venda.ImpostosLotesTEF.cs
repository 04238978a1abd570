/*
 * Prepares the fiscal and lot data of a sale item and records card (TEF) payments for the current
 * sale. BuscaDadosImpostosIBS_CBS and BuscaDadosPisConfinsInicioVenda read per-product tax rules
 * for the current company and branch into a DataSet. The PIS/COFINS helpers then copy rates, CSTs
 * and rounded values from that DataSet's first row into a PDV_VD_IT passed by ref.
 * RegistraLoteProduto writes PDV_VD_IT_LOTE rows for the item held in DadosVendaItem, from a
 * chosen lot or from the quote's lots, and falls back to BuscaLoteProdutdoFarmaceutico for
 * products whose NCM starts with 30. AdicionaTransacaoPBMTEFPendente fills the shared
 * DadosVendaTEF field and hands off to AdicionaTransacaoTEF, which inserts it and updates the sale
 * totals, optionally inside its own transaction. All of them work through the static sale code
 * Venda.lngCdVd and the instance connection _CnDB or the shared clsObjetos.CN.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using System.Windows.Forms;
using ZalreRo.Objetos;
using clsObjetos = PDVNFCe.Objetos.clsObjetos;
using System.Web.UI.WebControls;
using PDVNFCe.ClassesBD;
using System.Security.Policy;

namespace PDVNFCe.PersistenciaDB
{
    public partial class Venda
    {
        /// <summary>
        /// Returns true only when the query runs, yields at least one row, that first row has a
        /// nonzero sale tax code (CD_TRIB_IBS_CBS_VD) and its CST is not blank. The DataSet stays
        /// filled by ref even when a later check returns false, so callers must not read it as
        /// valid on false.
        /// </summary>
        public bool BuscaDadosImpostosIBS_CBS(ref DataSet dsIbsCbs, long cdProd)
        {
            try
            {
                StringBuilder strQuery = new StringBuilder();
                strQuery.Clear();
                // Joins the product complement to its sale IBS/CBS rule and to the fiscal region
                // of the current branch. The lateral subquery picks at most one exception row for
                // the same rule, product and region that is tied to the PDV sale movement
                // operation. When an exception is found, the classification and every reduction
                // percentage come from it, and the CST comes from the exception's CST if one
                // matches. Otherwise the base rule's values are used. The CASE tests only whether
                // an exception row exists, so a NULL reduction in an exception row stays NULL
                // rather than falling back to the base rule.
                strQuery.AppendLine($@"
                                    SELECT
                                        COALESCE(EPC.CD_TRIB_IBS_CBS_VD, 0) AS CD_TRIB_IBS_CBS_VD,
                                        COALESCE(EPC.CD_IND_OPER, '') AS CD_IND_OPER,
                                        EPC.CD_PROD,
                                        ETC.CD_TRIB_IBS_CBS,
                                        ETC.PERC_IBS_UF,
                                        ETC.PERC_IBS_MUN,
                                        ETC.PERC_CBS,
                                        ETC.PERC_IBS_UF_DIFERIMENTO,
                                        ETC.PERC_IBS_MUN_DIFERIMENTO,
                                        ETC.PERC_CBS_DIFERIMENTO,
                                        COALESCE(CST_EXC.CD_TRIB_CST, CST_PADRAO.CD_TRIB_CST) AS CST_IBS_CBS,
                                        CASE
                                            WHEN EXC.CD_PROD IS NULL THEN ETC.CLASS_TRIB_IBS_CBS
                                            ELSE EXC.CLASS_TRIB_IBS_CBS
                                        END AS CLASS_TRIB_IBS_CBS,
                                        CASE
                                            WHEN EXC.CD_PROD IS NULL THEN ETC.PERC_IBS_UF_RED
                                            ELSE EXC.PERC_IBS_UF_RED
                                        END AS PERC_IBS_UF_RED,
                                        CASE
                                            WHEN EXC.CD_PROD IS NULL THEN ETC.PERC_IBS_UF_RED_EFET
                                            ELSE EXC.PERC_IBS_UF_RED_EFET
                                        END AS PERC_IBS_UF_RED_EFET,
                                        CASE
                                            WHEN EXC.CD_PROD IS NULL THEN ETC.PERC_IBS_MUN_RED
                                            ELSE EXC.PERC_IBS_MUN_RED
                                        END AS PERC_IBS_MUN_RED,
                                        CASE
                                            WHEN EXC.CD_PROD IS NULL THEN ETC.PERC_IBS_MUN_RED_EFET
                                            ELSE EXC.PERC_IBS_MUN_RED_EFET
                                        END AS PERC_IBS_MUN_RED_EFET,
                                        CASE
                                            WHEN EXC.CD_PROD IS NULL THEN ETC.PERC_CBS_RED
                                            ELSE EXC.PERC_CBS_RED
                                        END AS PERC_CBS_RED,
                                        CASE
                                            WHEN EXC.CD_PROD IS NULL THEN ETC.PERC_CBS_RED_EFET
                                            ELSE EXC.PERC_CBS_RED_EFET
                                        END AS PERC_CBS_RED_EFET
                                    FROM EST_PROD_CPL EPC
                                    INNER JOIN EST_TRIB_IBS_CBS ETC
                                        ON EPC.CD_TRIB_IBS_CBS_VD = ETC.CD_TRIB_IBS_CBS
                                    INNER JOIN GLB_TBL_IBS_CBS_CST CST_PADRAO
                                        ON CST_PADRAO.CD_TRIB = ETC.CD_TRIB
                                    INNER JOIN PRC_REGIAO_FISCAL_PRC_FILIAL PRF
                                        ON PRF.CD_EMP = EPC.CD_EMP
                                       AND PRF.CD_FILIAL = EPC.CD_FILIAL
                                    LEFT JOIN LATERAL (
                                        SELECT EXC.*
                                        FROM EST_TRIB_IBS_CBS_EST_PROD_EXCECAO EXC
                                        INNER JOIN EST_TRIB_IBS_CBS_GLB_MOV_OP_EXCECAO MOVEX
                                            ON MOVEX.CD_TRIB_IBS_CBS = EXC.CD_TRIB_IBS_CBS
                                        WHERE EXC.CD_TRIB_IBS_CBS = ETC.CD_TRIB_IBS_CBS
                                          AND EXC.CD_PROD = EPC.CD_PROD
                                          AND EXC.CD_REGIAO_FISCAL = PRF.CD_REGIAO_FISCAL
                                          AND MOVEX.CD_MOV_OP = {Objetos.clsParametros.CD_MOV_OP_VENDA_PDV}
                                        LIMIT 1
                                    ) EXC ON TRUE
                                    LEFT JOIN GLB_TBL_IBS_CBS_CST CST_EXC
                                        ON CST_EXC.CD_TRIB = EXC.CD_TRIB
                                    WHERE EPC.CD_EMP = {Objetos.clsObjetos.intCdEmp}
                                      AND EPC.CD_FILIAL = {Objetos.clsObjetos.intCdFilial}
                                      AND EPC.CD_PROD = {cdProd};");


                // A failed query is reported as false with no message here.
                if (!_CnDB.getReg(ref dsIbsCbs, strQuery))
                {
                    return false;
                }

                // An empty result means the product has no rule for this branch and region.
                if (dsIbsCbs == null || dsIbsCbs.Tables.Count == 0 || dsIbsCbs.Tables[0].Rows.Count == 0)
                {
                    return false; 
                }

                // Only the first row is inspected; a zero code, which the COALESCE also yields for
                // NULL, counts as not configured.
                if (dsIbsCbs.Tables[0].Rows[0]["CD_TRIB_IBS_CBS_VD"].ToInt32() == 0)
                {
                    return false;
                }

                // A blank CST is treated the same as a missing rule.
                if (string.IsNullOrWhiteSpace(dsIbsCbs.Tables[0].Rows[0]["CST_IBS_CBS"].ToString()))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the operator and also return false, so callers cannot
                // tell an error from a product without configuration.
                clsFuncoes.Critica("Não foi possível buscar dados ibs e cbs inicio venda \n" + ex.Message);
                return false;
            }

        }

        // bool de emissor sat ou mfe
        private bool IsEmissorMfeOrSat(enumTipoEmissor emissor)
        {
            return emissor == enumTipoEmissor.MFE || emissor == enumTipoEmissor.SAT;
        }

        /// <summary>
        /// Stores the PIS base as vlr_base_calc_pis rounded to two places. The PIS value is
        /// computed only when the rate is positive and cst_tp_trib_pis equals 1; otherwise it is
        /// zero while the base is still stored. Example: base 25.40 at 1.65 gives 0.4191, stored as
        /// 0.42.
        /// </summary>
        private void CalcularPis(DataSet dsPisCofins, ref PDV_VD_IT dadosVendaItem)
        {
            double Perc_Pis = dsPisCofins.Tables[0].Rows[0]["perc_pis"].ToDouble();
            int Cst_pis = dsPisCofins.Tables[0].Rows[0]["cst_tp_trib_pis"].ToInt32();
            dadosVendaItem.vlr_base_pis = Math.Round(dadosVendaItem.vlr_base_calc_pis, 2);
            dadosVendaItem.vlr_pis = Perc_Pis > 0 && Cst_pis == 1 ? Math.Round(dadosVendaItem.vlr_base_pis * (Perc_Pis / 100), 2) : 0;
        }

        /// <summary>
        /// Same rule as CalcularPis, applied to COFINS. Example: base 25.40 at 7.6 gives 1.9304,
        /// stored as 1.93. With cst_tp_trib_cofins 2 the value is 0 and the base is still 25.40.
        /// </summary>
        private void CalcularCofins(DataSet dsPisCofins, ref PDV_VD_IT dadosVendaItem)
        {
            double Perc_Cofins = dsPisCofins.Tables[0].Rows[0]["perc_cofins"].ToDouble();
            int Cst_cofins = dsPisCofins.Tables[0].Rows[0]["cst_tp_trib_cofins"].ToInt32();
            dadosVendaItem.vlr_base_cofins = Math.Round(dadosVendaItem.vlr_base_calc_cofins, 2);
            dadosVendaItem.vlr_cofins = Perc_Cofins > 0 && Cst_cofins == 1 ? Math.Round(dadosVendaItem.vlr_base_cofins * (Perc_Cofins / 100), 2) : 0;
        }

        /// <summary>
        /// Copies the CST codes from cd_cst_pis and cd_cst_cofins, which are separate columns from
        /// the cst_tp_trib_* flags that CalcularPis and CalcularCofins test. Only the first row of
        /// the DataSet is read.
        /// </summary>
        private void AtualizarCstEPerc(DataSet dsPisCofins, ref PDV_VD_IT dadosVendaItem)
        {
            dadosVendaItem.cst_pis = dsPisCofins.Tables[0].Rows[0]["cd_cst_pis"].ToInt32();
            dadosVendaItem.perc_aliq_pis = dsPisCofins.Tables[0].Rows[0]["perc_pis"].ToDouble();
            dadosVendaItem.cst_cofins = dsPisCofins.Tables[0].Rows[0]["cd_cst_cofins"].ToInt32();
            dadosVendaItem.perc_aliq_cofins = dsPisCofins.Tables[0].Rows[0]["perc_cofins"].ToDouble();

        }

        /// <summary>
        /// Fallback values used when no PIS/COFINS configuration applies: CST 4 and zero rates for
        /// both taxes, with the bases still rounded to two places. vlr_pis and vlr_cofins are left
        /// as they were.
        /// </summary>
        private void DefinirValoresPadraoPisCofins(ref PDV_VD_IT dadosVendaItem)
        {
            dadosVendaItem.cst_pis = 4;
            dadosVendaItem.vlr_base_pis = Math.Round(dadosVendaItem.vlr_base_calc_pis, 2);
            dadosVendaItem.perc_aliq_pis = 0;
            dadosVendaItem.cst_cofins = 4;
            dadosVendaItem.vlr_base_cofins = Math.Round(dadosVendaItem.vlr_base_calc_cofins, 2);
            dadosVendaItem.perc_aliq_cofins = 0;
        }

        /// <summary>
        /// Subtracts the deduction only when the base is strictly greater than it; otherwise the
        /// base is returned unchanged. Examples: (100, 30) gives 70, (20, 30) gives 20, and (30,
        /// 30) gives 30.
        /// </summary>
        private double AjustarBaseCalculo(double baseCalculo, double valorDeduzir)
        {
            if (baseCalculo <= valorDeduzir)
            {
                baseCalculo = baseCalculo;
            }
            else
            {
                baseCalculo -= valorDeduzir;
            }
            return baseCalculo;
        }

        /// <summary>
        /// Reads the six PIS/COFINS columns of the product complement for the current company and
        /// branch. Returns true only when both CST codes are nonzero. If the table has no rows,
        /// indexing Rows[0] throws, and the catch reports the error and returns false.
        /// </summary>
        private bool BuscaDadosPisConfinsInicioVenda(ref DataSet dsPisCofins, long cdProd)
        {
            try
            {
                StringBuilder strQuery = new StringBuilder();
                strQuery.Clear();
                strQuery.Append("SELECT CD_CST_PIS,PERC_PIS,CST_TP_TRIB_PIS,CD_CST_COFINS,PERC_COFINS,CST_TP_TRIB_COFINS  ");
                strQuery.Append("FROM EST_PROD_CPL WHERE CD_EMP = " + clsObjetos.intCdEmp + " AND CD_FILIAL = " + clsObjetos.intCdFilial + " AND CD_PROD = " + cdProd);

                if (!_CnDB.getReg(ref dsPisCofins, strQuery))
                {
                    return false;
                }

                // Logs before validation, so products that are then rejected for a zero CST still
                // leave a trace of the codes read.
                clsFuncoes.LogSistema("Dados Pis/CofinsPIS:" + dsPisCofins.Tables[0].Rows[0]["CD_CST_PIS"].ToString() + "Cofins"
                    + dsPisCofins.Tables[0].Rows[0]["CD_CST_COFINS"].ToString(),false,false);

                if (dsPisCofins.Tables[0].Rows[0]["CD_CST_PIS"].ToInt32() == 0 || dsPisCofins.Tables[0].Rows[0]["CD_CST_COFINS"].ToInt32() == 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possível buscar dados pis e cofins inicio venda \n" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Records the lot rows of the current sale item. An operator-chosen lot code takes
        /// priority over the quote's lots. Returns false when the sale cannot be loaded or when the
        /// pharmaceutical fallback rejects the item; a failed insert in the first two paths only
        /// shows a message and leaves loteAdicionado false.
        /// </summary>
        private bool RegistraLoteProduto(long lngCodLotePreVencido = 0)
        {
            StringBuilder strQuery = new StringBuilder();
            DataSet dsQuery = new DataSet();
            PDV_VD objVenda = new PDV_VD();
            daPersistClass daVendaItemLote = new daPersistClass(_CnDB);

            // Key of the sale header: current company, branch and the static sale code
            // Venda.lngCdVd.
            objVenda.cd_emp = clsObjetos.intCdEmp;
            objVenda.cd_filial = clsObjetos.intCdFilial;
            objVenda.cd_vd = Venda.lngCdVd;

            // Busca os dados da venda.
            if (!_CnDB.getReg<PDV_VD>(ref objVenda))
            {
                clsFuncoes.Critica("Dados da venda não encontrado para o registro dos lotes.");
                daVendaItemLote.Dispose();
                return false;
            }

            clsFuncoes.GeraLogObjeto(objVenda);

            // nr_orc > 0 marks a sale built from a quote, and a positive lot argument marks a lot
            // the operator chose. VALIDA_QTDE_LOTE adds a stock > 0 filter to the lot queries.
            bool boolVendaOrcamento = objVenda.nr_orc > 0;
            bool boolLoteProdutoVencido = lngCodLotePreVencido > 0;
            // Queried for every item up front, even though its result matters only when no lot
            // ends up recorded.
            bool produtoFarmaceutico = VerificaProdutoFarmaceutico(this.DadosVendaItem.cd_prod);
            bool loteAdicionado = false;
            bool validaQtdeLote = clsParametros.VALIDA_QTDE_LOTE;

            // Caso tenha sido informado e selecionado o lote vencido.
            if (boolLoteProdutoVencido)
            {
                // With quantity validation on, a chosen lot that has no stock is not found, so the
                // flow moves on to the pharmaceutical fallback.
                strQuery.Clear();
                strQuery.Append(" SELECT * ");
                strQuery.Append(" FROM est_prod_cpl_lote");
                strQuery.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
                strQuery.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
                strQuery.Append(" AND cd_lote   = " + lngCodLotePreVencido);
                strQuery.Append(" AND cd_prod = " + this.DadosVendaItem.cd_prod);

                if (validaQtdeLote)
                {
                    strQuery.Append(" AND qtde_prod > 0");
                }

                if (!_CnDB.getReg(ref dsQuery, strQuery))
                {
                    loteAdicionado = false;
                }
                else
                {
                    // Only the first matching row is used.
                    DataRow drDadosLote = dsQuery.Tables[0].Rows[0];

                    PDV_VD_IT_LOTE itlote = new PDV_VD_IT_LOTE();
                    itlote.cd_emp = this.DadosVendaItem.cd_emp;
                    itlote.cd_filial = this.DadosVendaItem.cd_filial;
                    itlote.cd_vd = this.DadosVendaItem.cd_vd;
                    itlote.cd_it = this.DadosVendaItem.cd_it;
                    itlote.cd_lote = drDadosLote["cd_lote"].ToInt32();
                    // The whole item quantity is assigned to the one chosen lot.
                    itlote.qtde_lote = DadosVendaItem.qt_it.ToDouble();
                    itlote.dt_fabr = drDadosLote["dt_fabr"].ToDate();
                    itlote.dt_valid = drDadosLote["dt_valid"].ToDate();
                    itlote.nr_lote = drDadosLote["nr_lote"].ToString();

                    if (daVendaItemLote.Add<PDV_VD_IT_LOTE>(ref itlote, false))
                    {
                        loteAdicionado = true;
                    }
                    else
                    {
                        itlote = null;
                        clsFuncoes.Critica($"Falha ao salvar as informações do lote para o produto {this.DadosVendaItem.ds_prod_vd.ToUpper()}.");
                        daVendaItemLote.Dispose();
                    }
                }
            }
            // Caso o processo do pre faturamento tenha sido feito na tela de orçamento e tenha lotes para serem registrados.
            else if (boolVendaOrcamento)
            {
                // Sums the quote's lot quantities for this quote, product and item number. Rows of
                // the same lot with the same dates and number collapse into one sale lot, so two
                // rows of lot 7 with 2 and 3 units become one row with 5.
                strQuery.Clear();
                strQuery.Append(" SELECT cd_lote, sum(qtde_lote) as qtde_lote , dt_fabr, dt_valid, nr_lote");
                strQuery.Append(" FROM est_orc_cpl_lote");
                strQuery.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
                strQuery.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
                strQuery.Append(" AND cd_orc = " + objVenda.nr_orc);
                strQuery.Append(" AND cd_prod = " + this.DadosVendaItem.cd_prod);
                strQuery.Append(" AND cd_it = " + this.DadosVendaItem.cd_it);

                strQuery.Append(" GROUP BY cd_lote, nr_lote, dt_fabr, dt_valid");

                if (!_CnDB.getReg(ref dsQuery, strQuery))
                {
                    loteAdicionado = false;
                }
                else
                {
                    DataRowCollection drDadosLotes = dsQuery.Tables[0].Rows;

                    // Each grouped lot becomes its own PDV_VD_IT_LOTE row. loteAdicionado ends up
                    // reflecting the outcome of the last row processed.
                    foreach (DataRow drDadosLote in drDadosLotes)
                    {
                        PDV_VD_IT_LOTE itlote = new PDV_VD_IT_LOTE();
                        itlote.cd_emp = this.DadosVendaItem.cd_emp;
                        itlote.cd_filial = this.DadosVendaItem.cd_filial;
                        itlote.cd_vd = this.DadosVendaItem.cd_vd;
                        itlote.cd_it = this.DadosVendaItem.cd_it;
                        itlote.cd_lote = drDadosLote["cd_lote"].ToInt32();
                        itlote.nr_lote = drDadosLote["nr_lote"].ToString();
                        itlote.qtde_lote = drDadosLote["qtde_lote"].ToDouble();
                        itlote.dt_fabr = drDadosLote["dt_fabr"].ToDate();
                        itlote.dt_valid = drDadosLote["dt_valid"].ToDate();            

                        if (daVendaItemLote.Add<PDV_VD_IT_LOTE>(ref itlote, false))
                        {
                            loteAdicionado = true;
                        }
                        else
                        {
                            itlote = null;
                            loteAdicionado = false;
                            clsFuncoes.Critica($"Falha ao salvar as informações do lote para o produto {this.DadosVendaItem.ds_prod_vd.ToUpper()}.");
                            daVendaItemLote.Dispose();
                        }
                    }
                }
            }

            // Both operands are already evaluated bools, so the non-short-circuit & behaves like
            // &&. Non-pharmaceutical items without a lot return true.
            if (!loteAdicionado & produtoFarmaceutico)
            { 
                 return BuscaLoteProdutdoFarmaceutico(validaQtdeLote);
            }

            return true;
        }

        /// <summary>
        /// Behaviour depends on TP_VALIDACAO_LOTE_PDV. Only Produto mode searches for a lot to
        /// attach, and only Caixa mode turns the absence of a lot into an error. Any other mode
        /// returns true without a lot.
        /// </summary>
        private bool BuscaLoteProdutdoFarmaceutico(bool validaQtdeLote)
        {
            StringBuilder strQuery = new StringBuilder();
            DataSet dsQuery = new DataSet();
            daPersistClass daVendaItemLote = new daPersistClass(_CnDB);
            int tpValidLoteProd = clsParametros.TP_VALIDACAO_LOTE_PDV;
            // True for every mode except Caixa. In Caixa mode, unless a lot was found, the item is
            // rejected.
            bool bNaoExigeLoteProd = tpValidLoteProd != (int)enumTpValidacaoLotePDV.Caixa;
            bool encontrouLote = false;

            try
            {
                if (tpValidLoteProd == (int)enumTpValidacaoLotePDV.Produto)
                {
                    // Picks a complete lot (code, number, manufacture and validity dates present)
                    // whose validity is strictly after the current date. Earliest expiry wins, and
                    // among lots with equal expiry the larger stock wins. Example: a lot expiring
                    // in 10 days with 1 unit is chosen over one expiring in 20 days with 50 units.
                    strQuery.Clear();
                    strQuery.Append(" SELECT cd_lote, dt_fabr, dt_valid, nr_lote");
                    strQuery.Append(" FROM est_prod_cpl_lote");
                    strQuery.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
                    strQuery.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
                    strQuery.Append(" AND cd_lote is not null");
                    strQuery.Append(" AND dt_valid is not null");
                    strQuery.Append(" AND nr_lote is not null");
                    strQuery.Append(" AND dt_fabr is not null");
                    strQuery.Append(" AND (dt_valid > now()::date)");
                    strQuery.Append(" AND cd_prod = " + this.DadosVendaItem.cd_prod);


                    if (validaQtdeLote)
                    {
                        strQuery.Append(" AND qtde_prod > 0");
                    }


                    strQuery.Append(" ORDER BY dt_valid, qtde_prod DESC");
                    strQuery.Append(" LIMIT 1");

                    if (_CnDB.getReg(ref dsQuery, strQuery))
                    {
                        DataRow drDadosLote = dsQuery.Tables[0].Rows[0];

                        PDV_VD_IT_LOTE itlote = new PDV_VD_IT_LOTE();
                        itlote.cd_emp = this.DadosVendaItem.cd_emp;
                        itlote.cd_filial = this.DadosVendaItem.cd_filial;
                        itlote.cd_vd = this.DadosVendaItem.cd_vd;
                        itlote.cd_it = this.DadosVendaItem.cd_it;
                        itlote.cd_lote = drDadosLote["cd_lote"].ToInt32();
                        itlote.nr_lote = drDadosLote["nr_lote"].ToString();
                        itlote.dt_fabr = drDadosLote["dt_fabr"].ToDate();
                        itlote.dt_valid = drDadosLote["dt_valid"].ToDate();
                        // The full item quantity is attributed to the selected lot.
                        itlote.qtde_lote = this.DadosVendaItem.qt_it;

                        // A failed insert returns false whatever the validation mode.
                        if (!daVendaItemLote.Add<PDV_VD_IT_LOTE>(ref itlote, false))
                        {
                            daVendaItemLote.Dispose();
                            itlote = null;
                            clsFuncoes.Critica($"Falha ao salvar as informações do lote para o produto {this.DadosVendaItem.ds_prod_vd.ToUpper()}.");
                            daVendaItemLote.Dispose();
                            return false;
                        }

                        encontrouLote = true;
                    }
                }

            }
            catch (Exception Ex)
            {
                // Query errors are only logged; encontrouLote stays false, so Caixa mode still
                // rejects the item and the other modes accept it.
                clsFuncoes.LogSistema($"Falha ao consultar lote. \n {Ex.ToString()}.", false, false);
            }


            if (!encontrouLote && !bNaoExigeLoteProd)
            {
                clsFuncoes.Critica($"As informações obrigatórias do lote para o produto farmacêutico {this.DadosVendaItem.ds_prod_vd.ToUpper()} não foram encontradas.\nSolicite o cadastro das informações.");
                daVendaItemLote.Dispose();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the product's NCM starts with 30; ilike is a case-insensitive
        /// PostgreSQL match. The query filters on product code only, because only placeholder {2},
        /// filled with codigoProduto, appears in the format string.
        /// </summary>
        public bool VerificaProdutoFarmaceutico(long codigoProduto)
        {
            try
            {
                StringBuilder strQuery = new StringBuilder();
                DataSet dsQuery = new DataSet();
                strQuery.Clear();
                strQuery.AppendFormat(@"
                select case
                            when ncm_prod ilike '30%'
                            then 1
                            else 0
                        end as eh_prod_farmc
                from est_prod
                where cd_prod = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, codigoProduto);

                // Runs on the shared clsObjetos.CN connection, not on the instance's _CnDB. A
                // failure warns the operator and treats the product as non-pharmaceutical.
                if (!clsObjetos.CN.getReg(ref dsQuery, strQuery))
                {
                    clsFuncoes.Advertencia("Falha ao consultar o NCM do produto.");
                    return false;
                }

                // The 1/0 flag from the CASE expression is converted with ToBool.
                bool produtoFarmaceutico = dsQuery.Tables[0].Rows[0]["eh_prod_farmc"].ToBool();

                return produtoFarmaceutico;
            }
            catch (Exception Ex)
            {
                clsFuncoes.Critica($"Erro: {Ex.Message}");
                clsFuncoes.LogSistema(Ex.ToString(), false, false);
                return false;
            }
        }

        /// <summary>
        /// Same NCM test as VerificaProdutoFarmaceutico. The result depends only on eh_prod_farmc,
        /// even though flag_direto_pdv and flag_produto_controlado are selected too.
        /// </summary>
        public bool VerificaProdutoFarmaceuticoItem(long codigoProduto)
        {
            try
            {
                StringBuilder strQuery = new StringBuilder();
                DataSet dsQuery = new DataSet();
                strQuery.Clear();
                strQuery.AppendFormat(@"
                select case
                            when ncm_prod ilike '30%'
                            then 1
                            else 0
                        end as eh_prod_farmc, flag_direto_pdv, flag_produto_controlado 
                from est_prod
                where cd_prod = {2}", clsObjetos.intCdEmp, clsObjetos.intCdFilial, codigoProduto);

                if (!clsObjetos.CN.getReg(ref dsQuery, strQuery))
                {
                    clsFuncoes.Advertencia("Falha ao consultar o NCM do produto.");
                    return false;
                }

                bool produtoFarmaceutico = dsQuery.Tables[0].Rows[0]["eh_prod_farmc"].ToBool();

                return produtoFarmaceutico;
            }
            catch (Exception Ex)
            {
                clsFuncoes.Critica($"Erro: {Ex.Message}");
                clsFuncoes.LogSistema(Ex.ToString(), false, false);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the product has lot control or SNGPC control set above zero. NULL in
        /// both columns makes each comparison unknown, so the CASE yields 0. Example: CTR_LOTE 0
        /// and CONTROLE_SNGPC 1 give 1, which is true.
        /// </summary>
        public bool ControlaInsercaoDeLote(long codigoProduto)
        {
            try
            {
                StringBuilder strQuery = new StringBuilder();
                DataSet dsQuery = new DataSet();

                strQuery.Clear();
                strQuery.AppendFormat($@"
                SELECT
                        CASE
                            WHEN (CTR_LOTE > 0
                            OR CONTROLE_SNGPC > 0) THEN 1
                            ELSE 0
                        END AS VALIDALOTE 
                FROM EST_PROD 
                WHERE  CD_PROD = {codigoProduto}");

                if (!clsObjetos.CN.getReg(ref dsQuery, strQuery))
                {
                    clsFuncoes.Advertencia("Falha ao consultar se o produto exige informar lote!");
                    return false;
                }

                // Convert.ToBoolean maps any nonzero numeric value to true and zero to false.
                bool produtoFarmaceutico = Convert.ToBoolean(dsQuery.Tables[0].Rows[0]["VALIDALOTE"]);

                return produtoFarmaceutico;
            }
            catch (Exception Ex)
            {
                clsFuncoes.Critica($"Erro: {Ex.Message}");
                clsFuncoes.LogSistema(Ex.ToString(), false, false);
                return false;
            }
        }

        /// <summary>
        /// Builds a pending PBM transaction from the TEF response and stores it through
        /// AdicionaTransacaoTEF(true), which opens and closes its own transaction. The record is
        /// kept in the shared DadosVendaTEF, replacing any previous one.
        /// </summary>
        private bool AdicionaTransacaoPBMTEFPendente(ref PDVNFCe.TEF.clsOperTEF objOperTEF)
        {
            PDV_VD_TEF objVendaTEF = new PDV_VD_TEF();

            objVendaTEF.cd_emp = clsObjetos.intCdEmp;
            objVendaTEF.cd_filial = clsObjetos.intCdFilial;
            objVendaTEF.cd_vd = Venda.lngCdVd;
            // Codes arrive as strings in RespPgto and are converted to the numeric columns here.
            objVendaTEF.cd_adm_cartao = objOperTEF.RespPgto.sCodAdmCartao.ToLong();
            objVendaTEF.nr_autorizacao = objOperTEF.RespPgto.sNrComprovante;
            objVendaTEF.cod_rede = objOperTEF.RespPgto.sCodRede.ToInt32();
            objVendaTEF.cod_modalidade = objOperTEF.RespPgto.sCodModalidade;

            objVendaTEF.cod_bandeira = objOperTEF.RespPgto.sCodBandeira.ToInt32();
            objVendaTEF.vl_cartao = objOperTEF.dblValorPgto;
            objVendaTEF.nsu_tef = objOperTEF.RespPgto.sNsuTEF.ToLong();
            objVendaTEF.vl_saque_cartao = objOperTEF.RespPgto.dblVlSaque;
            objVendaTEF.trn_pos = (int)enumCartaoTipo.TEF;
            objVendaTEF.gerenciador_tef = clsParametros.GERENCIADOR_TEF;
            objVendaTEF.qt_parc = objOperTEF.intNrParc;
            objVendaTEF.ds_bandeira = objOperTEF.RespPgto.sDsBandeira;
            
            // Authorization and receipt number both come from sNrComprovante; ValidaTransacaoTEF
            // compares these two fields.
            objVendaTEF.nr_comprovante = objOperTEF.RespPgto.sNrComprovante;
            objVendaTEF.nr_estabelecimento = objOperTEF.RespPgto.sCodEstabelecimento;
            objVendaTEF.tipo_transacao = (int)enumCartaoTpTransacaoTEF.TransacaoPBM;
            objVendaTEF.st_transacao = (int)enumCartaoStatusTransacaoTEF.Pendente;
            objVendaTEF.retorno_tef = 0; // Código retorno 0 indica TEF aprovada e sucedida.
            objVendaTEF.sts_imp_comp = (int)enumCartaoStatusImpComprovante.Pendente;
            objVendaTEF.obs = string.Empty;
            // The cupom number becomes the control number that ValidaTransacaoTEF searches on for
            // duplicates.
            objVendaTEF.nr_controle_transacao = objOperTEF.sNrCupom;

            // Data de transação.
            objVendaTEF.dt_transacao = objOperTEF.sDataVenda;
            // Hora de transação.
            objVendaTEF.hr_transacao = objOperTEF.sHoraVenda;

            // AdicionaTransacaoTEF reads the record from this field, so it must be set before that
            // call.
            DadosVendaTEF = objVendaTEF;

            if (!AdicionaTransacaoTEF(true))
                return false;

            return true;
        }

        /// <summary>
        /// Returns false only for a record that looks repeated: authorization equal to both the
        /// receipt number and the NSU text, trn_pos 0, and a row already stored for the same sale
        /// and control number. Any other case returns true, and so does any exception. Example:
        /// authorization "12345", receipt "12345", NSU 12345, trn_pos 0 and an existing row give
        /// false.
        /// </summary>
        public bool ValidaTransacaoTEF()
        {
            try
            {
                if (DadosVendaTEF.nr_autorizacao.Trim() == DadosVendaTEF.nr_comprovante.Trim() && DadosVendaTEF.nr_autorizacao.Trim() == DadosVendaTEF.nsu_tef.ToString() && DadosVendaTEF.trn_pos == 0)
                {
                    DataSet ds = new DataSet();
                    StringBuilder strQuery = new StringBuilder();
                    // Montando consulta.
                    strQuery.Append(" select cd_trn_tef ");
                    strQuery.Append(" from pdv_vd_tef");
                    strQuery.Append(" where cd_emp = " + DadosVendaTEF.cd_emp);
                    strQuery.Append(" and cd_filial = " + DadosVendaTEF.cd_filial);
                    strQuery.Append(" and cd_vd = " + DadosVendaTEF.cd_vd);
                    // Single quotes are doubled so the value stays inside the SQL string literal;
                    // a null control number is searched as empty.
                    strQuery.Append(" and nr_controle_transacao = '" + (DadosVendaTEF.nr_controle_transacao ?? string.Empty).Replace("'", "''") + "'");

                    // A successful lookup is read as an existing transaction, and the method
                    // returns false.
                    if (_CnDB.getReg(ref ds, strQuery))
                    {
                        return false;
                    }

                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception Ex)
            {
                clsFuncoes.LogSistema("Erro na rotina ValidaTransacaoTEF: " + Ex.Message, false, false);
                return true;
            }
        }

        /// <summary>
        /// Loads the current sale, optionally begins a transaction, registers any Dotz redemption,
        /// inserts DadosVendaTEF and then updates the sale's card total. It commits only when both
        /// the insert and the update succeed. With bControleTRN false, the caller owns the
        /// transaction and must commit or roll back based on the return value. booTrocaReceb also
        /// recomputes the cash amount and marks the sale as changed.
        /// </summary>
        public bool AdicionaTransacaoTEF(bool bControleTRN = true, bool booTrocaReceb = false)
        {

            bool boolOperacaoDadosSucesso = false;

            PDV_VD objVenda = new PDV_VD();

            try
            {
                // Returns before any transaction is opened, so there is nothing to roll back.
                if (!getVendaAtual(ref objVenda,false))
                {
                    clsFuncoes.Informacao("Dados da venda atual não encontrados.");
                    return false;
                }

                if (bControleTRN)
                {
                    if (!_CnDB.BeginTransacion())
                    {
                        return false;
                    }
                }

                daPersistClass daPDVVDTEF = new daPersistClass(_CnDB);

                // Runs before the TEF insert and, when bControleTRN is set, inside the same
                // transaction.
                AdicionaResgateDotz(DadosVendaTEF,objVenda);
       

                if (daPDVVDTEF.Add<PDV_VD_TEF>(ref DadosVendaTEF, true))
                {
                    // Atualiza os campos da pdv_vd.
                    objVenda.cd_emp = clsObjetos.intCdEmp;
                    objVenda.cd_filial = clsObjetos.intCdFilial;
                    objVenda.cd_vd = Venda.lngCdVd;
                    // Recomputed from getTotalRecebimentoCartoes after the insert instead of being
                    // incremented by this payment.
                    objVenda.vlr_cartao = this.getTotalRecebimentoCartoes();


                    if (booTrocaReceb)
                    {
                        // Cash is what remains of the net sale after all other payment types,
                        // minus check change. Example: net 100, card 60, checks 10, others 0 and
                        // check change 0 give cash 30.
                        objVenda.vlr_dinh = objVenda.vlr_liq_vd - (objVenda.vlr_chqs + objVenda.vlr_cartao + objVenda.vlr_tickets + objVenda.vlr_conv + objVenda.vlr_dup + objVenda.vlr_ncc + objVenda.vlr_conv_pbm) - objVenda.vlr_troco_chq;
                        objVenda.alt_sist = 1;
                        objVenda.alt_recbto = 1;
                    }

                    // Success requires both the TEF insert and this update; a failure in either
                    // leaves boolOperacaoDadosSucesso false.
                    if (daPDVVDTEF.Update<PDV_VD>(objVenda))
                    {
                        daPDVVDTEF.Dispose();
                        boolOperacaoDadosSucesso = true;
                    }

                }
                // Caso a operação de dados tenha ocorrido com sucesso e a trn esteja triando confirma a alteração.
                if (boolOperacaoDadosSucesso && bControleTRN)
                {
                    _CnDB.CommitTransacion();
                }
                else if (bControleTRN)
                {
                    // Any failed step undoes the Dotz registration and the insert together when
                    // this method owns the transaction.
                    _CnDB.RollbackTransacion();
                }

                return boolOperacaoDadosSucesso;
            }
            catch (Exception Ex)
            {
                // Rollback happens only when this method opened the transaction; the message goes
                // to the operator via Informacao.
                if (bControleTRN)
                {
                    _CnDB.RollbackTransacion();
                }
                clsFuncoes.Informacao(Ex.Message);
                return false;
            }
        }
    }
}
