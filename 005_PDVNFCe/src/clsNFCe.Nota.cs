/*
 * Helpers for the NFC-e flow: they check branch and product data before issuing a note, handle the
 * access key and XML, cancel a note through the external emitter, and record an authorized note in
 * the database. The data checks stop at the first missing field, show a warning and return false.
 * AtualizaDadosNota drives the recording after authorization. It runs the numbering update, the
 * sale update, the EST_NFCE_ENV record, the sale-to-note link and the PIS/COFINS item update in
 * that order, and a failed step is only logged. Several writes take the current sale from the
 * shared Venda.lngCdVd rather than from a parameter.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using PDVNFCe.Objetos;
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;

using ZalreRo;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Checks the branch row in a fixed order and stops at the first failure with a warning.
        /// The UF code must be nonzero and must also be in the list accepted by CodigoParaUF. The
        /// other fields must not be blank after trimming.
        /// </summary>
        private bool ValidaDadosFilial(DataRow dRowFil)
        {
            // A null or non-numeric value is expected to convert to 0 here, so it is caught by
            // this first check before the list lookup.
            if (dRowFil["cd_uf_ibge"].ToInt32() == 0)
            {
                Mensagem("Código IBGE da UF não configurado no cadastro da cidade da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (!CodigoParaUF(dRowFil["cd_uf_ibge"].ToInt32()))
            {
                Mensagem("Código IBGE da UF não é valido no cadastro da cidade.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["cd_municipio_ibge"].ToString().Trim() == "")
            {
                Mensagem("Código IBGE do município não configurado no cadastro da cidade da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["cep"].ToString().Trim() == "")
            {
                Mensagem("CEP não configurado no cadastro da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["cgc"].ToString().Trim() == "")
            {
                Mensagem("CGC não configurado no cadastro da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["insc_est"].ToString().Trim() == "")
            {
                Mensagem("Inscrição Estadual não configurada no cadastro da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["end_filial"].ToString().Trim() == "0")
            {
                Mensagem("Endereço não configurado no cadastro da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["end_filial"].ToString().Trim() == "")
            {
                Mensagem("Endereço não configurado no cadastro da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["rz_filial"].ToString().Trim() == "")
            {
                Mensagem("Razao Social não configurado no cadastro da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowFil["nm_fant"].ToString().Trim() == "")
            {
                Mensagem("Nome Fantasia não configurado no cadastro da filial.", enumTpMensagem.Advertencia);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Linear search over a fixed list of accepted two-digit UF codes. Returns true on the
        /// first match and false if none match, so 0 or any code outside the list is rejected.
        /// </summary>
        private bool CodigoParaUF(int codigo)
        {
            try
            {
                int i = 0;
                int[] codigo_uf = { 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53 };

                for (i = codigo_uf.GetLowerBound(0); i <= codigo_uf.GetUpperBound(0); i++)
                {
                    if (codigo == ((object)codigo_uf[i]).ToInt32())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // If an error occurs, it is logged and shown as critical, and the code is treated
                // as invalid so the caller stops.
                GravaLog("Erro ao validar função do Codigo da UF IBGE na classe CLSNFCE.cs. \n" + ex.Message);
                Mensagem(" Erro ao validar função do Codigo da UF IBGE na classe CLSNFCE.cs.\n" + ex.Message, enumTpMensagem.Critica);
                return false;
            }
        }

        /// <summary>
        /// Validates a product row in order, and each message after the first includes the product
        /// code and description. Text fields fail when blank after trimming. Quantity, unit value
        /// and total fail when they convert to exactly zero.
        /// </summary>
        private bool ValidaDadosProduto(DataRow dRowProd)
        {
            if (string.IsNullOrEmpty(dRowProd["cd_prod"].ToString().Trim()))
            {
                Mensagem("Codigo do produto não definido em seu cadastro.", enumTpMensagem.Advertencia);
                return false;
            }
            else if (string.IsNullOrEmpty(dRowProd["ds_prod"].ToString().Trim()))
            {
                Mensagem("Descrição do produto não definida em seu cadastro.\n Codigo do produto: " + dRowProd["cd_prod"].ToString(), enumTpMensagem.Advertencia);
                return false;
            }
            else if (string.IsNullOrEmpty(dRowProd["ncm_prod"].ToString().Trim()))
            {
                Mensagem("NCM do produto não definido em seu cadastro.\nCodigo do produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString(), enumTpMensagem.Advertencia);
                return false;
            }
            else if (string.IsNullOrEmpty(dRowProd["cd_un_vd"].ToString().Trim()))
            {
                Mensagem("Unidade do produto não definida em seu cadastro. \n Codigo do produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString(), enumTpMensagem.Advertencia);
                return false;
            }
            else if (string.IsNullOrEmpty(dRowProd["cd_trib_fc"].ToString().Trim()))
            {
                Mensagem("Codigo de tributação não atribuido para o produto. \nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString(), enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowProd["qt_it"].ToDouble() == 0)
            {
                Mensagem("Quantidade de itens nao encontrado para o produto.\nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString(), enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowProd["vlr_it"].ToDouble() == 0)
            {
                Mensagem("Valor do item nao encontrado para o produto.\nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + " \nDescrição do Produto: " + dRowProd["ds_prod"].ToString(), enumTpMensagem.Advertencia);
                return false;
            }
            else if (dRowProd["vlr_tot_it"].ToDouble() == 0)
            {
                Mensagem("Valor Total do  item nao encontrado para o produto.\nCodigo do Produto: " + dRowProd["cd_prod"].ToString() + "\nDescrição do Produto: " + dRowProd["ds_prod"].ToString(), enumTpMensagem.Advertencia);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Splits the key into groups of four characters, each followed by a space, so the result
        /// ends with a trailing space. The length must be a multiple of four for Substring to stay
        /// in range. For example, a 44-digit key gives 11 groups and 55 characters.
        /// </summary>
        public string FormatarChaveAcesso(string strChvNFe)
        {
            
            string strRetorno = string.Empty;
            for (int i = 0; i < strChvNFe.Length; i = i + 4)
            {
                strRetorno = strRetorno + strChvNFe.Substring(i, 4) + " ";
            }
            return strRetorno;
        }

        /// <summary>
        /// Returns the fixed layout version 4.00 and logs it on every call.
        /// </summary>
        private decimal GetVersaoNFCe()
        {
            decimal dVersao = Convert.ToDecimal(4.00);

            this.GravaLog("Versao XML 4.00");

            return dVersao;
        }
 
        /// <summary>
        /// Returns the XML without its signature and supplementary block, for example so it can be
        /// handled again.
        /// </summary>
        private string AtualizaXML(string strXML)
        {

            string _strRetorno = string.Empty;
            //Busca Data e hora do Dateserver
            string data = string.Empty;

            //Busca da a data e hora do servidor configurado.
            data = _CnDB.getDataHoraDBUtc("", 0);

            // Criar objeto XMLDocument e carregar o XML original que está na variavel xml
            System.Xml.XmlDocument objXML = new System.Xml.XmlDocument();
            // LoadXml throws on malformed input, and nothing here catches that, so the exception
            // reaches the caller.
            objXML.LoadXml(strXML);


            // tags que serão comparadas
            System.Xml.XmlNodeList ListaInfNFe = objXML.GetElementsByTagName("infNFe");
            System.Xml.XmlNodeList NFe = objXML.GetElementsByTagName("NFe");
            System.Xml.XmlNodeList ListaAssinatura = objXML.GetElementsByTagName("Signature");
            System.Xml.XmlNodeList nodesInfNFeSupl = objXML.GetElementsByTagName("infNFeSupl");

            // Only the first Signature and the first infNFeSupl are removed, and only when an NFe
            // element exists. Both are removed from the first NFe element.
            if (ListaAssinatura.Count > 0 && NFe.Count > 0)
                NFe.Item(0).RemoveChild(ListaAssinatura.Item(0));

            if (nodesInfNFeSupl.Count > 0 && NFe.Count > 0)
                NFe.Item(0).RemoveChild(nodesInfNFeSupl.Item(0));

            return objXML.OuterXml;
        }

        /// <summary>
        /// Computes the mod-11 check digit of a 43-digit access key, after dropping any "NFe" text.
        /// A key of the wrong length is logged and returns 0.
        /// </summary>
        private int GerarDigito(string strChave)
        {
            strChave = strChave.Replace("NFe", "");

            if (strChave.Length != 43)
            {
                LogContingencia(string.Format("Erro na composição da chave [{0}] para obter o DV.", strChave));
                return 0;
            }

            int i,
                lSoma = 0,
                lValor = -1;

            try
            {
                // Each digit is multiplied by the matching weight. The weights run 2 to 9 from the
                // rightmost position and then start again at 2.
                for (i = 0; i < 43; i++)
                {
                    lSoma += (Convert.ToInt32(strChave.Substring(i, 1)) * Convert.ToInt32("4329876543298765432987654329876543298765432".Substring(i, 1)));
                }
                // A remainder of 0 or 1 gives digit 0, and any other remainder r gives 11 - r. For
                // example, a sum of 247 leaves remainder 5 and gives digit 6. A sum of 243 leaves
                // remainder 1 and gives 0.
                lValor = 11 - (lSoma % 11);
                if ((lSoma % 11) < 2)
                    lValor = 0;
            }
            catch
            {
                // A character that is not a digit makes Convert.ToInt32 throw. The method then
                // returns -1 and logs the key.
                lValor = -1;
            }

            if (lValor == -1)
            {
                LogContingencia(string.Format("Erro no cálculo do DV da chave [{0}]", strChave));
            }
            return lValor;
        }

        /// <summary>
        /// Looks up the tax code in est_trib, but only rows with tipo_regime_empresa = 1 can match.
        /// The result is therefore 1 when getReg finds a row. Otherwise a critical message is shown
        /// and 0 is returned.
        /// </summary>
        private int TipoRegimeEmpresa(string intCdtribFc)
        {
            StringBuilder sbConsulta = new StringBuilder();
            DataSet ds = new DataSet();

            sbConsulta.Append("select tipo_regime_empresa from est_trib ");
            // Single quotes are doubled and null becomes an empty string, so the value always
            // forms a valid quoted SQL literal.
            sbConsulta.Append("where cd_trib_fc = '" + (intCdtribFc ?? "").Replace("'", "''") + "' and tipo_regime_empresa = 1");

            if (!_CnDB.getReg(ref ds, sbConsulta, 1))
            {
                clsFuncoes.Critica("Não foi possível encontrar tipo do regime da empresa");
                return 0;
            }
            return ds.Tables[0].Rows[0]["tipo_regime_empresa"].ToInt32();
        }


        /// <summary>
        /// Cancels an authorized note by sending an event through clsItecNFe and prints a receipt
        /// when the event gets a protocol. It returns true if the event gets a protocol number or
        /// cStat 573, which the message treats as an event already registered. It returns false on
        /// any other response or if the branch CNPJ or the register's NFC-e config is missing.
        /// </summary>
        public bool NFCeCancelamento(string strChave, string strAutorizacao, long lngCdUsuCanc, ref Evento oEvento)
        {
            StringBuilder sbConsulta = new StringBuilder();
            DataSet dSet = new DataSet();
            PDV_CX_NFCE oNFCe = new PDV_CX_NFCE();
            clsItecNFe objItecNfe = new clsItecNFe();
            objItecNfe.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();

            // The caller may pass null. A new Evento is then created and handed back through the
            // ref parameter.
            if (oEvento == null)
            {
                oEvento = new Evento();
            }

            int intCdUF = 0;
            if (clsObjetos.Filial.cgc.Length == 0)
            {
                Mensagem("Não foi possivel localizar cnpj da filial para enviar o cancelamento.", enumTpMensagem.Advertencia);
                return false;
            }

            sbConsulta.Append(" SELECT cd_uf_ibge");
            sbConsulta.Append(" FROM glb_cid");
            sbConsulta.Append(" WHERE cd_cid = " + clsObjetos.Filial.cd_cid.ToString());

            // If the city lookup fails, intCdUF stays 0 and goes out as cOrgao.
            if (_CnDB.getReg(ref dSet, sbConsulta, 1))
            {
                intCdUF = dSet.Tables[0].Rows[0]["cd_uf_ibge"].ToInt32();
            }

            oNFCe.cd_emp = clsObjetos.intCdEmp;
            oNFCe.cd_filial = clsObjetos.intCdFilial;
            oNFCe.cd_cx = clsObjetos.intNrCaixa;

            // The register's NFC-e config row supplies serial_cert, the certificate serial the
            // emitter signs with.
            if (!_CnDB.getReg<PDV_CX_NFCE>(ref oNFCe, 1, ""))
            {
                Mensagem("Dados de configuração da NFCe não foi encontrado.", enumTpMensagem.Critica);
                return false;
            }

            // Only checks that the database answers with a valid date. The event time itself comes
            // from GetDataHoraUTC below.
            string strDataHora = clsFuncoes.GetDataHora(0);
            if (!strDataHora.IsDate())
            {
                Mensagem("Não foi possivel retornar a data atual do banco de dados.", enumTpMensagem.Critica);
                return false;
            }

            MostraMsg("Aguarde... Conectando com a SEFAZ para efetuar o cancelamento...");

            // The environment flag decides tpAmb, which must match the environment in which the
            // note was authorized.
            if (AMBIENTE_PRODUCAO_NFCE)
            {
                GravaLog("EM AMBIENTE DE PRODUCAO");
                oEvento.tpAmb = enumTipoAmbiente.Producao;
            }
            else
            {
                GravaLog("EM AMBIENTE DE HOMOLOGACAO");
                oEvento.tpAmb = enumTipoAmbiente.Homologacao;
            }

            oEvento.verEvento = versoes.VersaoXMLEvento;
            oEvento.dhEvento = clsFuncoes.GetDataHoraUTC(0);
            // CNPJ and key are reduced to digits by LimpaNumeros before they are sent, so
            // formatted input such as a grouped key is accepted.
            oEvento.CNPJ = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);
            oEvento.chNFe = clsFuncoes.LimpaNumeros(strChave);
            oEvento.nProt = strAutorizacao;
            oEvento.cOrgao = intCdUF;
            oEvento.xJust = "Cancelamento de venda";

            // XML files go to NFCe\xml under the current working directory. Both folders are
            // created when missing.
            string pathClient = Path.Combine(Environment.CurrentDirectory, @"NFCe");
            string pathXML = Path.Combine(pathClient, @"xml");

            if (!Directory.Exists(pathClient))
                Directory.CreateDirectory(pathClient);

            if (!Directory.Exists(pathXML))
                Directory.CreateDirectory(pathXML);

            objItecNfe.FolderNFe = pathClient;
            objItecNfe.FolderDestinoXml = pathXML;
            // The emitter is set to synchronous mode, so the call returns the SEFAZ answer
            // directly.
            objItecNfe.IndSincrono = (int)ZalreRo.Objetos.Indicador.IndicadorSim;
            objItecNfe.SerialCertificado = oNFCe.serial_cert;

            retEvento retEvento = objItecNfe.Cancelamento(oEvento, false);

            // A protocol number means the cancellation was accepted. Failing to print the receipt
            // does not change the true result.
            if (retEvento.infEvento.nProt != "")
            {
                if (!EmiteCancelamento(oEvento, retEvento, lngCdUsuCanc))
                {
                    Mensagem("Não foi possível emitir comprovante do cancelamento, porém a nota foi cancelada normalmente", enumTpMensagem.Informacao);
                }
                return true;
            }
            // Reached only without a protocol. For 573 the note counts as cancelled, but no
            // receipt is printed.
            if (retEvento.infEvento.cStat == "573")
            {
                clsFuncoes.Informacao("Duplicidade de evento , não será possivel emissão do comprovante do cancelamento. Mais consta o cancelamento da nota na SEFAZ.\n" + retEvento.infEvento.cStat + "\n" + retEvento.infEvento.xMotivo);
                return true;
            }
            clsFuncoes.Critica("A NFCe não pode ser cancelada \nRetorno SEFAZ: " + retEvento.infEvento.cStat + "-" + retEvento.infEvento.xMotivo);
            return false;
        }

        /// <summary>
        /// Atualiza a numeração de notas, os dados da NFCe na venda, a tabela de NFCe e os vínculos da venda com a nota
        /// </summary>
        /// <param name="codigoVenda"> Codigo da Venda efetuada</param>
        /// <param name="NFe">Objeto que contem o XML da Nota Fiscal de consumidor</param>
        /// <param name="protNFCe">Objeto que contem o protocolo de envio da SEFAZ</param>
        private void AtualizaDadosNota(long codigoVenda, NFe  NFe, infProt protNFCe, ZalreRo.Objetos.TipoEmissorExterno tpEmissorExterno)
        {
            try
            {
                // The sync-table link is written only for the NewPainel emitter with offline
                // emission, before the other steps.
                if (clsObjetos.TipoDeEmissorExterno == PDVNFCe.Objetos.TipoDeEmissorExterno.NewPainel && NFe.ide.tpEmis == enumTipoEmissao.Offline)
                {
                    if (!AdicionaVinculoNFCeSincronismo(protNFCe, NFe.ide.nNF, NFe.ide.serie.ToString()))
                        GravaLog("Nao foi possível adicionar o vinculo da NFCe na tabela PDV_VD_NFCE_SINCRONISMO com a venda!");
                }

                //Altera Numeracao de Nota
                if (!AtualizaNumeracaoNota(NFe.ide.serie.ToString(), NFe.ide.nNF))
                {
                    GravaLog("Não foi possivel alterar o controle de numeração da nota");
                }

                //Atualiza número de nota na venda do PdvMob
                if (!AlteraVenda(codigoVenda, NFe.ide.nNF, protNFCe.UrlDanfe, NFe.InfAdic.infCpl, NFe.ide.tpEmis, protNFCe.chNFe, NFe.ide.cUF))
                {
                    GravaLog("Nao foi possível alterar os dados da NFCe na venda.");
                }

                //Atualiza Tabela Est_nota
                if (!AdicionaNFCe(NFe, protNFCe, tpEmissorExterno, NFe.ide.cUF))
                {
                    GravaLog("Nao foi possível adicionar os dados da NFCe.");
                }

                //Adiciona o vinculo da nfce com o pdvmob para itens da venda.
                if (!AdicionaVinculoNFCe(protNFCe.nProt, protNFCe.chNFe, clsFuncoes.TrataEcondingStringEspeciais(protNFCe.xMotivo), NFe.ide.dhEmi.ToDate(), "", 0, protNFCe.cStat))
                {
                    GravaLog("Nao foi possível adicionar o vinculo da NFCe com a venda.");
                }

                //Atualiza os dados de pis e cofins da venda do PdvMob
                if (!AtualizaDadosPisCofisNFCeItensVenda(NFe))
                {
                    GravaLog("Nao foi possível atualizar os dados de pis e cofins da NFCe na venda.");
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the remaining steps and is only written to the system log.
                // The caller is not told.
                clsFuncoes.LogSistema("Erro ao Atualiza Dados da Nota: " + ex.Message, false, false);
            }
        }

        /// <summary>
        /// Atualiza Dados da NFC-E no cabeçalho da venda
        /// </summary> 
        /// <param name="codigoVenda"> Codigo da Venda efetuada</param>
        /// <param name="lngNrNf"> Numero da nota fiscal de consumidor</param>
        /// <param name="strURL"> URL que contem o link da nota fiscal de consumidor para consulta e atualização na Sefaz</param>
        /// <param name="strInfCpl">Informações complementares da nota fiscal de consumidor</param>
        /// <param name="eTipoEmissao">Tipo de Emissão da Nota</param>
        /// <returns>Retorna(true) caso a execução seja bem sucedida e retorna false caso retorne falha</returns>
        public bool AlteraVenda(long codigoVenda, long lngNrNf, string strURL, string strInfCpl, enumTipoEmissao eTipoEmissao, string ChaveNota, int cUF = 0)
        {
            try
            {
                // The sale is loaded by company, branch, register and sale code. Only the note
                // fields are overwritten before it is saved through Venda.AlteraVenda.
                Venda venda = new Venda(this._CnDB);

                PDV_VD oVenda = new PDV_VD();
                oVenda.cd_emp = clsObjetos.intCdEmp;
                oVenda.cd_filial = clsObjetos.intCdFilial;
                oVenda.cd_cx = clsObjetos.intNrCaixa;
                oVenda.cd_vd = codigoVenda;

                if (!_CnDB.getReg<PDV_VD>(ref oVenda, 1, ""))
                {
                    this.GravaLog("Dados da venda não encontrado para a atualização do numero da nota.");
                    return false;
                }
                // The note number is written to both nr_ecf and cd_nf.
                oVenda.nr_ecf = lngNrNf;
                oVenda.cd_nf = lngNrNf;
                oVenda.url_danfe_nfce = strURL;
                oVenda.inf_cpl_nfce = strInfCpl;
                oVenda.chv_nfce = ChaveNota;
                oVenda.flag_nfce = 1;

                if (clsObjetos.Emissor == enumTipoEmissor.MFE)
                {
                    // Takes six digits at offset 31 of the digits-only key. On a 44-digit key
                    // these are the 32nd to 37th digits, and the result is stored as a number, so
                    // leading zeros are lost.
                    oVenda.nr_mfe = clsFuncoes.LimpaNumeros(ChaveNota).Substring(31, 6).ToLong();
                }

                // Emission types other than Normal and Offline leave tp_emis as it was loaded from
                // the sale. A CF-e key (the note emitted by the SAT, as in Ceará) is recorded as
                // the SP offline note is.
                bool bCFe = ChaveNota.StartsWith("CFe");
                if (eTipoEmissao == enumTipoEmissao.Normal && !bCFe)
                {
                    oVenda.tp_emis = enumTpEmis.TpEmisNormal;
                }
                else if (eTipoEmissao == enumTipoEmissao.Offline || bCFe)
                {
                    // An offline emission in SP, or a CF-e, is recorded as SAT with its number taken
                    // from the key. Other states are recorded as contingency, and bContingOffLine
                    // picks the offline contingency variant.
                    if (cUF == (int)IxledorCFe.Classes.SatUF.SP || bCFe)
                    {
                        oVenda.nr_mfe = clsFuncoes.LimpaNumeros(ChaveNota).Substring(31, 6).ToLong();
                        oVenda.tp_emis = enumTpEmis.TpEmisSAT;
                    }
                    else
                    {
                        // bContingOffLine is class state set elsewhere, so its value at this
                        // moment picks the contingency type.
                        if (!bContingOffLine)
                        {
                            oVenda.tp_emis = enumTpEmis.TpEmisConting;
                        }
                        else
                        {
                            oVenda.tp_emis = enumTpEmis.TpEmisContingOff;
                        }
                    }
                }
                venda.DadosVenda = oVenda;

                // The argument false is passed through unchanged. A failed save is logged and
                // reported as false.
                if (!venda.AlteraVenda(false))
                {
                    this.GravaLog("Não foi possivel alterar os dados da nota na venda");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                this.GravaLog(ex.Message);
                this.GravaLog(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Altera dados de PisCofins dos itens da venda
        /// </summary>
        private bool AtualizaDadosPisCofisNFCeItensVenda(NFe NFe) 
        {
            try
            {
              
                // Each item with tax and product data and a numeric product code gets its own
                // UPDATE. Other items are skipped without notice.
                foreach (Det item in NFe.det)
                {
                    if (item.Imposto != null && item.Prod != null)
                    {
                        if (item.Prod.cProd.IsNumeric())
                        {
                            // Values are put straight into the SQL text. Decimals have commas
                            // turned into dots, so a comma-decimal culture still produces valid
                            // numeric literals.
                            string query = string.Format(@"
                                                UPDATE PDV_VD_IT 
                                                SET 
                                                    CST_PIS = {0},
                                                    PERC_ALIQ_PIS = {1},
                                                    VLR_BASE_PIS = {2},
                                                    VLR_PIS = {3},
                                                    CST_COFINS = {4},
                                                    PERC_ALIQ_COFINS = {5},
                                                    VLR_BASE_COFINS = {6},
                                                    VLR_COFINS = {7}
                                                WHERE 
                                                    CD_EMP = {8}
                                                    AND CD_FILIAL = {9} 
                                                    AND CD_VD = {10}
                                                    AND CD_PROD = {11}
                                                    AND CD_IT = {12}",
                                item.Imposto.PIS.CST.ToInt32(),
                                item.Imposto.PIS.pPIS.ToString().Replace(",", "."),
                                item.Imposto.PIS.vBC.ToString().Replace(",", "."),
                                item.Imposto.PIS.vPIS.ToString().Replace(",", "."),
                                item.Imposto.COFINS.CST.ToInt32(),
                                item.Imposto.COFINS.pCOFINS.ToString().Replace(",", "."),
                                item.Imposto.COFINS.vBC.ToString().Replace(",", "."),
                                item.Imposto.COFINS.vCOFINS.ToString().Replace(",", "."),
                                clsObjetos.intCdEmp,
                                clsObjetos.intCdFilial,
                                Venda.lngCdVd,
                                item.Prod.cProd.ToLong(),
                                item.Prod.CdItem
                                );

                            // Updates run one at a time. An exception stops the loop and returns
                            // false, and items already updated keep their new values.
                            _CnDB.ExecutaSQL(query);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina AtualizaDadosPisCofisNFCeItensVenda. " + ex.Message, false, false);
                return false;
            }
        }

        /// <summary>
        /// Grava os dados da NFC-e na tabela EST_NFCE_ENV, contendo o XML da NFC-e e os dados do protocolo
        /// </summary>
        private bool AdicionaNFCe(NFe NFe, infProt protNFCe, ZalreRo.Objetos.TipoEmissorExterno tpEmissorExterno, int cUF = 0)
        {
            // objNFCE carries only the key (company, branch, series, number) for the lookup.
            // objNFCeAdd carries the values to save, so the read cannot overwrite them.
            EST_NFCE_ENV objNFCE = new EST_NFCE_ENV();
            EST_NFCE_ENV objNFCeAdd = new EST_NFCE_ENV();
            nfeProc nfeProcView = new nfeProc();
            retEnviNFe nfeRetView = new retEnviNFe();
            try
            {
                DateTime dhEmi;
                int intContSit = 0;
                int intContTpEmis = 0;

                // The database time is the default, and it is replaced by the SEFAZ receipt time
                // when that parses as a date.
                dhEmi = clsFuncoes.GetDataHora(0).ToDate();
                if (protNFCe.dhRecbto.IsDate())
                {
                    dhEmi = protNFCe.dhRecbto.ToDate();
                }

                objNFCE.cd_emp = clsObjetos.intCdEmp;
                objNFCE.cd_filial = clsObjetos.intCdFilial;
                objNFCE.cd_nf_serie = NFe.ide.serie.ToString();
                objNFCE.cd_nf = NFe.ide.nNF;

                objNFCeAdd.cd_emp = clsObjetos.intCdEmp;
                objNFCeAdd.cd_filial = clsObjetos.intCdFilial;
                objNFCeAdd.cd_nf_serie = NFe.ide.serie.ToString();
                objNFCeAdd.cd_nf = NFe.ide.nNF;
                objNFCeAdd.aut_nfce = protNFCe.nProt;
                objNFCeAdd.chv_nfce = protNFCe.chNFe;
                objNFCeAdd.ds_motivo = protNFCe.xMotivo;
                objNFCeAdd.dt_cad = dhEmi;
                // The record is marked pending (1) when there is no authorization protocol, and 0
                // when there is one.
                objNFCeAdd.sts_pend = protNFCe.nProt != "" ? 0 : 1;
                objNFCeAdd.xml_nfce = protNFCe.xmlNFe;

                // In offline contingency, a series above 100 is never marked pending. For example,
                // series 900 gives 0 even without a protocol.
                if (bContingOffLine && ((object)NFe.ide.serie).ToInt32() > 100)
                {
                    objNFCeAdd.sts_pend = 0;
                }

                PersistenciaDB.daPersistClass oNFCe = new PersistenciaDB.daPersistClass(_CnDB);

                // Updates the record if the key already exists, otherwise inserts it. Calling
                // again for the same note therefore replaces the stored data.
                if (oNFCe.Get<EST_NFCE_ENV>(ref objNFCE))
                {
                    if (!oNFCe.Update<EST_NFCE_ENV>(objNFCeAdd, true))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!oNFCe.Add<EST_NFCE_ENV>(ref objNFCeAdd, false, false, true))
                    {
                        return false;
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                this.GravaLog(ex.Message);
                this.GravaLog(ex.ToString());
                return false;
            }

        }

        /// <summary>
        /// Adiciona Vinculo da venda com a NFCe apos atualizar seus dados.
        /// </summary>
        private bool AdicionaVinculoNFCe(string strAutNFCe, string strChvNFCe, string strMotiboContg, DateTime? dhEmi, string strProtInulNfce = "", long lngCdVd = 0, string cod_stat = "")
        {
            try
            {

                PDV_VD_NFCE novoVinculo = new PDV_VD_NFCE();
                bool update = false;

                // A sale code of 0 means the current sale in Venda.lngCdVd.
                if (lngCdVd == 0)
                {
                    lngCdVd = Venda.lngCdVd;
                }
                novoVinculo.cd_emp = clsObjetos.intCdEmp;
                novoVinculo.cd_filial = clsObjetos.intCdFilial;
                novoVinculo.cd_vd = lngCdVd;


                // Only the company, branch and sale key is set here. A found row is loaded into
                // novoVinculo and then updated, otherwise a new row is inserted.
                if (this._CnDB.getReg<PDV_VD_NFCE>(ref novoVinculo, 0, ""))
                {
                    update = true;
                }

                // Company and branch are set again after the read, so the key is the current one
                // whatever getReg loaded. Every note field is overwritten, including empty
                // defaults.
                novoVinculo.cd_emp = clsObjetos.intCdEmp;
                novoVinculo.cd_filial = clsObjetos.intCdFilial;
                novoVinculo.aut_nfce = strAutNFCe;
                novoVinculo.chv_nfce = strChvNFCe;
                novoVinculo.ds_motivo_contg = strMotiboContg;
                novoVinculo.protinutil_nfce = strProtInulNfce;
                novoVinculo.dt_envio = dhEmi;
                novoVinculo.cod_stat = cod_stat;
                PersistenciaDB.daPersistClass servicoNFCE = new PersistenciaDB.daPersistClass(_CnDB);

                if (update)
                {
                    if (!servicoNFCE.Update<PDV_VD_NFCE>(novoVinculo, false))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!servicoNFCE.Add<PDV_VD_NFCE>(ref novoVinculo, false, false, true))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                this.GravaLog(ex.Message);
                this.GravaLog(ex.ToString());
                Mensagem(ex.Message.ToString(), enumTpMensagem.Critica);
                return false;
            }
        }

        /// <summary>
        /// Creates or replaces the sync-table row for the current sale with the note's number,
        /// series, key, XML and JSON. It always marks the row as pending sync.
        /// </summary>
        private bool AdicionaVinculoNFCeSincronismo(infProt protNFCe, long numeroNota, string serie)
        {
            try
            {

                // A separate key-only object is used for the lookup, so Get cannot overwrite the
                // values in novoVinculo.
                PDV_VD_NFCE_SINCRONISMO pesquisaChave = new PDV_VD_NFCE_SINCRONISMO();
                pesquisaChave.cd_emp = clsObjetos.intCdEmp;
                pesquisaChave.cd_filial = clsObjetos.intCdFilial;
                pesquisaChave.cd_cx = clsObjetos.intNrCaixa;
                pesquisaChave.cd_vd = Venda.lngCdVd;



                PDV_VD_NFCE_SINCRONISMO novoVinculo = new PDV_VD_NFCE_SINCRONISMO();
                novoVinculo.cd_emp = clsObjetos.intCdEmp;
                novoVinculo.cd_filial = clsObjetos.intCdFilial;
                novoVinculo.cd_cx = clsObjetos.intNrCaixa;
                novoVinculo.cd_vd = Venda.lngCdVd;
                novoVinculo.cd_nf = numeroNota;
                novoVinculo.cd_serie = serie;
                novoVinculo.chv_nfce = protNFCe.chNFe;
                novoVinculo.xml_nfce = protNFCe.xmlNFe;
                novoVinculo.json_nfce = protNFCe.JsonNFCe;
                novoVinculo.dt_vd = clsFuncoes.GetDataHora(0).ToDate();
                // GetHashCode on an int-based enum returns its numeric value, so the pending code
                // is stored as an integer.
                novoVinculo.st_sinc = ZalreRo.Objetos.TipoEmissao.Pendente.GetHashCode();

                PersistenciaDB.daPersistClass servicoSincNFCE = new PersistenciaDB.daPersistClass(_CnDB);

                if (servicoSincNFCE.Get<PDV_VD_NFCE_SINCRONISMO>(ref pesquisaChave))
                {
                    // When the row exists, it is updated with the new values, so a repeated call
                    // resets the row to pending with the latest XML.
                    if (!servicoSincNFCE.Update<PDV_VD_NFCE_SINCRONISMO>(novoVinculo, true))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!servicoSincNFCE.Add<PDV_VD_NFCE_SINCRONISMO>(ref novoVinculo, false, false, true))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                this.GravaLog(ex.Message);
                this.GravaLog(ex.StackTrace);
                Mensagem(ex.Message.ToString(), enumTpMensagem.Critica);
                return false;
            }
        }

        /// <summary>
        /// Atualiza número da nota fiscal na tabela est_nfce 
        /// </summary>
        /// <param name="strSerie">Serie de emissão da nota </param>
        /// <param name="intNrNf">Numero da nota que foi emitida, o sistema apenas atualiza o proximo numero dela</param>
        public bool AtualizaNumeracaoNota(string strSerie, long intNrNf)
        {
            try
            {
                clsFuncoes.LogSistema("-----------------------------Inicio Alteracao de Numeracao de Nota-----------------------------", false, false);
                MovimentoCaixa movCaixa = new MovimentoCaixa(_CnDB);

                // The row is keyed by company, branch and series. If one exists it is updated,
                // otherwise AtualizaNumeroNFCe is told to insert.
                EST_NFCE_NR oNFCeNr = new EST_NFCE_NR();
                bool update = false;

                oNFCeNr.cd_emp = clsObjetos.intCdEmp;
                oNFCeNr.cd_filial = clsObjetos.intCdFilial;
                oNFCeNr.cd_nf_serie = strSerie;

                if (this._CnDB.getReg<EST_NFCE_NR>(ref oNFCeNr, 1, ""))

                { update = true; }

                // The next number is stored, not the one just issued. For example, after note 150
                // the series holds 151, and the log shows "de 150 para 151".
                oNFCeNr.cd_nf = intNrNf + 1;

                movCaixa.DadosNFCeNr = oNFCeNr;
                // The write goes through MovimentoCaixa.DadosNFCeNr. The update flag tells it
                // whether to update or insert.
                if (!movCaixa.AtualizaNumeroNFCe(update))
                {
                    clsFuncoes.LogSistema("Falha ao alterar a numeração de notas de " + (oNFCeNr.cd_nf - 1) + " para " + oNFCeNr.cd_nf + ".", false, false);
                    return false;
                }

                clsFuncoes.LogSistema("Numeração de notas atualizada de " + (oNFCeNr.cd_nf - 1) + " para " + oNFCeNr.cd_nf + ".", false, false);
                clsFuncoes.LogSistema("-----------------------------Fim Alteração de Numeração de Nota-----------------------------", false, false);
                return true;
            }
            catch (Exception ex)
            {
                // An error writes only a generic line to the system log, while the details go to
                // GravaLog.
                clsFuncoes.LogSistema("Falha ao alterar a numeração de notas", false, false);
                this.GravaLog(ex.Message);
                this.GravaLog(ex.ToString());
                clsFuncoes.LogSistema("-----------------------------Fim Alteração de Numeração de Nota-----------------------------", false, false);
                return false;
            }
        }
    }
}
