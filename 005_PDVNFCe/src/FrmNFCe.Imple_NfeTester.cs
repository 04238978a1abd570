/*
 * Builds the payment entries of an NFC-e from a sale row, and builds the observation text printed
 * on the sale receipt. PreenchePagamentos reads the first row of the sale dataset, counts how many
 * payment columns are positive and decides whether newer payment codes apply. It then calls the
 * per-method adders in a fixed order. They share one running total, passed by reference, which
 * CalcularValorTagPagamento uses to split the ICMS total across the payments in non-conjugated
 * issuance. The card helpers query the card network's and the receiver's CNPJ for a TEF
 * transaction, falling back to fourteen zeros or the branch's own CNPJ, while GetObservacoesNFCe
 * queries the sale, its sellers, an optional quote and the branch city to assemble customer, state
 * program, savings, operator, loyalty and footer lines.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using System.Web;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using ZalreRo.Objetos;
using ZalreRo.ClassesNFe;
using PDVNFCe.Conexao;

namespace PDVNFCe
{
    public partial class clsNFCe:IDisposable
    {
        #region funções relacionadas a emissão e impressão da NFC-e
        /// <summary>
        /// Método responsável por adicionar o pagamento em Dinheiro na XML para envio Sefaz
        /// </summary>
        /// <param name="nfe"></param>
        /// <param name="dRowVd"></param>
        /// <param name="quantidadeFormaPagamentoVenda"></param>
        /// <param name="vNF_XML">valor da soma dos pagamentos realizados</param>
        private void AdicionarPagamentoDinheiro(NFe nfe, DataRow dRowVd, int quantidadeFormaPagamentoVenda , ref double vNF_XML)
        {
            // Emitters other than MFE get indPag, vTroco and the date-tag configuration on every
            // cash entry; the MFE branch below sets only the type and the amount.
            if (clsObjetos.Emissor != enumTipoEmissor.MFE)
            {
                // When both cash and change are positive, one entry is written whose base amount
                // is cash plus change minus any card donation for this sale, so the tendered
                // amount covers the change; e.g. vlr_dinh 50, vlr_troco 10 and no donation give 60
                // before CalcularValorTagPagamento adjusts it.
                if (dRowVd["vlr_dinh"].ToDouble() > 0 && dRowVd["vlr_troco"].ToDouble() > 0)
                {
                    pag pag = new pag();
                    pag.tPag = enumFormaPagamento.Dinheiro;
                    pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_dinh"].ToDouble() + (dRowVd["vlr_troco"].ToDouble() - ExisteDoacaoCartao(dRowVd["cd_vd"].ToLong())), ref vNF_XML);
                    pag.indPag = enumTipoPagamento.ALVISTA;
                    pag.vTroco = dRowVd["vlr_troco"].ToDouble();
                    pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ);
                    nfe.pag.Add(pag);
                }
                else
                {
                    // Reached when at most one of cash and change is positive, so at most one of
                    // the two blocks below adds an entry.
                    if (dRowVd["vlr_dinh"].ToDouble() > 0)
                    {
                        pag pag = new pag();
                        pag.tPag = enumFormaPagamento.Dinheiro;
                        // The cash amount goes through CalcularValorTagPagamento, which may
                        // replace it with the ICMS total or a remainder and advance vNF_XML.
                        pag.vPag = CalcularValorTagPagamento(quantidadeFormaPagamentoVenda, dRowVd["vlr_dinh"].ToDouble(), ref vNF_XML);
                        pag.indPag = enumTipoPagamento.ALVISTA;
                        pag.vTroco = dRowVd["vlr_troco"].ToDouble();
                        pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ);
                        nfe.pag.Add(pag);
                    }
                    // Change is positive here only when cash is zero or negative, so the ternary
                    // below always yields vPag 0 and the entry mainly carries vTroco; this amount
                    // bypasses CalcularValorTagPagamento and leaves vNF_XML unchanged.
                    if (dRowVd["vlr_troco"].ToDouble() > 0)
                    {
                        pag pag = new pag();
                        pag.tPag = enumFormaPagamento.Dinheiro;
                        pag.vPag = dRowVd["vlr_dinh"].ToDouble() < 0 ? 0 : dRowVd["vlr_dinh"].ToDouble();
                        pag.indPag = enumTipoPagamento.ALVISTA;
                        pag.vTroco = dRowVd["vlr_troco"].ToDouble();
                        pag.ConfigurarTagsParaEnvioXmlSefaz(ENVIAR_DATA_PAG_XML_SEFAZ);
                        nfe.pag.Add(pag);
                    }
                }
            }
            else
            {
                // For MFE the raw cash value is used directly and vNF_XML is not advanced, so
                // later adders see no cash share in the running total.
                if (dRowVd["vlr_dinh"].ToDouble() > 0)
                {
                    pag pag = new pag();
                    pag.tPag = enumFormaPagamento.Dinheiro;
                    pag.vPag = dRowVd["vlr_dinh"].ToDouble();
                    nfe.pag.Add(pag);
                }
            }
        }

        /// <summary>
        /// Returns the amount to write in vPag. With conjugated issuance, or with no ISSQN item, it
        /// is the amount passed in; otherwise the payments must add up to nfeTotalICMSNaoConjugada.
        /// Trace with a total of 100 and two methods: the first call sees vNF_XML 0, returns its
        /// own amount (say 60) and sets vNF_XML to 60; the second sees 60 &lt; 100, returns 40 and
        /// sets vNF_XML to 100; a third call would match no branch and return 0.
        /// </summary>
        private double CalcularValorTagPagamento(int quantidadeFormaPagamentoVenda, double valorPagamento , ref double vNF_XML)
        {
            double valorDigitado = 0;
            // The condition reduces to "conjugated or no ISSQN item"; only non-conjugated sales
            // with ISSQN items reach the splitting logic.
            if (EMISSAO_NFC_E_CONJUGADA || (!EMISSAO_NFC_E_CONJUGADA && !itemISSQN))
            {
                valorDigitado = valorPagamento;
            }
            else
            {
                if (quantidadeFormaPagamentoVenda == 1)
                {
                    // With a single payment method that method takes the whole ICMS total,
                    // whatever amount was paid, and vNF_XML is not touched.
                    valorDigitado = nfeTotalICMSNaoConjugada;
                }
                else if (vNF_XML > 0 && vNF_XML < nfeTotalICMSNaoConjugada)
                {
                    // Later methods receive only the remainder up to the total, which closes the
                    // running total exactly at nfeTotalICMSNaoConjugada.
                    valorDigitado = nfeTotalICMSNaoConjugada - vNF_XML;
                    vNF_XML = vNF_XML + valorDigitado;
                }
                else if (vNF_XML == 0 && nfeTotalICMSNaoConjugada > 0 )
                {
                    // The first method to arrive keeps its own amount, even if that exceeds the
                    // total; in that case vNF_XML ends above the total and every later call
                    // returns 0.
                    valorDigitado = valorPagamento;
                    vNF_XML = vNF_XML + valorDigitado;
                }
            }

            return valorDigitado;
        }
     
        /// <summary>
        /// Returns true once the current time has reached the date in ENVIA_NOVOS_MEIOS_PAGTO,
        /// which tells the adders to use the newer payment codes; the result is forced to false for
        /// an SP emitter in system contingency.
        /// </summary>
        private bool VerificarEnvioNovosMeiosPagamento(NFe nfe)
        {
            try
            {
                DateTime dataNovoMeioPagamento = Convert.ToDateTime(clsParametros.ENVIA_NOVOS_MEIOS_PAGTO);

                bool enviaNovoMeioPagamento = DateTime.Now >= dataNovoMeioPagamento;

                // The SP check reads the emitter's UF from the NFe being built, so the emitter
                // address must already be filled before PreenchePagamentos runs.
                bool contingenciaSistemaSP = nfe.emit.enderEmit.UF == "SP" && clsObjetos.EmitirContigenciaSistema;

                if (contingenciaSistemaSP)
                {
                    enviaNovoMeioPagamento = false;
                }

                return enviaNovoMeioPagamento;
            }
            catch (Exception ex)
            {
                // A parameter that fails to convert to a date is logged and treated as "send the
                // new codes", so issuing continues instead of failing.
                clsFuncoes.LogSistema("Parâmetro ENVIA_NOVOS_MEIOS_PAGTO está configurado errado. " + ex.Message);
                return true;
            }
        }
        /// <summary>
        /// Preenche o a lista de pagamentos das NFe.
        /// </summary>
        /// <param name="NFe"></param>
        /// <param name="dsVenda"></param>
        public bool PreenchePagamentos(ref NFe NFe, DataSet dsVenda)
        {
            try
            {
                // Only the first row of the first table is read; an empty dataset throws here and
                // the method returns false through the catch.
                DataRow rowVd = dsVenda.Tables[0].Rows[0];
                // Evaluated once per call and passed unchanged to every adder that distinguishes
                // old and new payment codes.
                bool enviaNovoMeioPagamento = VerificarEnvioNovosMeiosPagamento(NFe);

                // This count drives the single-method branch of CalcularValorTagPagamento, so it
                // must be computed before any adder runs.
                int quantidadeFormaPagamentoVenda = QuantidadeFormaPagamentoXML(rowVd);

                // Running total shared by reference with every adder; because the first method
                // that arrives in non-conjugated mode keeps its amount and later ones get only the
                // remainder, changing the call order below changes the vPag values.
                var vNF_XML = 0d;

                // Cash is added first, so in non-conjugated splitting it claims its share of the
                // ICMS total before cheque, credit, agreement, tickets, NCC, cards and PBM.
                AdicionarPagamentoDinheiro(NFe, rowVd, quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoCheque(NFe, rowVd, quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoCrediario(NFe, rowVd, enviaNovoMeioPagamento , quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoConvenioEhDuplicata(NFe, rowVd, enviaNovoMeioPagamento , quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoTickets(NFe, rowVd, enviaNovoMeioPagamento , quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoNCC(NFe, rowVd, quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoCartaoBeltaro(NFe, rowVd, quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoConvenioPBM(NFe, rowVd, enviaNovoMeioPagamento , quantidadeFormaPagamentoVenda , ref vNF_XML);

                AdicionarPagamentoCartao(NFe, rowVd, enviaNovoMeioPagamento , quantidadeFormaPagamentoVenda , ref vNF_XML);

                // Returns true even when no payment column was positive and NFe.pag received no
                // entry.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining adders, but entries already added to NFe.pag
                // stay there; the caller only sees false.
                clsFuncoes.LogSistema("Erro ao preencher pagamentos. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Counts how many of the eleven payment columns hold text that parses to a positive
        /// number; DBNull turns into an empty string, fails TryParse and is not counted. A missing
        /// column throws, which is logged and gives 0, so the single-method branch of
        /// CalcularValorTagPagamento can never apply.
        /// </summary>
        private int QuantidadeFormaPagamentoXML(DataRow rowVd)
        {
            try
            {

                return new[]
                {
                    "vlr_dinh",
                    "vlr_chqs",
                    "vlr_crediario",
                    "vlr_conv",
                    "vlr_dup",
                    "vlr_tickets",
                    "vlr_ncc",
                    "vlr_cartoes_beltaro",
                    "vlr_conv_pbm",
                    "vlr_outras",
                    "vlr_cartao"
                }.Count(columnName =>
                    rowVd[columnName] != null &&
                    double.TryParse(rowVd[columnName].ToString(), out var value) && value > 0);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}");
                clsFuncoes.LogSistema(ex.ToString());

                return 0;
            }
        }

        /// <summary>
        /// Finds the CNPJ of the card network's client record for one TEF transaction of a sale.
        /// For POS transactions (TRN_POS = 1) the administrator is matched by code; otherwise its
        /// usual name must contain, case-insensitively, the first four characters of the TEF brand.
        /// In both cases the installment count must equal the administrator's PARC.
        /// </summary>
        private string ObtemCNPJRedeCartao(long codigoVenda, int cdTrasacaoTef)
        {
            #region SQL
            StringBuilder _strSQL = new StringBuilder();
            DataSet _dsCNPJ = new DataSet();
            string _strBandeiraParcelado = string.Empty;
            string _strBandeiraAvista = string.Empty;

            _strSQL.Append(" SELECT DISTINCT CLI.CGC_CPF AS CNPJ_REDE");
            _strSQL.Append("  FROM PDV_VD_TEF TEF ");
            _strSQL.Append(" \tINNER JOIN RC_ADM_CARTAO ADM ON ");
            _strSQL.Append(" \t\tADM.CD_EMP = TEF.CD_EMP ");
            _strSQL.Append("      AND CASE WHEN TEF.TRN_POS = 1 ");
            _strSQL.Append("  THEN ");
            _strSQL.Append("      (TEF.CD_ADM_CARTAO = ADM.CD_ADM_CARTAO) ");
            _strSQL.Append("  ELSE ");
            _strSQL.Append("(ADM.NM_USUAL ILIKE CONCAT('%',SUBSTRING(TEF.DS_BANDEIRA FROM 1 FOR 4),'%'))");
            _strSQL.Append("  END ");
            _strSQL.Append(" \t\tAND ADM.PARC = TEF.QT_PARC ");
            _strSQL.Append(" \tINNER JOIN RC_ADM_CARTAO_RC_CLI ADM_CLI ON ");
            _strSQL.Append(" \t\tADM.CD_EMP = ADM_CLI.CD_EMP ");
            _strSQL.Append(" \t\tAND ADM.CD_ADM_CARTAO = ADM_CLI.CD_ADM_CARTAO ");
            _strSQL.Append(" \tINNER JOIN  RC_CLI CLI ON ");
            _strSQL.Append(" \t\tADM.CD_EMP = CLI.CD_EMP AND ");
            _strSQL.Append(" \t\tADM_CLI.CD_CLI = CLI.CD_CLI ");
            // Sale code and TEF transaction code narrow the TEF rows to a single transaction.
            _strSQL.Append("  WHERE TEF.CD_VD = " + codigoVenda.ToString());
            _strSQL.Append("  AND TEF.CD_TRN_TEF = " + cdTrasacaoTef.ToString());

            // When getReg returns false, fourteen zeros are returned instead of a CNPJ.
            if (!_CnDB.getReg(ref _dsCNPJ, _strSQL, 1))
            {
                return "00000000000000";
            }

            // If DISTINCT still yields several CNPJs, only the first row is used.
            return _dsCNPJ.Tables[0].Rows[0]["cnpj_rede"].ToString().Trim();
            #endregion SQL
        }

        /// <summary>
        /// Same join as ObtemCNPJRedeCartao plus the administrator's configuration for the current
        /// branch, returning CNPJ_RECEB. A matched row with a null receiver yields an empty string
        /// through COALESCE, while a failed query yields the branch's own CNPJ.
        /// </summary>
        private string ObtemCNPJReceb(long codigoVenda, int cdTrasacaoTef)
        {
            #region SQL
            StringBuilder _strSQL = new StringBuilder();
            DataSet _dsCNPJ = new DataSet();
            string _strBandeiraParcelado = string.Empty;
            string _strBandeiraAvista = string.Empty;

            _strSQL.Append(" SELECT DISTINCT CLI.CGC_CPF AS CNPJ_REDE, COALESCE(ADM_PRC_FILIAL.CNPJ_RECEB, '') AS CNPJ_RECEB");
            _strSQL.Append("  FROM PDV_VD_TEF TEF ");
            _strSQL.Append(" \tINNER JOIN RC_ADM_CARTAO ADM ON ");
            _strSQL.Append(" \t\tADM.CD_EMP = TEF.CD_EMP ");
            _strSQL.Append("      AND CASE WHEN TEF.TRN_POS = 1 ");
            _strSQL.Append("  THEN ");
            _strSQL.Append("      (TEF.CD_ADM_CARTAO = ADM.CD_ADM_CARTAO) ");
            _strSQL.Append("  ELSE ");
            _strSQL.Append("(ADM.NM_USUAL ILIKE CONCAT('%',SUBSTRING(TEF.DS_BANDEIRA FROM 1 FOR 4),'%'))");
            _strSQL.Append("  END ");
            _strSQL.Append(" \t\tAND ADM.PARC = TEF.QT_PARC ");
            _strSQL.Append(" \tINNER JOIN RC_ADM_CARTAO_RC_CLI ADM_CLI ON ");
            _strSQL.Append(" \t\tADM.CD_EMP = ADM_CLI.CD_EMP ");
            _strSQL.Append(" \t\tAND ADM.CD_ADM_CARTAO = ADM_CLI.CD_ADM_CARTAO ");
            _strSQL.Append(" \tINNER JOIN  RC_CLI CLI ON ");
            _strSQL.Append(" \t\tADM.CD_EMP = CLI.CD_EMP AND ");
            _strSQL.Append(" \t\tADM_CLI.CD_CLI = CLI.CD_CLI ");
            _strSQL.Append(" \tINNER JOIN RC_ADM_CARTAO_CONFIG_PRC_FILIAL ADM_PRC_FILIAL ON ");
            _strSQL.Append(" \t\tADM_PRC_FILIAL.CD_EMP = ADM_CLI.CD_EMP ");
            _strSQL.Append(" \t\tAND ADM_PRC_FILIAL.CD_ADM_CARTAO = ADM_CLI.CD_ADM_CARTAO ");
            _strSQL.Append(" \t\tAND ADM_PRC_FILIAL.CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
            _strSQL.Append("  WHERE TEF.CD_VD = " + codigoVenda.ToString());
            _strSQL.Append("  AND TEF.CD_TRN_TEF = " + cdTrasacaoTef.ToString());

            if (!_CnDB.getReg(ref _dsCNPJ, _strSQL, 1))
            {
                return clsObjetos.Filial.cgc;
            }

            return _dsCNPJ.Tables[0].Rows[0]["cnpj_receb"].ToString().Trim();
            #endregion SQL
        }

        /// <summary>
        /// Combines both lookups into one CnpjsNTs. Both values pass through LimpaNumeros, and any
        /// exception returns fourteen zeros for the network and the branch CNPJ for the receiver.
        /// </summary>
        private CnpjsNTs ObtemCNPJRedeCartaoECNPJReceb(long codigoVenda, int cdTrasacaoTef)
        {
            try
            {
                string CNPJRede = ObtemCNPJRedeCartao(codigoVenda, cdTrasacaoTef);
                string CNPJReceb = string.Empty;

                // The length check runs on the raw text, before LimpaNumeros, so a punctuated CNPJ
                // passes it and is then stripped to digits.
                if (string.IsNullOrEmpty(CNPJRede) || CNPJRede.Length < 14)
                {
                    CNPJRede = "00000000000000";
                }

                // When the flag is off, CNPJReceb stays empty and the returned object carries
                // LimpaNumeros of an empty string.
                if (ENVIAR_CNPJ_RECEB_ID_TERM_PAG_XML_SEFAZ)
                {
                    CNPJReceb = ObtemCNPJReceb(codigoVenda, cdTrasacaoTef);

                    if (string.IsNullOrEmpty(CNPJReceb) || CNPJReceb.Length < 14)
                    {
                        CNPJReceb = clsObjetos.Filial.cgc;
                    }
                }

                return new CnpjsNTs { CNPJRede = clsFuncoes.LimpaNumeros(CNPJRede), CNPJReceb = clsFuncoes.LimpaNumeros(CNPJReceb) };
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}");
                clsFuncoes.LogSistema(ex.StackTrace);

                return new CnpjsNTs { CNPJRede = "00000000000000", CNPJReceb = clsObjetos.Filial.cgc };
            }
        }

        /// <summary>
        /// Monta o texto de observações impresso no comprovante da NFC-e.
        /// </summary>
        /// <param name="_lngCdVd">Código da venda a vista/nfc-e</param>
        /// <returns>Texto com as observações do comprovante</returns>
        private string GetObservacoesNFCe(long _lngCdVd)
        {
            #region SQL
            #region Vendedores
            // Receipt text is accumulated line by line in _strInfoComprovante; the order of the
            // regions below is the print order.
            StringBuilder _strInfoComprovante = new StringBuilder();
            StringBuilder _strSQL = new StringBuilder();
            StringBuilder _strSQLTotal = new StringBuilder();
            DataSet _dsVendedores = new DataSet();
            DataSet _dsVendaTotais = new DataSet();
            DataSet _dsBuscaEstadoPorCDCID = new DataSet();
            DataSet _dsOrcamento = new DataSet();
            PersistenciaDB.Usuario _usuario = new PDVNFCe.PersistenciaDB.Usuario(_CnDB);
            PersistenciaDB.Cliente _cliente = new PDVNFCe.PersistenciaDB.Cliente(_CnDB);
            #endregion Vendedores

            #region Variáveis
            string _strNomeVendedores = String.Empty;
            string _strNomeCliente = String.Empty;
            string _strNomeComprador = String.Empty;
            string _strCPF = String.Empty;
            string _strData = String.Empty;
            string _strValorTotalVenda = String.Empty;
            string _strNumeroECF = String.Empty;
            string _strCOO = String.Empty;
            string _strMensagemCupomMania = String.Empty;
            string _strTextoRodape = String.Empty;
            string _strNR_AIDF_E = String.Empty;
            string _strNR_PROCESSO_AIDF_E = String.Empty;
            string _strEconomia = String.Empty;
            string _strNsuConvenio = String.Empty;
            string _strNrCartaoMarka = String.Empty;
            string _strMsgIsencaoFarmPopular = String.Empty;
            bool _boTrocaPontoFidel = false;
            double _dbValorDescontoTotal = 0.0,
                _dbPontosFidel = 0.0,
                _dbValorDescontoItem = 0.0;
            #endregion Variáveis
            #endregion SQL

            #region Vendedores
            // Distinct seller codes across the sale's items, used for the "Vendedor" line.
            _strSQL.Append(" SELECT DISTINCT pdv_vd_it.cd_vend");
            _strSQL.Append(" FROM pdv_vd_it");
            _strSQL.Append(" WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp);
            _strSQL.Append("     AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial);
            _strSQL.Append("     AND pdv_vd_it.cd_vd = " + _lngCdVd);
            #endregion Vendedores

            #region Totais
            // One grouped row per sale: the sale discount, item discounts and offer discounts,
            // loyalty points (base plus additional) and vlr_lit_it, the item net value per loyalty
            // point rounded to 4 places, which is 0 when no points were earned.
            _strSQLTotal.Append(" SELECT vd_troca_fidel, vlr_desc, nm_cli, nm_comprador, dt_vd,vlr_liq_vd, COALESCE(sum(pdv_vd_it.vl_desc_oferta),0) as vl_desc_oferta,");
            _strSQLTotal.Append(" resp_imp_dados_consumidor,cgc_cpf,nr_ecf, nr_orc, nsu_conv_ext, nr_cartao_marka, COALESCE(sum(pdv_vd_it.vlr_desc_it),0) as vlr_desc_it,");
            _strSQLTotal.Append(" CASE WHEN sum(pdv_vd_it.qtde_ponto_fidel) > 0 THEN round(COALESCE(sum(pdv_vd_it.vlr_liq_it) / sum(pdv_vd_it.qtde_ponto_fidel),0),4) ELSE 0 END as vlr_lit_it, vlr_troco, ");
            _strSQLTotal.Append(" COALESCE(sum(pdv_vd_it.qtde_ponto_fidel),0) as vlr_pontos_fidel , sum(pdv_vd_it.qtde_pontos_fidel_adicional) as pontos_adicional, obs_isencao_icms_farm_popular");
            _strSQLTotal.Append(" FROM pdv_vd");
            _strSQLTotal.Append("     INNER JOIN pdv_vd_it");
            _strSQLTotal.Append("         ON pdv_vd.cd_emp = pdv_vd_it.cd_emp");
            _strSQLTotal.Append("         AND pdv_vd.cd_filial = pdv_vd_it.cd_filial");
            _strSQLTotal.Append("         AND pdv_vd.cd_vd = pdv_vd_it.cd_vd");
            _strSQLTotal.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp);
            _strSQLTotal.Append("     AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial);
            _strSQLTotal.Append("     AND pdv_vd.cd_vd = " + _lngCdVd);
            _strSQLTotal.Append(" GROUP BY vd_troca_fidel,vlr_liq_vd, vlr_desc, nm_cli, nm_comprador, dt_vd, nr_ecf, nr_orc, nsu_conv_ext, nr_cartao_marka, vlr_troco, resp_imp_dados_consumidor, cgc_cpf, obs_isencao_icms_farm_popular");
            #endregion Totais

            #region Busca Dados CID
            StringBuilder _strSQLBuscaUFPorCDCID = new StringBuilder();
            // A city with no UF yields 'NA', so the MG comparison below simply fails for it.
            _strSQLBuscaUFPorCDCID.Append(" SELECT COALESCE(uf,'NA') as uf");
            _strSQLBuscaUFPorCDCID.Append(" FROM glb_cid");
            _strSQLBuscaUFPorCDCID.Append(" WHERE glb_cid.cd_cid = " + clsObjetos.Filial.cd_cid);
            #endregion Busca Dados CID

            // In contingency resend, getReg is called with 0 instead of 1; a failed lookup throws
            // out of this method, since nothing here catches it.
            if (!_CnDB.getReg(ref _dsVendaTotais, _strSQLTotal, booReenvContingencia ? 0 : 1)) { throw new Exception("Não foi possível encontrar a venda."); }
            if (!_CnDB.getReg(ref _dsVendedores, _strSQL, booReenvContingencia ? 0 : 1)) { throw new Exception("Não foi possível encontrar a venda."); }

            //Vendedores
            foreach (DataRow _drVendedor in _dsVendedores.Tables[0].Rows)
            {
                // Each seller code is zero-padded to three digits and followed by a slash; e.g.
                // codes 5 and 12 give "005/012/".
                _strNomeVendedores += _drVendedor["cd_vend"].ToLong().Formatar("000") + "/";
            }
            // Drops the trailing slash, turning "005/012/" into "005/012".
            _strNomeVendedores = _strNomeVendedores.Left(_strNomeVendedores.Length - 1);

            //Totais
            DataRow drVendaTotais = _dsVendaTotais.Tables[0].Rows[0];
            _strNsuConvenio = drVendaTotais["nsu_conv_ext"].ToString();
            _boTrocaPontoFidel = drVendaTotais["vd_troca_fidel"].ToBool();
            _strNrCartaoMarka = drVendaTotais["nr_cartao_marka"].ToString();
            // Despite its name, this holds vlr_lit_it rounded to 2 places; it is printed later as
            // the sale value or points for non-Marka loyalty cards.
            _dbValorDescontoItem = Math.Round(drVendaTotais["vlr_lit_it"].ToDouble(), 2);
            _dbPontosFidel = Math.Round(drVendaTotais["vlr_pontos_fidel"].ToDouble() + drVendaTotais["pontos_adicional"].ToDouble(), 2);
            // Savings shown on the receipt are the sale discount plus the item discounts plus the
            // offer discounts.
            _dbValorDescontoTotal = drVendaTotais["vlr_desc"].ToDouble() + drVendaTotais["vlr_desc_it"].ToDouble() + drVendaTotais["vl_desc_oferta"].ToDouble();

            // A linked quote prints as "PV" plus a ten-digit number, e.g. 123 gives PV0000000123.
            if (drVendaTotais["nr_orc"].ToLong() > 0)
                _strInfoComprovante.AppendLine("PV" + drVendaTotais["nr_orc"].ToLong().Formatar("0000000000"));

            #region Comprador/Nome cliente
            if (IMP_NOM_CLI_COMPRADOR_CUPOM)
            {
                //Pega as infomações pelo orçamento caso exista, senão pela venda
                if (drVendaTotais["nr_orc"].ToLong() > 0)
                {
                    _strSQLTotal.Clear();
                    // Names come from the quote when it exists and is found, and from the sale row
                    // otherwise.
                    _strSQLTotal.AppendLine(" SELECT est_orc.nm_cli, est_orc.nm_comprador");
                    _strSQLTotal.AppendLine(" FROM est_orc");
                    _strSQLTotal.AppendLine(" WHERE est_orc.cd_emp = " + clsObjetos.intCdEmp);
                    _strSQLTotal.AppendLine(" AND est_orc.cd_filial = " + clsObjetos.intCdFilial);
                    _strSQLTotal.AppendLine(" AND est_orc.cd_orc = " + drVendaTotais["nr_orc"].ToLong());
                    if (_CnDB.getReg(ref _dsOrcamento, _strSQLTotal, booReenvContingencia ? 0 : 1))
                    {
                        _strNomeCliente = _dsOrcamento.Tables[0].Rows[0]["nm_cli"].ToString().RemoverCharEspecial();
                        _strNomeComprador = _dsOrcamento.Tables[0].Rows[0]["nm_comprador"].ToString();
                    }
                    else
                    {
                        _strNomeCliente = drVendaTotais["nm_cli"].ToString().RemoverCharEspecial(); ;
                        _strNomeComprador = drVendaTotais["nm_comprador"].ToString();
                    }
                }
                else
                {
                    _strNomeCliente = drVendaTotais["nm_cli"].ToString().RemoverCharEspecial(); ;
                    _strNomeComprador = drVendaTotais["nm_comprador"].ToString();
                }

                //Monta a impressão
                if (_strNomeCliente != "" && _strNomeComprador != "")
                {
                    // Only the first 40 characters are compared: if they differ the buyer is
                    // printed, if they match only the client is printed, never both.
                    if (_strNomeCliente.Left(40) != _strNomeComprador.Left(40))
                        _strInfoComprovante.AppendLine("Comprador: " + _strNomeComprador);
                    else
                        _strInfoComprovante.AppendLine("Cliente: " + _strNomeCliente);
                }
                else
                {
                    // With a single name available, that name is printed with its matching label;
                    // with neither, no line is added.
                    if (_strNomeCliente != "")
                        _strInfoComprovante.AppendLine("Cliente: " + _strNomeCliente);
                    else if (_strNomeComprador != "")
                        _strInfoComprovante.AppendLine("Comprador: " + _strNomeComprador);
                }
            }
            #endregion Comprador/Nome cliente

            #region Informa/Cupom Mania
            //Busca UF por CD_CID
            if (!_CnDB.getReg(ref _dsBuscaEstadoPorCDCID, _strSQLBuscaUFPorCDCID, booReenvContingencia ? 0 : 1))
                throw new Exception("Não foi possível encontrar dados da filial.");

            //Minas Legal
            if (EMITE_INFORMACAO_MINAS_LEGAL || _dsBuscaEstadoPorCDCID.Tables[0].Rows[0]["uf"].ToString().ToUpper() == "MG")
            {
                // Printed when the flag is on or the branch city is in MG, and this takes
                // precedence over Cupom Mania. _strNomeCliente is reused to hold the branch CNPJ
                // digits, giving "MINAS LEGAL: <cnpj> <ddMMyyyy> <net total>".
                _strNomeCliente = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);
                _strData = drVendaTotais["dt_vd"].FormatarData("ddMMyyyy");
                _strValorTotalVenda = drVendaTotais["vlr_liq_vd"].ToDouble().Formatar();
                _strInfoComprovante.AppendLine($"MINAS LEGAL: {_strNomeCliente} {_strData} {_strValorTotalVenda}");
            }
            //Cupom Mania
            else if (EMITE_INFORMACAO_CUPOM_MANIA)
            {
                // The SMS code joins the first 8 digits of the branch state registration, the sale
                // date as ddMMyy, nr_ecf padded to six digits and the register number padded to
                // three digits.
                _strCPF = clsFuncoes.LimpaNumeros(clsObjetos.Filial.insc_est).Left(8);
                _strData = drVendaTotais["dt_vd"].FormatarData("ddMMyy");
                _strCOO = drVendaTotais["nr_ecf"].ToLong().Formatar("000000");
                _strNumeroECF = clsObjetos.intNrCaixa.Formatar("000");
                _strInfoComprovante.AppendLine("CUPOM MANIA, CONCORRA A PREMIOS");
                _strInfoComprovante.AppendLine($"ENVIE SMS P/ 6789: {_strCPF}{_strData}{_strCOO}{_strNumeroECF}");
            }

            // AIDF-e lines are printed only when at least one value is non-empty; if only the
            // process number is set, the message starts with a newline.
            _strNR_AIDF_E = NR_AIDF_E.Trim();
            _strNR_PROCESSO_AIDF_E = NR_PROCESSO_AIDF_E.Trim();
            if (_strNR_AIDF_E.Length > 0) _strMensagemCupomMania = "Numero da AIDF-e: " + _strNR_AIDF_E;
            if (_strNR_PROCESSO_AIDF_E.Length > 0) _strMensagemCupomMania += "\nNumero do Processo: " + _strNR_PROCESSO_AIDF_E;
            if (_strMensagemCupomMania.Length > 0) _strInfoComprovante.AppendLine(_strMensagemCupomMania);
            #endregion Informa/Cupom Mania

            #region Economia
            // Savings are shown only for a positive total discount and never on a loyalty
            // redemption sale.
            if (_dbValorDescontoTotal > 0 && !_boTrocaPontoFidel)
            {
                _strEconomia = "VOCE ECONOMIZOU R$ " + _dbValorDescontoTotal.Formatar();
                _strInfoComprovante.AppendLine(_strEconomia);
            }
            #endregion Economia

            #region Info
            if (PDVNFCe.Objetos.clsParametros.LAYOUT_IMPRESSAO_NFCE)
            {
                // With this layout the operator name is cut to 16 characters and added with Append
                // plus a space, so the "Vendedor" line continues on the same printed line.
                _strInfoComprovante.Append("Atendido por: " + _usuario.GetNomeOperador(PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu, 1).Left(16) + " ");
            }
            else
            {
                // Otherwise the whole "Atendido por" line is cut to the printer's column count and
                // ends with a line break.
                _strInfoComprovante.AppendLine(("Atendido por: " + _usuario.GetNomeOperador(PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu, 1)).Left(PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora()));
            }
            _strInfoComprovante.AppendLine("Vendedor: " + _strNomeVendedores);
            // The PBM NSU is printed only when its text converts to a positive number.
            if (_strNsuConvenio.ToLong() > 0)
                _strInfoComprovante.AppendLine("NSU PBM: " + _strNsuConvenio);
            #endregion Info
            
            #region Programa de Fidelidade

            //NetPoints
            if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.NetPoints)
            {
                _strInfoComprovante.AppendLine("Cnpj NetPoints: 13.334.051/0001-00");
            }

            // Card lines are printed only when the flag is on, a card number exists and the sale
            // is not a redemption. Marka prints the stored total balance; other integrations label
            // the value "R$ da Venda" when TP_CONTROLE_FIDEL is set and "Pontuação da Venda"
            // otherwise.
            if (IMP_NRCARTAO_FIDEL)
            {
                if (_strNrCartaoMarka != String.Empty)
                {
                    //Marka Pontua.
                    if (!_boTrocaPontoFidel)
                    {
                        if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Marka)
                        {
                            _strInfoComprovante.AppendLine("Saldo D.A: " + PDVNFCe.Objetos.clsObjetos.strPontosTotalFidel);
                            _strInfoComprovante.AppendLine("Cartão.:  " + _strNrCartaoMarka);
                        }
                        else
                        {
                            if (TP_CONTROLE_FIDEL)
                            {
                                _strInfoComprovante.AppendLine("Cartão Fidel.: " + _strNrCartaoMarka);

                                if (PONTO_SEM_FRACAO)
                                {
                                    // Without fractions the value is floored and padded to three
                                    // digits, e.g. 12.7 prints as 012.
                                    _strInfoComprovante.AppendLine("R$ da Venda: " + Math.Floor(_dbValorDescontoItem).Formatar("000"));
                                }
                                else
                                {
                                    _strInfoComprovante.AppendLine("R$ da Venda: " + _dbValorDescontoItem.Formatar());
                                }
                            }
                            else
                            {
                                _strInfoComprovante.AppendLine("Cartão Fidel.: " + _strNrCartaoMarka);

                                if (PONTO_SEM_FRACAO)
                                {
                                    _strInfoComprovante.AppendLine("Pontuação da Venda: " + Math.Floor(_dbValorDescontoItem).Formatar("000"));
                                }
                                else
                                {
                                    _strInfoComprovante.AppendLine("Pontuação da Venda: " + _dbValorDescontoItem.Formatar());
                                }
                            }
                        }
                    }
                }
            }

            //Dotz Pontua.
            if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Dotz)
            {
                // For Dotz, a sale with a card prints the points earned and a sale without a card
                // prints the points missed; redemption sales print neither, and TP_CONTROLE_FIDEL
                // only changes the spacing of the text.
                if (_strNrCartaoMarka != String.Empty)
                {
                    _strInfoComprovante.AppendLine("Cartao Fidel.: " + _strNrCartaoMarka);

                    if (!_boTrocaPontoFidel)
                    {
                        if (TP_CONTROLE_FIDEL)
                        {
                            _strInfoComprovante.AppendLine("Voce ganhou : " + _dbPontosFidel.Formatar() + " DOTZ.");
                        }
                        else
                        {
                            _strInfoComprovante.AppendLine("Voce ganhou " + _dbPontosFidel.Formatar() + " DOTZ.");
                        }
                    }
                }
                else
                {
                    if (!_boTrocaPontoFidel)
                    {
                        if (TP_CONTROLE_FIDEL)
                        {
                            _strInfoComprovante.AppendLine("Voce deixou de ganhar : " + _dbPontosFidel.Formatar() + " DOTZ.");
                        }
                        else
                        {
                            _strInfoComprovante.AppendLine("Voce deixou de ganhar :  " + _dbPontosFidel.Formatar() + " DOTZ.");
                        }
                    }
                }
            }
            #endregion Programa de Fidelidade
            
            #region Observação da Isenção do ICMS
            // The exemption note is appended when present; in the long branch, Left of the column
            // count plus Right of the remaining length rejoin to the full text, so the note is
            // appended whole in both cases.
            if(!string.IsNullOrEmpty(_dsVendaTotais.Tables[0].Rows[0]["obs_isencao_icms_farm_popular"].ToString()))
            {
                if (_dsVendaTotais.Tables[0].Rows[0]["obs_isencao_icms_farm_popular"].ToString().Length < PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora())
                {
                    _strMsgIsencaoFarmPopular = _dsVendaTotais.Tables[0].Rows[0]["obs_isencao_icms_farm_popular"].ToString();
                }
                else
                {
                    _strMsgIsencaoFarmPopular = _dsVendaTotais.Tables[0].Rows[0]["obs_isencao_icms_farm_popular"].ToString().Left(PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora());
                    _strMsgIsencaoFarmPopular += _dsVendaTotais.Tables[0].Rows[0]["obs_isencao_icms_farm_popular"].ToString().Right(_dsVendaTotais.Tables[0].Rows[0]["obs_isencao_icms_farm_popular"].ToString().Length - PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora());
                }

                _strInfoComprovante.AppendLine(_strMsgIsencaoFarmPopular);
            }
            #endregion

            #region Msgs Emp

            // The footer is appended only when GetMensagensFinalCupom returns non-empty text.
            _strTextoRodape = GetMensagensFinalCupom();

            if (_strTextoRodape != "") _strInfoComprovante.AppendLine(GetMensagensFinalCupom());

            #endregion Msgs Emp

            return _strInfoComprovante.ToString();
        }

        /// <summary>
        /// Monta o rodapé do cupom
        /// </summary>
        /// <returns>Texto com as mensagens do cupom</returns>
        private string GetMensagensFinalCupom()
        {
            // Builds the footer from the final message and then the PROCON message, both trimmed,
            // using the printer's column count. A final message shorter than the width gets one
            // trailing newline; a longer one is split into the first width characters, a newline,
            // the rest and a newline, e.g. width 48 and 60 characters give 48 + newline + 12 +
            // newline.
            string _strMsg = MSG_FINAL_CUPOM.Trim();
            string _strMsgProcon = MSG_PROCON.Trim();
            string _strTextoRodape = string.Empty;

            if (_strMsg != "")
            {
                if (_strMsg.Length < PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora())
                {
                    _strTextoRodape += _strMsg + "\n";
                }
                else
                {
                    _strTextoRodape += _strMsg.Left(PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora());
                    _strTextoRodape += "\n" + _strMsg.Right(_strMsg.Length - PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora()) + "\n";
                }
            }

            if (_strMsgProcon != "")
            {
                // The PROCON message gets no newline: its two pieces are concatenated directly and
                // nothing follows, so the footer ends without a line break.
                if (_strMsgProcon.Length < PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora())
                {
                    _strTextoRodape += _strMsgProcon;
                }
                else
                {
                    _strTextoRodape += _strMsgProcon.Left(PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora());
                    _strTextoRodape += _strMsgProcon.Right(_strMsgProcon.Length - PDVNFCe.Objetos.clsObjetos.iECNF.getQtdeColImpressora());
                }
            }

            return _strTextoRodape;
        }
        #endregion funções relacionadas a emissão e impressão da NFC-e
    }
}
