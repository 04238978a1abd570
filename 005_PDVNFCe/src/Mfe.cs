/*
 * Sends a sale to the MFE integrator, either as a CFe or as an NFCe, and reads back the
 * integrator's reply files. The NFCe path is used when contingency is on or the system is outside
 * production. EnviarDadosVenda loads the sale from the database, builds the XML through clsItecNFe
 * and writes the request with ControleXML. It then polls the output folder through
 * HouveExitoNoRetornoDoXml, which also archives each reply it reads. The invoice number and series
 * read during a send are kept in fields so that an exception can roll the number back. The session
 * record in clsObjetos.DadosSessaoMFE is created on demand and decides both whether a number is
 * being retried and which mode is used.
 */
#region Includes
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB.Produtos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;

using Newtonsoft.Json;

using IxledorCFe.Classes;

using System.Data.Odbc;
using ZalreRo;
using ZalreRo.ClassesNFe;
using System.Xml;
#endregion

namespace PDVNFCe
{
	public partial class Mfe : IDisposable
	{
		#region Propriedades

		private Conexao.clsDBConexao _CnDB;
		public Conexao.clsDBConexao CnDB
		{
			get
			{
				return _CnDB;
			}
			set
			{
				_CnDB = value;
			}
		}

	    /// <summary>
	    /// Reports progress on the optional label and in the system log; when no label is assigned
	    /// the message is neither shown nor logged. DoEvents lets the label repaint during the long
	    /// blocking waits on the integrator.
	    /// </summary>
	    private void MostraMsg(string strMsg)
	    {
	        if (lblMsg == null)
	            return;
            Basicos.clsFuncoes.LogSistema(strMsg);
	        lblMsg.Text = strMsg;
	        Application.DoEvents();
	    }

		/// <summary>
		/// Passed by reference to LerXMLOutPut on every reply check, so it holds whatever that call
		/// leaves in it across checks.
		/// </summary>
		private string strCaminho = string.Empty;
		/// <summary>
		/// Read by TrataExcessaoPorTimeOutDeArquivoNaoEncontrado: a value containing ".xml" is
		/// loaded as a file path, anything else is shown as the error text.
		/// </summary>
		private string mensagemerro = string.Empty;
        /// <summary>
        /// Invoice number of the send in progress; reset to 0 at the start of each send, so a
        /// failure before the number is read skips the rollback.
        /// </summary>
        private int nrecf = 0;

		private bool bContingOffLine;

		/// <summary>
		/// Series read by PreencheDadosMFe; AlteraNumeracaoDeNotaEmCasoDeErro needs it, together
		/// with nrecf, to roll the number back.
		/// </summary>
		private string serie = string.Empty;

	    public Label lblMsg { get; set; }

        public static string MensagemNFCeHabilitada { get { return "NFCE HABILITADA"; } }
        public static string MensagemNFCeNaoHabilitada { get { return "NFCE DESABILITADA"; } }

        public string resposta;

        #endregion

        #region Construtor
        public Mfe(PDVNFCe.Conexao.clsDBConexao ConexaoDB)
		{
		    _CnDB = ConexaoDB;
		}
		#endregion

		#region Publicos

