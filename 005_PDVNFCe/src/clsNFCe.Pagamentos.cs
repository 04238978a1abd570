/*
 * Builds parts of an NFC-e document for the current sale: PIS and COFINS totals summed over item
 * lines, batch (lote) traceability records, technical-responsible data, and the payment entries in
 * nfe.pag. Each AdicionarPagamento* method reads one or two amount columns of the sale row dRowVd
 * and appends a pag entry only when an amount is above zero; the card method instead adds one
 * entry per matching pdv_vd_tef row. Every payment method passes the amount, the number of payment
 * kinds in the sale and the shared running value vNF_XML by reference to
 * CalcularValorTagPagamento, so vNF_XML is threaded through all of them in whatever order the
 * caller runs them. Company, branch, till and sale keys come from the static clsObjetos fields and
 * PersistenciaDB.Venda.lngCdVd, which must already describe the current sale before these methods
 * run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text;
using ZalreRo.ClassesNFe;
using System.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.Conexao;
using PDVNFCe.TEF;
using PDVNFCe.ClassesBD;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        #region Flag abate valor ICMS desonerado na nota fiscal

        /// <summary>
        /// Sets flag_vlr_icms_desonerado_desconto to 1 on the current sale row of pdv_vd only when
        /// both the class setting ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL and the caller's
        /// abateDeson are true; in every other case nothing is written. The row is keyed by
        /// company, branch, till number and the current sale code.
        /// </summary>
        private void AtualizaFlagDesonerado(bool abateDeson)
        {
            StringBuilder strSQL = new StringBuilder();

            // Caso utilização da flag no estado, verifica se esta necessita ser utilizada
            if (ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL && abateDeson)
            {
                // Atualiza a flag de valor total icms desonerado abatido lina nota para futuros estornos da venda ser alterado
                strSQL.Append(string.Format(@" UPDATE pdv_vd
                                  SET flag_vlr_icms_desonerado_desconto = {0}
                                        WHERE 
                                            pdv_vd.cd_emp = {1}
                                            AND pdv_vd.cd_filial = {2}
                                            AND pdv_vd.cd_cx =  {3}
                                            AND pdv_vd.cd_vd = {4}
                     ", 1, clsObjetos.intCdEmp, clsObjetos.intCdFilial, clsObjetos.intNrCaixa, PersistenciaDB.Venda.lngCdVd));

                // A false result from Update is only logged; the method returns nothing, so the
                // caller carries on as if the flag had been stored.
                if (!_CnDB.Update(strSQL))
                {
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Não foi possível atualizar a flag_vlr_icms_desonerado_desconto na pdv_vd.", false, false);
                }
            }
        }

        #endregion

        #region Total Pis no DET

        /// <summary>
        /// Adds item.Imposto.PIS.vPIS over every det item that has an Imposto; items without
        /// Imposto add nothing and a null det list gives 0. Example: 1.2345 + 2.0011 = 3.2356,
        /// returned as 3.24.
        /// </summary>
        private double RetornaTotalPisIcms(ZalreRo.ClassesNFe.NFe NFe)
        {
            try
            {
                double dTotalIcms = 0;

                if (NFe.det != null)
                {
                    foreach (Det item in NFe.det)
                    {
                        if (item.Imposto != null)
                        {
                            dTotalIcms += item.Imposto.PIS.vPIS;
                        }
                    }
                }

                // Rounding happens once on the sum, not per item, so small per-item fractions are
                // kept until the end. Math.Round without a mode rounds exact midpoints to the even
                // digit.
                return Math.Round(dTotalIcms, 2);
            }
            catch (Exception ex)
            {
                // Any exception, such as an item whose Imposto has no PIS object, is logged and
                // the whole result becomes 0; a partial sum is never returned.
                clsFuncoes.LogSistema(ex.ToString());
                double dTotalIcms = 0;
                return Math.Round(dTotalIcms, 2);
            }
        }

        #endregion
        
        #region Total Cofins DET

        /// <summary>
        /// Same rules as the PIS total, summing item.Imposto.COFINS.vCOFINS instead: items without
        /// Imposto are skipped, a null det gives 0 and the sum is rounded to two decimals.
        /// </summary>
        private double RetornaTotalCofinsIcms(ZalreRo.ClassesNFe.NFe NFe)
        {
            try
            {
                double dTotalIcms = 0;

                if (NFe.det != null)
                {
                    foreach (Det item in NFe.det)
                    {
                        if (item.Imposto != null)
                        {
                            dTotalIcms += item.Imposto.COFINS.vCOFINS;
                        }
                    }
                }

                return Math.Round(dTotalIcms, 2);
            }
            catch (Exception ex)
            {
                // On any exception the error is logged and 0 is returned in place of the partial
                // sum.
                clsFuncoes.LogSistema(ex.ToString());
                double dTotalIcms = 0;
                return Math.Round(dTotalIcms, 2);
            }
        }

        #endregion

        #region Adiciona lote na tabela 'Rastro'

        /// <summary>
        /// Loads the batches stored for item CodItem of the current sale and appends one Rastro per
        /// batch to produto.rastro. Returns false when a batch fails a date check or when batch
        /// data is missing or unreadable for a pharmaceutical product; for other products missing
        /// data still returns true. Rastro entries added before a failing row stay in
        /// produto.rastro.
        /// </summary>
        private bool AdicionaRastro(ref Prod produto, bool ehProdutoFarmaceutico, int CodItem)
        {
            try
            {
                var rastro = new Rastro();
                // The product helper is built over the shared clsObjetos.CN connection, not over
                // _CnDB.
                var p = new PersistenciaDB.Produtos.Produto(Objetos.clsObjetos.CN);
                DataSet dsLote = new DataSet();

                // When the lookup reports no batches, a pharmaceutical product is rejected, while
                // any other product is accepted with no rastro entries.
                if (!p.ObtemLotesItemVenda(ref dsLote, Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial, PersistenciaDB.Venda.lngCdVd, CodItem))
                {
                    if (ehProdutoFarmaceutico)
                        return false;
                    else
                        return true;
                }

                // Reads Tables[0] without a check, relying on the lookup having filled it whenever
                // it returned true.
                foreach (DataRow drLote in dsLote.Tables[0].Rows)
                {
                    // A new Rastro per row keeps each list entry as its own object; reusing one
                    // instance would make every entry show the last row's values.
                    rastro = new Rastro();
                    rastro.qLote = drLote["qtde_lote"].ToDouble();
                    rastro.nLote = drLote["nr_lote"].ToString();
                    rastro.dVal = drLote["dt_valid"].ToDate();
                    rastro.dFab = drLote["dt_fabr"].ToDate();

                    // A validity date equal to today's date passes; only dates strictly before it
                    // fail. Example: validity yesterday fails, validity today passes.
                    if (rastro.dVal < clsFuncoes.GetData().ToDate())
                    {
                        Basicos.clsFuncoes.Critica(string.Format("A data de validade ({0}) deve ser maior ou igual a data atual ({1}) para produto {2}.", rastro.dVal.ToString("dd/MM/yyyy"), clsFuncoes.GetData(), produto.xProd.ToUpper()));
                        return false;
                    }

                    // Fabrication must be strictly earlier than validity, so the same day for both
                    // fails, as does a fabrication date after validity.
                    if (rastro.dFab >= rastro.dVal)
                    {
                        Basicos.clsFuncoes.Critica(string.Format("A data de fabricação ({0}) deve ser menor que a data de validade ({1}) para o produto {2}.", rastro.dFab.ToString("dd/MM/yyyy"), rastro.dVal.ToString("dd/MM/yyyy"), produto.xProd.ToUpper()));
                        return false;
                    }

                    // Only rows that passed both checks reach the list.
                    produto.rastro.Add(rastro);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions follow the same split as a failed lookup: a pharmaceutical product
                // gets a message, a log entry and false; any other product returns true silently.
                if (ehProdutoFarmaceutico)
                {
                    Basicos.clsFuncoes.Critica(string.Format("Falha ao buscar informações de lote para o produto {0}.", produto.xProd.ToUpper()));
                    clsFuncoes.LogSistema(ex.ToString());
                    return false;
                }

                return true;
            }
        }

        #endregion

        #region Preenche Responsavel Tecnico

        /// <summary>
        /// Copies CNPJ, contact, email and phone from clsObjetos.responsavelTecnico into
        /// NFe.infRespTec, which must already exist. The CSRT id and hash are filled only when
        /// FLAG_GERAR_TAG_CSRT_XML is on; otherwise they keep whatever the NFe already held.
        /// </summary>
        public void PreencheResponsavelTecnico(ref ZalreRo.ClassesNFe.NFe NFe)
        {
            NFe.infRespTec.CNPJ = Objetos.clsObjetos.responsavelTecnico.CNPJ;
            NFe.infRespTec.xContato = Objetos.clsObjetos.responsavelTecnico.Contato;
            NFe.infRespTec.email = Objetos.clsObjetos.responsavelTecnico.Email;
            NFe.infRespTec.fone = Objetos.clsObjetos.responsavelTecnico.Telefone;

            if (clsParametros.FLAG_GERAR_TAG_CSRT_XML)
            {
                // The stored id is normalized to exactly two characters by the checks below; a
                // two-character value is kept as it is.
                NFe.infRespTec.idCSRT = Objetos.clsObjetos.responsavelTecnico.IdCSRT;                

                // Adiciona 0 para Id 1 ou maior que 2
                // o IdCSRT deverá ser enviado para nfe como 01, 02 ou 10. Nunca 1, 2 ou 100
                if(NFe.infRespTec.idCSRT.Length == 1)
                {
                    // Example: "1" becomes "01".
                    NFe.infRespTec.idCSRT = "0" + NFe.infRespTec.idCSRT;
                }
                else if (NFe.infRespTec.idCSRT.Length > 2)
                {
                    // Longer values keep their first two characters, so "123" becomes "12".
                    NFe.infRespTec.idCSRT = NFe.infRespTec.idCSRT.Substring(0, 2);
                }
                else if (NFe.infRespTec.idCSRT.Length == 0)
                {
                    // An empty id becomes "00".
                    NFe.infRespTec.idCSRT = "00";
                }                

                NFe.infRespTec.hashCSRT = Objetos.clsObjetos.responsavelTecnico.HashCSRT;
            }
        }

        #endregion

        #region Características da Doação

        /// <summary>
        /// Returns the sum of vl_total_doacao over the pdv_vd_tef rows of sale cd_venda for the
        /// current company and branch. The aggregate has no GROUP BY, so a successful query yields
        /// one row; a query that reports failure gives 0.
        /// </summary>
        private double ExisteDoacaoCartao(long cd_venda)
        {
            StringBuilder strSql = new StringBuilder();
            DataSet dsImp = new DataSet();
            double vl_total_doacao = 0;
            try
            {

                strSql.AppendFormat(@"select  sum(vl_total_doacao) as doacao 
                                                 from pdv_vd_tef 
                                                 where cd_emp = {0} and 
                                                 cd_filial = {1} and
                                                 cd_vd = {2}
                                ", Objetos.clsObjetos.intCdEmp, Objetos.clsObjetos.intCdFilial, cd_venda);

                if (Objetos.clsObjetos.CN.getReg(ref dsImp, strSql, false))
                {
                    // Only the first row is read, which is the single aggregate row.
                    DataRow dRowImp = dsImp.Tables[0].Rows[0];
                    vl_total_doacao = dRowImp["doacao"].ToDouble();
                }
                else
                {
                    vl_total_doacao = 0;
                }
            }
            catch (Exception)
            {
                // Any exception yields 0 with nothing logged, so the caller cannot tell a failure
                // from a sale without donations.
                return 0;
            }
            // Retorno

            return vl_total_doacao;
            
        }

        #endregion

        #region ObterTipoBandeira

        /// <summary>
        /// Maps a free-text card brand name to enumBandeiraCartao by substring: the name is
        /// lowercased and the first key it contains, in the loop's enumeration order, decides the
        /// brand. Example: "VISA ELECTRON" contains "visa" and maps to Visa; a name containing no
        /// key maps to Outros.
        /// </summary>
        public static ZalreRo.Objetos.enumBandeiraCartao ObterTipoBandeira(String sBandeira)
        {
            // The table is rebuilt on every call; several keys share one brand, such as "maestro"
            // with MasterCard and "scard" with Sorocred.
            Dictionary<String, ZalreRo.Objetos.enumBandeiraCartao> dicBandeira = new Dictionary<String, ZalreRo.Objetos.enumBandeiraCartao>();
            dicBandeira.Add("visa", ZalreRo.Objetos.enumBandeiraCartao.Visa);
            dicBandeira.Add("mastercard", ZalreRo.Objetos.enumBandeiraCartao.MasterCard);
            dicBandeira.Add("maestro", ZalreRo.Objetos.enumBandeiraCartao.MasterCard);
            dicBandeira.Add("amex", ZalreRo.Objetos.enumBandeiraCartao.AmericanExpress);
            dicBandeira.Add("express", ZalreRo.Objetos.enumBandeiraCartao.AmericanExpress);
            dicBandeira.Add("soro", ZalreRo.Objetos.enumBandeiraCartao.Sorocred);
            dicBandeira.Add("scard", ZalreRo.Objetos.enumBandeiraCartao.Sorocred);
            dicBandeira.Add("diners", ZalreRo.Objetos.enumBandeiraCartao.DinersClub);
            dicBandeira.Add("elo", ZalreRo.Objetos.enumBandeiraCartao.Elo);
            dicBandeira.Add("hipercard", ZalreRo.Objetos.enumBandeiraCartao.Hipercard);
            dicBandeira.Add("aura", ZalreRo.Objetos.enumBandeiraCartao.Aura);
            dicBandeira.Add("cabal", ZalreRo.Objetos.enumBandeiraCartao.Cabal);
            dicBandeira.Add("alelo", ZalreRo.Objetos.enumBandeiraCartao.Alelo);
            dicBandeira.Add("banes", ZalreRo.Objetos.enumBandeiraCartao.Banes);
            dicBandeira.Add("calcard", ZalreRo.Objetos.enumBandeiraCartao.calcard);
            dicBandeira.Add("credz", ZalreRo.Objetos.enumBandeiraCartao.Credz);
            dicBandeira.Add("discover", ZalreRo.Objetos.enumBandeiraCartao.Discover);
            dicBandeira.Add("goodcard", ZalreRo.Objetos.enumBandeiraCartao.Goodcard);
            dicBandeira.Add("greencard", ZalreRo.Objetos.enumBandeiraCartao.GreenCard);
            dicBandeira.Add("hiper", ZalreRo.Objetos.enumBandeiraCartao.Hiper);
            dicBandeira.Add("jcb", ZalreRo.Objetos.enumBandeiraCartao.JCB);
            dicBandeira.Add("mais", ZalreRo.Objetos.enumBandeiraCartao.Mais);
            dicBandeira.Add("maxvan", ZalreRo.Objetos.enumBandeiraCartao.Maxvan);
            dicBandeira.Add("policard", ZalreRo.Objetos.enumBandeiraCartao.Policard);
            dicBandeira.Add("redecompras", ZalreRo.Objetos.enumBandeiraCartao.RedeCompras);
            dicBandeira.Add("sodexo", ZalreRo.Objetos.enumBandeiraCartao.Sodexo);
            dicBandeira.Add("valecard", ZalreRo.Objetos.enumBandeiraCartao.Valecard);
            dicBandeira.Add("verocheque", ZalreRo.Objetos.enumBandeiraCartao.Verocheque);
            dicBandeira.Add("vr", ZalreRo.Objetos.enumBandeiraCartao.VR);
            dicBandeira.Add("ticket", ZalreRo.Objetos.enumBandeiraCartao.Ticket);
            dicBandeira.Add("outros", ZalreRo.Objetos.enumBandeiraCartao.Outros);

            // A key matches anywhere inside the name, not only as a whole word, and one name can
            // contain more than one key; the earliest key reached in the loop wins.
            foreach (KeyValuePair<String, ZalreRo.Objetos.enumBandeiraCartao> keyVal in dicBandeira)
            {
                if (sBandeira.ToLower().Contains(keyVal.Key))
                    return keyVal.Value;
            }

            // Also reached for an empty name, since no key is contained in it.
            return ZalreRo.Objetos.enumBandeiraCartao.Outros;
        }

        #endregion

        #region FormaPagamento Cartão Credito / Debito

        /// <summary>
        /// Runs only when the sale row's vlr_cartao is above zero, then reads the card rows of the
        /// sale from pdv_vd_tef and appends one pag per row. The entry count follows the table
        /// rows, not vlr_cartao; if the query reports failure, no card entry is added even though
        /// vlr_cartao is positive.
        /// </summary>
        private void AdicionarPagamentoCartao(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, bool enviaNovosMeiosPagamento, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_cartao"].ToDouble() > 0)
            {
                // Adiciona pagamento de cartão
                var strSQL = new StringBuilder();
                DataSet dsCartoes = new DataSet();
                var CnpjsNT = new CnpjsNTs();
                var oQrBeltaro = new QrBeltaroApi(_CnDB);
                var nsuQrBeltaro = new PDV_NSU_QR_BELTARO();

                strSQL.Append(" SELECT cod_rede, nr_autorizacao, cod_modalidade, cod_bandeira, vl_cartao, ");
                strSQL.Append("        trn_pos, cd_trn_tef, gerenciador_tef, ds_bandeira, cd_vd,vl_total_doacao");
                strSQL.Append(" FROM pdv_vd_tef");
                // Rows with trn_pos 2 or 3, or 7 and above, are left out, as are rows with tp_adm
                // 6 or st_transacao 2.
                strSQL.Append(" WHERE (pdv_vd_tef.trn_pos < 2 or (pdv_vd_tef.trn_pos = 4 or pdv_vd_tef.trn_pos = 5 or pdv_vd_tef.trn_pos = 6))");
                strSQL.Append(" AND pdv_vd_tef.tp_adm <> 6");
                strSQL.Append(" AND pdv_vd_tef.st_transacao <> 2");
                strSQL.Append(" AND pdv_vd_tef.cd_emp = " + clsObjetos.intCdEmp);
                strSQL.Append(" AND pdv_vd_tef.cd_filial = " + clsObjetos.intCdFilial);
                strSQL.Append(" AND pdv_vd_tef.cd_vd = " + dRowVd["cd_vd"].ToLong());

                // The third getReg argument is 0 when booReenvContingencia is set and 1 otherwise.
                if (_CnDB.getReg(ref dsCartoes, strSQL, booReenvContingencia ? 0 : 1))
                {
                    foreach (DataRow dRowCartao in dsCartoes.Tables[0].Rows)
                    {
                        // trn_pos selects the branch below: POS rows get integration type 2, and
                        // QRLINX or PIXSCOPE rows are reported as PIX or Outros rather than as
                        // debit or credit cards.
                        int trn_pos = dRowCartao["trn_pos"].ToInt32();                        
                        // Código da Modalidade
                        int cod_modalidade = dRowCartao["cod_modalidade"].ToString().Trim().Left(2).ToInt32();

                        // Descrição da Bandeira
                        string des_bandeira = dRowCartao["ds_bandeira"].ToString().Trim().ToLower();

                        // The UF check is used only for the fixed authorization code in cAut.
                        bool estaEmSP = nfe.emit.enderEmit.UF == "SP";

                        // Looked up per row from the sale and TEF transaction codes; CNPJRede goes
                        // into pag.CNPJ and CNPJReceb is passed to ConfigurarTagsParaEnvioXmlSefaz
                        // at the end of the loop.
                        CnpjsNT = ObtemCNPJRedeCartaoECNPJReceb(dRowCartao["cd_vd"].ToInt32(), dRowCartao["cd_trn_tef"].ToInt32());

                        clsFuncoes.LogSistema("sCNPJRede: " + CnpjsNT.CNPJRede, false, false);
                        clsFuncoes.LogSistema("sCNPJReceb: " + CnpjsNT.CNPJReceb, false, false);

                         // tpIntegra is 2 for POS rows and 1 for all others. cAut becomes a fixed
                         // 18-digit constant only for POS rows when
                         // HABILITAR_LAYOUT_SAT_ATUALIZADO is on and the emitter is MFE or located
                         // in SP; otherwise it is the row's nr_autorizacao.
                         var pag = new ZalreRo.ClassesNFe.pag
                         {
                              tpIntegra = trn_pos == enumCartaoTipo.POS.GetHashCode() ? 2 : 1,
                              tBand = ObterTipoBandeira(des_bandeira),
                              CNPJ = CnpjsNT.CNPJRede,
                              cAut = clsParametros.HABILITAR_LAYOUT_SAT_ATUALIZADO && trn_pos == enumCartaoTipo.POS.GetHashCode()
                                    && ((clsObjetos.Emissor == enumTipoEmissor.MFE || estaEmSP)) ? "999999999999999999" : dRowCartao["nr_autorizacao"].ToString()
                         };

                        // When CNPJ receb / terminal id are not sent, QR Beltaro and PIX Scope rows
                        // are reported as pixqrlinx only if new payment methods are enabled and
                        // the modality is PIX; otherwise they go out as Outros with xPag "Outros".
                        if (!ENVIAR_CNPJ_RECEB_ID_TERM_PAG_XML_SEFAZ)
                        {
                            // In this branch cAut keeps the value set in the initializer, and no
                            // CNPJ receb or terminal data is read.
                            if (trn_pos == enumCartaoTipo.QRLINX.GetHashCode() || trn_pos == enumCartaoTipo.PIXSCOPE.GetHashCode())
                            {
                                // The whole cod_modalidade field is compared to the PIX code here,
                                // not the two-character cod_modalidade value used for card debit
                                // or credit.
                                pag.tPag = enviaNovosMeiosPagamento && dRowCartao["cod_modalidade"].ToInt32() == enumModalidadePagamento.PIX.GetHashCode()
                                            ? ZalreRo.Objetos.enumFormaPagamento.pixqrlinx
                                            : ZalreRo.Objetos.enumFormaPagamento.Outros;
                                // xPag is filled only for Outros; a pixqrlinx entry carries an
                                // empty description.
                                pag.xPag = pag.tPag == ZalreRo.Objetos.enumFormaPagamento.Outros ? "Outros" : string.Empty;
                            }
                            else
                            {
                                // Modalities 1, 3 and 9 (SiTef 0100, Scope 01) are reported as debit.
                                // Every other modality, including 0 from an empty field, is reported as credit.
                                pag.tPag = cod_modalidade == 1 || cod_modalidade == 3 || cod_modalidade == 9
                                            ? ZalreRo.Objetos.enumFormaPagamento.CartaoDebito
                                            : ZalreRo.Objetos.enumFormaPagamento.CartaoCredito;
                            }
                        }
                        else
                        {
                            if (trn_pos == enumCartaoTipo.QRLINX.GetHashCode() || trn_pos == enumCartaoTipo.PIXSCOPE.GetHashCode())
                            {
                                // Takes the first QRLINX payment recorded for the whole sale, so
                                // when a sale has several QRLINX rows each of them receives that
                                // same record. The lookup runs for PIXSCOPE rows too, though only
                                // QRLINX rows use it.
                                nsuQrBeltaro = oQrBeltaro.ListaPagamentosQrBeltaroVenda(enumTpCupom.CupomFiscal, dRowVd["cd_vd"].ToLong(), false).FirstOrDefault();
                                // For QR Beltaro the end-to-end id of the first QR Beltaro payment of
                                // the sale replaces the authorization code. PIX Scope keeps
                                // nr_autorizacao.
                                pag.cAut = trn_pos == enumCartaoTipo.QRLINX.GetHashCode() ? nsuQrBeltaro.id_end_to_ends : dRowCartao["nr_autorizacao"].ToString();
                                // Same PIX or Outros choice as in the branch that sends no CNPJ
                                // receb or terminal id.
                                pag.tPag = enviaNovosMeiosPagamento && dRowCartao["cod_modalidade"].ToInt32() == enumModalidadePagamento.PIX.GetHashCode()
                                            ? ZalreRo.Objetos.enumFormaPagamento.pixqrlinx
                                            : ZalreRo.Objetos.enumFormaPagamento.Outros;
                                pag.xPag = pag.tPag == ZalreRo.Objetos.enumFormaPagamento.Outros ? "Outros" : string.Empty;

                                // ENVIAR_TAG_CARD_PIX_XML_SEFAZ is a class-level field: it keeps
                                // its value when cod_bandeira equals the Pix code of either
                                // enumDSQRlinx or enumDSPixScope, and is set false otherwise.
                                // Nothing in this method sets it back to true, so once false it
                                // stays false for the later rows and for the
                                // ConfigurarTagsParaEnvioXmlSefaz calls that follow.
                                ENVIAR_TAG_CARD_PIX_XML_SEFAZ = dRowCartao["cod_bandeira"].ToInt32() == enumDSQRlinx.Pix.GetHashCode() || dRowCartao["cod_bandeira"].ToInt32() == enumDSPixScope.Pix.GetHashCode() ? ENVIAR_TAG_CARD_PIX_XML_SEFAZ : false;
                            }
                            else
                            {
                                // Example: cod_modalidade "0200" is cut to "02", giving 2, so the
                                // row is reported as CartaoCredito.
                                pag.tPag = cod_modalidade == 1 || cod_modalidade == 3 || cod_modalidade == 9
                                            ? ZalreRo.Objetos.enumFormaPagamento.CartaoDebito
                                            : ZalreRo.Objetos.enumFormaPagamento.CartaoCredito;
                            }
                        }

                        // The row's own vl_cartao, not the sale-level vlr_cartao, is passed with
                        // the running vNF_XML, which the call may change for the entries added
                        // after this one.
                        pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowCartao["vl_cartao"].ToDouble(), ref vNF_XML);
                        // A row with a donation gets vTroco 0; otherwise vTroco keeps the value
                        // the new pag object already had.
                        pag.vTroco = dRowCartao["vl_total_doacao"].ToDouble() > 0 ? 0 : pag.vTroco;
                        // All card rows, including QRLINX and PIXSCOPE rows, are marked as paid at
                        // once.
                        pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                        // A QR Beltaro payment uses the terminal id from clsObjetos; every other row
                        // reads id_term_tef of this till from PDV_CX.
                        var posDesc = trn_pos == enumCartaoTipo.QRLINX.GetHashCode() ? clsObjetos.PosDescQrBeltaro : _CnDB.RetCampo("PDV_CX", "id_term_tef", $" cd_emp = {clsObjetos.intCdEmp} " +
                                        $"and cd_cx = {clsObjetos.intNrCaixa} " +
                                        $"and cd_filial = {clsObjetos.intCdFilial}").ToString();
                        // Card entries are the only ones here that pass the CNPJ receb flag, the
                        // card PIX tag flag and real CNPJ receb and terminal values; every other
                        // payment kind passes false, false and empty strings.
                        pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, ENVIAR_CNPJ_RECEB_ID_TERM_PAG_XML_SEFAZ, ENVIAR_TAG_CARD_PIX_XML_SEFAZ, CnpjsNT.CNPJReceb, posDesc);
                        nfe.pag.Add(pag);
                    }
                }
            }
        }

        #endregion

        #region FormaPagamento Outros

        /// <summary>
        /// Adds one Outros entry for a positive vlr_outras; no xPag text is set, unlike the Outros
        /// entries added for QRLINX and PBM.
        /// </summary>
        private void AdicionarPagamentoOutros(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_outras"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();
                pag.tPag = ZalreRo.Objetos.enumFormaPagamento.Outros;
                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_outras"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion

        #region FormaPagamento ConvenioPBM

        /// <summary>
        /// A positive vlr_conv_pbm becomes Outros with the text "PBM/Farmácia Popular" when new
        /// payment methods are enabled, and ConvenioLoja otherwise.
        /// </summary>
        private void AdicionarPagamentoConvenioPBM(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, bool enviaNovosMeiosPagamento, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_conv_pbm"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();

                if (enviaNovosMeiosPagamento)
                {
                    pag.tPag = ZalreRo.Objetos.enumFormaPagamento.Outros;
                    pag.xPag = "PBM/Farmácia Popular";
                }
                else
                {
                    pag.tPag = ZalreRo.Objetos.enumFormaPagamento.ConvenioLoja;
                }

                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_conv_pbm"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion

        #region FormaPagamento Credito

        /// <summary>
        /// Beltaro card amounts are always reported as ConvenioLoja.
        /// </summary>
        private void AdicionarPagamentoCartaoBeltaro(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            // Runs only for a positive vlr_cartoes_beltaro and takes no enviaNovosMeiosPagamento
            // flag, so the payment code never depends on it.
            if (dRowVd["vlr_cartoes_beltaro"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();
                pag.tPag = ZalreRo.Objetos.enumFormaPagamento.ConvenioLoja;
                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_cartoes_beltaro"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion

        #region FormaPagamento NCC

        /// <summary>
        /// A positive vlr_ncc is always reported as ConvenioLoja and paid at once.
        /// </summary>
        private void AdicionarPagamentoNCC(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_ncc"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();
                pag.tPag = ZalreRo.Objetos.enumFormaPagamento.ConvenioLoja;
                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_ncc"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion

        #region FormaPagamento TIKETS

        /// <summary>
        /// A positive vlr_tickets becomes ValeRefeicao only when new payment methods are enabled
        /// and the emitter is not MFE; every other case falls back to ConvenioLoja.
        /// </summary>
        private void AdicionarPagamentoTickets(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, bool enviaNovosMeiosPagamento, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_tickets"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();
                pag.tPag = enviaNovosMeiosPagamento && clsObjetos.Emissor != enumTipoEmissor.MFE
                    ? ZalreRo.Objetos.enumFormaPagamento.ValeRefeicao
                    : ZalreRo.Objetos.enumFormaPagamento.ConvenioLoja;
                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_tickets"].ToDouble(), ref vNF_XML);
                // Ticket entries are the only ones in this file marked aPrazo; every other payment
                // kind here is aVista.
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aPrazo;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion

        #region FormaPagamento Convenio e Duplicata

        /// <summary>
        /// Checks two independent amounts, so one call can add none, one or two entries; the
        /// vlr_conv entry always comes before the vlr_dup entry and is the first to reach
        /// CalcularValorTagPagamento.
        /// </summary>
        private void AdicionarPagamentoConvenioEhDuplicata(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, bool enviaNovosMeiosPagamento, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_conv"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();
                pag.tPag = ZalreRo.Objetos.enumFormaPagamento.ConvenioLoja;
                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_conv"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }

            if (dRowVd["vlr_dup"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();

                // vlr_dup is reported as CreditoLoja with new payment methods enabled and as
                // ConvenioLoja otherwise, while vlr_conv above is ConvenioLoja in both cases.
                if (enviaNovosMeiosPagamento)
                {
                    pag.tPag = ZalreRo.Objetos.enumFormaPagamento.CreditoLoja;
                }
                else
                {
                    pag.tPag = ZalreRo.Objetos.enumFormaPagamento.ConvenioLoja;
                }

                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_dup"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion

        #region FormaPagamento crediario

        /// <summary>
        /// A positive vlr_crediario is reported as ConvenioLoja whatever the value of
        /// enviaNovosMeiosPagamento.
        /// </summary>
        private void AdicionarPagamentoCrediario(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, bool enviaNovosMeiosPagamento, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_crediario"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();
                pag.tPag = ZalreRo.Objetos.enumFormaPagamento.ConvenioLoja;
                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_crediario"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion

        #region FormaPagamento cheque

        /// <summary>
        /// A positive vlr_chqs is reported as ChequePreDatado and marked aVista, with no per-cheque
        /// breakdown.
        /// </summary>
        private void AdicionarPagamentoCheque(ZalreRo.ClassesNFe.NFe nfe, DataRow dRowVd, int quantidadeFormaPagamentoVenda, ref double vNF_XML)
        {
            if (dRowVd["vlr_chqs"].ToDouble() > 0)
            {
                var pag = new ZalreRo.ClassesNFe.pag();
                pag.tPag = ZalreRo.Objetos.enumFormaPagamento.ChequePreDatado;
                pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_chqs"].ToDouble(), ref vNF_XML);
                pag.indPag = ZalreRo.Objetos.enumTipoPagamento.aVista;
                pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ, false, false, "", "");
                nfe.pag.Add(pag);
            }
        }

        #endregion
    }
}
