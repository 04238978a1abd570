/*
 * Connects the point-of-sale to the PosConnect REST order API and keeps the local table
 * PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO in step with it. VerificarFilialHabilitadaPdv loads the
 * branch's URL, account id and encoded key into clsObjetos.ConfiguracoesPosConnect, and
 * CallRestPosConnect reads these on every request, so it must run first for requests to reach the
 * configured server. A sale's order row is inserted as PENDENTE by CriarPagamentoPosConnectVenda
 * and marked PAGO/RECEBIDO by ConfirmaPagamentoPosConnectVenda. It then moves to BAIXADO when
 * closed as paid, or to CANCELADO when closed as canceled. The database-side methods catch and log
 * their exceptions, while CriarPedido, FecharPedido, ConsultarPedido and CallRestPosConnect let
 * them propagate.
 */
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.Integracoes.PosConnect.Classes.CriarPedido;
using PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido;
using RestSharp;
using System;
using System.Data;
using System.Net;
using System.Text;
using PDVNFCe.Objetos;
using PDVNFCe.Integracoes.PosConnect.Classes.FecharPedido;

namespace PDVNFCe.Integracoes.PosConnect
{
    public class PosConnect
    {
        /// <summary>
        /// FecharPedido sends the member name through ToString (for example "canceled"), so the
        /// numeric values never reach the API; renaming a member changes the status text sent.
        /// </summary>
        public enum enumStatusPedidoPosConnect
        {
            paid = 1,
            canceled = 2,
            failed = 3
        }
        public PosConnect() { }

        /// <summary>
        /// POSTs the order to /core/v5/orders/. CallRestPosConnect returns "" for any status other
        /// than 200, so a rejected order comes back as null, and callers must check for null before
        /// reading id or poi_payment_settings.
        /// </summary>
        public CriarPedidoResposta CriarPedido(CriarPedidoEnvio Pedido)
        {
            string URLRest = clsObjetos.ConfiguracoesPosConnect.Url_Comunicacao + "/core/v5/orders/";
            string Resposta = CallRestPosConnect(URLRest, "POST", Pedido);
            if (string.IsNullOrEmpty(Resposta))
            {
                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject<CriarPedidoResposta>(Resposta);
            }
        }

        /// <summary>
        /// PATCHes /core/v5/orders/{IdPedido}/closed with a body such as {"status": "paid"}. It
        /// returns null when the server answers with anything but 200. IdPedido is appended to the
        /// path without encoding.
        /// </summary>
        public Classes.FecharPedido.FecharPedidoResposta FecharPedido(string IdPedido, enumStatusPedidoPosConnect Status)
        {
            FecharPedidoEnvio _objEnvio = new FecharPedidoEnvio();
            _objEnvio.status = Status.ToString();

            string URLRest = clsObjetos.ConfiguracoesPosConnect.Url_Comunicacao + "/core/v5/orders/" + IdPedido + "/closed";
            string Resposta = CallRestPosConnect(URLRest, "PATCH", _objEnvio);
            if (string.IsNullOrEmpty(Resposta))
            {
                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject<Classes.FecharPedido.FecharPedidoResposta>(Resposta);
            }
        }

