/*
 * Wraps a SOAP convenio web service used at the sales terminal. Each public method fills a request
 * object with the stored access code and password plus sale or card data, then hands it to
 * EnviaWs. EnviaWs turns the object into XML with GerarXML and logs it with SalvarXML. It then
 * calls the matching client method, logs the reply the same way and lets ProcessarResposta judge
 * it from STATUS and MSG. The constructor fixes the endpoint, credentials and log folder for the
 * life of the instance, and sale-bound calls read DadosVenda, DadosNortadex and SenhaCartao, which
 * the caller must set first. ValidarProdutos can open a new transaction and write its id to the
 * database when the service rejects the current one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Nortadex
{
    #region Classe clsWsConvenioNortadex

    /// <summary>
    /// Calls go one request at a time through a single SOAP client. Each request and reply is saved
    /// under PecNortadex\dd-MM-yyyy with the passwords masked. Failures show a message and return
    /// false or null, and are not thrown to the caller.
    /// </summary>
    public class clsWsConvenioNortadex : IDisposable
    {
        /// <summary>
        /// Supplies the sale keys for FecharTransacao's item query and the fiscal document number
        /// in ConfirmarTransacao; left unset, those calls fail inside their try blocks with a null
        /// reference and return false.
        /// </summary>
        public PDV_VD DadosVenda { get; set; }
        /// <summary>
        /// Supplies card, CPF/CNPJ, transaction id, company id and the other-payment amount;
        /// ValidaFormasPgto, FecharTransacao, ConfirmarTransacao and CancelarTransacao all read it,
        /// so it must be set before them.
        /// </summary>
        public PDV_VD_NORTADEX DadosNortadex { get; set; }
        public Label lblMsg { get; set; }
        /// <summary>
        /// Output of FecharTransacao: the receipt lines from the reply, or an empty string when the
        /// service reports the transaction as already closed.
        /// </summary>
        public string CupomVinculado { get; set; }
        /// <summary>
        /// Trimmed in FecharTransacao, so a null value there makes that call fail and return false.
        /// </summary>
        public string SenhaCartao { get; set; }
        /// <summary>
        /// Set only when a base address is configured; otherwise it stays null while the client
        /// keeps its configured endpoint.
        /// </summary>
        public string UrlPecNortadex { get; set; }

        /// <summary>
        /// Credentials are copied once from clsParametros in the constructor, so a later change to
        /// the parameters does not reach an existing instance.
        /// </summary>
        string strUsuario = string.Empty;
        string strSenha = string.Empty;
        /// <summary>
        /// One client instance serves every call made through EnviaWs.
        /// </summary>
        private PDVNFCe.WsNortadex.wsconvenioSoapClient wsConv;
        /// <summary>
        /// Ends up as the per-day log folder where SalvarXML writes every request and reply file.
        /// </summary>
        string strPastaXml = string.Empty;
        
        public clsWsConvenioNortadex()
        {
            // SecurityProtocol is a static, process-wide setting, so this affects every connection
            // the application opens. Each public method sets it again before calling out, which
            // overwrites any value changed elsewhere in between.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            this.wsConv = new PDVNFCe.WsNortadex.wsconvenioSoapClient();

            // With no configured base address, the client keeps the endpoint from its
            // configuration and UrlPecNortadex stays null.
            if (clsParametros.WEB_SERVICE_PEC_NORTADEX.Length > 0)
            {
                // The fixed path is appended to the configured base as it is, so a base that
                // already ends with a slash gives a double slash in the address.
                string strUrl = $"{clsParametros.WEB_SERVICE_PEC_NORTADEX}/wpegaautor/wsconvenio.asmx";
                this.wsConv.Endpoint.Address = new System.ServiceModel.EndpointAddress(strUrl);
                UrlPecNortadex = strUrl;
            }

            this.strUsuario = clsParametros.CODIGO_ACESSO_PEC_NORTADEX;
            this.strSenha = clsParametros.SENHA_ACESSO_PEC_NORTADEX;

            // Relative to the process working directory rather than the executable's folder, so a
            // different start directory puts the logs elsewhere.
            this.strPastaXml = System.IO.Path.Combine(System.Environment.CurrentDirectory, "PecNortadex");
            if (!System.IO.Directory.Exists(this.strPastaXml))
                System.IO.Directory.CreateDirectory(this.strPastaXml);

            // The date is taken once here, so an instance that lives past midnight keeps writing
            // into the previous day's folder.
            this.strPastaXml = System.IO.Path.Combine(this.strPastaXml, DateTime.Now.FormatarData("dd-MM-yyyy"));
            if (!System.IO.Directory.Exists(this.strPastaXml))
                System.IO.Directory.CreateDirectory(this.strPastaXml);
        }

        #region Métodos da Classe
        
        /// <summary>
        /// Asks the service which payment methods the company in DadosNortadex.id_empresa accepts,
        /// and returns them as Codigo and Descricao rows. After a failed call the caller's table
        /// keeps its old content. After an empty reply it is already replaced by the new empty
        /// table, and false is returned.
        /// </summary>
        public bool ValidaFormasPgto(ref DataTable dtFormaPgto)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                PDVNFCe.Nortadex.VALIDAR_FORMASPAGTO_PARAM.VALIDAR_FORMASPAGTO_PARAM xml =
                    new PDVNFCe.Nortadex.VALIDAR_FORMASPAGTO_PARAM.VALIDAR_FORMASPAGTO_PARAM();
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;
                xml.EMPRES_ID = this.DadosNortadex.id_empresa.ToString();

                if (!EnviaWs(enumWsConvenio.MValidarFormasPagto, xml, ref xmlDoc)) return false;

                dtFormaPgto = new DataTable();
                dtFormaPgto.Columns.Add("Codigo", typeof(long));
                dtFormaPgto.Columns.Add("Descricao", typeof(string));

                // Each FORMAPAGTO child of the root yields one row. A missing CODIGO or DESCRICAO
                // throws, and so does a code the typed long column cannot convert; both end in the
                // catch below.
                foreach (XmlNode item in xmlDoc.DocumentElement.SelectNodes("FORMAPAGTO"))
                {
                    dtFormaPgto.Rows.Add(item.SelectSingleNode("CODIGO").InnerText.Trim(), item.SelectSingleNode("DESCRICAO").InnerText.Trim());
                }

                if (dtFormaPgto.Rows.Count <= 0)
                {
                    clsFuncoes.Critica("Não foi possivel buscar as formas de pagamento para o convenio.");
                    return false;
                }
                else return true;

            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel validar as formas de pagamento na nortadex. \nErro: "+ ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Closes the open transaction, sending card, digits-only CPF, transaction id, card
        /// password and prescriber data for each prescribed item. On success CupomVinculado holds
        /// the receipt text.
        /// </summary>
        public bool FecharTransacao()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                StringBuilder sb = new StringBuilder();
                var sbRetorno = new StringBuilder();
                DataSet ds = new DataSet();

                XmlDocument xmlDoc = new XmlDocument();

                PDVNFCe.Nortadex.FECHAR_TRANSACAO_PARAM.FECHAR_TRANSACAO_PARAM xml =
                    new PDVNFCe.Nortadex.FECHAR_TRANSACAO_PARAM.FECHAR_TRANSACAO_PARAM();
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;
                xml.CARTAO = this.DadosNortadex.nr_cartao;
                xml.CPF = this.DadosNortadex.cpf_cgc.LimpaNumeros();
                xml.TRANSID = this.DadosNortadex.nr_transacao;
                xml.SENHA_CARTAO = this.SenhaCartao.Trim();

                // The payment method and amount go out only when part of the sale is paid another
                // way. VALORAUT is in whole cents, so 12.34 is sent as "1234".
                if (this.DadosNortadex.vlr_pgto > 0)
                {
                    xml.FORMAPAGTO = this.DadosNortadex.cd_frm_pgto.ToString();
                    // Math.Round rounds midpoints to even, so 0.125 becomes 12.5 and is sent as
                    // "12", not "13".
                    xml.VALORAUT = Convert.ToInt64(Math.Round(this.DadosNortadex.vlr_pgto * 100)).ToString();
                }

                // Only items whose prescription number is above zero are sent, and coalesce treats
                // a null number as 0. If the query fails or finds nothing, PRODUTOS stays empty
                // and GerarXML strips the empty element.
                sb.Append(" SELECT pdv_vd_it.id_crm_cro, pdv_vd_it.uf_crm_cro, pdv_vd_it.crm_cro,");
                sb.Append("     pdv_vd_it.nr_receita, pdv_vd_it.dt_receita, pdv_vd_it.cd_barras");
                sb.Append(" FROM pdv_vd_it");
                sb.Append(" WHERE pdv_vd_it.cd_emp = " + this.DadosVenda.cd_emp.ToString());
                sb.Append(" AND pdv_vd_it.cd_filial = " + this.DadosVenda.cd_filial.ToString());
                sb.Append(" AND pdv_vd_it.cd_vd = " + this.DadosVenda.cd_vd.ToString());
                sb.Append(" AND coalesce(pdv_vd_it.nr_receita,0) > 0");

                if (clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        PDVNFCe.Nortadex.FECHAR_TRANSACAO_PARAM.PRODUTO p = new PDVNFCe.Nortadex.FECHAR_TRANSACAO_PARAM.PRODUTO();
                        p.CODBARRAS = item["cd_barras"].ToString().Right(13);
                        p.PRESCRITOR.TIPOPRESCRITOR = item["id_crm_cro"].ToString();
                        p.PRESCRITOR.UFPRESCRITOR = item["uf_crm_cro"].ToString();
                        p.PRESCRITOR.NUMPRESCRITOR = item["crm_cro"].ToString();
                        p.PRESCRITOR.NUMRECEITA = item["nr_receita"].ToString();
                        p.PRESCRITOR.DATARECEITA = item["dt_receita"].FormatarData("yyyy-MM-dd").ToString();
                        xml.PRODUTOS.Add(p);
                    }
                }

                if (!EnviaWs(enumWsConvenio.MFecharTransacao, xml, ref xmlDoc)) return false;

                // DocumentElement is null only when ProcessarResposta accepted the "ESTA TRANSAÇÃO
                // ESTÁ FECHADA" message without handing over the reply, leaving xmlDoc as the
                // empty document created above; no receipt is built then.
                if (xmlDoc.DocumentElement == null)
                {
                    this.CupomVinculado = "";
                    return true;
                }
                else
                {
                    //Cria string para envio de cupom vinculado
                    foreach (XmlNode item in xmlDoc.DocumentElement.SelectSingleNode("CUPOMAUT").SelectNodes("LINHA"))
                    {
                        sbRetorno.AppendLine(item.InnerText + " ");
                    }

                    this.CupomVinculado = sbRetorno.ToString();
                    return true;
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel fechar a transação da venda Nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The caller builds the whole request, credentials included, because nothing here fills it
        /// in. A status-1 reply for this method falls to the default branch of ProcessarResposta,
        /// which shows the message and gives false.
        /// </summary>
        public bool CancelarProdutosTransacaoConfirmada(CANCELAR_PRODTRANS_PARAM.CANCELAR_PRODTRANS_PARAM devolve)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                //Processa os dados na Nortadex
                if (!EnviaWs(enumWsConvenio.MCancelarProdTrans, devolve, ref xmlDoc)) return false;

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel devolver produtos da venda Nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Confirms the closed transaction with the sale's fiscal document number. A status-1 reply
        /// counts as success only when its message starts with "ESTA TRANSAÇÃO ESTÁ FECHADA"; any
        /// other status-1 message yields false without a screen message.
        /// </summary>
        public bool ConfirmarTransacao()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                CONFIRMAR_TRANSACAO_PARAM.CONFIRMAR_TRANSACAO_PARAM xml =
                    new CONFIRMAR_TRANSACAO_PARAM.CONFIRMAR_TRANSACAO_PARAM();
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;
                xml.CARTAO = this.DadosNortadex.nr_cartao;
                xml.CPF = this.DadosNortadex.cpf_cgc.LimpaNumeros();
                xml.TRANSID = this.DadosNortadex.nr_transacao;
                // Read from DadosVenda, so DadosVenda must be set as well as DadosNortadex.
                xml.DOCFISCAL = this.DadosVenda.nr_ecf.ToString();

                //Processa os dados na Nortadex
                if (!EnviaWs(enumWsConvenio.MConfirmarTransacao, xml, ref xmlDoc)) return false;

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel confirmar a transação da venda Nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the whole reply document on success and null on any failure; the caller reads
        /// the company list from it.
        /// </summary>
        public XmlDocument ListarEmpresas()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                LISTAR_EMPRESAS_PARAM.LISTAR_EMPRESAS_PARAM xml =
                    new LISTAR_EMPRESAS_PARAM.LISTAR_EMPRESAS_PARAM();
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;

                if (!EnviaWs(enumWsConvenio.MListarEmpresas, xml, ref xmlDoc)) return null;

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel listar empresas Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// This method does not reset the TLS setting itself; EnviaWs sets it before the call
        /// anyway.
        /// </summary>
        public XmlDocument ObterGruposProd()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                OBTER_GRUPOS_PROD_PARAM.OBTER_GRUPOS_PROD_PARAM xml =
                    new OBTER_GRUPOS_PROD_PARAM.OBTER_GRUPOS_PROD_PARAM();
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;

                if (!EnviaWs(enumWsConvenio.MObterGruposProd, xml, ref xmlDoc)) return null;

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel obter grupo de produtos Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Opens a transaction for the card and returns the reply, from which callers read TRANSID
        /// and STATUS, as ValidarProdutos does. A status-1 reply goes to the default branch of
        /// ProcessarResposta, so the message is shown and null comes back.
        /// </summary>
        public XmlDocument AbrirTransacao(string CARTAO, string CNPJ, string CPF, string NUM_BALCONISTA)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                ABRIR_TRANSACAO_PARAM.ABRIR_TRANSACAO_PARAM xml = new ABRIR_TRANSACAO_PARAM.ABRIR_TRANSACAO_PARAM();
                xml.CARTAO = CARTAO;
                xml.CNPJ = CNPJ;
                xml.CPF = CPF;
                xml.NUM_BALCONISTA = NUM_BALCONISTA;
                // Combines the configured operator with the PDV version in brackets; for example,
                // operator A and version B give "A [B]".
                xml.OPERADOR = $"{clsParametros.OPERADOR_PEC_NORTADEX} [{clsObjetos.strVersaoPDV}]";
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;

                if (!EnviaWs(enumWsConvenio.MAbrirTransacao, xml, ref xmlDoc)) return null;

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel abrir transação Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends the products for validation and returns the reply. When the service answers that
        /// the transaction is invalid, it opens a new one for the same card, stores the new id in
        /// PDV_VD_NORTADEX and validates again with that id.
        /// </summary>
        public XmlDocument ValidarProdutos(string CARTAO, string CPF, string IdTransacao, List<PDVNFCe.Nortadex.VALIDAR_PRODUTOS_PARAM.PRODUTO> PRODUTOS)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                VALIDAR_PRODUTOS_PARAM.VALIDAR_PRODUTOS_PARAM xml =
                    new VALIDAR_PRODUTOS_PARAM.VALIDAR_PRODUTOS_PARAM();
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;
                xml.CARTAO = CARTAO;
                xml.CPF = CPF;
                xml.TRANSID = IdTransacao;
                xml.PRODUTOS = PRODUTOS;

                if (!EnviaWs(enumWsConvenio.MValidarProdutos, xml, ref xmlDoc)) return null;

                if (xmlDoc.DocumentElement.SelectSingleNode("MSG") != null)
                {
                    if (xmlDoc.DocumentElement.SelectSingleNode("MSG").InnerText.ToUpper().Contains("TRANSAÇÃO INVÁLIDA"))
                    {
                        xmlDoc = new XmlDocument();
                        // The new transaction uses the branch CNPJ digits, an empty CPF and the
                        // logged-in user code as counter clerk, whatever CPF this method was
                        // given.
                        xmlDoc = this.AbrirTransacao(CARTAO, clsObjetos.Filial.cgc.LimpaNumeros(), "", MovimentoCaixa.lngCdUsu.ToString());

                        if (xmlDoc != null)
                        {
                            XmlNode xmlNode = xmlDoc.SelectSingleNode("ABRIR_TRANSACAO_RET");
                            string strIdTransacao = xmlNode.SelectSingleNode("TRANSID").InnerText.Trim();
                            string strStatus = xmlNode.SelectSingleNode("STATUS").InnerText.Trim();

                            // When the reopen fails or returns no id, the method falls through and
                            // returns the reopen reply instead of a validation reply.
                            // ValidarProdutosVenda rejects that reply because its root is not
                            // VALIDAR_PRODUTOS_RET.
                            if (strStatus == "0" && strIdTransacao != "")
                            {
                                // The row is chosen by the current sale's global keys, not by the
                                // card passed in. Single quotes in the id are doubled to keep the
                                // SQL literal intact.
                                string strSqlTransacao = "UPDATE PDV_VD_NORTADEX SET NR_TRANSACAO = '" + strIdTransacao.Replace("'", "''") + "' WHERE  cd_emp = " + clsObjetos.intCdEmp.ToString();
                                strSqlTransacao = strSqlTransacao + " and cd_filial = " + clsObjetos.intCdFilial.ToString() + " and cd_vd = " + PersistenciaDB.Venda.lngCdVd.ToString();

                                if (clsObjetos.CN.ExecutaSQL(strSqlTransacao))
                                {
                                    // The retry goes through this same method, so another
                                    // invalid-transaction reply repeats the reopen.
                                    return ValidarProdutos(CARTAO, CPF, strIdTransacao, PRODUTOS);
                                }
                            }
                        }
                    }
                }

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel validar produtos no Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Valida os itens da venda atual na transação aberta e grava em PDV_VD_NORTADEX.vlr_aut a soma
        /// dos valores líquidos dos produtos aceitos (preços enviados em centavos).
        /// </summary>
        public bool ValidarProdutosVenda()
        {
            // The keys come from the current sale globals, and getReg fills the rest of the row,
            // which supplies card, CPF and transaction id.
            var nortadex = new PDV_VD_NORTADEX { cd_emp = clsObjetos.intCdEmp, cd_filial = clsObjetos.intCdFilial, cd_vd = PersistenciaDB.Venda.lngCdVd };
            DataSet ds = new DataSet();
            StringBuilder sb = new StringBuilder(" SELECT cd_barras, ds_prod_vd, qt_it, vlr_it, vlr_liq_it FROM pdv_vd_it");
            sb.Append(" WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd = @cd_vd AND st_it = @st_it ORDER BY cd_it");
            // Only items in normal state are sent, in item order. If either read fails, the method
            // returns false without calling the service.
            if (!clsObjetos.CN.getReg(ref nortadex, 1, "") || !clsObjetos.CN.getReg(ref ds, sb, new[] { new Npgsql.NpgsqlParameter("cd_emp", nortadex.cd_emp),
                new Npgsql.NpgsqlParameter("cd_filial", nortadex.cd_filial), new Npgsql.NpgsqlParameter("cd_vd", nortadex.cd_vd),
                new Npgsql.NpgsqlParameter("st_it", (int)enumStProdVd.stNormal) }, 1))
                return false;

            // Prices go in cents, rounded. With vlr_it 4.99 the gross price is "499"; a net line
            // total of 10.00 over qt_it 3 gives 333.33, sent as "333".
            var produtos = ds.Tables[0].Rows.Cast<DataRow>().Select(item => new VALIDAR_PRODUTOS_PARAM.PRODUTO
            {
                CODBARRAS = item["cd_barras"].ToString().Right(13),
                DESCRICAO = item["ds_prod_vd"].ToString(),
                QTDE = item["qt_it"].ToInt32().ToString(),
                PRCUNITBRU = Math.Round(item["vlr_it"].ToDouble() * 100).ToString(),
                PRCUNITLIQ = Math.Round(item["vlr_liq_it"].ToDouble() / item["qt_it"].ToDouble() * 100).ToString()
            }).ToList();
            // The result can be null, a reopen reply or a validation reply; only a validation
            // reply passes the root-name check below.
            XmlDocument xmlDoc = ValidarProdutos(nortadex.nr_cartao, nortadex.cpf_cgc.LimpaNumeros(), nortadex.nr_transacao, produtos);
            if (xmlDoc?.DocumentElement?.Name != "VALIDAR_PRODUTOS_RET")
                return false;

            // Unlike the other public methods, nothing here catches exceptions, so a
            // deserialization or database error reaches the caller.
            var retorno = (RetornoProdutosNortadex.RetornoProdutosNortadex)new XmlSerializer(typeof(RetornoProdutosNortadex.RetornoProdutosNortadex)).Deserialize(new XmlNodeReader(xmlDoc.DocumentElement));
            // Relida: a validação pode ter trocado a transação (TRANSAÇÃO INVÁLIDA).
            if (!clsObjetos.CN.getReg(ref nortadex, 1, ""))
                return false;
            // When no product has StatusProduto 0, the sum is 0 and vlr_aut is saved as 0.
            nortadex.vlr_aut = retorno.Produtos.Where(p => p.StatusProduto == 0).Sum(p => p.ValorLiquido);
            return clsObjetos.CN.UpdateClass<PDV_VD_NORTADEX>(nortadex);
        }

        /// <summary>
        /// A status-1 reply is logged and counts as success, but the reply is not handed over. The
        /// caller then gets the empty document created above, whose DocumentElement is null.
        /// </summary>
        public XmlDocument ConsultaPecPbmsConvenio(string cartao)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                ConsultarPecPbmsConveniadoParam.ConsultarPecPbmsConveniadoParam xml = new ConsultarPecPbmsConveniadoParam.ConsultarPecPbmsConveniadoParam();
                xml.Credenciado.CodAcesso = this.strUsuario;
                xml.Credenciado.Senha = this.strSenha;
                xml.Cartao = cartao;

                if (!EnviaWs(enumWsConvenio.MConsultarPECPBMsConveniado, xml, ref xmlDoc))
                {
                    return null;
                }

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel consultar dados de Pec PBMS no Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Follows the same pattern with a fixed Operador value. Status-1 replies are logged and
        /// give back an empty document rather than null.
        /// </summary>
        public XmlDocument ObterFidelizaMais(string cartao)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                ObterFidelizaMaisParam.ObterFidelizaMaisParam xml = new ObterFidelizaMaisParam.ObterFidelizaMaisParam();
                xml.Credenciado.CodAcesso = this.strUsuario;
                xml.Credenciado.Senha = this.strSenha;
                xml.Operador = "VARNOK";
                xml.Cartao = cartao;

                if (!EnviaWs(enumWsConvenio.MObterFidelizaMais, xml, ref xmlDoc))
                {
                    return null;
                }

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel consultar dados de Pec PBMS no Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Searches cards by name text within one company id. A status-1 reply with the
        /// consent-pending message returns null; any other status-1 message is logged and an empty
        /// document is returned.
        /// </summary>
        public XmlDocument ConsultarCartoes(string TextoBusca, string EmpresaId)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                CONSULTAR_CARTOES_PARAM.CONSULTAR_CARTOES_PARAM xml =
                    new CONSULTAR_CARTOES_PARAM.CONSULTAR_CARTOES_PARAM();
                xml.NOME_CARTAO = TextoBusca;
                xml.EMPRES_ID = EmpresaId;
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;

                if (!EnviaWs(enumWsConvenio.MConsultarCartoes, xml, ref xmlDoc)) return null;

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel listar empresas Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A status-1 reply follows the same rules as ConsultarCartoes: the consent-pending message
        /// gives null, and any other message gives back an empty document.
        /// </summary>
        public XmlDocument ConsultarCartao(string cartao, string cpf)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                CONSULTAR_CARTAO_PARAM.CONSULTAR_CARTAO_PARAM xml = new CONSULTAR_CARTAO_PARAM.CONSULTAR_CARTAO_PARAM();

                xml.CARTAO = cartao;
                xml.CPF = cpf;
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;

                if (!EnviaWs(enumWsConvenio.MConsultarCartao, xml, ref xmlDoc)) return null;

                return xmlDoc;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel consultar cartão Nortadex. \nErro: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Cancels the transaction in DadosNortadex.nr_transacao. A status-1 reply containing
        /// "TRANSAÇÃO INVÁLIDA" still returns true; any other status-1 message shows "Retorno não
        /// previsto" and returns false.
        /// </summary>
        public bool CancelarTransacao()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                CANCELAR_TRANSACAO_PARAM.CANCELAR_TRANSACAO_PARAM xml = 
                    new CANCELAR_TRANSACAO_PARAM.CANCELAR_TRANSACAO_PARAM();
                xml.CREDENCIADO.CODACESSO = this.strUsuario;
                xml.CREDENCIADO.SENHA = this.strSenha;
                xml.TRANSID = this.DadosNortadex.nr_transacao;
                xml.OPERADOR = $"{clsParametros.OPERADOR_PEC_NORTADEX} [{clsObjetos.strVersaoPDV}]";

                if (!EnviaWs(enumWsConvenio.MCancelarTransacao, xml, ref xmlDoc)) return false;

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possivel cancelar a transação da venda Nortadex. \nErro: " + ex.Message);
                return false;
            }
        }

        #endregion

        #region Método Genéricos
        /// <summary>
        /// Each member is both the key EnviaWs maps to a client method and the prefix of the log
        /// file names, so renaming a member changes those names.
        /// </summary>
        private enum enumWsConvenio
        {
            MValidarFormasPagto,
            MFecharTransacao,
            MConfirmarTransacao,
            MCancelarTransacao,
            MCancelarProdTrans,
            MListarEmpresas,
            MConsultarCartoes,
            MConsultarCartao,
            MAbrirTransacao,
            MValidarProdutos,
            MObterGruposProd,
            MConsultarPECPBMsConveniado,
            MObterFidelizaMais
        }

        /// <summary>
        /// The same timestamp is passed to both SalvarXML calls, so the request and reply files
        /// differ only by ENV or RET. Any exception, including a reply that is not XML, shows a
        /// message, logs the stack and returns false.
        /// </summary>
        private bool EnviaWs(enumWsConvenio eWsConvenio, object objXML, ref XmlDocument xmlDoc)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            try
            {
                var dtAtual = DateTime.Now;

                var xml = this.GerarXML(objXML);
                // The string to send is taken before logging, so the masking in SalvarXML never
                // touches what goes out.
                var xmlEnvio = xml.OuterXml;

                this.SalvarXML(xml, eWsConvenio, dtAtual, "ENV");

                // Built on every call; a member left out of this map produces a log entry and
                // false instead of an exception.
                var metodos = new Dictionary<enumWsConvenio, Func<string, string>>
                {
                    { enumWsConvenio.MValidarFormasPagto, this.wsConv.MValidarFormasPagto },
                    { enumWsConvenio.MFecharTransacao, this.wsConv.MFecharTransacao },
                    { enumWsConvenio.MConfirmarTransacao, this.wsConv.MConfirmarTransacao },
                    { enumWsConvenio.MCancelarTransacao, this.wsConv.MCancelarTransacao },
                    { enumWsConvenio.MCancelarProdTrans, this.wsConv.MCancelarProdTrans },
                    { enumWsConvenio.MListarEmpresas, this.wsConv.MListarEmpresas },
                    { enumWsConvenio.MConsultarCartoes, this.wsConv.MConsultarCartoes },
                    { enumWsConvenio.MConsultarCartao, this.wsConv.MConsultarCartao },
                    { enumWsConvenio.MAbrirTransacao, this.wsConv.MAbrirTransacao },
                    { enumWsConvenio.MValidarProdutos, this.wsConv.MValidarProdutos },
                    { enumWsConvenio.MObterGruposProd, this.wsConv.MObterGruposProd },
                    { enumWsConvenio.MConsultarPECPBMsConveniado, this.wsConv.MConsultarPecPbmsConveniado },
                    { enumWsConvenio.MObterFidelizaMais, this.wsConv.MObterFidelizaMais }
                };

                if (!metodos.TryGetValue(eWsConvenio, out Func<string, string> metodo))
                {
                    clsFuncoes.LogSistema("Metódo da api não mapeado para utilização.", false, false);
                    return false;
                }

                clsFuncoes.LogSistema($"Enviando requisição para {eWsConvenio}...", false, false);
                var rec = metodo(xmlEnvio);

                var xmlRet = new XmlDocument();
                // LoadXml throws on an empty or non-XML reply, which ends in the catch below.
                xmlRet.LoadXml(rec);
                this.SalvarXML(xmlRet, eWsConvenio, dtAtual, "RET");

                return this.ProcessarResposta(eWsConvenio, xmlRet, ref xmlDoc);
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Não foi possível enviar os dados. Erro: " + ex.Message);
                clsFuncoes.LogSistema($"Pilha do Erro: {ex}", false, false);
                return false;
            }
        }

        /// <summary>
        /// Writes a copy with SENHA, SENHA_CARTAO and Senha masked at any depth; the names match
        /// case-sensitively. The file name has second resolution, for example
        /// MFecharTransacao_ENV_143005.xml at 14:30:05, so two calls to the same method within one
        /// second overwrite the earlier files.
        /// </summary>
        private void SalvarXML(XmlDocument xml, enumWsConvenio eWsConvenio, DateTime dtAtual, string tipo)
        {
            var data = dtAtual.FormatarData("HHmmss");
            var arqXml = Path.Combine(this.strPastaXml, $"{eWsConvenio}_{tipo}_{data}.xml");
            // Cloning keeps the masking out of the reply document that goes on to
            // ProcessarResposta and the callers.
            var xmlLog = (XmlDocument)xml.CloneNode(true);
            foreach (XmlNode node in xmlLog.SelectNodes("//SENHA | //SENHA_CARTAO | //Senha"))
                node.InnerText = "***";
            xmlLog.Save(arqXml);
        }

        /// <summary>
        /// STATUS "1" marks a message reply that is judged per method; any other value, or a
        /// missing STATUS, hands the reply over as success. A true result does not always mean
        /// xmlDoc was set, so callers may still hold their empty document.
        /// </summary>
        private bool ProcessarResposta(enumWsConvenio eWsConvenio, XmlDocument xmlRet, ref XmlDocument xmlDoc)
        {
            string status = xmlRet.DocumentElement.SelectSingleNode("STATUS")?.InnerText.Trim();
            if (status == "1")
            {
                // MSG may be missing, which gives null; the Contains and StartsWith calls below
                // then throw, and EnviaWs catches the exception.
                string msg = xmlRet.DocumentElement.SelectSingleNode("MSG")?.InnerText;
                clsFuncoes.LogSistema($"Retorno: {msg}", false, false);

                switch (eWsConvenio)
                {
                    case enumWsConvenio.MFecharTransacao:
                        // A consent-pending message stops the close with a screen message. An
                        // already-closed message succeeds without a reply document, and any other
                        // message falls through to return the reply.
                        if (msg.Contains("LGPD: Termo não aceito / Pendente"))
                        {
                            clsFuncoes.Critica("Não foi possível fechar a transação. Termo de consentimento LGPD não aceito.\n\rEntre em contato com o departamento de convênio Nortadex.");
                            return false;
                        }
                        else if (msg.ToUpper().StartsWith("ESTA TRANSAÇÃO ESTÁ FECHADA")) return true;
                        break;
                    case enumWsConvenio.MConfirmarTransacao:
                        return msg.ToUpper().StartsWith("ESTA TRANSAÇÃO ESTÁ FECHADA");
                    case enumWsConvenio.MCancelarTransacao:
                    // For ValidarProdutos every status-1 reply reaches the caller, which inspects
                    // MSG itself.
                    case enumWsConvenio.MValidarProdutos:
                        if (msg.ToUpper().Contains("TRANSAÇÃO INVÁLIDA"))
                        {
                            xmlDoc = xmlRet;
                            return true;
                        }
                        if (eWsConvenio == enumWsConvenio.MCancelarTransacao)
                        {
                            clsFuncoes.Critica($"Retorno não previsto: {msg}");
                            return false;
                        }
                        break;
                    // A consent-pending message is only logged and fails. Any other message is
                    // logged and succeeds with xmlDoc left untouched.
                    case enumWsConvenio.MConsultarCartao:
                        if (msg.Contains("LGPD: Termo não aceito / Pendente"))
                        {
                            clsFuncoes.LogSistema($"LGPD: {msg}", false, false);
                            return false;
                        }

                        clsFuncoes.LogSistema(msg, false, false);

                        return true;
                    case enumWsConvenio.MConsultarCartoes:
                        if (msg.Contains("LGPD: Termo não aceito / Pendente"))
                        {
                            clsFuncoes.LogSistema($"LGPD: {msg}", false, false);
                            return false;
                        }

                        clsFuncoes.LogSistema(msg, false, false);

                        return true;
                    case enumWsConvenio.MConsultarPECPBMsConveniado:
                    case enumWsConvenio.MObterFidelizaMais:
                        clsFuncoes.LogSistema(msg, false, false);
                        return true;
                    // Reached by ValidarFormasPagto, CancelarProdTrans, ListarEmpresas,
                    // AbrirTransacao and ObterGruposProd.
                    default:
                        clsFuncoes.Critica($"Retorno não previsto: {msg}");
                        return false;
                }
            }

            xmlDoc = xmlRet;
            return true;
        }

        /// <summary>
        /// Serializes the request object without namespace declarations, removes some empty
        /// elements and prefixes an iso-8859-1 declaration.
        /// </summary>
        private XmlDocument GerarXML(object objeto)
        {
            string strXML = string.Empty;
            var serializer = new XmlSerializer(objeto.GetType());
            var nss = new XmlSerializerNamespaces();
            nss.Add("", "");

            var config = new XmlWriterSettings();
            // An XmlWriter over a StringWriter takes its encoding from the writer, so the ASCII
            // setting does not change the text. The declaration is omitted here; the one added
            // below is what goes out.
            config.Encoding = Encoding.ASCII;
            config.Indent = true;
            config.OmitXmlDeclaration = true;

            using (StringWriter oSW = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(oSW, config))
                {
                    serializer.Serialize(writer, objeto, nss);
                }

                strXML = oSW.ToString();
            }

            // Only the exact self-closing form is removed, so these optional elements are left out
            // of the request when empty; the same element with content or attributes stays.
            strXML = strXML.Replace("<PRODUTOS />", "");
            strXML = strXML.Replace("<VALORAUT />", "");
            strXML = strXML.Replace("<FORMAPAGTO />", "");
            strXML = strXML.Replace("<SENHA_CARTAO />", "");

            // LoadXml parses from a string, so the encoding named here does not affect parsing; it
            // stays in OuterXml, which is the text sent.
            strXML = "<?xml version='1.0' encoding='iso-8859-1'?>" + strXML;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(strXML);

            return xmlDoc;
        }

        #endregion

        #region IDisposable Support
        /// <summary>
        /// Disposing does no cleanup beyond suppressing finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
    }
    #endregion
}
