/*
 * Runs the client side of a form-post interface for phone top-ups. Each request posts login fields
 * plus a transaction code to Variaveis._strUrlIntegracao and reads back an XML reply whose root is
 * cellcard. IniciaCargaOperadoras fetches the catalogue of operators and products and caches the
 * raw reply in Variaveis._strXMLCargaOperadoras. GeraArqProdutos, CapturaProdutosOperadora and
 * CapturaDadosProdutoRecarga all reparse that cached string, so the load has to succeed first.
 * SolicitaRecargaCelular submits a top-up, and EnviaFinalizaRecarga sends the follow-up for a
 * purchase code. Every parser saves the XML to a file, looks for an erro element, hands the file
 * path to ApagaXMLRetorno on that error path, and reports failure through its bool result.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Text;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace zalneLio
{
    [ComVisibleAttribute(false)]
    partial class clsInterfaceRV
    {
        /// <summary>
        /// Holds the cookie container from the latest response of IniciaCargaOperadoras,
        /// EnviaFinalizaRecarga or SolicitaRecargaCelular. Each of those builds a fresh container
        /// per request and stores it here once the response has arrived.
        /// </summary>
        private CookieContainer logincookie;
        /// <summary>
        /// Points the shared working folder for temporary XML files at a zalneLio subfolder of the
        /// executable's folder. Only IniciaCargaOperadoras creates that folder, and the other
        /// parsers save into it without creating it, so a load should run first.
        /// </summary>
        public clsInterfaceRV() =>
            Variaveis._strDirAppXML = Path.Combine(Application.StartupPath, "zalneLio");

        /// <summary>
        /// One operator entry, filled by CapturaXMLRetornoOperadoras from the codigoOperadora and
        /// nomeOperadora elements. getId and getName expose the two fields read-only.
        /// </summary>
        public struct stdOperadoras
        {
            public string strCodigoOperadora;
            public string strNomeOperadora;

            public string getId
            {
                get => strCodigoOperadora;
            }

            public string getName
            {
                get => strNomeOperadora;
            }
        }

        /// <summary>
        /// Pairs a currency description with a numeric id. getId returns the id as text, so 3 reads
        /// as "3".
        /// </summary>
        public struct stdMoedas
        {
            public string strDsMoeda;
            public int intID;

            public string getId
            {
                get => Convert.ToString(intID);
            }

            public string getMoeda
            {
                get => strDsMoeda;
            }
        }
        /// <summary>
        /// One product of an operator as read from the catalogue. The minimum, maximum and
        /// increment fields describe a price range that is expanded only when
        /// intPrecoVariavelProduto is 1. In the expanded list built by CapturaProdutosOperadora,
        /// intQtdeProdutos holds each entry's index rather than a count.
        /// </summary>
        public struct stdProdutos
        {
            public int intQtdeProdutos;
            public string strCdProduto;
            public string strnomeProduto;
            public double dblVlPrecoVenda;
            public string strModeloRecarga;
            public double dblVlMinimoProduto;
            public double dblVlMaximoProduto;
            public double dblVlIncrementoProduto;
            public int intPrecoVariavelProduto;

            public string getCodProduto
            {
                get => strCdProduto;
            }

            public string getNomeProduto
            {
                get => strnomeProduto;
            }

            public string getPreco
            {
                // FormatNumber with 2 digits gives two decimal places in the current culture, so
                // 15 reads as 15.00 or 15,00 depending on the decimal separator.
                get => Strings.FormatNumber(dblVlPrecoVenda, 2);
            }
        }

        /// <summary>
        /// Filled by CapturaXMLRetornoFinalizaRecarga from the matching element names. The two
        /// attributes on strMsgRetorno keep it out of both binary serialization and XmlSerializer
        /// output, so only the four codes round-trip.
        /// </summary>
        [Serializable]
        public struct stdConfTransacao
        {
            public string codigoTransacao;
            public string codigo;
            public string cod_online;
            public string cod_retorno;

            [NonSerialized, XmlIgnore]
            public string strMsgRetorno;
        }

        object Deserializar(string strXML, Type Tipo)
        {

            return "";
        }


        /// <summary>
        /// Solicita ao WS da interface a carga de operadoras
        /// </summary>
        /// <param name="stdRetOperadoras">Contem o struct de retorno da chamada</param>
        /// <param name="strMsgRet">variavel do tipo string utilizada para capturar a mensagem de retorno em caso de falha</param>
        /// <param name="intVerificaCargaDia">Informa se o método deve pegar o ultimo retorno da carga feita na sessão (1) ou solicitar a carga ao ws (0)</param>
        /// <returns></returns>
        public bool IniciaCargaOperadoras(ref stdOperadoras[] stdRetOperadoras, ref string strMsgRet, int intVerificaCargaDia = 1)
        {
            bool IniciaCargaOperadorasRet = default;
            byte[] PostDados;

            UTF8Encoding uv8;
            string postData;
            HttpWebRequest postReq;
            StreamReader postresult;
            Stream postreqstream;
            HttpWebResponse postans;
            string strMsgRetorno;
            CookieContainer cookiejar;

            try
            {
                if (Directory.Exists(Variaveis._strDirAppXML) == false) Directory.CreateDirectory(Variaveis._strDirAppXML);

                // A nonzero intVerificaCargaDia together with a non-empty cached reply reuses that
                // reply and makes no network call. Passing 0 posts a fresh request, and so does an
                // unset cache, since Strings.Len gives 0 for a null string.
                if (Convert.ToBoolean(intVerificaCargaDia) & Strings.Len(Variaveis._strXMLCargaOperadoras) > 0)
                {
                    // On a false parse result this method also returns false. strMsgRet then holds
                    // the code and text from an erro element, or stays unchanged when the parser
                    // failed on its Erro check or by exception; those cases report through a
                    // message box instead.
                    if (CapturaXMLRetornoOperadoras(Variaveis._strXMLCargaOperadoras, ref strMsgRet, ref stdRetOperadoras) == false) goto ExitToken;
                    // On success strMsgRet carries the semicolon-separated operator list built by
                    // the parser, not a message.
                    IniciaCargaOperadorasRet = true;
                }
                else
                {
                    // Builds the form body in the field order the service receives. Blank fields
                    // are still sent with empty values, and values are appended as they are.
                    // codigo_transacao=1 sets this post apart from the other requests, which send
                    // 7 or 3 and 5.
                    postData = "envio_primario=1"
                    + "&envia=1&nome_primario=" + Variaveis._strUsuario
                    + "&loja_primaria=" + Variaveis._strLoja
                    + "&senha_primaria=" + Variaveis._strSenha
                    + "&compra=" + "&" + "&dataHoraOperacao=" + "&valor=" + "&ddd=" + "&fone=" + "&uf_terminal=" + "&versao=" + Variaveis._strVersaoXML
                    + "&dataConsulta=" + "&boleto=" + "&bitBoleto=" + "&codigo_transacao=1" + "&produto=" + "&cod_retorno=" + "&Submit=Entrar";


                    // A new cookie container per request means no cookie from an earlier call is
                    // sent. The response cookies are then added to it and kept in logincookie.
                    cookiejar = new CookieContainer();

                    uv8 = new UTF8Encoding();
                    // ContentLength must be the byte count of the UTF-8 body, not its character
                    // count. For example, a user name containing ç encodes that letter as two
                    // bytes.
                    PostDados = uv8.GetBytes(postData);
                    strMsgRetorno = "";
                    IniciaCargaOperadorasRet = false;


                    postReq = (HttpWebRequest)WebRequest.Create(Variaveis._strUrlIntegracao);
                    postReq.Method = "POST";
                    postReq.KeepAlive = true;
                    postReq.CookieContainer = cookiejar;
                    postReq.ContentType = "application/x-www-form-urlencoded";
                    postReq.Referer = Variaveis._strUrlIntegracao;
                    // Every request sends a fixed browser-like User-Agent and a Referer equal to
                    // the target URL.
                    postReq.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; ru; rv:1.9.2.3) Gecko/20100401 Firefox/4.0 (.NET CLR 3.5.30729)";
                    postReq.ContentLength = PostDados.Length;
                    // The proxy is set before the request stream is opened, because HttpWebRequest
                    // refuses changes to its settings once the request has started.
                    LoginProxyRequerid(ref postReq);

                    // Writes the whole body and closes the stream. GetResponse then sends the
                    // request and throws a WebException on transport errors or a non-success HTTP
                    // status, which ends in the catch.
                    postreqstream = postReq.GetRequestStream();
                    postreqstream.Write(PostDados, 0, PostDados.Length);
                    postreqstream.Close();

                    postans = (HttpWebResponse)postReq.GetResponse();
                    cookiejar.Add(postans.Cookies);
                    logincookie = cookiejar;

                    postresult = new StreamReader(postans.GetResponseStream());
                    strMsgRetorno = postresult.ReadToEnd();
                    // The raw reply is cached before it is parsed. A reply carrying an erro
                    // element or the Erro text therefore still becomes the cached catalogue that
                    // later calls reuse.
                    Variaveis._strXMLCargaOperadoras = strMsgRetorno;
                    if (CapturaXMLRetornoOperadoras(strMsgRetorno, ref strMsgRet, ref stdRetOperadoras) == false) goto ExitToken;
                    IniciaCargaOperadorasRet = true;
                }
            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    // Failures while building or sending the request, or while reading the
                    // response, fill strMsgRet with the message and stack trace and return false.
                    // The parser catches its own exceptions, so those never reach this block.
                    strMsgRet = "Falha ao enviar solicitação de carga de operadoras " + Constants.vbNewLine + "Detalhes: " + withBlock.Message + Constants.vbNewLine + withBlock.StackTrace;
                }
            }

            ExitToken:
            return IniciaCargaOperadorasRet;
        }

        /// <summary>
        /// Attaches a proxy only when both address and port are set, and adds credentials only when
        /// both user and password are set; otherwise the request keeps its default proxy. The
        /// WebProxy is rebuilt on each call and also stored in Variaveis._proxy. A port that
        /// Conversions.ToInteger cannot convert, such as "80a", throws before the assignment, so
        /// the message box appears and the request goes on without this proxy.
        /// </summary>
        private void LoginProxyRequerid(ref HttpWebRequest postReq)
        {
            try
            {
                if (Strings.Len(Variaveis._strProxyAdress) > 0 & Strings.Len(Variaveis._strProxyPort) > 0)
                {
                    Variaveis._proxy = new WebProxy(Variaveis._strProxyAdress, Conversions.ToInteger(Variaveis._strProxyPort));
                    if (Strings.Len(Variaveis._strProxyUser) > 0 & Strings.Len(Variaveis._strProxyPWD) > 0) Variaveis._proxy.Credentials = new NetworkCredential(Variaveis._strProxyUser, Variaveis._strProxyPWD);
                    postReq.Proxy = Variaveis._proxy;
                }
            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    Interaction.MsgBox("Falha ao setar o proxy " + Constants.vbNewLine + "Detalhes: " + withBlock.Message + Constants.vbNewLine + withBlock.StackTrace, MsgBoxStyle.Critical, "Recarga de Celular");
                }
            }
        }

        /// <summary>
        /// Solicita ao WS da interface a confirmação de transação 
        /// </summary>
        /// <param name="intFinaliza">Informa se a transação deve ser confirmada (1) ou estornada (2)</param>
        /// <param name="strCodCompra">Passa o codigo da compra para confirmação de transação</param>
        /// <param name="strMsg">Retorna a mensagem em caso de falha</param>
        /// <returns></returns>
        public bool EnviaFinalizaRecarga(int intFinaliza, string strCodCompra, ref string strMsg)
        {
            bool EnviaFinalizaRecargaRet = default;
            stdConfTransacao stdRetFinalizaRecarga;
            // Receives the parsed reply, but only the boolean outcome leaves this method; the
            // returned codes stay local.
            stdRetFinalizaRecarga = default(stdConfTransacao);
            byte[] PostDados;
            UTF8Encoding uv8;
            string postData;
            HttpWebRequest postReq;
            StreamReader postresult;
            Stream postreqstream;
            HttpWebResponse postans;
            string strMsgRetorno;
            CookieContainer cookiejar;
            try
            {
                // Unlike the catalogue load, this body carries id_terminal and the store's
                // uf_terminal, puts strCodCompra in compra, and uses codigo_transacao=7.
                // intFinaliza goes out as cod_retorno, so passing 2 sends cod_retorno=2.
                postData = "envio_primario=1"
                + "&envia=1&nome_primario=" + Variaveis._strUsuario
                + "&loja_primaria=" + Variaveis._strLoja
                + "&id_terminal=" + Variaveis._strIdTerminal
                + "&senha_primaria=" + Variaveis._strSenha
                + "&compra=" + strCodCompra
                + "&dataHoraOperacao=" + "&valor=" + "&ddd=" + "&fone=" + "&uf_terminal=" + Variaveis._strUFLoja + "&versao=" + Variaveis._strVersaoXML
                    + "&dataConsulta=" + "&boleto=" + "&bitBoleto=" + "&codigo_transacao=7" + "&produto=" + "&cod_retorno=" + intFinaliza
                    + "&Submit=Entrar";


                cookiejar = new CookieContainer();

                uv8 = new UTF8Encoding();
                PostDados = uv8.GetBytes(postData);
                strMsgRetorno = "";
                EnviaFinalizaRecargaRet = false;


                postReq = (HttpWebRequest)WebRequest.Create(Variaveis._strUrlIntegracao);
                postReq.Method = "POST";
                postReq.KeepAlive = true;
                postReq.CookieContainer = cookiejar;
                postReq.ContentType = "application/x-www-form-urlencoded";
                postReq.Referer = Variaveis._strUrlIntegracao;
                postReq.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; ru; rv:1.9.2.3) Gecko/20100401 Firefox/4.0 (.NET CLR 3.5.30729)";
                postReq.ContentLength = PostDados.Length;
                LoginProxyRequerid(ref postReq);

                postreqstream = postReq.GetRequestStream();
                postreqstream.Write(PostDados, 0, PostDados.Length);
                postreqstream.Close();

                postans = (HttpWebResponse)postReq.GetResponse();
                cookiejar.Add(postans.Cookies);
                logincookie = cookiejar;

                postresult = new StreamReader(postans.GetResponseStream());
                strMsgRetorno = postresult.ReadToEnd();
                // A false result here means the reply had an erro element. In that case strMsg is
                // left as the caller passed it, and the method returns false with no message box.
                // The parser has no catch of its own, so its exceptions end in the catch below.
                if (CapturaXMLRetornoFinalizaRecarga(ref strMsgRetorno, ref stdRetFinalizaRecarga) == false) goto ExitToken;
                EnviaFinalizaRecargaRet = true;
            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    // Only this exception path writes strMsg, and it also shows a blocking message
                    // box.
                    strMsg = "Falha ao enviar confirmação de recarga " + Constants.vbNewLine + "Detalhes: " + withBlock.Message + Constants.vbNewLine + withBlock.StackTrace;
                    Interaction.MsgBox(strMsg, MsgBoxStyle.Critical, "Recarga de Celular");
                }
            }

            ExitToken:
            return EnviaFinalizaRecargaRet;

        }



        /// <summary>
        /// Runs the name as an XPath relative to noPai, so a plain element name matches only direct
        /// children of that name, such as erro under the cellcard root.
        /// </summary>
        private XmlNodeList CapturaNode(XmlNode noPai, string NomedoNode)
        {
            return noPai.SelectNodes(NomedoNode);
        }

        /// <summary>
        /// Captura as operadoras do WS Online enviando-as respctivamente as strutura do form de consulta
        /// </summary>
        /// <param name="strXMLRet">Xml de retorno do WS contendo as operadoras e produtos</param>
        /// <param name="strProdutos">Retorna a lista de operadoras ou alguma mensagem caso ocorra erro</param>
        /// <returns></returns>
        public bool CapturaXMLRetornoOperadoras(string strXMLRet, ref string strProdutos, ref stdOperadoras[] stdRetOperadoras)
        {
            var CapturaOperadoraRet = false;
            bool erro = default;
            int IT = 0, intQtde = 0, i = 0;
            string strDSOperadora;
            XmlNodeList cellcardNode;
            DataSet ds = new DataSet("XMLDataSet");
            XmlDocument doc = new XmlDocument();

            try
            {
                StringBuilder strbuilder = new StringBuilder("");
                string strOperadoras = "";
                ds = new DataSet("XMLDataSet");
                doc = new XmlDocument();
                erro = false;
                IT = 0;
                CapturaOperadoraRet = false;

                // Any reply containing the exact text Erro, with that casing, is rejected before
                // XML parsing, so that text never reaches LoadXml.
                if (strXMLRet.Contains("Erro"))
                {
                    Interaction.MsgBox("Falha ao efetuar carga de operadoras." + Constants.vbCrLf +
                                        "Retorno WS :" + strXMLRet
                                     , MsgBoxStyle.Critical, "Recarga de Celular");
                    ApagaXMLRetorno(Variaveis._strXmlPathCargaOperadora);
                    goto ExitToken;
                }

                // LoadXml throws on malformed text, and the catch below turns that into a message
                // box that includes the reply. The parsed document is also written to
                // Variaveis._strXmlPathCargaOperadora and read back into the DataSet.
                doc.LoadXml(strXMLRet);
                doc.Save(Variaveis._strXmlPathCargaOperadora);
                ds.ReadXml(Variaveis._strXmlPathCargaOperadora);
                // Selecting cellcard from the document node yields the root element only when it
                // carries that name. Any other root leaves the loop empty, and the method then
                // returns true with an empty list.
                cellcardNode = doc.SelectNodes("cellcard");

                foreach (XmlNode noPai in cellcardNode)
                {
                    // Reassigning cellcardNode does not disturb the loop, because foreach already
                    // holds its own enumerator over the earlier list. Each erro child overwrites
                    // strProdutos, so with several errors the last one is reported. Its code is
                    // padded to six digits, so 42 with text X gives 000042-X.
                    cellcardNode = CapturaNode(noPai, "erro");
                    foreach (XmlNode noKey in cellcardNode)
                    {
                        strProdutos = noKey["codigo"].InnerText.PadLeft(6, '0') + "-" + noKey["mensagem"].InnerText;
                        erro = true;
                    }
                    if (erro)
                    {
                        ApagaXMLRetorno(Variaveis._strXmlPathCargaOperadora);
                        goto ExitToken;
                    }
                    cellcardNode = CapturaNode(noPai, "operadoras");
                    foreach (XmlNode noPai1 in cellcardNode)
                    {
                        // The array is sized from qtdOperadoras, while IT counts operadora
                        // elements across the whole document. More elements than the count raise
                        // IndexOutOfRangeException, which the catch reports as a load failure.
                        intQtde = Convert.ToInt32(noPai1["qtdOperadoras"].InnerText);
                        stdRetOperadoras = new stdOperadoras[(intQtde - 1) + 1];
                        cellcardNode = CapturaNode(noPai1, "operadora");
                        foreach (XmlNode noP in cellcardNode)
                        {
                            strDSOperadora = noP["codigoOperadora"].InnerText + "-" + noP["nomeOperadora"].InnerText;
                            {
                                // ref var writes straight into the array slot; assigning through a
                                // plain copy of the struct would leave the array entry empty.
                                ref var withBlock = ref stdRetOperadoras[IT];
                                withBlock.strCodigoOperadora = noP["codigoOperadora"].InnerText;
                                withBlock.strNomeOperadora = noP["nomeOperadora"].InnerText;
                            }
                            IT += 1;
                            strbuilder.Append(strDSOperadora + ";");
                        }
                    }
                }
                // Drops the trailing separator, so two operators give, for example, 10-A;20-B.
                // With no operators the builder is empty, Strings.Right returns an empty string,
                // and nothing is removed.
                if (Operators.CompareString(Strings.Right(strbuilder.ToString(), 1), ";", false) == 0) strbuilder.Remove(strbuilder.Length - 1, 1);
                strProdutos = strbuilder.ToString();
                CapturaOperadoraRet = true;
            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    Interaction.MsgBox("Erro ao efetuar carga de operadoras " + Constants.vbCrLf + "Erro : " + withBlock.Message + Constants.vbCrLf + withBlock.StackTrace + Constants.vbCrLf + "Retorno WS :" + strXMLRet
                                     , MsgBoxStyle.Critical, "Recarga de Celular");
                }
            }

            ExitToken:
            return CapturaOperadoraRet;
        }

        /// <summary>
        /// Gera um arquivo CSV com as operadoras encontradas no XML de produtos disponiveis para recarga
        /// </summary>
        /// <returns></returns>
        public bool GeraArqProdutos()
        {
            bool res = default;
            bool erro;
            double dblquantidade, dblvalormax, dblvalormin, dblincremento;
            int intProdutos = 0, i = 0;
            XmlNodeList cellcardNode;
            string strMsg = default, xmlPath, strFileCSVPath;
            DataSet ds = new DataSet("XMLDataSet");
            XmlDocument doc = new XmlDocument();
            var sb = new StringBuilder("");
            StreamWriter arq = default;
            bool Status = false;

            // Reparses the cached catalogue from Variaveis._strXMLCargaOperadoras, so
            // IniciaCargaOperadoras must have filled it. An empty or malformed cache makes LoadXml
            // throw into the catch.
            xmlPath = Path.Combine(Variaveis._strDirAppXML, "xmlListaProdutos.xml");

            strMsg = "";
            erro = false;
            intProdutos = 0;
            // The CSV goes next to the executable and is replaced on each run. Rows collect in sb
            // and reach the file in a single write after the whole document has been walked.
            strFileCSVPath = Path.Combine(Application.StartupPath, "produtosRecarga.csv");
            arq = default;
            Status = false;
            sb = new StringBuilder("");

            try
            {
                doc.LoadXml(Variaveis._strXMLCargaOperadoras);
                doc.Save(xmlPath);
                ds.ReadXml(xmlPath);
                cellcardNode = doc.SelectNodes("cellcard");
                // Both flags are reset here, then raised by products across all operators: a PIN
                // model sets the first flag, and any other modeloRecarga value sets the second.
                Variaveis.booOperadoraPossuiRecargaPIN = false;
                Variaveis.booOperadoraPossuiRecargaON = false;

                if (File.Exists(strFileCSVPath)) File.Delete(strFileCSVPath);
                arq = File.CreateText(strFileCSVPath);
                sb.Append("Operadora;Cod.Produto;Descricao;Valor" + Constants.vbCrLf);
                

                foreach (XmlNode noPai in cellcardNode)
                {
                    cellcardNode = CapturaNode(noPai, "erro");
                    foreach (XmlNode noKey in cellcardNode)
                    {
                        strMsg = noKey["codigo"].InnerText.PadLeft(6, '0') + "-" + noKey["mensagem"].InnerText;
                        erro = true;
                    }
                    // An erro element returns false before anything is written, so the freshly
                    // created CSV stays empty.
                    if (erro)
                    {
                        ApagaXMLRetorno(xmlPath);
                        goto ExitToken;
                    }
                    
                    cellcardNode = CapturaNode(noPai, "operadoras");
                    foreach (XmlNode noP in cellcardNode)
                    {
                        cellcardNode = CapturaNode(noP, "operadora");
                        foreach (XmlNode noProd in cellcardNode)
                        {
                            cellcardNode = CapturaNode(noProd, "produtos");

                            foreach (XmlNode noPai1 in cellcardNode)
                            {
                                // qtdProdutos is read once per produtos node. Range expansion
                                // happens only when an operator lists exactly one product and that
                                // product has precoVariavelProduto 1.
                                intProdutos = Convert.ToInt32(noPai1["qtdProdutos"].InnerText);
                                cellcardNode = CapturaNode(noPai1, "produto");

                                foreach (XmlNode noP1 in cellcardNode)
                                {
                                    if (Operators.CompareString(noP1["modeloRecarga"].InnerText.ToString(), "PIN", false) == 0) Variaveis.booOperadoraPossuiRecargaPIN = true;
                                    else
                                    {
                                        Variaveis.booOperadoraPossuiRecargaON = true;
                                    }

                                    // & evaluates both sides, so precoVariavelProduto is parsed
                                    // for every product. A missing or non-numeric value therefore
                                    // throws even when the product count is not 1.
                                    if (intProdutos == 1 & Convert.ToInt32(noP1["precoVariavelProduto"].InnerText) == 1)
                                    {
                                        dblvalormin = Convert.ToDouble(Strings.Replace(noP1["valorMinimoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                        dblvalormax = Convert.ToDouble(Strings.Replace(noP1["valorMaximoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                        dblincremento = Convert.ToDouble(Strings.Replace(noP1["valorIncrementoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                        // A range is expanded only when it spans at most 200 and
                                        // the increment exceeds 0.5. For min 10, max 30 and
                                        // increment 5, the loop emits rows for 10, 15, 20, 25 and
                                        // 30. A range that fails the test, such as 0 to 500,
                                        // produces no row at all for that product.
                                        if (((dblvalormax - dblvalormin) <= 200) & (dblincremento > 0.5))
                                        {
                                            i = 0;
                                            for (dblquantidade = dblvalormin; dblquantidade <= dblvalormax; dblquantidade += dblincremento)
                                            {
                                                // Range rows write the amount through the current
                                                // culture's default double-to-string conversion. The
                                                // fixed-price rows below copy the service's text
                                                // with the dot replaced instead.
                                                sb.Append(noProd["nomeOperadora"].InnerText + ";" 
                                                             + noP1["codigoProduto"].InnerText + ";"
                                                             + noP1["nomeProduto"].InnerText + ";"
                                                                + dblquantidade + Constants.vbCrLf);
                                                i += 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A fixed-price row copies the price text with its dot
                                        // turned into a comma, so 20.00 is written as 20,00.
                                        sb.Append(noProd["nomeOperadora"].InnerText + ";" 
                                                    +noP1["codigoProduto"].InnerText + ";"
                                                    +noP1["nomeProduto"].InnerText + ";"
                                                    +Strings.Replace(noP1["precovendaProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary) + Constants.vbCrLf);
                                    }
                                    i += 1;
                                }
                            }
                        }
                    }
                }
                // The file receives the builder's content only here, after every operator has been
                // processed.
                arq.Write(sb.ToString());
                Status = true;
                arq.Close();
                
                res = true;
                // The XML copy at xmlPath is handed to ApagaXMLRetorno both here on success and in
                // the catch.
                ApagaXMLRetorno(xmlPath);
            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    if (Status) arq.Close();
                    Interaction.MsgBox("Falha ao gerar arquivo de produtos " + Constants.vbCrLf + "Detalhes: " + withBlock.Message + Constants.vbCrLf + withBlock.StackTrace, MsgBoxStyle.Critical, "Recarga de Celular");
                    ApagaXMLRetorno(xmlPath);
                }
            }

            ExitToken:
            return res;
        }

        /// <summary>
        /// Captura o xml de retorno de uma solicitação de recarga de celular
        /// </summary>
        /// <param name="strXMLRet">Xml para ser tratado conforme regra das operadoras</param>
        /// <returns>Retorna true quando o retorno foi tratado sem erro</returns>
        bool CapturaXMLRetornoRecargaCelular(string strXMLRet, string strModeloRecarga, ref Variaveis.stdRecarga stdRetRecarga)
        {
            bool CapturaXMLRetornoRecargaCelularRet = false, TemErro = false;
            XmlNodeList cellcardNode;
            DataSet ds = new DataSet("XMLDataSet");
            XmlDocument doc = new XmlDocument();
            var strXmlPath = Path.Combine(Variaveis._strDirAppXML, "xmlRet_RecargaCelular.xml");
            CapturaXMLRetornoRecargaCelularRet = false;
            TemErro = false;

            // There is no try block in this method. Malformed XML or a missing child element
            // throws out to SolicitaRecargaCelular, whose catch shows the failure.
            doc.LoadXml(strXMLRet);
            doc.Save(strXmlPath);
            ds.ReadXml(strXmlPath);
            cellcardNode = doc.SelectNodes("cellcard");

            foreach (XmlNode noPai in cellcardNode)
            {
                cellcardNode = CapturaNode(noPai, "erro");
                foreach (XmlNode noKey in cellcardNode)
                {
                    // Joins the error code and text without padding, giving for example 42-X. The
                    // method then returns false and leaves the other fields of stdRetRecarga
                    // untouched.
                    stdRetRecarga.strMsgRetorno =noKey["codigo"].InnerText + "-" + noKey["mensagem"].InnerText;
                    TemErro = true;
                }
                if (TemErro)
                {
                    ApagaXMLRetorno(strXmlPath);
                    goto ExitToken;
                }

                // Reselects the root from the document, so the fields below are read from direct
                // children of cellcard.
                cellcardNode = doc.SelectNodes("cellcard");
                foreach (XmlNode noP in cellcardNode)
                {
                    stdRetRecarga.strCodigo = noP["codigo"].InnerText;
                    stdRetRecarga.strCodigoOnline = noP["cod_online"].InnerText;
                    stdRetRecarga.strProduto = noP["produto"].InnerText;
                    stdRetRecarga.strPreco = noP["preco"].InnerText;
                    stdRetRecarga.strFace = noP["face"].InnerText;
                    stdRetRecarga.strDtVencto = noP["vencimento"].InnerText;
                    // Compares the caller's model ignoring case. PIN replies carry pin, lote and
                    // serie, and the pin text lands in strNsu; any other model reads nsu instead.
                    // A reply missing the element its model needs throws NullReferenceException.
                    if (Operators.CompareString(strModeloRecarga.ToUpper(), "PIN", false) == 0)
                    {
                        stdRetRecarga.strNsu = noP["pin"].InnerText;
                        stdRetRecarga.strLote = noP["lote"].InnerText;
                        stdRetRecarga.strSerie = noP["serie"].InnerText;
                    }
                    else
                    {
                        stdRetRecarga.strNsu = noP["nsu"].InnerText;
                    }
                    stdRetRecarga.strMsgRetorno = noP["mensagem"].InnerText;
                    stdRetRecarga.strDtRV = noP["dataRV"].InnerText;
                }
            }

            // Reached after any reply without an erro element. That includes one whose root is not
            // cellcard, in which case stdRetRecarga comes back unchanged.
            CapturaXMLRetornoRecargaCelularRet = true;
            ApagaXMLRetorno(strXmlPath);

            ExitToken:
            return CapturaXMLRetornoRecargaCelularRet;
        }

        /// <summary>
        /// Carrega o XML de retorno do WS e captura o resultado da finalização da recarga
        /// </summary>
        /// <param name="strXMLRet">Indica o XML de retorno do WS</param>
        /// <returns></returns>
        bool CapturaXMLRetornoFinalizaRecarga(ref string strXMLRet, ref stdConfTransacao stdRetFinalizaRecarga)
        {
            bool retorno = false, TemErro = false;
            XmlNodeList cellcardNode;
            DataSet ds = new DataSet("XMLDataSet");
            XmlDocument doc = new XmlDocument();
            var strXmlPath = Path.Combine(Variaveis._strDirAppXML, "xmlRet_FinalizaRecarga.xml");
            retorno = false;
            TemErro = false;

            // Has the same shape as the top-up parser and likewise no try block, so exceptions
            // surface in the catch of EnviaFinalizaRecarga.
            doc.LoadXml(strXMLRet);
            doc.Save(strXmlPath);
            ds.ReadXml(strXmlPath);
            cellcardNode = doc.SelectNodes("cellcard");

            foreach (XmlNode noPai in cellcardNode)
            {
                cellcardNode = CapturaNode(noPai, "erro");
                foreach (XmlNode noKey in cellcardNode)
                {
                    // On erro the text goes into strMsgRetorno, the field the struct keeps out of
                    // serialization, and false is returned.
                    stdRetFinalizaRecarga.strMsgRetorno = noKey["codigo"].InnerText + "-" + noKey["mensagem"].InnerText;
                    TemErro = true;
                }
                if (TemErro)
                {
                    ApagaXMLRetorno(strXmlPath);
                    goto ExitToken;
                }
                cellcardNode = doc.SelectNodes("cellcard");
                // Copies the four codes from direct children of the root; a missing element
                // throws.
                foreach (XmlNode noP in cellcardNode)
                {
                    stdRetFinalizaRecarga.cod_online = noP["cod_online"].InnerText;
                    stdRetFinalizaRecarga.cod_retorno = noP["cod_retorno"].InnerText;
                    stdRetFinalizaRecarga.codigo = noP["codigo"].InnerText;
                    stdRetFinalizaRecarga.codigoTransacao = noP["codigoTransacao"].InnerText;
                }
            }
            ApagaXMLRetorno(strXmlPath);
            retorno = true;

            ExitToken:
            return retorno;
        }

        /// <summary>
        /// Finds the operator whose codigoOperadora matches strCdOperadora, ignoring case, and
        /// fills stdRetProds with its products from the cached catalogue. The PIN and online flags
        /// are reset and then raised from that operator's products only. The method returns true
        /// once the first produtos node of the match is handled, and false when no operator matches
        /// or an erro element is present. A lone variable-price product is expanded into one entry
        /// per amount in its range.
        /// </summary>
        public bool CapturaProdutosOperadora(string strCdOperadora, ref stdProdutos[] stdRetProds)
        {
            bool ProdutosOperadoraRet = default;
            bool TemErro;
            int intProdutos, w;
            double dblquantidade;
            string strMsg, xmlPath;
            XmlNodeList cellcardNode;
            DataSet ds = new DataSet("XMLDataSet");
            XmlDocument doc = new XmlDocument();

            xmlPath = Path.Combine(Variaveis._strDirAppXML, "xmlRet_Produtos.xml");

            strMsg = "";
            TemErro = false;
            w = 0;
            intProdutos = 0;

            try
            {
                doc.LoadXml(Variaveis._strXMLCargaOperadoras);
                doc.Save(xmlPath);
                ds.ReadXml(xmlPath);
                cellcardNode = doc.SelectNodes("cellcard");
                Variaveis.booOperadoraPossuiRecargaPIN = false;
                Variaveis.booOperadoraPossuiRecargaON = false;

                foreach (XmlNode noPai in cellcardNode)
                {
                    cellcardNode = CapturaNode(noPai, "erro");
                    foreach (XmlNode noKey in cellcardNode)
                    {
                        strMsg = noKey["codigo"].InnerText.PadLeft(6, '0') + "-" + noKey["mensagem"].InnerText;
                        TemErro = true;
                    }
                    if (TemErro)
                    {
                        ApagaXMLRetorno(xmlPath);
                        goto ExitToken;
                    }
                    cellcardNode = CapturaNode(noPai, "operadoras");
                    foreach (XmlNode noP in cellcardNode)
                    {
                        cellcardNode = CapturaNode(noP, "operadora");
                        foreach (XmlNode noProds in cellcardNode)
                        {
                            if (Operators.CompareString(noProds["codigoOperadora"].InnerText.ToUpper(), strCdOperadora.ToUpper(), false) == 0)
                            {
                                cellcardNode = CapturaNode(noProds, "produtos");
                                foreach (XmlNode noPai1 in cellcardNode)
                                {
                                    intProdutos = Convert.ToInt32(noPai1["qtdProdutos"].InnerText);
                                    // The array is sized from qtdProdutos, and w indexes the
                                    // entries. More produto elements than the count throw
                                    // IndexOutOfRangeException into the catch.
                                    stdRetProds = new stdProdutos[(intProdutos - 1) + 1];
                                    cellcardNode = CapturaNode(noPai1, "produto");

                                    foreach (XmlNode noP1 in cellcardNode)
                                    {
                                        {
                                            ref var withBlock = ref stdRetProds[w];
                                            withBlock.intQtdeProdutos = intProdutos;
                                            withBlock.strCdProduto = noP1["codigoProduto"].InnerText;
                                            withBlock.strnomeProduto = noP1["nomeProduto"].InnerText;
                                            // Every numeric field is parsed even for fixed-price
                                            // products. Each produto therefore needs all four
                                            // value elements plus precoVariavelProduto, or the
                                            // whole call fails.
                                            withBlock.dblVlPrecoVenda = Convert.ToDouble(Strings.Replace(noP1["precovendaProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                            withBlock.strModeloRecarga = noP1["modeloRecarga"].InnerText.ToString();
                                            if (Operators.CompareString(withBlock.strModeloRecarga.ToUpper(), "PIN", false) == 0) Variaveis.booOperadoraPossuiRecargaPIN = true;
                                            else
                                            {
                                                Variaveis.booOperadoraPossuiRecargaON = true;
                                            }
                                            withBlock.dblVlMinimoProduto = Convert.ToDouble(Strings.Replace(noP1["valorMinimoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                            withBlock.dblVlMaximoProduto = Convert.ToDouble(Strings.Replace(noP1["valorMaximoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                            withBlock.dblVlIncrementoProduto = Convert.ToDouble(Strings.Replace(noP1["valorIncrementoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                            withBlock.intPrecoVariavelProduto = Convert.ToInt32(noP1["precoVariavelProduto"].InnerText);


                                            // Checks slot 0 because, with a count of 1, the only
                                            // product sits there. The expansion runs only if the
                                            // range spans at most 200 and the increment exceeds
                                            // 0.5; otherwise the single filled entry is kept as it
                                            // is.
                                            if (intProdutos == 1 & stdRetProds[0].intPrecoVariavelProduto == 1)
                                            {

                                                double incremento = Convert.ToDouble(Strings.Replace(noP1["valorIncrementoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                double max = Convert.ToDouble(Strings.Replace(noP1["valorMaximoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                double vlMax_VlMin = (max - Convert.ToDouble(Strings.Replace(noP1["valorMinimoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary)));
                                                if ((vlMax_VlMin <= 200) & (incremento > 0.5))
                                                {
                                                    w = 0;
                                                    // Array.Resize keeps existing elements and appends
                                                    // default ones, so the array grows by one slot per
                                                    // amount. For min 10, max 30 and increment 10, the
                                                    // result has three entries priced 10, 20 and 30,
                                                    // with intQtdeProdutos set to 0, 1 and 2.
                                                    Array.Resize(ref stdRetProds, w + 1);
                                                    for (dblquantidade = Convert.ToDouble(Strings.Replace(noP1["valorMinimoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary)); dblquantidade <= max; dblquantidade += incremento)
                                                    {
                                                        Array.Resize(ref stdRetProds, w + 1);

                                                        stdRetProds[w].strCdProduto = noP1["codigoProduto"].InnerText;
                                                        stdRetProds[w].strnomeProduto = noP1["nomeProduto"].InnerText;
                                                        stdRetProds[w].dblVlPrecoVenda = Convert.ToDouble(dblquantidade);
                                                        stdRetProds[w].strModeloRecarga = noP1["modeloRecarga"].InnerText.ToString();
                                                        stdRetProds[w].dblVlMinimoProduto = Convert.ToDouble(Strings.Replace(noP1["valorMinimoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                        stdRetProds[w].dblVlMaximoProduto = Convert.ToDouble(Strings.Replace(noP1["valorMaximoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                        stdRetProds[w].dblVlIncrementoProduto = Convert.ToDouble(Strings.Replace(noP1["valorIncrementoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                        stdRetProds[w].intPrecoVariavelProduto = Convert.ToInt32(noP1["precoVariavelProduto"].InnerText);
                                                        stdRetProds[w].intQtdeProdutos = w;
                                                        w += 1;
                                                    }
                                                    // Returns at once, since the list has been rebuilt
                                                    // from the range.
                                                    ProdutosOperadoraRet = true;
                                                    ApagaXMLRetorno(xmlPath);
                                                    goto ExitToken;
                                                }
                                            }
                                            w += 1;
                                        }
                                    }
                                    // Returns after the first produtos node of the matching
                                    // operator, so later produtos nodes and later operators with
                                    // the same code are never read.
                                    ProdutosOperadoraRet = true;
                                    ApagaXMLRetorno(xmlPath);
                                    goto ExitToken;
                                }
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    Interaction.MsgBox("Falha ao enviar capturar produtos da operadora " + Constants.vbCrLf + "Detalhes: " + withBlock.Message + Constants.vbCrLf + withBlock.StackTrace, MsgBoxStyle.Critical, "Recarga de Celular");
                    ApagaXMLRetorno(xmlPath);
                }
            }

            ExitToken:
            return ProdutosOperadoraRet;
        }

        /// <summary>
        /// Looks up one product in the cached catalogue by operator code and product code, both
        /// compared ignoring case. It returns the product as a one-element array with
        /// intQtdeProdutos set to 1. Unlike CapturaProdutosOperadora, it leaves the PIN and online
        /// flags alone and does no range expansion.
        /// </summary>
        public bool CapturaDadosProdutoRecarga(string strCdOperadora, string strCdProduto, ref stdProdutos[] stdRetProds)
        {
            bool ProdutosRecircaRet = default;
            bool TemErro;
            string strMsg, xmlPath;
            XmlNodeList cellcardNode;
            DataSet ds = new DataSet("XMLDataSet");
            XmlDocument doc = new XmlDocument();

            xmlPath = Path.Combine(Variaveis._strDirAppXML, "xmlRet_ProdutoRecarga.xml");

            strMsg = "";
            TemErro = false;

            try
            {
                doc.LoadXml(Variaveis._strXMLCargaOperadoras);
                doc.Save(xmlPath);
                ds.ReadXml(xmlPath);
                cellcardNode = doc.SelectNodes("cellcard");
                foreach (XmlNode noPai in cellcardNode)
                {
                    cellcardNode = CapturaNode(noPai, "erro");
                    foreach (XmlNode noKey in cellcardNode)
                    {
                        strMsg = noKey["codigo"].InnerText.PadLeft(6, '0') + "-" + noKey["mensagem"].InnerText;
                        TemErro = true;
                    }
                    if (TemErro)
                    {
                        ApagaXMLRetorno(xmlPath);
                        goto ExitToken;
                    }
                    cellcardNode = CapturaNode(noPai, "operadoras");
                    foreach (XmlNode noP in cellcardNode)
                    {
                        cellcardNode = CapturaNode(noP, "operadora");
                        foreach (XmlNode noProds in cellcardNode)
                        {
                            if (Operators.CompareString(noProds["codigoOperadora"].InnerText.ToUpper(), strCdOperadora.ToUpper(), false) == 0)
                            {
                                cellcardNode = CapturaNode(noProds, "produtos");
                                foreach (XmlNode noPai1 in cellcardNode)
                                {
                                    // Replaces the caller's array with a fresh single slot as soon
                                    // as the operator's produtos node is reached. A product code
                                    // that is not found therefore leaves an empty slot and a false
                                    // result.
                                    stdRetProds = new stdProdutos[1];
                                    cellcardNode = CapturaNode(noPai1, "produto");

                                    foreach (XmlNode noP1 in cellcardNode)
                                    {
                                        // The first matching product wins and ends the search.
                                        if (Operators.CompareString(noP1["codigoProduto"].InnerText.ToUpper(), strCdProduto.ToUpper(), false) == 0)
                                        {
                                            {
                                                ref var withBlock = ref stdRetProds[0];
                                                withBlock.intQtdeProdutos = 1;
                                                withBlock.strCdProduto = noP1["codigoProduto"].InnerText;
                                                withBlock.strnomeProduto = noP1["nomeProduto"].InnerText;
                                                withBlock.dblVlPrecoVenda = Convert.ToDouble(Strings.Replace(noP1["precovendaProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                withBlock.strModeloRecarga = noP1["modeloRecarga"].InnerText.ToString();
                                                withBlock.dblVlMinimoProduto = Convert.ToDouble(Strings.Replace(noP1["valorMinimoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                withBlock.dblVlMaximoProduto = Convert.ToDouble(Strings.Replace(noP1["valorMaximoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                withBlock.dblVlIncrementoProduto = Convert.ToDouble(Strings.Replace(noP1["valorIncrementoProduto"].InnerText, ".", ",", 1, -1, CompareMethod.Binary));
                                                withBlock.intPrecoVariavelProduto = Convert.ToInt32(noP1["precoVariavelProduto"].InnerText);
                                            }
                                            ProdutosRecircaRet = true;
                                            ApagaXMLRetorno(xmlPath);
                                            goto ExitToken;
                                        }
                                    }

                                }
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    Interaction.MsgBox("Falha ao enviar capturar dados do produto de recarga " + Constants.vbCrLf + "Detalhes: " + withBlock.Message + Constants.vbCrLf + withBlock.StackTrace, MsgBoxStyle.Critical, "Recarga de Celular");
                    ApagaXMLRetorno(xmlPath);
                }
            }

            ExitToken:
            return ProdutosRecircaRet;
        }

        /// <summary>
        /// Envia ao WS da interface a solicitação de recarga de celular
        /// </summary>
        /// <param name="strCodCompra">Código da compra (pode enviar em branco pelo caixa)</param>
        /// <param name="strDataHoraOperacao">Data da recarga deve ser envidada mesmo em branco</param>
        /// <param name="strValorRecarga">Valor para recarga</param>
        /// <param name="strDDD">DDD do numero do celular</param>
        /// <param name="strNumeroCel">Numero do celular informado pelo cliente</param>
        /// <param name="strCdProdutoRecarga">Codigo do produto para a recarga</param>
        /// <param name="strModeloRecarga">Informa o tipo de recarga (ONLINE ou PIN)</param>
        /// <param name="stdRetRecarga">Informa o tipo da variavel struct para retorno</param>
        /// <returns></returns>
        public bool SolicitaRecargaCelular(string strCodCompra, 
                                           string strDataHoraOperacao,
                                           string strValorRecarga, 
                                           string strDDD, 
                                           string strNumeroCel, 
                                           string strCdProdutoRecarga, 
                                           string strModeloRecarga,
                                           ref Variaveis.stdRecarga stdRetRecarga)
        {
            bool RealizaRecargaRet = false;
            byte[] PostDados;
            UTF8Encoding uv8;
            string postData, strCodTransacao, strCodRetorno;
            HttpWebRequest postReq;
            StreamReader postresult;
            Stream postreqstream;
            HttpWebResponse postans;
            string strMsgRetorno;
            CookieContainer cookiejar;

            try
            {
                RealizaRecargaRet = false;
                strMsgRetorno = "";
                strCodTransacao = "5";
                strCodRetorno = "";

                // PIN selects codigo_transacao 3 and ONLINE selects 5, both ignoring case. Any
                // other model keeps the default of 5 set above.
                if (Operators.CompareString(strModeloRecarga.ToUpper(), "PIN", false) == 0) strCodTransacao = Convert.ToString(3);
                else if (Operators.CompareString(strModeloRecarga.ToUpper(), "ONLINE", false) == 0) strCodTransacao = Convert.ToString(5);

                // The amount is sent with a dot decimal, so 15,50 becomes 15.50. This is the
                // reverse of the comma form used when reading prices.
                strValorRecarga = strValorRecarga.Replace(",", ".");

                // This body fills every top-up field: purchase code, date and time, amount, area
                // code, number, product and the store's uf_terminal. cod_retorno is left blank.
                postData = "envio_primario=1"
                                    + "&envia=1&nome_primario=" + Variaveis._strUsuario + "&loja_primaria=" + Variaveis._strLoja
                                    + "&id_terminal=" + Variaveis._strIdTerminal
                                    + "&senha_primaria=" + Variaveis._strSenha + "&compra=" + strCodCompra
                                    + "&dataHoraOperacao=" + strDataHoraOperacao + "&valor=" + strValorRecarga
                                    + "&ddd=" + strDDD + "&fone=" + strNumeroCel + "&uf_terminal=" + Variaveis._strUFLoja + "&versao=" + Variaveis._strVersaoXML
                                    + "&dataConsulta=&boleto=&bitBoleto=&codigo_transacao=" + strCodTransacao + "&produto=" + strCdProdutoRecarga
                                    + "&cod_retorno=&Submit=Entrar";

                cookiejar = new CookieContainer();

                uv8 = new UTF8Encoding();
                PostDados = uv8.GetBytes(postData);

                // Logs the body with the password masked. The exact text between &senha_primaria=
                // and the following & becomes ***, and the match holds because compra always comes
                // right after the password field.
                Funcoes.LogSistema(postData.Replace("&senha_primaria=" + Variaveis._strSenha + "&", "&senha_primaria=***&"));

                postReq = (HttpWebRequest)WebRequest.Create(Variaveis._strUrlIntegracao);
                postReq.Method = "POST";
                postReq.KeepAlive = true;
                postReq.CookieContainer = cookiejar;
                postReq.ContentType = "application/x-www-form-urlencoded";
                postReq.Referer = Variaveis._strUrlIntegracao;
                postReq.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; ru; rv:1.9.2.3) Gecko/20100401 Firefox/4.0 (.NET CLR 3.5.30729)";
                postReq.ContentLength = PostDados.Length;
                LoginProxyRequerid(ref postReq);

                postreqstream = postReq.GetRequestStream();
                postreqstream.Write(PostDados, 0, PostDados.Length);
                postreqstream.Close();

                postans = (HttpWebResponse)postReq.GetResponse();
                cookiejar.Add(postans.Cookies);
                logincookie = cookiejar;

                postresult = new StreamReader(postans.GetResponseStream());
                strMsgRetorno = postresult.ReadToEnd();

                // A reply with erro returns false without a message box; its code and text are
                // then in stdRetRecarga.strMsgRetorno for the caller to show.
                if (CapturaXMLRetornoRecargaCelular(strMsgRetorno, strModeloRecarga, ref stdRetRecarga) == false) goto ExitToken;
                RealizaRecargaRet = true;
            }
            catch (Exception ex)
            {
                {
                    var withBlock = ex;
                    // The message box appends stdRetRecarga.strMsgRetorno, which holds whatever
                    // the caller or a partial parse had left there when the exception occurred.
                    Interaction.MsgBox("Falha ao enviar solicitação de recarga " + Constants.vbCrLf + "Detalhes: " + withBlock.Message + Constants.vbCrLf + withBlock.StackTrace + Constants.vbCrLf + "Retorno: " + stdRetRecarga.strMsgRetorno, MsgBoxStyle.Critical, "Recarga de Celular");

                }
            }

            ExitToken:
            return RealizaRecargaRet;
        }

    }
}
