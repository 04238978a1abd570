/*
 * Computes per-item tax figures for a sale: ICMS bases and amounts, FCP surcharges, effective and
 * relieved ICMS, CFOP, CEST, and the translation of a tax code into a Simples code. Nearly every
 * decision is keyed on the item's tax code string: the normal regime looks at the last two
 * characters of the code formatted with "000", and the Simples regime looks at all three. The
 * methods keep no state between calls. They share only global settings (clsParametros flags and
 * clsObjetos.Filial's cd_regime_trib_sn), and GetDadosFcp relies on ValidaFCP. Most results come
 * back in small nested holder classes whose fields stay 0 when a case does not apply.
 * CalculaIcmsDesonerado instead writes into the item it is given, and ObtemDadosNota only builds
 * SQL text for reading a sale's invoice lines.
 */
using System;
using System.Data;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB.Produtos
{
    public static class Imposto
    {
        /// <summary>
        /// Returns null when no surcharge applies. The FCP and FCP-ST values are kept together on one
        /// object; the FCP-Ret branch creates a new object holding only its own value.
        /// </summary>
        public static Imposto.DadosFcp GetDadosFcp(double vlrBaseCalculo, double vlrBaseCalculoSt, 
            double vlrBaseCalculoRet, string IcmsCSTouCSOSN, bool ehSimples, double percentualFcp,
            double percentualFcpSt, double percentualFcpRet)
        {
            #region Local
            // vlrBase and vlrPercentual are reused by all three branches; each amount is the base
            // times the percentage over 100, rounded to two places, e.g. base 150.00 at 2 gives
            // 3.00.
            double vlrBase = 0;
            double vlrPercentual = 0;
            double vlrFCP = 0;
            double vlrFCPSt = 0;
            double vlrFCPRet = 0;

            Imposto.DadosFcp DadosFcp = null;

            #endregion
            //FCP
            if (Imposto.ValidaFCP(enumTpICMS.tpFcpIcms.GetDescription(), IcmsCSTouCSOSN, ehSimples))
            {
                // Both the rate and the base must be above zero; a code that qualifies but has a
                // zero rate produces no object here.
                if (percentualFcp > 0 && vlrBaseCalculo > 0)
                {
                    vlrBase = vlrBaseCalculo;
                    vlrPercentual = percentualFcp;
                    vlrFCP = Math.Round(vlrBase * (vlrPercentual / 100), 2);
                    DadosFcp = new Imposto.DadosFcp()
                    {
                        VlrFcp = vlrFCP
                    };
                }
            }

            //FCPST
            if (Imposto.ValidaFCP(enumTpICMS.tpFcpSt.GetDescription(), IcmsCSTouCSOSN, ehSimples))
            {
                if (percentualFcpSt > 0 && vlrBaseCalculoSt > 0)
                {
                    vlrBase = vlrBaseCalculoSt;
                    vlrPercentual = percentualFcpSt;
                    vlrFCPSt = Math.Round(vlrBase * (vlrPercentual / 100), 2);
                    // The ?? keeps a value set by the FCP branch. For normal codes 10, 70 and 90,
                    // ValidaFCP accepts both FCP and FCP-ST, so both amounts can be filled on one
                    // object.
                    DadosFcp = DadosFcp ?? new Imposto.DadosFcp();
                    DadosFcp.VlrFcpSt = vlrFCPSt;
                }
            }
            
            //FCPRet
            if (Imposto.ValidaFCP(enumTpICMS.tpFcpRet.GetDescription(), IcmsCSTouCSOSN, ehSimples))
            {
                if (percentualFcpRet > 0 && vlrBaseCalculoRet > 0)
                {
                    vlrBase = vlrBaseCalculoRet;
                    vlrPercentual = percentualFcpRet;
                    vlrFCPRet = Math.Round(vlrBase * (vlrPercentual / 100), 2);
                    // ValidaFCP accepts FCP-Ret only for normal code 60 or Simples code 500, and
                    // for those codes it rejects FCP and FCP-ST, so creating a fresh object here
                    // drops nothing set above.
                    DadosFcp = new Imposto.DadosFcp()
                    {
                        VlrFcpRet = vlrFCPRet
                    };
                }
            }

            return DadosFcp;
        }

        /// <summary>
        /// Reports whether one surcharge kind applies to a tax code; the kind is passed as the
        /// description string of an enumTpICMS value and compared by string equality. Codes not
        /// listed return false. Example: normal code 10 is true for FCP and FCP-ST but false for
        /// FCP-Ret, while Simples 101 to 103 are false for every kind.
        /// </summary>
        public static bool ValidaFCP(string strTP, string CSTouCSOSN, bool ehSimples)
        {
            // One flag per kind, though in a single call only the flag matching strTP can become
            // true.
            bool vlrRetorno1 = false;
            bool vlrRetorno2 = false;
            bool vlrRetorno3 = false;

            if (!ehSimples)//Regime Normal
            {
                // Taking the last two characters makes a code with a leading digit, such as 110,
                // reach the same case as 010.
                switch (CSTouCSOSN.Formatar("000").Right(2))
                {
                    case "00":
                    case "20":
                    case "51":
                        if (strTP == enumTpICMS.tpFcpIcms.GetDescription())
                            vlrRetorno1 = true;
                        break;
                    case "10":
                    case "70":
                    case "90":
                        if (strTP == enumTpICMS.tpFcpIcms.GetDescription())
                        {
                            vlrRetorno1 = true;
                        }
                        if (strTP == enumTpICMS.tpFcpSt.GetDescription())
                        {
                            vlrRetorno2 = true;
                        }
                        break;
                    case "30":
                        if (strTP == enumTpICMS.tpFcpSt.GetDescription())
                        {
                            vlrRetorno2 = true;
                        }
                        break;
                    case "60":
                        if (strTP == enumTpICMS.tpFcpRet.GetDescription())
                        {
                            vlrRetorno3 = true;
                        }
                        break;
                }
            }
            else//Regime Simples
            {
                // Simples codes are matched on all three characters; 101, 102 and 103 are listed
                // only to leave every flag false.
                switch (CSTouCSOSN.Formatar("000").Right(3))
                {
                    case "101":
                    case "102":
                    case "103":
                        break;
                    case "201":
                    case "202":
                    case "203":
                    case "900":
                        if (strTP == enumTpICMS.tpFcpSt.GetDescription())
                        {
                            vlrRetorno2 = true;
                        }
                        break;
                    case "500":
                        if (strTP == enumTpICMS.tpFcpRet.GetDescription())
                        {
                            vlrRetorno3 = true;
                        }
                        break;
                }
            }

            if (vlrRetorno1 || vlrRetorno2 || vlrRetorno3)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Chooses the operation code from the tax type, the company regime and the item's tax
        /// code. Example: outside regime 1, code "060" parses to 60 and its last two characters
        /// "60" give 5405, while "010" gives 5403.
        /// </summary>
        public static string GetCFOP(string strCST, int intTpImposto, int TpRegimeEmpresa)
        {
            string cfop;

            /* 5102	Venda de mercadoria
             * 5933 Prestaçao ou serviço
             * 5403	Venda c/ Substituição
             * 5405 Venda c/ Substituição - estabelecimento com substituição tributária 
             * 
            */

            if (intTpImposto == enumTpImposto.tpImpostoISS.GetHashCode())
            {
                // ISS items get 5933 whatever the regime or tax code.
                cfop = "5933";
            }
            else
            {
                // Only regime value 1 takes the normal branch; every other value, zero included,
                // follows the Simples branch.
                if ((int)TpRegimeEmpresa == 1) //Normal
                {
                    // In this branch only a code that parses to 500 changes the result; every
                    // other code gives 5102.
                    switch (strCST.ToInt32().Formatar("000"))
                    {
                        case "500":
                            cfop = "5405";
                            break;
                        default:
                            cfop = "5102";
                            break;
                    }
                }
                else //Simples
                {
                    // Parsing to an integer before formatting with "000" lets inputs such as "60"
                    // and "060" compare alike.
                    switch (strCST.ToInt32().Formatar("000").Right(2))
                    {
                        case "10":
                        case "30":
                        case "70":
                            cfop = "5403";
                            break;
                        case "60":
                            cfop = "5405";
                            break;
                        default:
                            cfop = "5102";
                            break;
                    }
                }
            }

            return cfop;
        }

        /// <summary>
        /// Returns the given CEST number for every product when the branch parameter is on.
        /// Otherwise it returns the number only for the listed tax codes, and 0 for all others. The
        /// match is an exact string comparison with no padding, so "10" yields 0 while "010" yields
        /// NrCest.
        /// </summary>
        public static int RetornaCEST(string CdTribFc, int NrCest)
        {
            int nrCest = 0;

            if (clsParametros.FILIAL_EMITE_CEST_TODOS_PRODUTOS)
            {
                nrCest = NrCest;
            }
            else
            {
                switch (CdTribFc)
                {
                    case "010":
                    case "030":
                    case "060":
                    case "070":
                    case "090":
                    case "201":
                    case "202":
                    case "203":
                    case "500":
                    case "900":
                        nrCest = NrCest;
                        break;
                }
            }

            return nrCest;
        }

        /// <summary>
        /// Recomputes the relieved ICMS amount and reason on the item from the product row. The
        /// rate is chosen from the item's flag before that flag is overwritten from the row. Amount
        /// and reason are zeroed before being set again, so tax codes outside the two groups below
        /// end with a zero amount.
        /// </summary>
        public static void CalculaIcmsDesonerado(DataRow dadosProduto, ref PDV_VD_IT DadosItem)
        {
            #region Local
            decimal vlrCalcMotDesonIcms;
            decimal percIcmsDesoneradoIt;
            decimal percRedBaseCalcLocal;
            decimal percIcmsNCont;
            decimal vlrPercUF;

            vlrCalcMotDesonIcms = 0;
            vlrPercUF = 0;

            percIcmsDesoneradoIt = 0;
            percRedBaseCalcLocal = 0;
            percIcmsNCont = 0;
            #endregion

            //rev-> 10/09/2024 | mudança no desenvolvimento dos valores de Impostos estadual, pois o mesmo estava usando o Vlr Tot Item
            //E não esta rateando o Desconto para usar os Valores do Liquido do item
            //Se na venda houver desconto, a validação ou resultados retorna errado. 
            
            // Impostos
            if (clsParametros.ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL && DadosItem.icms_desonerado.ToBool())
            {
                // The item's own relieved rate is used only when the parameter is on and the item
                // was already flagged; otherwise the state tax rate is used.
                percIcmsDesoneradoIt = Convert.ToDecimal(DadosItem.tx_icms_desonerado_it / 100);
            }
            else
            {
                percIcmsDesoneradoIt = Convert.ToDecimal(DadosItem.tx_imposto_uf_it / 100);
            }

            // Informações do Produto
            // Guarda antes de zerar o ICMS Desonerado
            DadosItem.icms_desonerado = dadosProduto["icms_desonerado"].ToInt32();

            // Cleared here so an item whose product is no longer flagged, or whose code matches no
            // case, keeps no stale amount or reason.
            DadosItem.vlr_icms_desonerado_it = 0;
            DadosItem.motivo_desonerado_icms = 0;

            // Only the last two characters of the item's tax code pick the formula.
            switch (DadosItem.cd_trib_fc.Right(2))
            {
                case "30":
                case "40":
                case "41":
                    // Grosses the rate up to p / (1 - p), e.g. 0.18 becomes about 0.2195, so a net
                    // 100.00 gives 21.95. A rate of 100% makes the decimal divisor zero, and the
                    // division throws DivideByZeroException.
                    vlrPercUF = (decimal.One / (decimal.One - percIcmsDesoneradoIt)) * percIcmsDesoneradoIt;
                    break;

                case "20":
                case "50":
                case "70":
                case "90":
                    // This group ignores the rate picked above and uses the product's reduction
                    // and non-contributor ICMS percentages instead.
                    percRedBaseCalcLocal = Convert.ToDecimal(dadosProduto["perc_red_vd"].ToDouble() / 100);
                    percIcmsNCont = Convert.ToDecimal(dadosProduto["perc_icms_n_cont_esta"].ToDouble() / 100);

                    vlrCalcMotDesonIcms = Math.Round((percRedBaseCalcLocal * percIcmsNCont), 4);

                    // Example: a reduction of 50% and a rate of 18% give 0.09 on the line above,
                    // then (0.91 / 0.82) × 0.18 − 0.09 rounds to 0.1098.
                    vlrPercUF = Math.Round((((decimal.One - vlrCalcMotDesonIcms) / (decimal.One - percIcmsNCont)) * percIcmsNCont) - vlrCalcMotDesonIcms, 4);
                    break;
            }

            //Verifica se o item foi concedido ICMS Desonerado
            if (DadosItem.icms_desonerado.ToBool())
            {
                DadosItem.motivo_desonerado_icms = dadosProduto["motivo_desonerado_icms"].ToInt32();
                // The factor is applied to the item's net value vlr_liq_it, e.g. 100.00 at 0.1098
                // gives 10.98.
                DadosItem.vlr_icms_desonerado_it = Math.Round(DadosItem.vlr_liq_it * vlrPercUF.ToDouble(), 2);
            }
        }

        /// <summary>
        /// Accepts a missing benefit code (null or empty) or one of exactly 8 or 10 characters. The
        /// characters themselves are not checked, so any 8-character text passes and a 9-character
        /// code fails.
        /// </summary>
        public static bool EhCodBenefValido(String codBenef)
        {
            bool vlrRetorno = String.IsNullOrEmpty(codBenef);

            if (vlrRetorno)
                return true;

            vlrRetorno = codBenef.Length == 8 || codBenef.Length == 10;

            if (vlrRetorno)
                return true;

            return false;
        }

        /// <summary>
        /// Regime 1 returns the code unchanged. For other regimes the code is parsed, formatted
        /// with "000" and matched on its last two characters, and several cases depend on the
        /// branch's cd_regime_trib_sn. Example: "060" gives 500, "041" gives 300, and "040" gives
        /// 300 only when cd_regime_trib_sn is 3, otherwise 400.
        /// </summary>
        public static String BuscaCSTSN(String strCST, int TipoRegimeEmpresa)
        {
            String strRetorno = String.Empty;

            if (TipoRegimeEmpresa == 1) // Normal
            {
                strRetorno = strCST;
            }
            else
            {
                switch (strCST.ToInt32().Formatar("000").Right(2))
                {
                    case "00":
                    case "20":
                    case "90":
                    case "101":
                    case "102":
                    case "103":
                        // Values of cd_regime_trib_sn with no case, such as 0, fall back to 103,
                        // the same as 1.
                        switch (clsObjetos.Filial.cd_regime_trib_sn)
                        {
                            case 1: //Tributado por SN
                                strRetorno = "103"; break;
                            case 2: //ME com Credito de ICMS
                                strRetorno = "101"; break;
                            case 3: //ME sem Credito de ICMS
                                strRetorno = "102"; break;
                            default:
                                strRetorno = "103"; break;
                        }
                        break;
                    case "60":
                        strRetorno = "500";
                        break;
                    case "41":
                        strRetorno = "300";
                        break;
                    case "40":
                    case "50":   // Isenta/Nao tributada (CST - 50) || Suspensao (CST - 50)
                        switch (clsObjetos.Filial.cd_regime_trib_sn)
                        {
                            case 3:
                                strRetorno = "300";
                                break;
                            default:
                                strRetorno = "400";
                                break;
                        }
                        break;
                    // Codes with no case, such as 10, 30, 51 or 70, come back exactly as passed
                    // in, not reformatted.
                    default:
                        strRetorno = strCST;
                        break;
                }
            }

            return strRetorno;
        }

        /// <summary>
        /// Reduces a tax code to its last two digits and returns them formatted with "000" when
        /// they are in the list, or an empty string otherwise. For example, 110 yields the same
        /// result as 10, and 45 yields an empty string.
        /// </summary>
        public static String BuscaICMS(int cdTrib)
        {
            string vlrRetorno = string.Empty;
            string vlrCdTrib = cdTrib.ToInt32().Formatar("000").Right(2);

            switch (vlrCdTrib)
            {
                case "00": // Tributacao Normal - Cobranca do ICMS
                case "10": // Tributada com cobranca do ICMS por substituicao tributaria
                case "20": // Tributada com reducao da base de calculo
                case "40": // Isenta do ICMS
                case "41": // Nao tributada do ICMS
                case "50": // Com suspencao do ICMS
                case "51": // Com diferimento quando a exigencia do preenchimento das informacoes do ICMS e  
                // Com diferimento quando a exigencia do preenchimento das informacoes do ICMS e 
                case "60": // ICMS cobradas anteriormente por substituicao tributaria 
                case "70": // Tributada com cobrança do ICMS com limitação de base de cálculo.
                case "80": // Tributada com cobrança do ICMS com acréscimo de desconto ou tratamento diferenciado.
                case "81": // Tributada com cobrança do ICMS com redução de desconto ou tratamento diferenciado.
                case "90": // Tributação com cobrança do ICMS por SUBSTITUIÇÃO TRIBUTÁRIA.
                    vlrRetorno = vlrCdTrib.ToInt32().Formatar("000");
                    break;

                default:
                    return vlrRetorno = string.Empty;
            }
         
            return vlrRetorno;
        }

        /// <summary>
        /// Fills the effective ICMS figures only for normal codes ending in 60 or Simples code 500,
        /// and only when the effective rate is above zero. In every other case the returned object
        /// keeps all four values at 0.
        /// </summary>
        public static CalculaIcmsEfet CalculaIcmsEfetivo(bool ehSimples, string cd_trib,
            double percRedBaseCalEfet, double percIcmsEfet, double vlrLiq)
        {
            #region Local
            Imposto.CalculaIcmsEfet DadosIcmsEfetivo = new Imposto.CalculaIcmsEfet();
            bool vlrIcmsEfeTest = false;
            #endregion
            if (!ehSimples)
            {
                // The normal regime compares the last two characters and the Simples regime all
                // three, the same split ValidaFCP uses.
                if (cd_trib.Formatar("000").Right(2) == "60")
                {
                    vlrIcmsEfeTest = true;
                }
            }
            else
            {
                if (cd_trib.Formatar("000").Right(3) == "500")
                {
                    vlrIcmsEfeTest = true;
                }
            }
            if (vlrIcmsEfeTest)
            {
                if (percIcmsEfet.ToDouble() > 0)
                {
                    DadosIcmsEfetivo.PercRedBaseCalcEfet = percRedBaseCalEfet.ToDouble();
                    // The base is the net value minus the reduction percentage, e.g. a net 200.00
                    // with a 20% reduction gives 160.00, and 18% on it gives 28.80 on the next
                    // line.
                    DadosIcmsEfetivo.VlrBaseCalcEfet = Math.Round(vlrLiq.ToDouble() * (1 - (DadosIcmsEfetivo.PercRedBaseCalcEfet / 100)),2);
                    DadosIcmsEfetivo.PercIcmsEfet = percIcmsEfet.ToDouble();
                    DadosIcmsEfetivo.VlrIcmsEfet = Math.Round(DadosIcmsEfetivo.VlrBaseCalcEfet * (DadosIcmsEfetivo.PercIcmsEfet / 100),2);
                }
            }
            return DadosIcmsEfetivo;
        }

        /// <summary>
        /// Derives the ICMS, substitution, retained, exempt and PIS/COFINS bases for one item from
        /// its net value. Every branch sets the PIS and COFINS bases; the other fields stay 0
        /// unless their case sets them. For GO, DF and MG a positive vlrDescToRat is subtracted
        /// after rounding. uf is compared exactly and case-sensitively, and it must not be null
        /// when one of those cases is reached.
        /// </summary>
        public static CalculaImposto CalculaBaseIcms(bool ehSimples, string cd_trib, double percIcmsRet,
            double txIcmsIt, double vlrLiq, double txRedIt, string uf, double vlrDescToRat,
            bool deduzirIcmsBasePisCofins)
        {
            CalculaImposto DadosIcms = new CalculaImposto();
            int cdTrib;
            // Parsed once, so after formatting with "000" both "60" and "060" reach the same case.
            cdTrib = cd_trib.ToInt32();

            if (!ehSimples)
            {   //Regime normal
                switch (cdTrib.Formatar("000").Right(2))
                {
                    case "00": // Tributacao Normal - Cobranca do ICMS
                        DadosIcms.PercIcms = txIcmsIt.ToDouble();
                        DadosIcms.VlrBaseCalc = Math.Round(vlrLiq.ToDouble(), 2);
                        if((uf.Equals("GO")|| uf.Equals("DF")|| uf.Equals("MG")) && vlrDescToRat > 0)
                        {
                            DadosIcms.VlrBaseCalc -= vlrDescToRat;
                        }
                        DadosIcms.VlrIcms = Math.Round(DadosIcms.VlrBaseCalc * (DadosIcms.PercIcms / 100), 2);
                        
                        if (deduzirIcmsBasePisCofins)
                        {
                            // With deduction on, the PIS/COFINS base is the ICMS base after any
                            // state discount minus the ICMS, e.g. a base of 100.00 at 18% gives
                            // 18.00 of ICMS and 82.00 of base.
                            double valor = DadosIcms.VlrBaseCalc - DadosIcms.VlrIcms;
                            DadosIcms.VlrBaseCalcPIS = valor;
                            DadosIcms.VlrBaseCalcCOFINS = valor;
                        }
                        else 
                        { 
                            DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                            DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);
                        }
                        break;

                    case "20": // Tributacao com reducao da base de calculo
                        DadosIcms.PercIcms = txIcmsIt.ToDouble();
                        DadosIcms.PercRedBaseCalc = txRedIt.ToDouble();
                        // txRedIt is used as the share of the value kept in the base, e.g. a net
                        // 100.00 with 60 gives 60.00, leaving 40.00 for VlrOutras.
                        DadosIcms.VlrBaseCalc = Math.Round(vlrLiq * (DadosIcms.PercRedBaseCalc / 100), 2);

                        if ((uf.Equals("GO") || uf.Equals("DF") || uf.Equals("MG")) && vlrDescToRat > 0)
                        {
                            DadosIcms.VlrBaseCalc -= vlrDescToRat;
                        }

                        // Computed after the state discount, so a discount subtracted above raises
                        // VlrOutras by the same amount.
                        DadosIcms.VlrOutras = Math.Round(vlrLiq - DadosIcms.VlrBaseCalc, 2);
                        DadosIcms.VlrIcms = Math.Round(DadosIcms.VlrBaseCalc * (DadosIcms.PercIcms / 100), 2);

                        if (deduzirIcmsBasePisCofins)
                        {
                            // Unlike code 00, the deduction starts from the full net value rather
                            // than the reduced base: a net 100.00 with 10.80 of ICMS gives 89.20.
                            double valor = Math.Round(vlrLiq.ToDouble() - DadosIcms.VlrIcms, 2);
                            DadosIcms.VlrBaseCalcPIS = valor;
                            DadosIcms.VlrBaseCalcCOFINS = valor;
                        }
                        else {
                            DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                            DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);
                        }

                        break;

                    case "40": // Isenta do ICMS
                    case "41": // Nao tributada do ICMS
                    case "50": // Com suspencao do ICMS
                    case "51": // Com diferimento quando a exigencia do preenchimento das informacoes do ICMS e  
                               // Com diferimento quando a exigencia do preenchimento das informacoes do ICMS e 
                        DadosIcms.VlrIsento = vlrLiq.ToDouble();
                        
                        if ((uf.Equals("GO") || uf.Equals("DF") || uf.Equals("MG")) && vlrDescToRat > 0)
                        {
                            DadosIcms.VlrIsento -= vlrDescToRat;
                        }

                        // The PIS/COFINS bases use the full net value even when the exempt amount
                        // was reduced by the state discount.
                        DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                        DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);

                        break;

                    case "10": // Tributada com cobranca do ICMS por substituicao tributaria
                    case "30": // Isenta ou nao tributada e com cobranca do ICMS por Subtituicao tributaria
                        DadosIcms.PercIcmsSubst = txIcmsIt.ToDouble();
                        // The net value becomes the substitution base; codes 10 and 30 compute no
                        // ICMS for the operation itself here.
                        DadosIcms.VlrBaseSubst = Math.Round(vlrLiq, 2);

                        if ((uf.Equals("GO") || uf.Equals("DF") || uf.Equals("MG")) && vlrDescToRat > 0)
                        {
                            DadosIcms.VlrBaseSubst -= vlrDescToRat;
                        }

                        DadosIcms.VlrIcmsSubst = Math.Round(DadosIcms.VlrBaseSubst * (DadosIcms.PercIcmsSubst / 100), 2);

                        DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                        DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);
                        break;

                    case "60": // ICMS cobradas anteriormente por substituicao tributaria 
                        // The retained figures are filled only when a retained rate is given; the
                        // PIS/COFINS bases are set either way.
                        if (percIcmsRet.ToDouble() > 0)
                        {
                            DadosIcms.PercIcmsRet = percIcmsRet.ToDouble();
                            DadosIcms.VlrBaseCalcRet = Math.Round(vlrLiq, 2);
                            DadosIcms.VlrIcmsRet = Math.Round(DadosIcms.VlrBaseCalcRet * (DadosIcms.PercIcmsRet / 100), 2);
                        }

                        DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                        DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);

                        break;

                    default:
                        DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                        DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);
                        break;
                }
            }
            else
            {   //Regime Simples
                switch (cdTrib.Formatar("000").Right(3))
                {
                    // Same retained calculation as normal code 60.
                    case "500": // ICMS cobradas anteriormente por substituicao tributaria 
                        if (percIcmsRet.ToDouble() > 0)
                        {
                            DadosIcms.PercIcmsRet = percIcmsRet.ToDouble();
                            DadosIcms.VlrBaseCalcRet = Math.Round(vlrLiq, 2);
                            DadosIcms.VlrIcmsRet = Math.Round(DadosIcms.VlrBaseCalcRet * (DadosIcms.PercIcmsRet / 100), 2);
                        }

                        DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                        DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);
                        break;

                    default:
                        DadosIcms.VlrBaseCalcPIS = Math.Round(vlrLiq.ToDouble(), 2);
                        DadosIcms.VlrBaseCalcCOFINS = Math.Round(vlrLiq.ToDouble(), 2);
                        break;
                }
            }
            return DadosIcms;
        }

        /// <summary>
        /// Builds, without running it, a SELECT of one sale's invoice lines and totals from v_nfce,
        /// joined to est_prod_cpl on company, branch and product. A positive cdVenda selects the
        /// sale by its code and ignores the series and number; otherwise the series and nr_ecf
        /// select it. Rows are limited to the given item status and ordered by product type, then
        /// item code.
        /// </summary>
        public static StringBuilder ObtemDadosNota(int cdEmp, int cdFilial, int nrCaixa, Int64 cdVenda, string cdNFSerie, long cdNF, enumStProdVd statusProd)
        {
            StringBuilder vlrRetorno = new StringBuilder();

            vlrRetorno.Clear();
            vlrRetorno.Append(" SELECT v_nfce.nr_ecf, v_nfce.dt_vd, v_nfce.cd_cli, v_nfce.cgc_cpf, v_nfce.nm_cli, v_nfce.vlr_dinh, v_nfce.vlr_chqs,");
            vlrRetorno.Append("     v_nfce.vlr_cartao, v_nfce.vlr_troco,");
            vlrRetorno.Append("     v_nfce.vlr_crediario, v_nfce.vlr_conv, v_nfce.vlr_dup, v_nfce.vlr_tickets, v_nfce.vlr_ncc,");
            vlrRetorno.Append("     v_nfce.vlr_cartoes_beltaro, v_nfce.vlr_conv_pbm,");
            vlrRetorno.Append("     v_nfce.vlr_desc, v_nfce.vlr_to_bruto_it, v_nfce.vlr_to_liq_it, v_nfce.vlr_to_liq_vd, v_nfce.ean, v_nfce.cd_it,");
            vlrRetorno.Append("     v_nfce.cd_prod, v_nfce.ds_prod, v_nfce.ncm_prod, v_nfce.nr_cest, v_nfce.cd_un_vd, v_nfce.qt_it,");
            vlrRetorno.Append("     v_nfce.vlr_it, v_nfce.vlr_tot_it, v_nfce.vlr_desc_it, v_nfce.vlr_frete_tot, v_nfce.vlr_frete_rat,");
            vlrRetorno.Append("     v_nfce.cd_trib_fc, v_nfce.tipo_imposto, v_nfce.tx_icms_it, v_nfce.tx_red_it, v_nfce.vlr_liq_it,");
            vlrRetorno.Append("     v_nfce.cd_nf_serie, v_nfce.cd_vend,");
            vlrRetorno.Append("     v_nfce.vlr_pmc, v_nfce.ctr_pmc, v_nfce.cd_benef, v_nfce.motivo_desonerado_icms, v_nfce.icms_desonerado,");
            vlrRetorno.Append("     v_nfce.vlr_icms_desonerado_it,");
            vlrRetorno.Append("     v_nfce.vlr_imposto, v_nfce.vlr_imposto_uf, v_nfce.vlr_imposto_mun, v_nfce.vlr_desc_tot_rat, v_nfce.nr_serv,");
            vlrRetorno.Append("     v_nfce.cd_vd, v_nfce.hr_vd,tipo_pbm,");
            vlrRetorno.Append("     v_nfce.tp_emis, v_nfce.perc_fcp, v_nfce.origem_produto, v_nfce.cfop, v_nfce.perc_fecop_st, v_nfce.perc_fecop_ret,");
            vlrRetorno.Append("     v_nfce.vlr_base_calc, v_nfce.vlr_base_calc_pis, v_nfce.vlr_base_calc_cofins, v_nfce.vlr_icms,");
            vlrRetorno.Append("     v_nfce.vlr_base_subst, v_nfce.vlr_isento, v_nfce.vlr_icms_subst, v_nfce.perc_st,");
            vlrRetorno.Append("\t  v_nfce.perc_icms, v_nfce.perc_icms_subst, v_nfce.perc_red_base_calc, v_nfce.vlr_fecop, v_nfce.vlr_fecop_st,");
            vlrRetorno.Append("     v_nfce.vlr_fecop_ret, v_nfce.vlr_base_calc_ret, v_nfce.vlr_icms_ret,");
            vlrRetorno.Append("\t  v_nfce.perc_red_base_calc_efet, v_nfce.perc_icms_efet, v_nfce.vlr_base_calc_efet, v_nfce.vlr_icms_efet, v_nfce.cd_it, ");
            vlrRetorno.Append("\t  v_nfce.cod_ativacao_mfe, v_nfce.signacmfe, v_nfce.tp_orc_entg,");
            vlrRetorno.Append("\t  v_nfce.cst_ibs_cbs, v_nfce.class_trib_ibs_cbs, v_nfce.vlr_bc_ibs_cbs,");
            vlrRetorno.Append("\t  v_nfce.vlr_ibs_uf, v_nfce.vlr_ibs_mun, v_nfce.vlr_ibs,");
            vlrRetorno.Append("\t  v_nfce.vlr_cbs, v_nfce.perc_ibs_uf, v_nfce.perc_ibs_mun, v_nfce.perc_cbs, v_nfce.vlr_outras, ");
            vlrRetorno.Append("\t  v_nfce.perc_ibs_uf_red, v_nfce.perc_ibs_uf_red_efet, v_nfce.perc_ibs_mun_red, v_nfce.perc_ibs_mun_red_efet,  ");
            vlrRetorno.Append("\t  v_nfce.perc_cbs_red, v_nfce.perc_cbs_red_efet, v_nfce.perc_cbs_diferimento, v_nfce.perc_ibs_mun_diferimento, v_nfce.perc_ibs_uf_diferimento, ");
            vlrRetorno.Append("\t  v_nfce.vlr_cbs_diferimento, v_nfce.vlr_ibs_mun_diferimento, v_nfce.vlr_ibs_uf_diferimento ");
            vlrRetorno.Append(" FROM v_nfce");
            vlrRetorno.Append("     INNER JOIN est_prod_cpl epc on (epc.cd_emp = v_nfce.cd_emp and epc.cd_filial = v_nfce.cd_filial and v_nfce.cd_prod = epc.cd_prod)");
            vlrRetorno.Append(" WHERE v_nfce.cd_emp = " + cdEmp.ToString());
            vlrRetorno.Append(" AND v_nfce.cd_filial = " + cdFilial.ToString());
            vlrRetorno.Append(" AND v_nfce.cd_cx = " + nrCaixa.ToString());

            if (cdVenda.ToLong() > 0)
            {
                vlrRetorno.Append(" AND v_nfce.cd_vd = " + cdVenda.ToLong().ToString());
            }
            else
            {
                // A null series becomes an empty literal, and single quotes inside the series are
                // doubled.
                vlrRetorno.Append(" AND v_nfce.cd_nf_serie = '" + (cdNFSerie ?? string.Empty).Replace("'", "''") + "'");
                vlrRetorno.Append(" AND v_nfce.nr_ecf = " + cdNF.ToString());
            }

            // For an enum value, GetHashCode yields its underlying integer, which is the value
            // st_it is compared with.
            vlrRetorno.Append(" AND v_nfce.st_it = " + statusProd.GetHashCode().ToString());
            vlrRetorno.Append(" ORDER BY epc.tp_prod, v_nfce.cd_it");

            return vlrRetorno;
        }

        /// <summary>
        /// Poverty-fund surcharge amounts, as filled by GetDadosFcp. FCP and FCP-ST can be set on the
        /// same instance.
        /// </summary>
        public class DadosFcp
        {
            public double VlrFcp { get; set; }
            public double VlrFcpSt { get; set; }
            public double VlrFcpRet { get; set; }
        }

        /// <summary>
        /// Result of CalculaBaseIcms. Percentages are whole numbers, such as 18 for 18%, and any
        /// field the chosen tax case does not set stays 0.
        /// </summary>
        public class CalculaImposto
        {
            public double VlrBaseCalc { get; set; }
            public double VlrBaseCalcPIS { get; set; }
            public double VlrBaseCalcCOFINS { get; set; }
            public double VlrIcms { get; set; }
            public double PercIcms { get; set; }
            public double PercRedBaseCalc { get; set; }
            public double VlrIcmsSubst { get; set; }
            public double VlrBaseSubst { get; set; }
            public double PercIcmsSubst { get; set; }
            public double VlrBaseCalcRet { get; set; }
            public double VlrIcmsRet { get; set; }
            public double PercIcmsRet { get; set; }
            public double VlrIsento { get; set; }
            public double VlrOutras { get; set; }
        }

        /// <summary>
        /// Result of CalculaIcmsEfetivo; the values stay 0 unless that method's code and rate
        /// checks pass.
        /// </summary>
        public class CalculaIcmsEfet
        {
            public double PercRedBaseCalcEfet { get; set; }
            public double PercIcmsEfet { get; set; }
            public double VlrBaseCalcEfet { get; set; }
            public double VlrIcmsEfet { get; set; }
        }
    }
}
