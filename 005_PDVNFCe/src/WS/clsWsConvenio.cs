/*
 * Runs a card-agreement payment exchange with a SOAP web service for a point-of-sale sale, using
 * the generated client `wsconvenioSoapClient`. Each public operation builds a parameter object
 * from the access credentials in `clsParametros` and from `DadosNortadex` and `DadosVenda`, then
 * passes it to `EnviaWs`. `EnviaWs` serializes the object with `GerarXML`, saves a masked copy of
 * the request and the raw reply under a folder for the day, calls the matching service operation
 * and treats a `STATUS` of "1" as a rejection. Failures are shown through `clsFuncoes.Critica` and
 * returned as false rather than thrown. The calls share only the client, the credentials and the
 * log folder, and the class itself enforces no order between them.
 */
using PDVNFCe.Basicos;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using static PDVNFCe.ClassesBD.PDV_VD_NORTADEX;

namespace PDVNFCe.WS
{
    /// <summary>
    /// Callers must fill `DadosNortadex` before any public call, and `DadosVenda` before closing or
    /// confirming. Dispose the instance when done so the SOAP channel is aborted.
    /// </summary>
    public class clsWsConvenio : IDisposable
    {
        /// <summary>
        /// Each value names the service operation it selects in `EnviaWs`. Its `ToString()` is also
        /// the prefix of the saved request and reply file names.
        /// </summary>
        private enum enumWsConvenio
        {
            MValidarFormasPagto,
            MFecharTransacao,
            MConfirmarTransacao,
            MCancelarTransacao
        }

        /// <summary>
        /// Sent as the root element `VALIDAR_FORMASPAGTO_PARAM` because `XmlSerializer` takes
        /// element names from the class and property names. Renaming any of these classes or
        /// properties changes the XML the service receives.
        /// </summary>
        public class VALIDAR_FORMASPAGTO_PARAM 
        {
            public CREDENCIADO CREDENCIADO { get; set; }
            public string EMPRES_ID { get; set; }

            /// <summary>
            /// Properties start as empty strings rather than null so the serializer writes an empty
            /// element instead of leaving it out.
            /// </summary>
            public VALIDAR_FORMASPAGTO_PARAM()
            {
                CREDENCIADO = new CREDENCIADO();
                EMPRES_ID = string.Empty;
            }
        }

        public class CREDENCIADO
        {
            public string CODACESSO { get; set; }
            public string SENHA { get; set; }

            public CREDENCIADO()
            {
                CODACESSO = string.Empty;
                SENHA = string.Empty;
            }
        }

        /// <summary>
        /// When `vlr_pgto` is not positive, `VALORAUT` and `FORMAPAGTO` stay empty, and `GerarXML`
        /// strips them. An empty `PRODUTOS` list is dropped the same way.
        /// </summary>
        public class FECHAR_TRANSACAO_PARAM
        {
            public CREDENCIADO CREDENCIADO { get; set; }
            public string CARTAO { get; set; }
            public string CPF { get; set; }
            public string TRANSID { get; set; }
            /// <summary>
            /// Serialized as a `PRODUTOS` element with one `PRODUTO` child per item. With no items
            /// it becomes `&lt;PRODUTOS /&gt;`, which `GerarXML` removes.
            /// </summary>
            public List<PRODUTO> PRODUTOS { get; set; }
            public string VALORAUT { get; set; }
            public string FORMAPAGTO { get; set; }
            public string SENHA_CARTAO { get; set; }

            public FECHAR_TRANSACAO_PARAM()
            {
                CREDENCIADO = new CREDENCIADO();
                CARTAO = string.Empty;
                CPF = string.Empty;
                TRANSID = string.Empty;
                PRODUTOS = new List<PRODUTO>();
                VALORAUT = string.Empty;
                FORMAPAGTO = string.Empty;
                SENHA_CARTAO = string.Empty;
            }
        }

