/*
 * Talks to a televendas SOAP service over HTTP to send and validate the conference of orders.
 * InicializaWSTele reads the branch's server list from the database, probes each server until one
 * answers, saves the chosen server and its online or offline flag back to the database, and stores
 * its URL in a static field. EnviaWS posts an envelope to that URL, logs the request with arg2
 * masked, and pulls the return, msgErro and mensagem elements out of the reply. EnviarConferencia
 * and ValidaConferido each run the initialization first, then build their envelope and succeed
 * only when the service returns "true".
 */
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Objetos;
using System;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Net;
using PDVNFCe.ClassesBD;

namespace PDVNFCe.WS
{
    public class clsTeleSRV : IDisposable 
    {
        /// <summary>
        /// Static, so the URL chosen by the last InicializaWSTele call is shared by every instance
        /// and used by every EnviaWS call.
        /// </summary>
        private static string strUrlWS;
        private enumStWS _StatusServidor;

        /// <summary>
        /// Returns true only when a server answered the probe and the server list update succeeded;
        /// a missing configuration, the operator declining a retry, a failed update or an exception
        /// gives false.
        /// </summary>
        public bool InicializaWSTele()
        {
            try
            {
                MovimentoCaixa objPersistenciaDBWsTele = new MovimentoCaixa(clsObjetos.CN);
                StringBuilder strSql = new StringBuilder();
                DataSet RsWS = new DataSet();
                // Stops the .NET client from sending "Expect: 100-continue", so each POST body is
                // sent at once without waiting for an interim response; this setting is
                // process-wide.
                System.Net.ServicePointManager.Expect100Continue = false;
                string strServidor = string.Empty;
                int iCdSrv = 0;
                int iCdSrvOffLine = -1;

                // Ordering by offline first puts servers flagged 0 ahead of flagged ones, so the
                // first row shows whether any server is not marked offline.
                strSql.Append(" SELECT cd_srv, srv, offline, tp_conexao");
                strSql.Append(" FROM prc_filial_srv_tele");
                strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
                strSql.Append(" ORDER BY offline, cd_srv");

                // No row, or a failed query, marks the service as not configured.
                if (!clsObjetos.CN.getReg(ref RsWS, strSql, 1))
                {
                    _StatusServidor = enumStWS.NaoConfig;
                    return false;
                }

                _StatusServidor = enumStWS.Offline;
                
                // If even the first row is flagged offline, no row has a lower flag, and the
                // operator chooses whether to probe again.
                if (RsWS.Tables[0].Rows[0]["offline"].ToInt32() == 1)
                {   
                    if (clsFuncoes.Pergunta("Servidor televendas OFF-LINE. \nDeseja tentar reestabelecer a conexão?", false) == DialogResult.No)
                    {                        
                        return false;
                    }                   
                }
                else {
                    iCdSrvOffLine = RsWS.Tables[0].Rows[0]["cd_srv"].ToInt32();
                }

                // Servers are probed in query order and the first that answers wins; a failing
                // server is logged and the loop goes on to the next.
                foreach (DataRow RsRow in RsWS.Tables[0].Rows) {
                    try
                    {
                        // The URL is written to the static field before the probe, so after the
                        // loop it holds the last server tried, which is the winning one when the
                        // probe succeeds.
                        strUrlWS = "http://" + RsRow["srv"].ToString() + "/vendas-server/services/PdvSRVService?wsdl";

                        string strRetorno = string.Empty;
                        string Retorno = string.Empty;

                        // The probe sends "teste" and counts as a success only if the returned
                        // text is exactly "TESTE"; any other reply leaves the status unchanged and
                        // moves on.
                        if (EnviaWS(CreateSoapEnvelopeUpper("teste"),
                            "upper",
                            ref strRetorno, ref Retorno) == "TESTE")
                        {
                            iCdSrv = RsRow["cd_srv"].ToInt32();
                            strServidor = RsRow["srv"].ToString();

                            _StatusServidor = enumStWS.Online;
                            break;
                        }

                    }
                    catch (Exception ex)
                    {
                        clsFuncoes.LogSistema("Ocorreu um erro ao conectar no servidor televendas " + RsRow["srv"].ToString() +
                        "\nErro: " + ex.Message);
                        // A server that throws is recorded as the current one, so if no server
                        // answers, the saved record names the last server that threw; with no
                        // exceptions and no success it keeps code 0 and an empty name.
                        iCdSrv = RsRow["cd_srv"].ToInt32();
                        strServidor = RsRow["srv"].ToString();

                        _StatusServidor = enumStWS.Offline;
                    }                  
                    
                }

                // The record differs only in the offline flag: 0 when a server answered, 1
                // otherwise.
                PRC_FILIAL_SRV_TELE objPrc_Filial_Srv_Tele = new PRC_FILIAL_SRV_TELE();

                if (_StatusServidor == enumStWS.Online)
                {
                    objPrc_Filial_Srv_Tele.cd_emp = clsObjetos.intCdEmp;
                    objPrc_Filial_Srv_Tele.cd_filial = clsObjetos.intCdFilial;
                    objPrc_Filial_Srv_Tele.cd_srv = iCdSrv;
                    objPrc_Filial_Srv_Tele.srv = strServidor;
                    objPrc_Filial_Srv_Tele.offline = 0;
                }
                else
                {
                    objPrc_Filial_Srv_Tele.cd_emp = clsObjetos.intCdEmp;
                    objPrc_Filial_Srv_Tele.cd_filial = clsObjetos.intCdFilial;
                    objPrc_Filial_Srv_Tele.cd_srv = iCdSrv;
                    objPrc_Filial_Srv_Tele.srv = strServidor;
                    objPrc_Filial_Srv_Tele.offline = 1;
                }                

                objPersistenciaDBWsTele.DadosWSTele = objPrc_Filial_Srv_Tele;

                // The list is saved even when every server failed, so the database keeps the
                // offline state for the next call.
                if (!objPersistenciaDBWsTele.AtualizaServidoresWSOrc<PRC_FILIAL_SRV_TELE>(objPrc_Filial_Srv_Tele, objPrc_Filial_Srv_Tele.offline.ToBool()))
                {
                    clsFuncoes.Critica("Não foi possivel atualizar a lista de servidores.");
                    return false;
                }                

                if (_StatusServidor != enumStWS.Online) {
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
        /// Posts the envelope to strUrlWS and returns the text of the first "return" element, or an
        /// empty string if the reply has none; msgErro and mensagem are overwritten only when the
        /// reply holds those elements.
        /// </summary>
        private string EnviaWS(XmlDocument soapEnvelopeXml, 
            string strAction, 
            ref string msgErro, ref string mensagem)
        {
            try {
                string strMotorEmissaoRet = string.Empty;

                string strRetEnvEmissao = WebServiceUtils.CallWebService(strUrlWS, soapEnvelopeXml.OuterXml,
                    clsFuncoes.getSO(), 300000L);

                // The log uses a deep copy so that masking arg2 does not change the envelope
                // already sent; envelopes without arg2, such as the probe, are logged as they are.
                XmlDocument xLog = (XmlDocument)soapEnvelopeXml.CloneNode(true);
                XmlNode nSenha = xLog.GetElementsByTagName("arg2").Item(0);
                if (nSenha != null)
                    nSenha.InnerText = "***";
                clsFuncoes.LogSistema("TeleSRV - Xml Enviado: " + xLog.OuterXml);
                clsFuncoes.LogSistema("TeleSRV - Retorno:" + strRetEnvEmissao);

                XmlDocument xDocv = new XmlDocument();
                // A reply that is not well-formed XML throws here and is passed on to the caller
                // after logging.
                xDocv.LoadXml(strRetEnvEmissao);

                XmlNodeList msgErroRet = xDocv.GetElementsByTagName("return");                                    
                XmlNodeList msgErroErr = xDocv.GetElementsByTagName("msgErro");
                XmlNodeList msgRs = xDocv.GetElementsByTagName("mensagem");

                if (msgErroErr.Count > 0)
                    msgErro = msgErroErr.Item(0).InnerText;

                if (msgRs.Count > 0)
                    mensagem = msgRs.Item(0).InnerText;

                if (msgErroRet.Count > 0)
                    strMotorEmissaoRet = msgErroRet.Item(0).InnerText;

                return strMotorEmissaoRet;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and rethrown, so the caller decides whether a server
                // failure ends the operation.
                clsFuncoes.LogSistema(ex.Message);
                throw ex;                
            }
        }

        private XmlDocument CreateSoapEnvelopeUpper(string strText)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            // The text is inserted into the XML without escaping, so a value holding "<" or "&"
            // makes LoadXml throw.
            soapEnvelopeDocument.LoadXml(string.Format(@"<Envelope xmlns=""http://schemas.xmlsoap.org/soap/envelope/"">
                                                    <Body>
                                                        <upper xmlns=""http://web.server.televendas.itecbrazil.br/"">
                                                            <arg0 xmlns="""">{0}</arg0>
                                                        </upper>
                                                    </Body>
                                                </Envelope>", strText));
            return soapEnvelopeDocument;
        }

        private XmlDocument CreateSoapEnvelopeValidaMovConferido(long lngNrPed,
            long lngCdUsu,
            string strSenha,
            int intCdEmp,
            int intCdFilial)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            // Arguments in order: order number, user code, password (arg2, masked in the logs),
            // company and branch; the two longs go through ToInt32 before formatting.
            soapEnvelopeDocument.LoadXml(string.Format(@"<Envelope xmlns=""http://schemas.xmlsoap.org/soap/envelope/"">
                                                    <Body>
                                                        <validaMovConferido xmlns=""http://web.server.televendas.itecbrazil.br/"">
                                                            <arg0 xmlns="""">{0}</arg0>
                                                            <arg1 xmlns="""">{1}</arg1>
                                                            <arg2 xmlns="""">{2}</arg2>
                                                            <arg3 xmlns="""">{3}</arg3>
                                                            <arg4 xmlns="""">{4}</arg4>
                                                        </validaMovConferido>
                                                    </Body>
                                                </Envelope>", lngNrPed.ToInt32(), lngCdUsu.ToInt32(), strSenha,
                                                intCdEmp, intCdFilial));
            return soapEnvelopeDocument;
        }

        private XmlDocument CreateSoapEnvelopeOrcEnviaConferido(long lngNrPed,
            long lngCdUsu,
            string strSenha,
            int intCdEmp,
            int intCdFilial)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            soapEnvelopeDocument.LoadXml(string.Format(@"<Envelope xmlns=""http://schemas.xmlsoap.org/soap/envelope/"">
                                                    <Body>
                                                        <OrcEnviaConferido xmlns=""http://web.server.televendas.itecbrazil.br/"">
                                                            <arg0 xmlns="""">{0}</arg0>
                                                            <arg1 xmlns="""">{1}</arg1>
                                                            <arg2 xmlns="""">{2}</arg2>
                                                            <arg3 xmlns="""">{3}</arg3>
                                                            <arg4 xmlns="""">{4}</arg4>
                                                        </OrcEnviaConferido>
                                                    </Body>
                                                </Envelope>", lngNrPed.ToInt32(), lngCdUsu.ToInt32(), strSenha,
                                                 intCdEmp, intCdFilial));
            return soapEnvelopeDocument;
        }

        /// <summary>
        /// lngNrCoo is only written to the log; the envelope carries the order, user, password,
        /// company and branch.
        /// </summary>
        public bool EnviarConferencia(long lngNrCoo,
            long lngNrPed,
            long lngCdUsu,
            string strSenha,
            int intCdEmp,
            int intCdFilial)
        {
            try
            {                
                // Each call re-runs server selection, which may ask the operator a question and
                // writes the server list to the database.
                if (!InicializaWSTele())
                {                    
                    return false;
                }

                StringBuilder objSB = new StringBuilder();
                objSB.AppendLine("Enviando conferencia orçamento televendas.");
                objSB.AppendLine("Cupom: " + lngNrCoo.ToString());
                objSB.AppendLine("Pedido: " + lngNrPed.ToString());
                objSB.AppendLine("Usuário: " + lngCdUsu.ToString());
                objSB.AppendLine("Senha Cryptografada: ***");
                objSB.AppendLine("Codigo da empresa: " + intCdEmp.ToString());
                objSB.AppendLine("Codigo da filial: " + intCdFilial.ToString());
                PDVNFCe.Basicos.clsFuncoes.LogSistema(objSB.ToString());
                
                XmlDocument soapEnvelopeXml = CreateSoapEnvelopeOrcEnviaConferido(
                    lngNrPed.ToInt32(), lngCdUsu.ToInt32(), strSenha,
                    intCdEmp, intCdFilial);


                string msgErr = string.Empty;
                string msgRs = string.Empty;
                // The reply is compared case-insensitively, so "True" and "TRUE" also count as
                // success; on failure the operator sees msgErr, or mensagem when msgErr is empty.
                if (EnviaWS(soapEnvelopeXml, "OrcEnviaConferido",
                    ref msgErr, ref msgRs).ToLower() != "true")
                {
                    clsFuncoes.Critica("Não foi possível confirmar o pedido televendas. \n\n" +
                        "Retorno do Televendas \n" + (string.IsNullOrEmpty(msgErr) ? msgRs : msgErr));
                    return false;                    
                }

                PDVNFCe.Basicos.clsFuncoes.LogSistema("Retorno WS: true");

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possível confirmar pedido televendas. \n" +
                    "Erro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same flow as EnviarConferencia but calls validaMovConferido, with no coupon number to
        /// log.
        /// </summary>
        public bool ValidaConferido(long lngNrPed,
            long lngCdUsu,
            string strSenha,
            int intCdEmp,
            int intCdFilial) {
            try
            {                
                if (!InicializaWSTele())
                {                    
                    return false;
                }

                StringBuilder objSB = new StringBuilder();
                objSB.AppendLine("Validando etapa orçamento televendas.");
                objSB.AppendLine("Pedido: " + lngNrPed.ToString());
                objSB.AppendLine("Usuário: " + lngCdUsu.ToString());
                objSB.AppendLine("Senha Cryptografada: ***");
                objSB.AppendLine("Codigo da empresa: " + intCdEmp.ToString());
                objSB.AppendLine("Codigo da filial: " + intCdFilial.ToString());
                PDVNFCe.Basicos.clsFuncoes.LogSistema(objSB.ToString());
                
                XmlDocument soapEnvelopeXml = CreateSoapEnvelopeValidaMovConferido(
                    lngNrPed.ToInt32(), lngCdUsu.ToInt32(), strSenha,
                    intCdEmp, intCdFilial);
                string msgErr = string.Empty;
                string msgRs = string.Empty;
                // A "true" reply is logged, and any other reply or an exception is shown to the
                // operator as a failure.
                if (EnviaWS(soapEnvelopeXml, "validaMovConferido",
                    ref msgErr, ref msgRs).ToLower() != "true")
                {
                    clsFuncoes.Critica("Não foi possível verificar etapas do pedido no televendas. \n\n" +
                        "Retorno do Televendas \n" + (string.IsNullOrEmpty(msgErr) ? msgRs : msgErr));
                    return false;                    
                }

                PDVNFCe.Basicos.clsFuncoes.LogSistema("Retorno WS: true");

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possível verificar etapas do pedido no televendas. \n" +
                    "Erro: " + ex.Message);
                return false;
            }
        }

        public void Dispose()
        {
            
        }
    }
}
