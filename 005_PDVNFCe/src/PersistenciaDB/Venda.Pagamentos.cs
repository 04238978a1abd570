using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Pagamentos da venda atual (cheques, convênio, vales compra, NCC, crediário, cartões) e
    /// seus comprovantes. Cada pagamento gravado soma a sua tabela no total da PDV_VD.
    /// </summary>
    public partial class Venda
    {
        #region :: Atributos ::

        /// <summary>
        /// The caller fills these before calling AdicionaCheque, AdicionaValeCompra or AdicionaNCC.
        /// DadosVendaCheque is passed by ref, so values set during the write come back in it.
        /// </summary>
        public PDV_VD_CHQS DadosVendaCheque;
        public PDV_VD_RC_CLI_FIDELI_VALE_COMPRA DadosVendaVlCompra;
        public PDV_VD_NCC DadosVendaNCC;

        #endregion

        #region :: Propriedades ::

        /// <summary>
        /// Forma de pagamento cadastrada com moeda crediário ou convênio (0 se não há).
        /// </summary>
        public static long CodFormaDePagEhCredConv
        {
            get
            {
                DataSet ds = new DataSet();
                StringBuilder strSql = new StringBuilder();

                // With several matching payment methods the lowest code wins; COALESCE turns
                // "none" into 0.
                strSql.Append(" SELECT COALESCE(MIN(cd_frm_pgto), 0) AS cd_frm_pgto FROM est_forma_pgto_moeda");
                strSql.Append(" WHERE cd_emp = @cd_emp AND cd_tp_moeda IN (@conv, @cred)");
                NpgsqlParameter[] parametros =
                {
                    new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                    new NpgsqlParameter("conv", (int)enumTpFormaPgto.TpFormaPgtoConvenio),
                    new NpgsqlParameter("cred", (int)enumTpFormaPgto.TpFormaPgtoCrediario)
                };

                if (!clsObjetos.CN.getReg(ref ds, strSql, parametros, 1))
                    return 0;
                return ds.Tables[0].Rows[0]["cd_frm_pgto"].ToLong();
            }
        }

        #endregion

        #region :: Validações ::

        /// <summary>
        /// A forma de pagamento da venda aceita a moeda. Venda sem forma de pagamento aceita todas.
        /// </summary>
        public bool ValidaFormaPagamento(enumTpFormaPgto eTpFormaPgto, bool booGeraLog = true)
        {
            PDV_VD vd = new PDV_VD();
            if (!getVendaAtual(ref vd, booGeraLog))
                return false;
            // A sale without a payment method accepts any currency.
            if (vd.cd_frm_pgto <= 0)
                return true;

            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT cd_tp_moeda FROM est_forma_pgto_moeda");
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_frm_pgto = @cd_frm_pgto AND cd_tp_moeda = @cd_tp_moeda");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", vd.cd_emp),
                new NpgsqlParameter("cd_frm_pgto", vd.cd_frm_pgto),
                new NpgsqlParameter("cd_tp_moeda", (int)eTpFormaPgto)
            };

            // True only when the sale's payment method has a row for that currency.
            return _CnDB.getReg(ref ds, strSql, parametros, booGeraLog ? 1 : 0);
        }

        /// <summary>
        /// Limite do convênio: libera_vd_conv (algum item liberado) e vlr_max_conv (líquido dos itens
        /// liberados para o convênio). Null se a consulta falha.
        /// </summary>
        public DataTable getValorMaximoPermitidoEmConvenio()
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            // Example: a normal item of 10.00 released for the agreement and one of 5.00 not
            // released give libera_vd_conv 1 and vlr_max_conv 10.00.
            strSql.Append(" SELECT COALESCE(MAX(libera_vd_conv), 0) AS libera_vd_conv,");
            strSql.Append("     COALESCE(SUM(CASE WHEN libera_vd_conv = 1 THEN vlr_liq_it ELSE 0 END), 0) AS vlr_max_conv");
            strSql.Append(" FROM pdv_vd_it");
            // Only items in normal status count, so removed items neither release nor add to the
            // limit.
            strSql.Append(" WHERE " + CriterioVenda + " AND st_it = @st_it");

            if (!_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVd, new NpgsqlParameter("st_it", (int)enumStProdVd.stNormal)), 1))
                return null;
            return ds.Tables[0];
        }

        public bool VendaConvenio()
        {
            PDV_VD vd = new PDV_VD();
            // Decided by vlr_conv on the sale, not by counting rows.
            return getVendaAtual(ref vd, false) && vd.vlr_conv > 0;
        }

        public bool VendaCrediario()
        {
            // A failed count yields 0, so a query error reads as "no crediário".
            return ValorAgregadoVenda("pdv_vd_cred", "COUNT(*)", lngCdVd) > 0;
        }

        public bool VendaValeCompra()
        {
            return ValorAgregadoVenda("pdv_vd_rc_cli_fideli_vale_compra", "COUNT(*)", lngCdVd) > 0;
        }

        #endregion

        #region :: Gravação dos pagamentos ::

        /// <summary>
        /// Grava DadosVenda com o valor e as parcelas do convênio.
        /// </summary>
        public bool AdicionaConvenio(bool bControleTRN = true)
        {
            // The agreement amount and installments live on the sale row itself, so saving
            // DadosVenda is all it takes.
            return AlteraVenda(bControleTRN);
        }

        /// <summary>
        /// Grava o cheque de DadosVendaCheque (nr_ord seguinte se 0) e os totais de cheques da venda.
        /// </summary>
        public bool AdicionaCheque(bool bControleTRN = true, bool booTrocaReceb = false)
        {
            // nr_ord 0 is the flag that asks Add for the next order number.
            return GravaPagamentoVenda(() => new daPersistClass(_CnDB).Add<PDV_VD_CHQS>(ref DadosVendaCheque, DadosVendaCheque.nr_ord == 0), vd =>
            {
                vd.vlr_chqs = ValorAgregadoVenda("pdv_vd_chqs", "SUM(vl_chq)", vd.cd_vd);
                // A cheque due on or before its issue date counts as paid in cash (à vista).
                // Example: 100.00 à vista plus 150.00 dated later gives vlr_chqs 250.00,
                // vl_chqs_a_vista 100.00, vl_chqs_a_prz 150.00.
                vd.vl_chqs_a_vista = ValorAgregadoVenda("pdv_vd_chqs", "SUM(CASE WHEN dt_vencto <= dt_emi THEN vl_chq ELSE 0 END)", vd.cd_vd);
                vd.vl_chqs_a_prz = Math.Round(vd.vlr_chqs - vd.vl_chqs_a_vista, 2);
                if (booTrocaReceb)
                {
                    // In an exchange of payment, cash becomes whatever the other tenders and the
                    // cheque change leave uncovered. Example: net 300.00, cheques 250.00, no other
                    // tenders, no cheque change gives vlr_dinh 50.00. This value is not rounded.
                    vd.vlr_dinh = vd.vlr_liq_vd - (vd.vlr_chqs + vd.vlr_cartao + vd.vlr_tickets + vd.vlr_conv + vd.vlr_dup + vd.vlr_ncc + vd.vlr_conv_pbm) - vd.vlr_troco_chq;
                    vd.alt_sist = 1;
                    vd.alt_recbto = 1;
                }
            }, bControleTRN, "AdicionaCheque");
        }

        /// <summary>
        /// Vincula o vale compra de DadosVendaVlCompra à venda e soma os vales em vlr_tickets.
        /// </summary>
        public bool AdicionaValeCompra(bool bControleTRN = true)
        {
            // The total is summed again from the table after the insert, so it includes the new
            // voucher.
            return GravaPagamentoVenda(() => _CnDB.InsertClass<PDV_VD_RC_CLI_FIDELI_VALE_COMPRA>(DadosVendaVlCompra, false),
                vd => vd.vlr_tickets = ValorAgregadoVenda("pdv_vd_rc_cli_fideli_vale_compra", "SUM(vlr_vale_cp)", vd.cd_vd),
                bControleTRN, "AdicionaValeCompra");
        }

        /// <summary>
        /// Vincula à venda já totalizada o vale Marka autorizado.
        /// </summary>
        public bool AdicionaValeComprasMarka(long lngCdVenda, long lngCdCtrValeCp, double dblVlrValeCp, string strNrAutorizacao)
        {
            // Unlike AdicionaValeCompra, this only inserts the link: vlr_tickets is not
            // recalculated and no transaction is opened here.
            try
            {
                DadosVendaVlCompra = new PDV_VD_RC_CLI_FIDELI_VALE_COMPRA();
                DadosVendaVlCompra.cd_emp = clsObjetos.intCdEmp;
                DadosVendaVlCompra.cd_filial = clsObjetos.intCdFilial;
                DadosVendaVlCompra.cd_vd = lngCdVenda;
                DadosVendaVlCompra.cd_ctr_vale_cp = lngCdCtrValeCp;
                DadosVendaVlCompra.vlr_vale_cp = dblVlrValeCp;
                DadosVendaVlCompra.nr_autorizacao = strNrAutorizacao;

                return _CnDB.InsertClass<PDV_VD_RC_CLI_FIDELI_VALE_COMPRA>(DadosVendaVlCompra, false);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AdicionaValeComprasMarka: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Vincula a NCC de DadosVendaNCC à venda e soma as NCCs em vlr_ncc.
        /// </summary>
        public bool AdicionaNCC(bool bControleTRN = true)
        {
            return GravaPagamentoVenda(() => _CnDB.InsertClass<PDV_VD_NCC>(DadosVendaNCC, false),
                vd => vd.vlr_ncc = ValorAgregadoVenda("pdv_vd_ncc", "SUM(vlr_ncc)", vd.cd_vd),
                bControleTRN, "AdicionaNCC");
        }

        /// <summary>
        /// Desvincula a NCC da venda e refaz vlr_ncc.
        /// </summary>
        public bool ExcluiNCC(long lngCdCtrNcc, bool bControleTRN = true)
        {
            // The delete runs inside GravaPagamentoVenda after DadosVenda is loaded, so
            // DadosVenda.cd_vd is already set when the lambda uses it.
            return GravaPagamentoVenda(() => _CnDB.ExecutaSQL(new StringBuilder("DELETE FROM pdv_vd_ncc WHERE " + CriterioVenda + " AND cd_ctr_ncc = @cd_ctr_ncc"),
                    ParametrosVenda(DadosVenda.cd_vd, new NpgsqlParameter("cd_ctr_ncc", lngCdCtrNcc))),
                vd => vd.vlr_ncc = ValorAgregadoVenda("pdv_vd_ncc", "SUM(vlr_ncc)", vd.cd_vd),
                bControleTRN, "ExcluiNCC");
        }

        /// <summary>
        /// Põe a NCC / vale presente na situação pedida no servidor da matriz.
        /// </summary>
        public bool AtualizaStatusNCCValePresente(enumStNCC eStatus, long lngCdCtrNcc)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" UPDATE pdv_vd_dev_ncc SET sts_ncc = " + ((int)eStatus).ToString());
            strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND cd_ctr_ncc = " + lngCdCtrNcc.ToString());

            // Runs on the head office server through the web service, outside any local
            // transaction of this connection.
            return new WS.clsOrcSVR().ExecuteSql(strSql);
        }

        /// <summary>
        /// Apaga as parcelas (PDV_VD_CRED) e as transações de crediário já lançadas na venda e
        /// refaz vlr_cartao.
        /// </summary>
        public bool ExcluiPagamentosCrediarioAnterior(bool bControleTRN = true)
        {
            // Both deletes run before vlr_cartao is recalculated, so the removed crediário
            // transactions drop out of the card total.
            return GravaPagamentoVenda(() =>
            {
                _CnDB.ExecutaSQL(new StringBuilder("DELETE FROM pdv_vd_cred WHERE " + CriterioVenda), ParametrosVenda(DadosVenda.cd_vd));
                _CnDB.ExecutaSQL(new StringBuilder("DELETE FROM pdv_vd_tef WHERE " + CriterioVenda + " AND trn_pos = @trn_pos"),
                    ParametrosVenda(DadosVenda.cd_vd, new NpgsqlParameter("trn_pos", (int)enumCartaoTipo.CREDIARIO)));
                return true;
            }, vd => vd.vlr_cartao = getTotalRecebimentoCartoes(), bControleTRN, "ExcluiPagamentosCrediarioAnterior");
        }

        /// <summary>
        /// Transações de cartão pendentes ou confirmadas da venda atual, com o tipo de cada uma.
        /// </summary>
        public bool getPagamentosRecebidosCartao(ref DataSet DsRet)
        {
            // Only pending or confirmed payment transactions are listed; vl_total_doacao is always
            // 0 here.
            StringBuilder strSql = new StringBuilder(" SELECT cd_trn_tef,(case when trn_pos = 1 then 'POS' when trn_pos = 4 then 'QR BELTARO' when trn_pos = 5 then 'PIX SCOPE' else 'TEF' END) as tipo_trn," +
                               "ds_bandeira,nsu_tef,vl_cartao,vl_saque_cartao,(vl_cartao+vl_saque_cartao) as vl_total_cartao,0 as vl_total_doacao" +
                               " FROM pdv_vd_tef WHERE " + CriterioVenda + " and st_transacao IN (@pendente, @confirmada)" +
                               " and tipo_transacao = @tipo_transacao ORDER BY cd_trn_tef");

            return _CnDB.getReg(ref DsRet, strSql, ParametrosVenda(lngCdVd,
                new NpgsqlParameter("pendente", (int)enumCartaoStatusTransacaoTEF.Pendente),
                new NpgsqlParameter("confirmada", (int)enumCartaoStatusTransacaoTEF.Confirmada),
                new NpgsqlParameter<int>("tipo_transacao", (int)enumCartaoTpTransacaoTEF.TransacaoPgtoTEF)), 1);
        }

        /// <summary>
        /// Apaga os comprovantes TEF/PBM guardados da venda atual.
        /// </summary>
        public bool ExcluiComprovantesArmazenadosTefPbm(bool booControlaTransacao)
        {
            try
            {
                // When booControlaTransacao is false, the caller owns the transaction and its
                // commit or rollback.
                if (booControlaTransacao && !_CnDB.BeginTransacion())
                    return false;

                _CnDB.ExecutaSQL(new StringBuilder("DELETE FROM pdv_comprovantes_armazenados WHERE " + CriterioVenda + " AND cd_cx = @cd_cx"),
                    ParametrosVenda(lngCdVd, new NpgsqlParameter("cd_cx", clsObjetos.intNrCaixa)));

                if (booControlaTransacao)
                    _CnDB.CommitTransacion();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back only a transaction this method opened and that is still open.
                if (booControlaTransacao && _CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em ExcluiComprovantesArmazenadosTefPbm: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Confirma no NetPoints o resgate dos produtos da venda e devolve o protocolo.
        /// </summary>
        public bool ConfirmaVendaNetPoints(ref string sProtocolo)
        {
            return new WS.clsNetPoints().ResgataProdutosNetPoints(1, ref sProtocolo);
        }

        #endregion

        #region :: Administradoras de cartão ::

        /// <summary>
        /// Código TEF da bandeira PosConnect cujo nome contém strDsBandeira (0 se não há).
        /// </summary>
        public static long RetornaCDBandeiraPixPosConnect(string strDsBandeira)
        {
            DataRow dr = BandeiraPosConnect(strDsBandeira);
            return dr == null ? 0 : dr["cd_bandeira_tef"].ToLong();
        }

        /// <summary>
        /// Administradora vinculada à bandeira PosConnect cujo nome contém strNome (0 se não há).
        /// </summary>
        public static long RetornaAdmCartaoPosConnect(string strNome)
        {
            DataRow dr = BandeiraPosConnect(strNome);
            return dr == null ? 0 : dr["cd_adm_cartao"].ToLong();
        }

        /// <summary>
        /// Administradora do PIX (bandeira QR Linx PIX) usada nos pedidos do e-commerce (0 se não há).
        /// </summary>
        public static long RetornaAdmCartaoEcommercePix()
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT COALESCE(MIN(cd_adm_cartao), 0) AS cd_adm_cartao FROM rc_adm_cartao");
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_bandeira_tef = @cd_bandeira_tef");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_bandeira_tef", (int)enumDSQRlinx.Pix)
            };

            if (!clsObjetos.CN.getReg(ref ds, strSql, parametros, 1))
                return 0;
            return ds.Tables[0].Rows[0]["cd_adm_cartao"].ToLong();
        }

        private static DataRow BandeiraPosConnect(string strNome)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT pcb.nome, rac.cd_adm_cartao, rac.cd_bandeira_tef");
            strSql.Append(" FROM pos_connect_bandeira pcb");
            strSql.Append("     INNER JOIN pos_connect_vinculo_bandeira_ixledor pcv ON pcb.cd_bandeira = pcv.cd_bandeira_pos_connect");
            strSql.Append("     INNER JOIN rc_adm_cartao rac ON pcv.cd_bandeira_ixledor = rac.cd_adm_cartao");
            strSql.Append(" WHERE rac.cd_emp = @cd_emp");
            strSql.Append(" ORDER BY rac.cd_adm_cartao");

            // A null or empty name returns null without querying, and the callers turn that into
            // 0.
            if (string.IsNullOrEmpty(strNome) || !clsObjetos.CN.getReg(ref ds, strSql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp) }, 1))
                return null;
            // The name is matched in memory as a case-insensitive substring. When several names
            // contain it, the lowest cd_adm_cartao wins because of the ORDER BY.
            return ds.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(x => x["nome"].ToString().IndexOf(strNome, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        #endregion

        #region :: Comprovantes ::

        /// <summary>
        /// Imprime o comprovante de venda em convênio da venda atual ou, na reimpressão, da venda vd.
        /// </summary>
        public bool EmiteComprovanteConvenio(bool booReimpressao = false, PDV_VD vd = null)
        {
            try
            {
                PDV_VD objVd = new PDV_VD();
                objVd.cd_emp = clsObjetos.intCdEmp;
                objVd.cd_filial = clsObjetos.intCdFilial;
                // From vd only cd_vd is used; the rest of the sale is reloaded from the database.
                objVd.cd_vd = vd == null ? lngCdVd : vd.cd_vd;

                DataSet ds = new DataSet();
                StringBuilder strSql = new StringBuilder();

                if (!_CnDB.getReg<PDV_VD>(ref objVd, 1))
                {
                    clsFuncoes.Critica("Dados da venda não encontrados para o comprovante de convênio.");
                    return false;
                }

                // The scalar subqueries always give one row. A missing client or agreement comes
                // back as NULL and prints as empty text.
                strSql.Append(" SELECT (SELECT rz_cli FROM rc_cli WHERE cd_emp = @cd_emp AND cd_cli = @cd_cli) AS rz_cli,");
                strSql.Append("     (SELECT MAX(ds_conv) FROM rc_cli_conv WHERE cd_emp = @cd_emp AND cd_conv = @cd_conv) AS ds_conv");
                NpgsqlParameter[] parametros =
                {
                    new NpgsqlParameter("cd_emp", objVd.cd_emp),
                    new NpgsqlParameter("cd_cli", objVd.cd_cli),
                    new NpgsqlParameter("cd_conv", objVd.cd_conv)
                };
                _CnDB.getReg(ref ds, strSql, parametros, 1);
                DataRow dr = ds.Tables[0].Rows[0];

                if (!clsImpSoftwareBasico.ImprimeCabecalho())
                    return false;

                StringBuilder strTexto = new StringBuilder();
                strTexto.AppendLine();
                strTexto.AppendLine("COMPROVANTE DE VENDA EM CONVENIO" + (booReimpressao ? " - REIMPRESSAO" : ""));
                strTexto.AppendLine();
                if (!clsObjetos.iECNF.ImprimeTexto(strTexto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center))
                    return false;

                strTexto.Clear();
                strTexto.AppendLine("CONVENIO: " + objVd.cd_conv.ToString() + " - " + dr["ds_conv"].ToString().Trim());
                strTexto.AppendLine("CLIENTE : " + objVd.cd_cli.ToString() + " - " + dr["rz_cli"].ToString().Trim());
                strTexto.AppendLine("VENDA: " + objVd.cd_vd.ToString() + "  NOTA: " + objVd.cd_nf.ToString() + "  CAIXA: " + objVd.cd_cx.ToString());
                strTexto.AppendLine("DATA : " + objVd.dt_vd.FormatarData("dd/MM/yyyy"));
                strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial("VALOR CONVENIO", objVd.vlr_conv.Formatar("N2"), '.'));
                // At least 1 installment is printed, even when qt_parc_conv is 0.
                strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial("PARCELAS", Math.Max(objVd.qt_parc_conv, 1).ToString(), '.'));
                // The contract and payroll lines print only when a contract number is stored.
                if (!string.IsNullOrEmpty(objVd.nr_contrato_consignet))
                {
                    strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial("CONTRATO CONSIGNET", objVd.nr_contrato_consignet, '.'));
                    strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial("FOLHA DE DESCONTO", objVd.folha_desconto_consignet, '.'));
                }
                strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                strTexto.AppendLine("RECONHECO E PAGAREI A IMPORTANCIA ACIMA.");
                strTexto.AppendLine();
                strTexto.AppendLine();
                strTexto.AppendLine("Ass: ___________________________________________");
                if (!clsObjetos.iECNF.ImprimeTexto(strTexto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left))
                    return false;

                return clsImpSoftwareBasico.ImprimeRodape(true);
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Erro ao imprimir o comprovante de convênio. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reimprime os comprovantes TEF/PBM guardados da venda; com booPergunta, só se o operador aceitar.
        /// </summary>
        public bool EmiteComprovanteTef(bool booPergunta, long lngCdVenda)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT comprovante_arm FROM pdv_comprovantes_armazenados");
            strSql.Append(" WHERE " + CriterioVenda);

            if (!_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVenda), 1))
                return false;

            // The question comes only after the stored receipts were found. Answering No counts as
            // success, not failure.
            if (booPergunta && clsFuncoes.Pergunta("Deseja reimprimir o comprovante TEF da venda?") == DialogResult.No)
                return true;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A value that is not a text array adds no receipt for that row.
                foreach (string strComprovante in (dr["comprovante_arm"] as string[]) ?? new string[0])
                    clsComprovantes.AdicionaComprovante(strComprovante, "-tef.txt");
            }

            return clsComprovantes.ImprimeComprovantes("-tef.txt", true);
        }

        /// <summary>
        /// Imprime o comprovante do desconto por kit (pack virtual) da venda; com booPergunta, só se
        /// o operador aceitar.
        /// </summary>
        public bool EmiteComprovanteDescontoKit(bool booPergunta, long lngCdVenda)
        {
            try
            {
                DataSet ds = new DataSet();
                StringBuilder strSql = new StringBuilder();

                strSql.Append(" SELECT pdv_vd.vlr_desc_promo, pdv_vd_it.cd_prod, est_prod.ds_usual, pdv_vd_it.qt_it, pdv_vd_it.vlr_desc_it");
                strSql.Append(" FROM pdv_vd");
                strSql.Append("     INNER JOIN pdv_vd_it ON pdv_vd.cd_emp = pdv_vd_it.cd_emp AND pdv_vd.cd_filial = pdv_vd_it.cd_filial AND pdv_vd.cd_vd = pdv_vd_it.cd_vd");
                strSql.Append("     LEFT JOIN est_prod ON pdv_vd_it.cd_emp = est_prod.cd_emp AND pdv_vd_it.cd_prod = est_prod.cd_prod");
                strSql.Append(" WHERE pdv_vd.cd_emp = @cd_emp");
                strSql.Append(" AND pdv_vd.cd_filial = @cd_filial");
                strSql.Append(" AND pdv_vd.cd_vd = @cd_vd");
                // Only store-discount items of sales with a promotional discount above zero
                // qualify, so a sale without a kit discount prints nothing.
                strSql.Append(" AND pdv_vd.vlr_desc_promo > 0");
                strSql.Append(" AND pdv_vd_it.st_it = @st_it");
                strSql.Append(" AND pdv_vd_it.tp_tbl_desc = @tp_tbl_desc");
                strSql.Append(" ORDER BY pdv_vd_it.cd_it");

                if (!_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVenda, new NpgsqlParameter("st_it", (int)enumStProdVd.stNormal),
                    new NpgsqlParameter("tp_tbl_desc", (int)enumTipoDesconto.TipoDescontoLoja)), 1))
                    return false;

                if (booPergunta && clsFuncoes.Pergunta("Deseja reimprimir o comprovante de desconto por kit?") == DialogResult.No)
                    return true;

                if (!clsImpSoftwareBasico.ImprimeCabecalho())
                    return false;

                StringBuilder strTexto = new StringBuilder();
                strTexto.AppendLine();
                strTexto.AppendLine("COMPROVANTE DE DESCONTO POR KIT");
                strTexto.AppendLine();
                if (!clsObjetos.iECNF.ImprimeTexto(strTexto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center))
                    return false;

                strTexto.Clear();
                strTexto.AppendLine("VENDA: " + lngCdVenda.ToString());
                strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string strLinha = dr["cd_prod"].ToLong().Formatar("000000") + " " + dr["ds_usual"].ToString().Left(20) + " " + dr["qt_it"].ToDouble().Formatar("N2");
                    strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial(strLinha, dr["vlr_desc_it"].ToDouble().Formatar("N2"), ' '));
                }
                strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                // The total comes from the sale header, repeated on every row, not from the sum of
                // the item discounts.
                strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial("TOTAL DESCONTO KIT", ds.Tables[0].Rows[0]["vlr_desc_promo"].ToDouble().Formatar("N2"), '.'));
                if (!clsObjetos.iECNF.ImprimeTexto(strTexto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left))
                    return false;

                return clsImpSoftwareBasico.ImprimeRodape();
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Erro ao imprimir o comprovante de desconto por kit. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Põe na fila de comprovantes o cupom da compra SuperTroco da venda.
        /// </summary>
        public bool EmiteComprovanteSuperTroco(long lngCdVenda)
        {
            SuperTroco.SuperTroco objSuperTroco = new SuperTroco.SuperTroco(_CnDB);
            PDVNFCe.SuperTroco.Domain.Models.SuperTrocoModel objModelo = objSuperTroco.VerificaSeVendaAtualPossuiSuperTroco(lngCdVenda);

            // Returns false when the sale has no such purchase or its coupon text is empty.
            if (objModelo == null || string.IsNullOrEmpty(objModelo.CupomImpressao))
                return false;
            return clsComprovantes.AdicionaComprovante(string.Join("\n", PDVNFCe.SuperTroco.Helpers.Functions.ComprovanteFunction.TrataComprovanteSuperTroco(objModelo.CupomImpressao).Select(f => f.Texto)), ".txt");
        }

        /// <summary>
        /// Comprovante dos vales compra da venda (vd ou a atual): na fila de comprovantes ou, com
        /// booImprimeDireto, direto na impressora.
        /// </summary>
        public bool MontaComprovanteValeCompra(bool booImprimeDireto = false, PDV_VD vd = null, string strCpfCliente = "")
        {
            try
            {
                DataSet ds = new DataSet();
                StringBuilder strSql = new StringBuilder();
                // vd only supplies the sale code; without it the current sale is used.
                long lngCdVenda = vd == null ? lngCdVd : vd.cd_vd;

                strSql.Append(" SELECT cd_ctr_vale_cp, nr_autorizacao, vlr_vale_cp FROM pdv_vd_rc_cli_fideli_vale_compra");
                strSql.Append(" WHERE " + CriterioVenda);
                strSql.Append(" ORDER BY cd_ctr_vale_cp");

                if (!_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVenda), 1))
                    return false;

                StringBuilder strTexto = new StringBuilder();
                strTexto.AppendLine("COMPROVANTE DE VALE COMPRA");
                strTexto.AppendLine("VENDA: " + lngCdVenda.ToString() + "  DATA: " + clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss"));
                strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                foreach (DataRow dr in ds.Tables[0].Rows)
                    strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial("VALE " + dr["cd_ctr_vale_cp"].ToString() + " AUT " + dr["nr_autorizacao"].ToString().Trim(), dr["vlr_vale_cp"].ToDouble().Formatar("N2"), '.'));
                strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                // The total is summed in memory from the same rows printed above.
                strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial("TOTAL", ds.Tables[0].Rows.Cast<DataRow>().Sum(x => x["vlr_vale_cp"].ToDouble()).Formatar("N2"), '.'));
                if (strCpfCliente.Trim().Length > 0)
                    strTexto.AppendLine("CPF CLIENTE: " + strCpfCliente.Trim().MascaraCNPJCPF());
                strTexto.AppendLine();
                strTexto.AppendLine("Ass: ___________________________________________");

                // By default the text goes to the receipt queue. Direct printing adds header and
                // footer, and the && chain stops at the first step that fails.
                if (!booImprimeDireto)
                    return clsComprovantes.AdicionaComprovante(strTexto.ToString(), ".txt");

                return clsImpSoftwareBasico.ImprimeCabecalho()
                       && clsObjetos.iECNF.ImprimeTexto(strTexto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left)
                       && clsImpSoftwareBasico.ImprimeRodape();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em MontaComprovanteValeCompra: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Põe na fila de comprovantes a troca de pontos NetPoints da venda atual.
        /// </summary>
        public bool MontaComprovanteNetPoints(string sProtocolo)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT pdv_vd_it.cd_prod, est_prod.ds_usual, pdv_vd_it.qt_it");
            strSql.Append(" FROM pdv_vd_it");
            strSql.Append("     LEFT JOIN est_prod ON pdv_vd_it.cd_emp = est_prod.cd_emp AND pdv_vd_it.cd_prod = est_prod.cd_prod");
            strSql.Append(" WHERE pdv_vd_it.cd_emp = @cd_emp");
            strSql.Append(" AND pdv_vd_it.cd_filial = @cd_filial");
            strSql.Append(" AND pdv_vd_it.cd_vd = @cd_vd");
            strSql.Append(" AND pdv_vd_it.st_it = @st_it");
            strSql.Append(" ORDER BY pdv_vd_it.cd_it");

            StringBuilder strTexto = new StringBuilder();
            strTexto.AppendLine("COMPROVANTE DE TROCA DE PONTOS NETPOINTS");
            strTexto.AppendLine("PROTOCOLO: " + sProtocolo);
            strTexto.AppendLine("DATA: " + clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss"));
            strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
            // If the item query fails, the receipt is still queued with the protocol and date but
            // no items.
            if (_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVd, new NpgsqlParameter("st_it", (int)enumStProdVd.stNormal)), 1))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                    strTexto.AppendLine(clsFuncoes.PreparaTextoRelGerencial(dr["cd_prod"].ToLong().Formatar("000000") + " " + dr["ds_usual"].ToString().Left(27), dr["qt_it"].ToDouble().Formatar("N2"), ' '));
            }
            strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

            return clsComprovantes.AdicionaComprovante(strTexto.ToString(), ".txt");
        }

        /// <summary>
        /// Põe na fila de comprovantes os dados adicionais da venda atual, quando há.
        /// </summary>
        public bool MontaComprovanteDadosAdicionais()
        {
            PDV_VD vd = new PDV_VD();
            // A blank dados_adicionais queues nothing and returns false.
            if (!getVendaAtual(ref vd) || string.IsNullOrEmpty(vd.dados_adicionais?.Trim()))
                return false;

            StringBuilder strTexto = new StringBuilder();
            strTexto.AppendLine("INFORMACOES ADICIONAIS");
            strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
            strTexto.AppendLine(vd.dados_adicionais.Trim());
            strTexto.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

            return clsComprovantes.AdicionaComprovante(strTexto.ToString(), ".txt");
        }

        #endregion

        #region :: Auxiliares ::

        /// <summary>
        /// Company and branch always come from the current register, so only sales of this branch
        /// are reached.
        /// </summary>
        private const string CriterioVenda = "cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd = @cd_vd";

        /// <summary>
        /// Parâmetros de CriterioVenda (empresa e filial do caixa, a venda) e os demais do comando.
        /// </summary>
        private static NpgsqlParameter[] ParametrosVenda(long lngCdVenda, params NpgsqlParameter[] outros)
        {
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                new NpgsqlParameter("cd_vd", lngCdVenda)
            };
            // The extra parameters are appended after the three base ones, so their names must not
            // repeat cd_emp, cd_filial or cd_vd.
            return parametros.Concat(outros).ToArray();
        }

        /// <summary>
        /// Agregado (SUM, COUNT, MAX...) de uma tabela de pagamento da venda, 0 se nulo.
        /// </summary>
        private double ValorAgregadoVenda(string strTabela, string strExpressao, long lngCdVenda)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            // Table and expression become part of the SQL text; only the sale key is bound as a
            // parameter.
            strSql.Append(" SELECT COALESCE(" + strExpressao + ", 0) AS vlr FROM " + strTabela);
            strSql.Append(" WHERE " + CriterioVenda);

            if (!_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVenda), 1))
                return 0;
            // Failure returns 0, the same value as a table with no rows for the sale.
            return Math.Round(ds.Tables[0].Rows[0]["vlr"].ToDouble(), 2);
        }

        /// <summary>
        /// Grava a linha de pagamento e, na mesma transação, o total refeito em DadosVenda (a venda
        /// atual quando o chamador não a deu).
        /// </summary>
        private bool GravaPagamentoVenda(Func<bool> gravaLinha, Action<PDV_VD> atualizaTotal, bool bControleTRN, string strRotina)
        {
            try
            {
                // A DadosVenda set by the caller is used as is. Otherwise the current sale is
                // loaded once and kept for later calls.
                if (DadosVenda == null)
                {
                    PDV_VD vd = new PDV_VD();
                    if (!getVendaAtual(ref vd, false))
                    {
                        clsFuncoes.Informacao("Dados da venda atual não encontrados.");
                        return false;
                    }
                    DadosVenda = vd;
                }

                // With bControleTRN false, the caller owns the transaction and decides on commit
                // or rollback.
                if (bControleTRN && !_CnDB.BeginTransacion())
                    return false;

                bool bRetorno = gravaLinha();
                if (bRetorno)
                {
                    // The total is rebuilt only after the row is written, so the aggregate sees
                    // the new or deleted row.
                    atualizaTotal(DadosVenda);
                    bRetorno = _CnDB.UpdateClass<PDV_VD>(DadosVenda);
                }

                if (bControleTRN)
                {
                    // A failed row write or total update rolls back both, so no payment row
                    // remains without its matching total.
                    if (bRetorno) _CnDB.CommitTransacion();
                    else _CnDB.RollbackTransacion();
                }
                return bRetorno;
            }
            catch (Exception ex)
            {
                if (bControleTRN && _CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em " + strRotina + ": " + ex.Message);
                return false;
            }
        }

        #endregion
    }
}
