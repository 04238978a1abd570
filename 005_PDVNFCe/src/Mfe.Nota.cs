/*
 * Builds the pieces of an NFC-e that come from the database: the card network's CNPJ for a TEF
 * payment, the free-text observation block printed on the receipt, PIS/COFINS codes per product,
 * and the Simples Nacional CSO code that matches an item's CST. It also checks branch and product
 * rows before the XML is generated, computes the access key's check digit, and strips the
 * signature and supplementary block from a returned XML. After authorisation, AtualizaDadosNota
 * runs four persistence steps in a fixed order: numbering control, the sale row, the NFC-e record,
 * and the link between them. Most methods read the shared _CnDB connection and the static
 * clsObjetos and clsParametros settings, so those must be loaded before any call.
 */
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using Newtonsoft.Json.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace PDVNFCe
{
    /// <summary>
    /// Método de Funções usado para a emissão da NFC-e
    /// </summary>
    public partial class Mfe : IDisposable
    {
        /// <summary>
        /// Returns the digits-only CNPJ of the client linked to the card administrator used in a
        /// given TEF transaction of a sale, or fourteen zeros when none is found.
        /// </summary>
        private string getCNPJRedeCartao(int intCdVd, int cdTrasacaoTef)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet rsTEF = new DataSet();

            // The join picks the administrator in one of two ways. For POS transactions (trn_pos =
            // 1) it matches on the stored administrator code. Otherwise it matches by name against
            // the TEF brand text: spaces around commas are removed and each blank plus the text
            // after it up to the next comma is stripped. The brand code and type must also match.
            // In both cases the installment count must equal the transaction's.
            strSQL.Append(" select cli.cgc_cpf as cnpj_rede ");
            strSQL.Append(" from pdv_vd_tef tef ");
            strSQL.Append(" \tinner join rc_adm_cartao adm on");
            strSQL.Append(" \t\tadm.cd_emp = tef.cd_emp");
            strSQL.Append("      and case when tef.trn_pos = 1 ");
            strSQL.Append("    then ");
            strSQL.Append("      (tef.cd_adm_cartao = adm.cd_adm_cartao) ");
            strSQL.Append("    else ");
            strSQL.Append("      (adm.nm_usual ilike concat('%',REGEXP_REPLACE(REPLACE(REPLACE(tef.ds_bandeira,', ',','),' ,',','),'[[:blank:]][^,]+',''),'%') ");
            strSQL.Append(" \t\tand adm.cd_bandeira_tef = tef.cod_bandeira");
            strSQL.Append("      and tef.tp_adm = adm.tp_adm) ");
            strSQL.Append("    end ");
            strSQL.Append(" \t\tand adm.parc = tef.qt_parc");
            strSQL.Append(" \tinner join rc_adm_cartao_rc_cli adm_cli on");
            strSQL.Append(" \t\tadm.cd_emp = adm_cli.cd_emp");
            strSQL.Append(" \t\tand adm.cd_adm_cartao = adm_cli.cd_adm_cartao");
            strSQL.Append(" \tinner join  rc_cli cli on");
            strSQL.Append(" \t\t\tadm.cd_emp = cli.cd_emp and          ");
            strSQL.Append(" \t\t\tadm_cli.cd_cli = cli.cd_cli");
            strSQL.Append(" where tef.cd_vd = " + intCdVd.ToString());
            strSQL.Append(" and tef.cd_trn_tef = " + cdTrasacaoTef.ToString());

            // A failed or empty query falls back to fourteen zeros, so callers always get a
            // fixed-width value.
            if (!_CnDB.getReg(ref rsTEF, strSQL, 1))
                return "00000000000000";
            else
            {
                // The length check runs on the raw trimmed value before punctuation is removed. A
                // value shorter than 14 characters is replaced by zeros, and only the first
                // returned row is used.
                if (rsTEF.Tables[0].Rows[0]["cnpj_rede"].ToString().Trim().Length == 0 || rsTEF.Tables[0].Rows[0]["cnpj_rede"].ToString().Trim().Length < 14)
                {
                    return "00000000000000";
                }
                // LimpaNumeros strips everything but digits, so a formatted value such as
                // "12.345.678/0001-90" comes back as its 14 digits.
                return clsFuncoes.LimpaNumeros(rsTEF.Tables[0].Rows[0]["cnpj_rede"].ToString().Trim());
            }
        }

        /// <summary>
        /// Busca as informações do vendedor da venda
        /// </summary>
        /// <param name="_lngCdVd"></param>
        /// <return>Retorna uma String com os nomes dos vendedores da venda</return>        
        private String GetObservacoesNFCe(Int64 _lngCdVd)
        {
            // Builds the additional-information text for the sale, one line per AppendLine, in
            // this order: order number, customer or buyer, state programme line, AIDF data,
            // savings, operator, PBM NSU, sellers, loyalty lines and the final configured
            // messages.
            StringBuilder strMensagem = new StringBuilder();
            StringBuilder strSQLAux = new StringBuilder();
            DataSet rsVendedores = new DataSet();
            DataSet rsVenda = new DataSet();
            DataSet rsUF = new DataSet();
            DataSet rsOrc = new DataSet();
            var cUsu = new Usuario(_CnDB);
            var cClie = new Cliente(_CnDB);
            string nmVendedor = string.Empty;
            string nmCliente = string.Empty;
            string nmComprador = string.Empty;
            string strCnpjCmf = string.Empty;
            string strDtVd = string.Empty;
            string dsURLDanfe = String.Empty;
            string dsFraseCupom = string.Empty;
            string dsSerieCupom = string.Empty;
            string dsNumCupom = string.Empty;
            string dsHoraCupom = string.Empty;
            string strAux = String.Empty;
            string strAux1 = String.Empty;
            string strAux2 = String.Empty;
            String strObsProcon = String.Empty;
            Double dblValVd = 0;
            Double dblValFidel = 0;
            Double dblVlrPontoFidel = 0;
            Double dblVlrPontosIntegraDotz = 0;
            DataRow dr;
            bool blnVendaTrocaFidel = false;
            string strNrCartaoMarka = String.Empty;
            string strNSUConvenio = String.Empty;

            // One grouped row per sale. vlr_desc_it sums the item discounts. vlr_lit_it is net
            // item value divided by loyalty points, rounded to 4 places, and is 0 when the point
            // total is not positive, which avoids dividing by zero.
            strSQLAux.Append(" SELECT vd_troca_fidel, vlr_desc, nm_cli, nm_comprador, dt_vd,vlr_liq_vd,");
            strSQLAux.Append(" resp_imp_dados_consumidor,cgc_cpf,nr_ecf, nr_orc, nsu_conv_ext, nr_cartao_marka, COALESCE(sum(pdv_vd_it.vlr_desc_it),0) as vlr_desc_it,");
            strSQLAux.Append(" CASE WHEN sum(pdv_vd_it.qtde_ponto_fidel) > 0 THEN round(COALESCE(sum(pdv_vd_it.vlr_liq_it) / sum(pdv_vd_it.qtde_ponto_fidel),0),4) ELSE 0 END as vlr_lit_it, vlr_troco, ");
            strSQLAux.Append(" COALESCE(sum(pdv_vd_it.qtde_ponto_fidel),0) as vlr_pontos_fidel ");
            strSQLAux.Append(" FROM pdv_vd");
            strSQLAux.Append("     INNER JOIN pdv_vd_it");
            strSQLAux.Append("         ON pdv_vd.cd_emp = pdv_vd_it.cd_emp");
            strSQLAux.Append("         AND pdv_vd.cd_filial = pdv_vd_it.cd_filial");
            strSQLAux.Append("         AND pdv_vd.cd_vd = pdv_vd_it.cd_vd");
            strSQLAux.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQLAux.Append("     AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQLAux.Append("     AND pdv_vd.cd_vd = " + _lngCdVd.ToString());
            strSQLAux.Append(" GROUP BY vd_troca_fidel,vlr_liq_vd, vlr_desc, nm_cli, nm_comprador, dt_vd, nr_ecf, nr_orc, nsu_conv_ext, nr_cartao_marka, vlr_troco,resp_imp_dados_consumidor,cgc_cpf");
            // Failing to read the sale or its sellers throws, so the caller gets no partial text.
            if (!_CnDB.getReg(ref rsVenda, strSQLAux, 1))
                throw new Exception("Não foi possível encontrar a venda.");
            strSQLAux.Clear();
            strSQLAux.Append(" SELECT DISTINCT pdv_vd_it.cd_vend");
            strSQLAux.Append(" FROM pdv_vd_it");
            strSQLAux.Append(" WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQLAux.Append("     AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQLAux.Append("     AND pdv_vd_it.cd_vd = " + _lngCdVd.ToString());
            if (!_CnDB.getReg(ref rsVendedores, strSQLAux, 1))
                throw new Exception("Não foi possível encontrar a venda.");

            // Each distinct seller code is padded to three digits and followed by a slash. For
            // example, sellers 5 and 12 give "005/012/".
            foreach (DataRow dtVend in rsVendedores.Tables[0].Rows)
            {
                nmVendedor = nmVendedor + ((ExtensionMethods.ToLong(dtVend["cd_vend"])).Formatar("000")) + "/";
            }

            // Drops the trailing slash, so "005/012/" becomes "005/012".
            nmVendedor = nmVendedor.Left(nmVendedor.Length - 1);

            dr = rsVenda.Tables[0].Rows[0];
            strNSUConvenio = dr["nsu_conv_ext"].ToString();
            blnVendaTrocaFidel = ExtensionMethods.ToBool(dr["vd_troca_fidel"]);
            strNrCartaoMarka = dr["nr_cartao_marka"].ToString();
            // The ratio from the query is rounded again to 2 places here. For example, 12.3456
            // becomes 12.35.
            dblVlrPontoFidel = Math.Round(ExtensionMethods.ToDouble(dr["vlr_lit_it"]), 2);
            dblVlrPontosIntegraDotz = Math.Round(cClie.getPontosIntegracaoDotz(_lngCdVd), 2) ;
            // The savings amount is the header discount plus the summed item discounts.
            dblValFidel = ExtensionMethods.ToDouble(dr["vlr_desc"]) + ExtensionMethods.ToDouble(dr["vlr_desc_it"]);
            // A linked order prints as "PV" followed by the order number padded to ten digits, for
            // example "PV0000001234".
            if (ExtensionMethods.ToLong(dr["nr_orc"]) > 0)
                strMensagem.AppendLine("PV" + (ExtensionMethods.ToLong(dr["nr_orc"])).Formatar("0000000000"));
            if (clsParametros.IMP_NOM_CLI_COMPRADOR_CUPOM)
            {
                // When the sale came from an order, the names are taken from the order row. If
                // that row cannot be read, the sale's own names are used instead.
                if (ExtensionMethods.ToLong(dr["nr_orc"]) > 0)
                {
                    strSQLAux.Clear();
                    strSQLAux.AppendLine(" SELECT est_orc.nm_cli, est_orc.nm_comprador");
                    strSQLAux.AppendLine(" FROM est_orc");
                    strSQLAux.AppendLine(" WHERE est_orc.cd_emp = " + clsObjetos.intCdEmp.ToString());
                    strSQLAux.AppendLine(" AND est_orc.cd_filial = " + clsObjetos.intCdFilial.ToString());
                    strSQLAux.AppendLine(" AND est_orc.cd_orc = " + ExtensionMethods.ToLong(dr["nr_orc"]).ToString());
                    if (_CnDB.getReg(ref rsOrc, strSQLAux, 1))
                    {
                        nmCliente = rsOrc.Tables[0].Rows[0]["nm_cli"].ToString();
                        nmComprador = rsOrc.Tables[0].Rows[0]["nm_comprador"].ToString();
                    }
                    else
                    {
                        nmCliente = dr["nm_cli"].ToString();
                        nmComprador = dr["nm_comprador"].ToString();
                    }
                }
                else
                {
                    nmCliente = dr["nm_cli"].ToString();
                    nmComprador = dr["nm_comprador"].ToString();
                }

                // With both names present, only the first 40 characters are compared. If they
                // differ the buyer is printed, otherwise the customer. With only one name present,
                // that one is printed.
                if (nmCliente != "" && nmComprador != "")
                {
                    if (nmCliente.Left(40) != nmComprador.Left(40))
                        strMensagem.AppendLine("Comprador: " + nmComprador);
                    else
                        strMensagem.AppendLine("Cliente: " + nmCliente);
                }
                else
                {
                    if (nmCliente != "")
                        strMensagem.AppendLine("Cliente: " + nmCliente);
                    else if (nmComprador != "")
                        strMensagem.AppendLine("Comprador: " + nmComprador);
                }
            }

            strSQLAux.Clear();
            strSQLAux.Append(" SELECT COALESCE(uf,'NA') as uf");
            strSQLAux.Append(" FROM glb_cid");
            strSQLAux.Append(" WHERE glb_cid.cd_cid = " + clsObjetos.Filial.cd_cid.ToString() + "");
            // A missing UF is returned as 'NA' by COALESCE. That value matches neither state test
            // below, so only the parameter flags can enable those lines.
            if (!_CnDB.getReg(ref rsUF, strSQLAux, 1))
                throw new Exception("Não foi possível encontrar dados da filial.");
            // The MG branch takes precedence through the else-if, so at most one state programme
            // line is written. Its line is branch CNPJ digits, sale date as ddMMyyyy and net value
            // with two decimals.
            if ((clsParametros.EMITE_INFORMACAO_MINAS_LEGAL || rsUF.Tables[0].Rows[0]["uf"].ToString().ToUpper() == "MG"))
            {
                strCnpjCmf = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);
                strDtVd = dr["dt_vd"].FormatarData("ddMMyyyy");
                strObsProcon = ExtensionMethods.ToDouble(dr["vlr_liq_vd"]).Formatar("N2");
                strMensagem.AppendLine(string.Format("MINAS LEGAL: {0} {1} {2}", strCnpjCmf, strDtVd, strObsProcon));
            }
            else if (clsParametros.EMITE_INFORMACAO_CUPOM_MANIA || rsUF.Tables[0].Rows[0]["uf"].ToString().ToUpper() == "RJ")
            {
                // The RJ branch uses the first 8 digits of the state registration, date as ddMMyy,
                // nr_ecf padded to six digits and the register number padded to three, joined with
                // no separators.
                strCnpjCmf = clsFuncoes.LimpaNumeros(clsObjetos.Filial.insc_est).Left(8);
                strDtVd = dr["dt_vd"].FormatarData("ddMMyy");
                strObsProcon = ExtensionMethods.ToLong(dr["nr_ecf"]).Formatar("000000");
                strAux = clsObjetos.intNrCaixa.Formatar("000");
                strMensagem.AppendLine("CUPOM MANIA, CONCORRA A PREMIOS");
                strMensagem.AppendLine(string.Format("ENVIE SMS P/ 6789: {0}{1}{2}{3}", strCnpjCmf, strDtVd, strObsProcon, strAux));
            }
            // The AIDF number and process number are combined into one entry. If only the process
            // number is set, the entry starts with a newline.
            strAux = clsParametros.NR_AIDF_E.Trim();
            strAux1 = clsParametros.NR_PROCESSO_AIDF_E.Trim();
            if (strAux.Length > 0)
                strAux2 = "Numero da AIDF-e: " + strAux;
            if (strAux1.Length > 0)
                strAux2 = strAux2 + "\nNumero do Processo: " + strAux1;
            if (strAux2.Length > 0)
                strMensagem.AppendLine(strAux2);
            // The savings line is skipped for loyalty exchange sales, even when a discount exists.
            if (dblValFidel > 0 && !blnVendaTrocaFidel)
            {
                strAux = "VOCE ECONOMIZOU R$ " + dblValFidel.Formatar("N2");
                strMensagem.AppendLine(strAux);
            }

            // The operator line is cut to the printer's column count. The closing message further
            // down is added whole.
            strMensagem.AppendLine(("Atendido por: " + cUsu.GetNomeOperador(MovimentoCaixa.lngCdUsu, 1)).Left(clsObjetos.iECNF.getQtdeColImpressora()));

            // The PBM NSU is printed only if it converts to a positive number, so an empty or zero
            // NSU adds nothing.
            if (ExtensionMethods.ToLong(strNSUConvenio) > 0)
                strMensagem.AppendLine("NSU PBM: " + strNSUConvenio);

            strMensagem.AppendLine("Vendedor: " + nmVendedor);

            // With this integration type a fixed CNPJ line is added. Its value is printed as
            // written and is not taken from the database.
            if (clsParametros.TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.NetPoints)
            {
                strMensagem.AppendLine("Cnpj NetPoints: 13.334.051/0001-00");
            }

            // This block and the next can both run, so the card line may be printed twice when
            // both conditions hold. TP_CONTROLE_FIDEL picks the currency label when true and the
            // points label when false.
            if (clsParametros.IMP_NRCARTAO_FIDEL)
            {
                if (!strNrCartaoMarka.Equals(""))
                {
                    strMensagem.AppendLine("Cartão Fidel.: " + strNrCartaoMarka);
                    if (!blnVendaTrocaFidel)
                    {
                        if (clsParametros.TP_CONTROLE_FIDEL)
                        {//Real
                            if (clsParametros.PONTO_SEM_FRACAO)
                            {
                                // PONTO_SEM_FRACAO floors the value and pads it to three digits.
                                // For example, 12.7 prints as "012".
                                strMensagem.AppendLine("R$ da Venda: " + Math.Floor(dblVlrPontoFidel).Formatar("000"));
                            }
                            else
                            {
                                strMensagem.AppendLine("R$ da Venda: " + dblVlrPontoFidel.Formatar("N2"));
                            }
                        }
                        else
                        {//Ponto
                            if (clsParametros.PONTO_SEM_FRACAO)
                            {
                                strMensagem.AppendLine("Pontuação da Venda: " + Math.Floor(dblVlrPontoFidel).Formatar("000"));
                            }
                            else
                            {
                                strMensagem.AppendLine("Pontuação da Venda: " + dblVlrPontoFidel.Formatar("N2"));
                            }
                        }
                    }
                }
            }

            // For this integration type the value comes from the customer class's integration
            // points for the sale rather than from the item ratio, and it is always printed with
            // two decimals.
            if(clsParametros.TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Dotz){
                if (!strNrCartaoMarka.Equals(""))
                {
                    strMensagem.AppendLine("Cartão Fidel.: " + strNrCartaoMarka);

                    if (!blnVendaTrocaFidel)
                    {
                        if (clsParametros.TP_CONTROLE_FIDEL)
                        {//Real
                            strMensagem.AppendLine("R$ da Venda: " + dblVlrPontosIntegraDotz.Formatar("N2"));
                        }
                        else
                        {//Ponto
                            strMensagem.AppendLine("Pontuação da Venda: " + dblVlrPontosIntegraDotz.Formatar("N2"));
                        }
                    }
                }
            }

            // The final message is added whole, including any continuation text that
            // GetMensagensFinalCupom added past the first width.
            strAux = GetMensagensFinalCupom();
            // An empty result from GetMensagensFinalCupom adds no line, not even a blank one.
            if (strAux != "")
                strMensagem.AppendLine(strAux);
            return strMensagem.ToString();
        }

        /// <summary>
        /// Joins the configured final message and the consumer-protection message, measured against
        /// the printer's column count. The width is read from clsObjetos.iECNF on each use.
        /// </summary>
        private string GetMensagensFinalCupom()
        {
            string strMsgFinalCupom = clsParametros.MSG_FINAL_CUPOM.Trim();
            string strMsgFinalCupomProcon = clsParametros.MSG_PROCON.Trim();
            string strRetMsgFinal = string.Empty;

            if (strMsgFinalCupom != "")
            {
                // A message shorter than the width is wrapped in newlines before and after. For
                // example, with 48 columns a 30-character message becomes "\n" + message + "\n".
                if (strMsgFinalCupom.Length < clsObjetos.iECNF.getQtdeColImpressora())
                {
                    strRetMsgFinal += "\n";
                    strRetMsgFinal += strMsgFinalCupom;
                    strRetMsgFinal += "\n";
                }
                else
                {
                    // Otherwise the first width characters are followed by the remaining length -
                    // width characters taken from the end, then a newline. With 48 columns and 60
                    // characters, that is 48 plus the last 12.
                    strRetMsgFinal += strMsgFinalCupom.Left(clsObjetos.iECNF.getQtdeColImpressora());
                    strRetMsgFinal += strMsgFinalCupom.Right(strMsgFinalCupom.Length - clsObjetos.iECNF.getQtdeColImpressora()) + "\n";
                    strRetMsgFinal += "";
                }
            }

            if (strMsgFinalCupomProcon != "")
            {
                // The consumer-protection message is appended without surrounding newlines. It
                // therefore follows the previous text directly, and this method's result has no
                // trailing newline.
                if (strMsgFinalCupomProcon.Length < clsObjetos.iECNF.getQtdeColImpressora())
                {
                    strRetMsgFinal += strMsgFinalCupomProcon;
                }
                else
                {
                    strRetMsgFinal += strMsgFinalCupomProcon.Left(clsObjetos.iECNF.getQtdeColImpressora());
                    strRetMsgFinal += strMsgFinalCupomProcon.Right(strMsgFinalCupomProcon.Length - clsObjetos.iECNF.getQtdeColImpressora());
                }
            }
            return strRetMsgFinal;
        }

        /// <summary>
        /// Método para validar os dados obrigatorios da filial para a geração do XML
        /// </summary>
        /// <returns>Retorna True caso os dados da filial estejam inseridos corretamente</returns>
        private bool ValidaDadosFilial(DataRow dRowFil)
        {
            // Checks run in a fixed order. The first missing field shows a warning and returns
            // false, so only one problem is reported per call.
            if (dRowFil["cd_uf_ibge"].ToInt32() == 0)
            {
                clsFuncoes.Advertencia("Código IBGE da UF não configurado no cadastro da cidade da filial.");
                return false;
            }
            // The UF code must be in the IBGE list that CodigoParaUF checks, not just non-zero.
            if (!CodigoParaUF(dRowFil["cd_uf_ibge"].ToInt32()))
            {
                clsFuncoes.Advertencia("Código IBGE da UF não é valido no cadastro da cidade.");
                return false;
            }
            if (!(dRowFil["cd_municipio_ibge"].ToString().Trim() != ""))
            {
                clsFuncoes.Advertencia("Código IBGE do município não configurado no cadastro da cidade da filial.");
                return false;
            }
            if (!(dRowFil["cep"].ToString().Trim() != ""))
            {
                clsFuncoes.Advertencia("CEP não configurado no cadastro da filial.");
                return false;
            }
            if (!(dRowFil["cgc"].ToString().Trim() != ""))
            {
                clsFuncoes.Advertencia("CGC não configurado no cadastro da filial.");
                return false;
            }
            if (!(dRowFil["insc_est"].ToString().Trim() != ""))
            {
                clsFuncoes.Advertencia("Inscrição Estadual não configurada no cadastro da filial.");
                return false;
            }
            // An address stored as "0" is treated as missing, the same as an empty address.
            if (!(dRowFil["end_filial"].ToString().Trim() != "0"))
            {
                clsFuncoes.Advertencia("Endereço não configurado no cadastro da filial.");
                return false;
            }
            if (!(dRowFil["end_filial"].ToString().Trim() != ""))
            {
                clsFuncoes.Advertencia("Endereço não configurado no cadastro da filial.");
                return false;
            }
            if (!(dRowFil["rz_filial"].ToString().Trim() != ""))
            {
                clsFuncoes.Advertencia("Razao Social não configurado no cadastro da filial.");
                return false;
            }
            if (!(dRowFil["nm_fant"].ToString().Trim() != ""))
            {
                clsFuncoes.Advertencia("Nome Fantasia não configurado no cadastro da filial.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Método para validar o codigo da UF
        /// </summary>
        /// <returns>Retorna True caso o Codigo da UF atenda o formato</returns>
        private bool CodigoParaUF(int codigo)
        {
            // Returns true only when the code equals one of the 27 values in the list. Any
            // exception is logged, shown to the user and treated as invalid.
            try
            {
                int intI = 0;
                int[] arrUF = new int[] { 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53 };
                for (intI = arrUF.GetLowerBound(0); intI <= arrUF.GetUpperBound(0); intI += 1)
                {
                    if (codigo == ((object)arrUF[intI]).ToInt32())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Erro ao validar função do Codigo da UF IBGE na classe CLSNFCE.cs. \n" + e.Message);
                clsFuncoes.Critica(" Erro ao validar função do Codigo da UF IBGE na classe CLSNFCE.cs.\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Método para validar os dados obrigatorios de um item para a geração do XML
        /// </summary>
        /// <returns>Retorna True caso os dados do produto estejam inseridos corretamente</returns>
        private bool ValidaDadosProduto(DataRow dRowProd)
        {
            // The first failing field warns with the product code and description and returns
            // false. Quantity and values are rejected only when exactly zero, so negative values
            // pass.
            if (string.IsNullOrEmpty(dRowProd["cd_prod"].ToString()))
            {
                clsFuncoes.Advertencia("Codigo do produto não definido em seu cadastro.");
                return false;
            }
            if (string.IsNullOrEmpty(dRowProd["ds_prod"].ToString().Trim()))
            {
                clsFuncoes.Advertencia("Descrição do produto não definida em seu cadastro.\n Codigo do produto: " + dRowProd["cd_prod"].ToString());
                return false;
            }
            if (string.IsNullOrEmpty(dRowProd["ncm_prod"].ToString().Trim()))
            {
                clsFuncoes.Advertencia("NCM do produto não definido em seu cadastro.\nCodigo do produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString());
                return false;
            }
            if (string.IsNullOrEmpty(dRowProd["cd_un_vd"].ToString().Trim()))
            {
                clsFuncoes.Advertencia("Unidade do produto não definida em seu cadastro. \n Codigo do produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString());
                return false;
            }
            if (string.IsNullOrEmpty(dRowProd["cd_trib_fc"].ToString().Trim()))
            {
                clsFuncoes.Advertencia("Codigo de tributação não atribuido para o produto. \nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString());
                return false;
            }
            if (dRowProd["qt_it"].ToDouble() == 0)
            {
                clsFuncoes.Advertencia("Quantidade de itens nao encontrado para o produto.\nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString());
                return false;
            }
            if (dRowProd["vlr_it"].ToDouble() == 0)
            {
                clsFuncoes.Advertencia("Valor do item nao encontrado para o produto.\nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + " \nDescrição do Produto: " + dRowProd["ds_prod"].ToString());
                return false;
            }
            if (dRowProd["vlr_tot_it"].ToDouble() == 0)
            {
                clsFuncoes.Advertencia("Valor Total do  item nao encontrado para o produto.\nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Formata a Chave de Acesso a cada 4 caracteres
        /// </summary>
        /// <param name="strChvNFe">Chave de acesso a ser inserida nos espaços</param>
        /// <returns></returns>
        public string FormatarChaveAcesso(string strChvNFe)
        {
            // Appends a space after each group of four characters, so a 44-digit key gives 11
            // groups ending in a space. Substring needs four characters left at each step, so the
            // length must be a multiple of 4.
            string strRetChave = string.Empty;

            for (var i = 0; i < strChvNFe.Length; i += 4)
            {
                strRetChave = strRetChave + strChvNFe.Substring(i, 4) + " ";
            }
            return strRetChave;
        }

        /// <summary>
        /// Busca code dos segmentos do XML segmentos de PIS e COFINS do produto 
        /// </summary>        
        /// <return>Retorna a CST do PIS e do COFINS</return>
        private bool BuscaPisConfins(ref DataSet dsPisCofins, string cdProd)
        {
            // Fills the caller's DataSet with the product's PIS/COFINS row. Returns false when no
            // row is read, when either CST converts to 0, or on an exception, which is also shown
            // to the user.
            try
            {
                StringBuilder strSQL = new StringBuilder();

                strSQL.Clear();
                strSQL.Append("SELECT CD_CST_PIS,PERC_PIS,CST_TP_TRIB_PIS,CD_CST_COFINS,PERC_COFINS,CST_TP_TRIB_COFINS  ");
                strSQL.Append("FROM EST_PROD_CPL WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString() + " AND CD_FILIAL = " + clsObjetos.intCdFilial.ToString() + " AND CD_PROD = " + ExtensionMethods.ToLong(cdProd).ToString());

                if (!_CnDB.getReg(ref dsPisCofins, strSQL, 1))
                {
                    return false;
                }
                // The PIS and COFINS codes are logged before they are validated, so rejected
                // values also show up in the log.
                clsFuncoes.LogSistema("Dados Pis/CofinsPIS:" + dsPisCofins.Tables[0].Rows[0]["CD_CST_PIS"].ToString() +
                "Cofins" + dsPisCofins.Tables[0].Rows[0]["CD_CST_COFINS"].ToString());
                if (dsPisCofins.Tables[0].Rows[0]["CD_CST_PIS"].ToInt32() == 0 ||
                    dsPisCofins.Tables[0].Rows[0]["CD_CST_COFINS"].ToInt32() == 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Always returns 4.00 and writes a log line on every call.
        /// </summary>
        private decimal GetVersaoNFCe()
        {
            decimal versaoNFCe = Convert.ToDecimal(4.00);
            clsFuncoes.LogSistema("Versao XML 4.00");
           
            return versaoNFCe;
        }
        /// <summary>
        /// Método para remover o node da Assinatura e QR Code do XML retornado do recebimento da NFC-e
        /// </summary>
        /// <returns>Retorna uma string com o XML atualizado</returns>
        private string AtualizaXML(string strXML)
        {
            // Parses the XML and removes the first Signature and infNFeSupl elements from the
            // first NFe element. The remaining document is returned as a string.
            string cdNsuDistr = string.Empty;
            string dataHora = string.Empty;

            dataHora = _CnDB.getDataHoraDBUtc();

            XmlDocument SendNota = new XmlDocument();
            SendNota.LoadXml(strXML);
            var infNFe = SendNota.GetElementsByTagName("infNFe");
            var NFe = SendNota.GetElementsByTagName("NFe");

            var Signature = SendNota.GetElementsByTagName("Signature");
            var infNFeSupl = SendNota.GetElementsByTagName("infNFeSupl");
            // Each removal only happens when both elements exist. RemoveChild requires the element
            // to be a direct child of NFe, or it throws.
            if (Signature.Count > 0 && NFe.Count > 0)
                NFe.Item(0).RemoveChild(Signature.Item(0));
            if (infNFeSupl.Count > 0 && NFe.Count > 0)
                NFe.Item(0).RemoveChild(infNFeSupl.Item(0));

            return SendNota.OuterXml;
        }

        /// <summary>
        /// Retorna o digito da chave acesso
        /// </summary>
        /// <param name="strChave">Chave de acesso</param>
        /// <returns></returns>
        private int GerarDigito(string strChave)
        {
            // Accepts the 43 key digits without the check digit, with or without the "NFe" prefix.
            // Any other length is logged and returns 0.
            strChave = strChave.Replace("NFe", "");

            if (strChave.Length != 43)
            {
                LogContingencia(string.Format("Erro na composição da chave [{0}] para obter o DV.", strChave));
                return 0;
            }

            int intcont;
            int intpeso = 0;
            int intdv = -1;

            try
            {
                // Each digit is multiplied by the weight at the same position in the weight
                // string, and the products are summed.
                for (intcont = 0; intcont < 43; intcont++)
                {
                    intpeso = intpeso + Convert.ToInt32(strChave.Substring(intcont, 1)) * Convert.ToInt32("4329876543298765432987654329876543298765432".Substring(intcont, 1));
                }

                // The check digit is 11 minus the sum mod 11, and becomes 0 when the remainder is
                // 0 or 1. For example, a sum of 105 gives remainder 6 and digit 5, and a sum of
                // 100 gives remainder 1 and digit 0.
                intdv = 11 - (intpeso % 11);
                if (intpeso % 11 < 2)
                    intdv = 0;
            }
            catch
            {
                // A non-digit character makes Convert throw. The method then returns -1 after
                // logging it.
                intdv = -1;
            }
            if (intdv == -1)
                LogContingencia(string.Format("Erro no cálculo do DV da chave [{0}]", strChave));

            return intdv;
        }

        /// <summary>
        /// Busca valor listado do PDV na tabela do SEF dependendo do regime
        /// </summary>
        /// <param name="strCST">Combinação da cst com a origem</param>
        /// <returns>Retorna o valor da CST listado no PDV de acordo com a tabela do SEF</returns>
        private string BuscaCSTSN(string strCST)
        {
            string strRetCST = string.Empty;

            // Only the last two characters are compared. For example, "020" gives "20", and "060"
            // gives "60", which maps to "500".
            switch (strCST.Right(2))
            {
                case "00":
                case "20":
                case "90":
                case "101":
                case "102":
                case "103":
                    // For 00, 20 and 90 the result depends on the branch's Simples Nacional regime
                    // code. Regime 2 gives "101", regime 3 gives "102", and 1 or any other value
                    // gives "103".
                    switch (clsObjetos.Filial.cd_regime_trib_sn)
                    {
                        case 1:
                            strRetCST = "103";
                            break;
                        case 2:
                            strRetCST = "101";
                            break;
                        case 3:
                            strRetCST = "102";
                            break;
                        default:
                            strRetCST = "103";
                            break;
                    }
                    break;
                case "60":
                    strRetCST = "500";
                    break;
                case "41":
                    strRetCST = "300";
                    break;
                // For 40 and 50, regime 3 gives "300" and every other regime gives "400".
                case "40":
                case "50":
                    switch (clsObjetos.Filial.cd_regime_trib_sn)
                    {
                        case 3:
                            strRetCST = "300";
                            break;
                        default:
                            strRetCST = "400";
                            break;
                    }
                    break;
                default:
                    // Any other CST is returned unchanged, in full, not just its last two
                    // characters.
                    strRetCST = strCST;
                    break;
            }
            return strRetCST;
        }

        /// <summary>
        /// Metodo que encapsula o processo de atualização da nota no PDV (numeração, XML e venda)
        /// </summary>
        /// <param name="NFe"></param>
        /// <param name="chave"></param>
        /// <param name="protoco"></param>
        /// <param name="datarecebimento"></param>
        /// <param name="xml"></param>
        private void AtualizaDadosNota(NFe NFe, string chave, string protoco, string datarecebimento, string xml)
        {
            // Armazena numeração da nota na tabela de controle
            if (!AtualizaNumeracaoNota(NFe.ide.serie.ToString(), NFe.ide.nNF))
            {
                // Each of the four steps only logs its failure and the next step still runs.
                // Nothing is rolled back and the method returns no status.
                clsFuncoes.LogSistema("Não foi possivel alterar o controle de numeração da nota");
            }

            // Atualiza venda com informações da NFC-e
            if (!AlteraVenda(NFe.ide.nNF, "urldanfe", NFe.InfAdic.infCpl, NFe.ide.tpEmis, chave))
            {
                // The URL stored on the sale is the literal "urldanfe".
                clsFuncoes.LogSistema("Nao foi possível alterar os dados da NFCe na venda.");
            }

            if (!AdicionaNFCe(NFe, chave, protoco, datarecebimento, xml))
            {
                clsFuncoes.LogSistema("Nao foi possível adicionar os dados da NFCe.");
            }

            if (!AdicionaVinculoNFCe(protoco, chave, "", ""))
            {
                clsFuncoes.LogSistema("Nao foi possível adicionar o vinculo da NFCe com a venda.");
            }
        }

        /// <summary>
        /// Atualiza os dados de venda com informações da NFC-e
        /// </summary>
        /// <param name="lngNrNf"></param>
        /// <param name="strURL"></param>
        /// <param name="strInfCpl"></param>
        /// <param name="eTipoEmissao"></param>
        /// <param name="ChaveNota"></param>
        /// <returns></returns>        
        private bool AlteraVenda(Int64 lngNrNf, string strURL, string strInfCpl, enumTipoEmissao eTipoEmissao, string ChaveNota)
        {
            try
            {
                // The sale is located by company, branch and register from clsObjetos and by the
                // static Venda.lngCdVd, not by any argument. That static value must already point
                // to the current sale.
                PersistenciaDB.Venda objVenda = new PersistenciaDB.Venda(_CnDB);
                PDV_VD rsVenda = new PDV_VD();

                rsVenda.cd_emp = clsObjetos.intCdEmp;
                rsVenda.cd_filial = clsObjetos.intCdFilial;
                rsVenda.cd_cx = clsObjetos.intNrCaixa;
                rsVenda.cd_vd = PersistenciaDB.Venda.lngCdVd;


                if (!_CnDB.getReg<PDV_VD>(ref rsVenda, 1, ""))
                {
                    clsFuncoes.LogSistema("Dados da venda não encontrado para a atualização do numero da nota.");
                    return false;
                }

                // The note number is written to both nr_ecf and cd_nf. The emission type is stored
                // as normal.
                rsVenda.nr_ecf = lngNrNf;
                rsVenda.cd_nf = lngNrNf;
                rsVenda.url_danfe_nfce = strURL;
                rsVenda.inf_cpl_nfce = strInfCpl;
                rsVenda.chv_nfce = ChaveNota;
                rsVenda.tp_emis = enumTpEmis.TpEmisNormal;
                // nr_mfe takes the six characters starting at index 34 of the key. A key shorter
                // than 40 characters throws here, and the catch below turns that into false.
                rsVenda.nr_mfe = ExtensionMethods.ToLong(ChaveNota.Substring(34, 6));

                objVenda.DadosVenda = rsVenda;

                if (!objVenda.AlteraVenda(false))
                {
                    clsFuncoes.LogSistema("Não foi possivel alterar os dados da nota na venda");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Both the message and the full exception text are logged, and the caller only
                // sees false.
                clsFuncoes.LogSistema(ex.Message);
                clsFuncoes.LogSistema(ex.ToString());
                return false;
            }
        }
    }
}
