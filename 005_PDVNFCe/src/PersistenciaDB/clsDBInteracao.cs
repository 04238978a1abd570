/*
 * Opens a database connection from the encrypted settings in the PDV configuration file and
 * returns it through the ref parameter. A bytTpCN of 0 or 1 selects the local PostgreSQL database,
 * and any higher value selects SQL Server for the head office. Missing local settings send the
 * user to the configuration form, but missing head-office settings only cause a failure. Each
 * setting is decrypted before use, and the host and database are also saved in global fields.
 * Every failure, including an exception, returns false.
 */
using System;
using System.IO;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    class clsDBInteracao
    {
        public static bool AbreConexao(ref clsDBConexao _CN, byte bytTpCN, bool booMostraMsg = true)
        {
            try
            {
                string wstrHost;
                string wstrDataBase;
                string wstrUserName;
                string wstrPassword;
                string wstrPort;
                string wstrDateFormat;
                TipoBD wTpProvider = TipoBD.pgSQL;

                // The file is looked up in the current working directory. If it is missing, the
                // user must confirm the configuration form, or the method returns false.
                if (!File.Exists(Environment.CurrentDirectory + "/" + clsObjetos.strPDVConfig))
                {
                    clsFuncoes.Informacao("Arquivo de configuração " + clsObjetos.strPDVConfig + " não encontrado.");
                    var form = new frmCaixaConfig(false);
                    form.ShowDialog();
                    if (!form.Confirmou) return false;
                }
                wstrHost = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Host);
                wstrDataBase = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.DataBase);
                wstrUserName = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.UserName);
                wstrPassword = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Password);
                wstrPort = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Port);

                // The local path does not require a password, so an empty one is allowed. Host,
                // database, user and port must be present, or the form is shown and all five
                // values are read again. Those values are not checked a second time after the form
                // closes.
                if (bytTpCN <= 1)
                {
                    wstrDateFormat = "yyyy-MM-dd";

                    if (wstrHost == ""
                        || wstrDataBase == ""
                        || wstrUserName == ""
                        || wstrPort == "")
                    {
                        Basicos.clsFuncoes.Critica("Informe os parâmetros de conexão no arquivo " + clsObjetos.strPDVConfig);

                        var form = new frmCaixaConfig(false);
                        form.ShowDialog();
                        if (!form.Confirmou) return false;

                        wstrHost = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Host);
                        wstrDataBase = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.DataBase);
                        wstrUserName = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.UserName);
                        wstrPassword = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Password);
                        wstrPort = clsFuncoes.GetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Port);

                    }

                }
                else
                {
                    // The head-office path requires all five settings, including the password, and
                    // returns false instead of opening the form.
                    if (wstrHost == ""
                        || wstrDataBase == ""
                        || wstrUserName == ""
                        || wstrPassword == ""
                        || wstrPort == "")
                    {
                        clsFuncoes.Informacao("Configure os parâmetros para conexão com a matriz.");
                        return false;
                    }

                    wstrDateFormat = "mm/dd/yyyy";
                    wTpProvider = TipoBD.SQLServer;
                }


                // A new object replaces the caller's reference before the open attempt, so the
                // caller holds it even when the connection then fails.
                _CN = new clsDBConexao();
                _CN.TpProvider = wTpProvider;
                _CN.sServer = clsFuncoes.DeCrypt2(wstrHost);
                _CN.sDataBase = clsFuncoes.DeCrypt2(wstrDataBase);
                _CN.sUser = clsFuncoes.DeCrypt2(wstrUserName);
                _CN.sPasswd = clsFuncoes.DeCrypt2(wstrPassword);
                _CN.sPort = clsFuncoes.DeCrypt2(wstrPort);
                _CN.sDateFormat = wstrDateFormat;

                // These global fields are set before the connection is attempted, so they keep the
                // new host and database even if opening fails.
                clsObjetos.sIpBancoDeDados = clsFuncoes.DeCrypt2(wstrHost);
                clsObjetos.sBaseDeDados = clsFuncoes.DeCrypt2(wstrDataBase);

                // booMostraMsg controls both the error message and the success log entry. When it
                // is false, failures are silent and the result is only the returned bool.
                if (!_CN.OpenConnection(booMostraMsg))
                {
                    if (booMostraMsg) clsFuncoes.Critica("Falha ao conectar na base de dados do pdv.");
                    return false;
                }
                else
                {
                    if (booMostraMsg) clsFuncoes.LogSistema("Connection open", false, false);
                    return true;
                }

            }
            catch (Exception x)
            {
                // The exception is shown only when messages are on. In every case the method
                // returns false.
                if (booMostraMsg) clsFuncoes.Critica(x.Message, x);
                return false;
            }
        }
    }
}
