/*
 * Wraps one Npgsql connection to PostgreSQL, with an optional transaction, and maps entity classes
 * to tables by reflection. The class name is the table name, each public property except FieldID
 * is a column, and the value of FieldID names the key column that is numbered automatically. The
 * private connection, transaction and bStateTrnOpen fields are shared by every query and write
 * method. Outside a transaction, each method calls EnsureConnection, runs its command and closes
 * the connection in finally. Between BeginTransacion and CommitTransacion or RollbackTransacion,
 * every command is bound to the open transaction and the connection is left open. Connection
 * properties must be set before OpenConnection or the first operation builds the connection
 * string.
 */
using Microsoft.VisualBasic;
using Npgsql;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using PDVNFCe.Basicos;
using Outros = PDVNFCe.Objetos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Conexao
{
    /// <summary>
    /// Holds the connection settings and the live connection and transaction for one caller. An
    /// instance is not meant to be shared across threads, because the connection and transaction
    /// fields are plain fields that every method reads and replaces. The class implements
    /// IDisposable, but Dispose does not touch the connection (see below).
    /// </summary>
    public class clsDBConexao : IDisposable
    {
        /// <summary>
        /// Chooses the connection string branch in BuildConnectionString and the SQL dialect used
        /// by getReg, getDataDB, getHoraDB, getDataHoraDB and getDataHoraDBUtc. OpenConnection
        /// requires a port only for pgSQL and rejects Nenhum. Queries themselves always run through
        /// Npgsql objects.
        /// </summary>
        public Outros.TipoBD TpProvider { get; set; }
        public string sServer { get; set; }
        public string sPort { get; set; }
        public string sDataBase { get; set; }
        public string sUser { get; set; }
        public string sPasswd { get; set; }
        /// <summary>
        /// When true, GeraLog drops every message from this class, error messages included.
        /// UpdateOrInsertClass writes its error through clsFuncoes.LogSistema directly, so that
        /// message is logged even when this flag is set.
        /// </summary>
        public bool NaoGerarLog { get; set; }
        public bool StateOpen => bStateOpen;
        public string sDateFormat
        {
            get { return _sDateFormat; }
            set { _sDateFormat = value; }
        }

        /// <summary>
        /// Set to true only when OpenConnection has just opened a connection and sees it in the
        /// Open state. StateOpen exposes it.
        /// </summary>
        private bool bStateOpen;
        /// <summary>
        /// Used only by the private getPrimaryKeys overload, which asks it to create the key
        /// parameters.
        /// </summary>
        protected internal clsDBAcesso IclsAcessoDB;
        private string _sProviderName = string.Empty;

        /// <summary>
        /// Filled by BuildConnectionString, which OpenConnection calls. GetNewReg opens its own
        /// connection from this string, so it stays empty until OpenConnection has run at least
        /// once, either directly or through EnsureConnection.
        /// </summary>
        private string _sConnection = string.Empty;
        /// <summary>
        /// Null while closed. OpenConnection replaces it with a new connection whenever
        /// IsConnectionAlive reports false, and CloseConnection disposes it and sets it back to
        /// null.
        /// </summary>
        private NpgsqlConnection _npgsqlConnection;
        private NpgsqlTransaction _npgsqlTransaction;
        private string _sDateFormat = "dd/MM/yyyy";
        /// <summary>
        /// The switch that every command method checks. While it is true, commands join
        /// _npgsqlTransaction and the connection is not closed after each call. It is cleared in
        /// the finally blocks of CommitTransacion and RollbackTransacion, and in the catch block of
        /// CloseConnection.
        /// </summary>
        private bool bStateTrnOpen;
        public bool StateTrnOpen => bStateTrnOpen;
        /// <summary>
        /// -1 means "not set": every command then takes clsObjetos.cmdTimeout. Any value above -1,
        /// including 0, is used as the command timeout as given. IsConnectionAlive and GetNewReg do
        /// not read it.
        /// </summary>
        private int cmdtimeout = -1;

        public int CmdTimeout
        {
            get { return cmdtimeout; }
            set { cmdtimeout = value; }
        }

        /// <summary>
        /// Only prepares the helper object. No connection is opened, and the connection properties
        /// must be set before OpenConnection or any data method is called.
        /// </summary>
        public clsDBConexao()
        {
            IclsAcessoDB = new clsDBAcesso();
            cmdtimeout = -1;
        }

        /// <summary>
        /// Stores the settings without validating them. Missing values are reported later, when
        /// OpenConnection runs.
        /// </summary>
        public clsDBConexao(Outros.TipoBD TpProvider, string sServer, string sPort, string sDataBase, string sUser, string sPasswd)
        {
            IclsAcessoDB    = new clsDBAcesso();
            this.TpProvider = TpProvider;
            this.sServer    = sServer;
            this.sPort      = sPort;
            this.sDataBase  = sDataBase;
            this.sUser      = sUser;
            this.sPasswd    = sPasswd;
            cmdtimeout      = -1;
        }

        /// <summary>
        /// Validates the settings, builds the connection string and opens a connection only if the
        /// current one is not alive, so calling it on a working connection is a no-op that returns
        /// true. Every failure, including the validation errors, ends in an Excecao. For example, a
        /// missing database produces "Falha ao conectar no banco de dados. Erro: Database não
        /// informado.".
        /// </summary>
        public bool OpenConnection(bool booMostraMsg = true)
        {
            try
            {
                if (sDataBase == null || sDataBase.Trim().Length == 0)
                    throw new Excecao("Database não informado.");

                // The port is required only for PostgreSQL. The password is never checked here,
                // because BuildConnectionString accepts an empty one.
                if ((sPort == null || sPort.Trim().Length == 0) && TpProvider == Outros.TipoBD.pgSQL)
                    throw new Excecao("Porta de acesso ao banco de dados não informada.");

                if (TpProvider == Outros.TipoBD.Nenhum)
                    throw new Excecao("Provedor não informado.");

                if (sServer == null || sServer.Trim().Length == 0)
                    throw new Excecao("Server não informado.");

                if (sUser == null || sUser.Trim().Length == 0)
                    throw new Excecao("User não informado.");

                BuildConnectionString();

                // Reusing a live connection lets EnsureConnection call this method repeatedly
                // without stacking connections. It also means a changed server or database
                // property takes effect only after the current connection is closed.
                if (!IsConnectionAlive())
                {
                    _npgsqlConnection = new NpgsqlConnection(_sConnection);
                    _npgsqlConnection.Open();

                    // If Open returns without reaching the Open state, the generic Exception
                    // thrown here is caught below and wrapped like any other failure.
                    if (_npgsqlConnection.State == ConnectionState.Open)
                    {
                        bStateOpen = true;
                        GeraLog("Conexão aberta com sucesso");
                    }
                    else
                    {
                        throw new Exception("Falha ao conectar no banco de dados.");
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // booMostraMsg only controls the log entry. The Excecao is thrown either way, so
                // callers such as EnsureConnection (which passes false) still see the failure.
                if (booMostraMsg)
                    GeraLog("Erro ao abrir conexão: " + ex.Message + "\n" + ex.StackTrace);

                throw new Excecao("Falha ao conectar no banco de dados. Erro: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes _sConnection from the current properties. Example: server "srv", port "5432",
        /// database "pdv", user "u" and no password give "Server=srv;Port=5432;Database=pdv;User
        /// Id=u;". With a password, the string also fixes a 60-second connect and command timeout
        /// and an application name.
        /// </summary>
        private void BuildConnectionString()
        {
            try
            {
                if (TpProvider == Outros.TipoBD.pgSQL)
                {
                    _sProviderName = "Npgsql";
                    // With an empty or null password, the string has no Password key and none of
                    // the Timeout, CommandTimeout or ApplicationName keys, so the Npgsql defaults
                    // apply for those.
                    if (String.IsNullOrEmpty(sPasswd))
                    {
                        _sConnection = "Server=" + sServer + ";Port=" + sPort + ";Database=" + sDataBase + ";User Id=" + sUser + ";";
                    }
                    else
                    {
                        _sConnection = "Server=" + sServer + ";Port=" + sPort + ";Database=" + sDataBase + ";User Id=" + sUser + ";Password=" + sPasswd + ";Timeout=60;CommandTimeout=60;ApplicationName=PDVNFCe;";
                    }
                }
                else if (TpProvider == Outros.TipoBD.SQLServer)
                {
                    _sProviderName = "System.Data.SqlClient";
                    _sConnection = "Server=" + sServer + ";Database=" + sDataBase + ";User Id=" + sUser + ";Password=" + sPasswd + ";";
                }

                GeraLog("String de conexão construída com sucesso");
            }
            catch (Exception ex)
            {
                GeraLog("Erro ao construir string de conexão: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Answers whether _npgsqlConnection can be used right now. Inside a transaction, an Open
        /// state is accepted without a round trip. Otherwise the method needs a non-null connection
        /// in the Open state that also answers SELECT 1. Any exception, such as a dropped socket,
        /// is logged and turned into false, so callers never get an exception from this check.
        /// </summary>
        public bool IsConnectionAlive()
        {
            try
            {
                // Inside a transaction only the state is checked, which avoids issuing an extra
                // statement on the transaction's connection.
                if (bStateTrnOpen && _npgsqlConnection != null && _npgsqlConnection.State == ConnectionState.Open)
                    return true;

                if (_npgsqlConnection == null)
                    return false;

                if (_npgsqlConnection.State != ConnectionState.Open)
                    return false;

                // The ping uses the global clsObjetos.cmdTimeout, not this instance's CmdTimeout.
                // A reply other than 1, or a null reply, counts as a dead connection.
                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    command.CommandText = "SELECT 1";
                    command.CommandTimeout = PDVNFCe.Objetos.clsObjetos.cmdTimeout;
                    object result = command.ExecuteScalar();
                    return result != null && Convert.ToInt32(result) == 1;
                }
            }
            catch (Exception ex)
            {
                GeraLog("Erro ao verificar conexão: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Makes sure a usable connection exists before a command runs. Outside a transaction, a
        /// dead or missing connection is reopened through OpenConnection(false), so the failure is
        /// thrown without OpenConnection's own log entry. Inside a transaction, reopening would
        /// silently drop the transaction's work, so a lost connection raises an exception instead.
        /// Errors are logged here and rethrown unchanged.
        /// </summary>
        private void EnsureConnection()
        {
            try
            {
                if (bStateTrnOpen)
                {
                    if (!IsConnectionAlive())
                        throw new Exception("Conexão perdida durante transação ativa");
                    
                    return;
                }

                if (!IsConnectionAlive())
                    OpenConnection(false);
            }
            catch (Exception ex)
            {
                GeraLog("Erro ao garantir conexão: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Starts a transaction on the shared connection. The method reports failure by returning
        /// false rather than throwing: when a transaction is already open (there is no nesting, and
        /// the first transaction stays active), when the connection cannot be made alive, or when
        /// BeginTransaction fails. Callers must check the result before relying on the transaction.
        /// </summary>
        public bool BeginTransacion(bool gravaLog = true)
        {
            try
            {
                if (gravaLog)
                    GeraLog("Iniciando transação");

                if (bStateTrnOpen)
                {
                    if (gravaLog)
                        GeraLog("Existe uma transação no banco de dados aberta anteriormente.");
                    return false;
                }

                // EnsureConnection may throw if the open fails. The catch below converts that into
                // a false return value, and the second IsConnectionAlive check covers a connection
                // that opened but does not answer.
                EnsureConnection();
                if (!IsConnectionAlive())
                {
                    GeraLog("Não é possível abrir transação com o banco de dados fechado.");
                    return false;
                }

                _npgsqlTransaction = _npgsqlConnection.BeginTransaction();
                // From here on, every command method binds its command to _npgsqlTransaction and
                // skips its own close, until CommitTransacion or RollbackTransacion clears this
                // flag.
                bStateTrnOpen = true;
                
                if (gravaLog)
                    GeraLog("Transação iniciada com sucesso.");
                
                return true;
            }
            catch (Exception ex)
            {
                GeraLog("Falha ao abrir transação. Erro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Commits the active transaction and disposes it. Returns false without touching the
        /// database when no transaction is active, and returns false (not an exception) when the
        /// commit itself fails.
        /// </summary>
        public bool CommitTransacion(bool gravaLog = true)
        {
            try
            {
                if (gravaLog)
                    GeraLog("Iniciando commit da transação");

                if (!bStateTrnOpen || _npgsqlTransaction == null)
                {
                    GeraLog("Commit não realizado: transação não está ativa.");
                    return false;
                }

                _npgsqlTransaction?.Commit();
                _npgsqlTransaction?.Dispose();
                
                if (gravaLog)
                    GeraLog("Transação confirmada com sucesso.");
                
                CloseConnection();
                return true;
            }
            catch (Exception ex)
            {
                GeraLog("Erro ao fazer commit da transação: " + ex.Message);
                return false;
            }
            finally
            {
                _npgsqlTransaction = null;
                bStateTrnOpen = false;
            }
        }

        /// <summary>
        /// Mirror of CommitTransacion: rolls back and disposes the active transaction, returns
        /// false when none is active or when the rollback throws, and clears the transaction state
        /// in finally in every case.
        /// </summary>
        public bool RollbackTransacion(bool gravaLog = true)
        {
            try
            {
                if (gravaLog)
                    GeraLog("Iniciando rollback da transação");

                if (!bStateTrnOpen || _npgsqlTransaction == null)
                {
                    GeraLog("Rollback não realizado: transação não está ativa.");
                    return false;
                }

                _npgsqlTransaction?.Rollback();
                _npgsqlTransaction?.Dispose();
                
                if (gravaLog)
                    GeraLog("Transação desfeita com sucesso.");
                
                CloseConnection();

                return true;
            }
            catch (Exception ex)
            {
                GeraLog("Erro ao fazer rollback da transação: " + ex.Message);
                return false;
            }
            finally
            {
                _npgsqlTransaction = null;
                bStateTrnOpen = false;
            }
        }

        /// <summary>
        /// Disposes the transaction object and then the connection, but never while bStateTrnOpen
        /// is true, so calling it inside a transaction only logs a message. It never throws: on any
        /// error, both references and the transaction flag are reset, so the next EnsureConnection
        /// opens a fresh connection.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                if (bStateTrnOpen)
                {
                    GeraLog("Conexão mantida aberta devido à transação ativa.");
                    return;
                }

                // Handles a transaction object that is still referenced after the flag has already
                // been cleared. It is disposed before its connection.
                if (_npgsqlTransaction != null)
                {
                    _npgsqlTransaction?.Dispose();
                    _npgsqlTransaction = null;
                    GeraLog("Transação fechada.");
                }

                // A connection that exists but is no longer in the Open state is left as it is
                // here. OpenConnection later replaces it.
                if (_npgsqlConnection != null && _npgsqlConnection.State == ConnectionState.Open)
                {
                    _npgsqlConnection?.Close();
                    _npgsqlConnection?.Dispose();
                    _npgsqlConnection = null;
                    GeraLog("Conexão fechada com sucesso.");
                }
            }
            catch (Exception ex)
            {
                _npgsqlTransaction = null;
                _npgsqlConnection  = null;
                bStateTrnOpen      = false;
                GeraLog("Erro ao fechar conexão: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Builds a SELECT from parts and runs it through the core getReg with logging on. Example
        /// for pgSQL: table "produto", fields "cd, nm", criterion "cd = 5", order "nm" and limit 10
        /// give "SELECT cd, nm FROM produto WHERE cd = 5 ORDER BY nm LIMIT 10". The criterion and
        /// order texts are inserted as raw SQL, so callers must quote any literal values
        /// themselves.
        /// </summary>
        public bool getReg(ref DataSet DsRet, string strTabela, string strCampos, string strCriterio, string strOrdem = "", int intQtMaxReg = 0)
        {
            try
            {
                GeraLog("Iniciando consulta getReg");
                StringBuilder strSql = new StringBuilder();
                DsRet = null;
                DsRet = new DataSet();

                // The table and fields are checked for null and for blank text. The criterion and
                // order are not checked, and are expected to be non-null, possibly empty, strings.
                if (strTabela == null)
                    throw new Excecao("Nome da tabela não informado para execução de comando.");
                if (strCampos == null)
                    throw new Excecao("Campos não informados para execução de comando.");
                if (strTabela.Trim().Length == 0)
                    throw new Excecao("Nome da tabela não informado para execução de comando.");
                if (strCampos.Trim().Length == 0)
                    throw new Excecao("Campos da tabela não informado para execução de comando.");

                strSql.Append("SELECT ");
                if (intQtMaxReg > 0 && (PDVNFCe.Objetos.TipoBD.SQLServer == this.TpProvider)) { strSql.Append(" TOP 100 "); }
                strSql.Append(strCampos + " FROM " + strTabela);
                if (strCriterio.Length > 0) strSql.Append(" WHERE " + strCriterio);
                if (strOrdem.Length > 0) strSql.Append(" ORDER BY " + strOrdem);
                // On PostgreSQL a positive intQtMaxReg becomes a LIMIT clause at the end. A value
                // of 0 or less leaves the result unbounded.
                if (intQtMaxReg > 0 && (PDVNFCe.Objetos.TipoBD.pgSQL == this.TpProvider)) strSql.Append(" LIMIT " + intQtMaxReg.ToString());
                return getReg(ref DsRet, strSql, 1);
            }
            catch (Exception ex)
            {
                GeraLog("Erro em getReg: " + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Erro - " + ex.Message);
            }
        }

        /// <summary>
        /// With booConsOnline true, the query does not use this connection at all: it goes to
        /// clsObjetos.WsOrc.getConsultaSql with -1 as its last argument. With false, it runs
        /// locally with logging on.
        /// </summary>
        public bool getReg(ref DataSet DsRet, StringBuilder strSql, bool booConsOnline)
        {
            if (booConsOnline)
                return PDVNFCe.Objetos.clsObjetos.WsOrc.getConsultaSql(ref DsRet, strSql, -1);
            else
                return this.getReg(ref DsRet, strSql, 1);
        }

        public bool getReg(ref DataSet DsRet, StringBuilder strSql, int intLog = 1)
        {
            return getReg(ref DsRet, strSql, null, intLog);
        }

        /// <summary>
        /// Core DataSet query that every other DataSet overload ends in. It fills a fresh DataSet
        /// and returns true only when the first result table has at least one row. Outside a
        /// transaction it ensures a connection and closes it in finally. Inside a transaction it
        /// uses the transaction's connection and leaves it open. When given, the Npgsql parameters
        /// are added to the command as they are.
        /// </summary>
        public bool getReg(ref DataSet DsRet, StringBuilder strSql, NpgsqlParameter[] parametros, int intLog = 1)
        {
            bool usedNewConnection = false;
            try
            {
                // DsRet is always replaced, so a DataSet passed in by the caller is discarded even
                // when the query fails.
                DsRet = null;
                DsRet = new DataSet();

                if (strSql.Length == 0)
                    throw new Excecao("String SQL não informada.");

                if (intLog == 1)
                    GeraLog(strSql.ToString());

                // usedNewConnection is set whenever no transaction is open, even if
                // EnsureConnection found an already open connection. The finally block therefore
                // closes a connection that was open before this call too.
                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    command.CommandText = strSql.ToString();
                    command.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                    if (parametros != null)
                        command.Parameters.AddRange(parametros);
                    
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        command.Transaction = _npgsqlTransaction;
                    }
                    
                    using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
                    {
                        adapter.Fill(DsRet);
                    }
                }
                
                return DsRet.Tables[0].Rows.Count > 0;
            }
            catch (Exception ex)
            {
                if (intLog == 1)
                {
                    GeraLog("Erro em getReg: " + ex.Message + "\n" + ex.StackTrace);
                    throw new Excecao("Erro - " + ex.Message);
                }
                throw;
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Runs a query on a separate connection built from _sConnection and disposed at the end.
        /// It is therefore outside any open transaction, ignores CmdTimeout (it always uses 30
        /// seconds) and requires OpenConnection to have built the string earlier. The return value
        /// and the error handling follow the core getReg: true on at least one row, and intLog 1
        /// for log-and-wrap.
        /// </summary>
        public bool GetNewReg(ref DataSet DsRet, StringBuilder strSql, int intLog = 1)
        {
            try
            {
                DsRet = null;
                DsRet = new DataSet();

                if (strSql.Length == 0)
                    throw new Excecao("String SQL não informada.");

                if (intLog == 1) { GeraLog(strSql.ToString()); }

                using (NpgsqlConnection cn = new NpgsqlConnection(_sConnection))
                {
                    cn.Open();
                    using (NpgsqlDataAdapter dap = new NpgsqlDataAdapter(strSql.ToString(), cn))
                    {
                        dap.SelectCommand.CommandTimeout = 30;
                        dap.Fill(DsRet);
                    }
                }

                if (DsRet.Tables[0].Rows.Count > 0) { return true; } else { return false; }
            }
            catch (Exception ex)
            {
                if (intLog == 1)
                {
                    GeraLog(ex.Message + "\n" + ex.StackTrace);
                    throw new Excecao("Erro - " + ex.Message);
                }
                throw;
            }
        }

        /// <summary>
        /// Opens a data reader on the shared connection and hands it back through drRet, so the
        /// caller owns it and must close it. A reader already passed in is closed first, and a
        /// failure while closing it is only logged. On failure, a connection opened here is closed
        /// and the error is rethrown as Excecao.
        /// </summary>
        private bool ExecuteDataReader(StringBuilder strSQL, ref IDataReader drRet, bool bFuncAgregadas = false)
        {
            bool usedNewConnection = false;
            
            if (drRet != null)
            {
                try
                {
                    drRet.Close();
                    drRet?.Dispose();
                    drRet = null;
                }
                catch (Exception ex)
                {
                    GeraLog("Erro ao fechar DataReader anterior: " + ex.Message);
                }
            }

            try
            {
                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                GeraLog("Consulta Data Reader");
                GeraLog(strSQL.ToString());

                NpgsqlCommand command = _npgsqlConnection.CreateCommand();
                command.CommandText     = strSQL.ToString();
                command.CommandTimeout  = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                
                if (bStateTrnOpen && _npgsqlTransaction != null)
                {
                    command.Transaction = _npgsqlTransaction;
                }

                // When the reader was started outside a transaction, CloseConnection behavior ties
                // the connection's life to the reader, so closing the reader closes the
                // connection. Inside a transaction the default behavior keeps the transaction's
                // connection open after the reader closes.
                CommandBehavior commandBehavior = (usedNewConnection && !bStateTrnOpen) ? 
                    CommandBehavior.CloseConnection : CommandBehavior.Default;
                
                drRet = command.ExecuteReader(commandBehavior);
                
                return true;
            }
            catch (Exception ex)
            {
                GeraLog("Erro no ExecuteDataReader: " + ex.Message + "\n" + ex.StackTrace);
                
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
                
                throw new Excecao("Erro - " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the FieldID property's value into sFieldID. That value is the name of the entity's
        /// auto-numbered column, not its number. A type without FieldID, or a null FieldID value,
        /// fails inside the try and surfaces as an Excecao that names the table.
        /// </summary>
        public bool getNameFieldID<T>(ref T Entity, ref string sFieldID) where T : class
        {
            try
            {
                PropertyInfo propFieldID = typeof(T).GetProperty("FieldID");
                sFieldID = propFieldID.GetValue(Entity, null).ToString();

                return true;
            }
            catch (Exception ex)
            {
                GeraLog(ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao buscar o campo principal da chave na tabela " + typeof(T).Name + " atraves do objeto." + '\n' + "Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a literal WHERE text that matches the entity's primary key in its table. The key
        /// columns come from the database schema, not from the class, and their values come from
        /// the entity's properties. With bSemCampoID true, the column named by FieldID is left out,
        /// so the result selects the group within which that ID is numbered. Outside a transaction
        /// the connection is closed in finally.
        /// </summary>
        public string getPrimaryKeys<T>(ref T Entity, bool bSemCampoID = false) where T : class
        {
            bool usedNewConnection = false;
            try
            {
                string strCampos = string.Empty;
                DataSet dataSet = new DataSet();
                string sFieldName = string.Empty;
                string sFieldID = string.Empty;
                string strWhere = string.Empty;

                // ClassToDataTable is called here only for the comma-separated list of property
                // names, which becomes the SELECT list. The table it returns is not used.
                ClassToDataTable<T>(ref strCampos, Entity);
                
                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                // A class whose only property is FieldID produces an empty list, and "*" lets the
                // schema query still run.
                if (strCampos.Trim() == "")
                    strCampos = "*";

                // The WHERE 1 <> 1 condition returns no rows, and AddWithKey makes Fill read the
                // table's key metadata. The only purpose of this query is to obtain PrimaryKey for
                // the loop below.
                StringBuilder sSQL = new StringBuilder(string.Format("SELECT {0} FROM {1} WHERE 1 <> 1", strCampos, typeof(T).Name));
                GeraLog(sSQL.ToString());
                
                using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(sSQL.ToString(), _npgsqlConnection))
                {
                    da.SelectCommand.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                    
                    // Se estiver em transação, precisa associar o comando à transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        da.SelectCommand.Transaction = _npgsqlTransaction;
                    }
                    
                    da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    da.Fill(dataSet, typeof(T).Name);
                }

                DataColumn[] PK = dataSet.Tables[0].PrimaryKey;
                // An empty PrimaryKey array has an upper bound of -1, which this check turns into
                // an Excecao naming the table.
                if (PK.GetUpperBound(0) < 0)
                    throw new Excecao("Tabela " + typeof(T).Name + " esta sem chave primária definida.");

                if (bSemCampoID)
                {
                    if (!getNameFieldID(ref Entity, ref sFieldID))
                        return "";
                }

                // Example: key columns (a, b, c), FieldID "c" and bSemCampoID true, with a = 1 and
                // b = "x", give "a = 1 AND b = 'x'". With bSemCampoID false, the same entity with
                // c = 7 gives "a = 1 AND b = 'x' AND c = 7". Each key column must exist as a
                // property of T with the same name.
                for (int i = 0; i <= PK.GetUpperBound(0); i++)
                {
                    sFieldName = PK[i].ColumnName.ToString();

                    if (bSemCampoID)
                    {
                        if (sFieldID.ToString() != sFieldName.ToString())
                        {
                            PropertyInfo propFieldName = typeof(T).GetProperty(sFieldName);

                            if (strWhere.Length > 0)
                                strWhere = strWhere + " AND ";

                            object data = propFieldName.GetValue(Entity, null);
                            
                            if (data.IsDate())
                                strWhere = strWhere + sFieldName + " = " + data.PreparaData();
                            else
                            {
                                // String values are wrapped in single quotes, with any inner quote
                                // doubled: the text ab'c becomes 'ab''c'. Dates go through
                                // PreparaData, and other types use their ToString text.
                                if (propFieldName.PropertyType == typeof(string))
                                    strWhere = strWhere + sFieldName + " = " + "'" + data?.ToString().Replace("'", "''") + "'";
                                else
                                    strWhere = strWhere + sFieldName + " = " + data?.ToString();
                            }
                        }
                    }
                    else
                    {
                        PropertyInfo propFieldName = typeof(T).GetProperty(sFieldName);

                        if (strWhere.Length > 0)
                            strWhere += " AND ";

                        object data = propFieldName.GetValue(Entity, null);
                        if (data != null)
                        {
                            if (data.IsDate())
                                strWhere = strWhere + sFieldName + " = " + data.PreparaData();
                            else
                            {
                                if (propFieldName.PropertyType == typeof(string))
                                    strWhere = strWhere + sFieldName + " = " + "'" + data?.ToString().Replace("'", "''") + "'";
                                else
                                    strWhere = strWhere + sFieldName + " = " + data?.ToString();
                            }
                        }
                    }
                }

                return strWhere;
            }
            catch (Exception ex)
            {
                GeraLog("Erro no getPrimaryKeys:" + ex.Message + "-" + ex.StackTrace);
                throw new Excecao("Falha ao buscar chave primaria da tabela " + typeof(T).Name + " atraves do objeto." + '\n' + "Erro : " + ex.Message);
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }

        private string getPrimaryKeys(System.Data.DataTable objTable, ref List<IDbDataParameter> ObjParametro, System.Data.DataTable TabValores, int iLinha)
        {
            string strWhere = string.Empty;
            string strFieldName = string.Empty;
            string strParameter = string.Empty;
            object oValor;
            object oParametro;
            System.Data.DataColumn[] PK;
            string strFieldList = string.Empty;

            PK = objTable.PrimaryKey;
            for (int i = 0; i <= PK.GetUpperBound(0); i++)
            {
                strFieldName = PK[i].ColumnName.ToString();
                if (i == 0)
                {
                    strWhere = strFieldName + " = @P" + strFieldName;
                    strFieldList = strFieldName;
                }
                else
                {
                    strWhere += " AND " + strFieldName + " = @P" + strFieldName;
                    strFieldList = (strFieldList + ";" + strFieldName);
                }

                strParameter = "@P" + strFieldName;
                oValor       = TabValores.Rows[iLinha][strFieldName];
                
                if (oValor is DateTime)
                {
                    oParametro = IclsAcessoDB.ISrvCreateParameter(strParameter, DbType.Date, oValor);
                }
                oParametro = IclsAcessoDB.ISrvCreateParameter(strParameter, oValor);
                
                ObjParametro.Add((IDbDataParameter)oParametro);
            }

            return strWhere;
        }

        /// <summary>
        /// Loads the stored row of T into Entity, copying each returned column into the property of
        /// the same name. The WHERE is the entity's primary key, from getPrimaryKeys, unless
        /// strCriterio is given, in which case that text is used as it stands. Returns false,
        /// leaving Entity untouched, when no row matches. Null or DBNull columns leave the
        /// property's current value in place.
        /// </summary>
        public bool getReg<T>(ref T Entity, int intLog = 1, string strCriterio = "") where T : class
        {
            string strCampos = string.Empty;
            DataSet dataSet = new DataSet();
            StringBuilder sSQL;
            string strWhere = string.Empty;

            // Every public property except FieldID becomes a selected column, so each property
            // must exist as a column of the table named after T.
            foreach (PropertyInfo t in typeof(T).GetProperties())
            {
                if (t.Name != "FieldID")
                {
                    strCampos += t.Name + ",";
                }
            }

            strCampos = strCampos.Left(strCampos.Length - 1);

            sSQL = new StringBuilder(string.Format("SELECT {0} FROM {1} ", strCampos, typeof(T).Name));

            strWhere = string.IsNullOrEmpty(strCriterio) ? this.getPrimaryKeys<T>(ref Entity) : strCriterio;

            if (strWhere.Length == 0)
            {
                throw new Excecao("Tabela " + typeof(T).Name + " esta sem chave primária definida.");
            }

            sSQL.AppendFormat("WHERE {0}", strWhere);

            if (getReg(ref dataSet, sSQL, intLog))
            {
                // Every returned row is copied into the same object, so with a criterion that
                // matches several rows, the last row's values are the ones left.
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    for (int j = 0; j < dataSet.Tables[0].Columns.Count; j++)
                    {
                        string strFieldName = dataSet.Tables[0].Columns[j].ColumnName.ToString();
                        PropertyInfo info = typeof(T).GetProperty(strFieldName);

                        // For DateTime and DateTime? properties, DBNull is skipped because its
                        // text is empty. Other dates are converted with Convert.ChangeType to
                        // DateTime.
                        if (info.PropertyType == typeof(DateTime) || info.PropertyType == typeof(DateTime?))
                        {
                            if (dataSet.Tables[0].Rows[i][strFieldName] != null)
                            {
                                if (dataSet.Tables[0].Rows[i][strFieldName].ToString().Length > 0)
                                    info.SetValue(Entity, Convert.ChangeType(dataSet.Tables[0].Rows[i][strFieldName], TypeCode.DateTime), null);
                            }
                        }
                        else
                        {
                            if (info.PropertyType.IsEnum)
                            {
                                // Verifica se o valor não é NULL, evitando erro com enums
                                if (dataSet.Tables[0].Rows[i][strFieldName] != null && dataSet.Tables[0].Rows[i][strFieldName] != DBNull.Value)
                                {
                                    info.SetValue(Entity, Convert.ChangeType(dataSet.Tables[0].Rows[i][strFieldName], TypeCode.Int32), null);
                                }
                            }
                            else
                            {
                                if (dataSet.Tables[0].Rows[i][strFieldName] != null && dataSet.Tables[0].Rows[i][strFieldName] != DBNull.Value)
                                {
                                    // For nullable properties the value is converted to the
                                    // underlying type, so a numeric column can fill an int?
                                    // property.
                                    info.SetValue(Entity, Convert.ChangeType(dataSet.Tables[0].Rows[i][strFieldName], Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType), null);
                                }
                            }
                        }
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the SQL text and returns the open reader from ExecuteDataReader. The caller
        /// must close it, and when no transaction was open, closing it also closes the connection.
        /// Errors are logged and rethrown as Excecao with the prefix "Erro - ".
        /// </summary>
        public bool getReg(ref IDataReader drRet, StringBuilder strSQL, bool bFuncAgregadas = false)
        {
            try
            {
                if (strSQL.Length == 0)
                    throw new Excecao("String SQL não informada.");

                if (!ExecuteDataReader(strSQL, ref drRet, bFuncAgregadas))
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                GeraLog("Erro:" + ex.Message + "-" + ex.StackTrace);
                throw new Excecao("Erro - " + ex.Message);
            }
        }

        /// <summary>
        /// Computes the next number for the column named by FieldID and writes it into that
        /// property of objClass. Returns false when T has no FieldID. The search is limited to the
        /// other key columns (getPrimaryKeys with bSemCampoID true). Example: keys (a, b, c) with
        /// FieldID "c", and an entity with a = 1 and b = 10, give MAX(c) WHERE a = 1 AND b = 10; a
        /// maximum of 41 makes c equal to 42.
        /// </summary>
        public bool generateNextID<T>(ref T objClass) where T : class
        {
            double dblCodigo = 0;
            try
            {
                PropertyInfo propFieldID = typeof(T).GetProperty("FieldID");
                if (propFieldID == null)
                    return false;

                string sFieldID = propFieldID.GetValue(objClass, null).ToString();

                string strWhere = this.getPrimaryKeys<T>(ref objClass, true);

                if (generateNextID(ref dblCodigo, typeof(T).Name, sFieldID, strWhere))
                {
                    // A code of 0 from the non-generic overload is replaced by 1, so the first ID
                    // written is at least 1.
                    if (dblCodigo == 0) dblCodigo = 1;
                    propFieldID = typeof(T).GetProperty(sFieldID);
                    // The double is converted to the property's own type, such as 42.0 to the int
                    // 42. Convert.ChangeType throws for a nullable property type, and that error
                    // surfaces as an Excecao.
                    propFieldID.SetValue(objClass, Convert.ChangeType(dblCodigo, propFieldID.PropertyType), null);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                GeraLog("Erro:" + ex.Message + "-" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Reads either the next value of a sequence named by strTabela (bSequence true) or
        /// MAX(strCampoChave) + 1 from strTabela. The result is written to dblCodigo. The method
        /// returns true whenever no exception occurs, even when the reader yields no row and
        /// dblCodigo keeps its incoming value.
        /// </summary>
        public bool generateNextID(ref double dblCodigo, string strTabela, string strCampoChave, string strCrit, bool bSequence = false)
        {
            IDataReader drPegaCod = null;
            StringBuilder strSQL = new StringBuilder();

            try
            {
                if (bSequence)
                {
                    strSQL.Append("SELECT nextval('" + strTabela + "') as NextID");
                }
                else
                {
                    strSQL.AppendFormat("SELECT MAX({0}) as NextID FROM {1} ", strCampoChave, strTabela);
                }

                // The criterion is appended in both modes, so with bSequence true a non-empty
                // strCrit is added after the nextval call as a WHERE clause.
                if (strCrit.Length > 0)
                    strSQL.AppendFormat(" WHERE {0}", strCrit);

                if (getReg(ref drPegaCod, strSQL, false))
                {
                    while (drPegaCod.Read())
                    {
                        if (bSequence)
                            dblCodigo = drPegaCod["NextID"].ToDouble();
                        else
                            dblCodigo = drPegaCod["NextID"].ToDouble() + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                GeraLog("Erro:" + ex.Message + "-" + ex.StackTrace);
                throw new Excecao("Falha ao buscar proximo codigo \n" + ex.Message);
            }
            finally
            {
                // Closing the reader also closes the connection when ExecuteDataReader opened it
                // outside a transaction, so no further close is needed here.
                if (drPegaCod != null) drPegaCod.Close();
                if (drPegaCod != null) drPegaCod.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Like generateNextID, but it stores the current maximum of the FieldID column itself,
        /// with no +1 and no replacement of 0, so it points to the most recently numbered record in
        /// the entity's key group.
        /// </summary>
        public bool getMaxID<T>(ref T objClass) where T : class
        {
            double dblCodigo = 0;
            try
            {
                PropertyInfo propFieldID = typeof(T).GetProperty("FieldID");

                if (propFieldID == null)
                    return false;

                string sFieldID = propFieldID.GetValue(objClass, null).ToString();

                string strWhere = this.getPrimaryKeys<T>(ref objClass, true);
                
                //Para as tabelas PDV_VD e PDV_VD_ITEM é necessario ter 'cd_cx'' no where
                if (typeof(T).Name.Contains("PDV_VD"))
                {
                    if (!strWhere.ToUpper().Contains("CD_CX"))
                    {
                        PropertyInfo propFieldCD_CX = typeof(T).GetProperty("cd_cx");
                        string sFielCD_CX = propFieldCD_CX.GetValue(objClass, null).ToString();
                        strWhere = strWhere + " AND CD_CX = " + sFielCD_CX;
                    }
                }

                if (getMaxID(ref dblCodigo, typeof(T).Name, sFieldID, strWhere))
                {
                    propFieldID = typeof(T).GetProperty(sFieldID);
                    propFieldID.SetValue(objClass, Convert.ChangeType(dblCodigo, propFieldID.PropertyType), null);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                GeraLog("Erro:" + ex.Message + "-" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Reads MAX(strCampoChave) from strTabela under an optional criterion into dblCodigo.
        /// Example: column "nr", table "t" and criterion "a = 1" run "SELECT MAX(nr) as MaxID FROM
        /// t WHERE a = 1". The reader is closed in finally, and true is returned unless an
        /// exception occurs.
        /// </summary>
        public bool getMaxID(ref double dblCodigo, string strTabela, string strCampoChave, string strCrit)
        {
            IDataReader dr = null;
            StringBuilder strSQL = new StringBuilder();
            try
            {
                if (strCrit.Length > 0)
                    strCrit = "WHERE " + strCrit;

                strSQL.AppendFormat("SELECT MAX({0}) as MaxID FROM {1} {2}", strCampoChave, strTabela, strCrit);
                if (getReg(ref dr, strSQL, false))
                {
                    while (dr.Read())
                    {
                        dblCodigo = dr["MaxID"].ToDouble();
                    }
                }
            }
            catch (Exception ex)
            {
                GeraLog("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao buscar o valor maximo da chave \n" + ex.Message);
            }
            finally
            {
                if (dr != null) dr.Close();
                if (dr != null) dr.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Returns the database server's current date, formatted with sDateFormat, which is
        /// dd/MM/yyyy unless the caller changes it. Passing intLog 0 keeps this query out of the
        /// log and lets errors propagate unwrapped. An empty string means the query returned no
        /// row.
        /// </summary>
        public string getDataDB()
        {
            StringBuilder strSQL;
            DataSet dsRet = new DataSet();

            strSQL = new StringBuilder();
            if (TpProvider == Outros.TipoBD.pgSQL)
            {
                strSQL.Append("SELECT Current_Date AS date");
            }
            else if (TpProvider == Outros.TipoBD.SQLServer)
            {
                strSQL.Append("SELECT getdate() AS date");
            }

            if (this.getReg(ref dsRet, strSQL, 0))
                return dsRet.Tables[0].Rows[0]["date"].FormatarData(_sDateFormat);
            else
                return "";
        }

        /// <summary>
        /// Same as getDataDB, but it reads the server's current timestamp and keeps only the time
        /// of day as HH:mm:ss.
        /// </summary>
        public string getHoraDB()
        {
            StringBuilder strSQL;
            DataSet dsRet = new DataSet();

            strSQL = new StringBuilder();
            if (TpProvider == Outros.TipoBD.pgSQL)
            {
                strSQL.Append("SELECT current_timestamp AS date");
            }
            else if (TpProvider == Outros.TipoBD.SQLServer)
            {
                strSQL.Append("SELECT getdate() AS date");
            }

            if (this.getReg(ref dsRet, strSQL, 0))
                return dsRet.Tables[0].Rows[0]["date"].FormatarData("HH:mm:ss");
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the server timestamp as sDateFormat followed by HH:mm:ss. geraLog is passed to
        /// getReg as intLog: 1 logs the SQL and wraps errors, and 0 is silent and rethrows the
        /// original exception.
        /// </summary>
        public string getDataHoraDB(int geraLog = 0)
        {
            StringBuilder strSQL;
            DataSet dsRet = new DataSet();

            strSQL = new StringBuilder();
            if (TpProvider == Outros.TipoBD.pgSQL)
            {
                strSQL.Append("SELECT current_timestamp AS date");
            }
            else if (TpProvider == Outros.TipoBD.SQLServer)
            {
                strSQL.Append("SELECT getdate() AS date");
            }
            if (getReg(ref dsRet, strSQL, geraLog))
                return dsRet.Tables[0].Rows[0]["date"].FormatarData(_sDateFormat + " HH:mm:ss");
            else
                return "";
        }

        /// <summary>
        /// Returns a timestamp text with a UTC offset, formatted by the database itself, either for
        /// the current time or for strData parsed as a timestamp without time zone. On PostgreSQL
        /// the value is returned exactly as the query produces it. On SQL Server it is the ToString
        /// of getdate().
        /// </summary>
        public string getDataHoraDBUtc(string strData = "", int geraLog = 0)
        {
            StringBuilder strSQL;
            DataSet dsRet = new DataSet();

            strSQL = new StringBuilder();
            if (TpProvider == Outros.TipoBD.pgSQL)
            {
                if (strData == "")
                {
                    // to_char writes the local timestamp with a literal T between date and time.
                    // The timezone_hour of now() is formatted with a sign and two digits, and
                    // ":00" is appended, so an offset of -3 hours becomes "-03:00" at the end of
                    // the text.
                    strSQL.Append("SELECT to_char(current_timestamp,'YYYY-MM-DDThh24:MI:ss') || to_char(extract(timezone_hour from now()) ,'S00') || ':00' AS date");
                }
                else
                {
                    // strData is inserted as a literal with its single quotes doubled and then
                    // cast to timestamp. The offset still comes from now(), not from the given
                    // value.
                    strSQL.Append("SELECT to_char('" + strData?.Replace("'", "''") + "'::timestamp without time zone,'YYYY-MM-DDThh24:MI:ss') || to_char(extract(timezone_hour from now()) ,'S00') || ':00' AS date");
                }
            }
            else if (TpProvider == Outros.TipoBD.SQLServer)
            {
                strSQL.Append("SELECT getdate() AS date");
            }

            if (getReg(ref dsRet, strSQL, geraLog))
                return dsRet.Tables[0].Rows[0]["date"].ToString();
            else
                return "";
        }

        /// <summary>
        /// Returns the first row's value of sCampo as text, or an empty string when no row matches.
        /// sCampo is also used as the column name when reading the result, so it must be a plain
        /// column name or a name the query returns under that same text. Runs with logging on, so
        /// failures arrive as Excecao.
        /// </summary>
        public string RetCampo(string sTabela, string sCampo, string sFiltro)
        {
            DataSet dsRet       = new DataSet();
            string  strSQL      = "Select {0} From {1} Where {2}";
            StringBuilder sb3   = new StringBuilder(string.Format(strSQL, sCampo, sTabela, sFiltro));
            getReg(ref dsRet, sb3);
            if (dsRet.Tables[0].Rows.Count > 0)
            {
                return dsRet.Tables[0].Rows[0][sCampo].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the first matching row as a Microsoft.VisualBasic Collection, with one item per
        /// returned column keyed by the column name. Rows after the first are ignored, and no match
        /// returns null rather than an empty collection.
        /// </summary>
        public Collection RetCampos(string sTabela, string sCampo, string sFiltro)
        {
            DataSet dsRet   = new DataSet();
            string strSQL   = "SELECT {0} FROM {1} WHERE {2}";
            getReg(ref dsRet, new StringBuilder(string.Format(strSQL, sCampo, sTabela, sFiltro)));
            if (dsRet.Tables[0].Rows.Count > 0)
            {
                Collection Colecao = new Collection();
                foreach (DataColumn c in dsRet.Tables[0].Columns)
                {
                    Colecao.Add(dsRet.Tables[0].Rows[0][c.ColumnName], c.ColumnName);
                }
                return Colecao;
            }
            else
            {
                return null;
            }
        }
        public bool InsertClass<T>(T Entity, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class
        {
            bool usedNewConnection = false;
            try
            {
                StringBuilder sbSqlLog      = new StringBuilder();  // Para armazenar o SQL completo para log
                StringBuilder sbSqlClean    = new StringBuilder();
                StringBuilder sbSqlHeader   = new StringBuilder(); // Para armazenar o cabeçalho do INSERT
                StringBuilder sbSqlValues   = new StringBuilder(); // Para armazenar os valores
                StringBuilder sbValuesLog   = new StringBuilder(); // Para armazenar os valores para o log
                string        sFieldID      = string.Empty;
                bool          bSemEntity    = false;

                // Obter o campo PrimaryKey caso seja sequence.
                //-------------------------------------------------------
                if (booIDSequence & TpProvider == Outros.TipoBD.SQLServer)
                {
                    PropertyInfo propPrimaryKey = typeof(T).GetProperty("FieldID");
                    if (propPrimaryKey == null)
                        return false;

                    sFieldID = propPrimaryKey.GetValue(Entity, null).ToString();
                }

                sbSqlClean.Clear();
                sbSqlLog.Clear();
                sbSqlClean.AppendFormat("INSERT INTO {0} ", typeof(T).Name);
                sbSqlLog.AppendFormat("INSERT INTO {0} ", typeof(T).Name);
                
                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    int count = 0;
                    sbSqlHeader.Append(" (");
                    sbSqlValues.Append(" VALUES (");

                    // Criar e adicionar parâmetros.
                    //-------------------------
                    PropertyInfo[] properties = typeof(T).GetProperties();
                    foreach (PropertyInfo prop in properties)
                    {
                        bSemEntity = false;
                        // Se for sequence passa por cima do campo
                        if (TpProvider == Outros.TipoBD.SQLServer & prop.Name == sFieldID & booIDSequence)
                            bSemEntity = true;

                        // The property getter is called for the null check and again while
                        // building the parameter, so each property must return the same value on
                        // repeated reads.
                        if (prop.Name != "FieldID" && prop.GetValue(Entity, null) != null && !bSemEntity)
                        {
                            if (count > 0)
                            {
                                sbSqlHeader.Append(",");
                                sbSqlValues.Append(",");
                                sbValuesLog.Append(",");
                            }
                            sbSqlHeader.AppendFormat(" {0}", prop.Name);
                            sbSqlValues.AppendFormat(" @{0}", prop.Name);

                            NpgsqlParameter param = new NpgsqlParameter("@" + prop.Name, DBNull.Value);
                            object valor = prop.GetValue(Entity, null);
                            
                            // Enums are sent as their GetHashCode, which for an int-backed enum is
                            // its numeric value, so the column is expected to hold that number.
                            if (prop.PropertyType.IsEnum)
                            {
                                param.Value = prop.GetValue(Entity, null).GetHashCode();
                                sbValuesLog.Append(param.Value);
                            }
                            else if (prop.GetValue(Entity, null) is DateTime)
                            {
                                param.DbType = DbType.DateTime;
                                if (valor != null)
                                {
                                    param.Value = valor;
                                    sbValuesLog.Append(((DateTime)valor).PreparaData());
                                }
                                else
                                {
                                    sbValuesLog.Append("");
                                }
                            }
                            else
                            {
                                if (valor == null)
                                {
                                    param.Value = DBNull.Value;
                                    sbValuesLog.Append("NULL");
                                }
                                else
                                {
                                    param.Value = valor;
                                    // This switch only shapes the logged copy of the statement.
                                    // Decimal commas become points and strings are quoted without
                                    // escaping. The command itself always sends the typed
                                    // parameter value.
                                    switch (prop.PropertyType.Name.ToLower())
                                    {
                                        case "double":
                                        case "decimal":
                                            sbValuesLog.Append(valor.ToString().Replace(",", "."));
                                            break;
                                        case "string":
                                            sbValuesLog.AppendFormat("'{0}'", valor);
                                            break;
                                        default:
                                            sbValuesLog.Append(valor);
                                            break;
                                    }
                                }
                            }

                            command.Parameters.Add(param);
                            count++;
                        }
                    }

                    sbSqlHeader.Append(")");
                    sbSqlLog.Append(sbSqlHeader.ToString());
                    sbSqlLog.Append(" VALUES (");
                    sbSqlValues.Append(")");
                    sbValuesLog.Append(")");
                    sbSqlLog.Append(sbValuesLog.ToString());
                    // The executed text uses only the @name placeholders. The log text in sbSqlLog
                    // has the values inlined and exists only for GeraLog.
                    sbSqlClean.Append(sbSqlHeader);
                    sbSqlClean.Append(sbSqlValues);

                    command.Connection = _npgsqlConnection;
                    
                    // Associar à transação se estiver em uma transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        command.Transaction = _npgsqlTransaction;
                    }

                    sbSqlLog.Append(";");
                    
                    if(booGeraLog)GeraLog(sbSqlLog.ToString());
                    command.CommandText = sbSqlClean.ToString();
                    command.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;

                    // Com booIDSequence a chave que o banco deu ao registro volta pelo próprio INSERT.
                    PropertyInfo propID = booIDSequence ? typeof(T).GetProperty(typeof(T).GetProperty("FieldID")?.GetValue(Entity, null)?.ToString() ?? "") : null;
                    // propID is the property named by FieldID's value. It is found only when
                    // booIDSequence is set and that name matches a property. Otherwise the insert
                    // runs below as a plain ExecuteNonQuery with no key read back.
                    if (propID != null)
                    {
                        command.CommandText += " RETURNING " + propID.Name;
                        // ExecuteScalar returns the RETURNING value, which is converted to the
                        // property's underlying type (for example int for an int? property) and
                        // written into Entity. The method then returns true without checking a row
                        // count.
                        propID.SetValue(Entity, Convert.ChangeType(command.ExecuteScalar(), Nullable.GetUnderlyingType(propID.PropertyType) ?? propID.PropertyType), null);
                        return true;
                    }

                    int rowsAffected = command.ExecuteNonQuery();

                    return rowsAffected > 0;
                }
            }
            catch (Exception ex)
            {
                if(booGeraLog)GeraLog("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao inserir no banco de dados." + "\n" + "Erro : " + ex.Message);
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }
       
        /// <summary>
        /// Updates the stored row when one with the same key exists and inserts it otherwise. The
        /// existence check is getReg with logging off, run on the object from Clonable.Clone,
        /// because getReg writes the stored values into the object it is given. Entity itself is
        /// then passed on to UpdateClass or InsertClass. Any failure is logged through
        /// clsFuncoes.LogSistema and rethrown as Excecao.
        /// </summary>
        public bool UpdateOrInsertClass<T>(T Entity, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class
        {
            bool bReturn = false;

            try
            {
                var objNovo = Clonable.Clone<T>(Entity);
                if (this.getReg<T>(ref objNovo, 0, ""))
                {
                    bReturn = this.UpdateClass<T>(Entity, booGeraLog);
                }
                else
                {
                    bReturn = this.InsertClass<T>(Entity, bGenerateID, booIDSequence, booGeraLog);
                }
            }
            catch (Exception ex)
            {
                bReturn = false;
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace, false, false);
                throw new Excecao("Falha ao atualizar registro no banco de dados." + "\n" + "Erro : " + ex.Message);
            }

            return bReturn;
        }

        /// <summary>
        /// Applies UpdateOrInsertClass to each entity in order, stopping at the first exception.
        /// The returned flag is the result for the last entity only, and a null or empty list
        /// returns false.
        /// </summary>
        public bool UpdateOrInsertListOfClass<T>(List<T> listOfEntity, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class
        {
            bool bReturn = false;
            try
            {
                if (listOfEntity != null)
                {
                    foreach (T entity in listOfEntity)
                    {
                        bReturn = this.UpdateOrInsertClass<T>(entity, false); //<- Facilita muito na validação da chave primaria
                    }
                }
            }
            catch (Exception ex)
            {
                bReturn = false;
                throw ex;
            }

            return bReturn;
        }

        /// <summary>
        /// Updates only the columns whose values differ from the stored row. The primary key comes
        /// from the table schema, and the stored row is read back first. When nothing differs, no
        /// UPDATE is sent and the method returns true. A missing row throws "Registro não
        /// encontrado para alteração.", and the executed UPDATE returns true when it changes at
        /// least one row.
        /// </summary>
        public bool UpdateClass<T>(T Entity, bool booGeraLog = true) where T : class
        {
            string strField = string.Empty;
            string strCampos = string.Empty;
            StringBuilder sSql2 = new StringBuilder();
            string strWhere = string.Empty;
            DataSet dataSet = new DataSet();
            DataTable objTableClass = ClassToDataTable<T>(ref strCampos, Entity);
            bool usedNewConnection = false;

            try
            {
                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                using (NpgsqlDataAdapter objAdapter = new NpgsqlDataAdapter())
                {
                    objAdapter.SelectCommand = new NpgsqlCommand();
                    StringBuilder sbSqlHed = new StringBuilder(string.Format("SELECT {0} FROM {1} ", strCampos, typeof(T).Name));
                    // This schema query returns no rows. With AddWithKey it still loads the
                    // primary key columns, which the WHERE loop below relies on.
                    objAdapter.SelectCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE 1 <> 1", strCampos, typeof(T).Name);
                    objAdapter.SelectCommand.Connection = _npgsqlConnection;
                    objAdapter.SelectCommand.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                    
                    // Associar à transação se estiver em uma transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        objAdapter.SelectCommand.Transaction = _npgsqlTransaction;
                    }
                    
                    objAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    objAdapter.Fill(dataSet, typeof(T).Name);

                    DataColumn[] PK = dataSet.Tables[0].PrimaryKey;
                    if (PK.GetUpperBound(0) < 0)
                        throw new Excecao("Tabela " + typeof(T).Name + " esta sem chave primária definida.");

                    strWhere = string.Empty;

                    // The WHERE is built from the entity's own key values, using the same quoting
                    // as getPrimaryKeys<T>: strings quoted with doubled inner quotes, dates
                    // through PreparaData. Example: key cd = 5 gives "cd = 5".
                    for (int i = 0; i <= PK.GetUpperBound(0); i++)
                    {
                        strField = PK[i].ColumnName.ToString();

                        if (i > 0)
                        {
                            strWhere += " AND ";
                        }

                        if (objTableClass.Rows[0][strField].IsDate())
                        {
                            strWhere = strWhere + strField + " = " + objTableClass.Rows[0][strField].PreparaData();
                        }
                        else
                        {
                            if (objTableClass.Columns[strField].DataType == typeof(string))
                            {
                                strWhere = strWhere + strField + " = " + "'" + objTableClass.Rows[0][strField]?.ToString().Replace("'", "''") + "'";
                            }
                            else
                            {
                                strWhere = strWhere + strField + " = " + objTableClass.Rows[0][strField]?.ToString();
                            }
                        }
                    }

                    sbSqlHed.AppendFormat(" WHERE {0}", strWhere);

                    // The DataSet is replaced so that the stored row lands in Tables[0], not
                    // beside the empty schema table.
                    dataSet = null;
                    dataSet = new DataSet();

                    // Verifica o registro com a conexão atual
                    using (NpgsqlCommand cmdSelect = _npgsqlConnection.CreateCommand())
                    {
                        cmdSelect.CommandText = sbSqlHed.ToString();
                        cmdSelect.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                        
                        if (bStateTrnOpen && _npgsqlTransaction != null)
                        {
                            cmdSelect.Transaction = _npgsqlTransaction;
                        }
                        
                        using (NpgsqlDataAdapter dap = new NpgsqlDataAdapter(cmdSelect))
                        {
                            dap.Fill(dataSet);
                        }
                    }

                    if (!(dataSet.Tables[0].Rows.Count > 0))
                    {
                        throw new Excecao("Registro não encontrado para alteração.");
                    }

                    sbSqlHed.Clear();
                    sSql2.Clear();
                    sbSqlHed.AppendFormat("UPDATE {0} SET  ", typeof(T).Name);
                    sSql2.AppendFormat("UPDATE {0} SET  ", typeof(T).Name);

                    int count = 0;
                    
                    using (NpgsqlCommand cmdUpdate = _npgsqlConnection.CreateCommand())
                    {
                        // Associar à transação se estiver em uma transação
                        if (bStateTrnOpen && _npgsqlTransaction != null)
                        {
                            cmdUpdate.Transaction = _npgsqlTransaction;
                        }
                        
                        foreach (DataColumn column in objTableClass.Columns)
                        {
                            strField = column.ColumnName;

                            // A column is sent when the stored value is DBNull, when the new value
                            // is DBNull for a non-string column, or when the two values differ
                            // after conversion to the column type. Example: stored nm = 'a' and vl
                            // = 2 with entity nm = "a" and vl = 3 send only "vl = @vl".
                            if (dataSet.Tables[0].Rows[0][column.ColumnName] == DBNull.Value ||
                                (objTableClass.Rows[0][column.ColumnName] == DBNull.Value && column.DataType != typeof(string)) ||
                                !Convert.ChangeType(dataSet.Tables[0].Rows[0][column.ColumnName], column.DataType)
                                    .Equals(Convert.ChangeType(objTableClass.Rows[0][column.ColumnName], column.DataType)))
                            {
                                if (count > 0)
                                {
                                    sbSqlHed.Append(",");
                                    sSql2.Append(",");
                                }

                                sbSqlHed.AppendFormat(" {0} = @{1}", column.ColumnName, column.ColumnName);

                                NpgsqlParameter param = new NpgsqlParameter("@" + column.ColumnName, objTableClass.Rows[0][column.ColumnName]);
                                
                                if (objTableClass.Rows[0][column.ColumnName] is DateTime)
                                {
                                    param.DbType = DbType.DateTime;
                                    // sSql2 is the log copy of the statement with the values
                                    // inlined. The command uses the parameters added below.
                                    sSql2.Append(column.ColumnName + "=" + param.Value.ToString().PreparaData());
                                }
                                else
                                {
                                    switch (column.DataType.Name.ToLower())
                                    {
                                        case "double":
                                        case "decimal":
                                            sSql2.Append(column.ColumnName + "=" + param.Value.ToString().Replace(",", "."));
                                            break;
                                        case "string":
                                            sSql2.AppendFormat("{0}='{1}'", column.ColumnName, param.Value.ToString());
                                            break;
                                        default:
                                            sSql2.Append(column.ColumnName + "=" + param.Value);
                                            break;
                                    }
                                }
                                cmdUpdate.Parameters.Add(param);
                                count++;
                            }
                        }

                        // No changed columns means nothing to write, and that still counts as
                        // success.
                        if (cmdUpdate.Parameters.Count == 0)
                            return true;

                        sbSqlHed.AppendFormat(" WHERE {0}", strWhere);
                        sSql2.AppendFormat(" WHERE {0};", strWhere);

                        if (booGeraLog)
                        {
                            GeraLog(sSql2.ToString());
                        }
                        
                        cmdUpdate.CommandText = sbSqlHed.ToString();
                        cmdUpdate.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;

                        int rowsAffected = cmdUpdate.ExecuteNonQuery();

                        return rowsAffected > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                if (booGeraLog)GeraLog("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao efetuar Update no banco de dados." + "\n" + "Erro : " + ex.Message);
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }

        public bool Update(string strTable, List<string> lstFieds, List<object> lstData, string strCrit, bool booGeraLog = true)
        {
            bool usedNewConnection = false;
            try
            {
                StringBuilder strSql = new StringBuilder();
                StringBuilder sSql2 = new StringBuilder();

                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }
                
                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    // Associar à transação se estiver em uma transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        command.Transaction = _npgsqlTransaction;
                    }
                    
                    sSql2.Clear();
                    strSql.Append("UPDATE " + strTable + " SET ");
                    sSql2.Append(strSql.ToString());

                    for (int i = 0; i < lstFieds.Count; i++)
                    {
                        NpgsqlParameter param = null;
                        
                        if (i > 0)
                        {
                            sSql2.Append(",");
                        }

                        // Every assignment ends with a comma, and the one left after the last
                        // field is removed after the loop.
                        strSql.Append(lstFieds[i].ToString() + "=@" + lstFieds[i].ToString() + ",");

                        if (lstData[i] is DateTime)
                        {
                            param = new NpgsqlParameter(lstFieds[i].ToString(), lstData[i]);
                            param.DbType = DbType.DateTime;
                        }
                        else if (lstData[i] is double)
                        {
                            // A double is sent as text with any decimal comma changed to a point,
                            // so a value written as 1,5 reaches the server as 1.5.
                            param = new NpgsqlParameter(lstFieds[i].ToString(), lstData[i].ToString().Replace(',', '.'));
                        }
                        else
                        {
                            param = new NpgsqlParameter(lstFieds[i].ToString(), lstData[i].ToString());
                        }

                        if (!(lstData[i] is DateTime)) param.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown; // o banco dá o tipo da coluna ao texto
                        sSql2.Append(lstFieds[i].ToString() + "=" + param.Value);
                        command.Parameters.Add(param);
                    }

                    strSql.Remove(strSql.Length - 1, 1);

                    // With an empty criterion there is no WHERE clause, and the statement updates
                    // every row of the table.
                    if (strCrit.ToString().Length > 0)
                    {
                        strSql.Append(" where " + strCrit);
                        sSql2.Append(" where " + strCrit);
                    }

                    command.CommandText = strSql.ToString();
                    command.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                    sSql2.Append(";");
                    
                    if (booGeraLog)
                    {
                        GeraLog(sSql2.ToString());
                    }

                    int rowsAffected = command.ExecuteNonQuery();
                    return rowsAffected >= 1;
                }
            }
            catch (Exception ex)
            {
                if (booGeraLog)
                {
                    GeraLog("Erro:" + ex.Message + "\n" + ex.StackTrace);
                    throw new Excecao("Falha ao efetuar Update no banco de dados." + "\n" + "Erro : " + ex.Message);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Runs a complete caller-built statement on the shared connection or transaction. The SQL
        /// is logged with a trailing semicolon, and the result is true only when at least one row
        /// was affected. Errors are logged and rethrown as Excecao.
        /// </summary>
        public bool Update(StringBuilder strSQL)
        {
            bool usedNewConnection = false;
            try
            {
                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }
                
                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    // Associar à transação se estiver em uma transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        command.Transaction = _npgsqlTransaction;
                    }
                    
                    command.CommandText = strSQL.ToString();
                    command.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                    
                    GeraLog(strSQL.ToString() + ";");
                    int rowsAffected = command.ExecuteNonQuery();

                    return rowsAffected >= 1;
                }
            }
            catch (Exception ex)
            {
                GeraLog("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao efetuar Update no banco de dados." + "\n" + "Erro : " + ex.Message);
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Deletes the rows of strTable that strCrit selects. The criterion is inserted as raw SQL,
        /// and an empty criterion removes every row of the table. Returns true only when at least
        /// one row was deleted, so deleting nothing gives false rather than an error.
        /// </summary>
        public bool Delete(string strTable, string strCrit)
        {
            bool usedNewConnection = false;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                
                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    // Associar à transação se estiver em uma transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        command.Transaction = _npgsqlTransaction;
                    }
                    
                    strSQL.Append("DELETE FROM " + strTable);
                    
                    if (strCrit.ToString().Length > 0)
                    {
                        strSQL.Append(" WHERE " + strCrit);
                    }

                    GeraLog(strSQL.ToString());
                    command.CommandText = strSQL.ToString();
                    command.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;

                    int rowsAffected = command.ExecuteNonQuery();
                    return rowsAffected >= 1;
                }
            }
            catch (Exception ex)
            {
                GeraLog("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao excluir registro no banco de dados." + "\n" + "Erro : " + ex.Message);
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Runs a statement for its side effects, typically a SELECT that calls a database
        /// function. The scalar result is discarded. An empty SQL text is only logged and returns
        /// without error. Failures report the innermost exception's message through
        /// GetBaseException, and a connection opened here is closed in finally.
        /// </summary>
        public void ExecutaFuncao(StringBuilder strSQL)
        {
            bool usedNewConnection = false;
            try
            {
                if (string.IsNullOrEmpty(strSQL.ToString()))
                {
                    GeraLog("Erro: SQL vazia para ExecutaFuncao.");
                    return;
                }

                GeraLog("Executando função: " + strSQL.ToString());

                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    command.CommandText = strSQL.ToString();
                    command.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                    
                    // Associar à transação se estiver em uma transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        command.Transaction = _npgsqlTransaction;
                    }
                    
                    command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                GeraLog("Erro ao executar função: " + ex.GetBaseException().Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao executar função no banco de dados." + "\n" + "Erro : " + ex.GetBaseException().Message);
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }
        }

        public bool ExecutaSQL(StringBuilder strSQL)
        {
            return ExecutaSQL(strSQL, null);
        }

        /// <summary>
        /// Runs a statement with optional Npgsql parameters on the shared connection or
        /// transaction. Returns false for empty SQL without touching the database, true when at
        /// least one row was affected, and false when the statement reports no affected rows.
        /// Errors are logged and rethrown as Excecao.
        /// </summary>
        public bool ExecutaSQL(StringBuilder strSQL, NpgsqlParameter[] parametros)
        {
            bool usedNewConnection = false;
            try
            {
                if (string.IsNullOrEmpty(strSQL.ToString()))
                {
                    GeraLog("Erro: SQL vazia.");
                    return false;
                }

                GeraLog("Executando SQL: " + strSQL.ToString());

                if (!bStateTrnOpen)
                {
                    EnsureConnection();
                    usedNewConnection = true;
                }

                using (NpgsqlCommand command = _npgsqlConnection.CreateCommand())
                {
                    // The text is trimmed before it runs, while the log above shows it untrimmed.
                    command.CommandText = strSQL.ToString().Trim();
                    command.CommandTimeout = cmdtimeout > -1 ? cmdtimeout : clsObjetos.cmdTimeout;
                    if (parametros != null)
                        command.Parameters.AddRange(parametros);
                    
                    // Associar à transação se estiver em uma transação
                    if (bStateTrnOpen && _npgsqlTransaction != null)
                    {
                        command.Transaction = _npgsqlTransaction;
                    }

                    int rowsAffected = command.ExecuteNonQuery();
                    return rowsAffected >= 1;
                }
            }
            catch (Exception ex)
            {
                GeraLog("Erro ao executar SQL: " + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao("Falha ao executar SQL no banco de dados." + "\n" + "Erro : " + ex.Message);
            }
            finally
            {
                if (usedNewConnection && !bStateTrnOpen)
                {
                    CloseConnection();
                }
            }

        }

        /// <summary>
        /// Convenience overload for a plain string. It has no parameters and behaves like the
        /// StringBuilder version.
        /// </summary>
        public bool ExecutaSQL(string strSQL)
        {
            return ExecutaSQL(new StringBuilder(strSQL));
        }

        /// <summary>
        /// Builds a DataTable with one column per property except FieldID, typed with the
        /// property's declared type, and one row per list item. The values are collected in the
        /// same property order as the columns, so each row's array lines up with the column list.
        /// </summary>
        public DataTable CreateDataTable<T>(IList<T> list) where T : class
        {
            Type typeParameterType = typeof(T);
            PropertyInfo[] properties = typeParameterType.GetProperties();
            DataTable table = new DataTable();
            foreach (PropertyInfo prop in properties)
            {
                if (prop.Name != "FieldID")
                    table.Columns.Add(new DataColumn(prop.Name, prop.PropertyType));
            }
            foreach (T entity in list)
            {
                List<object> values = new List<object>();
                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i].Name != "FieldID")
                        values.Add(properties[i].GetValue(entity, null));
                }
                table.Rows.Add(values.ToArray());
            }
            return table;
        }

        /// <summary>
        /// Builds a one-row DataTable from the entity and also appends "name," for each column to
        /// sProperties. The last character is then cut off with Left, leaving a list such as
        /// "cd,nm,vl". Because it appends, the caller must pass an empty string to get only this
        /// entity's columns.
        /// </summary>
        public DataTable ClassToDataTable<T>(ref string sProperties, T entity) where T : class
        {
            DataTable table = new DataTable();
            PropertyInfo[] propertyInfo = typeof(T).GetProperties();

            foreach (PropertyInfo prop in propertyInfo)
            {
                if (prop.Name != "FieldID")
                {
                    sProperties = sProperties + prop.Name + ",";

                    //Tipo Enum
                    //---------------
                    if (prop.PropertyType.IsEnum)
                    {
                        table.Columns.Add(prop.Name, typeof(int));
                    }
                    else if (prop.PropertyType.Name.Contains("Nullable")) //Coluna com null
                    {
                        table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? typeof(string));
                    }
                    else
                    {
                        table.Columns.Add(prop.Name, prop.PropertyType);
                    }
                }
            }

            sProperties = sProperties.Left(sProperties.Length - 1);

            List<object> list = new List<object>();

            foreach (PropertyInfo prop in propertyInfo)
            {
                if (prop.Name != "FieldID")
                {
                    if (prop.PropertyType.IsEnum)
                    {
                        // Enum values are stored as their GetHashCode, the number an int-backed
                        // enum holds, to match the int column created above.
                        list.Add(prop.GetValue(entity, null).GetHashCode());
                    }
                    else
                    {
                        list.Add(prop.GetValue(entity, null));
                    }
                }
            }

            table.Rows.Add(list.ToArray());
            return table;
        }

        /// <summary>
        /// Same table as the overload above, without building the column name list. ClassToDataSet
        /// uses it.
        /// </summary>
        public DataTable ClassToDataTable<T>(T entity) where T : class
        {
            DataTable table = new DataTable();
            PropertyInfo[] propertyInfo = typeof(T).GetProperties();
            
            foreach (PropertyInfo prop in propertyInfo)
            {
                if (prop.Name != "FieldID")
                {
                    //Tipo Enum
                    //---------------
                    if (prop.PropertyType.IsEnum)
                    {
                        table.Columns.Add(prop.Name, typeof(int));
                    }
                    else if (prop.PropertyType.Name.Contains("Nullable")) //Coluna com null
                    {
                        table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? typeof(string));
                    }
                    else
                    {
                        table.Columns.Add(prop.Name, prop.PropertyType);
                    }
                }
            }

            List<object> list = new List<object>();

            foreach (PropertyInfo prop in propertyInfo)
            {
                if (prop.Name != "FieldID")
                {
                    if (prop.PropertyType.IsEnum)
                    {
                        list.Add(prop.GetValue(entity, null).GetHashCode());
                    }
                    else
                    {
                        list.Add(prop.GetValue(entity, null));
                    }
                }
            }
            table.Rows.Add(list.ToArray());
            return table;
        }

        /// <summary>
        /// Wraps the single-row table from ClassToDataTable in a new DataSet, as its only table.
        /// </summary>
        public DataSet ClassToDataSet<T>(T entity) where T : class
        {
            DataTable table = this.ClassToDataTable<T>(entity);
            DataSet ds = new DataSet();

            ds.Tables.Add(table);
            
            return ds;
        }

        /// <summary>
        /// Turns each row of the first table into a new T created with its parameterless
        /// constructor. Each column is copied into the property of the same name. Columns with no
        /// matching property, and DBNull values, are skipped, so those properties keep their
        /// constructor defaults. An empty table returns an empty list.
        /// </summary>
        public List<T> DataSetToClassList<T>(DataSet dataset) where T : class
        {
            DataTable dataTable = dataset.Tables[0];
            List<T> list = new List<T>();

            foreach (DataRow item in dataTable.Rows)
            {
                T entity = (T)Activator.CreateInstance(typeof(T), null);

                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    string nomeColuna = dataTable.Columns[i].ColumnName.ToString();
                    if (nomeColuna == null)
                        continue;

                    PropertyInfo info = typeof(T).GetProperty(nomeColuna);


                    if (info == null || item[nomeColuna] == null || item[nomeColuna] == DBNull.Value)
                        continue;

                    // Only a property of type DateTime takes this path, and DateTime? is converted
                    // through its underlying type in the final branch instead.
                    if (info.PropertyType == typeof(DateTime))
                    {
                        if (item[nomeColuna].ToString().Length > 0)
                        {
                            info.SetValue(entity, Convert.ChangeType(item[nomeColuna], TypeCode.DateTime), null);
                        }
                    }
                    else
                    {
                        if (info.PropertyType.IsEnum)
                        {
                            info.SetValue(entity, Convert.ChangeType(item[nomeColuna], TypeCode.Int32), null);
                        }
                        else
                        {
                            info.SetValue(entity, Convert.ChangeType(item[nomeColuna], Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType), null);
                        }
                    }
                }

                list.Add(entity);
            }

            return list;
        }

        /// <summary>
        /// Returns the first mapped row, or null (default for a reference type) when the first
        /// table has no rows.
        /// </summary>
        public T DataSetToFirstElmentClass<T>(DataSet dataset) where T : class
        {
            List<T> lista = this.DataSetToClassList<T>(dataset);

            if (lista.Count > 0)
                return lista.First();
            else
                return default(T);
        }

        /// <summary>
        /// Builds a DataTable from a list using TypeDescriptor properties, skipping FieldID.
        /// Columns use the underlying type of nullable properties, and null values become DBNull,
        /// so nullable properties can be stored in the table.
        /// </summary>
        public DataTable ClassListToTable<T>(IList<T> data) where T : class
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();

            foreach (PropertyDescriptor prop in props)
            {
                if (prop.Name != "FieldID")
                    table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    if (prop.Name != "FieldID")
                        row.SetField(prop.Name, prop.GetValue(item) ?? DBNull.Value);
                }
                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// The single logging path for this class. Every message goes to clsFuncoes.LogSistema
        /// unless NaoGerarLog is set, in which case it is dropped.
        /// </summary>
        private void GeraLog(string strDsOperacao)
        {
            if (NaoGerarLog) return;
            clsFuncoes.LogSistema(strDsOperacao, false, false);
        }

        /// <summary>
        /// Only suppresses finalization. The connection and any open transaction stay as they are,
        /// so callers end them with CommitTransacion, RollbackTransacion or CloseConnection before
        /// disposing.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