        /// <summary>
        /// GETs one order; the null body means CallRestPosConnect sends no payload and logs no
        /// request body. The result is null when the response is not 200.
        /// </summary>
        public ConsultarPedidoResposta ConsultarPedido(string IdPedido)
        {
            string URLRest = clsObjetos.ConfiguracoesPosConnect.Url_Comunicacao + "/core/v5/orders/" + IdPedido;
            string Resposta = CallRestPosConnect(URLRest, "GET", null);
            if (!string.IsNullOrEmpty(Resposta))
            {
                return JsonConvert.DeserializeObject<Classes.ConsultarPedido.ConsultarPedidoResposta>(Resposta);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns either CustomerEnvio or CustomerEnvioSemEmail, which is why the return type is
        /// object. With an empty email the name-only type is used, so the JSON carries no "email"
        /// key instead of "email": null.
        /// </summary>
        public object PreencheClienteVenda(long CodigoVenda)
        {
            try
            {
                StringBuilder _strSql = new StringBuilder();
                DataSet Tab = new DataSet();

                _strSql.Append(" SELECT nm_fant, email ");
                _strSql.Append(" FROM PDV_VD ");
                _strSql.Append(" INNER JOIN RC_CLI ON PDV_VD.CD_CLI = RC_CLI.CD_CLI ");
                // The sale is looked up only in the current branch clsObjetos.intCdFilial; the
                // INNER JOIN means a sale without a matching RC_CLI customer returns no row.
                _strSql.Append(" WHERE PDV_VD.CD_FILIAL = " + clsObjetos.intCdFilial.ToString() + " AND PDV_VD.CD_VD = " + CodigoVenda.ToString());

                // When getReg returns true, only the first row is read; otherwise the fallback
                // below is used.
                if (clsObjetos.CN.getReg(ref Tab, _strSql, 1))
                {
                    string NomeCliente = Tab.Tables[0].Rows[0]["nm_fant"].ToString().Trim();
                    // A blank trade name, for example "   " trimmed to "", is sent as "NAO
                    // IDENTIFICADO".
                    if (NomeCliente == string.Empty)
                        NomeCliente = "NAO IDENTIFICADO";
                    
                    string EmailCliente = Tab.Tables[0].Rows[0]["email"].ToString().Trim();

                    if (EmailCliente == string.Empty)
                    {
                        CustomerEnvioSemEmail _objCustomerSemEmail = new CustomerEnvioSemEmail();
                        _objCustomerSemEmail.name = NomeCliente;
                        return _objCustomerSemEmail;
                    }
                    else
                    {
                        CustomerEnvio _objCustomer = new CustomerEnvio();
                        _objCustomer.name = NomeCliente;
                        _objCustomer.email = EmailCliente;
                        return _objCustomer;
                    }
                }
                else
                {
                    // With no row, or after an exception, an empty CustomerEnvio is returned,
                    // which serializes with name and email as null.
                    return new CustomerEnvio();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina PreencheClienteVenda: " + ex.Message, false, false);
                return new CustomerEnvio();
            }
        }

        /// <summary>
        /// Copies a PosConnect charge into the TEF payment response. Credit and debit charges fill
        /// brand, authorization, NSU, card administrator and brand code, while Pix fills only the
        /// modality, the authorization (from end_to_end_id) and the administrator. Any other
        /// Tipo_Transacao leaves RespPgto untouched.
        /// </summary>
        public void PreencheObjetoPagamento(ref TEF.clsOperTEF _clsOperTEF, Integracoes.PosConnect.Classes.ConsultarPedido.Charge Pagamento, string Tipo_Transacao)
        {
            try
            {
                // Comparison is case-insensitive through ToUpper; a null Tipo_Transacao throws
                // here and is only logged.
                if (Tipo_Transacao.ToUpper() == "CREDIT" || Tipo_Transacao.ToUpper() == "DEBIT")
                {
                    if (Tipo_Transacao.ToUpper() == "DEBIT")
                        _clsOperTEF.RespPgto.sCodModalidade = "0100";
                    else
                        _clsOperTEF.RespPgto.sCodModalidade = "0200";
                    
                    // sDsBandeira is set before the two lookups below because both take it as
                    // input. A missing metadata or scheme_name throws, leaving RespPgto partly
                    // filled; the exception is logged and not rethrown.
                    _clsOperTEF.RespPgto.sDsBandeira = Pagamento.metadata.scheme_name.ToUpper();
                    _clsOperTEF.RespPgto.sNrAutorizacao = Pagamento.metadata.authorization_code;
                    _clsOperTEF.RespPgto.sNsuTEF = Pagamento.code;
                    // The installment count narrows the card administrator lookup; "0" comes back
                    // when nothing matches.
                    _clsOperTEF.RespPgto.sCodAdmCartao = RetornaCdAdmCartaoBandeira(_clsOperTEF.RespPgto.sDsBandeira, Pagamento.metadata.installment_quantity, Tipo_Transacao);
                    _clsOperTEF.RespPgto.sCodBandeira = PersistenciaDB.Venda.RetornaCDBandeiraPixPosConnect(_clsOperTEF.RespPgto.sDsBandeira).ToString();
                }
                else if (Tipo_Transacao.ToUpper() == "PIX")
                {
                    _clsOperTEF.RespPgto.sCodModalidade = "0700";
                    // Null-conditional access so a charge without last_transaction yields a null
                    // authorization instead of throwing.
                    _clsOperTEF.RespPgto.sNrAutorizacao = Pagamento?.last_transaction?.end_to_end_id;
                    _clsOperTEF.RespPgto.sCodAdmCartao = PersistenciaDB.Venda.RetornaAdmCartaoPosConnect("PIX").ToString();
                }
            }
            catch (Exception erro)
            {
                clsFuncoes.LogSistema("Erro na rotina PreencheObjetoPagamento PosConnect. " + erro.Message, false, false);
            }
        }

        /// <summary>
        /// Marks the local order row as paid and received. Card fields (NSU, authorization, brand,
        /// holder, payment time) are written only for CREDIT or DEBIT; for Pix only the statuses
        /// and the charge id change. The row is matched by current branch, sale and order id,
        /// without the company code.
        /// </summary>
        public bool ConfirmaPagamentoPosConnectVenda(Integracoes.PosConnect.Classes.ConsultarPedido.Charge Pagamento, long CodigoVenda, string IdPedidoPosConnect, string Tipo_Transacao)
        {
            try
            {
                StringBuilder _strSql = new StringBuilder();

                _strSql.Append("UPDATE PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO SET STATUS_PAGAMENTO = 'PAGO', STATUS_PEDIDO_POS_CONNECT = 'RECEBIDO', ");
                // Each card clause ends in ", " and the ID_PAGAMENTO_POS_CONNECT clause is last
                // without a comma. A new column must go before that clause or the SET list breaks.
                if (Tipo_Transacao.ToUpper() == "CREDIT" || Tipo_Transacao.ToUpper() == "DEBIT")
                {
                    _strSql.Append("NSU = '" + TrataAspasSql(Pagamento.code) + "', ");
                    _strSql.Append("CD_AUTORIZACAO_BANDEIRA = '" + TrataAspasSql(Pagamento.metadata.authorization_code) + "', ");
                    _strSql.Append("DT_HR_PAGAMENTO = current_timestamp, ");
                    _strSql.Append("NM_BANDEIRA = '" + TrataAspasSql(Pagamento.metadata.scheme_name.ToUpper()) + "', ");
                    // A null holder name becomes null after TrataAspasSql, and string
                    // concatenation turns that into '' in the SQL.
                    _strSql.Append("NM_PORTADOR_CARTAO = '" + TrataAspasSql(Pagamento.metadata.account_holder_name?.ToString()) + "', ");
                }
                _strSql.Append("ID_PAGAMENTO_POS_CONNECT = '" + TrataAspasSql(Pagamento.id) + "' ");
                _strSql.Append("WHERE CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
                _strSql.Append(" AND CD_VD = " + CodigoVenda.ToString());
                _strSql.Append(" AND ID_PEDIDO_POS_CONNECT = '" + TrataAspasSql(IdPedidoPosConnect) + "'");

                return clsObjetos.CN.ExecutaSQL(_strSql);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina ConfirmaPagamentoPosConnectVenda: " + ex.Message, false, false);
                return false;
            }
        }

        /// <summary>
        /// Inserts the PENDENTE payment row for a newly created order. Fields still unknown at
        /// creation (payment id, NSU, authorization, brand, holder) are stored as ''. The 16 values
        /// below must stay in the same order as the 16 listed columns.
        /// </summary>
        public bool CriarPagamentoPosConnectVenda(CriarPedidoResposta RespostaPosConnect, long CodigoVenda, double ValorOperacao)
        {
            try
            {
                StringBuilder _strSql = new StringBuilder();

                _strSql.Append("INSERT INTO PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO (cd_emp, cd_filial, cd_vd, id_pedido_pos_connect, dt_envio_pedido, ");
                _strSql.Append("    status_pedido_pos_connect, id_pagamento_pos_connect, nsu, tipo_transacao, cd_autorizacao_bandeira, qtd_parcelas, ");
                _strSql.Append("    numero_serie_terminal_pos, nm_bandeira, nm_portador_cartao, valor_pago, status_pagamento) VALUES ( ");
                _strSql.Append(clsObjetos.intCdEmp.ToString() + ", ");
                _strSql.Append(clsObjetos.intCdFilial.ToString() + ", ");
                _strSql.Append(CodigoVenda.ToString() + ", ");
                _strSql.Append("'" + TrataAspasSql(RespostaPosConnect.id) + "', ");
                _strSql.Append("current_timestamp, ");
                // Stores the order status returned by the creation call, uppercased.
                _strSql.Append("'" + TrataAspasSql(RespostaPosConnect.status.ToUpper()) + "', ");
                _strSql.Append("'', ");
                _strSql.Append("'', ");
                _strSql.Append("'" + TrataAspasSql(RespostaPosConnect.poi_payment_settings.payment_setup.type.ToUpper()) + "', ");
                _strSql.Append("'', ");
                _strSql.Append(RespostaPosConnect.poi_payment_settings.payment_setup.installments.ToString() + ", ");
                // Only the first terminal serial is stored; a null or empty list throws and the
                // method returns false after logging.
                _strSql.Append("'" + TrataAspasSql(RespostaPosConnect.poi_payment_settings.devices_serial_number[0]) + "', ");
                _strSql.Append("'', ");
                _strSql.Append("'', ");
                // Under a comma-decimal culture 1234.5 prints as "1234,5"; the replace turns it
                // into the SQL literal 1234.5.
                _strSql.Append(ValorOperacao.ToString().Replace(",", ".") + ", ");
                _strSql.Append("'PENDENTE')");

                return clsObjetos.CN.ExecutaSQL(_strSql);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina CriarPagamentoPosConnectVenda: " + ex.Message, false, false);
                return false;
            }
        }

        /// <summary>
        /// Closes the order remotely as canceled and, only if the API answered 200, marks the local
        /// row CANCELADO. A remote failure leaves the local row unchanged and returns false.
        /// </summary>
        public bool CancelarPedidoPosConnect(long CodigoVenda, string IdPedidoPosConnect)
        {
            try
            {
                Classes.FecharPedido.FecharPedidoResposta _objResposta =
                    this.FecharPedido(IdPedidoPosConnect, enumStatusPedidoPosConnect.canceled);
                
                if (_objResposta != null)
                {
                    StringBuilder _strSql = new StringBuilder();

                    _strSql.Append("UPDATE PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO SET STATUS_PEDIDO_POS_CONNECT = 'CANCELADO' ");
                    _strSql.Append("WHERE CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
                    _strSql.Append(" AND CD_VD = " + CodigoVenda.ToString());
                    _strSql.Append(" AND ID_PEDIDO_POS_CONNECT = '" + TrataAspasSql(IdPedidoPosConnect) + "'");

                    return clsObjetos.CN.ExecutaSQL(_strSql);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina CancelarPagamentoPosConnectVenda: " + ex.Message, false, false);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the shared list of active terminals (STATUS = 1) for the current branch. The
        /// list is cleared first so repeated calls do not duplicate entries. It is cleared again on
        /// any error, so a partial list is never left behind; for example an empty TERMINAL_PDV
        /// makes Convert.ToInt32 throw and leaves the list empty.
        /// </summary>
        public void PreencherListaTerminaisAtivos()
        {
            try
            {
                clsObjetos.ConfiguracoesPosConnect.ListaTerminaisAtivos.Clear();

                StringBuilder _strSql = new StringBuilder();
                DataSet Tab = new DataSet();
                _strSql.Append(" SELECT NUMERO_SERIE, DESCRICAO, TERMINAL_PDV ");
                _strSql.Append(" FROM POS_CONNECT_TERMINAL ");
                _strSql.Append(" WHERE STATUS = 1 AND CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
                if (clsObjetos.CN.getReg(ref Tab, _strSql, 1))
                {
                    foreach (DataRow _row in Tab.Tables[0].Rows)
                    {
                        Classes.Config.PosConnectTerminal _objPosTerminal = new Classes.Config.PosConnectTerminal();
                        _objPosTerminal.Cd_Filial = clsObjetos.intCdFilial;
                        _objPosTerminal.Cd_Cx = Convert.ToInt32((_row["TERMINAL_PDV"].ToString()));
                        _objPosTerminal.Descricao = _row["DESCRICAO"].ToString();
                        _objPosTerminal.Numero_Serie = _row["NUMERO_SERIE"].ToString();
                        clsObjetos.ConfiguracoesPosConnect.ListaTerminaisAtivos.Add(_objPosTerminal);
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina PosConnect.PreencherListaTerminaisAtivos: " + ex.Message, false, false);
                clsObjetos.ConfiguracoesPosConnect.ListaTerminaisAtivos.Clear();
            }
        }

        /// <summary>
        /// Decides whether PosConnect is enabled for this branch and loads its connection settings.
        /// Habilitado_PDV starts false and becomes true only when LIBERA_ACESSO_POS_CONNECT is set
        /// and a configuration row has a non-empty key, URL and account with TIPO_INTEGRACAO = 2.
        /// </summary>
        public void VerificarFilialHabilitadaPdv()
        {
            try
            {
                clsObjetos.ConfiguracoesPosConnect.Habilitado_PDV = false;
                
                if (clsParametros.LIBERA_ACESSO_POS_CONNECT)
                {
                    StringBuilder _strSql = new StringBuilder();
                    DataSet Tab = new DataSet();
                    _strSql.Append(" SELECT CHAVE_PRIVADA, URL_COMUNICACAO, ID_CONTA, TIPO_INTEGRACAO, TEMPO_CONFIRMACAO_VENDA ");
                    _strSql.Append(" FROM POS_CONNECT_CONFIGURACAO ");
                    _strSql.Append(" WHERE CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
                    _strSql.Append(" AND CHAVE_PRIVADA <> '' AND  URL_COMUNICACAO <> '' AND ID_CONTA <> '' AND TIPO_INTEGRACAO = 2");
                    if (clsObjetos.CN.getReg(ref Tab, _strSql, 1))
                    {
                        clsObjetos.ConfiguracoesPosConnect.Habilitado_PDV = true;
                        // Builds the HTTP Basic credential: the key as user name, a ":" and an
                        // empty password, encoded as ISO-8859-1 bytes and then Base64.
                        // CallRestPosConnect prefixes it with "Basic ".
                        clsObjetos.ConfiguracoesPosConnect.Chave_Privada = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes((Tab.Tables[0].Rows[0]["CHAVE_PRIVADA"].ToString() + ":")));
                        clsObjetos.ConfiguracoesPosConnect.Url_Comunicacao = Tab.Tables[0].Rows[0]["URL_COMUNICACAO"].ToString();
                        clsObjetos.ConfiguracoesPosConnect.Id_Conta = Tab.Tables[0].Rows[0]["ID_CONTA"].ToString();

                        // An empty or null TEMPO_CONFIRMACAO_VENDA makes Convert.ToInt32("")
                        // throw. Habilitado_PDV was already set true above, so the catch resets it
                        // to false.
                        int tempoConfirmacao = Convert.ToInt32(Tab.Tables[0].Rows[0]["TEMPO_CONFIRMACAO_VENDA"].ToString());
                        
                        // Zero and positive values are kept as they are; a negative value such as
                        // -1 falls back to 300.
                        if (tempoConfirmacao >= 0)
                        {
                            clsObjetos.ConfiguracoesPosConnect.Tempo_Confirmacao_Venda =
                                Convert.ToInt32(tempoConfirmacao);
                        }
                        else
                            clsObjetos.ConfiguracoesPosConnect.Tempo_Confirmacao_Venda = 300;
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina PosConnect.VerificarFilialHabilitadaPdv: " + ex.Message, false, false);
                clsObjetos.ConfiguracoesPosConnect.Habilitado_PDV = false;
            }
        }

        /// <summary>
        /// Asks for confirmation before cancelling a sale that has a paid, not yet cancelled
        /// PosConnect order, since the charge is not refunded here. It returns false only when the
        /// operator answers No. With no such row, or on any error, it returns true and does not
        /// block the cancellation.
        /// </summary>
        public bool ValidaCancelamentoVendaPosConnect(long CodigoEmpresa, long CodigoFilial, long CodigoVenda)
        {
            try
            {
                StringBuilder _strSql = new StringBuilder();
                _strSql.Append("SELECT id_pedido_pos_connect ");
                _strSql.Append(" FROM PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO ");
                _strSql.Append(" WHERE cd_emp = " + CodigoEmpresa.ToString());
                _strSql.Append(" AND cd_filial = " + CodigoFilial.ToString());
                _strSql.Append(" AND cd_vd = " + CodigoVenda.ToString());
                _strSql.Append(" AND status_pedido_pos_connect <> 'CANCELADO' AND status_pagamento = 'PAGO' ");
                DataSet _dt = new DataSet();

                if (clsObjetos.CN.getReg(ref _dt, _strSql, 1))
                {
                    if (clsFuncoes.Pergunta("O pagamento Pos Connect da venda não será estornado.\nEste procedimento deve ser feito pelo portal ou pela própria maquininha.\nDeseja prosseguir com o cancelamento da venda?", false) == System.Windows.Forms.DialogResult.No)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina: ValidaCancelamentoVendaPosConnect. " + ex.Message, false, false);
                return true;
            }
        }

        /// <summary>
        /// Closes as paid every RECEBIDO order of the sale, each through FecharPedidoPosConnect,
        /// which moves the row to BAIXADO. Each call catches its own errors and its result is
        /// ignored, so one failed order does not stop the rest.
        /// </summary>
        public void FecharPedidosPosConnectVenda(long CodigoEmpresa, long CodigoFilial, long CodigoVenda)
        {
            try
            {
                StringBuilder _strSql = new StringBuilder();
                _strSql.Append("SELECT id_pedido_pos_connect ");
                _strSql.Append(" FROM PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO ");
                _strSql.Append(" WHERE cd_emp = " + CodigoEmpresa.ToString());
                _strSql.Append(" AND cd_filial = " + CodigoFilial.ToString());
                _strSql.Append(" AND cd_vd = " + CodigoVenda.ToString());
                _strSql.Append(" AND status_pedido_pos_connect = 'RECEBIDO' ");
                DataSet _dt = new DataSet();
                if (clsObjetos.CN.getReg(ref _dt, _strSql, 1))
                {
                    foreach (DataRow _dr in _dt.Tables[0].Rows)
                    {
                        // The rows are selected by the CodigoFilial parameter, but the update
                        // inside FecharPedidoPosConnect filters by clsObjetos.intCdFilial; the two
                        // must match for the row to change.
                        this.FecharPedidoPosConnect(
                            CodigoVenda, _dr["id_pedido_pos_connect"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina FecharPedidosPosConnectVenda: " + ex.Message, false, false);
            }
        }

        /// <summary>
        /// PATCHes the order closed with status "paid" and, only if the API answered 200, sets the
        /// local row to BAIXADO. It returns false when the remote call fails.
        /// </summary>
        public bool FecharPedidoPosConnect(long CodigoVenda, string IdPedidoPosConnect)
        {
            try
            {
                Classes.FecharPedido.FecharPedidoResposta _objResposta =
                    this.FecharPedido(IdPedidoPosConnect, enumStatusPedidoPosConnect.paid);

                if (_objResposta != null)
                {
                    StringBuilder _strSql = new StringBuilder();

                    _strSql.Append("UPDATE PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO SET STATUS_PEDIDO_POS_CONNECT = 'BAIXADO' ");
                    _strSql.Append("WHERE CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
                    _strSql.Append(" AND CD_VD = " + CodigoVenda.ToString());
                    _strSql.Append(" AND ID_PEDIDO_POS_CONNECT = '" + TrataAspasSql(IdPedidoPosConnect) + "'");

                    return clsObjetos.CN.ExecutaSQL(_strSql);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina CancelarPagamentoPosConnectVenda: " + ex.Message, false, false);
                return false;
            }
        }

        /// <summary>
        /// Cancels remotely every order of the sale not already CANCELADO, including BAIXADO and
        /// PENDENTE ones, through CancelarPedidoPosConnect. Results are ignored, and the per-order
        /// update filters by clsObjetos.intCdFilial rather than the CodigoFilial parameter.
        /// </summary>
        public void CancelarPedidosPosConnectVenda(long CodigoEmpresa, long CodigoFilial, long CodigoVenda)
        {
            try
            {
                StringBuilder _strSql = new StringBuilder();
                _strSql.Append("SELECT id_pedido_pos_connect ");
                _strSql.Append(" FROM PDV_VD_POS_CONNECT_PEDIDO_PAGAMENTO ");
                _strSql.Append(" WHERE cd_emp = " + CodigoEmpresa.ToString());
                _strSql.Append(" AND cd_filial = " + CodigoFilial.ToString());
                _strSql.Append(" AND cd_vd = " + CodigoVenda.ToString());
                _strSql.Append(" AND status_pedido_pos_connect <> 'CANCELADO' ");
                DataSet _dt = new DataSet();
                if (clsObjetos.CN.getReg(ref _dt, _strSql, 1))
                {
                    foreach (DataRow _dr in _dt.Tables[0].Rows)
                    {
                        this.CancelarPedidoPosConnect(
                            CodigoVenda, _dr["id_pedido_pos_connect"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina: CancelaPedidosPosConnect. " + ex.Message, false, false);
            }
        }

        /// <summary>
        /// Sends one request and returns the body only for HTTP 200. Any other status, including
        /// other 2xx codes, returns "", which the typed wrappers turn into null. Both the request
        /// JSON and the response body are written to the system log.
        /// </summary>
        public string CallRestPosConnect(string URL, string Method, object jsonObject)
        {
            // ServicePointManager is process-wide, so this forces TLS 1.2 for later connections
            // made through it, not just this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var client = new RestClient(URL);
            var _request = new RestRequest();
            // Method must match a RestSharp.Method member name exactly ("GET", "POST", "PATCH");
            // any other text makes Enum.Parse throw, and this method does not catch it.
            _request.Method = (RestSharp.Method)Enum.Parse(typeof(RestSharp.Method), Method);
            _request.AddHeader("Accept", "*/*");
            _request.AddHeader("AcceptType", "application/json");
            _request.AddHeader("Content-Type", "application/json");
            _request.AddHeader("ServiceRefererName", clsObjetos.ConfiguracoesPosConnect.Id_Conta);
            // Chave_Privada is already Base64-encoded by VerificarFilialHabilitadaPdv, so it is
            // sent as is.
            _request.AddHeader("Authorization", "Basic " + clsObjetos.ConfiguracoesPosConnect.Chave_Privada);
            if (jsonObject != null)
            {
                string _json = JsonConvert.SerializeObject(jsonObject, Formatting.Indented);
                clsFuncoes.LogSistema("Envio CallRest URL(" + URL + "): " + _json, false, false);
                _request.AddParameter("undefined", _json, ParameterType.RequestBody);
            }
            client.Timeout = -1;
            client.ReadWriteTimeout = -1;
            _request.Timeout = -1;
            _request.ReadWriteTimeout = -1;
            IRestResponse Response = client.Execute(_request);
            clsFuncoes.LogSistema("Resposta CallRest URL(" + URL + "): " + Response.Content.ToString(), false, false);

            if (Response.StatusCode == HttpStatusCode.OK)
            {
                return Response.Content.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Finds the local card administrator code for a brand by joining the PosConnect brand
        /// table to its link table and RC_ADM_CARTAO. The brand is matched as a case-insensitive
        /// substring through ILIKE, so "VISA" matches any brand name containing it. Only the first
        /// row returned is used, and "0" means no match or an error.
        /// </summary>
        private string RetornaCdAdmCartaoBandeira(string descricaoBandeira, string numeroParcelas, string tipoPagamento)
        {
            try
            {
                StringBuilder _strSql = new StringBuilder();
                DataSet Tab = new DataSet();

                _strSql.Append(@" SELECT 
                                        RAC.CD_ADM_CARTAO 
                                    FROM 
                                        POS_CONNECT_BANDEIRA PCB
                                    INNER JOIN 
                                        POS_CONNECT_VINCULO_BANDEIRA_IXLEDOR PCV
                                        ON PCB.CD_BANDEIRA = PCV.CD_BANDEIRA_POS_CONNECT
                                    INNER JOIN 
                                        RC_ADM_CARTAO RAC
                                        ON PCV.CD_BANDEIRA_IXLEDOR = RAC.CD_ADM_CARTAO
                                    WHERE 
                                        PCB.NOME ILIKE '%" + TrataAspasSql(descricaoBandeira) + "%'");

                // The installment filter is added only when numeroParcelas passes IsNumeric;
                // otherwise any installment count matches.
                if (numeroParcelas.IsNumeric())
                {
                    _strSql.Append(" AND PARC = " + numeroParcelas.ToLong().ToString());
                }

                // Credit restricts to operation type 2 with TP_ADM 2, and debit to type 1 with
                // TP_ADM 3; any other type adds no restriction.
                if (tipoPagamento.ToUpper() == "CREDIT")
                {
                    _strSql.Append(" AND PCV.CD_TIPO_OPERACAO_POS_CONNECT = 2 ");
                    _strSql.Append(" AND TP_ADM = 2 ");
                }
                else if (tipoPagamento.ToUpper() == "DEBIT")
                {
                    _strSql.Append(" AND PCV.CD_TIPO_OPERACAO_POS_CONNECT = 1 ");
                    _strSql.Append(" AND TP_ADM = 3 ");
                }

                if (!clsObjetos.CN.getReg(ref Tab, _strSql, 1))
                    return "0";
                else
                    return Tab.Tables[0].Rows[0]["CD_ADM_CARTAO"].ToString();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina RetornaCdAdmCartaoBandeira. " + ex.Message, false, false);
                return "0";
            }
        }

        /// <summary>
        /// Doubles single quotes for SQL string literals, for example a'b becomes a''b. A null
        /// input returns null.
        /// </summary>
        private static string TrataAspasSql(string valor)
        {
            return valor?.Replace("'", "''");
        }
    }
}