	    /// <summary>
	    /// Returns true on authorization and also when a reply for an already used number is found,
	    /// in which case nothing new is sent. Returns false on any data, configuration or
	    /// integrator failure, with the message already shown to the operator.
	    /// </summary>
	    public bool EnviarDadosVenda()
		{
		    clsItecNFe ZalreRo;
            var NFe = new NFe();

            var ControleXml = new ControleXML();
            var TabelaVenda = new Venda(clsObjetos.CN);
            long ultimonf = 0;
            string erro = string.Empty;
            bool notaAutorizada = false;
            nrecf = 0;

		    try
		    {
		        // The session record must exist before PreencheDadosMFe and the contingency checks
		        // below read it, so it is created for today's date if missing.
		        if (clsObjetos.DadosSessaoMFE == null)
		            GravaSessaoMFe(ExtensionMethods.FormatarData(clsFuncoes.GetData(), "dd/MM/yyyy").ToDate());

		        var codigoAtivacaoMfe = string.Empty;
		        var Retorno = string.Empty;
		        var xml = string.Empty;
		        var xmlNFCeEnviada = string.Empty;
		        var xmlRetorno = string.Empty;
		        var vencimento = string.Empty;

		        if (!PreencheDadosMFe(ref NFe, ref codigoAtivacaoMfe, ref serie))
		            return false;

		        // Rewrites the emission time as an ISO 8601 string with offset, which the
		        // contingency call later reformats to "yyyyMMddHHmmss".
		        NFe.ide.dhEmi = NFe.ide.dhEmi.ToDate().ToString("yyyy-MM-ddTHH:mm:sszzz");

		        var ret = TabelaVenda.BuscaNumeroNotaAtual(ref ultimonf, ref erro);

		        if (!ret)
		        {
		            clsFuncoes.Critica("Não foi possivel localizar a numeração da nota do caixa.");
		            return false;
		        }

                nrecf = ultimonf.ToInt32();

		        // A number different from the stored session means a fresh attempt, so the session
		        // is advanced. For example, with stored 151 and current 152, 152 is stored and
		        // sent. The same number means an earlier attempt with it may already have been
		        // processed, so the integrator is asked for that reply before anything is resent;
		        // a non-empty Retorno then skips the whole send block.
		        if (clsObjetos.DadosSessaoMFE.ultima_sessao == 0 || clsObjetos.DadosSessaoMFE.ultima_sessao != nrecf)
		        {
		            clsObjetos.DadosSessaoMFE.ultima_sessao = nrecf;
		            AlteraUltimaSessaoMfe(ref clsObjetos.DadosSessaoMFE);
		        }
		        else if (clsObjetos.DadosSessaoMFE.ultima_sessao == nrecf)
		        {
		            Retorno = BuscaUltimoDocumentoEmitidoNaSessao(nrecf.ToString(), codigoAtivacaoMfe, clsObjetos.DadosSessaoMFE.ultima_sessao.ToString());
		        }

                // Contingency XML is produced outside production or when the session flags
                // contingency; the same two conditions select the NFCe parsing in
                // HouveExitoNoRetornoDoXml.
                bool emModoDeContingencia = !clsParametros.AMBIENTE_PRODUCAO_NFCE || clsObjetos.DadosSessaoMFE.ContingenciaHabilitada();

		        if (Retorno == string.Empty)
		        {
                    // The session number, formatted with the "00000000" pattern, becomes the
                    // second identifier of the request and part of the archived input name.
                    vencimento = clsObjetos.DadosSessaoMFE.ultima_sessao.Formatar("00000000").ToString();
                    ZalreRo = new clsItecNFe();
                    ZalreRo.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();
                    var ret1 = InstanciaDadosItecNFe(ref ZalreRo, emModoDeContingencia);

                    if (!ret1)
		            {
		                return false;
		            }
		            // Version string handed to GerarXmlMfe: "0.08" when the state code matches
		            // SatUF.SP, otherwise "0.07", and "0.10" whenever the updated layout parameter
		            // is set.
		            var urs = NFe.ide.cUF == SatUF.SP.GetHashCode() ? "0.08" : "0.07";

		            if (clsParametros.HABILITAR_LAYOUT_SAT_ATUALIZADO)
		            {
		                urs = "0.10";
		            }

		            xml = ZalreRo.GerarXmlMfe(NFe, emModoDeContingencia, urs);

		            if (!emModoDeContingencia)
		            {
		                Retorno = ControleXml.EnviarVenda(nrecf.ToString(), vencimento, codigoAtivacaoMfe, xml);
		            }
		            else
		            {
		                // The contingency request carries the XML Base64-encoded plus key,
		                // emission time and total. Its envelope still holds the NFCe, so
		                // ObtemNFCeEnviada extracts it for the later protNFe merge.
		                Retorno = ControleXml.EnviarVendaContingencia(nrecf.ToString(), vencimento, codigoAtivacaoMfe, clsFuncoes.Base64Encode(xml), NFe.infNFe.ID, ExtensionMethods.FormatarData(NFe.ide.dhEmi.ToString(), "yyyyMMddHHmmss"), NFe.Total.ICMSTot.vNF.Formatar("N2"), clsParametros.AMBIENTE_PRODUCAO_NFCE);
                        
                        xmlNFCeEnviada = ObtemNFCeEnviada(Retorno);
		            }

                    //ARMAZENA O INPUT DO CFE
                    GerarXMLInput(Retorno, clsObjetos.FoldeInputMFe.ToString(), vencimento);

		            // On return Retorno holds the pipe-separated reply text and xmlRetorno the
		            // whole reply document, replacing the request envelope that was in Retorno.
		            if (!HouveExitoNoRetornoDoXml(nrecf.ToString(), ref Retorno, ref xmlRetorno))
		            {
		                if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() || !clsParametros.AMBIENTE_PRODUCAO_NFCE)
		                {
		                    // Field 6 of the reply is a Base64 XML, and the second xMotivo in it
		                    // is shown. A reply with fewer fields throws here, which reaches the
		                    // catch and rolls the number back.
		                    var descompactado = clsFuncoes.Base64Decode(Retorno.Split('|')[6]);
		                    var node = new XmlDocument();

		                    node.LoadXml(descompactado);

		                    var motivo = node.GetElementsByTagName("xMotivo")[1].InnerText;
		                    clsFuncoes.Critica(string.Format("Falha ao emitir NFCe: {0}", motivo));

		                    var mensagem = string.Format("Erro NFCe: {0}", Retorno);
		                    clsFuncoes.LogSistema(mensagem);
		                }
		                else
		                {
                            clsFuncoes.Critica("Falha ao capturar o retorno do Integrador MFE.");
		                    var mensagem = string.Format("Erro MFE: {0}", Retorno);
		                    clsFuncoes.LogSistema(mensagem);
		                }

                        // The reply text itself can switch modes: "NFCE HABILITADA" moves the
                        // session into contingency and "NFCE DESABILITADA" takes it out, affecting
                        // the next send.
                        if (xmlRetorno.ToUpper().Contains(MensagemNFCeHabilitada))
                        {
                            AlteraSessaoParaContingencia(clsObjetos.DadosSessaoMFE.ultima_sessao.ToLong(), MensagemNFCeHabilitada, Retorno);

                            if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada())
                                clsFuncoes.Informacao(MensagemNFCeHabilitada);
                        }
                        else if (xmlRetorno.ToUpper().Contains(MensagemNFCeNaoHabilitada))
                        {
                            RetiraSessaoContingenciaMFE();
                        }
                        return false;
		            }

                    notaAutorizada = true;

                    // In CFe mode the key and protocol come straight from pipe fields 8 and 7, and
                    // field 7 also fills the receipt-time argument. The last argument is the raw
                    // reply text.
                    if (!clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() && clsParametros.AMBIENTE_PRODUCAO_NFCE)
		            {
		                var array = Retorno.Split('|');
		                AtualizaDadosNota(NFe, array[8], array[7], array[7], Retorno);
		            }
		            else
		            {
		                // In NFCe mode the key, protocol and receipt time come from the decoded
		                // field 6. The saved note is the sent NFCe with a protNFe built from that
		                // reply appended.
		                var array = Retorno.Split('|');
		                var node = new XmlDocument();

		                node.LoadXml(clsFuncoes.Base64Decode(array[6]));

		                var chNfe = string.Format("NFe{0}", node.GetElementsByTagName("chNFe")[0].InnerText);
		                var nProt = node.GetElementsByTagName("nProt")[0].InnerText;
		                var dhRecibo = node.GetElementsByTagName("dhRecbto")[0].InnerText;

		                var xmlNFCeXml = new XmlDocument();
		                xmlNFCeXml.LoadXml(xmlNFCeEnviada);

		                AdicionaElementoProtNFe(ref xmlNFCeXml, ref xmlNFCeEnviada, node);
		                AtualizaDadosNota(NFe, chNfe, nProt, dhRecibo, xmlNFCeEnviada);
		            }
		        }

		    }
		    catch (Exception erroao)
		    {
		        // The full exception goes to the log while the operator only sees its message.
		        Basicos.clsFuncoes.LogSistema(erroao.ToString());
		        Basicos.clsFuncoes.Critica(erroao.Message);

                // Any exception before authorization, including a timeout while waiting for the
                // reply file, rolls the invoice number back by one. This lets the same number be
                // reused on the next attempt.
                if (!notaAutorizada)
                    TrataExcessaoPorTimeOutDeArquivoNaoEncontrado();

                return false;
            }

