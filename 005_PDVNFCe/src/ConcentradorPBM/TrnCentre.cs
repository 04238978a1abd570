/*
 * Runs a PBM benefit authorization against a REST concentrator service, guiding the operator with
 * on-screen messages and an option dialog. The constructor resolves the base URL once. It uses the
 * pbm_credencial row for the current company, branch and TransCenter type, or else the
 * CONCENTRADOR_PBM_IP parameter, and throws when the chosen URL fails validation. IniciaSessao
 * posts the sale data and keeps the returned token in clsOperTEF.Token, then chains into
 * CapturaPreAutorizacao and ContinuaInterativo, which each post that token; it reports true only
 * if every stage succeeds. ContinuaInterativo repeats its request, sending back the option picked
 * in IniciaColeta through instance fields, until the reply carries the authorized products.
 * ConfirmaVendaPBM later sends the same token to confirm the sale.
 */
using Newtonsoft.Json;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;
using PDVNFCe.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.ConcentradorPBM
{
    class TrnCentre
    {
        /// <summary>
        /// Request body for /pbm/iniciarSessao, filled from clsOperTEF by PreencheObjEnvio.
        /// </summary>
        public class Configuracao
        {
            public string ipServidor { get; set;}
            public string idTerminal { get; set; }
            public string cdEmp { get; set; }
            public string nroCupom { get; set; }
            public string dataVenda { get; set; }
            public string horaVenda { get; set; }
            public string operador { get; set; }

            public string nroAutorizacao { get; set; }

            /// <summary>
            /// PreencheObjEnvio never sets this, so it is sent with the int default of 0.
            /// </summary>
            public int operacaoTef { get; set; }
        }

        /// <summary>
        /// Envelope read from every endpoint's reply: sucesso decides the branch, mensagem is shown
        /// to the operator, and dados holds the endpoint-specific payload (the token for
        /// iniciarSessao, the option list when exibirTela is set in continuaInterativo).
        /// </summary>
        private class Retorno
        {
            public Boolean sucesso { get; set; }
            public string mensagem { get; set; }
            public Boolean exibirTela { get; set; }
            /// <summary>
            /// Declared dynamic, so Newtonsoft.Json fills it with a JSON token tree (a JObject for
            /// an object) whose members are reached by name at run time, as in dados.token.
            /// </summary>
            public dynamic dados { get; set; }
        }

        /// <summary>
        /// Body for /pbm/continuaInterativo: the session token plus the option the operator picked
        /// last, which is empty on the first round.
        /// </summary>
        private class EnvioPBM
        {
            public string token { get; set; }
            public string opcaoSelecionada { get; set; }
        }

        private class EnvioToken
        {
            public string token { get; set; }
        }
        /// <summary>
        /// The ws helper is built from this base URL, and each call appends an endpoint path such
        /// as /pbm/iniciarSessao to ws.Url.
        /// </summary>
        public string UrlPBMConcentrador { get; private set;}
        private WebServiceUtils ws;
        /// <summary>
        /// Caches the resolved URL, so ObtemUrlPBMConcentrador queries and validates only while
        /// this is still empty.
        /// </summary>
        private string obtemUrlValida = String.Empty;
        /// <summary>
        /// Key of the last option chosen in the collection dialog; IniciaColeta writes it and the
        /// next continuaInterativo request sends it.
        /// </summary>
        private string opcaoSelecionada = String.Empty;
        /// <summary>
        /// Ends the ContinuaInterativo loop once a reply carries data; nothing in this class sets
        /// it back to false, so the value lasts for the life of the instance.
        /// </summary>
        private Boolean selecaoConcluida = false;

        /// <summary>
        /// If ObtemUrlPBMConcentrador throws because no valid URL is found, construction fails;
        /// otherwise ws is ready for the REST calls.
        /// </summary>
        public TrnCentre()
        {
            this.UrlPBMConcentrador = ObtemUrlPBMConcentrador(); 
            if (!String.IsNullOrEmpty(this.UrlPBMConcentrador))
            {
                this.ws = new WebServiceUtils(this.UrlPBMConcentrador, String.Empty);
            }
        }

        /// <summary>
        /// Returns the url column of the first matching pbm_credencial row. It returns an empty
        /// string when no row matches, when getReg reports failure or when any exception occurs,
        /// and that empty result makes ObtemUrlPBMConcentrador fall back to CONCENTRADOR_PBM_IP.
        /// </summary>
        public string ObtemUrl_TrnCentre_Novo_Concentrador()
        {
            try {

                DataSet dataSet = new DataSet();
                string query = string.Format(@"SELECT url
                               FROM pbm_credencial
                               WHERE cd_emp = {0}
                                 AND cd_filial = {1}
                                 AND cd_tp_pbm = {2};", clsObjetos.intCdEmp, clsObjetos.intCdFilial, (int)enumTpConv.TransCenter);

                // A false result from getReg is treated as the table lacking a TransCenter row and
                // is only logged, not raised.
                if (clsObjetos.CN.getReg(ref dataSet, new StringBuilder(query), 1))
                {
                    if(dataSet.Tables[0].Rows.Count > 0)
                        return dataSet.Tables[0].Rows[0]["url"].ToString();

                    return "";
                }
                else
                {
                    clsFuncoes.LogSistema("PBM TransCenter não está configurada para utilizar o novo concentrador PBM. Tabela 'pbm_credencial' não possui registro com tipo TransCenter (4).", false, false);
                    return "";
                }

            } catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina ObtemUrl_TrnCentre_Novo_Concentrador: " + ex.Message, false, false);
                return "";
            }
        }

        /// <summary>
        /// Resolves the URL on the first call only. A non-empty value from the table must pass
        /// ehURLValida or the method throws; an empty one falls back to the CONCENTRADOR_PBM_IP
        /// parameter, which must also pass. The cache is cleared before each throw, so a later call
        /// starts the lookup over.
        /// </summary>
        private string ObtemUrlPBMConcentrador()
        {          
            if (String.IsNullOrEmpty(this.obtemUrlValida))
            {
                this.obtemUrlValida = ObtemUrl_TrnCentre_Novo_Concentrador();

                if (!String.IsNullOrEmpty(this.obtemUrlValida))
                {
                    if (!clsFuncoes.ehURLValida(this.obtemUrlValida))
                    {
                        this.obtemUrlValida = String.Empty;
                        throw new Exception("Url da tabela pbm_credencial referente ao Novo Concentrador PBM TransCenter inválida.");
                    }
                }

                if (String.IsNullOrEmpty(this.obtemUrlValida))
                {
                    this.obtemUrlValida = "http://" + clsParametros.CONCENTRADOR_PBM_IP;

                    clsFuncoes.LogSistema("Url de acesso CONCENTRADOR_PBM_IP: " + this.obtemUrlValida, false, false);
                    if (!clsFuncoes.ehURLValida(this.obtemUrlValida))
                    {
                        this.obtemUrlValida = String.Empty;
                        throw new Exception("Url de acesso CONCENTRADOR_PBM_IP ao Concentrador PBM inválida.");
                    }
                }
            }

            if (this.obtemUrlValida.Last() != '/')
            {
                this.obtemUrlValida = this.obtemUrlValida ?? "";
            }

            return this.obtemUrlValida;
        }
        /// <summary>
        /// Returns true only when the session starts and CapturaPreAutorizacao, and through it
        /// ContinuaInterativo, also succeed; any exception is logged and turned into false.
        /// </summary>
        public Boolean IniciaSessao(ref clsOperTEF objOperTEF)
        {
            Boolean bRetorno = false;

            //Sempre exibe para o operador: "Iniciando Comunicação com o TEF..."
            DisplayMensagens(ref objOperTEF, "Iniciando Comunicação com o TEF...", String.Empty);

            try {
                ws.Method = "POST";

                StringBuilder url = new StringBuilder(ws.Url);
                url.Append("/pbm/iniciarSessao");

                ws.ContentType = "application/json";
                ws.AcceptType = "application/json";
                ws.timeOut = -1;
                // PreencheObjEnvio reads objOperTEF.RespAutPBM.sNrAutorizacaoPBM, so RespAutPBM
                // must already be set or the member access throws into the catch below.
                ws.jsonObject = PreencheObjEnvio(objOperTEF);

                String retorno = ws.CallRest(url.ToString());

                // A null deserialization result leaves bRetorno false and skips straight to the
                // log line.
                var ret = JsonConvert.DeserializeObject<Retorno>(retorno);

                if (ret != null)
                {
                    if (ret.sucesso)
                    {
                        // The token stored here identifies the session in every later request,
                        // including ConfirmaVendaPBM.
                        objOperTEF.Token = ret.dados.token;
                        if (CapturaPreAutorizacao(ref objOperTEF))
                        {
                            bRetorno = true;
                        }
                        else
                        {                            
                            bRetorno = false;
                        }
                    }
                    else
                    {
                        DisplayMensagens(ref objOperTEF, ret.mensagem, String.Empty);
                        bRetorno = false;
                    }
                }

                clsFuncoes.LogSistema("IniciaSessao Api ConcentradorPBM: " + retorno, false, false);

            } catch (Exception ex)
            {
                bRetorno = false;
                clsFuncoes.LogSistema("Erro ao executar o método IniciaSessao \n" + ex.Message, false, false);
            }

            // Runs on every exit path and blanks both labels, so a failure message shown above
            // stays visible only until this call clears it.
            DisplayMensagens(ref objOperTEF, String.Empty, String.Empty);
            return  bRetorno;
        }

        /// <summary>
        /// Posts only the session token. On success it shows the reply message and hands over to
        /// ContinuaInterativo, whose result becomes this method's result. A failed reply or an
        /// exception yields false, and the reply is logged whenever no exception occurs.
        /// </summary>
        private Boolean CapturaPreAutorizacao(ref clsOperTEF objOperTEF)
        {
            Boolean bRetorno = false;
            var tokenEnvio = new EnvioToken() { token = objOperTEF.Token };

            try
            {
                ws.Method = "POST";

                StringBuilder url = new StringBuilder(ws.Url);
                url.Append("/pbm/capturaPreAutorizacao");

                ws.ContentType = "application/json";
                ws.AcceptType = "application/json";
                ws.timeOut = -1;
                ws.jsonObject = tokenEnvio;

                String retorno = ws.CallRest(url.ToString());

                var ret = JsonConvert.DeserializeObject<Retorno>(retorno);

                if (ret != null)
                {
                    if (ret.sucesso)
                    {
                        DisplayMensagens(ref objOperTEF, ret.mensagem, String.Empty);
                        if (ContinuaInterativo(ref objOperTEF))
                        {
                            bRetorno = true;
                        }
                        else
                        {
                            bRetorno = false;
                        }
                    }
                    else
                    {
                        DisplayMensagens(ref objOperTEF, ret.mensagem, String.Empty);
                        bRetorno = false;
                    }

                }

                clsFuncoes.LogSistema("CapturaPreAutorizacao Api ConcentradorPBM: " + retorno, false, false);


            }
            catch (Exception ex)
            {
                bRetorno = false;
                clsFuncoes.LogSistema("Erro ao executar o método CapturaPreAutorizacao \n" + ex.Message, false, false);
            }
            return bRetorno;
        }

        /// <summary>
        /// Loops on /pbm/continuaInterativo until the service returns data without asking for a
        /// screen. When exibirTela is set, dados is shown as an option list and the chosen key goes
        /// out on the next round; when a reply has neither, the same request is sent again. Returns
        /// true only if the final data lists at least one PBM product; a declined dialog, a false
        /// sucesso or an exception ends the loop with false.
        /// </summary>
        private Boolean ContinuaInterativo(ref clsOperTEF objOperTEF)
        {
            Boolean bRetorno = false;
            String retorno = String.Empty;
            try
            {

                while (!this.selecaoConcluida)
                {
                    // Rebuilt every round so it carries the option picked in the previous round's
                    // dialog.
                    var envio = new EnvioPBM() { token = objOperTEF.Token, opcaoSelecionada = this.opcaoSelecionada };
                   
                    ws.Method = "POST";

                    StringBuilder url = new StringBuilder(ws.Url);
                    url.Append("/pbm/continuaInterativo");

                    ws.ContentType = "application/json";
                    ws.AcceptType = "application/json";
                    ws.timeOut = -1;
                    ws.jsonObject = envio;

                    retorno = ws.CallRest(url.ToString());

                    var ret = JsonConvert.DeserializeObject<Retorno>(retorno);

                    if (ret != null)
                    {
                        if (ret.sucesso)
                        {
                            DisplayMensagens(ref objOperTEF, ret.mensagem, String.Empty);
                            if (ret.exibirTela)
                            {
                                // IniciaColeta returns false for an empty list, Voltar or Cancela,
                                // and any exception it rethrows lands in the catch below, so the
                                // loop ends with false either way.
                                if (!IniciaColeta(ret.mensagem, TypeCode.String, ref objOperTEF, ret.dados))
                                {
                                    bRetorno = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (ret.dados != null)
                                {
                                    // The whole reply is deserialized again as clsOperTEF to read
                                    // its RespAutPBM. The authorization data must therefore sit at
                                    // the top level of the reply, beside sucesso and mensagem, not
                                    // inside dados.
                                    objOperTEF.RespAutPBM = JsonConvert.DeserializeObject<clsOperTEF>(retorno).RespAutPBM;

                                    // Both outcomes mark the selection complete; only a non-empty
                                    // product list counts as success.
                                    if (objOperTEF.RespAutPBM.ProdsPBM.Count > 0)
                                    {
                                        this.selecaoConcluida = true;
                                        bRetorno = true;
                                        break;
                                    } else
                                    {
                                        this.selecaoConcluida = true;
                                        bRetorno = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            bRetorno = false;
                            break;
                        }
                    }
                }

                clsFuncoes.LogSistema("ContinuaInterativo Api ConcentradorPBM: " + retorno, false, false);
            }
            catch (Exception ex)
            {
                bRetorno = false;
                clsFuncoes.LogSistema("Erro ao executar o método ContinuaInterativo \n" + ex.Message, false, false);
            }

            return bRetorno;
        }

        /// <summary>
        /// Confirms the sale for the session token from IniciaSessao. On success the caller's
        /// objOperTEF is replaced by a new object deserialized from the whole reply, so this code
        /// copies nothing over from the old object. The reply message is displayed through the old
        /// object's labels before the swap.
        /// </summary>
        public Boolean ConfirmaVendaPBM(ref clsOperTEF objOperTEF)
        {
            Boolean bRetorno = false;
            var tokenEnvio = new EnvioToken() { token = objOperTEF.Token };

            try
            {
                ws.Method = "POST";

                StringBuilder url = new StringBuilder(ws.Url);
                url.Append("/pbm/confirmaVenda");

                ws.ContentType = "application/json";
                ws.AcceptType = "application/json";
                ws.timeOut = -1;
                ws.jsonObject = tokenEnvio;

                String retorno = ws.CallRest(url.ToString());

                var ret = JsonConvert.DeserializeObject<Retorno>(retorno);

                if (ret != null)
                {
                    if (ret.sucesso)
                    {
                        DisplayMensagens(ref objOperTEF, ret.mensagem, String.Empty);
                        var objNovo = JsonConvert.DeserializeObject<clsOperTEF>(retorno);
                        objOperTEF = objNovo;
                        bRetorno = true;
                    }
                    else
                    {
                        DisplayMensagens(ref objOperTEF, ret.mensagem, String.Empty);
                        bRetorno = false;
                    }

                }

                clsFuncoes.LogSistema("ConfirmaVendaPBM Api ConcentradorPBM: " + retorno, false, false);


            }
            catch (Exception ex)
            {
                bRetorno = false;
                clsFuncoes.LogSistema("Erro ao executar o método ConfirmaVendaPBM \n" + ex.Message, false, false);
            }

            return bRetorno;
        }


        /// <summary>
        /// Maps the sale fields of clsOperTEF onto the iniciarSessao body; dataVenda is reformatted
        /// to yyyy-MM-dd and the other values pass through as they are.
        /// </summary>
        private Configuracao PreencheObjEnvio(clsOperTEF objOperTEF)
        {

            var config = new Configuracao()
            {
                ipServidor = objOperTEF.sEnderecoIP,
                idTerminal = objOperTEF.sIdTerminalTEF,
                cdEmp = objOperTEF.sCdEmpTEF,
                nroCupom = objOperTEF.sNrCupom,
                dataVenda = objOperTEF.sDataVenda.FormatarData("yyyy-MM-dd"),
                horaVenda = objOperTEF.sHoraVenda,
                operador = objOperTEF.sOperador,
                nroAutorizacao = objOperTEF.RespAutPBM.sNrAutorizacaoPBM
            };


            return config;
        }

        private delegate void DisplayMensagensDelegate(ref clsOperTEF objOperTEF, String sMensagemParaOperador, String sMensagemCliente);
        /// <summary>
        /// Writes one text to the operator label and another to the customer label. Every call in
        /// this class passes an empty customer text, so that label is cleared each time, and an
        /// empty operator text clears the operator label too. The labels and owner form are
        /// repainted at once so the text appears before the next synchronous CallRest.
        /// </summary>
        private void DisplayMensagens(ref clsOperTEF objOperTEF, String sMensagemParaOperador, String sMensagemCliente)
        {
            clsFuncoes.Pausa(1, true);

            //Operador
            if (objOperTEF.LabelMsgOperador != null)
            {
                objOperTEF.LabelMsgOperador.Visible = true;
                // From a non-UI thread the whole call is queued on the label's thread with
                // BeginInvoke and this call returns, so the text is applied later and
                // asynchronously.
                if (objOperTEF.LabelMsgOperador.InvokeRequired)
                {
                    objOperTEF.LabelMsgOperador.BeginInvoke(new DisplayMensagensDelegate(DisplayMensagens), new object[] { objOperTEF, sMensagemParaOperador, sMensagemCliente });
                    return;
                }
                else
                {
                    objOperTEF.LabelMsgOperador.Text = sMensagemParaOperador.Replace("\n", Environment.NewLine);
                    objOperTEF.LabelMsgOperador.Refresh();
                    objOperTEF.LabelMsgOperador.Update();
                }
            }

            //Cliente
            if (objOperTEF.LabelMsgCliente != null)
            {
                objOperTEF.LabelMsgCliente.Visible = true;
                if (objOperTEF.LabelMsgCliente.InvokeRequired)
                {
                    objOperTEF.LabelMsgOperador.BeginInvoke(new DisplayMensagensDelegate(DisplayMensagens), new object[] { objOperTEF, sMensagemParaOperador, sMensagemCliente });
                    return;
                }
                else
                {
                    objOperTEF.LabelMsgCliente.Text = sMensagemCliente.Replace("\n", Environment.NewLine);
                    objOperTEF.LabelMsgCliente.Refresh();
                    objOperTEF.LabelMsgCliente.Update();
                }
            }

            if (objOperTEF.frmOwner != null)
            {
                objOperTEF.frmOwner.Refresh();
                objOperTEF.frmOwner.Update();
            }

            // On Linux, pending window messages are also pumped so the repaint takes effect.
            if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Turns dados into key/label pairs and, when there are any, shows frmTEFColeta modally
        /// over frmOwner. Returns true and stores sOpcaoDigitada in opcaoSelecionada only when the
        /// dialog ends without Voltar or Cancela; an empty list returns false without showing
        /// anything.
        /// </summary>
        private Boolean IniciaColeta(String sMsgOperador, TypeCode tTipoDoCampo, ref clsOperTEF objOperTEF, dynamic Lista)
        {
            bool bRetorno = false;

            try
            {

                var lst = new List<KeyValuePair<string, string>>();

                // Each member is read through Name and Value, which fits the JProperty items of a
                // JObject: a dados of {"1":"Produto A"} becomes the pair ("1", "Produto A").
                foreach (dynamic x in Lista)
                {
                    lst.Add(new KeyValuePair<string, string>((string)x.Name, (string)x.Value));
                }

                if (lst.Count > 0)
                {
                    clsTEFColeta objTefColeta = new clsTEFColeta();
                    objTefColeta.KeyParLstOpcoes = lst;
                    objTefColeta.sMsgOperador = sMsgOperador;
                    objTefColeta.tipoDoCampo = tTipoDoCampo;

                    frmTEFColeta frmTEFColeta = new frmTEFColeta(ref objTefColeta);
                    frmTEFColeta.ShowDialog(objOperTEF.frmOwner);

                    frmTEFColeta.Focus();

                    if (objTefColeta.bVoltar)
                    {
                        bRetorno = false;
                    }
                    else if (objTefColeta.bCancela)
                    {
                        bRetorno = false;
                    }
                    else
                    {
                        this.opcaoSelecionada = objTefColeta.sOpcaoDigitada;
                        bRetorno = true;
                    }
                }
            }
            catch (Exception ex)
            {
                bRetorno = false;
                // The exception is rethrown, so ContinuaInterativo's catch logs it and returns
                // false.
                throw ex;
            }
            return bRetorno;
        }


    }
}
