/*
 * Runs balance checks, payroll instalment charges and contract settlements for convenio sales
 * against a remote SOAP service. Each operation reads the client's enrollment, CPF and service
 * identifiers with one shared SQL query, and may add a client password taken from the database,
 * the PIN pad or a dialog. The values become name/value pairs in an inner XML document, which is
 * wrapped as CDATA in a SOAP envelope and posted. The reply's attributes are kept in
 * ultimoRetorno, and CodRetorno, MsgRetorno and ComunicacaoBemSucedida are set from them. The Get
 * accessors read that stored reply, so they are meaningful only after the matching operation.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Properties;
using PDVNFCe.TEF;
using PDVNFCe.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace PDVNFCe.Convenio
{
    class ApiConsignet
    {
        public Form FormParent { get; set; }
        /// <summary>
        /// Set only by TentaConectar, once the operator chooses to go on offline and passes
        /// authorization. Nothing in this class sets it back to false, so it stays true for the
        /// life of the instance, and ConsultaSaldo then returns false.
        /// </summary>
        public bool VendaSemComunicacao { get; private set; }
        /// <summary>
        /// True only when the last reply carried COD_RETORNO "0". It is false after a generic
        /// error, including a failed web service call.
        /// </summary>
        public bool ComunicacaoBemSucedida { get; private set; }
        public string CodRetorno { get; private set; }
        public string MsgRetorno { get; private set; }
        
        /// <summary>
        /// Holds the attributes of the last reply. Every operation replaces it, and a failed call
        /// leaves it empty. GetSaldo, GetContrato and GetFolhaDesconto read from it.
        /// </summary>
        private Dictionary<string, string> ultimoRetorno;
        private readonly string usuarioConvenio;
        private readonly string senhaConvenio;

        /// <summary>
        /// Takes the user and the encrypted password from the parameters and decrypts the password
        /// with DeCrypt.
        /// </summary>
        public ApiConsignet(Form formParent)
        {
            usuarioConvenio = clsParametros.CONSIGNET_USUARIO;
            senhaConvenio = clsFuncoes.DeCrypt(clsParametros.CONSIGNET_SENHA);
            FormParent = formParent;
            ultimoRetorno = new Dictionary<string, string>();
        }
        /// <summary>
        /// Here the password is stored as given, without DeCrypt. It is hashed to MD5 only when
        /// each request is built.
        /// </summary>
        public ApiConsignet(string usuarioConvenio, string senhaConvenio, Form formParent)
        {
            this.usuarioConvenio = usuarioConvenio;
            this.senhaConvenio = senhaConvenio;
            this.FormParent = formParent;
            ultimoRetorno = new Dictionary<string, string>();
        }
        /// <summary>
        /// Verifica se o convênio informado é do tipo Consignet.
        /// </summary>
        /// <param name="codEmpresa"></param>
        /// <param name="codConvenio"></param>
        /// <returns></returns>
        public static bool ConvenioEhConsignet(int codEmpresa, long codConvenio)
        {
            string strSql = String.Format("SELECT TP_CONV FROM RC_CLI_CONV WHERE CD_EMP = {0} AND CD_CONV = {1};", codEmpresa, codConvenio);
            DataSet ds = new DataSet();
            // When the query fails the convenio is not treated as this type. When it succeeds,
            // only the first row is read.
            if (clsObjetos.CN.getReg(ref ds, new StringBuilder(strSql), 1))
            {
                string tipoConvenio = ds.Tables[0].Rows[0]["TP_CONV"].ToString();
                // Tipo 4 - Consignet
                return tipoConvenio == "4";
            }
            else
                return false;
        }

        /// <summary>
        /// Clears the return code, marks the call as failed and sets a fixed message. It returns
        /// false so that callers can write "return RetornaErroGenerico()".
        /// </summary>
        private bool RetornaErroGenerico()
        {
            CodRetorno = String.Empty;
            ComunicacaoBemSucedida = false;
            MsgRetorno = "Houve um erro genérico";
            return false;
        }
        /// <summary>
        /// Chama a função de ChecaConexao e exibe uma mensagem em caso de falha, perguntando se deseja continuar.
        /// </summary>
        /// <returns></returns>
        public bool TentaConectar()
        {
            // First step: an empty probe request. If the probe answers, no dialog is shown.
            if (ChecaConexao())
                return true;

            clsFuncoes.Informacao("Não foi possível estabelecer comunicação com a Consignet");
            
            // The offline path is offered only when the parameter allows it. If the operator
            // declines, the code drops to the retry loop.
            if (clsParametros.CONSIGNET_PERMITIR_VENDA_SEM_COMUNICACAO)
            {
                if (clsFuncoes.Pergunta("Prosseguir sem comunicação com a Consignet?", false) == DialogResult.Yes)
                {
                    Usuario usuario = new Usuario(clsObjetos.CN);
                    // A failed supervisor authorization returns false at once, without offering a
                    // retry.
                    if (!usuario.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.ConsignetProsseguirSemComunicacao, true, false, true))
                    {
                        return false;
                    }
                    VendaSemComunicacao = true;
                    // A true result here means the sale goes on offline, not that the service
                    // answered. Callers must also check VendaSemComunicacao.
                    return true;
                }
            }

            string message = "Tentar comunicar com a Consignet novamente?";
            string title = "Erro de Comunicação";
            DialogResult option = MessageBox.Show(message, title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
            
            // Repeats the probe until it succeeds, which returns true, or until the operator picks
            // Cancel, which returns false.
            while (option == DialogResult.Retry)
            {
                if (ChecaConexao())
                    return true;

                option = MessageBox.Show(message, title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
            }

            return false;
        }
        public bool ConsultaSaldo(long codCliente, long codConvenio)
        {
            // The connection check may show dialogs. When the sale goes on offline, no balance can
            // be queried, so false is returned.
            if (!TentaConectar() || VendaSemComunicacao)
                return false;

            string sql = GetQueryPadrao(codCliente, codConvenio);
            DataSet ds = new DataSet();
            if (!clsObjetos.CN.getReg(ref ds, new StringBuilder(sql), 1))
                return RetornaErroGenerico();

            DataRow linhaConsulta = ds.Tables[0].Rows[0];

            Dictionary<string, string> attrs = new Dictionary<string, string>();
            // Asked for before the request is built, so the PIN pad or the password dialog may
            // appear at this point. A non-empty result is sent only as an MD5 hex digest.
            string senha = ObtemSenha(codCliente.ToString());

            attrs.Add("USUARIO_CONVENIO", usuarioConvenio);
            attrs.Add("SENHA_CONVENIO", ConverteParaMD5(senhaConvenio));
            attrs.Add("MATRICULA", linhaConsulta["matricula"].ToString());
            attrs.Add("CPF", linhaConsulta["cpf"].ToString());
            attrs.Add("ORIGEM", linhaConsulta["origem"].ToString());
            if (!String.IsNullOrEmpty(senha))
            {
                attrs.Add("SENHA_SERVIDOR", ConverteParaMD5(senha));
            }
            attrs.Add("CONVENIO", linhaConsulta["convenio"].ToString());

            XmlDocument xml = MontaXml("CONSULTAR_SALDO", attrs);
            ultimoRetorno = EnviaXml(xml);

            // The value set by EnviaXml: AtualizaRetorno on a reply, or RetornaErroGenerico when
            // the call fails.
            return ComunicacaoBemSucedida;
        }
        public string GetSaldo()
        {
            ultimoRetorno.TryGetValue("SALDO", out string saldo);
            // A reply of "150.75" becomes "150,75", using a decimal comma. When the key is missing
            // the value is null and "0,00" is returned.
            saldo = String.IsNullOrEmpty(saldo) ? saldo : saldo.Replace(".", ",");
            return saldo ?? "0,00";
        }
        /// <summary>
        /// Goes straight to the database query and the request, without the TentaConectar probe
        /// that ConsultaSaldo uses. The instalment count and value are sent exactly as the caller
        /// formatted them.
        /// </summary>
        public bool ConsignaFolha(PDV_VD DadosVenda, string quantidadeParcelas, string valorParcela)
        {
            string codCliente = DadosVenda.cd_cli.ToString();
            string sql = GetQueryPadrao(DadosVenda.cd_cli, DadosVenda.cd_conv);
            DataSet ds = new DataSet();
            if (!clsObjetos.CN.getReg(ref ds, new StringBuilder(sql), 1))
                return RetornaErroGenerico();

            DataRow linhaConsulta = ds.Tables[0].Rows[0];

            Dictionary<string, string> attrs = new Dictionary<string, string>();

            attrs.Add("USUARIO_CONVENIO", usuarioConvenio);
            attrs.Add("SENHA_CONVENIO", ConverteParaMD5(senhaConvenio));
            attrs.Add("MATRICULA", linhaConsulta["matricula"].ToString());
            attrs.Add("CPF", linhaConsulta["cpf"].ToString());
            attrs.Add("ORIGEM", linhaConsulta["origem"].ToString());
            attrs.Add("CONVENIO", linhaConsulta["convenio"].ToString());
            attrs.Add("VL_PARCELA", valorParcela);
            attrs.Add("QTDE_PARCELA", quantidadeParcelas);
            
            string senha = ObtemSenha(codCliente);
            if (!String.IsNullOrEmpty(senha))
            {
                attrs.Add("SENHA_SERVIDOR", ConverteParaMD5(senha));
            }

            XmlDocument xml = MontaXml("CONSIGNAR_FOLHA", attrs);
            ultimoRetorno = EnviaXml(xml);
            
            return ComunicacaoBemSucedida;
        }
        public string GetContrato()
        {
            ultimoRetorno.TryGetValue("CONTRATO", out string contrato);
            // Null when the last reply had no CONTRATO attribute.
            return contrato;
        }
        public string GetFolhaDesconto()
        {
            ultimoRetorno.TryGetValue("FOLHA_DESCONTO", out string folhaDesconto);
            // Puts a slash after the first four characters, so "123456" becomes "1234/56".
            folhaDesconto = folhaDesconto.Insert(4, "/");
            return folhaDesconto;
        }
        /// <summary>
        /// Quita a consignação referente ao contrato da venda informada.
        /// </summary>
        /// <param name="DadosVenda"></param>
        /// <param name="justificativa"></param>
        /// <returns></returns>
        public bool QuitaConsignacao(PDV_VD DadosVenda, string justificativa)
        {
            string contrato = DadosVenda.nr_contrato_consignet.ToString();
            // Uses the invariant culture, so the value goes out with a decimal point: 35.5 becomes
            // "35.5". GetSaldo converts the other way.
            string valorQuitacao = DadosVenda.vlr_conv.ToString("G", CultureInfo.InvariantCulture);
            // A blank or whitespace-only justification is sent as "-". Any other text is sent
            // untrimmed.
            justificativa = String.IsNullOrEmpty(justificativa.Trim()) ? "-" : justificativa;
            // Only the convenio identifier from this query is used. No client password is sent for
            // a settlement.
            string sql = GetQueryPadrao(DadosVenda.cd_cli, DadosVenda.cd_conv);
            DataSet ds = new DataSet();
            if (!clsObjetos.CN.getReg(ref ds, new StringBuilder(sql), 1))
                return RetornaErroGenerico();

            DataRow linhaConsulta = ds.Tables[0].Rows[0];

            Dictionary<string, string> attrs = new Dictionary<string, string>();

            attrs.Add("USUARIO_CONVENIO", usuarioConvenio);
            attrs.Add("SENHA_CONVENIO", ConverteParaMD5(senhaConvenio));
            attrs.Add("CONVENIO", linhaConsulta["convenio"].ToString());
            attrs.Add("CONTRATO", contrato);
            attrs.Add("VL_COBRADO_QUITACAO", valorQuitacao);
            attrs.Add("JUSTIFICATIVA", justificativa);

            XmlDocument xml = MontaXml("QUITAR_CONSIGNACAO", attrs);
            ultimoRetorno = EnviaXml(xml);

            return ComunicacaoBemSucedida;
        }
        /// <summary>
        /// Retorna uma string com as informações padrão para realizar a busca de um cliente.
        /// </summary>
        /// <param name="codCliente"></param>
        /// <param name="codConvenio"></param>
        /// <returns></returns>
        private string GetQueryPadrao(long codCliente, long codConvenio)
        {
            // Returns the enrollment, the service identifiers of client and convenio, and the CPF.
            // The codes are inserted into the text directly. The inner JOIN matches on
            // CONVCLI.CD_CONV, so a client with no link row for this convenio yields no row.
            return String.Format(
                @"SELECT CONVCLI.MATRICULA AS matricula
                           , CLI.ID_CONSIGNET AS origem
                           , CONV.ID_CONSIGNET AS convenio
                           , CLI.CGC_CPF AS cpf
                           , CLI.SENHA_CONSIGNET AS senhaServidor
                      
                          FROM RC_CLI AS CLI
 
                          LEFT JOIN RC_CLI_CONV_RC_CLI AS CONVCLI
                             ON CONVCLI.CD_EMP = CLI.CD_EMP
                            AND CONVCLI.CD_CLI = CLI.CD_CLI
 
                          JOIN RC_CLI_CONV AS CONV
                             ON CONV.CD_EMP = CLI.CD_EMP
                            AND CONV.CD_CONV = CONVCLI.CD_CONV
 
                          WHERE CLI.CD_CLI = {0}
                            AND CONV.CD_CONV = {1};",
                codCliente, codConvenio);
        }
        /// <summary>
        /// Verifica se está havendo comunicação com a Consignet.
        /// </summary>
        /// <returns></returns>
        private bool ChecaConexao()
        {
            // Posts an envelope with an empty payload. Any reply that parses and contains
            // executarOperacaoReturn counts as connected, and its return code is not checked.
            XmlDocument xmlRetorno = ChamaWebService(MontaXmlBase().InnerXml);
            return xmlRetorno != null;
        }

        /// <summary>
        /// Obtém a senha do cliente por qualquer um dos meios disponíveis.
        /// </summary>
        /// <param name="codCliente"></param>
        /// <returns></returns>
        private string ObtemSenha(string codCliente)
        {
            // Stays empty when the password request parameter is off. In that case SENHA_SERVIDOR
            // is left out of the request.
            string senha = String.Empty;

            if (clsParametros.CONSIGNET_SOLICITAR_SENHA)
            {
                // Stages 1 to 4 follow the storage settings below. Any other stage reads only the
                // database, which can give null when the query fails.
                switch (clsParametros.CONSIGNET_ETAPA_SOLICITA_SENHA)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        if (clsParametros.CONSIGNET_ARMAZENAR_SENHA_CONSUMIDOR)
                        {
                            switch (clsParametros.CONSIGNET_UTILIZA_SENHA_ARMAZENADA)
                            {
                                //Se houver senha armazenada do cliente, buscar do banco de dados; Se não, solicitar por outro meio
                                case 0:
                                // For these settings the stored password is tried first, with the
                                // PIN pad as fallback. Any other setting goes straight to the PIN
                                // pad.
                                case 4:
                                case 5:
                                case 6:
                                    senha = BuscaSenhaBanco(codCliente);
                                    if (String.IsNullOrEmpty(senha))
                                    {
                                        senha = ObtemSenhaPinpad();
                                    }
                                    else
                                    {
                                        // When a stored password exists and approval is required,
                                        // a failed authorization drops the stored password and
                                        // asks for one on the PIN pad.
                                        if (clsParametros.CONSIGNET_SOLICITA_USUARIO_SENHA_ARMAZENADA)
                                        {
                                            var usuario = new Usuario(clsObjetos.CN);
                                            if (!usuario.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.ConsignetAutorizaVendaComSenhaArmazenada, true, false, true))
                                            {
                                                senha = ObtemSenhaPinpad();
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    senha = ObtemSenhaPinpad();
                                    break;
                            }
                        }
                        else
                        {
                            senha = ObtemSenhaPinpad();
                        }
                        break;
                    default:
                        senha = BuscaSenhaBanco(codCliente);
                        break;
                }
            }
            return senha;
        }
        /// <summary>
        /// Obtém a senha do cliente por comunicação direta com o PinPad
        /// </summary>
        /// <returns></returns>
        private string ObtemSenhaPinpad()
        {
            clsDadosPinPad dados = new clsDadosPinPad();
            dados.etpDadosColeta = enumTpDadosColetaPINPAD.TpDadosSenha;
            dados.sDadosDigitados = String.Empty;

            // On a successful PIN pad read the typed data goes through LimpaNumeros. Otherwise a
            // modal dialog owned by FormParent collects the password.
            bool obteveSenha = clsObjetos.iTEF.LeDadosPinPad(ref dados);
            if (obteveSenha)
            {
                return clsFuncoes.LimpaNumeros(dados.sDadosDigitados);
            }
            else
            {
                frmInformaSenha infoSenha = new frmInformaSenha();
                infoSenha.ShowDialog(FormParent);
                string senha = infoSenha.Senha;
                infoSenha.Dispose();
                // Raised on the TEF object after the dialog closes, only on the fallback path.
                clsObjetos.iTEF.CancelarOperacao = true;
                return senha;
            }
        }
        /// <summary>
        /// Obtém a senha armazenada no banco de dados.
        /// </summary>
        /// <param name="codCliente"></param>
        /// <returns></returns>
        private string BuscaSenhaBanco(string codCliente)
        {
            DataSet ds = new DataSet();
            // The client code is appended to the text. The stored value is decrypted before use. A
            // failed query returns null, which ObtemSenha treats the same as empty.
            string buscaSenhaSql = "SELECT SENHA_CONSIGNET FROM RC_CLI WHERE CD_CLI = " + codCliente + ";";
            if (clsObjetos.CN.getReg(ref ds, new StringBuilder(buscaSenhaSql), 1))
            {
                string senhaConsumidor = ds.Tables[0].Rows[0]["SENHA_CONSIGNET"].ToString();
                return clsFuncoes.DeCrypt(senhaConsumidor);
            }
            else
                return null;
        }
        /// <summary>
        /// Converte um texto para formato MD5
        /// </summary>
        /// <param name="texto"></param>
        /// <returns></returns>
        private string ConverteParaMD5(string texto)
        {
            StringBuilder sb = new StringBuilder();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Hashes the UTF-8 bytes and writes each of the 16 bytes as two lowercase hex digits
            // with "x2". The result is 32 characters, and byte 0x0A becomes "0a".
            byte[] gerarMD5 = md5.ComputeHash(new UTF8Encoding().GetBytes(texto));
            for (Int32 i = 0; i < gerarMD5.Length; i++)
            {
                sb.Append(gerarMD5[i].ToString("x2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Envia o XML informado para o webservice e retorna os atributos da resposta
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private Dictionary<string, string> EnviaXml(XmlDocument xml)
        {
            // A null from the web service call, on failure, clears the reply state and gives an
            // empty set of attributes.
            XmlDocument xmlRetorno = ChamaWebService(xml.InnerXml);
            if (xmlRetorno == null)
            {
                RetornaErroGenerico();
                return new Dictionary<string, string>();
            }
            // ChamaWebService has already checked that this element exists. Its inner XML holds
            // the service's own reply document, escaped inside the SOAP body.
            string response = xmlRetorno.GetElementsByTagName("executarOperacaoReturn")[0].InnerXml;
            Dictionary<string, string> retorno = GetResponseAttributes(SanitizeWebServiceResponse(response));
            // Sets CodRetorno, MsgRetorno and ComunicacaoBemSucedida before the dictionary is
            // stored by the caller.
            AtualizaRetorno(retorno);
            return retorno;
        }
        /// <summary>
        /// Cria um XML com um array de atributos (chave,valor) enviado por parâmetro.
        /// </summary>
        /// <param name="operacao"></param>
        /// <param name="pairs"></param>
        private XmlDocument MontaXml(string operacao, Dictionary<string, string> pairs)
        {
            // Inner request: webservice holds acao, operacao, versao and atributos, with one
            // atributo (nome, valor) per pair. InnerText escapes special characters in the values.
            XmlDocument doc = new XmlDocument();
            XmlElement webservice = doc.CreateElement("webservice");

            XmlElement acao = doc.CreateElement("acao");
            acao.InnerText = "REQUISICAO";
            webservice.AppendChild(acao);

            XmlElement operation = doc.CreateElement("operacao");
            operation.InnerText = operacao;
            webservice.AppendChild(operation);

            XmlElement version = doc.CreateElement("versao");
            version.InnerText = "1.0";
            webservice.AppendChild(version);

            XmlElement atributos = doc.CreateElement("atributos");

            // Adiciona atributos respectivamente de acordo com o tipo de consulta
            foreach (KeyValuePair<string, string> param in pairs)
            {
                XmlElement nome = doc.CreateElement("nome");
                nome.InnerText = param.Key;
                XmlElement valor = doc.CreateElement("valor");
                valor.InnerText = param.Value;

                XmlElement atributo = doc.CreateElement("atributo");
                atributo.AppendChild(nome);
                atributo.AppendChild(valor);
                atributos.AppendChild(atributo);
            }

            webservice.AppendChild(atributos);
            doc.AppendChild(webservice);

            XmlDocument baseXml = MontaXmlBase();
            // The serialized inner document goes as CDATA into a new envelope's xmlParam, so it
            // travels as text and not as child elements of the SOAP body.
            XmlCDataSection data = baseXml.CreateCDataSection(doc.InnerXml);
            baseXml.GetElementsByTagName("ser:xmlParam")[0].AppendChild(data);
            return baseXml;
        }
        /// <summary>
        /// Método interno, atualiza os atributos de retorno da API.
        /// </summary>
        /// <param name="retorno"></param>
        private void AtualizaRetorno(Dictionary<string, string> retorno)
        {
            // Missing keys give null. Only an exact "0" counts as success, so "00" or a missing
            // code counts as failure.
            retorno.TryGetValue("COD_RETORNO", out string codRetorno);
            retorno.TryGetValue("DESC_RETORNO", out string msgRetorno);
            CodRetorno = codRetorno;
            MsgRetorno = msgRetorno;
            ComunicacaoBemSucedida = CodRetorno == "0";
        }

        #region Conexão WebService

        /// <summary>
        /// Monta o envelope XML para envio ao webservice
        /// </summary>
        /// <returns></returns>
        private XmlDocument MontaXmlBase()
        {
            string xmlBase = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:ser=\"http://services.consignet.db1.com.br\"><soapenv:Header /><soapenv:Body><ser:executarOperacao><ser:xmlParam></ser:xmlParam></ser:executarOperacao></soapenv:Body></soapenv:Envelope>";
            // A new document is built on every call, because MontaXml appends its payload into the
            // envelope it receives.
            var doc = new XmlDocument();
            doc.LoadXml(xmlBase);
            return doc;
        }
        /// <summary>
        /// Chama o webservice com as configurações necessárias.
        /// </summary>
        /// <param name="xmlBody"></param>
        /// <returns></returns>
        private XmlDocument ChamaWebService(string xmlBody)
        {
            try
            {
                // POST as text/xml in UTF-8. The XML text is passed in jsonObject with
                // DontSerializeJson set, and an empty SOAPAction header is added.
                WebServiceUtils ws = new WebServiceUtils(clsParametros.CONSIGNET_ENDERECO_COMUNICACAO, "")
                {
                    Method = "POST",
                    ContentType = "text/xml;charset=utf-8",
                    DontSerializeJson = true,
                    jsonObject = xmlBody
                };
                ws.Headers.Add("SOAPAction", "");

                XmlDocument response = new XmlDocument();
                response.LoadXml(ws.CallRest(ws.Url));

                // A reply without executarOperacaoReturn gives null, the same result as an
                // exception. Callers read null as no communication.
                if (response.GetElementsByTagName("executarOperacaoReturn").Count <= 0)
                {
                    return null;
                }
                return response;
            }
            catch(Exception ex)
            {
                // Any failure, whether in the HTTP call or in XML parsing, is logged here and not
                // rethrown.
                clsFuncoes.LogSistema("ApiConsignet - Erro: " + ex.ToString(), false, false);
                return null;
            }
        }
        /// <summary>
        /// Remove possíveis entidades da resposta.
        /// </summary>
        /// <param name="response">String de resposta em formato XML</param>
        /// <returns>XmlDocument correspondente à resposta.</returns>
        private XmlDocument SanitizeWebServiceResponse(string response)
        {
            // Only &lt; and &gt; are turned back. Other entities stay as they are, and a value
            // holding a literal "<" would make LoadXml fail.
            response = response.Replace("&lt;", "<");
            response = response.Replace("&gt;", ">");
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(response);
            return xml;
        }
        private Dictionary<string, string> GetResponseAttributes(XmlDocument xml)
        {
            Dictionary<string, string> response = new Dictionary<string, string>();
            // Reads every atributo element in the document, taking its nome and valor children. A
            // repeated nome makes Dictionary.Add throw, and EnviaXml does not catch that
            // exception.
            XmlNodeList attributeElements = xml.GetElementsByTagName("atributo");
            foreach (XmlNode e in attributeElements)
            {
                string key = e.SelectSingleNode("nome").InnerText;
                string value = e.SelectSingleNode("valor").InnerText;
                response.Add(key, value);
            }
            return response;
        }

        #endregion Conexão WebService
    }

}
