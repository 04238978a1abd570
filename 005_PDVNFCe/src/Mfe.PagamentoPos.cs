/*
 * Takes card payments on a POS terminal through the MFE integrator and keeps the cash register's
 * MFE session record. Each integrator call makes the same round trip: ControleXML builds the
 * request XML, GerarXMLInput writes it to the input folder, and LerXMLOutPut supplies the reply,
 * which is loaded and read by position under the Integrador element. SolicitaPagamentoMfe yields a
 * payment identifier. StatusPagamento and EnviaStatusPagamento take such an identifier, and the
 * pdv_vd_tef writers store it against the current sale in PersistenciaDB.Venda. The session
 * methods share clsObjetos.DadosSessaoMFE and create it on demand before changing contingency
 * data.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Net.Http;
using System.Text;

namespace PDVNFCe
{
    public partial class Mfe : IDisposable
    {
        #region ------------- Operações MFE GETEF --------------------

        /// <summary>
        /// Sends a payment request for the card amount and returns "identifier|message" on success.
        /// It returns an empty string when the reply is empty or not numeric, or on any exception.
        /// </summary>
        public string SolicitaPagamentoMfe(string nrEcf = "", string chaveValidadorPos = "", string chaveRequisicaoPos = "", string SerialPos = "", string codEst = "", string merchanId = "", string vlrCartao = "")
        {
            try
            {
                StringBuilder strFoldeInputMFE = new StringBuilder();
                DataSet dsVendaVpe = new DataSet();
                DataSet dsBandeiraRecebTEF = new DataSet();

                XmlDocument xmlRetorno = new XmlDocument();
                ControleXML objXML = new ControleXML();
                string xmlExportaGE_TEF = string.Empty;

                dynamic parametros = new System.Dynamic.ExpandoObject();
                parametros.nrEcf = nrEcf;
                parametros.chaveValidadorPos = chaveValidadorPos;
                parametros.chaveRequisicaoPos = chaveRequisicaoPos;
                // The trimmed codEst is placed in front of merchanId after merchanId is passed
                // through LimpaNumeros, and the whole result is trimmed. For example, codEst " 12
                // " gives "12" at the front.
                parametros.codEstMerchanId = (codEst.Trim() + clsFuncoes.LimpaNumeros(merchanId.Trim())).Trim();
                parametros.serialPos = SerialPos;
                parametros.codigoFilial = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);
                parametros.icmsBase = "0";
                parametros.vlrCartao = vlrCartao;

                // The positions in this list follow the order in which the properties were
                // assigned: 0 is nrEcf, 1 is the validator key, and so on up to 7, vlrCartao. The
                // log lines below and SolicitaPagamento both depend on these positions, so adding
                // or reordering properties shifts every index.
                List<string> dynamicList = new List<string>();
                IDictionary<string, object> dictionaryItems = parametros;
                foreach (var item in dictionaryItems.Values)
                {
                    dynamicList.Add(item.ToString());
                }
 
                clsFuncoes.LogSistema("nrEcf: " + dynamicList.ToArray().GetValue(0).ToString(), false);
                // The validator key is masked so it never reaches the log, unlike the other
                // values.
                clsFuncoes.LogSistema("chaveValidadorPos: ***", false);
                clsFuncoes.LogSistema("chaveRequisicaoPos: " + dynamicList.ToArray().GetValue(2).ToString(), false);
                clsFuncoes.LogSistema("codEstMerchanId: " + dynamicList.ToArray().GetValue(3).ToString(), false);
                clsFuncoes.LogSistema("serialPos: " + dynamicList.ToArray().GetValue(4).ToString(), false);
                clsFuncoes.LogSistema("codigoFilial: " + dynamicList.ToArray().GetValue(5).ToString(), false);
                clsFuncoes.LogSistema("icmsBase: " + dynamicList.ToArray().GetValue(6).ToString(), false);
                clsFuncoes.LogSistema("Valor do Pagamento: " + dynamicList.ToArray().GetValue(7).ToString(), false);

                #region ------------------ SOLICITA PAGAMENTO MFE -------------               
                    // The array goes to the request builder in the same positional order that the
                    // log lines use.
                    xmlExportaGE_TEF = objXML.SolicitaPagamento(dynamicList.ToArray()); //Solicita pagamento TEF
                    GerarXMLInput(xmlExportaGE_TEF, clsObjetos.FoldeInputMFe, nrEcf);

                    // strCaminho is a class member passed by reference, so LerXMLOutPut can
                    // overwrite it for the whole instance and not only for this call.
                    xmlRetorno.Load(LerXMLOutPut(nrEcf, clsObjetos.FoldeOutputMFe, ref strCaminho, 0));
                    if (string.IsNullOrEmpty(xmlRetorno.InnerXml))
                    {
                        clsFuncoes.Critica("Não foi possivel realizar a solicitação pagamento TEF ao Integrador não foi possível a leitura do xml.!");
                        return string.Empty;
                    }

                    // A successful reply carries a numeric value as the first child of the third
                    // child of Integrador. If the element or those children are missing, the code
                    // throws and ends in the catch.
                    if (!xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText.IsNumeric())
                    {
                    clsFuncoes.Critica("Não foi possivel realizar a solicitação pagamento TEF ao Integrador.Erro: " + xmlRetorno.InnerXml);
                        return string.Empty;
                    }
                    #endregion
                // On success the returned value is that numeric text, which callers use as the
                // payment identifier, then "|" and the text after it, which callers store as the
                // reply message.
                return xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText + "|" + xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[1].InnerText;
            }
            catch (Exception e)
            {
                // Failures here are only logged and not shown with Critica, so the caller sees
                // only the empty return.
                clsFuncoes.LogSistema(e.Message, false);
                return string.Empty;
            }
        }

        /// <summary>
        /// Reports the outcome of a POS payment to the integrator and hands back the authorization
        /// and payment codes through its ref parameters. It uses "0" for both codes on every
        /// failure path.
        /// </summary>
        private void EnviaStatusPagamento(string nrEcf, string chavevalidadorpos, string nrautorizacao, string qt_parc, string nsu_tef, string vl_cartao, string idpgtomfe, string ds_bandeira, ref string codAutorizacao, ref string codPagamento)
        {
            try
            {
                XmlDocument xmlRetorno = new XmlDocument();
                ControleXML objXML = new ControleXML();
                string xmlExportaGE_TEF = string.Empty;
                string strCaminhoRetorno = string.Empty;
                // The request builder reads arguments by position. Authorization, installments,
                // NSU, amount, payment id and card brand come from the caller, and the other slots
                // hold fixed literals.
                string[] dynamicArgs = { nrEcf, chavevalidadorpos, nrautorizacao, "000000", "DonoDoCartao", "2306", "ADQUIRENTE", qt_parc, nsu_tef, vl_cartao, idpgtomfe, ds_bandeira, "9999" };

                xmlExportaGE_TEF = objXML.EnviarStatusPagamento(dynamicArgs);
                GerarXMLInput(xmlExportaGE_TEF, clsObjetos.FoldeInputMFe, nrEcf);
                xmlRetorno.Load(LerXMLOutPut(nrEcf, clsObjetos.FoldeOutputMFe, ref strCaminhoRetorno, 0));
                if (string.IsNullOrEmpty(xmlRetorno.InnerXml))
                {
                    clsFuncoes.Critica("xml Enviar Pagamento não encontrado MFE.");
                    codAutorizacao = "0";
                    codPagamento = "0";
                    return;
                }

                // Both outputs are taken from the first child of the reply's third element.
                codAutorizacao = xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;
                codPagamento = xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;

                // If either code is not numeric, both are reset to "0", so a caller never gets
                // just one valid code.
                if (!codAutorizacao.IsNumeric() || !codPagamento.IsNumeric())
                {
                    codAutorizacao = "0";
                    codPagamento = "0";
                }
            }
            catch (Exception e)
            {
                // Unlike SolicitaPagamentoMfe, an exception here is shown with Critica and then
                // turned into "0" codes instead of being rethrown.
                clsFuncoes.Critica("Erro ao Enviar Pagamento MFE." + e.Message);
                codAutorizacao = "0";
                codPagamento = "0";
            }
        }

        /// <summary>
        /// Updates the TEF row of the current sale (company, branch, sale code and card transaction)
        /// with the integrator's result.
        /// </summary>
        private void GravarDadosPagamentoMfe(string idpgtomfe, string codAutorizacao = "", string codPagamento = "", int trnPos = 0, string msgVpeMFE = "", long cdTrnTef = 0)
        {
            // The column and value lists are matched by index, so each Add to lstCampos must be
            // paired with one Add to lstValores in the same order.
            List<string> lstCampos = new List<string>();
            List<object> lstValores = new List<object>();

            lstCampos.Clear();
            lstValores.Clear();

            lstCampos.Add("msg_retorno_vpe_mfe");            
            lstValores.Add(msgVpeMFE.ToString());            

            lstCampos.Add("codautorizacao_mfe");
            // The authorization code is passed through LimpaNumeros before conversion, while the
            // payment code is converted directly.
            lstValores.Add(clsFuncoes.LimpaNumeros(codAutorizacao).ToInt32());

            lstCampos.Add("codpagamento_mfe");
            lstValores.Add(codPagamento.ToInt32());

            lstCampos.Add("idpgto_mfe");
            lstValores.Add(idpgtomfe.ToString());
            
            lstCampos.Add("pendencia_envio_mfe");
            // The row stays pending unless both codes convert to nonzero. For example, the "0"
            // codes that EnviaStatusPagamento sets on failure give Pendente.
            if ( codAutorizacao.ToInt32() == 0 || codPagamento.ToInt32() == 0)
            {
                // For an int-based enum, GetHashCode returns its numeric value, so the status is
                // stored as that number in text form.
                lstValores.Add(enumStatusPgVpeMFE.Pendente.GetHashCode().ToString());
            }
            else
            {
                lstValores.Add(enumStatusPgVpeMFE.Confirmado.GetHashCode().ToString());
            }

            // The filter is built from shared static state: company, branch and current sale code,
            // plus the TEF transaction passed in. Only the matching card row is updated.
            string WhereString = " cd_emp = " + PDVNFCe.Objetos.clsObjetos.intCdEmp.ToString();
            WhereString += " AND cd_filial = " + PDVNFCe.Objetos.clsObjetos.intCdFilial.ToString();
            WhereString += " AND cd_vd = " + PDVNFCe.PersistenciaDB.Venda.lngCdVd.ToString();
            WhereString += " AND cd_trn_tef = " + cdTrnTef.ToString();

            if (!_CnDB.Update("pdv_vd_tef", lstCampos, lstValores, WhereString, true))
            {
                throw new Exception("Não foi possível efetuar baixa de estoque dos produtos.");
            }
        }

        /// <summary>
        /// Without a cd_trn_tef condition, this writes the payment id to all TEF rows of the
        /// current sale.
        /// </summary>
        public void GravaIdPagamentoPos(string idpgto)
        {
            List<string> lstCampos = new List<string>();
            List<object> lstValores = new List<object>();

            lstCampos.Clear();
            lstValores.Clear();

            lstCampos.Add("idpgto_mfe");
            lstValores.Add(idpgto);

            string WhereString = " cd_emp = " + PDVNFCe.Objetos.clsObjetos.intCdEmp.ToString();
            WhereString += " AND cd_filial = " + PDVNFCe.Objetos.clsObjetos.intCdFilial.ToString();
            WhereString += " AND cd_vd = " + PDVNFCe.PersistenciaDB.Venda.lngCdVd.ToString();

            if (!_CnDB.Update("pdv_vd_tef", lstCampos, lstValores, WhereString, true))
            {
                throw new Exception("Não foi possível atualzacao ID FISCAL na tabela PDV_VD_TEF.");
            }
        }
        #endregion

        public void GravaSessaoMFe(DateTime DataDeAberturaDoCaixa)
        {
            // A new session object replaces any earlier one, with its key set from company,
            // branch, cash register and opening date.
            clsObjetos.DadosSessaoMFE = new PDV_CX_MFE();
            clsObjetos.DadosSessaoMFE.cd_emp = clsObjetos.intCdEmp;
            clsObjetos.DadosSessaoMFE.cd_filial = clsObjetos.intCdFilial;
            clsObjetos.DadosSessaoMFE.cd_cx = clsObjetos.intNrCaixa;
            clsObjetos.DadosSessaoMFE.dt_movimento = DataDeAberturaDoCaixa;

            // getReg receives the object by reference, so an existing row can be loaded into it. A
            // new row is inserted only when none is found.
            if(!ExisteSessaMfe(ref clsObjetos.DadosSessaoMFE))
            {
                clsObjetos.DadosSessaoMFE.ultima_sessao = 0;
                if (!_CnDB.UpdateOrInsertClass<PDV_CX_MFE>(clsObjetos.DadosSessaoMFE, true, false, true))
                {
                    // The shared session is cleared before throwing, so the next contingency call
                    // tries to create it again.
                    clsObjetos.DadosSessaoMFE = null;
                    throw new Exception("Não foi possível gravar a sessão do MFE na tabela PDV_CX_MFE.");
                }
            }
        }

        public bool ValidaContingenciaMfe()
        {
            // The session is created on first use. The current date is formatted as dd/MM/yyyy and
            // converted back to a date before it is used as the key.
            if (clsObjetos.DadosSessaoMFE == null)
                GravaSessaoMFe(clsFuncoes.GetData().FormatarData("dd/MM/yyyy").ToDate());

            return clsObjetos.DadosSessaoMFE.ContingenciaHabilitada();
        }

        private void AlteraUltimaSessaoMfe(ref PDV_CX_MFE MfeSessao)
        {
            // A failed update is only logged here, unlike the contingency writers, which throw.
            if (!_CnDB.UpdateOrInsertClass<PDV_CX_MFE>(MfeSessao, true, false, true))
                clsFuncoes.LogSistema("Não foi possível alterar a última sessão do MFe", false);
        }

        private bool ExisteSessaMfe(ref PDV_CX_MFE MfeSessao)
        {
            return _CnDB.getReg<PDV_CX_MFE>(ref MfeSessao, 1, "");
        }

        public void AlteraSessaoParaContingencia(long VendaInicialDaContingencia, string MensagemContingencia, string XmlAutorizandoContingencia)
        {
            if (clsObjetos.DadosSessaoMFE == null)
                GravaSessaoMFe(clsFuncoes.GetData().FormatarData("dd/MM/yyyy").ToDate());

            clsObjetos.DadosSessaoMFE.xml_contingencia = XmlAutorizandoContingencia;
            clsObjetos.DadosSessaoMFE.status_contingencia = clsObjetos.DadosSessaoMFE.TrataStatusDaContingenciaParaArmazenamento(MensagemContingencia);
            clsObjetos.DadosSessaoMFE.cd_vd_ini_contingencia = VendaInicialDaContingencia;
            // This save goes through clsObjetos.CN, while the other session writes in this class
            // use _CnDB.
            if (!clsObjetos.CN.UpdateOrInsertClass<PDV_CX_MFE>(clsObjetos.DadosSessaoMFE, true, false, true))
            {
                throw new Exception("Não foi possível gravar dados da contingência do MFE na tabela PDV_CX_MFE.");
            }
        }

        public void RetiraSessaoContingenciaMFE()
        {
            if (clsObjetos.DadosSessaoMFE == null)
                GravaSessaoMFe(clsFuncoes.GetData().FormatarData("dd/MM/yyyy").ToDate());

            // Clearing all three contingency fields, including the starting sale code, restores
            // the state that AlteraSessaoParaContingencia changed.
            clsObjetos.DadosSessaoMFE.xml_contingencia = string.Empty;
            clsObjetos.DadosSessaoMFE.status_contingencia = string.Empty;
            clsObjetos.DadosSessaoMFE.cd_vd_ini_contingencia = 0;
            if (!_CnDB.UpdateOrInsertClass<PDV_CX_MFE>(clsObjetos.DadosSessaoMFE, true, false, true))
            {
                throw new Exception("Não foi sair da contingência do MFE.");
            }
        }

        /// <summary>
        /// Responsavel por Verificar os status do pagamento
        /// </summary>
        /// <param name="nrEcf"></param>
        /// <param name="chavevalidadorpos"></param>
        /// <param name="idpgtopmfe"></param>
        public void StatusPagamento(string nrEcf, string chavevalidadorpos, string idpgtopmfe, ref string codAutorizacao, ref string codPagamento, ref string sBandeira)
        {
            try
            {
                XmlDocument xmlRetorno = new XmlDocument();
                ControleXML objXML = new ControleXML();
                string xmlExportaGE_TEF = string.Empty;
                string strCaminhoRetorno = string.Empty;
                // The branch CNPJ (cgc) is sent as stored, whereas SolicitaPagamentoMfe passes it
                // through LimpaNumeros first.
                string[] dynamicArgs = { nrEcf, chavevalidadorpos, idpgtopmfe, clsObjetos.Filial.cgc };

                xmlExportaGE_TEF = objXML.StatusPagamento(dynamicArgs);
                GerarXMLInput(xmlExportaGE_TEF, clsObjetos.FoldeInputMFe, nrEcf);
                xmlRetorno.Load(LerXMLOutPut(nrEcf, clsObjetos.FoldeOutputMFe, ref strCaminhoRetorno, 0));

                // There is no empty or numeric check here. A missing Integrador element or child
                // throws and ends in the catch.
                codAutorizacao = xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;
                codPagamento = xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;
                // The brand is read from the fifth child, then trimmed and lowercased, so " VISA "
                // becomes "visa".
                sBandeira = xmlRetorno.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[4].InnerText.Trim().ToLower();
                ArmazenaRetornoIntegrador(xmlRetorno, nrEcf.ToInt32(), "pag");
            }
            catch (Exception)
            {
                // Failures here leave empty strings rather than the "0" that EnviaStatusPagamento
                // uses, so callers must test for empty.
                codAutorizacao = string.Empty;
                codPagamento = string.Empty;
                sBandeira = string.Empty;
            }
        }
    }
}
