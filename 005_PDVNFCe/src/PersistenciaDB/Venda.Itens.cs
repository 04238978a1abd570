/*
 * Registers one line of an open sale. RegistraProduto takes the item already loaded into
 * DadosVendaItem and reads the product's tax row. From it, it derives and writes back onto
 * DadosVendaItem the ICMS CST and rates, the IBPT tax estimates, the ICMS/ST/FCP values, the
 * effective ICMS, the PBM split, a padded barcode, PIS/COFINS and, when enabled, IBS/CBS. Every
 * validation failure returns false before a transaction is opened, so those exits write nothing.
 * The line is then inserted with its batch or updated. When this call owns the transaction, sale
 * totals are recomputed inside it before the commit or rollback.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB.Produtos;
using System.Data.SQLite;
using ZalreRo;
using System.Media;
using PDVNFCe.ConcentradorPBM;
using PDVNFCe.ConcentradorPBM.FuncionalCard;
using System.Web.UI.WebControls;

namespace PDVNFCe.PersistenciaDB
{
    public partial class Venda
    {
        #region "Itens da Venda"
        /// <summary>
        /// Computes all fiscal fields of DadosVendaItem and persists the line. lngCodLote goes to
        /// RegistraLoteProduto on insert. atualizaRegistro chooses Update over Add. limpaItens
        /// clears DadosVendaItem after success. abreConexao makes this call open, commit and
        /// recompute totals. buscaExclusaoPisCofinsFinalVenda enables the ICMS-ST credit deduction
        /// from the PIS/COFINS bases, the IBS/CBS calculation and its upsert on update. Returns
        /// true only when the write, and the totals update if it runs, succeed.
        /// </summary>
        public bool RegistraProduto(long lngCodLote = 0, bool atualizaRegistro = false, bool limpaItens = true, bool abreConexao = true, bool buscaExclusaoPisCofinsFinalVenda = false)
        {
            bool bRetorno = false;

            // Guard checks run before any database write, so returning here leaves nothing to
            // undo.
            if (!VendaAberta(false))
            {
                clsFuncoes.Advertencia("Não existe uma venda aberta.");
                return bRetorno;
            }

            if (DadosVendaItem == null)
            {
                clsFuncoes.Informacao("Dados do produto não informado.");
                return bRetorno;
            }

            try
            {
                //Declara o objeto
                PDVNFCe.PersistenciaDB.Produtos.Produto daProduto = new PDVNFCe.PersistenciaDB.Produtos.Produto(_CnDB);
                // Stays null unless the IBS/CBS block further down runs and finds data, and the
                // upsert on update depends on it being non-null.
                ClassesBD.PDV_VD_IT_IBS_CBS pdv_Vd_it_ibs_cbs = null;
                //--
                DataSet dsDado = new DataSet();
                // Tax row of the product from getDadosTributacaoProduto, the source of every pedwv
                // field below.
                DataSet dsDadosTrib = new DataSet();
                // IBPT rates used for the estimated federal and state/municipal tax values.
                DataSet dsDadosTribProd = new DataSet();
                // PIS/COFINS data loaded by BuscaDadosPisConfinsInicioVenda for non-MFE/SAT
                // emitters.
                DataSet dsDadosVDITIBSCBS = new DataSet();

                string CST = string.Empty;
                double aliq = 0;
                double perc_red_it = 0;
                double aliq_imposto_fede_it = 0;
                double valor_unit_it = 0;
                double valor_imposto_fede_it = 0;
                double aliq_imposto_municipal_it = 0;
                double valor_imposto_municipal_it = 0;

                // Passed as the second argument of Add; set later to true only when the item has
                // no code yet (cd_it not greater than zero).
                bool crescentesCod_item_venda = true;

                // Set when the PBM split would go negative and is clamped to zero, which triggers
                // a second totals recalculation after the commit.
                bool prodPbmBonificado = false;

                //busca os dados de tributação do produto
                if (!daProduto.getDadosTributacaoProduto(ref dsDadosTrib, DadosVendaItem.cd_prod))
                {
                    PDVNFCe.Basicos.clsFuncoes.Critica("Não foi possivel localizar os dados do produto, por favor verifique.");
                    return false;
                }

                DataRow pedwv;
                // Only the first row is read, so getDadosTributacaoProduto returning true is taken
                // to mean at least one row exists; the overrides below change this row in place,
                // and every later read of pedwv sees them.
                pedwv = dsDadosTrib.Tables[0].Rows[0];

                // Se for farmacia popular e o emissor for sc, seta os dados fir a fir
                // conforme prioridade no banco de dados (no caso os campos farm_popular)
                if (DadosVenda != null && DadosVenda.tipo_pbm == PDVNFCe.Objetos.enumTpConv.FarmaciaPopular && PDVNFCe.Basicos.clsFuncoes.ObtemUFEmissor().Equals("SC", StringComparison.OrdinalIgnoreCase))
                {
                    // Each Farmácia Popular column is copied only if the view returns it, so a
                    // missing column keeps the regular value for that field.
                    if (dsDadosTrib.Tables[0].Columns.Contains("cd_trib_fc_farm_popular"))
                    {
                        pedwv["cd_trib_fc"] = pedwv["cd_trib_fc_farm_popular"];
                    }

                    if (dsDadosTrib.Tables[0].Columns.Contains("cd_benef_farm_popular"))
                    {
                        pedwv["cd_benef"] = pedwv["cd_benef_farm_popular"];
                    }

                    if (dsDadosTrib.Tables[0].Columns.Contains("motivo_desonerado_icms_farm_popular"))
                    {
                        pedwv["motivo_desonerado_icms"] = pedwv["motivo_desonerado_icms_farm_popular"];
                    }

                    if (dsDadosTrib.Tables[0].Columns.Contains("icms_desonerado_farm_popular"))
                    {
                        pedwv["icms_desonerado"] = pedwv["icms_desonerado_farm_popular"];
                    }
                }

                //BUSCA A TRIBUTAÇÃO DE ICMS DO PRODUTO
                if (pedwv["icms"].ToInt32() == 1)
                {//TRIBUTADO COM ICMS
                    if (pedwv["icms_rd"].ToInt32() == 1)
                    {//ICMS COM REDUÇÃO DE BASE
                        CST = "020";
                    }
                    else
                    {
                        CST = "000";
                    }
                }
                else
                { //TRIBUTADO POR ST , ISENTO OU OUTROS
                    if (pedwv["subs_trib"].ToInt32() + pedwv["subs_trib_ant"].ToInt32() != 0)
                    {//SUBSTITUIÇÃO TRIBUTARIA
                        CST = "060";
                    }
                    else
                    {
                        if (pedwv["isento"].ToInt32() + pedwv["flag_outros"].ToInt32() != 0)
                        {//ISENTO
                            if (pedwv["cd_trib_fc"].ToInt32().Formatar("000") == "041")
                            {
                                CST = "041";
                            }
                            else
                            {
                                CST = "040";
                            }
                        }
                        else
                        {//NAO TRIBUTADO          
                            CST = pedwv["cd_trib_fc"].ToInt32().Formatar("000");
                        }
                    }
                }

                // Fully taxed items need an ICMS rate: perc_icms_n_cont_esta is used, and when it
                // is zero the store's aliq_icms takes its place; a zero store rate aborts the
                // registration.
                if (CST.Right(2) == "00")
                {
                    aliq = pedwv["perc_icms_n_cont_esta"].ToDouble();
                    if (aliq == 0)
                    {
                        if (clsObjetos.Filial.aliq_icms == 0)
                        {
                            clsFuncoes.Advertencia("Alí­quota de ICMS padrão não configurada no cadastro de lojas, por favor verifique....");
                            return false;
                        }
                        else
                        {
                            aliq = clsObjetos.Filial.aliq_icms;
                        }
                    }

                    if (aliq == 0)
                    {
                        clsFuncoes.Informacao("Alí­quota do produto não cadastrada.");
                        return false;
                    }
                }
                else
                {
                    // Reduced-base items additionally require perc_red_vd to be non-zero before
                    // the same rate lookup and store fallback are applied.
                    if (CST.Right(2) == "20")
                    {
                        perc_red_it = pedwv["perc_red_vd"].ToDouble();

                        if (perc_red_it == 0)
                        {
                            clsFuncoes.Informacao("Alíquota de redução do produto não cadastrada.");
                            return false;
                        }

                        aliq = pedwv["perc_icms_n_cont_esta"].ToDouble();
                        if (aliq == 0)
                        {
                            if (clsObjetos.Filial.aliq_icms == 0)
                            {
                                clsFuncoes.Advertencia("Aliquota de ICMS padrão não configurada no cadastro de lojas, por favor verifique....\n Campo: aliq_icms Tabela: PRC_FILIAL");
                                return false;
                            }
                            else
                            {
                                aliq = clsObjetos.Filial.aliq_icms;
                            }
                        }

                        if (aliq == 0)
                        {
                            clsFuncoes.Informacao("Registro de Alí­quota do produto não encontrado. Campo de retorno:perc_icms_n_cont_esta, visão: v_pdv_vd_est_prod");
                            return false;
                        }

                    }
                }

                // True only when flag_micro_empresa is exactly 1; it selects the Simples CST
                // lookup here and is passed to the base, FCP and effective ICMS calculations.
                bool pMicroEmpresa = false;

                //definindo tributacao para simples e para o normal
                if (clsObjetos.Filial.flag_micro_empresa == 1)
                {
                    CST = Imposto.BuscaCSTSN(pedwv["cd_trib_fc"].ToString(), pedwv["tipo_regime_empresa"].ToInt32());
                    pMicroEmpresa = true;
                }
                else
                {
                    CST = Imposto.BuscaICMS(pedwv["cd_trib_fc"].ToInt32());
                }

                // An empty lookup result means the product's tax code has no mapping, and the
                // registration stops before anything is stored.
                if (string.IsNullOrEmpty(CST))
                {
                    clsFuncoes.Advertencia("CST do produto " + pedwv["ds_prod"].ToString() + " não definida(tabela: EST_TRIB - campo tabela: CD_TRIB_FC).");
                    return false;
                }
                else
                {
                    DadosVendaItem.cd_trib_fc = CST;
                }

                DadosVendaItem.ncm_prod = pedwv["ncm_prod"].ToString();
                DadosVendaItem.tx_icms_it = aliq;
                DadosVendaItem.tx_red_it = perc_red_it;
                DadosVendaItem.cd_totalizador_parcial = 0;
                DadosVendaItem.origem_produto = pedwv["origem_produto"].ToInt32();
                // The product CEST is reduced to its digits and converted to int before
                // RetornaCEST decides, with the CST, what the item carries.
                DadosVendaItem.nr_cest = Imposto.RetornaCEST(CST, pedwv["nr_cest"].ToString().LimpaNumeros().ToInt32());

                // Services are taxed by ISS, manipulated products follow
                // EMITE_MANIPULADO_COMO_SERVICO, and every other product type uses ICMS; this
                // choice feeds the CFOP and the IBPT rate used below.
                switch ((enumTpProd)pedwv["tp_prod"].ToInt32())
                {
                    case enumTpProd.tpProdServico:
                        DadosVendaItem.tipo_imposto = enumTpImposto.tpImpostoISS;
                        break;
                    case enumTpProd.tpProdManipulado:
                        if (clsParametros.EMITE_MANIPULADO_COMO_SERVICO)
                        {
                            DadosVendaItem.tipo_imposto = enumTpImposto.tpImpostoISS;
                        }
                        else
                        {
                            DadosVendaItem.tipo_imposto = enumTpImposto.tpImpostoICMS;
                        }
                        break;
                    default:
                        DadosVendaItem.tipo_imposto = enumTpImposto.tpImpostoICMS;
                        break;
                }

                // IBPT and ICMS-relief values are reset first so an item that reaches no IBPT data
                // keeps zeros instead of values from earlier use of the object.
                DadosVendaItem.tx_imposto_it = 0;
                DadosVendaItem.vlr_imposto_it = 0;

                DadosVendaItem.tx_imposto_uf_it = 0;
                DadosVendaItem.vlr_imposto_uf_it = 0;

                DadosVendaItem.tx_icms_desonerado_it = 0;

                DadosVendaItem.icms_desonerado = pedwv["icms_desonerado"].ToInt32();

                // When prod_excessao_fecop is true, all three FCP percentages are zeroed;
                // otherwise they are read from the row.
                DadosVendaItem.perc_fcp = pedwv["prod_excessao_fecop"].ToBool() ? 0 : pedwv["perc_fcp"].ToDouble();
                DadosVendaItem.perc_fecop_st = pedwv["prod_excessao_fecop"].ToBool() ? 0 : pedwv["perc_fecop_st"].ToDouble();
                DadosVendaItem.perc_fecop_ret = pedwv["prod_excessao_fecop"].ToBool() ? 0 : pedwv["perc_fecop_ret"].ToDouble();

                DadosVendaItem.perc_icms_efet = pedwv["perc_icms_efet"].ToDouble();
                DadosVendaItem.perc_red_base_calc_efet = pedwv["perc_red_base_calc_efet"].ToDouble();
                DadosVendaItem.perc_icms_ret = pedwv["perc_icms_ret"].ToDouble();

                DadosVendaItem.cd_benef = pedwv["cd_benef"].ToString();
                DadosVendaItem.ds_prod_vd = pedwv["ds_prod"].ToString();

                DadosVendaItem.cfop = Imposto.GetCFOP(DadosVendaItem.cd_trib_fc.ToString(), DadosVendaItem.tipo_imposto.GetHashCode(), pedwv["tipo_regime_empresa"].ToInt32()).ToInt32();

                clsFuncoes.LogSistema($"Valores FCP retornados da view v_pdv_vd_est_prod: prod_excessao_fecop({pedwv["prod_excessao_fecop"]})  perc_fcp({pedwv["perc_fcp"].ToDouble()}) perc_fecop_st({pedwv["perc_fecop_st"].ToDouble()}) perc_fecop_ret({pedwv["perc_fecop_ret"].ToDouble()})");

                //Verifica se o Código de Benefício é válido
                if (!Imposto.EhCodBenefValido(DadosVendaItem.cd_benef))
                {
                    clsFuncoes.Advertencia(String.Format("O Código de Benefício Fiscal (CBENEF) informado para o produto {0} é inválido. O CBENEF deve conter 8 ou 10 caracteres.\nSolicite a correção da informação.", DadosVendaItem.ds_prod_vd.ToUpper()));
                    return false;
                }

                //Conforme orientações do IBPT
                if (!daProduto.getDadosDeOlhoNoImposto(ref dsDadosTribProd, DadosVendaItem.cd_prod))
                {
                    clsFuncoes.LogSistema("Taxas do IBPT não encontrada.");
                }
                else
                {
                    // Origins 0, 3, 4, 5 and 8 take the national federal rate; any other origin
                    // takes the importer rate.
                    switch (dsDadosTribProd.Tables[0].Rows[0]["origem_produto"].ToInt32())
                    {
                        case 0:
                        case 3:
                        case 4:
                        case 5:
                        case 8:
                            aliq_imposto_fede_it = dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_federal_nacional"] == null ? 0 : dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_federal_nacional"].ToDouble();
                            break;
                        default:
                            aliq_imposto_fede_it = dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_federal_importador"] == null ? 0 : dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_federal_importador"].ToDouble();
                            break;
                    }

                    // ICMS items take the IBPT state rate and ISS items the municipal rate. When
                    // ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL is on and the product has
                    // icms_desonerado, the relief rate is the store's ICMS rate.
                    if (DadosVendaItem.tipo_imposto == enumTpImposto.tpImpostoICMS)
                    {
                        aliq_imposto_municipal_it = dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_estadual"] == null ? 0 : dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_estadual"].ToDouble();

                        if (clsParametros.ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL && pedwv["icms_desonerado"].ToBool())
                        {
                            DadosVendaItem.tx_icms_desonerado_it = clsObjetos.Filial.aliq_icms;
                        }
                    }
                    else
                    {
                        aliq_imposto_municipal_it = dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_municipal"] == null ? 0 : dsDadosTribProd.Tables[0].Rows[0]["perc_aliq_municipal"].ToDouble();
                    }


                    // Estimates use vlr_liq_it before its rounding further down. Example:
                    // vlr_liq_it 100.00 with a federal rate of 13.45 gives 13.45, stored rounded
                    // to two decimals.
                    if (aliq_imposto_fede_it > 0)
                    {
                        valor_imposto_fede_it = DadosVendaItem.vlr_liq_it * (aliq_imposto_fede_it / 100);
                    }

                    if (aliq_imposto_municipal_it > 0)
                    {
                        valor_imposto_municipal_it = DadosVendaItem.vlr_liq_it * (aliq_imposto_municipal_it / 100);
                    }

                    DadosVendaItem.tx_imposto_it = aliq_imposto_fede_it;
                    DadosVendaItem.vlr_imposto_it = Math.Round(valor_imposto_fede_it, 2);

                    DadosVendaItem.tx_imposto_uf_it = aliq_imposto_municipal_it;
                    DadosVendaItem.vlr_imposto_uf_it = Math.Round(valor_imposto_municipal_it, 2);
                }

                // Every branch keeps cd_benef only for products flagged icms_desonerado and blanks
                // it otherwise. "00" also clears the reduction rate, and exempt or suspended codes
                // (40, 41, 50, 51) clear the ICMS rate, so the base calculation below receives
                // zero for them.
                switch (DadosVendaItem.cd_trib_fc.Right(2))
                {
                    case "00":
                        {
                            DadosVendaItem.tx_red_it = 0;
                            DadosVendaItem.cd_benef = pedwv["icms_desonerado"].ToBool() ? pedwv["cd_benef"].ToString() : string.Empty;
                        }
                        break;
                    case "20":
                        {
                            DadosVendaItem.cd_benef = pedwv["icms_desonerado"].ToBool() ? pedwv["cd_benef"].ToString() : string.Empty;
                        }
                        break;
                    case "40":
                    case "41":
                    case "50":
                    case "51":
                        {
                            DadosVendaItem.tx_icms_it = 0;
                            DadosVendaItem.cd_benef = pedwv["icms_desonerado"].ToBool() ? pedwv["cd_benef"].ToString() : string.Empty;
                        }
                        break;
                    case "60":
                        {
                            DadosVendaItem.cd_benef = pedwv["icms_desonerado"].ToBool() ? pedwv["cd_benef"].ToString() : string.Empty;
                        }
                        break;
                    default:
                        {
                            DadosVendaItem.cd_benef = pedwv["icms_desonerado"].ToBool() ? pedwv["cd_benef"].ToString() : string.Empty;
                        }
                        break;
                }

                //Simples tem regra outra para o desconto do icms no vlr ntota fiscal
                if (clsObjetos.Filial.flag_micro_empresa > 2)
                {
                    Imposto.CalculaIcmsDesonerado(pedwv, ref DadosVendaItem);
                }

                // The discount is checked against the line total after the tax fields are set but
                // before anything is saved.
                if (DadosVendaItem.vlr_desc_it > DadosVendaItem.vlr_tot_it)
                {
                    clsFuncoes.Informacao("Valor do desconto não pode ser maior ao valor do produto.");
                    return false;
                }

                // The length is taken before any change to cd_barras; CDBARRA_13 is thirteen zeros
                // used as the numeric format that left-pads the barcode further down.
                int tamanhoDiferente = DadosVendaItem.cd_barras.Length;
                string CDBARRA_13 = new string('0', 13);

                //arredonda aqui valores que serão utilizados para cálculos de impostos e devem ser exibidos no DMI
                DadosVendaItem.vlr_liq_it = Math.Round(DadosVendaItem.vlr_liq_it, 2);

                // Stored in the dtInicioExclusaoIcmsPisCofins field and passed to CalculaBaseIcms
                // with the CST, rates, net value and prorated discount of the item.
                dtInicioExclusaoIcmsPisCofins = clsFuncoes.DataInicioExclusoIcmsPisCofins();
                Imposto.CalculaImposto impostoCalculado = Imposto.CalculaBaseIcms(
                                pMicroEmpresa,
                                DadosVendaItem.cd_trib_fc.ToString()
                                , DadosVendaItem.perc_icms_ret.ToDouble()
                                , DadosVendaItem.tx_icms_it.ToDouble()
                                , DadosVendaItem.vlr_liq_it.ToDouble()
                                , DadosVendaItem.tx_red_it.ToDouble()
                                , clsFuncoes.ObtemUFEmissor()
                                , DadosVendaItem.vlr_desc_tot_rat.ToDouble()
                                , dtInicioExclusaoIcmsPisCofins
                            );

                DadosVendaItem.vlr_base_calc = impostoCalculado.VlrBaseCalc;
                DadosVendaItem.vlr_icms = impostoCalculado.VlrIcms;
                DadosVendaItem.perc_icms = impostoCalculado.PercIcms;
                DadosVendaItem.perc_red_base_calc = impostoCalculado.PercRedBaseCalc;
                DadosVendaItem.vlr_base_calc_pis = impostoCalculado.VlrBaseCalcPIS;
                DadosVendaItem.vlr_base_calc_cofins = impostoCalculado.VlrBaseCalcCOFINS;

                // The credit is looked up only when the CFOP calls for deduction and the caller
                // asked for it. The PIS and COFINS bases are then adjusted by VlrDeduzir through
                // AjustarBaseCalculo and rounded, and prot_icms_st is recorded. Otherwise the
                // bases from CalculaBaseIcms stay.
                bool deduzirIcms = daProduto.VerificaFlagsDeducaoIcms(DadosVendaItem.cfop);
                CreditoIcmsStPisCofins creditoIcmsStPisCofins = null;

                if (deduzirIcms && buscaExclusaoPisCofinsFinalVenda)
                {
                    creditoIcmsStPisCofins = daProduto.BuscaCreditoIcmsStPisCofins(DadosVendaItem);
                    if (creditoIcmsStPisCofins != null && creditoIcmsStPisCofins.VlrDeduzir > 0)
                    {
                        clsFuncoes.LogSistema("ProtIcmsSt: " + creditoIcmsStPisCofins.ProtIcmsSt.ToString());
                        clsFuncoes.LogSistema("VlrDeduzir: " + creditoIcmsStPisCofins.VlrDeduzir.ToString());
                        DadosVendaItem.vlr_base_calc_pis = Math.Round(AjustarBaseCalculo(impostoCalculado.VlrBaseCalcPIS, creditoIcmsStPisCofins.VlrDeduzir), 2);
                        DadosVendaItem.vlr_base_calc_cofins = Math.Round(AjustarBaseCalculo(impostoCalculado.VlrBaseCalcCOFINS, creditoIcmsStPisCofins.VlrDeduzir), 2);
                        DadosVendaItem.prot_icms_st = creditoIcmsStPisCofins.ProtIcmsSt;
                    }
                }

                DadosVendaItem.vlr_isento = impostoCalculado.VlrIsento;
                DadosVendaItem.vlr_outras = impostoCalculado.VlrOutras;
                DadosVendaItem.vlr_base_subst = impostoCalculado.VlrBaseSubst;
                DadosVendaItem.vlr_icms_subst = impostoCalculado.VlrIcmsSubst;
                DadosVendaItem.perc_icms_subst = impostoCalculado.PercIcmsSubst;
                DadosVendaItem.vlr_base_calc_ret = impostoCalculado.VlrBaseCalcRet;
                DadosVendaItem.vlr_icms_ret = impostoCalculado.VlrIcmsRet;
                // perc_st is the sum of the retained ICMS and retained FECOP percentages, e.g. 12
                // + 2 gives 14.
                DadosVendaItem.perc_st = DadosVendaItem.perc_icms_ret + DadosVendaItem.perc_fecop_ret;

                // 07-05-25 14:12 - parâmetro para considerar os percentuais de FECOP por UF do produto ou o retornado
                // pelo campo PRC_CLIENTE.flag_mercadoria_manipulada
                double vlrFecop = 0;
                string uf = string.Empty;

                // With FECOP_POR_UF on, the FCP rate comes from the customer's state and replaces
                // perc_fcp on the item, so the stored rate and the calculation agree; otherwise
                // the product's rate read earlier is used.
                if (FECOP_POR_UF)
                {
                    uf = RetornarUFCliente(codCliente);
                    vlrFecop = RetornarFecopUF(DadosVendaItem.cd_prod, uf);

                    // Faz a atualização para que o percentual seja aplicado nos cálculos abaixo
                    DadosVendaItem.perc_fcp = vlrFecop;

                    clsFuncoes.LogSistema("Percentual FCP fluxo FECOP_POR_UF habilitado: " + vlrFecop.ToString());
                }
                else
                {
                    vlrFecop = DadosVendaItem.perc_fcp;
                    clsFuncoes.LogSistema("Percentual FCP fluxo FECOP_POR_UF desabilitado: " + vlrFecop.ToString());
                }

                //calcula FCP
                Imposto.DadosFcp dadosFcp = Imposto.GetDadosFcp(
                                DadosVendaItem.vlr_base_calc.ToDouble()
                                , DadosVendaItem.vlr_base_subst.ToDouble()
                                , DadosVendaItem.vlr_base_calc_ret.ToDouble()
                                , CST
                                , pMicroEmpresa
                                , vlrFecop
                                , DadosVendaItem.perc_fecop_st.ToDouble()
                                , DadosVendaItem.perc_fecop_ret.ToDouble()
                            );

                // A null result leaves vlr_fecop, vlr_fecop_st and vlr_fecop_ret as they were on
                // the item.
                if (dadosFcp != null)
                {
                    DadosVendaItem.vlr_fecop = dadosFcp.VlrFcp;
                    DadosVendaItem.vlr_fecop_st = dadosFcp.VlrFcpSt;
                    DadosVendaItem.vlr_fecop_ret = dadosFcp.VlrFcpRet;

                    clsFuncoes.LogSistema($"Valores FCP retornados do método Imposto.GetDadosFcp:  perc_fcp({DadosVendaItem.vlr_fecop}) perc_fecop_st({DadosVendaItem.vlr_fecop_st}) perc_fecop_ret({DadosVendaItem.vlr_fecop_ret})");
                }

                //Base e Valor SP
                if (pedwv["vlr_base_calc_efet"].ToDouble() > 0 && pedwv["vlr_icms_efet"].ToDouble() > 0)
                {
                    DadosVendaItem.vlr_base_calc_efet = pedwv["vlr_base_calc_efet"].ToDouble();
                    DadosVendaItem.vlr_icms_efet = pedwv["vlr_icms_efet"].ToDouble();
                }
                else
                {
                    Imposto.CalculaIcmsEfet impostoEfetivoCalculado = Imposto.CalculaIcmsEfetivo(
                                pMicroEmpresa,
                                 DadosVendaItem.cd_trib_fc
                                , DadosVendaItem.perc_red_base_calc_efet.ToDouble()
                                , clsObjetos.Filial.aliq_icms
                                , DadosVendaItem.vlr_liq_it.ToDouble()
                            );
                    DadosVendaItem.vlr_base_calc_efet = impostoEfetivoCalculado.VlrBaseCalcEfet;
                    DadosVendaItem.vlr_icms_efet = impostoEfetivoCalculado.VlrIcmsEfet;
                    DadosVendaItem.perc_icms_efet = impostoEfetivoCalculado.PercIcmsEfet;
                    DadosVendaItem.perc_red_base_calc_efet = impostoEfetivoCalculado.PercRedBaseCalcEfet;
                }
                clsFuncoes.LogSistema("Registrando Produtos:" + DadosVendaItem.tx_desc.ToString() + "\nVlrTotIt:" + DadosVendaItem.vlr_liq_it.ToString());

                // PBM handling needs an authorized quantity, an authorization number whose digits
                // parse to a positive number, and an existing DadosVenda.
                if (DadosVendaItem.qt_aut_pbm > 0 && !String.IsNullOrEmpty(DadosVendaItem.nr_autorizacao_pbm) && long.Parse(DadosVendaItem.nr_autorizacao_pbm.LimpaNumeros()) > 0 && DadosVenda != null)
                {
                    // FuncionalCard sales are left out of the split below; the configuration
                    // lookup must succeed and the sale's PBM type must be FuncCard.
                    bool usaFuncionalCard = FuncionalCardConfg.UsaFuncionalCardConcentrador(out string url, out string login, out string senha, out bool habilitaSocks) && DadosVenda.tipo_pbm == enumTpConv.FuncCard;

                    if (!usaFuncionalCard)
                    {
                        // Retirado validação pelo fato de não confiar no retorno do pbm, exemplo: vlr_liq_it 69.18 e os outros campos somados dando 69.19
                        //Verifica se o valor do produto : vlr_liq_it, é igual soma dos campo vlr_avista_pbm + vlr_reembol_pbm + vlr_conv_pbm
                        //PDV_VD.flag_ret_infor_pbm TRUE só mostra DMI e não emite NFCe/CFe
                        if (DadosVendaItem.vlr_liq_it != DadosVendaItem.vlr_avista_pbm + DadosVendaItem.vlr_reembol_pbm + DadosVendaItem.vlr_conv_pbm)
                        {
                            //Valor liquido da DIFERENÇA do vlr venda - vlr reembolso + vlr concessão
                            //            63,45    =    63,45       -      0,00      + 0,00
                            double vlrDifereca = DadosVendaItem.vlr_liq_it - DadosVendaItem.vlr_reembol_pbm + DadosVendaItem.vlr_conv_pbm;//ps: mudei para ficar mais legível visualmente no código fonte.

                            // 28/05/2025 - Não usar para funcional card
                            if (vlrDifereca < 0)
                            {
                                vlrDifereca = 0;
                                //Se o reembolso = 0, tem que mandar voltar o valor que foi abatido na venda para o valor do convenio, caso contrário vai dar o erro que tem que bater o valor da venda com os outros valores
                                //Valor da venda x (valor reembolso + conveção)
                                //    63,45      x             0,00         +  0,00               = -63,45  -> Isso tem que bater o cálculo.
                                if (DadosVendaItem.vlr_reembol_pbm == 0)
                                {
                                    DadosVendaItem.vlr_conv_pbm = DadosVendaItem.vlr_liq_it;
                                }
                                prodPbmBonificado = true;
                            }


                            DadosVendaItem.vlr_avista_pbm = vlrDifereca;//ps: mudei para ficar mais legível visualmente no código fonte.

                        }
                    }

                    CDBARRA_13 = new string('0', 13);
                }

                //GERA CÓDIGO DE BARRAS COM 13 CARACTERES AUTOMATICO.
                DadosVendaItem.cd_barras = (tamanhoDiferente > 0 && tamanhoDiferente < CDBARRA_13.Length) ? DadosVendaItem.cd_barras.ToLong().Formatar(CDBARRA_13) : DadosVendaItem.cd_barras;


                // PIS/COFINS are computed here only for emitters that are not MFE or SAT. When the
                // product has no data, DefinirValoresPadraoPisCofins fills default values.
                if (!IsEmissorMfeOrSat(clsObjetos.Emissor))
                {
                    //demanda 2338001533: carrega os dados de pis/cofins do produto
                    if (BuscaDadosPisConfinsInicioVenda(ref dsDadosVDITIBSCBS, DadosVendaItem.cd_prod))
                    {
                        CalcularPis(dsDadosVDITIBSCBS, ref DadosVendaItem);
                        CalcularCofins(dsDadosVDITIBSCBS, ref DadosVendaItem);
                        AtualizarCstEPerc(dsDadosVDITIBSCBS, ref DadosVendaItem);
                    }
                    else
                    {
                        DefinirValoresPadraoPisCofins(ref DadosVendaItem);
                    }
                }


                // IBS/CBS is calculated only when the caller enables it and
                // HABILITAR_REFORMA_TRIBUTARIA is on, and the object is persisted only in the
                // update path.
                if (buscaExclusaoPisCofinsFinalVenda && clsParametros.HABILITAR_REFORMA_TRIBUTARIA)
                {
                    if (BuscaDadosImpostosIBS_CBS(ref dsDado, DadosVendaItem.cd_prod))
                    {
                        //datatable pra objeto
                        pdv_Vd_it_ibs_cbs = _CnDB.DataSetToFirstElmentClass<PDV_VD_IT_IBS_CBS>(dsDado);

                        //acrescentando dados do item
                        pdv_Vd_it_ibs_cbs.cd_emp = DadosVendaItem.cd_emp;
                        pdv_Vd_it_ibs_cbs.cd_filial = DadosVendaItem.cd_filial;
                        pdv_Vd_it_ibs_cbs.cd_vd = DadosVendaItem.cd_vd;
                        pdv_Vd_it_ibs_cbs.cd_it = DadosVendaItem.cd_it;


                        // CST "515" counts as both normal and deferred, so it takes the reduced
                        // rates with deferral. "510" is deferred only and takes the full rates
                        // with deferral. "410" zeroes the base.
                        bool cstDiferimento = pdv_Vd_it_ibs_cbs.cst_ibs_cbs == "510" || pdv_Vd_it_ibs_cbs.cst_ibs_cbs == "515";
                        bool cstNormal = pdv_Vd_it_ibs_cbs.cst_ibs_cbs == "011" ||
                                  pdv_Vd_it_ibs_cbs.cst_ibs_cbs == "200" ||
                                  pdv_Vd_it_ibs_cbs.cst_ibs_cbs == "515";

                        bool cstFinanceiroExportacao = pdv_Vd_it_ibs_cbs.cst_ibs_cbs == "410";

                        //Soma dos valores de PIS e COFINS e ICMS e FECOP
                        var vlrPisCofinsIcms = DadosVendaItem.vlr_pis + DadosVendaItem.vlr_cofins + DadosVendaItem.vlr_icms + DadosVendaItem.vlr_fecop;
                        // The base is net value plus prorated freight minus PIS, COFINS, ICMS and
                        // FCP, which must already be set above. Example: 100.00 + 0 - (1.65 + 7.60
                        // + 18.00 + 0) gives 72.75.
                        var vlrBaseCalcIbsCbs = DadosVendaItem.vlr_liq_it + DadosVendaItem.vlr_frete_rat - vlrPisCofinsIcms;

                        //calcular aqui
                        //base do IBS/CBS
                        pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs = Math.Round(vlrBaseCalcIbsCbs, 2);

                        //IBS e CBS caso a cst for financeiro para exportação zerar os valores
                        if (cstFinanceiroExportacao) { pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs = 0; }

                        // Each effective rate is the full rate times one minus the reduction
                        // percentage, rounded to two decimals. Example: CBS 0.90 with 60 reduction
                        // gives 0.36, and on a 72.75 base the CBS value is 0.26.
                        if (cstNormal)
                        {
                            //se for cst normal tem reduções

                            //IBSUF
                            //Percentual IBSUF com redução
                            pdv_Vd_it_ibs_cbs.perc_ibs_uf_red_efet = Math.Round(pdv_Vd_it_ibs_cbs.perc_ibs_uf * (1 - pdv_Vd_it_ibs_cbs.perc_ibs_uf_red / 100), 2);

                            //Valor IBSUF
                            pdv_Vd_it_ibs_cbs.vlr_ibs_uf = Math.Round((pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_ibs_uf_red_efet) / 100, 2);

                            //IBSMUN
                            //Percentual IBSMUN com redução
                            pdv_Vd_it_ibs_cbs.perc_ibs_mun_red_efet = Math.Round(pdv_Vd_it_ibs_cbs.perc_ibs_mun * (1 - pdv_Vd_it_ibs_cbs.perc_ibs_mun_red / 100), 2);

                            //Valor IBSMUN
                            pdv_Vd_it_ibs_cbs.vlr_ibs_mun = Math.Round(pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * (pdv_Vd_it_ibs_cbs.perc_ibs_mun_red_efet / 100), 2);

                            //CBS
                            //Percentual CBS com redução
                            pdv_Vd_it_ibs_cbs.perc_cbs_red_efet = Math.Round(pdv_Vd_it_ibs_cbs.perc_cbs * (1 - pdv_Vd_it_ibs_cbs.perc_cbs_red / 100), 2);

                            //Valor CBS
                            pdv_Vd_it_ibs_cbs.vlr_cbs = Math.Round((pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_cbs_red_efet) / 100, 2);

                            // The deferred part is base times deferral percentage times the
                            // reduced rate. It is subtracted from each tax, and both values are
                            // rounded to two decimals.
                            if (cstDiferimento)
                            {
                                //IBSMUN diferimento
                                pdv_Vd_it_ibs_cbs.vlr_ibs_mun_diferimento = Math.Round((pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_ibs_mun_diferimento / 100) * (pdv_Vd_it_ibs_cbs.perc_ibs_mun_red_efet / 100), 2);
                                //Valor IBSMUN apurado
                                pdv_Vd_it_ibs_cbs.vlr_ibs_mun = Math.Round(pdv_Vd_it_ibs_cbs.vlr_ibs_mun - pdv_Vd_it_ibs_cbs.vlr_ibs_mun_diferimento, 2);

                                //IBSUF diferimento
                                pdv_Vd_it_ibs_cbs.vlr_ibs_uf_diferimento = Math.Round((pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_ibs_uf_diferimento / 100) * (pdv_Vd_it_ibs_cbs.perc_ibs_uf_red_efet / 100), 2);
                                //Valor IBSUF apurado
                                pdv_Vd_it_ibs_cbs.vlr_ibs_uf = Math.Round(pdv_Vd_it_ibs_cbs.vlr_ibs_uf - pdv_Vd_it_ibs_cbs.vlr_ibs_uf_diferimento, 2);

                                //CBS diferimento
                                pdv_Vd_it_ibs_cbs.vlr_cbs_diferimento = Math.Round((pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_cbs_diferimento / 100) * (pdv_Vd_it_ibs_cbs.perc_cbs_red_efet / 100), 2);
                                //Valor CBS apurado
                                pdv_Vd_it_ibs_cbs.vlr_cbs = Math.Round(pdv_Vd_it_ibs_cbs.vlr_cbs - pdv_Vd_it_ibs_cbs.vlr_cbs_diferimento, 2);

                            }

                        }
                        else
                        {
                            //se não é cst normal não tem reduções só o percentual normal
                            //Calcula os Valores do Imposto

                            //IBSUF
                            pdv_Vd_it_ibs_cbs.vlr_ibs_uf = Math.Round(pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_ibs_uf / 100, 2);

                            //IBSMUN
                            pdv_Vd_it_ibs_cbs.vlr_ibs_mun = Math.Round(pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_ibs_mun / 100, 2);

                            //CBS
                            pdv_Vd_it_ibs_cbs.vlr_cbs = Math.Round(pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_cbs / 100, 2);

                            // The deferred part here uses the full rate. Example: a 72.75 base,
                            // CBS 0.90 and 50 deferral gives 0.33 deferred, so CBS goes from 0.65
                            // to 0.32.
                            if (cstDiferimento)
                            {
                                //IBSMUN diferimento
                                pdv_Vd_it_ibs_cbs.vlr_ibs_mun_diferimento = Math.Round(pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_ibs_mun / 100 * pdv_Vd_it_ibs_cbs.perc_ibs_mun_diferimento / 100, 2);
                                pdv_Vd_it_ibs_cbs.vlr_ibs_mun = Math.Round(pdv_Vd_it_ibs_cbs.vlr_ibs_mun - pdv_Vd_it_ibs_cbs.vlr_ibs_mun_diferimento, 2);

                                //IBSUF diferimento
                                pdv_Vd_it_ibs_cbs.vlr_ibs_uf_diferimento = Math.Round(pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_ibs_uf / 100 * pdv_Vd_it_ibs_cbs.perc_ibs_uf_diferimento / 100, 2);
                                pdv_Vd_it_ibs_cbs.vlr_ibs_uf = Math.Round(pdv_Vd_it_ibs_cbs.vlr_ibs_uf - pdv_Vd_it_ibs_cbs.vlr_ibs_uf_diferimento, 2);

                                //CBS diferimento
                                pdv_Vd_it_ibs_cbs.vlr_cbs_diferimento = Math.Round(pdv_Vd_it_ibs_cbs.vlr_bc_ibs_cbs * pdv_Vd_it_ibs_cbs.perc_cbs / 100 * pdv_Vd_it_ibs_cbs.perc_cbs_diferimento / 100, 2);
                                pdv_Vd_it_ibs_cbs.vlr_cbs = Math.Round(pdv_Vd_it_ibs_cbs.vlr_cbs - pdv_Vd_it_ibs_cbs.vlr_cbs_diferimento, 2);
                            }


                        }

                        //total do IBS
                        pdv_Vd_it_ibs_cbs.vlr_ibs = Math.Round(pdv_Vd_it_ibs_cbs.vlr_ibs_uf + pdv_Vd_it_ibs_cbs.vlr_ibs_mun, 2);

                        //gera log com os itens para salvar na tabela
                        clsFuncoes.GeraLogObjeto(pdv_Vd_it_ibs_cbs, "Objeto Imposto IBS/CBS");
                    }
                }

                // The transaction is opened only after every calculation has finished, and only
                // when the caller did not open one itself.
                if (abreConexao)
                {
                    if (!_CnDB.BeginTransacion(true))
                    {
                        return false;
                    }
                }

                daPersistClass itemVenda = new daPersistClass(_CnDB);

                // An item that already carries a code sends false to Add.
                if (DadosVendaItem.cd_it > 0)
                {
                    crescentesCod_item_venda = false;
                }
                else
                {
                    crescentesCod_item_venda = true;
                }

                // A new line is saved together with its batch, and both must succeed. An update
                // sets success when the line update succeeds, and only then runs the IBS/CBS upsert.
                if (!atualizaRegistro)
                {
                    // On insert the batch is registered with lngCodLote after the line is added,
                    // and both calls must succeed for bRetorno to become true.
                    if (itemVenda.Add<PDV_VD_IT>(ref DadosVendaItem, crescentesCod_item_venda, false, true))
                    {
                        if (RegistraLoteProduto(lngCodLote))
                        {
                            bRetorno = true;
                        }
                    }
                }
                else
                {
                    if (itemVenda.Update<PDV_VD_IT>(DadosVendaItem, true))
                    {
                        bRetorno = true;
                    }
                    //se flag desativado, não faz o update
                    if (bRetorno && buscaExclusaoPisCofinsFinalVenda && pdv_Vd_it_ibs_cbs != null)
                    {
                        if (_CnDB.UpdateOrInsertClass<PDV_VD_IT_IBS_CBS>(pdv_Vd_it_ibs_cbs))
                        {
                            bRetorno = true;
                        }
                    }

                }

                // Os totais da venda são recalculados a cada item, na transação do item.
                if (bRetorno && abreConexao)
                {
                    bRetorno = AtualizaValoresVenda(false, false);
                }

                if (bRetorno)
                {
                    // The persistence helper is disposed only on this path.
                    itemVenda.Dispose();

                    // Clearing DadosVendaItem means the caller must load a new item before the
                    // next call; callers that pass false keep the computed item.
                    if (limpaItens)
                    {
                        DadosVendaItem = null;

                        pdv_Vd_it_ibs_cbs = null;
                    }

                    if (abreConexao)
                    {
                        // Commit happens only when this call opened the transaction; otherwise the
                        // caller is left to commit.
                        _CnDB.CommitTransacion(true);

                        //Caso algum item tenha sido bonificado o valor da venda será recalculado novamente.
                        if (prodPbmBonificado)
                        {
                            // This second recalculation runs after the commit, and its result is
                            // not checked.
                            AtualizaValoresVenda(false, false);
                        }
                    }
                }
                else
                {
                    // On failure the rollback is requested whether or not this call opened the
                    // transaction.
                    _CnDB.RollbackTransacion(true);
                }

                return bRetorno;
            }
            catch (Exception e)
            {
                // Rolls back only when a transaction is still open, then reports the exception
                // message and returns false.
                if (_CnDB.StateTrnOpen)
                {
                    _CnDB.RollbackTransacion(true);
                }
                clsFuncoes.Critica(e.Message, e);
                return false;
            }
        }
        #endregion
    }
}