        /// <summary>
        /// One entry per sale item that carries a prescription number, holding its barcode and
        /// prescriber data.
        /// </summary>
        public class PRODUTO
        {
            public string CODBARRAS { get; set; }
            public PRESCRITOR PRESCRITOR { get; set; }

            public PRODUTO()
            {
                CODBARRAS = string.Empty;
                PRESCRITOR = new PRESCRITOR();
            }
        }

        /// <summary>
        /// All values travel as text. `DATARECEITA` is filled in yyyy-MM-dd form by
        /// `FecharTransacao`.
        /// </summary>
        public class PRESCRITOR
        {
            public string TIPOPRESCRITOR { get; set; }
            public string UFPRESCRITOR { get; set; }
            public string NUMPRESCRITOR { get; set; }
            public string NUMRECEITA { get; set; }
            public string DATARECEITA { get; set; }

            public PRESCRITOR()
            {
                TIPOPRESCRITOR = string.Empty;
                UFPRESCRITOR = string.Empty;
                NUMPRESCRITOR = string.Empty;
                NUMRECEITA = string.Empty;
                DATARECEITA = string.Empty;
            }
        }

        /// <summary>
        /// Carries the card, CPF and transaction id from `DadosNortadex`, plus the fiscal document
        /// number from `DadosVenda.nr_ecf`.
        /// </summary>
        public class CONFIRMAR_TRANSACAO_PARAM
        {
            public CREDENCIADO CREDENCIADO { get; set; }
            public string CARTAO { get; set; }
            public string CPF { get; set; }
            public string TRANSID { get; set; }
            public string DOCFISCAL { get; set; }

            public CONFIRMAR_TRANSACAO_PARAM()
            {
                CREDENCIADO = new CREDENCIADO();
                CARTAO = string.Empty;
                CPF = string.Empty;
                TRANSID = string.Empty;
                DOCFISCAL = string.Empty;
            }
        }

        /// <summary>
        /// Needs only the credentials, the transaction id and an operator string, so cancelling
        /// does not read `DadosVenda`.
        /// </summary>
        public class CANCELAR_TRANSACAO_PARAM
        {
            public CREDENCIADO CREDENCIADO { get; set; }
            public string TRANSID { get; set; }
            public string OPERADOR { get; set; }

            public CANCELAR_TRANSACAO_PARAM()
            {
                CREDENCIADO = new CREDENCIADO();
                TRANSID = string.Empty;
                OPERADOR = string.Empty;
            }
        }

        // Propriedades usadas durante a execução do WS
        public ClassesBD.PDV_VD DadosVenda { get; set; }
        /// <summary>
        /// Source of the company id, card number, CPF, transaction id, payment method and amount
        /// for every request, so it must be set before any public method runs.
        /// </summary>
        public ClassesBD.PDV_VD_NORTADEX DadosNortadex { get; set; }
        public Label lblMsg { get; set; }
        /// <summary>
        /// Set only by a successful `FecharTransacao`. It holds the reply's `LINHA` texts, each
        /// followed by a space and a line break.
        /// </summary>
        public string CupomVinculado { get; set; }
        /// <summary>
        /// Read only by `FecharTransacao`, which calls `Trim` on it. If it is null there, the
        /// exception is caught and the call reports failure.
        /// </summary>
        public string SenhaCartao { get; set; }

        /// <summary>
        /// Created in the constructor and shared by all four operations. `Dispose` aborts it and
        /// sets it to null, after which any call fails inside `EnviaWs` and returns false.
        /// </summary>
        private WsNortadex.wsconvenioSoapClient wsConv;
        private string strUsuario = string.Empty;
        private string strSenha = string.Empty;
        /// <summary>
        /// Becomes CurrentDirectory\PecNortadex\dd-MM-yyyy, fixed when the instance is built. An
        /// instance kept past midnight keeps writing into the folder of its creation day.
        /// </summary>
        private string strPastaXml = string.Empty;