			return true;
		}

        /// <summary>
        /// Strips line breaks, tabs and the XML declaration so the envelope parses, then takes the
        /// first Parametro whose first child reads "DADOS" in any case. Its last child is
        /// Base64-decoded and the first NFe element in the result is returned. With no such
        /// parameter, content stays empty and LoadXml throws to the caller.
        /// </summary>
        string ObtemNFCeEnviada(string retorno)
        {
            var xml = new XmlDocument();

            xml.LoadXml(retorno.Clone().ToString().
                    Replace("\r", "").
                    Replace("\n", "").
                    Replace("\t", "").
                    Replace("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", ""));

            var listaParametros = xml.SelectNodes("/Integrador/Componente/Metodo/Parametros/Parametro");

            var content = string.Empty;

            for (int i = 0; i < listaParametros.Count; i++)
            {
                if (listaParametros[i].FirstChild.InnerText.ToString().ToUpper() == "DADOS")
                {
                    content = clsFuncoes.Base64Decode(listaParametros[i].LastChild.InnerText);
                    break;
                }
            }

            var xmlNFCe = new XmlDocument();
            xmlNFCe.LoadXml(content);
            
            return xmlNFCe
                .GetElementsByTagName("NFe")[0]
                .OuterXml;
        }

		/// <summary>
		/// Builds protNFe/infProt from the authorization reply and appends it under the document's
		/// first child, the NFe element produced by ObtemNFCeEnviada. It then writes the updated
		/// XML back through the string reference.
		/// </summary>
		private void AdicionaElementoProtNFe(ref XmlDocument xmlNFCeXml, ref string xmlNFCe, XmlDocument xmlRetorno)
		{
			XmlElement ProtNFe = xmlNFCeXml.CreateElement("protNFe");

            XmlElement infProt = xmlNFCeXml.CreateElement("infProt");

            ProtNFe.Attributes.RemoveAll();
            infProt.Attributes.RemoveAll();

            XmlElement dhRecibo = xmlNFCeXml.CreateElement("dhRecbto");
			XmlElement chNFe = xmlNFCeXml.CreateElement("chNFe");
			XmlElement nProt = xmlNFCeXml.CreateElement("nProt");
			XmlElement cStat = xmlNFCeXml.CreateElement("cStat");
			XmlElement digVal = xmlNFCeXml.CreateElement("digVal");
			XmlElement tpAmb = xmlNFCeXml.CreateElement("tpAmb");
			XmlElement xMotivo = xmlNFCeXml.CreateElement("xMotivo");
			XmlElement verAplic = xmlNFCeXml.CreateElement("verAplic");

            chNFe.InnerText = xmlRetorno.GetElementsByTagName("chNFe")[0].InnerText;
            nProt.InnerText = xmlRetorno.GetElementsByTagName("nProt")[0].InnerText;
			dhRecibo.InnerText = xmlRetorno.GetElementsByTagName("dhRecbto")[0].InnerText;
			// cStat and xMotivo take the second occurrence in the reply, while the other fields
			// take the first.
			cStat.InnerText = xmlRetorno.GetElementsByTagName("cStat")[1].InnerText;
			digVal.InnerText = xmlRetorno.GetElementsByTagName("digVal")[0].InnerText;
			tpAmb.InnerText = xmlRetorno.GetElementsByTagName("tpAmb")[0].InnerText;
			xMotivo.InnerText = xmlRetorno.GetElementsByTagName("xMotivo")[1].InnerText;
			verAplic.InnerText = xmlRetorno.GetElementsByTagName("verAplic")[0].InnerText;



            infProt.AppendChild(chNFe);
            infProt.AppendChild(nProt);
            infProt.AppendChild(dhRecibo);
            infProt.AppendChild(cStat);
            infProt.AppendChild(digVal);
            infProt.AppendChild(tpAmb);
            infProt.AppendChild(xMotivo);
            infProt.AppendChild(verAplic);
            infProt.AppendChild(verAplic);

            ProtNFe.AppendChild(infProt);

            xmlNFCeXml.FirstChild.AppendChild(ProtNFe);

            xmlNFCe = xmlNFCeXml.OuterXml;
		}


		#region TrataExcessaoPorTimeOutDeArquivoNaoEncontrado
		/// <summary>
		/// Rollback must run before the message, so the number is already free when the operator
		/// retries after the warning.
		/// </summary>
		private void TrataExcessaoPorTimeOutDeArquivoNaoEncontrado()
		{
			Venda TabelaVenda = new Venda(clsObjetos.CN);

			var xmlRetorno = new XmlDocument();

			AlteraNumeracaoDeNotaEmCasoDeErro();

			if (mensagemerro.Contains(".xml"))
			{
				xmlRetorno.Load(mensagemerro);
				Basicos.clsFuncoes.Critica("Tempo limite de espera por retorno atingido.");
				Basicos.clsFuncoes.LogSistema(xmlRetorno.InnerXml);
			}
			else
			{
				Basicos.clsFuncoes.Critica(mensagemerro);
			}
		}
		#endregion

		#region AlteraNumeracaoDeNotaEmCasoDeErro
		/// <summary>
		/// Sets the series counter back one step. For example, a failed note 152 leaves the counter
		/// at 151, so the next send reuses 152. With nrecf at 0 or below nothing is changed.
		/// </summary>
		private void AlteraNumeracaoDeNotaEmCasoDeErro()
		{
			if (nrecf <= 0)
				return;

			if(!AtualizaNumeracaoNota(serie, nrecf - 1))
			{
                clsFuncoes.LogSistema("Não foi possivel alterar o controle de numeração da nota");
			}
		}
		#endregion

		#region PreencheDadosMFe
		/// <summary>
		/// For callers that need no ECF number; the value read is discarded.
		/// </summary>
		private bool PreencheDadosMFe(ref ZalreRo.ClassesNFe.NFe NFCe, ref string codigoAtivacaoMfe, ref string serieNf)
		{
			var nrECFDaNota = 0;
			return PreencheDadosMFe(ref NFCe, ref codigoAtivacaoMfe, ref serieNf, ref nrECFDaNota);
		}
		#endregion

		#region PreencheDadosMFe
		/// <summary>
		/// Loads the current sale (company, branch, register and sale code) with normal-status
		/// items. The series, activation code and ECF number come from the first row, and
		/// PreencheDados then fills the NFe from the same data set.
		/// </summary>
		private bool PreencheDadosMFe(ref ZalreRo.ClassesNFe.NFe NFCe, ref string codigoAtivacaoMfe, ref string serieNf, ref int nrECFDaNota)
		{
            StringBuilder cSQL = new StringBuilder();
            DataSet dtsMFe = new DataSet();

            MostraMsg("Preenchendo dados da MFe...");

            cSQL = Imposto.ObtemDadosNota(clsObjetos.intCdEmp, clsObjetos.intCdFilial, clsObjetos.intNrCaixa, Venda.lngCdVd, string.Empty, 0, enumStProdVd.stNormal);

            if (!_CnDB.getReg(ref dtsMFe, cSQL))
            {
                Basicos.clsFuncoes.Critica("Dados da venda não encontrado para transmissão da NFCe.");
                return false;
            }

            serieNf = dtsMFe.Tables[0].Rows[0]["cd_nf_serie"].ToString();
            codigoAtivacaoMfe = dtsMFe.Tables[0].Rows[0]["cod_ativacao_mfe"].ToString();
            nrECFDaNota = dtsMFe.Tables[0].Rows[0]["nr_ecf"].ToInt32();

            return PreencheDados(ref NFCe, dtsMFe);
        }
        #endregion

		#region InutilizaDocumentoNFCeEmContingencia
		/// <summary>
		/// Builds the current sale as contingency XML and writes a cancellation request for it,
		/// using the ECF number as both identifiers. No reply is awaited, and true is returned even
		/// when the catch runs.
		/// </summary>
		public bool InutilizaDocumentoNFCeEmContingencia()
		{
			string Retorno;
            string Enviar = string.Empty;
            bool ambienteProducaoLiberado = false;
            int nrEcf = 0;

            ZalreRo.clsItecNFe ZalreRo;
            NFe NFCe = new NFe();

			var ControleXML = new ControleXML();

			try
			{
				if (clsObjetos.DadosSessaoMFE == null)
					GravaSessaoMFe(ExtensionMethods.FormatarData(clsFuncoes.GetData(), "dd/MM/yyyy").ToDate());

				// Equivalent to "not production, or contingency enabled", so certificate and token
				// data are loaded only in the NFCe case.
				ambienteProducaoLiberado = !(clsParametros.AMBIENTE_PRODUCAO_NFCE && !clsObjetos.DadosSessaoMFE.ContingenciaHabilitada());
                
				// Enviar first receives the activation code, which is passed into the cancellation
				// call; the resulting request envelope then replaces it.
				if (!PreencheDadosMFe(ref NFCe, ref Enviar, ref serie, ref nrEcf)) return false;

				MostraMsg("Preparando dados para a inutilização do NFCe...");

				ZalreRo = new clsItecNFe();
                ZalreRo.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();
                var ret1 = InstanciaDadosItecNFe(ref ZalreRo, ambienteProducaoLiberado);

                if (!ret1)
				{
					return false;
				}

                var urs = NFCe.ide.cUF == SatUF.SP.GetHashCode() ? "0.08" : "0.07";

                if (clsParametros.HABILITAR_LAYOUT_SAT_ATUALIZADO)
                {
                    urs = "0.10";
                }
                Retorno = ZalreRo.GerarXmlMfe(NFCe, true, urs);


                Retorno = AtualizaXML(Retorno);
				// The Base64 payload is the XML after AtualizaXML, not the raw output of
				// GerarXmlMfe.
				Enviar = ControleXML.CancelamentoUltimaVendaContingencia(nrEcf.ToString(), nrEcf.ToString(), Enviar, clsFuncoes.Base64Encode(Retorno), NFCe.infNFe.ID, NFCe.ide.dhEmi, NFCe.Total.ICMSTot.vNF.Formatar("N2"), clsParametros.AMBIENTE_PRODUCAO_NFCE);


                //ARMAZENA O INPUT DO CFE
                GerarXMLInput(Enviar, clsObjetos.FoldeInputMFe.ToString(), nrEcf.ToString());
            }
			catch
			{
				clsFuncoes.LogSistema("Não foi possível inutilizar em contigência do MFE a nota com os seguintes dados", false, false);
				clsFuncoes.LogSistema(" Numero: " + NFCe.infNFe.ID, false, false);
				clsFuncoes.LogSistema(" Chave : " + NFCe.protNFe.chNFe, false, false);
			}
            return true;
        }
        #endregion

		#region InstanciaDadosItecNFe
		/// <summary>
		/// Creates the NFCe and NFCe/xml folders under the working directory when missing. When the
		/// flag is set, it also loads certificate serial, PIN, ID token and CSC token from the
		/// register's PDV_CX_NFCE row, failing if that row is missing. The CFe path leaves these
		/// unset.
		/// </summary>
		private bool InstanciaDadosItecNFe(ref ZalreRo.clsItecNFe ZalreRo, bool contingenciaLiberada = true)
		{
			var dir = Path.Combine(Environment.CurrentDirectory, "NFCe");
			var diretorioXml = Path.Combine(dir, "xml");

			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			if (!Directory.Exists(diretorioXml))
				Directory.CreateDirectory(diretorioXml);

            var caixa = new PDV_CX_NFCE();
		    caixa.cd_emp = clsObjetos.intCdEmp;
		    caixa.cd_filial = clsObjetos.intCdFilial;
		    caixa.cd_cx = clsObjetos.intNrCaixa;

            if (contingenciaLiberada)
            {
                if (_CnDB.getReg(ref caixa))
                {
                    ZalreRo.SerialCertificado = caixa.serial_cert;
                    ZalreRo.IDToken = caixa.id_token;
                    ZalreRo.CSCToken = caixa.csc_token;
                    ZalreRo.certpass = caixa.pin_cert;
                    ZalreRo.URLConsChave = clsParametros.URL_CONSULTA_NFCE;
                }
                else
                {
                    clsFuncoes.Critica("Dados de configuração da NFCe referentes ao certificado digital não encontrados.");
                    return false;
                }
            }


			ZalreRo.FolderNFe = dir;
			ZalreRo.FolderDestinoXml = diretorioXml;
			return true;
		}
		#endregion

		#region BuscaUltimoDocumentoEmitidoNaSessao
		/// <summary>
		/// First polls the output folder for a late reply with a time limit of 10, and returns it
		/// if it reports success; a failure there is only logged. Otherwise it requests the last
		/// document of the session, passing the session number twice, and waits again. It returns
		/// an empty string when neither attempt succeeds.
		/// </summary>
		private string BuscaUltimoDocumentoEmitidoNaSessao(string NumeroCupomEmitido, string CodigoDeAtivacaoMfe, string UltimaSessaoMfe)
		{
			ControleXML ControleXML = new ControleXML();
			string Retorno = string.Empty;
			string Enviar;
			string xml = string.Empty;

			try
			{
				MostraMsg("Verificando se houve retorno tardio do documento do MFe...");
				if (HouveExitoNoRetornoDoXml(NumeroCupomEmitido, ref Retorno, 10))
					return Retorno;
			}
			catch (Exception)
			{
                clsFuncoes.LogSistema("Verificando se houve retorno tardio do documento do MFe... Não localizado!");
			}

			MostraMsg("Solicitando dados da ultima sessão do MFe...");
			Enviar = ControleXML.ConsultaUltimoDocumentoEmitidoNaSessao(NumeroCupomEmitido, CodigoDeAtivacaoMfe, UltimaSessaoMfe, UltimaSessaoMfe);

            //ARMAZENA O INPUT DO CFE
            GerarXMLInput(Enviar, clsObjetos.FoldeInputMFe.ToString(), string.Empty);

            if (!HouveExitoNoRetornoDoXml(NumeroCupomEmitido, ref Retorno))
				Retorno = string.Empty;

			return Retorno;
		}
        #endregion

        #region HouveExitoNoRetornoDoXml
        /// <summary>
        /// Convenience overload that discards the reply document.
        /// </summary>
        private bool HouveExitoNoRetornoDoXml(string NumeroCupom, ref string Retorno, int TempoMaximoResposta = 0)
		{
			string xml = string.Empty;
			return HouveExitoNoRetornoDoXml(NumeroCupom, ref Retorno, ref xml, TempoMaximoResposta);
		}
		#endregion

		#region HouveExitoNoRetornoDoXml
		/// <summary>
		/// Reads the reply file for the coupon number and archives it. The reply text is then taken
		/// from the first child of the third child of the Integrador root and returned through
		/// Retorno. A "NÃO LOCALIZADO" result from LerXMLOutPut means no reply in time and returns
		/// false before anything is archived.
		/// </summary>
		private bool HouveExitoNoRetornoDoXml(string NumeroCupom, ref string Retorno, ref string xml, int TempoMaximoResposta = 0)
		{
			clsFuncoes.LogSistema("Retorno Integrador: Verificando retorno do Integrador...", false);
			XmlDocument docXml = new XmlDocument();
			bool existeSucesso = false;

			clsFuncoes.LogSistema(string.Format("Pasta OUTPUT: {0}", clsObjetos.FoldeOutputMFe), false);

			string strRetorno = LerXMLOutPut(NumeroCupom
				, clsObjetos.FoldeOutputMFe
				, ref strCaminho
				, 1
				, TempoMaximoResposta
			);

			if (strRetorno.ToUpper().Contains("NÃO LOCALIZADO"))
			{
				return false;
			}


			docXml.Load(strRetorno);

			var Identificador = docXml.GetElementsByTagName("Identificador")[0].FirstChild.InnerText.ToInt32();
			xml = docXml.OuterXml;
			Retorno = docXml.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;

			var arrMensagem = Retorno.Split('|');

			ArmazenaRetornoIntegrador(docXml, Identificador);

            if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() || !clsParametros.AMBIENTE_PRODUCAO_NFCE)
            {
                clsFuncoes.LogSistema("Retorno MFE: Retorno para NFCe identificado.", false);

                // NFCe success needs at least seven pipe fields and a decoded field 6 containing
                // both cStat 100 and cStat 104.
                return (arrMensagem.Length >= 7 && clsFuncoes.Base64Decode(arrMensagem[6]).ToUpper().Contains("<CSTAT>100</CSTAT>") && clsFuncoes.Base64Decode(arrMensagem[6]).ToUpper().Contains("<CSTAT>104</CSTAT>"));
            }
            else
            {
                clsFuncoes.LogSistema("Retorno Integrador: Retorno para CFE identificado.", false);
                
                // CFe success is any pipe field containing "EMITIDO COM SUCESSO"; every field up
                // to that one is logged.
                foreach (string item in arrMensagem)
                {
                    clsFuncoes.LogSistema(item, false);
                    if (item.ToUpper().Contains("EMITIDO COM SUCESSO"))
                    {
                        existeSucesso = true;
                        break;
                    }
                }

                return existeSucesso;
            }
        }
        #endregion

        #region ArmazenaRetornoIntegrador
        /// <summary>
        /// Saves the reply under working directory/model/xml/yyyyMMdd/RetornoIntegrador. The file
        /// name is the session number, the yyyyMMddHHmmss timestamp and the complement joined, so
        /// session 152 with no complement gives "152" followed by 14 digits. Save errors are logged
        /// and not rethrown.
        /// </summary>
        public void ArmazenaRetornoIntegrador(XmlDocument docXmlRetorno, int numeroSessaoRetorno, string complemento = "")
        {
            clsFuncoes.LogSistema("Retorno Integrador: Armazenando retorno do integrador...", false);

            try
            {
                var modelo = "MFe";

                if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() || !clsParametros.AMBIENTE_PRODUCAO_NFCE)
                    modelo = "NFCe";

                var diretorio = string.Format("{0}/{1}/{2}/{3}/{4}", Environment.CurrentDirectory, modelo, "xml", ExtensionMethods.FormatarData(DateTime.Now, "yyyyMMdd"), "RetornoIntegrador");
                var arquivo = string.Format("{0}/{1}/{2}/{3}/{4}/{5}{6}{7}.xml", Environment.CurrentDirectory, modelo, "xml", ExtensionMethods.FormatarData(DateTime.Now, "yyyyMMdd"), "RetornoIntegrador", numeroSessaoRetorno, ExtensionMethods.FormatarData(DateTime.Now, "yyyyMMddHHmmss"), complemento);

                if (!Directory.Exists(diretorio))
                    Directory.CreateDirectory(diretorio);

                docXmlRetorno.Save(arquivo);

                clsFuncoes.LogSistema(string.Format("Retorno Integrador: Retorno armazenado com sucesso em {0}.", arquivo), false);
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema("Retorno Integrador: Erro ao salvar o xml do retorno.", false);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The connection passed in is not released here; disposing only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
