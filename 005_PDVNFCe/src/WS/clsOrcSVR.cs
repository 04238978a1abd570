/*
 * Connects the point-of-sale client to a head-office order server. It runs SQL reads and writes
 * there, settles and reverses credit invoices, posts agreement sales, loyalty-point debits and
 * customer records, and fetches a document. Most public methods first call
 * IniciaConexaoServidorOrcamento, which reads the branch's server list, probes the servers,
 * creates the SOAP client in _OrcSrv and sets _etpConexaoServer. The method then branches on that
 * field to a private _WS_ helper or a _ConexaoDireta_ helper. The direct helpers share the global
 * clsObjetos.CNDBOnline connection and close it after their work only when KeepConnection is
 * false. Errors mostly end as a log entry or a clsFuncoes dialog and a false, null or empty
 * return.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using System.Linq;
using System.Collections;
using System.Net;
using System.Text;

namespace PDVNFCe.WS
{
    /// <summary>
    /// Keeps the SOAP client, the last known server status and the chosen connection type as
    /// instance state. A method that skips initialisation therefore depends on an earlier call
    /// having filled these fields.
    /// </summary>
    public class clsOrcSVR
    {
        /// <summary>
        /// Client for the order web service. It stays null until _WS_InicializaWS runs, and each
        /// candidate server URL probed there gets a fresh instance.
        /// </summary>
        private OrcSRV.OrcamentoSRVClient _OrcSrv;
        /// <summary>
        /// Set to NaoConfig when the server list can't be read, Offline just before servers are
        /// probed, and Online once a server answers or the direct connection is open.
        /// </summary>
        private enumStWS _StatusServidor;
        /// <summary>
        /// Filled with an exception message only by ExecuteSql and by the web-service
        /// agreement-sale path. Nothing here clears it, so it can still hold a message from an
        /// earlier call.
        /// </summary>
        private string _RetornoWS;
        /// <summary>
        /// Picks between the _WS_ and _ConexaoDireta_ helpers in the public methods.
        /// IniciaConexaoServidorOrcamento overwrites it on every call, so a value set through the
        /// public setter lasts only until the next initialisation.
        /// </summary>
        private enumTpConexaoServer _etpConexaoServer;

        public enumTpConexaoServer etpConexaoServer
        {
            get { return this._etpConexaoServer; }
            set { this._etpConexaoServer = value; }
        }

        /// <summary>
        /// When false, the direct helpers close clsObjetos.CNDBOnline after a successful query or
        /// update, and in the finally blocks of the transactional inserts. The backing field starts
        /// as true, which keeps the shared connection open between calls.
        /// </summary>
        public bool KeepConnection
        {
            get { return this._bKeepConnection; }
            set { this._bKeepConnection = value; }
        }

        private bool _bKeepConnection = true;

        public clsOrcSVR()
        {
        }

        /// <summary>
        /// AdicionaDebitoPontosFidelidade, ServidorOnline and AdicionaCliente read this property on
        /// the shared clsObjetos.WsOrc instance, not on the object they run in, so the two values
        /// can differ.
        /// </summary>
        public enumStWS StatusServidor
        {
            get { return this._StatusServidor; }
            set { this._StatusServidor = value; }
        }

        /// <summary>
        /// Read-only to callers. It is meaningful only after a false result from ExecuteSql or from
        /// the web-service agreement-sale path.
        /// </summary>
        public string RetornoWS
        {
            get { return _RetornoWS; }
        }

        /// <summary>
        /// Opens the shared head-office database connection from company parameters, or reuses it
        /// when it is already open. On success it sets the type to Direta and the status to Online
        /// and returns true. It returns false on a missing parameter, a failed open or an
        /// exception.
        /// </summary>
        private bool _ConexaoDireta_IniciaConexao()
        {
            bool bRetorno = false;
            string sSecao = PDVXML.ServerDB;
            string sServer = string.Empty, sDataBase = string.Empty, sLogin = string.Empty, sSenha = string.Empty, sPort = "1433";

            try
            {
                // Only a null or closed connection leads to the parameter checks and a new open.
                // An open connection is reused as it is, and nothing is written to the
                // configuration.
                if (clsObjetos.CNDBOnline == null || !clsObjetos.CNDBOnline.StateOpen)
                {
                    clsFuncoes.LogSistema("Abrindo a conexao direta om o servidor da matriz.");
                    sServer = clsParametros.ACESSO_SERVIDOR_BANCO_DE_DADOS;

                    sDataBase = clsParametros.ACESSO_NOME_BANCO_DE_DADOS;

                    sLogin = clsParametros.ACESSO_USUARIO_BANCO_DE_DADOS;

                    sSenha = clsParametros.ACESSO_SENHA_BANCO_DE_DADOS;

                    // Each of the four parameters must be non-blank after trimming. The first
                    // blank one shows a warning naming the parameter and returns false before any
                    // configuration value is written.
                    if (sServer.Trim().Length == 0)
                    {
                        clsFuncoes.Advertencia("Servidor não informado no parâmetro por empresa ACESSO_SERVIDOR_BANCO_DE_DADOS.");
                        return false;
                    }

                    if (sDataBase.Trim().Length == 0)
                    {
                        clsFuncoes.Advertencia("Banco de dados não informado no parâmetro por empresa ACESSO_NOME_BANCO_DE_DADOS.");
                        return false;
                    }

                    if (sLogin.Trim().Length == 0)
                    {
                        clsFuncoes.Advertencia("Usuario do banco de dados não informado no parâmetro por empresa ACESSO_USUARIO_BANCO_DE_DADOS.");
                        return false;
                    }

                    if (sSenha.Trim().Length == 0)
                    {
                        clsFuncoes.Advertencia("Senha do banco de dados não informado no parâmetro por empresa ACESSO_SENHA_BANCO_DE_DADOS.");
                        return false;
                    }

                    // The stored password parameter is decrypted here. Like the other four values,
                    // it then passes through Crypt2 when written below, so every value stored in
                    // the section goes through Crypt2.
                    sSenha = clsFuncoes.DeCrypt(sSenha);


                    // Host, database, user, password and the fixed port are all written under the
                    // PDVXML.ServerDB section before AbreConexao is called on the global
                    // connection by ref.
                    clsFuncoes.SetConfig(sSecao, PDVXML.SecaoServerDB.Host, clsFuncoes.Crypt2(sServer));
                    clsFuncoes.SetConfig(sSecao, PDVXML.SecaoServerDB.DataBase, clsFuncoes.Crypt2(sDataBase));
                    clsFuncoes.SetConfig(sSecao, PDVXML.SecaoServerDB.UserName, clsFuncoes.Crypt2(sLogin));
                    clsFuncoes.SetConfig(sSecao, PDVXML.SecaoServerDB.Password, clsFuncoes.Crypt2(sSenha));
                    clsFuncoes.SetConfig(sSecao, PDVXML.SecaoServerDB.Port, clsFuncoes.Crypt2(sPort));

                    // A false return from AbreConexao raises nothing. bRetorno stays false, and
                    // the status and type fields keep whatever values they had before.
                    if (PersistenciaDB.clsDBInteracao.AbreConexao(ref clsObjetos.CNDBOnline, 2))
                    {
                        clsFuncoes.LogSistema("Servidor da matriz conectado.");
                        this._etpConexaoServer = enumTpConexaoServer.Direta;
                        _StatusServidor = enumStWS.Online;
                        bRetorno = true;
                    }


                }
                else
                {
                    bRetorno = true;
                    this._etpConexaoServer = enumTpConexaoServer.Direta;
                    _StatusServidor = enumStWS.Online;
                    clsFuncoes.LogSistema("Servidor da matriz conectado.");
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and shown as a critical message, and the method then
                // returns false. The status fields may already have been changed if the exception
                // came after a successful open.
                string sMsg = "Falha ao comunicar com o servidor da matriz. \n" + e.Message;
                clsFuncoes.LogSistema(sMsg);
                    clsFuncoes.Critica(sMsg);

            }

            return bRetorno;
        }

        /// <summary>
        /// Inicializa conexao com o servidor de orçamento
        /// </summary>
        /// <returns></returns>
        public bool IniciaConexaoServidorOrcamento()
        {
            // The type is set to WebService just before it is tested, so each call goes through
            // _WS_InicializaWS. That call reads the server list and probes the servers again, so a
            // public method that starts with this call pays for a full probe every time.
            bool bRetorno = false;
            enumTpConexaoServer tpConexao = enumTpConexaoServer.WebService;
            this._etpConexaoServer = enumTpConexaoServer.WebService;
            if (this._etpConexaoServer == enumTpConexaoServer.WebService)
            {
                bRetorno = this._WS_InicializaWS();
            }
            else
            {
                bRetorno = this._ConexaoDireta_IniciaConexao();
            }

            return bRetorno;
        }

        #region WS

        /// <summary>
        /// Inicializa o webservice que grava a nota
        /// </summary>
        /// <returns></returns>
        private bool _WS_InicializaWS()
        {
            // Reads the branch's candidate servers and tries them in order until one answers a
            // test query. It then saves which server was used, and whether it is offline, through
            // MovimentoCaixa. It returns true only when a server answered and that save succeeded.
            try
            {
                // Built on the local connection clsObjetos.CN, which also serves the server-list
                // read. Only its DadosWSOrc property and AtualizaServidoresWSOrc method are used
                // here.
                PDVNFCe.PersistenciaDB.MovimentoCaixa MovimentoCaixa_1 = new PDVNFCe.PersistenciaDB.MovimentoCaixa(clsObjetos.CN);
                StringBuilder strSql = new StringBuilder();
                DataSet dsServidorOnLine = new DataSet();

                // Turns off the HTTP 100-Continue handshake for connections managed by
                // ServicePointManager, so SOAP POST bodies are sent without first waiting for an
                // interim reply from the server.
                System.Net.ServicePointManager.Expect100Continue = false;

                string srv = string.Empty;
                int tpConexao = 0;
                int cd_srv_off = -1;
                int cd_srv = 0;

                bool bAchouServidor = false;

                strSql.Clear();
                // Rows are sorted by the offline flag and then by cd_srv. Servers not marked
                // offline are therefore tried first, lowest code first, followed by those marked
                // offline.
                strSql.Append(" SELECT cd_srv, srv, offline,tp_conexao");
                strSql.Append(" FROM prc_filial_srv_orc");
                strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
                strSql.Append(" ORDER BY offline, cd_srv");

                // When getReg reports failure, the status becomes NaoConfig and no server is
                // probed. Callers see false with no dialog from this method.
                if (!clsObjetos.CN.getReg(ref dsServidorOnLine, strSql, 1))
                {
                    this._StatusServidor = enumStWS.NaoConfig;
                    return false;
                }
                // The status stays Offline from here until a probe succeeds, including when the
                // user declines the retry below.
                this._StatusServidor = enumStWS.Offline;
                // Because of the sort, a first row flagged offline means every listed server is
                // flagged. The user is asked whether to try anyway; answering No returns false
                // without probing, and answering Yes probes all rows.
                if (dsServidorOnLine.Tables[0].Rows[0]["offline"].ToInt32() == 1)
                {
                    if (clsFuncoes.Pergunta("Servidores OFF-LINE. \nDeseja tentar restabelecer a conexão?", false) == DialogResult.No)
                    {
                        return false;
                    }
                }
                else
                {
                    cd_srv_off = dsServidorOnLine.Tables[0].Rows[0]["cd_srv"].ToInt32();
                }

                // Rows are probed one at a time. An exception on one server is logged and the loop
                // moves on to the next; an empty result also moves on, but without a log entry.
                foreach (DataRow r in dsServidorOnLine.Tables[0].Rows)
                {
                    try
                    {
                        tpConexao = r["tp_conexao"].ToInt32();
                        //Url do WS
                        string url = string.Empty;
                        url = "http://" + r["srv"].ToString() + "/orcamento-server/services/OrcamentoSRVService?wsdl";
                            clsFuncoes.LogSistema("Instaciando WS orcamento...");
                            // A new client is created for every candidate. After the loop, _OrcSrv
                            // points at the last server tried, whether or not that server
                            // answered.
                            this._OrcSrv = new OrcSRV.OrcamentoSRVClient("OrcamentoSRVServicePort", url); ;
                        clsFuncoes.LogSistema("WS orcamento instanciado...");
                        strSql.Clear();
                        // The test query asks the server for this branch's own row in prc_filial.
                        // Any non-empty answer is taken as proof that the service works and knows
                        // this branch.
                        strSql.Append(" SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;");
                        strSql.Append(" SELECT cd_filial");
                        strSql.Append(" FROM prc_filial ");
                        strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                        strSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
                        strSql.Append(" ;COMMIT;");
                        clsFuncoes.LogSistema("Testando Url :"+url);
                        OrcSRV.resultadoConsulta[] resCons = this._OrcSrv.getConsultaSql(strSql.ToString());

                        // cd_srv and srv are recorded only after the call returns. After the loop
                        // they name the server that answered, or the last server tried when none
                        // did.
                        cd_srv = r["cd_srv"].ToInt32();
                        srv = r["srv"].ToString();

                        // Only a non-null, non-empty result counts. The first server that gives
                        // one sets the status to Online and ends the loop, so later rows are never
                        // probed.
                        if (resCons != null && resCons.Length > 0)
                        {
                            this._StatusServidor = enumStWS.Online;

                                    clsFuncoes.LogSistema("WS orcamento OK...");
                            bAchouServidor = true;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Both identifiers are recorded on failure too. A last row that throws is
                        // therefore the server saved below with the offline flag.
                        clsFuncoes.LogSistema("Ocorreu um erro ao conectar no servidor " + r["srv"].ToString() + "\nErro: " + ex.Message);
                        srv = r["srv"].ToString();
                        cd_srv = r["cd_srv"].ToInt32();
                    }
                }

                // Both branches fill the same fields; only offline differs, 0 when a server
                // answered and 1 otherwise. When no row could be probed, cd_srv stays 0 and srv
                // stays empty.
                PDVNFCe.ClassesBD.PRC_FILIAL_SRV_ORC Servidor = new PDVNFCe.ClassesBD.PRC_FILIAL_SRV_ORC();
                if (bAchouServidor)
                {
                    Servidor.cd_emp = clsObjetos.intCdEmp;
                    Servidor.cd_filial = clsObjetos.intCdFilial;
                    Servidor.cd_srv = cd_srv;
                    Servidor.srv = srv;
                    Servidor.offline = 0;
                }
                else
                {
                    Servidor.cd_emp = clsObjetos.intCdEmp;
                    Servidor.cd_filial = clsObjetos.intCdFilial;
                    Servidor.cd_srv = cd_srv;
                    Servidor.srv = srv;
                    Servidor.offline = 1;

                }
                // The chosen server is stored on the MovimentoCaixa object and passed to
                // AtualizaServidoresWSOrc with offline converted to bool. A failed update shows a
                // critical message and returns false, even when a server did answer.
                MovimentoCaixa_1.DadosWSOrc = Servidor;
                if (!MovimentoCaixa_1.AtualizaServidoresWSOrc(Servidor, Servidor.offline.ToBool()))
                {
                    clsFuncoes.Critica("Não foi possivel atualizar a lista de servidores.");
                    return false;
                }


                // Reaching this point with no responding server returns false after the offline
                // record was already saved. The type field keeps the WebService value set by the
                // caller.
                if (bAchouServidor)
                {
                    this._etpConexaoServer = enumTpConexaoServer.WebService;
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // An exception outside the per-server try is shown as a critical message and
                // returns false. One such case is reading Rows[0] from a table with no rows.
                PDVNFCe.Basicos.clsFuncoes.Critica(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs a read query on the order server. dsRet receives the result, and true means data
        /// rows came back. A failed connection setup or any exception returns false without a
        /// message from this method.
        /// </summary>
        public bool getConsultaSql(ref DataSet dsRet, StringBuilder strSql, int intTimeout = -1)
        {
            bool bRetorno = false;

            try
            {
                // The connection is re-initialised on every call, so the server list is re-read
                // and probed before each query.
                if (!IniciaConexaoServidorOrcamento())
                {
                    return bRetorno;
                }

                // Branches on the type that the initialisation just above stored in the field.
                if (this._etpConexaoServer == enumTpConexaoServer.WebService)
                {
                    if (this._WS_getConsulta(ref dsRet, strSql, intTimeout))
                    {
                        bRetorno = true;
                    }
                }
                else
                {
                    if (this._ConexaoDireta_getConsultaSQL(ref dsRet, strSql, intTimeout))
                    {
                        bRetorno = true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return bRetorno;

        }

        /// <summary>
        /// Builds a settlement request from the open credit-receipt coupon of this register and
        /// movement date. The request holds one receipt entry per payment type, the cheque details,
        /// and the coupon total spread over purchase instalments and invoices. It is sent through
        /// _WS_ConfirmaBaixaFatura. objFaturasPagas receives the reply, and true means the reply
        /// carried a non-zero cdCtrPgto.
        /// </summary>
        public bool ConfirmaBaixaFatura(ref OrcSRV.faturaPaga objFaturasPagas, int intTimeout = -1)
        {
            bool bRetorno = false;

            try
            {
                StringBuilder strSql = new StringBuilder();
                DataSet dsValor = new DataSet();
                DataSet dsCompra = new DataSet();
                DataRow rCompras, rValor;
                OrcSRV.fatura objFatura = new OrcSRV.fatura();

                var listRcCred = new List<OrcSRV.rcCred>();
                OrcSRV.rcCred rcCred;

                var listChqLancCpl = new List<OrcSRV.chqLancCpl>();
                OrcSRV.chqLancCpl chqLancCpl;

                var listDebitoCompras = new List<OrcSRV.debitoCompras>();
                var listDebitoFatura = new List<OrcSRV.debitoFatura>();

                strSql.Clear();
                // The view is filtered by company, current control code, movement date and
                // register, and only ST_CUPOM 0 rows are kept. The same rows later become the
                // instalment and invoice lines.
                strSql.Append(" SELECT V_RECEBIMENTO_CREDIARIO.*");
                strSql.Append(" FROM V_RECEBIMENTO_CREDIARIO");
                strSql.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());
                strSql.Append(" AND CD_CTR = " + PersistenciaDB.CupomNaoFiscal.lngCdCtr.ToString());
                strSql.Append(" AND DT_CUPOM = " + PersistenciaDB.MovimentoCaixa.sDtMovimento.PreparaData());
                strSql.Append(" AND CD_CX = " + clsObjetos.intNrCaixa.ToString());
                strSql.Append(" AND ST_CUPOM = 0 ");

                // When there is nothing to settle, a critical message is shown and false is
                // returned before any server contact.
                if (!clsObjetos.CN.getReg(ref dsValor, strSql, 1))
                {
                    clsFuncoes.Critica("Débitos não localizados para realizar recebimento.");
                    return false;
                }

                // Only the first view row supplies the header totals and the payment split.
                // Payment columns on any further rows are not added in.
                DataRow row = dsValor.Tables[0].Rows[0];

                objFatura.cdEmp = row["cd_emp"].ToInt32();
                objFatura.cdFilial = row["cd_filial"].ToInt32();
                objFatura.vlrTotalDebitos = row["vlr_tot_cupom"].ToDouble();

                // The hash is appended to the new object's hashProtocolo. Both total fields take
                // vlr_tot_cupom, so the request always sends equal debit and payment totals.
                objFatura.hashProtocolo = objFatura.hashProtocolo + row["hash_protocolo"].ToString();
                objFatura.vlrTotalPagto = row["vlr_tot_cupom"].ToDouble();
                // The movement date is sent as text in yyyy-MM-dd form, unlike the receipt dates
                // below, which are sent as date values.
                objFatura.dataBaixa = PDVNFCe.Basicos.ExtensionMethods.FormatarData(PersistenciaDB.MovimentoCaixa.sDtMovimento, "yyyy-MM-dd");

                PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Cod. Emp: " + objFatura.cdEmp.ToString(), false, false);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Cod. Filial: " + objFatura.cdFilial.ToString(), false, false);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Total Debitos: " + objFatura.vlrTotalDebitos.ToString(), false, false);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("PROTOCOLO HASH: " + objFatura.hashProtocolo, false, false);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Total Pago: " + objFatura.vlrTotalPagto.ToString(), false, false);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Data Baixa: " + objFatura.dataBaixa, false, false);
                PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);


                //DINHEIRO
                if (row["vlr_dinh"].ToDouble() > 0)
                {
                    // One receipt entry is built for each payment type with a positive amount;
                    // this block handles cash. The three blocks differ only in the amount column
                    // and cdDoc, so a coupon paid 30 in cash and 70 by card produces two entries,
                    // 30 and 70.
                    rcCred = new OrcSRV.rcCred();
                    rcCred.cdEmp = row["cd_emp"].ToInt32();
                    rcCred.cdFilial = row["cd_filial"].ToInt32();
                    rcCred.cdRcDeb = 0;
                    rcCred.cdDpLanc = 0;
                    rcCred.dtPag = row["dt_cupom"].ToDate();
                    rcCred.vlPgto = row["vlr_dinh"].ToDouble();
                    rcCred.vlJur = 0;
                    rcCred.vlDesc = 0;
                    rcCred.cdHist = 0;
                    rcCred.cdUsu = row["cd_usu"].ToInt32();
                    // cdDoc carries the code of the enumTipodoc member, obtained through
                    // GetHashCode on that member.
                    rcCred.cdDoc = enumTipodoc.Tp_Dinheiro.GetHashCode();
                    rcCred.cdCnt = 0;
                    rcCred.hist = "";
                    rcCred.vlrComis = 0;
                    rcCred.vlrGlosa = 0;
                    rcCred.tpLanc = 0;
                    // Setting dtPagSpecified to true is what makes the generated SOAP proxy
                    // serialize dtPag. Without it, the payment date is left out of the request.
                    rcCred.dtPagSpecified = true;

                    listRcCred.Add(rcCred);

                    PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro:  cdEmp " + rcCred.cdEmp.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: cdFilial: " + rcCred.cdFilial.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: cdFilial: " + rcCred.cdRcDeb.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: cdDpLanc: " + rcCred.cdDpLanc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: dtPag: " + rcCred.dtPag.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: vlPgto: " + rcCred.vlPgto.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: vlJur: " + rcCred.vlJur.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: vlDesc: " + rcCred.vlDesc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: cdHist: " + rcCred.cdHist.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: cdUsu: " + rcCred.cdUsu.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: cdDoc: " + rcCred.cdDoc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: cdCnt: " + rcCred.cdCnt.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: hist: " + rcCred.hist, false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: vlrComis: " + rcCred.vlrComis.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: vlrGlosa: " + rcCred.vlrGlosa.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Dinheiro: tpLanc: " + rcCred.tpLanc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                }

                //CHEQUES
                if (row["vlr_chqs"].ToDouble() > 0)
                {
                    // Same structure as the cash entry, using vlr_chqs and the cheque document
                    // code.
                    rcCred = new OrcSRV.rcCred();
                    rcCred.cdEmp = row["cd_emp"].ToInt32();
                    rcCred.cdFilial = row["cd_filial"].ToInt32();
                    rcCred.cdRcDeb = 0;
                    rcCred.cdDpLanc = 0;
                    rcCred.dtPag = row["dt_cupom"].ToDate();
                    rcCred.vlPgto = row["vlr_chqs"].ToDouble();
                    rcCred.vlJur = 0;
                    rcCred.vlDesc = 0;
                    rcCred.cdHist = 0;
                    rcCred.cdUsu = row["cd_usu"].ToInt32();
                    rcCred.cdDoc = enumTipodoc.Tp_Cheques.GetHashCode();
                    rcCred.cdCnt = 0;
                    rcCred.hist = "";
                    rcCred.vlrComis = 0;
                    rcCred.vlrGlosa = 0;
                    rcCred.tpLanc = 0;
                    rcCred.dtPagSpecified = true;

                    listRcCred.Add(rcCred);

                    PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdEmp : " + rcCred.cdEmp.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdFilial : " + rcCred.cdFilial.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdRcDeb : " + rcCred.cdRcDeb.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdDpLanc : " + rcCred.cdDpLanc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque dtPag : " + rcCred.dtPag.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque vlPgto : " + rcCred.vlPgto.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque vlJur : " + rcCred.vlJur.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque vlDesc : " + rcCred.vlDesc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdHist : " + rcCred.cdHist.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdUsu : " + rcCred.cdUsu.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdDoc : " + rcCred.cdDoc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque cdCnt : " + rcCred.cdCnt.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque hist : " + rcCred.hist, false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque vlrComis : " + rcCred.vlrComis.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque vlrGlosa : " + rcCred.vlrGlosa.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cheque tpLanc : " + rcCred.tpLanc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                }

                //CARTAO CREDITO
                if (row["vlr_cartao"].ToDouble() > 0)
                {
                    // Same structure as the cash entry, using vlr_cartao and the credit-card
                    // document code.
                    rcCred = new OrcSRV.rcCred();
                    rcCred.cdEmp = row["cd_emp"].ToInt32();
                    rcCred.cdFilial = row["cd_filial"].ToInt32();
                    rcCred.cdRcDeb = 0;
                    rcCred.cdDpLanc = 0;
                    rcCred.dtPag = row["dt_cupom"].ToDate();
                    rcCred.vlPgto = row["vlr_cartao"].ToDouble();
                    rcCred.vlJur = 0;
                    rcCred.vlDesc = 0;
                    rcCred.cdHist = 0;
                    rcCred.cdUsu = row["cd_usu"].ToInt32();
                    rcCred.cdDoc = enumTipodoc.Tp_Cartoes_Cred.GetHashCode();
                    rcCred.cdCnt = 0;
                    rcCred.hist = "";
                    rcCred.vlrComis = 0;
                    rcCred.vlrGlosa = 0;
                    rcCred.tpLanc = 0;
                    rcCred.dtPagSpecified = true;

                    listRcCred.Add(rcCred);

                    PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao  cdEmp: " + rcCred.cdEmp.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao  cdFilial: " + rcCred.cdFilial.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao cdRcDeb: " + rcCred.cdRcDeb.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao cdDpLanc: " + rcCred.cdDpLanc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao dtPag: " + rcCred.dtPag.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao vlPgto: " + rcCred.vlPgto.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao vlJur: " + rcCred.vlJur.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao vlDesc: " + rcCred.vlDesc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao cdHist: " + rcCred.cdHist.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao cdUsu: " + rcCred.cdUsu.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao cdDoc: " + rcCred.cdDoc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao cdCnt: " + rcCred.cdCnt.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao hist: " + rcCred.hist, false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao vlrComis: " + rcCred.vlrComis.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao vlrGlosa: " + rcCred.vlrGlosa.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Valor Pago Cartao tpLanc: " + rcCred.tpLanc.ToString(), false, false);
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                }

                // rcCreds is an empty array, not null, when no payment column is positive.
                objFatura.rcCreds = listRcCred.ToArray();

                strSql.Clear();
                strSql.Append(" SELECT V_CUPOMNAOFISCAL_CHEQUE.*");
                strSql.Append(" FROM V_CUPOMNAOFISCAL_CHEQUE");
                strSql.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());
                strSql.Append(" AND CD_CTR = " + PersistenciaDB.CupomNaoFiscal.lngCdCtr.ToString());
                strSql.Append(" AND DT_CUPOM = " + PersistenciaDB.MovimentoCaixa.sDtMovimento.PreparaData());
                strSql.Append(" AND CD_CX = " + clsObjetos.intNrCaixa.ToString());


                // Cheque details come from a second view with the same filters except the coupon
                // status. A failed read is not treated as an error; it just leaves chqLancCpls
                // unset.
                if (clsObjetos.CN.getReg(ref dsCompra, strSql, 1))
                {
                    rCompras = dsCompra.Tables[0].Rows[0];
                    // Only the first row's vlr_chq decides whether cheques are listed. When it is
                    // positive, every row of the view becomes a cheque entry, whatever its own
                    // value.
                    if (rCompras["vlr_chq"].ToDouble() > 0)
                    {
                        foreach (DataRow rowItemCompras in dsCompra.Tables[0].Rows)
                        {
                            rCompras = rowItemCompras;
                            chqLancCpl = new OrcSRV.chqLancCpl();
                            chqLancCpl.dtVencto = rCompras["dt_vencto"].ToDate();
                            // The emission and deposit dates both take dt_vencto, so all three
                            // dates sent for a cheque are the same.
                            chqLancCpl.dtEmi = rCompras["dt_vencto"].ToDate();
                            chqLancCpl.dtCps = rCompras["dt_vencto"].ToDate();
                            chqLancCpl.cdEmp = clsObjetos.intCdEmp;
                            chqLancCpl.cdChq = 0;
                            chqLancCpl.nrChq = rCompras["nr_chq"].ToString();
                            chqLancCpl.srChq = rCompras["c3_chq"].ToString();
                            chqLancCpl.anoChq = rCompras["ano_chq"].ToInt32();
                            chqLancCpl.cdBcChq = rCompras["cd_bc"].ToString();
                            chqLancCpl.agChq = rCompras["ag_chq"].ToString();
                            chqLancCpl.nrCntChq = rCompras["nr_cnt_chq"].ToString(); ;
                            chqLancCpl.vlrChq = rCompras["vlr_chq"].ToDouble();
                            chqLancCpl.cdEmi = 0;
                            chqLancCpl.cgccpf = rCompras["cgc_emi"].ToString();
                            chqLancCpl.nmEmit = rCompras["nm_emi"].ToString();
                            chqLancCpl.foneEmit = rCompras["fone_emi"].ToString();
                            chqLancCpl.stsChq = 0;
                            chqLancCpl.cdCnt = 0;
                            chqLancCpl.cmc7 = rCompras["cmc7_chq"].ToString();

                            listChqLancCpl.Add(chqLancCpl);

                            PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito dtVencto: " + chqLancCpl.dtVencto.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito dtEmi: " + chqLancCpl.dtEmi.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito dtCps: " + chqLancCpl.dtCps.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito cdEmp: " + chqLancCpl.cdEmp.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito cdChq:  " + chqLancCpl.cdChq.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito nrChq: " + chqLancCpl.nrChq, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito srChq: " + chqLancCpl.srChq, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito anoChq: " + chqLancCpl.anoChq.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito cdBcChq: " + chqLancCpl.cdBcChq, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito agChq: " + chqLancCpl.agChq, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito nrCntChq: " + chqLancCpl.nrCntChq, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito vlrChq: " + chqLancCpl.vlrChq.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito cdEmi: " + chqLancCpl.cdEmi.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito cgccpf: " + chqLancCpl.cgccpf, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito nmEmit: " + chqLancCpl.nmEmit, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito foneEmit: " + chqLancCpl.foneEmit, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito stsChq: " + chqLancCpl.stsChq.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito cdCnt: " + chqLancCpl.cdCnt.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Cheque Cerdito cmc7: " + chqLancCpl.cmc7, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO#########", false, false);
                        }
                        // Assigned only inside the positive-cheque branch. In every other case the
                        // field keeps its default.
                        objFatura.chqLancCpls = listChqLancCpl.ToArray();
                    }
                }

                // faturaDebito numbers the invoice rows in view order. vlrTotalDebitos is the
                // amount still to be spread, starting at the coupon total.
                var faturaDebito = 0;
                double vlrDebito = 0, vlrTotalDebitos = 0;

                vlrTotalDebitos = objFatura.vlrTotalDebitos;

                foreach (DataRow rowCompras in dsValor.Tables[0].Rows)
                {
                    // tp_reg 1 marks a purchase instalment; every other value is treated as an
                    // invoice line.
                    if (rowCompras["tp_reg"].ToDouble() == 1) //DEBITO COMPRAS
                    {
                        OrcSRV.debitoCompras objDebitoCompras = new OrcSRV.debitoCompras();
                        objDebitoCompras.cdCtr = rowCompras["parcela_id"].ToInt32();
                        // A row takes its full parcela_vlr only when the remainder is strictly
                        // larger; the remainder then drops by that amount and is rounded to cents.
                        // Otherwise the row takes the remainder, which is left as it is. Example:
                        // with 100 to spread and instalments of 60 and 50, the lines get 60
                        // (leaving 40) and then 40.
                        if (vlrTotalDebitos > rowCompras["parcela_vlr"].ToDouble())
                        {
                            vlrDebito = 0;
                            vlrDebito = rowCompras["parcela_vlr"].ToDouble();
                            vlrTotalDebitos = vlrTotalDebitos - vlrDebito;
                            // Rounding to two decimals after each subtraction keeps repeated
                            // double arithmetic from drifting off whole cents.
                            vlrTotalDebitos = Math.Round(vlrTotalDebitos, 2);
                        }
                        else
                        {
                            vlrDebito = 0;
                            vlrDebito = vlrTotalDebitos;
                        }

                        objDebitoCompras.vlrCompra = vlrDebito;

                        listDebitoCompras.Add(objDebitoCompras);
                                        
                        PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO #########", false, false);
                        PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Parcela cdCtr: " + objDebitoCompras.cdCtr.ToString(), false, false);
                        PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Parcela vlrCompra: " + objDebitoCompras.vlrCompra.ToString(), false, false);
                        PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO #########", false, false);

                    }
                    else
                    {
                        // The counter goes up for every non-instalment row, including rows skipped
                        // because nothing remains, so ordem values can have gaps.
                        faturaDebito++;

                        // Invoice lines are added only while some remainder is left. Instalment
                        // lines are added whatever the remainder.
                        if (vlrTotalDebitos > 0)
                        {
                            OrcSRV.debitoFatura objDebitoFatura = new OrcSRV.debitoFatura();
                            objDebitoFatura.ordem = faturaDebito;
                            objDebitoFatura.dtVencto = rowCompras["dt_vencto"].ToDate();
                            objDebitoFatura.nrFatura = rowCompras["nrfatura"].ToString();
                            objDebitoFatura.vlrDesconto = rowCompras["vlr_desc"].ToDouble();
                            objDebitoFatura.vlrJuros = rowCompras["vlrjuros"].ToDouble();
                            // vlrSaldo carries the full fatura_vlr, while vlrTotal carries the
                            // amount actually applied. For example, a 50 invoice with 30 remaining
                            // gets vlrSaldo 50 and vlrTotal 30.
                            objDebitoFatura.vlrSaldo = rowCompras["fatura_vlr"].ToDouble();

                            // Uses the same rule as the instalments: the full value when the
                            // remainder is strictly larger, otherwise the whole remainder without
                            // reducing it.
                            if (vlrTotalDebitos > rowCompras["fatura_vlr"].ToDouble())
                            {
                                vlrDebito = 0;
                                vlrDebito = rowCompras["fatura_vlr"].ToDouble();
                                vlrTotalDebitos = vlrTotalDebitos - vlrDebito;
                                vlrTotalDebitos = Math.Round(vlrTotalDebitos, 2);
                            }
                            else
                            {
                                vlrDebito = 0;
                                vlrDebito = vlrTotalDebitos;
                            }
                            objDebitoFatura.vlrTotal = vlrDebito;
                            objDebitoFatura.dtVenctoSpecified = true;

                            listDebitoFatura.Add(objDebitoFatura);

                            PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO #########", false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Fatura Debito ordem: " + objDebitoFatura.ordem.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Fatura Debito dtVencto: " + objDebitoFatura.dtVencto.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Fatura Debito nrFatura: " + objDebitoFatura.nrFatura, false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Fatura Debito vlrDesconto: " + objDebitoFatura.vlrDesconto.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Fatura Debito vlrJuros: " + objDebitoFatura.vlrJuros.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Fatura Debito vlrSaldo: " + objDebitoFatura.vlrSaldo.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("Informacoes Fatura Debito vlrTotal: " + objDebitoFatura.vlrTotal.ToString(), false, false);
                            PDVNFCe.Basicos.clsFuncoes.LogSistema("### RECEBIMENTO CREDIARIO #########", false, false);
                        }
                    }

                    // Both arrays are rebuilt from the lists on every row, so after the loop they
                    // hold every line collected.
                    objFatura.compras = listDebitoCompras.ToArray();
                    objFatura.faturas = listDebitoFatura.ToArray();
                }


                // The connection is set up only after the request is built, so a data problem
                // above fails without any server contact.
                if (!IniciaConexaoServidorOrcamento())
                {
                    return bRetorno;
                }

                if (this._etpConexaoServer == enumTpConexaoServer.WebService)
                {
                    if (this._WS_ConfirmaBaixaFatura(ref objFatura, ref objFaturasPagas, intTimeout))
                    {
                        bRetorno = true;

                    }
                }
                else
                {
                    // There is no settlement path over a direct connection; the user is informed
                    // and false is returned.
                    clsFuncoes.Informacao("Baixa de fatura não dispónível para conexao direta.");
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from the reads, the request building or the call are shown as
                // critical with the exception object. bRetorno stays false.
                clsFuncoes.Critica(ex.Message, ex);
            }
            return bRetorno;

        }


        /// <summary>
        /// Asks the server for a document for a given tax number and attendant name, and returns
        /// its bytes. It returns an empty array when the connection can't be set up or the server
        /// sends nothing, and null after an exception, so callers must handle both.
        /// </summary>
        public byte[] GetFilipetaPropzPdf(string cpfConsulta, string nomeAtendente)
        {
            byte[] pdfDoc;
            if (!IniciaConexaoServidorOrcamento())
            {
                pdfDoc = new byte[0];
            }
            else
            {
                try
                {
                    string barCode = _OrcSrv.GetPdfFilipetaPropz(cpfConsulta, nomeAtendente);

                    if (String.IsNullOrEmpty(barCode))
                    {
                        pdfDoc = new byte[0];
                    }
                    else
                    {
                        // The reply is Base64 text. A malformed string makes FromBase64String
                        // throw, which lands in the catch and yields null.
                        pdfDoc = Convert.FromBase64String(barCode);
                    }
                }
                catch (Exception ex)
                {
                    clsFuncoes.Critica("Falha ao efetuar baixa de filipetas propz.\nExcecao: " + ex.Message);
                    // Returning null rather than an empty array lets callers tell an exception
                    // apart from an empty reply.
                    pdfDoc = null;
                }
            }

            return pdfDoc;
        }

        /// <summary>
        /// Sends a fatura built only from company, branch, the two totals and the hash through
        /// _WS_ConsultaBaixaFatura. That helper calls the same baixarFatura operation as the
        /// confirm path and puts the reply in objFaturasPagas. Here true only means the call
        /// completed, whatever cdCtrPgto holds.
        /// </summary>
        public bool ConsultaFaturasPagas(ref OrcSRV.faturaPaga objFaturasPagas, int intTimeout = -1, double vlrTotalDebitos = 0,
            double vlrTotalPagto = 0, string hashProtocolo = "")
        {
            bool bRetorno = false;

            try
            {
                OrcSRV.fatura objFatura = new OrcSRV.fatura();
                objFatura.cdEmp = clsObjetos.intCdEmp;
                objFatura.cdFilial = clsObjetos.intCdFilial;
                objFatura.vlrTotalDebitos = vlrTotalDebitos;            
                objFatura.vlrTotalPagto = vlrTotalPagto;
                objFatura.hashProtocolo = hashProtocolo;

                if (!IniciaConexaoServidorOrcamento())
                {
                    return bRetorno;
                }

                if (this._etpConexaoServer == enumTpConexaoServer.WebService)
                {
                    if (this._WS_ConsultaBaixaFatura(ref objFatura, ref objFaturasPagas, intTimeout))
                    {
                        bRetorno = true;
                    }
                }
                else
                {
                    clsFuncoes.Informacao("Baixa de fatura não dispónível para conexao direta.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message, ex);
            }
            return bRetorno;
        }

        /// <summary>
        /// Reverses a settlement identified by its hash protocol, sending the cancellation history
        /// text. It returns the server's boolean answer, or false when the connection fails, the
        /// type is direct, or an exception occurs.
        /// </summary>
        public bool EstornaBaixaFatura(string sHashProtocolo, string sHistCancel, int intTimeout = -1)
        {
            bool bRetorno = false;

            try
            {
                if (!IniciaConexaoServidorOrcamento())
                {
                    return bRetorno;
                }

                if (this._etpConexaoServer == enumTpConexaoServer.WebService)
                {
                    if (this._WS_EstornaBaixaFatura(sHashProtocolo, sHistCancel, intTimeout))
                    {
                        bRetorno = true;
                    }
                }
                else
                {
                    clsFuncoes.Informacao("Estorno de fatura não dispónível para conexao direta.");
                    return false;
                }

            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message, ex);
            }
            return bRetorno;
        }


        /// <summary>
        /// Executa a consulta no servidor
        /// </summary>
        /// <param name="dsRet"></param>
        /// <param name="strSql"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        private bool _ConexaoDireta_getConsultaSQL(ref DataSet dsRet, StringBuilder strSql, int intTimeout = -1)
        {
            // Runs a read on the shared head-office connection with the given command timeout, and
            // returns true when getReg succeeds.
            bool bRetorno = false;
            try
            {
                // The timeout is set on the shared connection object, so it stays in force for
                // later users of CNDBOnline. It goes back to 0 only after a successful read.
                clsObjetos.CNDBOnline.CmdTimeout = intTimeout;
                if (clsObjetos.CNDBOnline.getReg(ref dsRet, strSql, 1))
                {
                    clsObjetos.CNDBOnline.CmdTimeout = 0;
                    // With KeepConnection false, the shared connection is closed after each
                    // successful read, so the next direct call has to reopen it through
                    // _ConexaoDireta_IniciaConexao.
                    if (!this._bKeepConnection)
                    {
                        clsObjetos.CNDBOnline.CloseConnection();
                    }
                    bRetorno = true;
                }

            }
            catch (Exception e)
            {
                // Failures are only logged, together with the SQL text; nothing is shown to the
                // user, and false is returned.
                clsFuncoes.LogSistema("Falha ao executar consulta no servidor da matriz. \n Erro : " + e.Message + "\n " + strSql.ToString());
            }
            return bRetorno;
        }

        /// <summary>
        /// Executa consulta no servidor via webservice
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        private bool _WS_getConsulta(ref DataSet dsRet, StringBuilder strSql, int intTimeout = -1)
        {
            // The SQL text goes to the server as it is. _WS_ResultToDataTable turns the reply
            // array into a new table, which is appended to dsRet.
            OrcSRV.resultadoConsulta[] resCons = this._OrcSrv.getConsultaSql(strSql.ToString());
            dsRet.Tables.Add(_WS_ResultToDataTable(resCons));
            // The check reads Tables[0], so dsRet should arrive empty for it to test the table
            // just added. A reply with headers but no data rows returns false, though the empty
            // table is still added.
            if (dsRet.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Efetua a baixa das faturas no servidor via webservice
        /// </summary>
        /// <param name="objFatura"></param>
        /// <param name="objFaturasPagas"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        private bool _WS_ConfirmaBaixaFatura(ref OrcSRV.fatura objFatura, ref OrcSRV.faturaPaga  objFaturasPagas, int intTimeout = -1)
        {
            bool bRetorno = false;
            try
            {
   
                // The server's reply replaces the caller's objFaturasPagas through the ref
                // parameter.
                objFaturasPagas = this._OrcSrv.baixarFatura(objFatura);

                // A zero cdCtrPgto means the settlement was refused; any other value means
                // success. A null reply would throw here and be caught below.
                if (objFaturasPagas.cdCtrPgto == 0)
                {
                    bRetorno = false;
                }
                else
                {
                    bRetorno = true;
                }

                return bRetorno;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao efetuar baixa de faturas.\nExcecao: " + ex.Message);
                return false;
            }
        }

        private bool _WS_ConsultaBaixaFatura(ref OrcSRV.fatura objFatura, ref OrcSRV.faturaPaga objFaturasPagas, int intTimeout = -1)
        {
            try
            {
                // Returns true as soon as the call returns, without looking at the reply's
                // contents.
                objFaturasPagas = this._OrcSrv.baixarFatura(objFatura);

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao efetuar baixa de faturas.\nExcecao: " + ex.Message);
                return false;
            }
        }

        private bool _WS_EstornaBaixaFatura(string sHashProtocolo, string sHistCancel, int intTimeout = -1)
        {
            bool bRetorno = false;
            try
            {
                // The current user code from MovimentoCaixa is narrowed to int for the call. The
                // server's boolean answer is returned unchanged.
                bRetorno = this._OrcSrv.cancelarBaixaFaturaByProtocolo(
                    sHashProtocolo.ToString(),
                    PersistenciaDB.MovimentoCaixa.lngCdUsu.ToInt32(),
                    sHistCancel.ToString());

                return bRetorno;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao efetuar baixa de faturas.\nExcecao: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Preenche um data table com o resultado do webservice
        /// </summary>
        /// <param name="resCons"></param>
        /// <returns></returns>
        private DataTable _WS_ResultToDataTable(OrcSRV.resultadoConsulta[] resCons)
        {
            // Turns the service's string matrix into a typed table. Element 0 holds the column
            // names, element 1 their database type names, and elements 2 onward the data rows,
            // each an array of strings.
            DataTable dtRet = new DataTable();
            List<object> lstCons = new List<object>();
            string sCampo, sTipo, d;
            Type tpCampo;

            // At least two header elements are needed, or the indexing throws. The number of
            // columns comes from the names row.
            for (int c = 0; c < resCons[0].str.Length; c++)
            {
                sCampo = resCons[0].str[c];
                sTipo = resCons[1].str[c].ToUpper();

                // Type names are matched after ToUpper, so case doesn't matter, and unknown types
                // become string columns. For example, names {"cd","vl"} with types {"int","money"}
                // give an int column and a double column.
                switch (sTipo)
                {
                    case "VARCHAR":
                        tpCampo = typeof(string);
                        break;
                    case "INT":
                        tpCampo = typeof(int);
                        break;
                    case "DATETIME":
                    case "SMALLDATETIME":
                        tpCampo = typeof(DateTime);
                        break;
                    case "FLOAT":
                    case "NUMERIC":
                    case "DECIMAL":
                    case "MONEY":
                    case "REAL":
                        tpCampo = typeof(double);
                        break;
                    default:
                        tpCampo = typeof(string);
                        break;
                }
                dtRet.Columns.Add(sCampo, tpCampo);
            }

            // Data starts at index 2, so a reply with only the two header elements produces an
            // empty table with its columns.
            for (int l = 2; l < resCons.Length; l++)
            {
                lstCons = new List<object>();
                for (int c = 0; c < resCons[l].str.Length; c++)
                {
                    // A slot is added for every value and left null when the incoming string is
                    // null, so Rows.Add treats that cell as unset.
                    lstCons.Add(null);
                    d = resCons[l].str[c];

                    if (d != null)
                    {
                        if (dtRet.Columns[c].DataType == typeof(Int64))
                        {
                            lstCons[c] = d.ToLong();
                        }
                        else if (dtRet.Columns[c].DataType == typeof(DateTime))
                        {
                            lstCons[c] = d.ToDate();
                        }
                        else if (dtRet.Columns[c].DataType == typeof(double))
                        {
                            lstCons[c] = d.Replace('.', ',').ToDouble();
                        }
                        else
                        {
                            // String columns, and any column whose type matches none of the checks
                            // above, receive the raw text.
                            lstCons[c] = d;
                        }
                    }
                }
                // The row has as many values as its data array. A data row longer than the column
                // count makes Rows.Add throw.
                dtRet.Rows.Add(lstCons.ToArray());
            }

            return dtRet;
        }
        #endregion

        #region EXECUTE SQL
        /// <summary>
        /// Forma inteligente de determinar onde devera ser executada a query.
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        public bool ExecuteSql(StringBuilder strSql, int intTimeout = -1)
        {
            // Runs a write command through the chosen path. It returns true when the web service
            // answers 1 or the direct update succeeds.
            bool bRetorno = false;

            try
            {
                if (!IniciaConexaoServidorOrcamento())
                {
                    return bRetorno;
                }

                if (this._etpConexaoServer == enumTpConexaoServer.WebService)
                {
                    if (this._WS_ExecuteSql(strSql, intTimeout))
                    {
                        bRetorno = true;
                    }
                }
                else
                {
                    if (this._ConexaoDireta_ExecuteSQL(strSql, intTimeout))
                    {
                        bRetorno = true;
                    }
                }
            }
            catch (Exception e)
            {
                // The message is kept in RetornoWS for callers that read it after a false return,
                // as well as being shown as critical.
                this._RetornoWS = e.Message;
                clsFuncoes.Critica(e.Message, e);

            }

            return bRetorno;
        }

        /// <summary>
        /// Executa comando sql via conexao direta
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        private bool _ConexaoDireta_ExecuteSQL(StringBuilder strSql, int intTimeout)
        {
            // Handles the timeout and closing the same way as the direct read, but uses Update
            // instead of getReg. Failures are only logged.
            bool bRetorno = false;

            try
            {
                clsObjetos.CNDBOnline.CmdTimeout = intTimeout;
                if (clsObjetos.CNDBOnline.Update(strSql))
                {
                    clsObjetos.CNDBOnline.CmdTimeout = 0;
                    if (!this._bKeepConnection)
                    {
                        clsObjetos.CNDBOnline.CloseConnection();
                    }
                    bRetorno = true;
                }
            }
            catch (Exception e)
            {

                clsFuncoes.LogSistema("Falha ao executar update no servidor online . \n Erro : " + e.Message);
            }

            return bRetorno;
        }

        /// <summary>
        /// Execta comando sql via web service
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        private bool _WS_ExecuteSql(StringBuilder strSql, int intTimeout)
        {
            // Only a return of exactly 1 counts as success. Any other number, such as 0 or a count
            // above 1, returns false.
            int iRet = this._OrcSrv.executeSql(strSql.ToString());
            if (iRet == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// Posts an agreement sale to head office and logs which path delivered it. It returns true
        /// only when the selected helper reports success; a failed connection setup returns false
        /// straight away.
        /// </summary>
        public bool AdicionaVendaConvenio(ClassesBD.PDV_VD DadosVenda, int intTimeout = -1)
        {
            bool bRetorno = false;

            if (!IniciaConexaoServidorOrcamento())
            {
                return false;
            }

            if (this._etpConexaoServer == enumTpConexaoServer.WebService)
            {
                if (this._WS_AdicionaVendaConvenio(DadosVenda))
                {
                    bRetorno = true;
                    clsFuncoes.LogSistema("Venda Convenio enviada para matriz através do WS.");
                }
            }
            else
            {
                if (this._ConexaoDireta_AddVendaConvenio(DadosVenda))
                {
                    bRetorno = true;
                    clsFuncoes.LogSistema("Venda Convenio enviada para matriz através de conexao direta.");
                }
            }

            return bRetorno;
        }


        /// <summary>
        /// Venda convenio executa via conexao
        /// Nao utilizar mais
        /// </summary>
        /// <param name="DadosVenda"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        private bool _ConexaoDireta_AddVendaConvenio(ClassesBD.PDV_VD DadosVenda, int intTimeout = 2000)
        {
            // Inserts one RC_VD_CONV row per instalment inside a transaction on the shared
            // connection, then runs a stored procedure and commits. Any failure before the commit
            // returns false.
            bool bRetorno = false;

            double qtd_parc = 0, vlr_cal_conv = 0;

            // qtd_parc holds the value of one instalment, not a count: vlr_conv divided by
            // qt_parc_conv. For example, 100 over 4 gives 25.
            qtd_parc = (DadosVenda.vlr_conv / DadosVenda.qt_parc_conv);

            string sMsg = "Falha ao enviar a venda convenio \nDados da Venda : \nCodigo Venda: " + DadosVenda.cd_vd.ToString() + "\nNota : "
                + DadosVenda.nr_ecf.ToString() + "\n Valor : " + DadosVenda.vlr_conv.ToString();

            clsFuncoes.LogSistema("****** Inicio _ConexaoDireta_AddVendaConvenio ******");
            try
            {
                clsObjetos.CNDBOnline.CmdTimeout = intTimeout;
                // The transaction must be open before the inserts; if opening fails, nothing is
                // written and false is returned.
                if (!clsObjetos.CNDBOnline.BeginTransacion(true))
                {
                    clsFuncoes.LogSistema(sMsg);
                    return bRetorno;
                }

                // Instalments are numbered from 1 to qt_parc_conv and stored in PARC. A count of
                // zero inserts no rows but still runs the procedure and the commit.
                for (int i = 1; i <= DadosVenda.qt_parc_conv; i++)
                {
                    ClassesBD.RC_VD_CONV d = new PDVNFCe.ClassesBD.RC_VD_CONV();

                    d.CD_EMP = clsObjetos.intCdEmp;
                    // Each row gets its control id from generateNextID before the other fields are
                    // filled. A failure logs the sale summary and returns false.
                    if (!clsObjetos.CNDBOnline.generateNextID<PDVNFCe.ClassesBD.RC_VD_CONV>(ref d))
                    {
                        clsFuncoes.LogSistema(sMsg + " \n Falha ao gerar proximo codigo de controle.");
                        return bRetorno;
                    }

                    d.CD_FILIAL = clsObjetos.intCdFilial;
                    d.CD_CX = clsObjetos.intNrCaixa;
                    d.NR_ECF = DadosVenda.nr_ecf;
                    d.CD_CLI = DadosVenda.cd_cli;
                    d.DT_VD = DadosVenda.dt_vd;

                    // With a positive month count, the closing date moves that many months past
                    // the sale date; otherwise it equals the sale date. Every instalment of a sale
                    // gets the same closing date.
                    if (DadosVenda.qtde_mes_lanc_futuro > 0) d.DT_FECHA = d.DT_VD.AddMonths(DadosVenda.qtde_mes_lanc_futuro); else d.DT_FECHA = d.DT_VD;

                    d.DT_GLOSA = d.DT_VD;

                    // vlr_cal_conv adds up the instalment values so the last one can take up any
                    // difference. If the sum overshoots vlr_conv by d, the last value is lowered
                    // by d; if it falls short by d, it is raised by d. The stored values then add
                    // up to vlr_conv.
                    vlr_cal_conv += qtd_parc;
                    if (i == DadosVenda.qt_parc_conv)
                    {
                        if (DadosVenda.vlr_conv != vlr_cal_conv)
                        {
                            double vlr_dif = vlr_cal_conv - DadosVenda.vlr_conv;
                            if (vlr_dif > 0)
                            {
                                qtd_parc = qtd_parc - vlr_dif;
                            }
                            else
                            {
                                vlr_dif = vlr_dif * (-1);
                                qtd_parc = qtd_parc + vlr_dif;
                            }
                        }
                    }
                    // Every instalment but the last carries the plain quotient; only the last one
                    // can differ from it.
                    d.VLR_CONV = qtd_parc;

                    d.ST_FECHVD_CONV = 0;
                    d.CD_USU = PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu;

                    d.DT_CAD = d.DT_VD;
                    d.DT_ATUAL = DadosVenda.dt_vd;
                    d.TP_LANC = 0;
                    d.NR_AUTORIZACAO = "0";
                    d.PARC = i;
                    d.TP_CANCEL = 0;
                    d.CD_CONV = DadosVenda.cd_conv;
                    d.HR_VD = DadosVenda.hr_vd;
                    d.FLAG_CONV_AFASTADO = 0;
                    d.QTD_DIAS_PRORROG = DadosVenda.qtd_dias_prorrog;

                    // A failed insert logs the sale summary and returns false, so no further
                    // instalments are written.
                    if (!clsObjetos.CNDBOnline.InsertClass<PDVNFCe.ClassesBD.RC_VD_CONV>(d, true, false))
                    {
                        clsFuncoes.LogSistema(sMsg);
                        return bRetorno;
                    }

                    // Each inserted object is logged before the reference is dropped for the next
                    // iteration.
                    clsFuncoes.GeraLogObjeto<ClassesBD.RC_VD_CONV>(d, "Objeto com dados de Convênio");

                    d = null;

                }

                // P_ATUALIZA_SALDO_CONVENIADO runs in the same transaction after all instalments
                // are in, and it must succeed before the commit.
                StringBuilder strSqlUpdateFinanceiro = new StringBuilder("EXECUTE P_ATUALIZA_SALDO_CONVENIADO");
                if (!clsObjetos.CNDBOnline.Update(strSqlUpdateFinanceiro))
                {
                    clsFuncoes.LogSistema(sMsg);
                    return bRetorno;
                }

                // A failed commit is followed by a rollback and a log entry with the sale summary.
                if (clsObjetos.CNDBOnline.CommitTransacion(true))
                {
                    bRetorno = true;
                }
                else
                {
                    clsObjetos.CNDBOnline.RollbackTransacion(true);
                    clsFuncoes.LogSistema(sMsg);
                }
            }
            catch (Exception eee)
            {
                clsFuncoes.LogSistema(sMsg + "\n Erro:" + eee.Message);
                // After an exception, a rollback is attempted only when StateTrnOpen reports that
                // a transaction is still open.
                if (clsObjetos.CNDBOnline.StateTrnOpen)
                {
                    clsObjetos.CNDBOnline.RollbackTransacion(true);
                }
            }
            finally
            {
                // When KeepConnection is false, the finally block closes the shared connection on
                // every exit from the try, including the early returns.
                if (!this._bKeepConnection)
                {
                    clsObjetos.CNDBOnline.CloseConnection();
                }
            }

            clsFuncoes.LogSistema("****** Fim _ConexaoDireta_AddVendaConvenio ******");
            return bRetorno;
        }

        /// <summary>
        /// Executa a venda convenio através do WS
        /// </summary>
        /// <param name="DadosVenda"></param>
        /// <returns></returns>
        private bool _WS_AdicionaVendaConvenio(ClassesBD.PDV_VD DadosVenda, int intTimeout = -1)
        {
            // Sends the whole sale as a single rcVdConv record. The record carries the instalment
            // count in parc, and the months for future posting go as a separate argument, rather
            // than one row per instalment as in the direct path.
            clsFuncoes.LogSistema("****** Inicio _WS_AdicionaVendaConvenio ******");

            OrcSRV.rcVdConv[] rcVendaConvenio = new PDVNFCe.OrcSRV.rcVdConv[1];

            rcVendaConvenio[0] = new PDVNFCe.OrcSRV.rcVdConv();
            rcVendaConvenio[0].cdCli = DadosVenda.cd_cli.ToInt32();
            rcVendaConvenio[0].cdConv = DadosVenda.cd_conv.ToInt32();
            rcVendaConvenio[0].cdCtr = 0;
            rcVendaConvenio[0].cdCx = DadosVenda.cd_cx;
            rcVendaConvenio[0].cdEmp = DadosVenda.cd_emp;
            rcVendaConvenio[0].cdFilial = DadosVenda.cd_filial;
            rcVendaConvenio[0].cdUsu = PDVNFCe.PersistenciaDB.MovimentoCaixa.lngCdUsu.ToInt32();
            rcVendaConvenio[0].dtAtual = DadosVenda.dt_vd;
            rcVendaConvenio[0].dtCad = DadosVenda.dt_vd;
            rcVendaConvenio[0].dtFecha = DadosVenda.dt_vd;
            // dtVd is sent as text from ToString, while the other dates are sent as date values.
            rcVendaConvenio[0].dtVd = DadosVenda.dt_vd.ToString();
            rcVendaConvenio[0].flagConvAfastado = 0;
            rcVendaConvenio[0].nrAutorizacao = "0";
            rcVendaConvenio[0].nrEcf = DadosVenda.nr_ecf.ToInt32();
            rcVendaConvenio[0].parc = DadosVenda.qt_parc_conv;
            rcVendaConvenio[0].qtProrrog = DadosVenda.qtd_dias_prorrog.ToInt32();
            rcVendaConvenio[0].stFechvdConv = 0;
            rcVendaConvenio[0].tpLanc = 0;
            // The value is narrowed to single precision for the service type, so amounts with many
            // decimal places can be rounded to the nearest float.
            rcVendaConvenio[0].vlrConv = Convert.ToSingle(DadosVenda.vlr_conv);

            // The three Specified flags make the proxy serialize those dates. dtVd, being a
            // string, needs no flag.
            rcVendaConvenio[0].dtCadSpecified = true;
            rcVendaConvenio[0].dtAtualSpecified = true;
            rcVendaConvenio[0].dtFechaSpecified = true;

            clsFuncoes.GeraLogObjeto<OrcSRV.rcVdConv>(rcVendaConvenio[0], "Objeto com dados de Convênio");

            clsFuncoes.LogSistema("DadosVenda.qtde_mes_lanc_futuro: " + DadosVenda.qtde_mes_lanc_futuro.ToString());

            try
            {
                // The web service is initialised again even though AdicionaVendaConvenio already
                // did it, so the servers are probed twice for each sale.
                if (!this._WS_InicializaWS())
                {
                    return false;
                }

                if (!_OrcSrv.addVendaConvenio(rcVendaConvenio, DadosVenda.qtde_mes_lanc_futuro))
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // The exception message is kept in RetornoWS and not shown to the user.
                this._RetornoWS = e.Message;
                return false;
            }
        }


        /// <summary>
        /// Envia o débito de troca de pontos de fidelidade para o servidor
        /// </summary>
        /// <param name="DadosVenda"></param>
        /// <param name="lngCdOrc"></param>
        /// <returns></returns>
        public bool AdicionaDebitoPontosFidelidade(ClassesBD.PDV_VD DadosVenda, long lngCdOrc, int intTimeout = -1)
        {
            // Sends a loyalty-point redemption debit for an order code. It uses a separate
            // clsConexaoWS setup, and the state of the shared clsObjetos.WsOrc instance decides
            // whether to go ahead and which path to take.
            try
            {
                clsFuncoes.LogSistema("Iniciando envio de debito de troca de pontos ...");
                clsConexaoWS objConexao = new clsConexaoWS();
                // When clsConexaoWS can't set up the order server, the failure is logged and shown
                // as information, and false is returned.
                if (!objConexao.InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
                {
                    string msg = "Falha ao conectar no servidor o débito de troca de pontos não pode ser efetuado.";
                    clsFuncoes.LogSistema(msg);
                    clsFuncoes.Informacao(msg);
                    return false;
                }

                // Reads the status of the shared clsObjetos.WsOrc object, not this instance's own
                // field.
                if (clsObjetos.WsOrc.StatusServidor != enumStWS.Online)
                {
                    clsFuncoes.LogSistema("Servidor fora do ar nao será possivel enviar o debito de troca de pontos.");
                    return false;
                }

                //Se for webservice verifica se o Webservice foi inicializado se não inicializa
                if (clsObjetos.WsOrc.etpConexaoServer == PDVNFCe.Objetos.enumTpConexaoServer.WebService)
                {
                    // verifica se foi inicializado se não inicializa...
                    if (_OrcSrv == null)
                    {
                        // This instance's client is created only when it is still null. A client
                        // left by an earlier initialisation is reused without a new probe.
                        if (!this._WS_InicializaWS())
                        {
                            clsFuncoes.LogSistema("Servidor fora do ar nao será possivel enviar o debito de troca de pontos.");
                            return false;
                        }
                    }

                    // lngCdOrc is narrowed to int for the call. A false answer from the server
                    // returns false without a message.
                    if (!_OrcSrv.addDebitoPontosFidelidade(DadosVenda.cd_emp , DadosVenda.cd_filial, lngCdOrc.ToInt32()))
                    {
                        return false;
                    }
                }
                else //se não for WS insere na conexao direta
                {
                    // The direct path hands off to the transactional helper, which checks the
                    // balance and writes the debit and link rows.
                    if (!this._ConexaoDireta_AddDebitoFidelidade(DadosVenda, lngCdOrc.ToInt32()))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception eee)
            {

                // The log records the current sale, company, branch, order and user codes, along
                // with the error and stack trace, before the critical message is shown.
                StringBuilder log = new StringBuilder();
                log.AppendLine("Erro Troca de pontos");
                log.AppendLine("Parâmetros Repassados para a troca de pontos: ");
                log.AppendLine("Venda: " + PersistenciaDB.Venda.lngCdVd.ToString());
                log.AppendLine("Codigo da empresa : " + clsObjetos.intCdEmp.ToString());
                log.AppendLine("Codigo da filial  : " + clsObjetos.intCdFilial.ToString());
                log.AppendLine("Orçamento: " + lngCdOrc.ToString());
                log.AppendLine("Usuário: " + PersistenciaDB.MovimentoCaixa.lngCdUsu.ToString());
                log.AppendLine("Erro: " + eee.Message);
                log.AppendLine("Stack trace: " + eee.StackTrace);
                clsFuncoes.LogSistema(log.ToString());
                
                clsFuncoes.Critica("Não foi possível Baixar a troca de pontos.Erro: " + eee.Message + " \n Stacktrace: " + eee.StackTrace);
                return false;
            }
            
        }

        /// <summary>
        /// Testa conexao com o servidor de orçamento
        /// </summary>
        /// <returns></returns>
        public bool ServidorOnline()
        {
            // Reports whether the order server is reachable. It runs the clsConexaoWS setup and
            // then checks the shared clsObjetos.WsOrc status, and any exception counts as offline.
            try
            {
                clsConexaoWS objConexao = new clsConexaoWS();
                if (!objConexao.InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
                {
                    return false;
                }

                // The result depends on the shared instance's status, not on this object's
                // StatusServidor.
                if (clsObjetos.WsOrc.StatusServidor != enumStWS.Online)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Registers a customer on the server and returns the service's string answer. It returns
        /// null when any setup step fails, when the shared instance is not on the web-service path,
        /// or on an exception.
        /// </summary>
        public string AdicionaCliente(int cdEmp, int cdFilial, string cpf, string nome, int sexo, string dataNascimento, string email,
            string CEP, string endereco, string numero, string bairro, string complemento, int municipio, int estado, string dddCelular,
            string celular, string dddResidencial, string telefoneResidencial, string observacoes, int intTimeout = 2000)
        {

            // This instance is initialised first so that _OrcSrv is ready. The clsConexaoWS setup
            // and the shared status checks come after it.
            if (!IniciaConexaoServidorOrcamento()) return null;

            try
            {
                clsFuncoes.LogSistema("Iniciando cadastro de cliente...");
                clsConexaoWS objConexao = new clsConexaoWS();
                if (!objConexao.InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
                {
                    string msg = "Falha ao conectar no servidor o cadastro não pode ser efetuado.";
                    clsFuncoes.LogSistema(msg);
                    clsFuncoes.Informacao(msg);
                    return null;
                }

                if (clsObjetos.WsOrc.StatusServidor != enumStWS.Online)
                {
                    clsFuncoes.LogSistema("O servidor fora do ar, nao será possivel enviar o cadastro.");
                    return null;
                }

                //Se for webservice verifica se o Webservice foi inicializado se não inicializa
                if (clsObjetos.WsOrc.etpConexaoServer == PDVNFCe.Objetos.enumTpConexaoServer.WebService)
                {
                    return (_OrcSrv.addCliente(cdEmp, cdFilial, cpf, nome, sexo, dataNascimento, email,
                         CEP, endereco, numero, bairro, complemento, municipio, estado, dddCelular,
                         celular, dddResidencial, telefoneResidencial, observacoes));
                }

                // Reached when the shared instance uses a direct connection. There is no direct
                // customer path, so null is returned.
                return null;

            }
            catch (Exception)
            {
                // Exceptions are dropped without logging and yield null.
                return null;
            }
        }
        /// <summary>
        /// Consulta a quantidade de pontos de fidelidade para validar
        /// a troca de pontos de programa de fidelidade.
        /// </summary>
        /// <param name="lngCdCli"></param>
        /// <param name="dblTotalPontosVenda"></param>
        /// <returns></returns>
        private bool _ConexaoDireta_ValidaTrocaPontos(long lngCdCli, double dblTotalPontosVenda)
        {
            // Reads the customer's point balance on the head-office connection. It returns true
            // only when the balance covers the points the sale needs; a failed balance read or an
            // exception returns false.
            bool bRetorno = false;
            double dblPontosTotal = 0;

            try
            {
                clsFuncoes.LogSistema("Validando saldo para troca de pontos...");
                PersistenciaDB.Cliente cli = new PersistenciaDB.Cliente(clsObjetos.CNDBOnline);

                if (!cli.getQtdePontosFidelidade(enumTpConsFidel.TpConsPorCdCli, lngCdCli.ToString(),
                    ref dblPontosTotal))
                {
                    return false;
                }

                // A balance equal to the need passes. For example, 300 points against a 300-point
                // sale is accepted, while 299 is refused with a critical message showing the
                // balance.
                if (dblPontosTotal < dblTotalPontosVenda)
                {
                    clsFuncoes.Critica("Cliente sem saldo suficiente para esta troca de pontos \n Saldo de pontos do cliente ,\nDesejado para troca " +
                        dblPontosTotal.ToString());
                    return false;
                }

                bRetorno = true;
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Falha ao validar troca de pontos " + e.Message);
            }
            return bRetorno;
        }


        /// <summary>
        /// Insere debito de troca de pontos de fidelidade
        /// </summary>
        /// <param name="DadosVenda"></param>
        /// <param name="lngCdOrc"></param>
        /// <param name="intTimeout"></param>
        /// <returns></returns>
        private bool _ConexaoDireta_AddDebitoFidelidade(ClassesBD.PDV_VD DadosVenda, long lngCdOrc, int intTimeout = 2000)
        {

            // Within one transaction on the head-office connection, totals the sale's point-priced
            // items and checks the customer's balance. It then writes a point debit and an order
            // link row for each item and commits.
            bool bRetorno = false;
            string sMsg = string.Empty;
            StringBuilder strSql = new StringBuilder();
            DataSet ds = new DataSet();
            double dblPontosTotal = 0, dblTotalPontosVenda = 0;
            long lngCdMotivo = 0;

            try
            {
                // The only caller passes no timeout, so the default 2000 applies here, and it
                // stays set on the shared connection afterwards.
                clsObjetos.CNDBOnline.CmdTimeout = intTimeout;
                sMsg = "Falha ao enviar o debito de troca de pontos para o servidor da matriz.\n ";
                sMsg += "Parâmetros Repassados para a troca de pontos  : \n";
                sMsg = sMsg + " Codigo Empresa : " + DadosVenda.cd_emp.ToString() + " \n";
                sMsg = sMsg + " Codigo Filial : " + DadosVenda.cd_filial.ToString() + "\n";
                sMsg = sMsg + " Orçamento : " + lngCdOrc.ToString() + "\n";

                clsFuncoes.LogSistema("Iniciando envio de debito de troca de pontos direto...");

                // The transaction is opened before the item read. If opening fails, only a log
                // entry is written and false is returned.
                if (!clsObjetos.CNDBOnline.BeginTransacion(true))
                {
                    clsFuncoes.LogSistema(sMsg);
                    return bRetorno;
                }

                clsFuncoes.LogSistema("Transacao banco da matriz aberta...");

                // Only this sale's items in normal status with a positive point price are
                // selected.
                strSql.Append(" SELECT cd_prod,qt_it,qtde_ponto_fidel ");
                strSql.Append(" FROM pdv_vd_it");
                strSql.Append(" WHERE cd_emp = " + DadosVenda.cd_emp.ToString());
                strSql.Append(" AND cd_filial = " + DadosVenda.cd_filial.ToString());
                strSql.Append(" AND cd_vd = " + DadosVenda.cd_vd.ToString());
                strSql.Append(" AND st_it = " + enumStProdVd.stNormal.GetHashCode().ToString());
                strSql.Append(" AND qtde_ponto_fidel > 0");

                clsFuncoes.LogSistema("Consultando itens da troca de pontos ...");
                // The item query runs on the local clsObjetos.CN connection, not the head-office
                // one. A failed read throws, which the catch logs before rolling back.
                if (!clsObjetos.CN.getReg(ref ds, strSql, 1))
                {
                    throw new Exception("Não foi possível encontrar os produtos.");
                }

                // Points needed are the sum of quantity times points per unit over all rows. For
                // example, 2 units at 150 plus 1 at 100 give 400.
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    dblTotalPontosVenda = dblTotalPontosVenda + (r["qt_it"].ToDouble() * r["qtde_ponto_fidel"].ToDouble());
                }

                // An insufficient balance rolls the transaction back explicitly and returns false.
                if (!this._ConexaoDireta_ValidaTrocaPontos(DadosVenda.cd_cli, dblTotalPontosVenda))
                {
                    clsObjetos.CNDBOnline.RollbackTransacion(true);
                    return bRetorno;
                }

                clsFuncoes.LogSistema("Capturando parametro de motivo de troca de pontos...");
                // A motive code of zero means the parameter isn't set; the transaction is rolled
                // back and false is returned.
                lngCdMotivo = PDVNFCe.Objetos.clsParametros.CD_MOTIVO_TR_PRODUTO;
                if (lngCdMotivo == 0)
                {
                    clsFuncoes.Critica("Parâmetro por empresa CD_MOTIVO_TR_PRODUTO não esta definido");
                    clsObjetos.CNDBOnline.RollbackTransacion(true);
                    return bRetorno;
                }

                PersistenciaDB.daPersistClass objDaPersist = new PersistenciaDB.daPersistClass(clsObjetos.CNDBOnline);

                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    dblPontosTotal = dblPontosTotal + (r["qt_it"].ToDouble() * r["qtde_ponto_fidel"].ToDouble());

                    // One debit row is written per item, with QTDE_PONTOS equal to that item's
                    // quantity times its points per unit.
                    ClassesBD.RC_CLI_FIDELI_PONTOS_DEBITO objRCCliFideliPontosDebito = new ClassesBD.RC_CLI_FIDELI_PONTOS_DEBITO();
                    objRCCliFideliPontosDebito.CD_EMP = DadosVenda.cd_emp;
                    objRCCliFideliPontosDebito.CD_CLI = DadosVenda.cd_cli;
                    objRCCliFideliPontosDebito.CD_MT_PONTO = lngCdMotivo;
                    objRCCliFideliPontosDebito.CD_USU = DadosVenda.cd_usu;
                    objRCCliFideliPontosDebito.APP_NAME = Application.ProductName;
                    objRCCliFideliPontosDebito.DT_CAD = DadosVenda.dt_vd;
                    objRCCliFideliPontosDebito.QTDE_PONTOS = r["qt_it"].ToDouble() * r["qtde_ponto_fidel"].ToDouble();

                    clsFuncoes.LogSistema("Inserindo debito de troca de pontos fidelidade no banco online...");
                    // Add takes the debit by ref, and its CD_CTR_PONTOS is read right after to tie
                    // the order row to the debit just written. The order row must therefore be
                    // added after the debit.
                    if (!objDaPersist.Add<PDVNFCe.ClassesBD.RC_CLI_FIDELI_PONTOS_DEBITO>(
                        ref objRCCliFideliPontosDebito, false, true))
                    {
                        throw new Exception("Não foi possível gravar o debito de troca de pontos " + r["cd_prod"].ToString());
                    }
                    clsFuncoes.LogSistema("debito de troca de pontos fidelidade inserido...");

                    ClassesBD.EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO objEstOrcCplRCCliFideliPontosDebito =
                        new ClassesBD.EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO();
                    objEstOrcCplRCCliFideliPontosDebito.CD_CTR_PONTOS = objRCCliFideliPontosDebito.CD_CTR_PONTOS;
                    objEstOrcCplRCCliFideliPontosDebito.CD_EMP = DadosVenda.cd_emp;
                    objEstOrcCplRCCliFideliPontosDebito.CD_FILIAL = DadosVenda.cd_filial;
                    objEstOrcCplRCCliFideliPontosDebito.CD_ORC = lngCdOrc;
                    objEstOrcCplRCCliFideliPontosDebito.CD_PROD = r["cd_prod"].ToLong();

                    clsFuncoes.LogSistema("Inserindo controle de troca de pontos do orcamento...");
                    // The link row ties together the debit, company, branch, order and product. A
                    // failed Add throws, so the catch rolls back the whole transaction, including
                    // the debits already written.
                    if (!objDaPersist.Add<PDVNFCe.ClassesBD.EST_ORC_CPL_RC_CLI_FIDELI_PONTOS_DEBITO>(
                        ref objEstOrcCplRCCliFideliPontosDebito, false, false))
                    {
                        throw new Exception("Não foi possível gravar controle de troca de pontos.");
                    }
                    clsFuncoes.LogSistema("Controle de troca de pontos do orcamento inserido...");

                    objEstOrcCplRCCliFideliPontosDebito = null;

                }

                // A successful commit is the only way to return true. A failed commit rolls back
                // and logs the parameter summary.
                if (clsObjetos.CNDBOnline.CommitTransacion(true))
                {
                    clsFuncoes.LogSistema("Debito de troca de pontos fidelidade finalizado...");
                    bRetorno = true;
                }
                else
                {
                    clsObjetos.CNDBOnline.RollbackTransacion(true);
                    clsFuncoes.LogSistema("Falha ao Debitar troca de pontos fidelidade...");
                    clsFuncoes.LogSistema(sMsg);
                }
            }
            catch (Exception eee)
            {
                clsFuncoes.LogSistema(sMsg + "\n Erro:" + eee.Message);
                // After an exception, a rollback is attempted only when a transaction is still
                // open.
                if (clsObjetos.CNDBOnline.StateTrnOpen)
                {
                    clsObjetos.CNDBOnline.RollbackTransacion(true);
                }
            }
            finally
            {
                // Works as in the agreement-sale insert: when KeepConnection is false, the shared
                // connection is closed on every exit, including the early returns.
                if (!this._bKeepConnection)
                {
                    clsObjetos.CNDBOnline.CloseConnection();
                }
            }
            return bRetorno;
        }
    }
}
