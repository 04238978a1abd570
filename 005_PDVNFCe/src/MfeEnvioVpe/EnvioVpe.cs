/*
 * Runs a background loop that finds card payments of this register's sales not yet reported to the
 * MFE Integrador, sends each one, and records the reply on the card row. The MFE side is driven
 * through files: a command XML is copied into the configured input folder and the reply is the
 * file that later appears in the output folder. Every exchange clears both folders first, so the
 * code assumes one exchange in flight at a time. POS rows request a payment and then query its
 * status; TEF rows request a payment and then send the status with the TEF data. The codes
 * returned decide whether the row is marked confirmed or left pending.
 */
namespace PDVNFCe.MfeEnvioVpe 
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    using PDVNFCe.Conexao;
    using PDVNFCe.Objetos;
    using PDVNFCe.Basicos;
    using PDVNFCe.MfeEnvioVpe;

    /// <summary>
    /// Holds one database connection and a per-pass row limit; ThreadVpeMFE is the entry point and
    /// all other methods are helpers it reaches directly or through each other.
    /// </summary>
    public class EnvioVpe
    {
        /// <summary>
        /// Used as the SQL LIMIT for each pass; with the default 0 the query admits no rows, so the
        /// caller has to set it before starting the thread.
        /// </summary>
        public int qtdItensEnvioVpe = 0;
        /// <summary>
        /// Used for both reads in ThreadVpeMFE and the transactional update in
        /// GravarDadosPagamentoMfe.
        /// </summary>
        private clsDBConexao _CnDB;

        /// <summary>
        /// The connection is kept for the life of the object and is never opened or closed here.
        /// </summary>
        public EnvioVpe(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
        }

        /// <summary>
        /// Never returns: each pass reads the terminal setup, sends up to qtdItensEnvioVpe unsent
        /// card rows, then sleeps 100 seconds (Thread.Sleep takes milliseconds, so 100000 ms). An
        /// exception ends only the current pass; the catch logs it and the loop starts again
        /// without that long sleep.
        /// </summary>
        public void ThreadVpeMFE() 
        {
            while (true)
            {
                try
                {
                    StringBuilder selectFields = new StringBuilder();
                    StringBuilder sSql = new StringBuilder();
                    DataSet dsFields = new DataSet();
                    DataSet ds = new DataSet();

                    var codAutorizacao = "0";
                    var codPagamento = "0";


                    string idPagamentoMfe = string.Empty;
                    string bandeira = string.Empty;
                    string serialPOS = string.Empty;
                    string msgRetornoVpeMFE = string.Empty;
                    string responseSolicitacaoPagamento = string.Empty;
                    string[] ReturnResquestPayment;

                    // Reads the POS terminal setup for this company, branch and register; its
                    // first row supplies the keys, serial, codest and merchanid for every payment
                    // in the pass.
                    sSql.Clear();
                    sSql.Append(" SELECT cd_emp, id_pos, cd_filial, cd_cx, chaverequisicaopos, chavevalidadorpos,");
                    sSql.Append("serialpos, terminal_pos_disponivel,codest, merchanid");
                    sSql.Append(" FROM pdv_cx_terminal_pos ");
                    sSql.Append(" WHERE  cd_emp = " + clsObjetos.intCdEmp);
                    sSql.Append(" AND  cd_filial = " + clsObjetos.intCdFilial);
                    sSql.Append(" AND  cd_cx = " + clsObjetos.intNrCaixa);

                    clsFuncoes.Pausa(8);

                    // A missing setup only writes a log entry; the pass carries on and still reads
                    // the first setup row for each payment, so an exception there ends the pass in
                    // the catch below.
                    if (!_CnDB.getReg(ref dsFields, sSql, 0))
                    {
                        clsFuncoes.LogVpeMFE("Não foram encontradas as configurações do caixa e do terminal pos.");
                    }

                    // Selects this register's card rows whose pendencia_envio_mfe is null or zero;
                    // the numeric filters on trn_pos, tp_adm and st_transacao narrow which rows
                    // count as payments to send.
                    selectFields.Append(" SELECT tef.pendencia_envio_mfe, tef.cod_rede, tef.nr_autorizacao, tef.cod_modalidade,");
                    selectFields.Append(" tef.vl_cartao, tef.trn_pos,tef.gerenciador_tef,");
                    selectFields.Append(" tef.ds_bandeira,tef.cd_trn_tef,tef.qt_parc,tef.nsu_tef,tef.idpgto_mfe,tef.id_terminal_pos,tef.cd_vd,vd.nr_ecf ");
                    selectFields.Append(" FROM pdv_vd_tef tef ");
                    selectFields.Append(" INNER JOIN pdv_vd vd on ");
                    selectFields.Append(" tef.cd_emp = " + clsObjetos.intCdEmp);
                    selectFields.Append(" AND tef.cd_filial =  " + clsObjetos.intCdFilial);
                    selectFields.Append(" AND tef.cd_vd = vd.cd_vd ");
                    selectFields.Append(" WHERE tef.trn_pos < 2 ");
                    selectFields.Append(" AND tef.tp_adm <> 6 AND tef.st_transacao <> 2 ");
                    selectFields.Append(" AND vd.cd_cx = " + clsObjetos.intNrCaixa);
                    // The limit is appended as text, so qtdItensEnvioVpe caps the rows handled per
                    // pass.
                    selectFields.Append(" AND (COALESCE(tef.pendencia_envio_mfe,0)) = 0 limit " + qtdItensEnvioVpe);

                    // Both folders are cleared before any command so a leftover reply cannot be
                    // read as the answer to the first payment.
                    DeletarXmlOutput(clsObjetos.FoldeInputMFe.ToString());
                    DeletarXmlOutput(clsObjetos.FoldeOutputMFe.ToString());

                    clsFuncoes.Pausa(8);

                    if (_CnDB.getReg(ref ds, selectFields, 0))
                    {
                        foreach (DataRow item in ds.Tables[0].Rows)
                        {
                            // Reset per row so a code or message from the previous card never
                            // carries over into this row's update.
                            msgRetornoVpeMFE = string.Empty;
                            codAutorizacao = "0";
                            codPagamento = "0";

                            var Modalidade = item["cod_modalidade"].ToString().Trim().Left(2);
                            var Adquirente = item["ds_bandeira"].ToString().Trim().ToLower();
                            // The POS serial is sent only when the row names a terminal and is a
                            // POS transaction; otherwise the text TEF is sent. For example a POS
                            // row with id_terminal_pos 0 still goes out as TEF.
                            string MetodoEnvio = ((item["id_terminal_pos"].ToInt32() > 0) && item["trn_pos"].ToInt32() == enumCartaoTipo.POS.GetHashCode()) ? dsFields.Tables[0].Rows[0]["serialpos"].ToString() : "TEF";

                            //EnvioPagamento
                            //pagamento via POS
                            if (item["trn_pos"].ToInt32() == enumCartaoTipo.POS.GetHashCode())
                            {
                                // The amount is formatted with two decimals and the invariant
                                // culture, so 12.5 becomes 12.50 with a dot whatever the machine's
                                // locale.
                                responseSolicitacaoPagamento = SolicitaPagamentoMfe(item["nr_ecf"].ToString(), dsFields.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), dsFields.Tables[0].Rows[0]["chaverequisicaopos"].ToString(), MetodoEnvio, dsFields.Tables[0].Rows[0]["codest"].ToString().Trim(), dsFields.Tables[0].Rows[0]["merchanid"].ToString().Trim(), item["vl_cartao"].ToDouble().ToString("F2", System.Globalization.CultureInfo.InvariantCulture));

                                if (!string.IsNullOrEmpty(responseSolicitacaoPagamento))
                                {
                                    // SolicitaPagamentoMfe returns either an empty string or
                                    // exactly id|message, so index 1 exists whenever this branch
                                    // runs.
                                    ReturnResquestPayment = responseSolicitacaoPagamento.Split('|');
                                    responseSolicitacaoPagamento = ReturnResquestPayment[0].ToString();
                                    msgRetornoVpeMFE = ReturnResquestPayment[1].ToString();
                                }

                                // A positive id means the Integrador accepted the request; its
                                // status is then queried, filling codAutorizacao, codPagamento and
                                // idPagamentoMfe.
                                if (responseSolicitacaoPagamento.ToInt32() > 0)
                                {
                                    clsFuncoes.LogVpeMFE($"Id pagamento: {responseSolicitacaoPagamento}");
                                    StatusPagamento(item["nr_ecf"].ToString(), dsFields.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), responseSolicitacaoPagamento, ref codAutorizacao, ref codPagamento, ref idPagamentoMfe);
                                }

                                if (responseSolicitacaoPagamento.ToInt32() == 0)
                                {
                                    clsFuncoes.LogVpeMFE("Não foi retornado ID POS do MFE para prosseguir com envio Pagamento.");
                                }
                            }
                            else //pagamento via TEF
                            {
                                responseSolicitacaoPagamento = SolicitaPagamentoMfe(item["nr_ecf"].ToString(), dsFields.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), dsFields.Tables[0].Rows[0]["chaverequisicaopos"].ToString(), MetodoEnvio, dsFields.Tables[0].Rows[0]["codest"].ToString().Trim(), dsFields.Tables[0].Rows[0]["merchanid"].ToString().Trim(), item["vl_cartao"].ToDouble().ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                                if (!string.IsNullOrEmpty(responseSolicitacaoPagamento))
                                {
                                    ReturnResquestPayment = responseSolicitacaoPagamento.Split('|');
                                    responseSolicitacaoPagamento = ReturnResquestPayment[0].ToString();
                                    msgRetornoVpeMFE = ReturnResquestPayment[1].ToString();
                                }

                                if (responseSolicitacaoPagamento.ToInt32() > 0)
                                {
                                    clsFuncoes.LogVpeMFE($"Id pagamento: {responseSolicitacaoPagamento}");
                                    StatusPagamento(item["nr_ecf"].ToString(), dsFields.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), responseSolicitacaoPagamento, ref codAutorizacao, ref codPagamento, ref idPagamentoMfe);
                                }

                                if (responseSolicitacaoPagamento.ToInt32() == 0)
                                {
                                    clsFuncoes.LogVpeMFE("Não foi retornado ID TEF do MFE para prosseguir com envio Pagamento.");
                                }
                            }

                            // Continues when this pass got an id or the row already holds one from
                            // an earlier pass.
                            if (responseSolicitacaoPagamento.Length > 0 || item["idpgto_mfe"].ToInt32() > 0)
                            {
                                if (item["trn_pos"].ToInt32() == enumCartaoTipo.POS.GetHashCode())
                                {
                                    // For POS the id stored on the row takes precedence over the
                                    // one just returned, so status is queried for the original
                                    // payment.
                                    if (item["idpgto_mfe"].ToInt32() > 0)
                                    {
                                        responseSolicitacaoPagamento = item["idpgto_mfe"].ToString();
                                    }
                                    else
                                    {
                                        responseSolicitacaoPagamento = responseSolicitacaoPagamento;
                                    }
                                    StatusPagamento(item["nr_ecf"].ToString(), dsFields.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), responseSolicitacaoPagamento, ref codAutorizacao, ref codPagamento, ref idPagamentoMfe);
                                }
                                else
                                {
                                    // TEF rows send the authorisation, installments, NSU and
                                    // amount from the row together with the id returned in this
                                    // pass, and get the codes back through the ref arguments.
                                    EnviaStatusPagamento(item["nr_ecf"].ToString(), dsFields.Tables[0].Rows[0]["chavevalidadorpos"].ToString(), item["nr_autorizacao"].ToString(), item["qt_parc"].ToString(), item["nsu_tef"].ToString(), item["vl_cartao"].ToString(), responseSolicitacaoPagamento, item["ds_bandeira"].ToString().Trim().ToLower(), ref codAutorizacao, ref codPagamento);
                                    codAutorizacao = codAutorizacao;
                                    codPagamento = codPagamento;
                                }
                            }
                            else
                            {
                                clsFuncoes.LogVpeMFE("Não foi retornado ID TEF/POS do MFE para prosseguir validação pagamento!");
                            }

                            // The row is saved even when no id came back; empty or zero codes then
                            // leave it marked pending.
                            clsFuncoes.Pausa(8);

                            // An update failure throws here, which abandons the remaining rows of
                            // this pass and is logged by the loop's catch.
                            GravarDadosPagamentoMfe(responseSolicitacaoPagamento, codAutorizacao, codPagamento, item["trn_pos"].ToInt32(), item["cd_vd"].ToLong(), msgRetornoVpeMFE, item["cd_trn_tef"].ToLong());

                            // Cleared after each row so the next card starts with empty folders.
                            DeletarXmlOutput(clsObjetos.FoldeInputMFe.ToString());
                            DeletarXmlOutput(clsObjetos.FoldeOutputMFe.ToString());
                        }
                    }                   

                    // 100 seconds between passes.
                    Thread.Sleep(100000);
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogVpeMFE("Erro ao executar ThreadVpeMFE: " + ex.Message);
                }
            }
        }


        /// <summary>
        /// The caminho argument is the only folder cleared; both folder settings must be filled in,
        /// and if either is empty the method logs and clears nothing.
        /// </summary>
        private void DeletarXmlOutput(string caminho = "")
        {
            if (string.IsNullOrEmpty(clsObjetos.FoldeOutputMFe))
            {
                clsFuncoes.LogVpeMFE("Por favor preencher no cadastro do caixa o caminho da pasta output.");
                return;
            }

            if (string.IsNullOrEmpty(clsObjetos.FoldeInputMFe))
            {
                clsFuncoes.LogVpeMFE("Por favor preencher no cadastro do caixa o caminho da pasta Input.");
                return;
            }

            clsFuncoes.LimparPasta(caminho);
        }

        /// <summary>
        /// Builds the payment request, writes it as the input command, waits for the reply file and
        /// returns id|message taken from it, or an empty string on any failure, including an
        /// exception.
        /// </summary>
        private string SolicitaPagamentoMfe(string nrEcf = "",string chaveValidadorPos="",string chaveRequisicaoPos="", string SerialPos="", string codEst = "",string merchanId="",string vlrCartao="")
        {
            try
            {
                StringBuilder selectFields = new StringBuilder();
                StringBuilder sSql = new StringBuilder();
                DataSet ds = new DataSet();
                DataSet dsFields = new DataSet();
                XmlDocument doc = new XmlDocument();
                DateTime uf;
                string numeroSessao = string.Empty;

                // An ExpandoObject keeps its members in the order they are assigned, so the values
                // list below follows this order and positions 0 to 7 match the logs and the array
                // passed on.
                dynamic ComandoPagamentoVenda = new System.Dynamic.ExpandoObject();

                //Monta comando de pagamento
                ComandoPagamentoVenda.nrEcf = nrEcf;
                ComandoPagamentoVenda.chaveValidadorPos = chaveValidadorPos;
                ComandoPagamentoVenda.chaveRequisicaoPos = chaveRequisicaoPos;
                // codEst trimmed, followed by merchanId passed through LimpaNumeros, as one value.
                ComandoPagamentoVenda.codEstMerchanId = (codEst.Trim() + clsFuncoes.LimpaNumeros(merchanId.Trim())).Trim();
                ComandoPagamentoVenda.serialPos = SerialPos;
                ComandoPagamentoVenda.codigoFilial = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);
                ComandoPagamentoVenda.icmsBase = "0";
                ComandoPagamentoVenda.vlrCartao = vlrCartao;

                var dictionaryobject = new List<string>();

                // Viewing the expando as a dictionary is what allows its values to be read in
                // order.
                IDictionary<string, object> dict = ComandoPagamentoVenda;


                foreach (var valuesObject in dict.Values)
                {
                    dictionaryobject.Add(valuesObject.ToString());
                }

                ControleXML tef = new ControleXML();

                clsFuncoes.LogVpeMFE("nrEcf: " + dictionaryobject.ToArray().GetValue(0).ToString());
                // Both keys are logged only as masked text, or empty when the key is empty.
                clsFuncoes.LogVpeMFE("chaveValidadorPos: " + (string.IsNullOrEmpty(dictionaryobject.ToArray().GetValue(1).ToString()) ? string.Empty : "****"));
                clsFuncoes.LogVpeMFE("chaveRequisicaoPos: " + (string.IsNullOrEmpty(dictionaryobject.ToArray().GetValue(2).ToString()) ? string.Empty : "****"));
                clsFuncoes.LogVpeMFE("codEstMerchanId: " + dictionaryobject.ToArray().GetValue(3).ToString());
                clsFuncoes.LogVpeMFE("serialPos: " + dictionaryobject.ToArray().GetValue(4).ToString());
                clsFuncoes.LogVpeMFE("codigoFilial: " + dictionaryobject.ToArray().GetValue(5).ToString());
                clsFuncoes.LogVpeMFE("icmsBase: " + dictionaryobject.ToArray().GetValue(6).ToString());
                clsFuncoes.LogVpeMFE("Valor do Pagamento: " + dictionaryobject.ToArray().GetValue(7).ToString());


                // SolicitaPagamento returns the command XML as a string; nothing is sent until
                // GerarXMLInput writes it to the input folder.
                var respostaPagamento = tef.SolicitaPagamento(dictionaryobject.ToArray());
                
                // Clears both folders and writes comando.xml; nrEcf also prefixes the archived
                // copy's file name.
                GerarXMLInput(respostaPagamento, clsObjetos.FoldeInputMFe, nrEcf);

                // Returns an empty path if no reply appears in time; loading that path then throws
                // and the catch returns an empty string.
                var retornXml = LerXMLOutPut();
                doc.Load(retornXml);

                if (string.IsNullOrEmpty(doc.InnerXml))
                {
                    clsFuncoes.LogVpeMFE("Não foi possivel realizar a solicitação pagamento TEF/POS ao Integrador não foi possível a leitura do xml.!");
                    return string.Empty;
                }                

                // The reply must have an Integrador root whose third child's first child holds a
                // numeric id; anything else is logged with the whole XML and treated as failure.
                if (!doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText.IsNumeric())
                {
                    clsFuncoes.LogVpeMFE("Não foi possivel realizar a solicitação pagamento TEF/POS ao Integrador." + "Erro: " + doc.InnerXml);
                    return string.Empty;
                }

                // The second value of that same node is appended after a pipe as the message that
                // ThreadVpeMFE saves.
                return doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText + "|" + doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[1].InnerText;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogVpeMFE(ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Queries the status of a payment id through the same file exchange and writes the reply's
        /// values into the ref arguments; they are left unchanged if no reply file appears and set
        /// to empty strings on any exception.
        /// </summary>
        private void StatusPagamento(string nrEcf, string chavevalidadorpos, string idpgtopmfe, ref string codAutorizacao , ref string codPagamento, ref string sBandeira)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                ControleXML tef = new ControleXML();

                string errMessage = string.Empty;
                var respostaPagamento = string.Empty;
                string[] atributos;

                // Argument order is fixed by StatusPagamento: register number, validator key,
                // payment id and the branch's cgc.
                atributos = new string[] {nrEcf, chavevalidadorpos, idpgtopmfe, clsObjetos.Filial.cgc };
                respostaPagamento = tef.StatusPagamento(atributos);

                GerarXMLInput(respostaPagamento, clsObjetos.FoldeInputMFe, nrEcf);

                var retornXml = LerXMLOutPut();

                // No reply within the wait means the caller's codes keep the values they had,
                // which are zero for a fresh row.
                if (string.IsNullOrEmpty(retornXml))
                {
                    return;
                }

                doc.Load(retornXml);

                 // Reads positions of the reply's third child of Integrador; a shorter reply
                 // throws and lands in the catch.
                 codAutorizacao = doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;
                 codPagamento = doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;
                 // The fifth value, trimmed and lower-cased, is written to the third ref argument.
                 sBandeira = doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[4].InnerText.Trim().ToLower();
                // Archives the reply with the pag suffix; nrEcf becomes the number at the start of
                // the file name.
                ArmazenaRetornoIntegrador(doc, nrEcf.ToInt32(), "pag");

            }
            catch (Exception ex)
            {
                // On any failure all three outputs become empty strings, which
                // GravarDadosPagamentoMfe later turns into a pending row.
                codAutorizacao = string.Empty;
                codPagamento = string.Empty;
                sBandeira = string.Empty;
            }
        }

        /// <summary>
        /// Polls the output folder and returns the path of the last file listed, or an empty string
        /// when none appears; I/O errors are logged and also give an empty string.
        /// </summary>
        private string LerXMLOutPut()
        {
            string file = string.Empty;
            // Up to 40 checks, each after a Pausa(4), bound how long a payment waits for its
            // reply.
            int qtdTentativas = 40;
            try
            {
                while (qtdTentativas != 0)
                {
                    clsFuncoes.Pausa(4);

                    // Any file counts as the reply, so the folder must hold only the answer to the
                    // command just written, which GerarXMLInput ensures by clearing it first.
                    foreach (string Arquivo in Directory.GetFiles(clsObjetos.FoldeOutputMFe.ToString()))
                    {
                        file = Arquivo;
                    }

                    // Stops at the first check that finds a file; otherwise the count runs down to
                    // zero.
                    if (file.Length > 0)
                    {
                        break;                        
                    }                  
                    qtdTentativas -= 1;
                }  
                
            }
            catch (Exception ex)
            {
                clsFuncoes.LogVpeMFE(ex.Message);
            }

            return file;
        }

        /// <summary>
        /// Writes one command: it clears the output and input folders, archives the XML under a
        /// dated ComandoEnviado folder, then copies the archive to comando.xml in caminho.
        /// </summary>
        private void GerarXMLInput(string xml, string caminho = "", string numsessao = "")
        {
            // Clearing the output folder here is what lets LerXMLOutPut treat any file it finds as
            // the reply to this command.
            DeletarXmlOutput(clsObjetos.FoldeOutputMFe.ToString());
            clsFuncoes.LogVpeMFE("Gerando Xml de venda  na pasta Input...");

            clsFuncoes.LimparPasta(clsObjetos.FoldeInputMFe.ToString());

            string pathSalvar = string.Empty;

            // Joined with a backslash, so caminho should not end with one.
            pathSalvar = caminho + @"\comando.xml";

            var appName = "MFe";

            var pathPastaDominio = string.Format("{0}/{1}/{2}/{3}/{4}", Environment.CurrentDirectory, appName, "xml", DateTime.Now.FormatarData("yyyyMMdd"), "ComandoEnviado");

            if (!System.IO.Directory.Exists(pathPastaDominio))
                System.IO.Directory.CreateDirectory(pathPastaDominio);

            // The file name is numsessao followed by a 14-digit timestamp, so a session of 15
            // gives a name starting with 15 and then the time to the second.
            var pathCompleto = string.Format("{0}/{1}/{2}/{3}/{4}/{5}{6}.xml", Environment.CurrentDirectory, appName, "xml", DateTime.Now.FormatarData("yyyyMMdd"), "ComandoEnviado",numsessao, DateTime.Now.FormatarData("yyyyMMddHHmmss"));

            using (StreamWriter escrever = new StreamWriter(pathCompleto))
            {
                escrever.Write(xml);
                escrever.Close();
            }

            // The archive is written first and then copied, overwriting any comando.xml already
            // there.
            File.Copy(pathCompleto, pathSalvar, true);
            clsFuncoes.LogVpeMFE("Xml Envio:" + xml);
            clsFuncoes.LogVpeMFE(string.Format("Comando Enviado ao Integrador: Xml do comando salvo em {0}.", pathCompleto));
        }

        /// <summary>
        /// Saves an Integrador reply under a dated RetornoIntegrador folder named by session
        /// number, timestamp and complemento; a save error is only logged, so the payment flow goes
        /// on.
        /// </summary>
        private void ArmazenaRetornoIntegrador(XmlDocument docXmlRetorno, int numeroSessaoRetorno, string complemento = "")
        {
            clsFuncoes.LogVpeMFE("Retorno Integrador: Armazenando retorno do integrador...");
            clsFuncoes.LogVpeMFE(docXmlRetorno.InnerText);

            try
            {
                var appName = "MFe";

                var pathPastaDominio = string.Format("{0}/{1}/{2}/{3}/{4}", Environment.CurrentDirectory, appName, "xml", DateTime.Now.FormatarData("yyyyMMdd"), "RetornoIntegrador");

                // For session 15 with complemento pag the name is 15, then the 14-digit timestamp,
                // then pag.
                var pathCompleto = string.Format("{0}/{1}/{2}/{3}/{4}/{5}{6}{7}.xml", Environment.CurrentDirectory, appName, "xml", DateTime.Now.FormatarData("yyyyMMdd"), "RetornoIntegrador", numeroSessaoRetorno, DateTime.Now.FormatarData("yyyyMMddHHmmss"), complemento);

                if (!System.IO.Directory.Exists(pathPastaDominio))
                    System.IO.Directory.CreateDirectory(pathPastaDominio);

                docXmlRetorno.Save(pathCompleto);

                clsFuncoes.LogVpeMFE(string.Format("Retorno Integrador: Retorno armazenado com sucesso em {0}.", pathCompleto));
            }
            catch (Exception)
            {
                clsFuncoes.LogVpeMFE("Retorno Integrador: Erro ao salvar o xml do retorno.");
            }

        }

        /// <summary>
        /// Writes the MFE result to the single card row identified by sale and transaction, and
        /// sets pendencia_envio_mfe from the codes, inside a transaction that is rolled back with
        /// an exception when the update fails.
        /// </summary>
        private void GravarDadosPagamentoMfe(string idpgtomfe, string codAutorizacao = "" , string codPagamento="", int trnPos = 0,long codigoVenda = 0, string msgVpeMFE = "", long codigoTransacao = 0)
        {
            var listCampos = new List<string>();
            var listValores = new List<object>();

            listCampos.Clear();
            listValores.Clear();

            listCampos.Add("msg_retorno_vpe_mfe");
            listValores.Add(msgVpeMFE.ToString());

            listCampos.Add("codautorizacao_mfe");
            // The authorisation code is passed through LimpaNumeros before conversion; the payment
            // code is converted as it is.
            listValores.Add(clsFuncoes.LimpaNumeros(codAutorizacao).ToInt32());

            listCampos.Add("codpagamento_mfe");
            listValores.Add(codPagamento.ToInt32());

            listCampos.Add("idpgto_mfe");
            listValores.Add(idpgtomfe.ToString());

            listCampos.Add("pendencia_envio_mfe");
            // Either code converting to zero marks the row Pendente; for example codAutorizacao 0
            // with codPagamento 345 is still pending, and only two non-zero codes give Confirmado.
            if (codAutorizacao.ToInt32() == 0 || codPagamento.ToInt32() == 0)
            {                
                listValores.Add(enumStatusPgVpeMFE.Pendente.GetHashCode().ToString());
            }
            else
            {
                listValores.Add(enumStatusPgVpeMFE.Confirmado.GetHashCode().ToString());
            }

            var sWhere = " cd_emp = " + clsObjetos.intCdEmp.ToString();
            sWhere = sWhere + " AND cd_filial = " + clsObjetos.intCdFilial.ToString();
            // Only the card row just sent is updated, so each card of the sale keeps its own result.
            sWhere = sWhere + " AND cd_vd = " + codigoVenda;
            sWhere = sWhere + " AND cd_trn_tef = " + codigoTransacao;

            // Begin, update and commit or rollback all go through the shared connection with the
            // same false flag.
            _CnDB.BeginTransacion(false);

            if (!_CnDB.Update("pdv_vd_tef", listCampos, listValores, sWhere, false))
            {
                _CnDB.RollbackTransacion(false);
                throw new Exception("Não foi possível alterar dados do pagamentoMfe.!");
            }

            _CnDB.CommitTransacion(false);
        }

        /// <summary>
        /// Sends the TEF payment details for an MFE payment id and reads the codes from the reply;
        /// any missing reply, non-numeric value or exception leaves both codes as the text 0.
        /// </summary>
        private void EnviaStatusPagamento(string nrEcf, string chavevalidadorpos,string nrautorizacao, string qt_parc,string nsu_tef,string vl_cartao,string idpgtomfe, string ds_bandeira,ref string codAutorizacao,ref string codPagamento)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                ControleXML tef = new ControleXML();

                string errMessage = string.Empty;
                var respostaPagamento = string.Empty;
                string[] atributos;


                //0 = nrECF
                //1 = chaveValidadorPos,
                //2 = nrAutorizacao
                //3 = nsu,
                //4 = dono do cartam
                //5 = nrCnpjAdqu
                //6 = ADQUIRENTE
                //7 = qt_parc,
                //8 = nsu_tef
                //9 = valor do pagamento (Obrigatório)
                //10 = codigo de pagamento ou pagamentoId ou idPagamento
                //11 = nome da bandeira do cartão (Obrigatório)
                //12 = codAdquirente
                atributos = new string[] { nrEcf, chavevalidadorpos, nrautorizacao, "000000", "DonoDoCartao", "2306", "ADQUIRENTE", qt_parc, nsu_tef, vl_cartao, idpgtomfe, ds_bandeira, "9999" };
                // EnviarStatusPagamento only builds the command XML; GerarXMLInput then writes it
                // for the Integrador.
                respostaPagamento = tef.EnviarStatusPagamento(atributos);

                GerarXMLInput(respostaPagamento, clsObjetos.FoldeInputMFe, nrEcf);

                var retornXml = LerXMLOutPut();

                // If LerXMLOutPut found nothing, this load throws and the catch sets both codes to
                // 0.
                doc.Load(retornXml);

                if (string.IsNullOrEmpty(doc.InnerXml))
                {
                    clsFuncoes.LogVpeMFE("xml Enviar Pagamento não encontrado MFE.");
                    codAutorizacao = "0";
                    codPagamento = "0";
                    return;
                }

                codAutorizacao = doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;
                codPagamento = doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;

                // A non-numeric code, such as an error text in the reply, is replaced by 0 so the
                // row stays pending.
                if (!codAutorizacao.IsNumeric() || !codPagamento.IsNumeric())
                {
                    codAutorizacao = "0";
                    codPagamento = "0";
                }

            }
            catch (Exception ex)
            {
                clsFuncoes.LogVpeMFE("Erro ao Enviar Pagamento MFE." + ex.Message);
                codAutorizacao = "0";
                codPagamento = "0";
            }
        }

        /// <summary>
        /// Checks that every member of an expando terminal configuration has a non-empty value,
        /// logging each key with its value; returns false when one or more are empty, naming them
        /// in a singular or plural message.
        /// </summary>
        private bool ValidaConfiguracoesTerminalPOS(dynamic configuracaoTerminalPOS)
        {
            var configuracoesInvalidas = new List<string>();

            // The dynamic argument must be an ExpandoObject or another object that converts to
            // this dictionary type.
            IDictionary<string, object> configuracaoesTerminalPOSDictionary = configuracaoTerminalPOS;

            var ListConfiguracoesTerminalPos = string.Empty;

            foreach (var key in configuracaoesTerminalPOSDictionary.Keys)
            {
                if (string.IsNullOrEmpty(configuracaoesTerminalPOSDictionary[key].ToString()))
                {
                    configuracoesInvalidas.Add(key.ToUpper());
                }

                // Each pass adds a new line with the key in upper case, so the log lists the whole
                // configuration in member order.
                ListConfiguracoesTerminalPos = String.Format("{0}\n{1}: {2}", ListConfiguracoesTerminalPos, key.ToUpper(), configuracaoesTerminalPOSDictionary[key]);
            }

            clsFuncoes.LogVpeMFE(ListConfiguracoesTerminalPos);

            // One and several missing values differ only in the grammar of the message; both
            // return false.
            if (configuracoesInvalidas.Count == 1)
            {
                clsFuncoes.LogVpeMFE(String.Format("O terminal POS não foi configurado corretamente. A informação {0} não foi encontrada.", String.Join(", ", configuracoesInvalidas.ToArray())));
                return false;
            }

            if (configuracoesInvalidas.Count > 1)
            {
                clsFuncoes.LogVpeMFE(String.Format("O terminal POS não foi configurado corretamente. As informações {0} não foram encontradas.", String.Join(", ", configuracoesInvalidas.ToArray())));
                return false;
            }

            return true;
        }
    }
}
