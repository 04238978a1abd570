/*
 * Confirms a pharmacy-benefit authorization, and then the receipt of the authorized items, for the
 * sale held in DadosVenda, through a SOAP proxy built in the constructor. Each public confirmation
 * first calls GetDadosLogin, which reads the sale's quote row (this also fills the solicitation
 * code and the vendor credentials kept in fields) or asks the operator for them. It then reads the
 * item rows from the database, fills the request DTOs, and calls the service through
 * ExecuteMethodWithTimeout. Progress text goes to lblMsg and the system log. Failures show a
 * message and return false rather than throw. DadosVenda must be set before either call.
 */
namespace PDVNFCe.WS {
    using PDVNFCe.Basicos;
    using PDVNFCe.ClassesBD;
    using PDVNFCe.Forms;
    using PDVNFCe.Objetos;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using WSFarmaPop = global::DralaRen.WSFarmaPop;

    public class clsWSFarmaPop : IDisposable
    {
        #region Construtores

        /// <summary>
        /// Proxy built once in the constructor. Its URL and timeout are fixed there, so a change to
        /// the homologation parameter later has no effect on this instance.
        /// </summary>
        private readonly WSFarmaPop.ServicoSolicitacaoWSService WSFarmPop;

        /// <summary>
        /// Supplies the keys (cd_emp, cd_filial, cd_vd, cd_cx, nr_orc, nr_ecf) used by every query
        /// and request in this class, so it must be set before any public method runs.
        /// </summary>
        public PDV_VD DadosVenda { get; set; }
        /// <summary>
        /// Optional. When it is null, MostraMsg shows nothing and also skips logging.
        /// </summary>
        public Label lblMsg { get; set; }
        /// <summary>
        /// Filled only by a successful ConfirmaRecebimento, with the service's receipt text
        /// followed by an optional signature block.
        /// </summary>
        public string CupomVinculado { get; set; }

        /// <summary>
        /// Loaded from cd_sol_pbm by GetDadosOrcamento, so it stays empty until GetDadosLogin has
        /// run.
        /// </summary>
        private string strCdSolPbm = string.Empty;
        /// <summary>
        /// Vendor credentials come either from the quote row or from the operator dialog in
        /// GetDadosLogin. They keep their last values between calls on the same instance.
        /// </summary>
        private string strUsuVend = string.Empty;
        private string strSenhaVend = string.Empty;
        /// <summary>
        /// Read once. It picks the service URL and appends "(Homologação)" to the progress
        /// messages.
        /// </summary>
        private readonly bool booHomolog;


        /// <summary>
        /// <para>Inicializa uma nova instância da <see cref="clsWSFarmaPop"/>.</para>
        /// </summary>
        public clsWSFarmaPop()
        {
            // Must be set before GetUrlFarmaciaPopular runs, because that method reads it to
            // choose the URL.
            this.booHomolog = clsParametros.HOMOLOG_FARM_POPULAR;

            this.WSFarmPop = new WSFarmaPop.ServicoSolicitacaoWSService();
            this.WSFarmPop.Url = this.GetUrlFarmaciaPopular();
            // 120000 ms is two minutes, the same limit passed to ExecuteMethodWithTimeout by both
            // confirmations.
            this.WSFarmPop.Timeout = 120000;
        }
        #endregion

        #region Métodos Privados