        public clsWsConvenio()
        {
            wsConv = new WsNortadex.wsconvenioSoapClient();

            // With an empty parameter, the endpoint the generated client was configured with is
            // kept unchanged.
            if (Objetos.clsParametros.WEB_SERVICE_PEC_NORTADEX.Length > 0)
            {
                // The fixed service path is appended after a slash, so a base value that already
                // ends in a slash yields a double slash.
                string strWsUrl = string.Format(@"{0}/wpegaautor/wsconvenio.asmx", Objetos.clsParametros.WEB_SERVICE_PEC_NORTADEX);
                wsConv.Endpoint.Address = new EndpointAddress(strWsUrl);
            }

            // Copied once at construction. Later changes to the parameters do not reach an
            // existing instance.
            strUsuario = Objetos.clsParametros.CODIGO_ACESSO_PEC_NORTADEX;
            strSenha = Objetos.clsParametros.SENHA_ACESSO_PEC_NORTADEX;

            strPastaXml = Path.Combine(Environment.CurrentDirectory, "PecNortadex");
            if (!Directory.Exists(strPastaXml)) 
                Directory.CreateDirectory(strPastaXml);

            // Both folder levels are created on demand so the `Save` calls in `EnviaWs` find an
            // existing directory.
            strPastaXml = Path.Combine(strPastaXml, DateTime.Now.FormatarData("dd-MM-yyyy"));
            if (!Directory.Exists(strPastaXml))
                Directory.CreateDirectory(strPastaXml);
        }

        /// <summary>
        /// The caller's table is replaced only after `EnviaWs` succeeds. On an early failure the
        /// passed table is left as it was, and false is returned.
        /// </summary>
        public bool ValidaFormasPgto(ref DataTable dtFormaPgto)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                VALIDAR_FORMASPAGTO_PARAM objValidarFormaPgto = new VALIDAR_FORMASPAGTO_PARAM();
                objValidarFormaPgto.CREDENCIADO.CODACESSO = strUsuario;
                objValidarFormaPgto.CREDENCIADO.SENHA = strSenha;
                objValidarFormaPgto.EMPRES_ID = DadosNortadex.id_empresa.ToString();
                if (!EnviaWs(enumWsConvenio.MValidarFormasPagto, objValidarFormaPgto, ref xmlDoc)) return false;

                dtFormaPgto = new DataTable();
                // `Codigo` is typed long while the XML yields text, so `DataTable` converts on
                // insert. A non-numeric code throws, which the catch below reports.
                dtFormaPgto.Columns.Add("Codigo", typeof(long));
                dtFormaPgto.Columns.Add("Descricao", typeof(string));

                // Reads the `FORMAPAGTO` children of the reply root. A child missing `CODIGO` or
                // `DESCRICAO` throws a null reference that ends in the catch.
                foreach(XmlNode n in xmlDoc.DocumentElement.SelectNodes("FORMAPAGTO"))
                {
                    dtFormaPgto.Rows.Add(new object[] {
                        n.SelectSingleNode("CODIGO").InnerText.Trim(),
                        n.SelectSingleNode("DESCRICAO").InnerText.Trim()
                    });
                }

