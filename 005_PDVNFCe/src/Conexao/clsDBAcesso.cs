/*
 * Creates Npgsql connection, adapter, command-builder, command and parameter objects for
 * PostgreSQL access. strConexao must be set before ISrvCreateConection is called, and the
 * connection it returns is not opened. Each factory method logs any exception with its stack
 * trace, then rethrows it as Excecao carrying only the message.
 */
using System.Collections.Generic;
using Npgsql;
using System;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;

namespace PDVNFCe.Conexao
{
    public class clsDBAcesso
    {
        /// <summary>
        /// Copied into each connection ISrvCreateConection creates; changing it later does not
        /// affect connections already made.
        /// </summary>
        public string strConexao { get; set; }

        public NpgsqlConnection ISrvCreateConection()
        {
            try
            {
                NpgsqlConnection objConn = new NpgsqlConnection();
                objConn.ConnectionString = strConexao;
                return objConn;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                // Excecao keeps only the message, so the log line above is the only place the
                // original stack trace is kept.
                throw new Excecao(ex.Message);
            }
        }

        public NpgsqlDataAdapter ISrvCreateAdapter()
        {
            try
            {
                NpgsqlDataAdapter objAdapter = new NpgsqlDataAdapter();
                return objAdapter;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        public NpgsqlCommandBuilder ISrvCreateCommandBuilder()
        {
            try
            {
                NpgsqlCommandBuilder objCommandBuilder = new NpgsqlCommandBuilder();
                return objCommandBuilder;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        public NpgsqlCommand ISrvCreateCommand()
        {
            try
            {
                NpgsqlCommand objCommand = new NpgsqlCommand();
                // The timeout comes from the shared clsObjetos.cmdTimeout.
                objCommand.CommandTimeout = clsObjetos.cmdTimeout;
                return objCommand;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Adds each given parameter to the new command; a null list yields a command with no
        /// parameters. Unlike the parameterless overload, this one does not set CommandTimeout.
        /// </summary>
        public NpgsqlCommand ISrvCreateCommand(List<NpgsqlParameter> listParametros)
        {
            try
            {
                NpgsqlCommand objCommand = new NpgsqlCommand();
                if (listParametros != null)
                {
                    foreach (NpgsqlParameter par in listParametros)
                    {
                        objCommand.Parameters.Add(par);
                    }
                }
                return objCommand;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Sets an explicit DbType, so the value is sent as that type rather than one inferred from
        /// the value.
        /// </summary>
        public NpgsqlParameter ISrvCreateParameter(string nomeParametro, System.Data.DbType tipoParametro, object valorParametro)
        {
            try
            {
                NpgsqlParameter objParameter = new NpgsqlParameter();
                if (objParameter != null)
                {
                    objParameter.ParameterName = nomeParametro;
                    objParameter.DbType = tipoParametro;
                    objParameter.Value = valorParametro;
                }
                return objParameter;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// No DbType is set, so Npgsql infers the database type from the runtime type of the value.
        /// </summary>
        public NpgsqlParameter ISrvCreateParameter(string nomeParametro, object valorParametro)
        {
            try
            {
                NpgsqlParameter objParameter = new NpgsqlParameter();
                if (objParameter != null)
                {
                    objParameter.ParameterName = nomeParametro;
                    objParameter.Value = valorParametro;
                }
                return objParameter;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }
    }
}