        /// <summary>
        /// <para>O método retorna a URL de acordo com o ambiente (HOMOLOGAÇÃO ou PRODUÇÃO).</para>
        /// </summary>
        private string GetUrlFarmaciaPopular()
        {
            var strPathWS = this.booHomolog 
                            ? clsParametros.URL_FAR_POPULAR_HOMOL 
                            : clsParametros.URL_FAR_POPULAR;

            // An empty parameter stays empty. Otherwise "?wsdl" is appended only when the last
            // five characters, ignoring case, are not already that suffix: ".../Servico" becomes
            // ".../Servico?wsdl", while ".../Servico?WSDL" is unchanged.
            if (strPathWS.Length > 0)
                if (strPathWS.Right(5).ToLower() != "?wsdl")
                    strPathWS += "?wsdl";

            return strPathWS;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// <para>Envia a confirmação de autorização e aguarda retorno</para>
        /// </summary>
        /// <returns>Retorna verdadeiro ou falso caso a confirmação ocorra com sucesso.</returns>
        public bool ConfirmarAutorizacao()
        {
            // Created before the try so the catch block can print its fields. If the service call
            // never returns, those fields still hold the DTO's defaults.
            var retorno = new WSFarmaPop.ConfirmacaoAutorizacaoDTO();

            try
            {
                var confirmaDTO = new WSFarmaPop.ConfirmacaoDTO();
                var usuarioDTO  = new WSFarmaPop.UsuarioFarmaciaDTO();
                var strSql      = new StringBuilder();
                var oDSVenda    = new DataSet();

                this.MostraMsg("ENVIANDO CONFIRMAÇÃO DE AUTORIZAÇÃO FARMÁCIA POPULAR " +
                               "NÃO FECHE O PDV ANTES DA CONCLUSÃO AGUARDE... "
                               + (this.booHomolog ? "(Homologação)" : ""));

                // Besides building the credentials, this loads strCdSolPbm, which is read a few
                // steps later for coSolicitacaoFarmacia.
                if (!GetDadosLogin(ref usuarioDTO))
                    return false;

                // Takes one item of the sale whose authorization number is neither null nor '0'. A
                // stored empty string still passes the filter, which is why the value is checked
                // for "" below.
                strSql.Append(" SELECT coalesce(nr_autorizacao_pbm,'') as nr_autorizacao_pbm");
                strSql.Append(" FROM pdv_vd_it");
                strSql.Append(" WHERE cd_emp = " + this.DadosVenda.cd_emp.ToString());
                strSql.Append(" AND cd_filial = " + this.DadosVenda.cd_filial.ToString());
                strSql.Append(" AND cd_vd = " + this.DadosVenda.cd_vd.ToString());
                strSql.Append(" AND coalesce(nr_autorizacao_pbm,'0') <> '0'");
                strSql.Append(" LIMIT 1");

                if (!clsObjetos.CN.getReg(ref oDSVenda, strSql, 1))
                {
                    clsFuncoes.Advertencia("Não foi possível buscar número da autorização.");
                    return false;
                }
                if(oDSVenda.Tables[0].Rows[0]["nr_autorizacao_pbm"].ToString() == "")
                {
                    clsFuncoes.Advertencia("Número de autorização inválido.");
                    return false;
                }

                // The authorization number goes through LimpaNumeros before it is sent, and the
                // fiscal coupon number comes from the sale's nr_ecf.
                confirmaDTO.nuAutorizacao = clsFuncoes.LimpaNumeros(oDSVenda.Tables[0].Rows[0]["nr_autorizacao_pbm"].ToString());
                confirmaDTO.nuCupomFiscal = this.DadosVenda.nr_ecf.ToString(); /* NUMERO DO SAT */
                confirmaDTO.coSolicitacaoFarmacia = this.strCdSolPbm;
                // If the solicitation code converts to 0 (for example when cd_sol_pbm held "0"),
                // the sale's nr_orc is sent in its place.
                if (this.strCdSolPbm.ToLong() == 0) /* SE NUMERO DAS OPERACOES DO WEBSERVICE FOR ZERO UTILIZA O NR_ORC */
                {
                    confirmaDTO.coSolicitacaoFarmacia = this.DadosVenda.nr_orc.ToString();
                }

                // Both settings are process-wide on ServicePointManager, so they also apply to any
                // other request made later in the same process. They are set again before each
                // call.
                ServicePointManager.CertificatePolicy = new FPPolicy();
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                                                     | SecurityProtocolType.Tls11
                                                     | SecurityProtocolType.Tls12;


                // Any failure inside the call, including the two-minute limit, reaches the catch
                // below as a TimeoutException.
                retorno = this.ExecuteMethodWithTimeout(() => this.WSFarmPop.confirmarAutorizacao(confirmaDTO,
                                                                                                  usuarioDTO),
                                                                                                  TimeSpan.FromMinutes(2));
                // If the service leaves this code null, ToUpper throws and the catch block reports
                // the error.
                var strRet = retorno.inAutorizacaoSolicitacao.ToUpper();
                clsFuncoes.LogSistema("strRet", false, false);
                clsFuncoes.LogSistema(strRet, false, false);

                // Success needs code 00A or 01A and a trimmed status whose first four characters
                // are 4N74. Code 42A is accepted whatever its status: "00A" with status "XX"
                // fails, while "42A" with the same status passes.
                if (((strRet != "00A")
                 && (strRet != "01A"))
                 || (retorno.statusConfirmacao.Trim().Left(4) != "4N74"))
                {
                    if (strRet != "42A")
                    {
                        clsFuncoes.Critica("Não foi possível confirmar a autorização." +
                                           "\nCódigo Retorno: " + retorno.inAutorizacaoSolicitacao +
                                           "\nStatus confirmação: " + retorno.statusConfirmacao +
                                           "\nRetorno: " + retorno.descMensagemErro);
                        return false;
                    }
                }

                this.MostraMsg("CONFIRMAÇÃO DA AUTORIZAÇÃO CONCLUÍDA. " + (this.booHomolog ? "(Homologação)" : ""));
            }
            catch (Exception e)
            {
                // Reports the exception together with whatever fields retorno holds, then logs the
                // stack trace. The method returns false instead of rethrowing.
                var strMsg = new StringBuilder();
                strMsg.AppendLine("Erro ao confirmar autorização farmácia popular");
                strMsg.AppendLine("Erro: " + e.Message);
                strMsg.AppendLine("Código Retorno: " + retorno.inAutorizacaoSolicitacao);
                strMsg.AppendLine("Status confirmação: " + retorno.statusConfirmacao);
                strMsg.AppendLine("Retorno: " + retorno.descMensagemErro);
                clsFuncoes.Critica(strMsg.ToString());
                clsFuncoes.LogSistema("TraceError: " + e.StackTrace, false, false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// <para>Envia a confirmação de recebimento e aguarda retorno</para>
        /// </summary>
        /// <returns>Retorna verdadeiro ou falso caso a confirmação ocorra com sucesso.</returns>
        public bool ConfirmaRecebimento()
        {
            // As in ConfirmarAutorizacao, this is declared outside the try so the catch can show
            // its fields.
            var retorno = new WSFarmaPop.ConfirmacaoRecebimentoDTO();

            try
            {
                var recebDTO        = new WSFarmaPop.RecebimentoDTO();
                var usuarioDTO      = new WSFarmaPop.UsuarioFarmaciaDTO();
                var medicamentosDTO = new List<WSFarmaPop.MedicamentoDTO>();

                var strSqlProds     = new StringBuilder();
                var strSqlCli       = new StringBuilder();

                var oDSProds        = new DataSet();
                var oDSCli          = new DataSet();

                this.MostraMsg("CONFIRMANDO RECEBIMENTO DA AUTORIZAÇÃO DA FARMÁCIA POPULAR " +
                               "NÃO FECHE O PDV ANTES DA CONCLUSÃO AGUARDE.... " 
                               + (this.booHomolog ? "(Homologação)" : ""));

                /* BUSCA OS DADOS DE LOGIN DA FARMÁCIA POPULAR */
                if (!GetDadosLogin(ref usuarioDTO))
                    return false;

                // Joins each sale item to its sale and to est_orc_cpl by quote number and product,
                // to get the per-item authorized value. Only items of this sale's register (cd_cx)
                // that carry an authorization number are included.
                strSqlProds.Append(" SELECT a.nr_autorizacao_pbm, a.qt_aut_pbm,");
                strSqlProds.Append(" a.vlr_reembol_pbm, a.vlr_avista_pbm, a.cd_barras , c.vlr_it_autr_pbm ");
                strSqlProds.Append(" FROM pdv_vd_it as a inner join pdv_vd as b on ");
                strSqlProds.Append(" a.cd_emp = b.cd_emp and a.cd_filial = b.cd_filial and ");
                strSqlProds.Append(" a.cd_vd = b.cd_vd  inner join est_orc_cpl as c on ");
                strSqlProds.Append(" b.cd_emp = c.cd_emp and b.cd_filial = c.cd_filial and ");
                strSqlProds.Append(" b.nr_orc = c.cd_orc and a.cd_prod = c.cd_prod ");
                strSqlProds.Append(" WHERE a.cd_emp = " + this.DadosVenda.cd_emp.ToString());
                strSqlProds.Append(" AND a.cd_filial = " + this.DadosVenda.cd_filial.ToString());
                strSqlProds.Append(" AND a.cd_vd = " + this.DadosVenda.cd_vd.ToString());
                strSqlProds.Append(" AND b.cd_cx = " + this.DadosVenda.cd_cx.ToString());
                /* ALTERAÇÃO DO FILTRO PARA USAR O CAMPO NR_AUTORIZACAO_PBM PARA INCLUIR DADOS DE REEMBOLSO ANTECIPADO */
                strSqlProds.Append(" AND coalesce(a.nr_autorizacao_pbm,'0') <> '0'");
                if (!clsObjetos.CN.getReg(ref oDSProds, strSqlProds, 1))
                {
                    clsFuncoes.Advertencia("Não foi possível buscar os dados dos produtos.");
                    return false;
                }

                this.MostraMsg("ENVIANDO DADOS DOS MEDICAMENTOS PARA FARMÁCIA POPULAR NÃO FECHE O PDV ANTES " +
                               "DA CONCLUSÃO AGUARDE... "
                               + (this.booHomolog ? "(Homologação)" : ""));

                clsFuncoes.LogSistema("------------------------------ (INICIO) CONFIRMACAO RECEBIMENTO FARMACIA POPULAR --------------------------------\n",false,false);
                // If the query returns no rows, indexing Rows[0] throws and the catch block
                // reports the error.
                clsFuncoes.LogSistema("NR AUTORIZACAO: " +clsFuncoes.LimpaNumeros(oDSProds.Tables[0].Rows[0]["nr_autorizacao_pbm"].ToString()), false, false);
                // Each returned row becomes one MedicamentoDTO, in the order the query returns
                // them.
                foreach (DataRow dRow in oDSProds.Tables[0].Rows)
                {
                    string codigoBarra = this.LimparCodigoBarras(dRow["cd_barras"].ToString());
                    // Uses vlr_it_autr_pbm when it is non-zero, otherwise vlr_avista_pbm (see
                    // ObterValorSubsidiadoPaciente).
                    double vlrSubsPaciente = this.ObterValorSubsidiadoPaciente(dRow);

                    medicamentosDTO.Add(new WSFarmaPop.MedicamentoDTO
                    {
                        coCodigoBarra = codigoBarra,
                        qtAutorizada = dRow["qt_aut_pbm"].ToDouble(),
                        vlPrecoSubsidiadoMS = dRow["vlr_reembol_pbm"].ToDouble(),
                        vlPrecoSubsidiadoPaciente = vlrSubsPaciente
                    });

                    // Count is read after Add, so items are numbered from 1 in the log.
                    this.LogInformacoesMedicamento(medicamentosDTO.Count
                                                    , codigoBarra
                                                    , medicamentosDTO.Last());
                }

                // Only the first row's authorization number is sent, so all items go under that
                // single authorization.
                recebDTO.nuAutorizacao = clsFuncoes.LimpaNumeros(oDSProds.Tables[0].Rows[0]["nr_autorizacao_pbm"].ToString());
                recebDTO.nuCupomFiscal = this.DadosVenda.nr_ecf.ToString(); /* NUMERO DO SAT */
                recebDTO.arrMedicamentoDTO = medicamentosDTO.ToArray();

                ServicePointManager.CertificatePolicy = new FPPolicy();
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                                                     | SecurityProtocolType.Tls11
                                                     | SecurityProtocolType.Tls12;

                retorno = this.ExecuteMethodWithTimeout(() => this.WSFarmPop.confirmarRecebimento(recebDTO,
                                                                                                   usuarioDTO),
                                                                                                   TimeSpan.FromMinutes(2));
                var strRet = retorno.codigoRetorno.ToUpper();
                // Success needs code 00R or 01R and a trimmed status starting with 00RV. Unlike
                // the authorization step, no other code is accepted.
                if (((strRet != "00R")
                && (strRet != "01R"))
                || (retorno.statusRecebimento.Trim().Left(4) != "00RV"))
                {
                    clsFuncoes.Critica("Erro no webservice." +
                                       "\nCodigo Retorno: " + retorno.codigoRetorno +
                                       "\nStatus Recebimento: " + retorno.statusRecebimento +
                                       "\nRetorno: " + retorno.mensagemRetorno);
                    clsFuncoes.LogSistema("------------------------------ (FIM) CONFIRMACAO RECEBIMENTO FARMACIA POPULAR --------------------------------\n", false, false);

                    return false;
                }
                else
                {
                    clsFuncoes.LogSistema("\nCodigo Retorno: " + retorno.codigoRetorno 
                                            + "\nStatus Recebimento: " + retorno.statusRecebimento 
                                            + "\nRetorno: " + retorno.mensagemRetorno, false, false);
                    clsFuncoes.LogSistema("------------------------------ (FIM) CONFIRMACAO RECEBIMENTO FARMACIA POPULAR --------------------------------\n", false, false);

                    // Every '@' in the returned text becomes a line break: "LINHA1@LINHA2" turns
                    // into two lines.
                    this.CupomVinculado = retorno.cupomVinculado.Replace("@", Environment.NewLine);
                    string Nome_Cli = string.Empty, Fone_cli = string.Empty;

                    // The product query builder is cleared and reused for the customer lookup on
                    // the quote.
                    strSqlProds.Clear();
                    /* RECUPERA DADOS DO CLIENTE PARA ASSINATURA */
                    strSqlProds.Append(" SELECT est_orc.fone_cli, est_orc.nm_cli");
                    strSqlProds.Append(" FROM est_orc");
                    strSqlProds.Append(" WHERE est_orc.cd_emp = " + this.DadosVenda.cd_emp.ToString());
                    strSqlProds.Append(" AND est_orc.cd_filial = " + this.DadosVenda.cd_filial.ToString());
                    strSqlProds.Append(" AND est_orc.cd_orc = " + this.DadosVenda.nr_orc.ToString());

                    // If the lookup fails, name and phone stay empty, so no signature block is
                    // added. The confirmation still returns true.
                    if (clsObjetos.CN.getReg(ref oDSCli, strSqlProds, 1))
                    {
                        Nome_Cli = oDSCli.Tables[0].Rows[0]["nm_cli"].ToString();
                        Fone_cli = oDSCli.Tables[0].Rows[0]["fone_cli"].ToString();
                    }
                    else
                    {
                        clsFuncoes.LogSistema("Não foi possível buscar dados do beneficiário para impressão do comprovante.", false, false);
                    }

                    // This is the same StringBuilder object as strSqlCli, which is still empty at
                    // this point.
                    StringBuilder linhaAssinatura = strSqlCli;
                    if (Nome_Cli.Length > 0) //GERA LINHA ASSINATURA
                    {
                        linhaAssinatura.AppendLine(" ");
                        linhaAssinatura.AppendLine(" ");
                        // The underline is one column narrower than the printer. The ASSINATURA
                        // line uses 20 spaces, 10 letters and cols-30 spaces, so at 48 columns it
                        // is 48 characters wide. Below 30 columns the padding count is negative
                        // and the String constructor throws.
                        linhaAssinatura.AppendLine(new String('_',clsObjetos.iECNF.getQtdeColImpressora() - 1));
                        linhaAssinatura.AppendLine(Nome_Cli);
                        linhaAssinatura.AppendLine(new String(' ', 20) + "ASSINATURA" + new String(' ', clsObjetos.iECNF.getQtdeColImpressora() - 30));
                    }
                    if (Fone_cli.Length > 0)
                    {
                        linhaAssinatura.AppendLine("Fone: " + Fone_cli);
                    }
                    // Appends only when a name or a phone was found, with a blank line between the
                    // receipt text and the block.
                    if(linhaAssinatura.ToString().Length > 0) //cole a assinatura depois do cupom vinculado
                    {
                        CupomVinculado = CupomVinculado + "\n\n" + linhaAssinatura.ToString();
                    }

                    this.MostraMsg("CONFIRMAÇÃO DE RECEBIMENTO DA AUTORIZAÇÃO CONCLUÍDA. " + (this.booHomolog ? "(Homologação)" : ""));
                    return true;
                }
                
            }
            catch (Exception e)
            {
                // Same reporting as in ConfirmarAutorizacao, using the receipt fields of retorno.
                var strMsg = new StringBuilder();
                strMsg.AppendLine("Erro ao confirmar recebimento da autorização farmácia popular.");
                strMsg.AppendLine("Erro: " + e.Message);
                strMsg.AppendLine("Código Retorno: " + retorno.codigoRetorno);
                strMsg.AppendLine("Status Recebimento: " + retorno.statusRecebimento);
                strMsg.AppendLine("Retorno: " + retorno.mensagemRetorno);
                clsFuncoes.Critica(strMsg.ToString());
                clsFuncoes.LogSistema("TraceError: " + e.StackTrace, false, false);
                return false;
            }
        }

        /// <summary>
        /// <para>Método responsável por buscar os dados do usuário da farmácia
        /// popular.</para>
        /// </summary>
        /// <param name="usuarioDTO">Os dados do usuário autenticado com o serviço
        /// da Farmácia Popular.</param>
        /// <returns>Retorna verdadeiro se <paramref name="usuarioDTO"/> contém os 
        /// dados do usuário da farmácia popular; caso contrário, retorna falso</returns>
        private bool GetDadosLogin(ref WSFarmaPop.UsuarioFarmaciaDTO usuarioDTO)
        {
            try
            {
                // Both pharmacy credentials come from parameters. If either is empty, the method
                // returns false before any database access.
                var nomeUsuarioFP = clsParametros.NM_USU_FARMACIA_POPULAR;
                var senhaUsuarioFP = clsParametros.SENHA_USU_FARMACIA_POPULAR;

                if ((nomeUsuarioFP == "") || (senhaUsuarioFP == ""))
                {
                    clsFuncoes.Advertencia("Dados de conexão com o farmácia popular não configurados.");
                    return false;
                }

                // The operator dialog appears only when the quote row cannot be read and the
                // parameter asks for it. If the dialog is cancelled, the method returns false.
                if (!GetDadosOrcamento())
                {
                    if (clsParametros.INFORMA_USU_SENHA_VEND_FARM_POPULAR)
                    {
                        var frmSenhaFP = new frmSenhaFarmPop();
                        frmSenhaFP.ShowDialog();

                        if (!frmSenhaFP.Confirmou)
                        {
                            clsFuncoes.Advertencia("Dados não são validos  para a confirmação da venda farmacia popular.");
                            return false;
                        }

                        strUsuVend = frmSenhaFP.Usuario;
                        strSenhaVend = frmSenhaFP.Senha;
                    }
                }

                // If neither source ran, the vendor fields keep their previous values, which are
                // empty on a new instance.
                usuarioDTO.usuarioFarmacia = nomeUsuarioFP;
                usuarioDTO.senhaFarmacia = senhaUsuarioFP;
                usuarioDTO.usuarioVendedor = strUsuVend;
                usuarioDTO.senhaVendedor = strSenhaVend;
                return true;
                
            }
            catch (Exception)
            {
                // Any exception, including a null DadosVenda in GetDadosOrcamento, ends as false
                // with no message shown.
                return false;
            }
        }

        /// <summary>
        /// Reads the sale's quote row and overwrites strCdSolPbm and both vendor credential fields.
        /// It returns false when getReg fails, leaving those fields unchanged.
        /// </summary>
        private bool GetDadosOrcamento()
        {
            var strSql = new StringBuilder();
            var oDSVenda = new DataSet();

            strSql.Append(" SELECT cd_sol_pbm, usu_nm_farm_popular, usu_sh_farm_popular");
            strSql.Append(" FROM est_orc");
            strSql.Append(" WHERE cd_emp = " + this.DadosVenda.cd_emp.ToString());
            strSql.Append(" AND cd_filial = " + this.DadosVenda.cd_filial.ToString());
            strSql.Append(" AND cd_orc = " + this.DadosVenda.nr_orc.ToString());

            if (!clsObjetos.CN.getReg(ref oDSVenda, strSql, 1))
                return false;

            this.strCdSolPbm    = oDSVenda.Tables[0].Rows[0]["cd_sol_pbm"].ToString();
            this.strUsuVend     = oDSVenda.Tables[0].Rows[0]["usu_nm_farm_popular"].ToString();
            this.strSenhaVend   = oDSVenda.Tables[0].Rows[0]["usu_sh_farm_popular"].ToString();
            return true;
        }

        #region Métodos Privados

        private void MostraMsg(string strMsg)
        {
            if (this.lblMsg == null) return;
            this.lblMsg.Text = strMsg;
            // Lets the form repaint the label while the calling thread stays blocked until the
            // service call finishes or times out.
            System.Windows.Forms.Application.DoEvents();
            if (strMsg.Length > 0)
                clsFuncoes.LogSistema(strMsg, false, false);
        }

        #endregion

        #region Destrutor

        /// <summary>
        /// Only suppresses finalization. The service proxy is not disposed here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
        #region Métodos Auxiliares

        /// <summary>
        /// <para>Método responsável por executar uma determinada ação durante
        /// um determinado período de tempo especificado em <paramref name="timeout"/>.</para>
        /// </summary>
        /// <example>
        /// Exemplo de uso:
        /// <code>
        /// resultado = ExecuteMethodWithTimeout(() => this.metodo(p1, p2, p3), TimeSpan.FromMinutes(5))
        /// </code>
        /// </example>
        /// <exception cref="TimeoutException">Ocorre quando uma tarefa excede o tempo de espera,
        /// indicado pelo parâmetro <paramref name="timeout"/>, ou quando algum tipo de exceção
        /// inesperada acontece durante a execução da ação especificada em <paramref name="action"/>.</exception>
        /// <typeparam name="T">O tipo do retorno que a ação espera retornar.</typeparam>
        /// <param name="action">A ação a ser executada.</param>
        /// <param name="timeout">O tempo limite de execução da ação.</param>
        /// <returns>Retorna o tipo de um objeto de tipo <typeparamref name="T"/>.</returns>
        private T ExecuteMethodWithTimeout<T>(Func<T> action, TimeSpan timeout)
        {
            // The token is cancelled once the timeout elapses. Passed to Task.Run, it only
            // prevents the task from starting if it is already cancelled, so the action itself
            // does not observe it.
            var cancellationTokenSource = new CancellationTokenSource();
            cancellationTokenSource.CancelAfter(timeout);

            var cancellationToken = cancellationTokenSource.Token;
            var technicalTask = Task.Run(action, cancellationToken);

            try
            {
                // When the token fires, Wait throws OperationCanceledException. If the action
                // fails, Wait throws an AggregateException. The task keeps running in the
                // background after a timeout.
                technicalTask.Wait(cancellationToken);
                return technicalTask.Result;
            }
            catch (AggregateException ae) when (ae.InnerException is OperationCanceledException)
            {
                throw new TimeoutException("Ocorreu um timeout ao fazer uma requisição no web service da Farmácia Popular.");
            }
            catch (Exception)
            {
                throw new TimeoutException("Ocorreu um timeout ao fazer uma requisição no web service da Farmácia Popular.");
            }
        }

        /// <summary>
        /// <para>O método remove o primeiro caractere do parâmetro <paramref name="codigoBarra"/>
        /// quando for passado um código de barras que contenha 14 digitos e iniciar com zero
        /// para que ocorra uma nova tentativa de confirmar o recebimento na Farmácia Popular.</para>
        /// </summary>
        /// <param name="codigoBarra">A string contendo o código de barras.</param>
        /// <returns>Retorna o código de barras tratado em formato de string.</returns>
        private string LimparCodigoBarras(string codigoBarra)
        {
            // Only 14-character codes starting with '0' are shortened: "07891234567890" becomes
            // "7891234567890". Any other length or first character is returned unchanged.
            if (codigoBarra.Length == 14 && codigoBarra[0] == '0')
            {
                return codigoBarra.Remove(0, 1);
            }

            return codigoBarra;
        }

        /// <summary>
        /// <para>Retorna o valor da coluna "vlr_it_autr_pbm" ou "vlr_avista_pbm". Quando o campo
        /// <paramref name="dRow"/> retornar o valor "vlr_it_autr_pbm" = 0.00, o método compara
        /// e retorna o valor de "vlr_avista_pbm", caso contrário retorna o valor de "vlr_it_autr_pbm".
        /// Quando exite o valor do "vlr_it_autr_pbm" é que possuí desconto no medicamento.</para>
        /// </summary>
        /// <param name="dRow">A linha de dados contendo a informação.</param>
        /// <returns>Retorna o valor do campo "vlr_it_autr_pbm" ou "vlr_avista_pbm".</returns>
        private double ObterValorSubsidiadoPaciente(DataRow dRow)
        {
            // The comparison is exact. If vlr_it_autr_pbm is 0 and vlr_avista_pbm is 12.50, the
            // result is 12.50. If vlr_it_autr_pbm is 8.90, the result is 8.90.
            if (dRow["vlr_it_autr_pbm"].ToDouble() == 0.00)
            {
                return dRow["vlr_avista_pbm"].ToDouble();
            }

            return dRow["vlr_it_autr_pbm"].ToDouble();
        }

        /// <summary>
        /// <para>Registra um log para cada medicamento informando as informações detalhadas
        /// do produto.</para>
        /// <para>Formato do Log: "ITEM " + item:</para>
        /// <para>"    Codigo de Barras          : " + codigoBarra;</para>
        /// <para>"    Quantidade Autorizada     : " + medDTO.qtAutorizada;</para>
        /// <para>"    Valor Subsidiado MS       : " + medDTO.vlPrecoSubsidiadoMS;</para>
        /// <para>"    Valor Subsidiado Paciente : " + medDTO.vlPrecoSubsidiadoPaciente;</para>
        /// </summary>
        /// <param name="item">O item a ser registrado no log.</param>
        /// <param name="codigoBarra">O código de barras a ser registrado no log.</param>
        /// <param name="medDTO">Os dados do medicamento a serem registrados no log.</param>
        private void LogInformacoesMedicamento(int item, string codigoBarra, WSFarmaPop.MedicamentoDTO medDTO)
        {
            // Writes five log lines per item, called right after each MedicamentoDTO is added.
            clsFuncoes.LogSistema("\nITEM " + item + ":", false, false);
            clsFuncoes.LogSistema("         Codigo de Barras          : " + codigoBarra, false, false);
            clsFuncoes.LogSistema("         Quantidade Autorizada     : " + medDTO.qtAutorizada, false, false);
            clsFuncoes.LogSistema("         Valor Subsidiado MS       : " + medDTO.vlPrecoSubsidiadoMS, false, false);
            clsFuncoes.LogSistema("         Valor Subsidiado Paciente : " + medDTO.vlPrecoSubsidiadoPaciente, false, false);
        }

        #endregion
    }
    #region Classes Auxiliares
    /// <summary>
    /// <para>Classe responsável por permitir a requisição ao Webservice da
    /// Farmácia Popular.</para>
    /// </summary>
    class FPPolicy : ICertificatePolicy
    {
        public bool CheckValidationResult(ServicePoint srvPoint,
                                          X509Certificate certificate,
                                          WebRequest request,
                                          int certificateProblem)
        {
            // Accepts the server certificate only when the reported problem code is 0, so any
            // reported problem rejects the connection.
            return certificateProblem == 0;
        }
    }

    #endregion
}