                // A reply the service accepted but that lists no payment methods still counts as
                // failure here.
                if (dtFormaPgto.Rows.Count <= 0)
                {
                    clsFuncoes.Critica("Não foi possivel buscar as formas de pagamento para o convenio.");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel validar as formas de pagamento na nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends the card, CPF, transaction id, card password, optional amount and prescription
        /// items, then stores the receipt lines the reply returns in `CupomVinculado`.
        /// </summary>
        public bool FecharTransacao()
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();
                StringBuilder strCupomVinc = new StringBuilder();
                DataSet dsRegs = new DataSet();

                XmlDocument xmlDoc = new XmlDocument();
                FECHAR_TRANSACAO_PARAM objFecharTransacao = new FECHAR_TRANSACAO_PARAM();
                objFecharTransacao.CREDENCIADO.CODACESSO = strUsuario;
                objFecharTransacao.CREDENCIADO.SENHA = strSenha;
                objFecharTransacao.CARTAO = DadosNortadex.nr_cartao;
                objFecharTransacao.CPF = DadosNortadex.cpf_cgc.LimpaNumeros();
                objFecharTransacao.TRANSID = DadosNortadex.nr_transacao;
                objFecharTransacao.SENHA_CARTAO = SenhaCartao.Trim();

                // Amount and payment method are sent only for a positive value. Otherwise they
                // stay empty and are stripped from the XML.
                if (DadosNortadex.vlr_pgto > 0)
                {
                    objFecharTransacao.FORMAPAGTO = DadosNortadex.cd_frm_pgto.ToString();
                    // Converts to whole cents as text; for example 15.90 gives 1590, sent as
                    // "1590". `Math.Round` rounds midpoints to even, so 0.125 becomes 12, not 13.
                    objFecharTransacao.VALORAUT = Convert.ToInt64(Math.Round(DadosNortadex.vlr_pgto * 100)).ToString();
                }

                strSQL.Append(" SELECT pdv_vd_it.id_crm_cro, pdv_vd_it.uf_crm_cro, pdv_vd_it.crm_cro,");
                strSQL.Append("     pdv_vd_it.nr_receita, pdv_vd_it.dt_receita, pdv_vd_it.cd_barras");
                strSQL.Append(" FROM pdv_vd_it");
                strSQL.Append(" WHERE pdv_vd_it.cd_emp = " + DadosVenda.cd_emp.ToString());
                strSQL.Append(" AND pdv_vd_it.cd_filial = " + DadosVenda.cd_filial.ToString());
                strSQL.Append(" AND pdv_vd_it.cd_vd = " + DadosVenda.cd_vd.ToString());
                // Keeps only items whose prescription number is present and above zero, with null
                // counted as zero.
                strSQL.Append(" AND coalesce(pdv_vd_it.nr_receita,0) > 0");

                // If the query returns nothing or fails, no products are added, and the request is
                // still sent without `PRODUTOS`.
                if(Objetos.clsObjetos.CN.getReg(ref dsRegs, strSQL, 1))
                {
                    foreach (DataRow r in dsRegs.Tables[0].Rows)
                    {
                        PRODUTO objProduto = new PRODUTO();
                        objProduto.CODBARRAS = r["cd_barras"].ToString().Right(13);
                        objProduto.PRESCRITOR.TIPOPRESCRITOR = r["id_crm_cro"].ToString();
                        objProduto.PRESCRITOR.UFPRESCRITOR = r["uf_crm_cro"].ToString();
                        objProduto.PRESCRITOR.NUMPRESCRITOR = r["crm_cro"].ToString();
                        objProduto.PRESCRITOR.NUMRECEITA = r["nr_receita"].ToString();
                        objProduto.PRESCRITOR.DATARECEITA = r["dt_receita"].FormatarData("yyyy-MM-dd").ToString();

                        objFecharTransacao.PRODUTOS.Add(objProduto);
                    }
                }

                // When the reply lacks `CUPOMAUT`, `SelectSingleNode` returns null and the loop
                // throws. The catch then returns false although `EnviaWs` already succeeded.
                if (!EnviaWs(enumWsConvenio.MFecharTransacao, objFecharTransacao, ref xmlDoc)) return false;
                foreach (XmlNode n in xmlDoc.DocumentElement.SelectSingleNode("CUPOMAUT").SelectNodes("LINHA"))
                {
                    strCupomVinc.AppendLine(n.InnerText + " ");
                }

                CupomVinculado = strCupomVinc.ToString();
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel fechar a transação da venda Nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Uses the same card, CPF and transaction id as FecharTransacao, so DadosNortadex must
        /// still hold them.
        /// </summary>
        public bool ConfirmarTransacao()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                CONFIRMAR_TRANSACAO_PARAM objConfirmarTransacao = new CONFIRMAR_TRANSACAO_PARAM();
                objConfirmarTransacao.CREDENCIADO.CODACESSO = strUsuario;
                objConfirmarTransacao.CREDENCIADO.SENHA = strSenha;
                objConfirmarTransacao.CARTAO = DadosNortadex.nr_cartao;
                objConfirmarTransacao.CPF = DadosNortadex.cpf_cgc.LimpaNumeros();
                objConfirmarTransacao.TRANSID = DadosNortadex.nr_transacao;
                // The fiscal document is the sale's `nr_ecf` as text.
                objConfirmarTransacao.DOCFISCAL = DadosVenda.nr_ecf.ToString();
                if (!EnviaWs(enumWsConvenio.MConfirmarTransacao, objConfirmarTransacao, ref xmlDoc)) return false;
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel confirmar a transação da venda Nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        public bool CancelarTransacao()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                CANCELAR_TRANSACAO_PARAM objCancelarTransacao = new CANCELAR_TRANSACAO_PARAM();
                objCancelarTransacao.CREDENCIADO.CODACESSO = strUsuario;
                objCancelarTransacao.CREDENCIADO.SENHA = strSenha;
                objCancelarTransacao.TRANSID = DadosNortadex.nr_transacao;
                // The operator sent is a fixed value, not taken from the sale or the logged-in
                // user.
                objCancelarTransacao.OPERADOR = "IXLEDOR";
                if (!EnviaWs(enumWsConvenio.MCancelarTransacao, objCancelarTransacao, ref xmlDoc)) return false;
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel cancelar a transação da venda Nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Gets its result by serializing, logging, dispatching by enum and checking `STATUS`. It
        /// assigns the parsed reply to `xmlDoc` only on success; on any failure it shows a message
        /// and returns false, leaving `xmlDoc` untouched.
        /// </summary>
        private bool EnviaWs(enumWsConvenio eWsConvenio, object objXML, ref XmlDocument xmlDoc)
        {
            try
            {
                XmlDocument xmlEnv = new XmlDocument();
                XmlDocument xmlRes = new XmlDocument();
                string strXmlEnv = string.Empty;
                string strXmlRes = string.Empty;
                // One timestamp names both the request and the reply file so the pair matches. At
                // second resolution, two calls of the same operation within one second overwrite
                // the earlier files.
                DateTime dtNow = DateTime.Now;

                xmlEnv = GerarXML(objXML);
                strXmlEnv = xmlEnv.OuterXml;
                // The string to send is already captured, so masking the clone changes only the
                // copy written to disk.
                XmlDocument xmlEnvArquivo = (XmlDocument)xmlEnv.CloneNode(true);
                // The XPath matches `SENHA` at any depth, which covers `CREDENCIADO/SENHA`, and
                // `SENHA_CARTAO`.
                foreach (XmlNode n in xmlEnvArquivo.SelectNodes("//SENHA | //SENHA_CARTAO"))
                {
                    n.InnerText = "****";
                }
                xmlEnvArquivo.Save(Path.Combine(strPastaXml, eWsConvenio.ToString() + "_ENV_" + dtNow.FormatarData("HHmmss") + ".xml"));

                // There is no default branch. An enum value without a case leaves `strXmlRes`
                // empty, `LoadXml` throws, and the catch returns false.
                switch (eWsConvenio)
                {
                    case enumWsConvenio.MValidarFormasPagto:
                        clsFuncoes.LogSistema("Enviando requisicao para validar formas de pagamento...", false);
                        strXmlRes = wsConv.MValidarFormasPagto(strXmlEnv);
                        break;
                    case enumWsConvenio.MFecharTransacao:
                        clsFuncoes.LogSistema("Enviando requisicao para fechar transacao...", false);
                        strXmlRes = wsConv.MFecharTransacao(strXmlEnv);
                        break;
                    case enumWsConvenio.MConfirmarTransacao:
                        clsFuncoes.LogSistema("Enviando requisicao para confirmar transacao...", false);
                        strXmlRes = wsConv.MConfirmarTransacao(strXmlEnv);
                        break;
                    case enumWsConvenio.MCancelarTransacao:
                        clsFuncoes.LogSistema("Enviando requisicao para cancelar transacao...", false);
                        strXmlRes = wsConv.MCancelarTransacao(strXmlEnv);
                        break;
                }

                // The reply is saved as received, without the masking applied to the request.
                xmlRes.LoadXml(strXmlRes);
                xmlRes.Save(Path.Combine(strPastaXml, eWsConvenio.ToString() + "_RET_" + dtNow.FormatarData("HHmmss") + ".xml"));
                // Only a `STATUS` of exactly "1" after trimming counts as rejection. A missing
                // `STATUS` or any other value is treated as success. A rejection without `MSG`
                // throws and is reported by the generic message in the catch.
                if (xmlRes.DocumentElement.SelectSingleNode("STATUS") != null)
                {
                    if (xmlRes.DocumentElement.SelectSingleNode("STATUS").InnerText.Trim() == "1")
                    {
                        clsFuncoes.Critica("Não foi possivel realizar a comunicação com o WebService Nortadex. \n\nRetorno:\n" + xmlRes.DocumentElement.SelectSingleNode("MSG").InnerText);
                        return false;
                    }
                }

                xmlDoc = xmlRes;
                clsFuncoes.LogSistema("Requisicao envida com sucesso.", false);
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel enviar os dados para o WebService Nortadex. \nErro: " + ex.Message);
                clsFuncoes.LogSistema(string.Format("Pilha do Erro: {0}", ex), false);
                return false;
            }
        }

        /// <summary>
        /// Serializes any parameter object without namespace attributes or an XML declaration. It
        /// removes four self-closing elements, prepends an iso-8859-1 declaration and parses the
        /// text back into an `XmlDocument`.
        /// </summary>
        private XmlDocument GerarXML(object objeto)
        {
            string strXml = string.Empty;

            // The serializer is built from the runtime type, so the root element is the parameter
            // class name.
            XmlSerializer xmlSerializer = new XmlSerializer(objeto.GetType());

            // Criando os namespaces para retirar os atributos usados como filtros 
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            //Deixando o xml mais bonito
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.ASCII;
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;

            //Gerando o xml
            using (StringWriter stringWriter = new StringWriter())
            {
                //Usando o XmlWrite para ter mais acesso para controla o xml e o StringWrite na memória ao invés de físico no disco
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    xmlSerializer.Serialize(xmlWriter, objeto, ns);
                }

                //Salvando o xml
                strXml = stringWriter.ToString();
            }

            //Gambiarra pois o serializar traz as propeidades nulas somente como "abre e fecha" ou seja a propeidade fica sem valor, mas na consulta a receita médica quando está notação não consegue ler
            //pois acha que é um valor que a propriedade.
            strXml = strXml.Replace("<PRODUTOS />", "");
            // Only these four empty elements are dropped. Other empty strings, such as a blank
            // `CPF`, still go out as self-closing elements.
            strXml = strXml.Replace("<VALORAUT />", "");
            strXml = strXml.Replace("<FORMAPAGTO />", "");
            strXml = strXml.Replace("<SENHA_CARTAO />", "");

            // `LoadXml` parses from a string, so this declaration does not affect parsing. It does
            // appear in `OuterXml`, and `XmlDocument.Save` writes the log files in that encoding.
            strXml = @"<?xml version='1.0' encoding='iso-8859-1'?>" + strXml;

            XmlDocument doc = new XmlDocument();
            // Parsing also checks that the text is still well-formed after the replacements. A
            // failure throws into the caller's catch.
            doc.LoadXml(strXml);

            return doc;
        }

        /// <summary>
        /// Uses `Abort` rather than a graceful close, and nulls the field so a second `Dispose`
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            if (wsConv != null)
            {
                wsConv.Abort();
                wsConv = null;
            }
        }
    }
}
