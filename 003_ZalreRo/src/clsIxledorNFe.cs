/*
 * Issues, cancels and voids NFC-e documents and queries their status, choosing at each call
 * between direct web-service calls (clsServicos), an external panel, MIDe, or a SAT/MFe device
 * reached through IxledorCFe. Most operations call SetConfig first, because it creates the daily
 * output folders and copies folders, proxy, tokens and the certificate into the static clsObjetos
 * that generation, signing and sending then read. The send paths generate and sign one XML per
 * note and wrap the files in a batch through MontaLote, which leaves its path in strDirXmlLote for
 * the send that follows. When a protocol comes back, the signed document and the response are
 * merged into a processed file whose XML is returned to the caller. Cancellation and voiding turn
 * most failures into a cStat "999" result that carries regenerated request XML. The MFe payment
 * methods split pipe-separated replies from the integrator.
 */
using ZalreRo.Basicos;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using ZalreRo.WebService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ZalreRo
{
	/// <summary>
	/// Holds configuration only in public properties read at call time, apart from strDirXmlLote
	/// and the TpEmisExterno rewrite done in Enviar; the shared folders and certificate live in
	/// clsObjetos, so other instances see the last SetConfig made by any of them.
	/// </summary>
	public class clsIxledorNFe
	{
		/// <summary>
		/// Set by MontaLote to the batch file just written and read right after by the method that
		/// built it; each batch overwrites it.
		/// </summary>
		private string strDirXmlLote;

		/// <summary>
		/// MontaLote writes indSinc 1 only when this is 1 and the batch holds exactly one file;
		/// every other case writes 0.
		/// </summary>
		public int IndSincrono { get; set; }

		/// <summary>
		/// Must name an existing folder, or SetConfig throws; copied to clsObjetos.FolderNFe.
		/// </summary>
		public string FolderNFe { get; set; }

		/// <summary>
		/// Root under which SetConfig and GerarXmlMfe create a yyyyMMdd folder with NFe and Lote
		/// subfolders; also handed to the MFe integrator as its XML folder.
		/// </summary>
		public string FolderDestinoXml { get; set; }

		/// <summary>
		/// Serial, file bytes and password are passed together to clsCertificado.GetCertificado;
		/// the MFe contingency path in GerarXmlMfe passes the serial and password with null bytes.
		/// </summary>
		public string SerialCertificado { get; set; }

		public byte[] ArquivoCertificado { get; set; }

		public string certpass { get; set; }

		public Proxy Proxy { get; set; }

		public string IDToken { get; set; }

		public string CSCToken { get; set; }

		/// <summary>
		/// In Enviar it turns Painel mode into DiretoSefaz; in the direct and new-panel sends it
		/// skips the network and builds a local result from the signed file.
		/// </summary>
		public bool Contigencia { get; set; }

		/// <summary>
		/// For cUF 23, a false value sends direct batches to the MFe device through EnviaCFe
		/// instead of the NFC-e web service.
		/// </summary>
		public bool NFCeHabilitada { get; set; }

		/// <summary>
		/// Copied into every clsServicos created here; ConsultaNFe also logs it.
		/// </summary>
		public long Timeout { get; set; }

		/// <summary>
		/// Copied to clsObjetos only when non-empty, so an empty value keeps whatever clsObjetos
		/// already holds.
		/// </summary>
		public string URLConsChave { get; set; }

		/// <summary>
		/// The SAT properties are copied into a new IxledorCFe instance for each send or
		/// cancellation; RegTribISSQNSAT is copied only by EnviaCFe.
		/// </summary>
		public string SATCodigoAtivacao { get; set; }

		public string SATCNPJSoftwareHouse { get; set; }

		public string SATSignAC { get; set; }

		public int SATCodigoCaixa { get; set; }

		public int SATFabricante { get; set; }

		public bool SATIndRatISSQN { get; set; }

		public int RegTribISSQNSAT { get; set; }

		public string FolderInputMFe { get; set; }

		public string FolderOutputMFe { get; set; }

		/// <summary>
		/// Chooses the send route in Enviar; Enviar may rewrite it, and the new value persists for
		/// later calls on the same instance.
		/// </summary>
		public TipoEmissorExterno TpEmisExterno { get; set; }

		public string UrlEmissorExterno { get; set; }

		public string VersaoLayoutMFEeSAT { get; set; }

		public bool EmissorMFE { get; set; }

		/// <summary>
		/// Passed to each ValidarAssinarXML call in this class, including the one inside
		/// EnviarLoteNFCeDiretoPDV, which reads this property rather than its own parameter.
		/// </summary>
		public bool Versao3QrCode { get; set; }

		/// <summary>
		/// Sends one note by wrapping it in a single-item list and routing it by TpEmisExterno;
		/// only infProt of the route's result is returned.
		/// </summary>
		public infProt Enviar(NFe NFe)
		{
			try
			{
				infProt infProt = new infProt();
				List<NFe> lstNFe = new List<NFe> { NFe };
				// Painel mode in contingency falls back to the direct send, and an unset mode (0)
				// with a panel URL becomes Painel. Either rewrite is stored in the property, so a
				// Painel instance that once ran in contingency stays DiretoSefaz afterwards.
				if (TpEmisExterno == TipoEmissorExterno.Painel && Contigencia)
				{
					TpEmisExterno = TipoEmissorExterno.DiretoSefaz;
				}
				else if (TpEmisExterno == 0 && UrlEmissorExterno.Length > 0)
				{
					TpEmisExterno = TipoEmissorExterno.Painel;
				}
				// Painel and MidE have their own senders; every other value, including DiretoSefaz
				// and NewPainel, goes to the direct PDV send with the Versao3QrCode setting.
				if (TpEmisExterno == TipoEmissorExterno.Painel)
				{
					infProt = EnviarDadosPainel(lstNFe).infProt;
				}
				else if (TpEmisExterno == TipoEmissorExterno.MidE)
				{
					infProt = EnviarDadosMIDe(lstNFe).infProt;
				}
				else
				{
					infProt = EnviarLoteNFCeDiretoPDV(lstNFe, Versao3QrCode).infProt;
				}
				return infProt;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Sends only when TpEmisExterno is NewPainel; any other mode returns an empty infProt
		/// without sending anything.
		/// </summary>
		public infProt EnviarNFCeNewPainel(NFe NFe)
		{
			try
			{
				infProt result = new infProt();
				List<NFe> lstNFe = new List<NFe> { NFe };
				if (TpEmisExterno == TipoEmissorExterno.NewPainel)
				{
					result = EnviarDadosNewPainel(lstNFe).infProt;
				}
				return result;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Resends a note whose XML the caller already holds: the XML is saved as
		/// &lt;chave&gt;-nfce.xml under the day's NFe folder, optionally signed, and then passed as
		/// a prebuilt file with lngCdNF as the batch number. SetConfig runs first so
		/// clsObjetos.FolderXml points at today's folder.
		/// </summary>
		public infProt EnviarContingencia(string strChave, string strXML, long lngCdNF, bool booAssinar)
		{
			try
			{
				infProt infProt = new infProt();
				SetConfig();
				string obj = strChave + "-nfce.xml";
				string obj2 = Path.Combine(clsObjetos.FolderXml, "NFe");
				if (!string.IsNullOrEmpty(obj2))
				{
					// A trailing backslash is dropped before the existence check and before the
					// file name is appended.
					if (obj2.Substring(obj2.Length - 1, 1) == "\\")
					{
						obj2 = obj2.Substring(0, obj2.Length - 1);
					}
					if (Directory.Exists(obj2))
					{
						obj2 = Path.Combine(obj2, obj);
						obj = obj2;
						// Any earlier file for the same key is replaced; LoadXml parses the string
						// first, so malformed XML throws before anything is written.
						if (File.Exists(obj))
						{
							File.Delete(obj);
						}
						XmlDocument xmlDocument = new XmlDocument();
						xmlDocument.LoadXml(strXML);
						xmlDocument.Save(obj);
						// Signing is validated against the NFe schema at layout version 4.00, the
						// same version the prebuilt-file branch of the sender uses for the batch.
						if (booAssinar)
						{
							clsValidarXML clsValidarXML = new clsValidarXML();
							clsValidarXML.TipoSchema = Objetos.enumSchema.NFENFe;
							clsValidarXML.ValidarAssinarXML(obj, "4.00", null, null, Versao3QrCode);
						}
					}
					else
					{
						Exception ex = new Exception("Diretório de destino não encontrado.");
						throw ex;
					}
				}
				else
				{
					Exception ex = new Exception("Diretório de destino não encontrado.");
					throw ex;
				}
				// A null list selects the prebuilt-file branch of the sender, which takes the path
				// and batch number from the last two arguments.
				infProt = EnviarLoteNFCeDiretoPDV(null, Versao3QrCode, obj, lngCdNF).infProt;
				return infProt;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Takes either note objects or one prebuilt file. With objects, each note is generated and
		/// signed into its own file and the batch number is the first note's nNF; with a file, the
		/// batch number is lngNF and the version is fixed to 4.00. The batch is then sent to the
		/// MFe device, sent to the NFC-e web service, or answered locally in contingency. In every
		/// branch only list[0] is sent to MFe, consulted, merged or returned.
		/// </summary>
		public retEnviNFe EnviarLoteNFCeDiretoPDV(List<NFe> lstNFe, bool Versao3QrCode, string strArqXML = "", long lngNF = 0L)
		{
			try
			{
				retEnviNFe retEnviNFe = new retEnviNFe();
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				List<string> list = new List<string>();
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFENFe;
				string strVersao;
				long lngNumeroLote;
				// An empty or whitespace-only strArqXML selects the object branch.
				if (string.Compare(strArqXML.Trim(), string.Empty) == 0)
				{
					SetConfig();
					// The version is formatted with two decimals and any comma turned into a
					// point, so 4 gives "4.00" even under a culture that would print "4,00".
					strVersao = lstNFe[0].infNFe.Versao.ToString("0.00").Replace(",", ".");
					foreach (NFe item in lstNFe)
					{
						clsGerarXmlEnv.GerarXmlNFe(item, Contigencia, EmissorMFE);
						clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, strVersao, null, null, this.Versao3QrCode);
						list.Add(clsGerarXmlEnv.FileName);
					}
					// nNF becomes the batch id; for nNF 1234 MontaLote writes idLote
					// 000000000001234 and names the file 000000000001234-env.xml.
					lngNumeroLote = Convert.ToInt64(lstNFe[0].ide.nNF);
				}
				else
				{
					lngNumeroLote = lngNF;
					strVersao = "4.00";
					list.Add(strArqXML);
				}
				// MontaLote must run before the clsServicos below is built, because it sets
				// strDirXmlLote, which becomes NomeArquivoXML.
				MontaLote(list, strVersao, lngNumeroLote);
				clsServicos clsServicos = new clsServicos
				{
					timeout = Timeout,
					NomeArquivoXML = strDirXmlLote
				};
				if (!Contigencia)
				{
					// Only note objects can take this route; a prebuilt file (null list) always
					// goes to the NFC-e branch.
					if (lstNFe != null && lstNFe[0].ide.cUF == 23 && !Contigencia && !NFCeHabilitada)
					{
						clsFuncoes.LogSistema("Enviando lote MFE...", false);
						retEnviNFe = EnviaCFe(list[0], strDirXmlLote, lstNFe[0], VersaoLayoutMFEeSAT);
					}
					else
					{
						clsFuncoes.LogSistema("Enviando lote NFCE...", false);
						string strXmlRet = string.Empty;
						// The note is first consulted by key. If the consultation returns cStat
						// "100", its protNFe and raw response are reused and no batch is sent;
						// VerificaStatusNFe hides any consultation error by returning an empty
						// result.
						retEnviNFe = VerificaStatusNFe(list[0], false, ref strXmlRet);
						// Storing the consultation response lets AdicionaProtocolo build the
						// processed file even when the batch is not sent.
						clsServicos.strXmlRetorno = strXmlRet;
						if (retEnviNFe.cStat.Trim() != "100")
						{
							retEnviNFe = clsServicos.NFeEnviarLote();
						}
						clsFuncoes.LogSistema("Tratando Retorno lote...", false);
						// Except for cStat 104 or 103, the batch-level status, reason, environment
						// and receipt time are copied into infProt, which is the part callers
						// read.
						if (retEnviNFe.cStat != "104" && retEnviNFe.cStat != "103")
						{
							retEnviNFe.infProt.tpAmb = retEnviNFe.tpAmb;
							retEnviNFe.infProt.cStat = retEnviNFe.cStat;
							retEnviNFe.infProt.xMotivo = retEnviNFe.xMotivo;
							retEnviNFe.infProt.dhRecbto = retEnviNFe.dhRecbto;
						}
						// A protocol number triggers AdicionaProtocolo, which writes the
						// -nfce-Ass.xml file and replaces list[0] with its path.
						if (retEnviNFe.infProt.nProt != "")
						{
							AdicionaProtocolo(list, strVersao, clsServicos.strXmlRetorno);
						}
						retEnviNFe.infProt.UrlDanfe = clsValidarXML.UrlQRCode;
					}
				}
				else
				{
					// Contingency sends nothing: digVal is read back from the signed file, the key
					// is the digits of infNFe.ID, and xJust is used as the reason, with cStat "0"
					// at both levels.
					clsFuncoes.LogSistema("Tratando contingencia...", false);
					clsLerXML clsLerXML = new clsLerXML();
					clsLerXML.Nfe(list[0], false);
					retEnviNFe = new retEnviNFe();
					retEnviNFe.cStat = "0";
					retEnviNFe.cUF = lstNFe[0].ide.cUF;
					retEnviNFe.xMotivo = lstNFe[0].ide.xJust;
					retEnviNFe.infProt.cStat = "0";
					retEnviNFe.infProt.chNFe = clsFuncoes.LimpaNumeros(lstNFe[0].infNFe.ID);
					retEnviNFe.infProt.xMotivo = lstNFe[0].ide.xJust;
					retEnviNFe.infProt.digVal = clsLerXML.DadosNfe.digVal;
					retEnviNFe.infProt.UrlDanfe = clsValidarXML.UrlQRCode;
					clsFuncoes.LogSistema("Contingencia ok...", false);
				}
				// Because AdicionaProtocolo may have replaced list[0], the XML returned is the
				// merged nfeProc when a protocol was added, and the signed note otherwise.
				if (retEnviNFe.infProt != null && !string.Equals(retEnviNFe.infProt.chNFe, ""))
				{
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.Load(list[0]);
					retEnviNFe.infProt.xmlNFe = xmlDocument.OuterXml;
				}
				// On Windows the TLS versions are set in ServicePointManager, which applies
				// process-wide to connections opened later.
				if (clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				}
				return retEnviNFe;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Reads key, cUF, environment and emission type from the file (or from the XML text when
		/// ehXml is true) and consults the note as model NFC-e, version 4.00. Only a trimmed cStat
		/// of "100" yields the protNFe and fills strXmlRet; any other status or any exception
		/// returns a new empty retEnviNFe and leaves strXmlRet unchanged.
		/// </summary>
		public retEnviNFe VerificaStatusNFe(string strArquivoXML, bool ehXml, ref string strXmlRet)
		{
			retEnviNFe retEnviNFe = new retEnviNFe();
			try
			{
				clsLerXML clsLerXML = new clsLerXML();
				clsLerXML.Nfe(strArquivoXML, ehXml);
				consNFe consNFe = new consNFe();
				consNFe.chNFe = clsFuncoes.LimpaNumeros(clsLerXML.DadosNfe.chavenfe);
				consNFe.cUF = Convert.ToInt32(clsLerXML.DadosNfe.cUF.ToString());
				consNFe.mod = Objetos.enumMod.modNFCe;
				consNFe.tpAmb = (Objetos.enumTipoAmbiente)Convert.ToInt32(clsLerXML.DadosNfe.tpAmb.ToString());
				consNFe.tpEmis = Convert.ToInt32(clsLerXML.DadosNfe.tpEmis);
				consNFe.versao = "4.00";
				consNFe.xServ = "CONSULTAR";
				clsFuncoes.LogSistema("VerificaStatusNFe >> Consultando Status Nota...", false);
				retConsNFe retConsNFe = ConsultaNFe(consNFe);
				if (retConsNFe.cStat.Trim() == "100")
				{
					retEnviNFe = retConsNFe.protNFe;
					strXmlRet = retConsNFe.xmlRet;
				}
				return retEnviNFe;
			}
			catch (Exception)
			{
				return retEnviNFe;
			}
		}

		/// <summary>
		/// SetConfig runs first so the certificate is loaded into clsObjetos before signing;
		/// failures are logged and reported only as false.
		/// </summary>
		public bool Assinar_Xml_Paf_Nfce(string path_xml)
		{
			try
			{
				SetConfig();
				clsValidarXML clsValidarXML = new clsValidarXML();
				clsValidarXML.AssinarXML_PAF(path_xml);
				return true;
			}
			catch (Exception ex)
			{
				clsFuncoes.LogSistema("Erro na rotina Assinar_Xml_Paf_Nfce: " + ex.Message, false);
				return false;
			}
		}

		/// <summary>
		/// Same consultation as VerificaStatusNFe with the values given directly; it returns the
		/// protNFe only for cStat "100" and a new empty result otherwise or on error, without the
		/// raw XML.
		/// </summary>
		public retEnviNFe ConsultaStatusNotaCupomFiscal(string chaveNota, int uf, int tipoAmbiente, int tipoEmissao)
		{
			retEnviNFe retEnviNFe = new retEnviNFe();
			try
			{
				consNFe consNFe = new consNFe();
				consNFe.chNFe = clsFuncoes.LimpaNumeros(chaveNota);
				consNFe.cUF = Convert.ToInt32(uf);
				consNFe.mod = Objetos.enumMod.modNFCe;
				consNFe.tpAmb = (Objetos.enumTipoAmbiente)Convert.ToInt32(tipoAmbiente);
				consNFe.tpEmis = Convert.ToInt32(tipoEmissao);
				consNFe.versao = "4.00";
				consNFe.xServ = "CONSULTAR";
				clsFuncoes.LogSistema("ConsultaStatusNotaCupomFiscal >> Consultando Status Nota...", false);
				retConsNFe retConsNFe = ConsultaNFe(consNFe);
				if (retConsNFe.cStat.Trim() == "100")
				{
					retEnviNFe = retConsNFe.protNFe;
				}
				return retEnviNFe;
			}
			catch (Exception)
			{
				return retEnviNFe;
			}
		}

		/// <summary>
		/// With blnCancelSAT the SAT device cancels the coupon and none of the event steps below
		/// run. Otherwise the event is forced to sequence 1, validated, generated, signed and sent;
		/// a returned protocol turns the request file into a procEventoNFe whose XML is returned.
		/// Any exception, from either branch, yields a cStat "999" result.
		/// </summary>
		public retEvento Cancelamento(Evento Evento, bool blnCancelSAT = false)
		{
			try
			{
				retEvento retEvento = new retEvento();
				DadosenvEvento dadosenvEvento = new DadosenvEvento();
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				SetConfig();
				if (blnCancelSAT)
				{
					retEvento = CancelamentoCFe(Evento);
					return retEvento;
				}
				// The id is "ID", the numeric value of the cancellation event type, the key and
				// the sequence padded to two digits, so key K at sequence 1 gives "ID" + code + K
				// + "01".
				Evento.nSeqEvento = 1;
				Evento.Id = "ID" + Objetos.enumTpEventos.tpEvCancelamentoNFe.GetHashCode().ToString() + Evento.chNFe + Evento.nSeqEvento.ToString("00");
				Evento.tpEvento = Objetos.enumTpEventos.tpEvCancelamentoNFe;
				Evento.descEvento = "Cancelamento";
				dadosenvEvento.idLote = "1";
				dadosenvEvento.versao = Evento.versao;
				dadosenvEvento.eventos.Add(Evento);
				string versao = dadosenvEvento.versao;
				// The model is validated before any file is written, then the file is generated,
				// and only then signed, since signing works on the generated file.
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFEenvEvento110111;
				clsValidarXML.ValidaEvento(dadosenvEvento);
				clsGerarXmlEnv.GerarXMLEvento(dadosenvEvento);
				clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, versao, null, null, Versao3QrCode);
				clsServicos clsServicos = new clsServicos();
				clsServicos.NomeArquivoXML = clsGerarXmlEnv.FileName;
				clsServicos.timeout = Timeout;
				retEvento = clsServicos.NFeCancelamento(dadosenvEvento);
				// The merge overwrites the request file in place, so the file loaded next holds
				// the request and the response together.
				if (retEvento.infEvento.nProt != string.Empty)
				{
					AdicionaProtocoloCanc(clsGerarXmlEnv.FileName, versao, clsServicos.strXmlRetorno);
				}
				if (retEvento.infEvento != null && retEvento.infEvento.nProt != string.Empty && retEvento.infEvento.chNFe != string.Empty)
				{
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.Load(clsGerarXmlEnv.FileName);
					retEvento.infEvento.xmlCanc = xmlDocument.OuterXml;
				}
				return retEvento;
			}
			catch (Exception ex)
			{
				// The fallback regenerates the event XML from the Evento as it stands, including
				// the Id and type set above when the failure came later, and does not sign it.
				clsFuncoes.LogSistema(ex.StackTrace, false);
				retEvento retEvento2 = new retEvento();
				clsGerarXmlEnv clsGerarXmlEnv2 = new clsGerarXmlEnv();
				DadosenvEvento dadosenvEvento2 = new DadosenvEvento();
				dadosenvEvento2.idLote = "1";
				dadosenvEvento2.versao = Evento.versao;
				dadosenvEvento2.eventos.Add(Evento);
				retEvento2.infEvento.chNFe = Evento.chNFe;
				retEvento2.infEvento.cStat = "999";
				retEvento2.infEvento.xMotivo = "Erro ao realizar cancelamento.";
				retEvento2.infEvento.tpEvento = Evento.tpEvento.GetHashCode().ToString();
				retEvento2.infEvento.xEvento = Evento.verEvento;
				retEvento2.infEvento.dhRegEvento = Evento.dhEvento;
				retEvento2.infEvento.nProt = string.Empty;
				clsGerarXmlEnv2.GerarXMLEvento(dadosenvEvento2);
				XmlDocument xmlDocument2 = new XmlDocument();
				xmlDocument2.Load(clsGerarXmlEnv2.FileName);
				retEvento2.infEvento.xmlCanc = xmlDocument2.OuterXml;
				return retEvento2;
			}
		}

		/// <summary>
		/// The SAT status is checked first, and any failure throws with the device message. Status
		/// and message are always copied; key, protocol and registration time are filled only for
		/// status "07000".
		/// </summary>
		private retEvento CancelamentoCFe(Evento Evento)
		{
			retEvento retEvento = new retEvento();
			IxledorCFe.clsIxledorCFe clsIxledorCFe = new IxledorCFe.clsIxledorCFe();
			IxledorCFe.Classes.retCFe retCFe = new IxledorCFe.Classes.retCFe();
			string Mensagem = string.Empty;
			clsIxledorCFe.CodigoAtivacao = SATCodigoAtivacao;
			clsIxledorCFe.CNPJSoftwareHouse = SATCNPJSoftwareHouse;
			clsIxledorCFe.CodigoCaixa = SATCodigoCaixa;
			clsIxledorCFe.FabricanteSAT = SATFabricante;
			clsIxledorCFe.IndRatISSQN = SATIndRatISSQN;
			clsIxledorCFe.SignAC = SATSignAC;
			if (!clsIxledorCFe.ConsultarStatusSAT(ref Mensagem))
			{
				throw new Exception("Não foi possível validar o status do SAT. \nMensagem: " + Mensagem);
			}
			retCFe = clsIxledorCFe.CancelamentoCFe(Evento.chNFe);
			retEvento.cOrgao = Evento.cOrgao;
			retEvento.cStat = retCFe.Status;
			retEvento.tpAmb = Evento.tpAmb.GetHashCode();
			retEvento.verAplic = Evento.versao;
			retEvento.xMotivo = retCFe.Mensagem;
			retEvento.infEvento.xmlCanc = retCFe.ArquivoCFe;
			retEvento.infEvento.cStat = retCFe.Status;
			retEvento.infEvento.xMotivo = retCFe.Mensagem;
			if (retCFe.Status == "07000")
			{
				retEvento.infEvento.chNFe = retCFe.ChaveCFe;
				retEvento.infEvento.cOrgao = Evento.cOrgao;
				// DataHoraEmis must be all digits; 11112233445566 is laid out as "1111-22-33
				// 44:55:66", and a non-numeric value throws.
				retEvento.infEvento.dhRegEvento = string.Format("{0:0000\\-00\\-00\\ 00\\:00\\:00}", Convert.ToInt64(retCFe.DataHoraEmis));
				// The SAT session number is stored as the protocol, so a non-empty nProt marks a
				// successful device cancellation.
				retEvento.infEvento.nProt = retCFe.NumeroSessao;
				retEvento.infEvento.tpAmb = Evento.tpAmb.GetHashCode();
				retEvento.infEvento.verAplic = Evento.versao;
				retEvento.infEvento.xEvento = "CANCELAMENTO";
				retEvento.infEvento.xmlCanc = retCFe.ArquivoCFe;
			}
			return retEvento;
		}

		/// <summary>
		/// Generates, validates and sends the status request; any failure, including missing
		/// folders or certificate, is rethrown as a link-unavailable exception that carries the
		/// original message.
		/// </summary>
		public retConsStatServ ConsultaStatusServico(consStatServ DadosStatServ)
		{
			try
			{
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				SetConfig();
				string versao = DadosStatServ.versao;
				clsGerarXmlEnv.GerarXMLStatusServicoNFe(DadosStatServ);
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFEconsStatServ;
				clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, versao, null, null, Versao3QrCode);
				clsServicos clsServicos = new clsServicos();
				clsServicos.NomeArquivoXML = clsGerarXmlEnv.FileName;
				clsServicos.timeout = Timeout;
				return clsServicos.NFeConsultaStatus(DadosStatServ);
			}
			catch (Exception ex)
			{
				throw new Exception("Link de Comunicação com a Sefaz não disponivel ou invalido.\nDescricao do retorno da tentativa da conexao:\n" + ex.Message.ToString());
			}
		}

		/// <summary>
		/// On a returned protocol the request file becomes a procInutNFe and chNFe is taken from
		/// the request's chave. On any exception a cStat "999" result is built from regenerated,
		/// unsigned request XML.
		/// </summary>
		public retInutNFe InutilizarNFe(pedInut DadosPedInut)
		{
			try
			{
				retInutNFe retInutNFe = new retInutNFe();
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				SetConfig();
				string versao = DadosPedInut.versao;
				clsGerarXmlEnv.GerarXMLInutilizacaoNFe(DadosPedInut);
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFEinutNFe;
				clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, versao, null, null, Versao3QrCode);
				clsServicos clsServicos = new clsServicos();
				clsServicos.NomeArquivoXML = clsGerarXmlEnv.FileName;
				clsServicos.timeout = Timeout;
				retInutNFe = clsServicos.NFeInutilizacao(DadosPedInut);
				if (retInutNFe.nProt != string.Empty)
				{
					AdicionaProtocoloInut(clsGerarXmlEnv.FileName, versao, clsServicos.strXmlRetorno);
					retInutNFe.chNFe = DadosPedInut.chave;
				}
				if (retInutNFe != null && retInutNFe.nProt != "")
				{
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.Load(clsGerarXmlEnv.FileName);
					retInutNFe.xmlInut = xmlDocument.OuterXml;
				}
				return retInutNFe;
			}
			catch (Exception ex)
			{
				clsFuncoes.LogSistema(ex.StackTrace, false);
				retInutNFe retInutNFe2 = new retInutNFe();
				clsGerarXmlEnv clsGerarXmlEnv2 = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML2 = new clsValidarXML();
				// SetConfig(true) skips loading the certificate, so a certificate error does not
				// stop the fallback from rebuilding the folders and XML.
				SetConfig(true);
				clsGerarXmlEnv2.GerarXMLInutilizacaoNFe(DadosPedInut);
				retInutNFe2.chNFe = DadosPedInut.chave;
				retInutNFe2.cStat = "999";
				retInutNFe2.cUF = DadosPedInut.cUF;
				retInutNFe2.nProt = string.Empty;
				retInutNFe2.xMotivo = "Erro ao realizar inutilização.";
				XmlDocument xmlDocument2 = new XmlDocument();
				xmlDocument2.Load(clsGerarXmlEnv2.FileName);
				retInutNFe2.xmlInut = xmlDocument2.OuterXml;
				return retInutNFe2;
			}
		}

		/// <summary>
		/// Generates and validates the consSitNFe request and sends it; errors propagate, and the
		/// two status-check methods above are the ones that absorb them.
		/// </summary>
		public retConsNFe ConsultaNFe(consNFe DadosConsNFe)
		{
			try
			{
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				SetConfig();
				clsGerarXmlEnv.GerarXMLConsultaNFe(DadosConsNFe);
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFEconsSitNFe;
				clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, DadosConsNFe.versao, null, null, Versao3QrCode);
				clsServicos clsServicos = new clsServicos();
				clsServicos.NomeArquivoXML = clsGerarXmlEnv.FileName;
				clsServicos.timeout = Timeout;
				clsFuncoes.LogSistema(string.Format("ConsultaNFe - Timeout: {0}", Timeout), false);
				return clsServicos.NFeConsultaNFe(DadosConsNFe);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Both configured folders must exist. The day's folder and its NFe and Lote subfolders are
		/// created on demand from the local clock at each call, so calls on either side of midnight
		/// write to different folders. Everything is stored in static clsObjetos fields; with
		/// IgnorarCertificado the previous certificate stays in place.
		/// </summary>
		private void SetConfig(bool IgnorarCertificado = false)
		{
			clsCertificado clsCertificado = new clsCertificado();
			if (!Directory.Exists(FolderNFe))
			{
				Exception ex = new Exception("Pasta NFe não encontrada. \n" + FolderNFe);
				throw ex;
			}
			if (!Directory.Exists(FolderDestinoXml))
			{
				Exception ex = new Exception("Pasta de destino dos XMLs não encontrada. \n" + FolderDestinoXml);
				throw ex;
			}
			string text = Path.Combine(FolderDestinoXml, $"{DateTime.Now:yyyyMMdd}");
			if (!Directory.Exists(text))
			{
				Directory.CreateDirectory(text);
			}
			if (!Directory.Exists(Path.Combine(text, "NFe")))
			{
				Directory.CreateDirectory(Path.Combine(text, "NFe"));
			}
			if (!Directory.Exists(Path.Combine(text, "Lote")))
			{
				Directory.CreateDirectory(Path.Combine(text, "Lote"));
			}
			clsObjetos.FolderXml = text;
			clsObjetos.FolderNFe = FolderNFe;
			clsObjetos.ConfigProxy = Proxy;
			if (!IgnorarCertificado)
			{
				clsObjetos.x509Cert = clsCertificado.GetCertificado(SerialCertificado, ArquivoCertificado, certpass);
			}
			clsObjetos.IDToken = IDToken;
			clsObjetos.CSCToken = CSCToken;
			// An empty URLConsChave leaves the previously stored value instead of clearing it.
			if (!string.IsNullOrEmpty(URLConsChave))
			{
				clsObjetos.URLConsChave = URLConsChave;
			}
		}

		/// <summary>
		/// Wraps the files in one enviNFe: idLote is the number padded to 15 digits, and each file
		/// contributes everything from its first "&lt;NFe" to its end, dropping any declaration
		/// before it. A file without "&lt;NFe" makes Substring throw. The result goes to
		/// Lote/&lt;idLote&gt;-env.xml under the day's folder, and its path is kept in
		/// strDirXmlLote.
		/// </summary>
		private void MontaLote(List<string> lstXml, string strVersao, long lngNumeroLote)
		{
			StringBuilder stringBuilder = new StringBuilder();
			StreamReader streamReader = null;
			stringBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			stringBuilder.Append("<enviNFe xmlns=\"" + clsConstants.consNameSpaceNFe + "\" versao=\"" + strVersao + "\">");
			stringBuilder.Append("<idLote>" + lngNumeroLote.ToString("000000000000000") + "</idLote>");
			// indSinc is 1 only for a single file with IndSincrono 1; IndSincrono 1 with two files
			// still gives 0.
			stringBuilder.Append("<indSinc>" + ((IndSincrono == 1 && lstXml.Count == 1) ? "1" : "0") + "</indSinc>");
			foreach (string item in lstXml)
			{
				streamReader = File.OpenText(item);
				string text = streamReader.ReadToEnd();
				streamReader.Close();
				streamReader = null;
				int num = text.IndexOf("<NFe");
				int length = text.Length - num;
				stringBuilder.Append(text.Substring(num, length));
			}
			stringBuilder.Append("</enviNFe>");
			strDirXmlLote = Path.Combine(clsObjetos.FolderXml, "Lote/" + lngNumeroLote.ToString("000000000000000") + "-env.xml");
			if (File.Exists(strDirXmlLote))
			{
				File.Delete(strDirXmlLote);
			}
			StreamWriter streamWriter = File.CreateText(strDirXmlLote);
			streamWriter.Write(stringBuilder.ToString());
			streamWriter.Close();
		}

		/// <summary>
		/// Merges the first file's NFe element with the protNFe element of the response into an
		/// nfeProc. The end index adds 10, the length of "&lt;/protNFe&gt;", so the closing tag is
		/// kept. The merge goes to a new -nfce-Ass.xml file and list[0] is updated to it; a name
		/// without "-nfce.xml" is left unchanged, so the signed file itself is overwritten. Any
		/// error, such as a response with no protNFe, is swallowed and list[0] keeps its earlier
		/// path.
		/// </summary>
		private void AdicionaProtocolo(List<string> lstXml, string strVersao, string strXmlRetorno)
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				StreamReader streamReader = null;
				streamReader = File.OpenText(lstXml[0]);
				string text = streamReader.ReadToEnd();
				streamReader.Close();
				streamReader = null;
				int num = text.IndexOf("<NFe");
				int num2 = text.Length - num;
				text = text.Substring(num, num2);
				num = strXmlRetorno.IndexOf("<protNFe");
				num2 = strXmlRetorno.IndexOf("</protNFe>") + 10;
				strXmlRetorno = strXmlRetorno.Substring(num, num2 - num);
				stringBuilder.Clear();
				stringBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				stringBuilder.Append("<nfeProc xmlns=\"" + clsConstants.consNameSpaceNFe + "\" versao=\"" + strVersao + "\">");
				stringBuilder.Append(text);
				stringBuilder.Append(strXmlRetorno);
				stringBuilder.Append("</nfeProc>");
				lstXml[0] = lstXml[0].Replace("-nfce.xml", "-nfce-Ass.xml").ToString();
				StreamWriter streamWriter = File.CreateText(lstXml[0]);
				streamWriter.Write(stringBuilder.ToString());
				streamWriter.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Takes the request from "&lt;evento" and drops its final 12 characters, which must be the
		/// enclosing element's closing tag, so trailing characters after that tag would cut into
		/// the event. It appends the retEvento element (12 is also the length of
		/// "&lt;/retEvento&gt;") and overwrites the request file with a procEventoNFe. Errors are
		/// swallowed, leaving the request file as it was unless the delete already ran.
		/// </summary>
		private void AdicionaProtocoloCanc(string strXmlEnv, string strVersao, string strXmlRetorno)
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				StreamReader streamReader = null;
				streamReader = File.OpenText(strXmlEnv);
				string text = streamReader.ReadToEnd();
				streamReader.Close();
				streamReader = null;
				int num = text.IndexOf("<evento");
				int num2 = text.Length - num - 12;
				text = text.Substring(num, num2);
				num = strXmlRetorno.IndexOf("<retEvento");
				num2 = strXmlRetorno.IndexOf("</retEvento>") + 12;
				strXmlRetorno = strXmlRetorno.Substring(num, num2 - num);
				stringBuilder.Clear();
				stringBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				stringBuilder.Append("<procEventoNFe xmlns=\"" + clsConstants.consNameSpaceNFe + "\" versao=\"" + strVersao + "\">");
				stringBuilder.Append(text);
				stringBuilder.Append(strXmlRetorno);
				stringBuilder.Append("</procEventoNFe>");
				if (File.Exists(strXmlEnv))
				{
					File.Delete(strXmlEnv);
				}
				StreamWriter streamWriter = File.CreateText(strXmlEnv);
				streamWriter.Write(stringBuilder.ToString());
				streamWriter.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same merge for voiding: the inutNFe element runs to the end of the request, 13 is the
		/// length of "&lt;/retInutNFe&gt;", and the request file is replaced with a procInutNFe.
		/// Errors are swallowed.
		/// </summary>
		private void AdicionaProtocoloInut(string strXmlEnv, string strVersao, string strXmlRetorno)
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				StreamReader streamReader = null;
				streamReader = File.OpenText(strXmlEnv);
				string text = streamReader.ReadToEnd();
				streamReader.Close();
				streamReader = null;
				int num = text.IndexOf("<inutNFe");
				int num2 = text.Length - num;
				text = text.Substring(num, num2);
				num = strXmlRetorno.IndexOf("<retInutNFe");
				num2 = strXmlRetorno.IndexOf("</retInutNFe>") + 13;
				strXmlRetorno = strXmlRetorno.Substring(num, num2 - num);
				stringBuilder.Clear();
				stringBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				stringBuilder.Append("<procInutNFe xmlns=\"" + clsConstants.consNameSpaceNFe + "\" versao=\"" + strVersao + "\">");
				stringBuilder.Append(text);
				stringBuilder.Append(strXmlRetorno);
				stringBuilder.Append("</procInutNFe>");
				if (File.Exists(strXmlEnv))
				{
					File.Delete(strXmlEnv);
				}
				StreamWriter streamWriter = File.CreateText(strXmlEnv);
				streamWriter.Write(stringBuilder.ToString());
				streamWriter.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Builds the query string of the consultation URL from a fixed base. Emission time and
		/// digVal are hex-encoded and uppercased, and the version loses its separator (4.00 gives
		/// "400"). cDest is added only when CNPJ plus CPF is non-empty, and the final hash covers
		/// the parameters so far with CSCToken appended. Any exception leaves infProt.UrlDanfe
		/// unchanged.
		/// </summary>
		public void MontaUrlQrCode(ref infProt infProt, NFe NFe)
		{
			try
			{
				string value = "http://www.dfeportal.fazenda.pr.gov.br/dfe-portal/rest/servico/consultaNFCe?";
				if (string.Equals(value, ""))
				{
					return;
				}
				string text = ExtensionMethods.ToHexadecimal(NFe.ide.dhEmi);
				string text2 = ExtensionMethods.ToHexadecimal(infProt.digVal);
				string text3 = string.Empty;
				text3 += "chNFe=" + infProt.chNFe;
				text3 = text3 + "&nVersao=" + NFe.infNFe.Versao.ToString("0.00").Replace(",", "");
				text3 = text3 + "&tpAmb=" + NFe.ide.tpAmb.GetHashCode();
				if (NFe.dest.CNPJ + NFe.dest.CPF != "")
				{
					text3 = text3 + "&cDest=" + NFe.dest.CNPJ + NFe.dest.CPF;
				}
				text3 = text3 + "&dhEmi=" + text.ToUpper();
				// Values use the current culture with commas turned into points, so a value
				// printed as 10,5 becomes 10.5.
				text3 = text3 + "&vNF=" + NFe.Total.ICMSTot.vNF.ToString().Replace(",", ".");
				text3 = text3 + "&vICMS=" + NFe.Total.ICMSTot.vICMS.ToString().Replace(",", ".");
				text3 = text3 + "&digVal=" + text2.ToUpper();
				text3 = text3 + "&cIdToken=" + IDToken;
				text3 = text3 + "&cHashQRCode=" + clsFuncoes.GenerateHasg(text3 + CSCToken).ToUpper();
				// A "?" is appended only if the base does not already end with one, so the
				// parameters follow it directly.
				if (value.Substring(value.Length - 1, 1) != "?")
				{
					value += "?";
				}
				value += text3;
				infProt.UrlDanfe = value;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Notes are generated without signing before the batch is posted to UrlEmissorExterno, and
		/// the send happens only outside contingency, otherwise the result stays new. Signing runs
		/// after the send, only to obtain the QR-code URL, on the last generated file.
		/// infProt.xmlNFe holds the panel's raw response, not the file contents.
		/// </summary>
		private retEnviNFe EnviarDadosPainel(List<NFe> lstNFe, string strArqXML = "", long lngNF = 0L)
		{
			try
			{
				retEnviNFe retEnviNFe = new retEnviNFe();
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				List<string> list = new List<string>();
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFENFe;
				string strVersao;
				long lngNumeroLote;
				if (string.Compare(strArqXML.Trim(), "") == 0)
				{
					SetConfig();
					strVersao = lstNFe[0].infNFe.Versao.ToString("0.00").Replace(",", ".");
					foreach (NFe item in lstNFe)
					{
						clsGerarXmlEnv.GerarXmlNFe(item);
						list.Add(clsGerarXmlEnv.FileName);
					}
					lngNumeroLote = Convert.ToInt64(lstNFe[0].ide.nNF);
				}
				else
				{
					lngNumeroLote = lngNF;
					strVersao = "4.00";
					list.Add(strArqXML);
				}
				MontaLote(list, strVersao, lngNumeroLote);
				clsServicos clsServicos = new clsServicos();
				clsServicos.NomeArquivoXML = strDirXmlLote;
				clsServicos.timeout = Timeout;
				if (!Contigencia)
				{
					retEnviNFe = clsServicos.NFeEnviarPainel(UrlEmissorExterno);
				}
				if (string.Compare(retEnviNFe.infProt.nProt, "") != 0)
				{
					AdicionaProtocolo(list, strVersao, clsServicos.strXmlRetorno);
				}
				if (retEnviNFe.infProt != null && string.Compare(retEnviNFe.infProt.chNFe, "") != 0)
				{
					retEnviNFe.infProt.xmlNFe = clsServicos.strXmlRetorno;
				}
				if (retEnviNFe.cStat != "104" && retEnviNFe.cStat != "103")
				{
					retEnviNFe.infProt.tpAmb = retEnviNFe.tpAmb;
					retEnviNFe.infProt.cStat = retEnviNFe.cStat;
					retEnviNFe.infProt.xMotivo = retEnviNFe.xMotivo;
					retEnviNFe.infProt.dhRecbto = retEnviNFe.dhRecbto;
				}
				clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, strVersao, null, null, Versao3QrCode);
				retEnviNFe.infProt.UrlDanfe = clsValidarXML.UrlQRCode;
				if (clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				}
				return retEnviNFe;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Posts the batch to the panel with the extra flag set. The response must be valid XML,
		/// since it is loaded to produce JsonNFCe through Json.NET's SerializeXmlNode. In
		/// contingency the note is signed locally and answered with cStat "104" at both levels, the
		/// reason from xJust, and XML and JSON taken from the signed file.
		/// </summary>
		private retEnviNFe EnviarDadosNewPainel(List<NFe> lstNFe, string strArqXML = "", long lngNF = 0L)
		{
			try
			{
				retEnviNFe retEnviNFe = new retEnviNFe();
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				List<string> list = new List<string>();
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFENFe;
				string strVersao;
				long lngNumeroLote;
				if (string.Compare(strArqXML.Trim(), string.Empty) == 0)
				{
					SetConfig();
					strVersao = lstNFe[0].infNFe.Versao.ToString("0.00").Replace(",", ".");
					foreach (NFe item in lstNFe)
					{
						clsGerarXmlEnv.GerarXmlNFe(item, Contigencia);
						list.Add(clsGerarXmlEnv.FileName);
					}
					lngNumeroLote = Convert.ToInt64(lstNFe[0].ide.nNF);
				}
				else
				{
					lngNumeroLote = lngNF;
					strVersao = "4.00";
					list.Add(strArqXML);
				}
				MontaLote(list, strVersao, lngNumeroLote);
				clsServicos clsServicos = new clsServicos
				{
					NomeArquivoXML = strDirXmlLote,
					timeout = Timeout
				};
				if (!Contigencia)
				{
					retEnviNFe = clsServicos.NFeEnviarPainel(UrlEmissorExterno, true);
					// AdicionaProtocolo runs before the signing below, so it merges the unsigned
					// note with the response.
					if (retEnviNFe.infProt.nProt != string.Empty)
					{
						AdicionaProtocolo(list, strVersao, clsServicos.strXmlRetorno);
					}
					if (retEnviNFe.infProt != null && string.Compare(retEnviNFe.infProt.chNFe, "") != 0)
					{
						XmlDocument xmlDocument = new XmlDocument();
						xmlDocument.LoadXml(clsServicos.strXmlRetorno);
						retEnviNFe.infProt.xmlNFe = clsServicos.strXmlRetorno;
						retEnviNFe.infProt.JsonNFCe = JsonConvert.SerializeXmlNode(xmlDocument);
					}
					if (retEnviNFe.cStat != "104" && retEnviNFe.cStat != "103")
					{
						retEnviNFe.infProt.tpAmb = retEnviNFe.tpAmb;
						retEnviNFe.infProt.cStat = retEnviNFe.cStat;
						retEnviNFe.infProt.xMotivo = retEnviNFe.xMotivo;
						retEnviNFe.infProt.dhRecbto = retEnviNFe.dhRecbto;
					}
					clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, strVersao, null, null, Versao3QrCode);
					retEnviNFe.infProt.UrlDanfe = clsValidarXML.UrlQRCode;
					if (clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
					{
						ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
					}
				}
				else
				{
					clsFuncoes.LogSistema("Tratando contingencia...", false);
					clsLerXML clsLerXML = new clsLerXML();
					clsValidarXML.ValidarAssinarXML(clsGerarXmlEnv.FileName, strVersao, null, null, Versao3QrCode);
					clsLerXML.Nfe(list[0], false);
					retEnviNFe = new retEnviNFe
					{
						cStat = "104",
						cUF = lstNFe[0].ide.cUF,
						xMotivo = lstNFe[0].ide.xJust
					};
					retEnviNFe.infProt.cStat = "104";
					retEnviNFe.infProt.chNFe = clsFuncoes.LimpaNumeros(lstNFe[0].infNFe.ID);
					retEnviNFe.infProt.xMotivo = lstNFe[0].ide.xJust;
					retEnviNFe.infProt.digVal = clsLerXML.DadosNfe.digVal;
					retEnviNFe.infProt.UrlDanfe = clsValidarXML.UrlQRCode;
					clsFuncoes.LogSistema("Contingencia ok...", false);
					if (retEnviNFe.infProt != null && string.Compare(retEnviNFe.infProt.chNFe, "") != 0)
					{
						XmlDocument xmlDocument2 = new XmlDocument();
						xmlDocument2.Load(list[0]);
						retEnviNFe.infProt.xmlNFe = xmlDocument2.OuterXml;
						retEnviNFe.infProt.JsonNFCe = JsonConvert.SerializeXmlNode(xmlDocument2);
					}
					if (clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
					{
						ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
					}
				}
				return retEnviNFe;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Posts the void request to the panel, then derives the key locally and writes it into
		/// DadosPedInut.chave, changing the caller's object. On failure a cStat "999" result is
		/// built as in InutilizarNFe; its chNFe is empty or stale unless the key step already ran.
		/// </summary>
		public retInutNFe InutilizarPainel(string url, pedInut DadosPedInut)
		{
			try
			{
				retInutNFe result = new retInutNFe();
				clsServicos clsServicos = new clsServicos
				{
					timeout = Timeout
				};
				result = clsServicos.NFeInutilizacaoPainel(url, DadosPedInut);
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				result.chNFe = clsGerarXmlEnv.GerarChaveLInutilizacaoPainel(DadosPedInut);
				DadosPedInut.chave = result.chNFe;
				return result;
			}
			catch (Exception ex)
			{
				clsFuncoes.LogSistema(ex.StackTrace, false);
				retInutNFe retInutNFe = new retInutNFe();
				clsGerarXmlEnv clsGerarXmlEnv2 = new clsGerarXmlEnv();
				clsValidarXML clsValidarXML = new clsValidarXML();
				SetConfig(true);
				clsGerarXmlEnv2.GerarXMLInutilizacaoNFe(DadosPedInut);
				retInutNFe.chNFe = DadosPedInut.chave;
				retInutNFe.cStat = "999";
				retInutNFe.cUF = DadosPedInut.cUF;
				retInutNFe.nProt = string.Empty;
				retInutNFe.xMotivo = "Erro ao realizar inutilização.";
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load(clsGerarXmlEnv2.FileName);
				retInutNFe.xmlInut = xmlDocument.OuterXml;
				return retInutNFe;
			}
		}

		/// <summary>
		/// Returns the panel's result as it stands. On any exception a cStat "999" result is built
		/// with unsigned event XML generated from the Evento.
		/// </summary>
		public retEvento CancelamentoPainel(string url, Evento Evento)
		{
			try
			{
				retEvento result = new retEvento();
				DadosenvEvento dadosenvEvento = new DadosenvEvento();
				clsServicos clsServicos = new clsServicos
				{
					timeout = Timeout
				};
				result = clsServicos.NFeCancelamentoPainel(url, Evento);
				return result;
			}
			catch (Exception ex)
			{
				clsFuncoes.LogSistema(ex.StackTrace, false);
				retEvento retEvento = new retEvento();
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				DadosenvEvento dadosenvEvento2 = new DadosenvEvento();
				dadosenvEvento2.idLote = "1";
				dadosenvEvento2.versao = Evento.versao;
				dadosenvEvento2.eventos.Add(Evento);
				retEvento.infEvento.chNFe = Evento.chNFe;
				retEvento.infEvento.cStat = "999";
				retEvento.infEvento.xMotivo = "Erro ao realizar cancelamento pelo PAINEL NFCe.";
				retEvento.infEvento.tpEvento = Evento.tpEvento.GetHashCode().ToString();
				retEvento.infEvento.xEvento = Evento.verEvento;
				retEvento.infEvento.dhRegEvento = Evento.dhEvento;
				retEvento.infEvento.nProt = string.Empty;
				clsGerarXmlEnv.GerarXMLEvento(dadosenvEvento2);
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load(clsGerarXmlEnv.FileName);
				retEvento.infEvento.xmlCanc = xmlDocument.OuterXml;
				return retEvento;
			}
		}

		/// <summary>
		/// Sends the unsigned generated XML to MIDe. Success requires cStat to parse as an
		/// enumMidSefazSucesso value that is also a defined member, which rejects text with no
		/// member name and numbers with no member. On success the response fields are copied and
		/// returned at once. On any other status the remaining steps work on the new result, and
		/// only xUrlDanfe is taken from the response.
		/// </summary>
		private retEnviNFe EnviarDadosMIDe(List<NFe> lstNFe)
		{
			try
			{
				retEnviNFe retEnviNFe = new retEnviNFe();
				clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
				clsServicos clsServicos = new clsServicos();
				string strXmlRet = string.Empty;
				MIDe mIDe = new MIDe(UrlEmissorExterno);
				XmlDocument xmlDocument = new XmlDocument();
				NFe nFe = lstNFe[0];
				SetConfig();
				clsServicos.timeout = Timeout;
				clsGerarXmlEnv.GerarXmlNFe(nFe);
				xmlDocument.Load(clsGerarXmlEnv.FileName);
				RetornoWS retornoWS = mIDe.AutorizaNFCe(xmlDocument.InnerXml);
				if (Enum.TryParse<enumMidSefazSucesso>(retornoWS.cStat, out var sucesso) && Enum.IsDefined(typeof(enumMidSefazSucesso), sucesso))
				{
					retEnviNFe.infProt.chNFe = retornoWS.chNFe;
					retEnviNFe.infProt.UrlDanfe = retornoWS.xUrlDanfe;
					retEnviNFe.infProt.cStat = retornoWS.cStat;
					retEnviNFe.infProt.xMotivo = retornoWS.xMotivo;
					retEnviNFe.infProt.dhRecbto = retornoWS.dhRetorno;
					retEnviNFe.infProt.nProt = retornoWS.nProt;
					retEnviNFe.infProt.xmlNFe = retornoWS.XmlCompactado;
					return retEnviNFe;
				}
				if (string.Compare(retEnviNFe.infProt.nProt, "") != 0)
				{
					AdicionaProtocolo(new List<string> { clsGerarXmlEnv.XMLString }, strXmlRet, clsServicos.strXmlRetorno);
				}
				if (retEnviNFe.infProt != null && string.Compare(retEnviNFe.infProt.chNFe, "") != 0)
				{
					retEnviNFe.infProt.xmlNFe = clsServicos.strXmlRetorno;
				}
				if (retEnviNFe.cStat != "104" && retEnviNFe.cStat != "103")
				{
					retEnviNFe.infProt.tpAmb = retEnviNFe.tpAmb;
					retEnviNFe.infProt.cStat = retEnviNFe.cStat;
					retEnviNFe.infProt.xMotivo = retEnviNFe.xMotivo;
					retEnviNFe.infProt.dhRecbto = retEnviNFe.dhRecbto;
				}
				retEnviNFe.infProt.UrlDanfe = retornoWS.xUrlDanfe;
				if (clsFuncoes.getSO() == Objetos.enumPlataformaSO.Windows)
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				}
				return retEnviNFe;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public string GerarXmlMfe(NFe NFe, bool Contingencia, string versao)
		{
			clsGerarXmlEnv clsGerarXmlEnv = new clsGerarXmlEnv();
			IxledorCFe.Classes.Empresa empresa = new IxledorCFe.Classes.Empresa();
			IxledorCFe.Basicos.clsConverterNFCe clsConverterNFCe = new IxledorCFe.Basicos.clsConverterNFCe();
			string result = string.Empty;
			string empty = string.Empty;
			empty = Path.Combine(FolderDestinoXml, $"{DateTime.Now:yyyyMMdd}");
			if (!Directory.Exists(empty))
			{
				Directory.CreateDirectory(empty);
			}
			if (!Directory.Exists(Path.Combine(empty, "NFe")))
			{
				Directory.CreateDirectory(Path.Combine(empty, "NFe"));
			}
			if (!Directory.Exists(Path.Combine(empty, "Lote")))
			{
				Directory.CreateDirectory(Path.Combine(empty, "Lote"));
			}
			clsObjetos.FolderXml = empty;
			clsObjetos.FolderNFe = FolderNFe;
			clsGerarXmlEnv.GerarXmlNFe(NFe, false, true);
			string folderXml = clsObjetos.FolderXml;
			string text = NFe.infNFe.ID + "-nfce.xml";
			// The path separator here is a literal backslash, unlike the Path.Combine calls around
			// it.
			string text2 = folderXml + "\\NFe";
			text = Path.Combine(text2, text);
			empresa.CNPJSoftwareHouse = NFe.Mfe.CNPJSoftwareHouse;
			empresa.CodigoAtivacaoSAT = NFe.Mfe.CodigoAtivacaoSAT;
			empresa.RegTribISSQNSAT = (int)NFe.Mfe.RegTribISSQNSAT;
			empresa.IndRatISSQNSAT = NFe.Mfe.IndRatISSQN == Objetos.IndRatISSQN.S;
			empresa.NumeroCaixa = NFe.Mfe.NumeroCaixa;
			empresa.SignACSAT = NFe.Mfe.SignACSAT;
			empresa.UnidadeFederativaCodigo = NFe.Mfe.UnidadeFederativaCodigo;
			empresa.UtilizaConversaoCFe = false;
			if (!Contingencia)
			{
				if (!Directory.Exists(Path.Combine(Environment.CurrentDirectory, "MFe")))
				{
					Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "MFe"));
				}
				string text3 = Path.Combine(Environment.CurrentDirectory, "MFe");
				string sourcePath = "Cfe" + NFe.infNFe.ID + ".xml";
				clsConverterNFCe.ConverterNFCeXml(text, empresa, text3 + "\\" + sourcePath);
				result = clsConverterNFCe.ConverterSAT(versao);
			}
			else
			{
				SetConfig();
				text2 = text2 + "\\NFCe" + Path.GetFileName(text);
				clsCertificado clsCertificado = new clsCertificado();
				X509Certificate2 x509Certificate = clsCertificado.GetCertificado(SerialCertificado, null, certpass);
				clsCertificado.x509Cert = x509Certificate;
				clsValidarXML clsValidarXML = new clsValidarXML();
				clsValidarXML.TipoSchema = Objetos.enumSchema.NFENFe;
				clsValidarXML.ValidarAssinarXML(text, "4.00", clsCertificado, null, Versao3QrCode);
				clsConverterNFCe.ConverterNFCeXml(text, empresa, text2);
				result = clsConverterNFCe.ConverteMFeCongitencia(NFe.ide.nNF);
			}
			return result;
		}

		/// <summary>
		/// Checks the SAT status first, throwing with the device message, then sends the note file
		/// with the batch path and cUF cast to SatUF. Status and message are always returned; key,
		/// protocol, receipt time, CFe XML and UrlDanfe are set only for status "06000".
		/// </summary>
		private retEnviNFe EnviaCFe(string strArqXML, string strDirXmlLote, NFe oNFe, string versao)
		{
			retEnviNFe retEnviNFe = new retEnviNFe();
			IxledorCFe.clsIxledorCFe clsIxledorCFe = new IxledorCFe.clsIxledorCFe();
			IxledorCFe.Classes.retCFe retCFe = new IxledorCFe.Classes.retCFe();
			string message = string.Empty;
			clsIxledorCFe.CodigoAtivacao = SATCodigoAtivacao;
			clsIxledorCFe.CNPJSoftwareHouse = SATCNPJSoftwareHouse;
			clsIxledorCFe.CodigoCaixa = SATCodigoCaixa;
			clsIxledorCFe.FabricanteSAT = SATFabricante;
			clsIxledorCFe.IndRatISSQN = SATIndRatISSQN;
			clsIxledorCFe.SignAC = SATSignAC;
			clsIxledorCFe.RegTribISSQNSAT = RegTribISSQNSAT;
			if (!clsIxledorCFe.ConsultarStatusSAT(ref message))
			{
				throw new Exception("Não foi possível validar o status do SAT. \nMensagem: " + message);
			}
			retCFe = clsIxledorCFe.EnviarCFe(strArqXML, strDirXmlLote, (IxledorCFe.Classes.SatUF)oNFe.ide.cUF, versao);
			retEnviNFe.cStat = retCFe.Status;
			retEnviNFe.xMotivo = retCFe.Mensagem;
			retEnviNFe.cUF = oNFe.ide.cUF;
			retEnviNFe.tpAmb = oNFe.ide.tpAmb.GetHashCode();
			retEnviNFe.verAplic = oNFe.ide.verProc;
			retEnviNFe.infProt.cStat = retCFe.Status;
			retEnviNFe.infProt.xMotivo = retCFe.Mensagem;
			retEnviNFe.infProt.xmlNFe = string.Empty;
			if (retCFe.Status == "06000")
			{
				retEnviNFe.dhRecbto = retCFe.DataHoraEmis;
				retEnviNFe.infProt.chNFe = retCFe.ChaveCFe;
				retEnviNFe.infProt.dhRecbto = retCFe.DataHoraEmis;
				retEnviNFe.infProt.nProt = retCFe.NumeroSessao;
				retEnviNFe.infProt.tpAmb = oNFe.ide.tpAmb.GetHashCode();
				// UrlDanfe carries four pipe-separated fields: key K, total T, document D and QR
				// code Q give "K|T|D|Q".
				retEnviNFe.infProt.UrlDanfe = retCFe.ChaveCFe + "|" + retCFe.ValorTotalCFe + "|" + retCFe.CPFCNPJ + "|" + retCFe.QrCode;
				retEnviNFe.infProt.xmlNFe = retCFe.ArquivoCFe;
			}
			return retEnviNFe;
		}

		/// <summary>
		/// An empty or null password throws before any attempt to open the certificate.
		/// </summary>
		public X509Certificate2 DadosCertificado()
		{
			try
			{
				if (string.IsNullOrEmpty(certpass))
				{
					Exception ex = new Exception("Senha não definida para abertura do certificado digital.");
					throw ex;
				}
				clsCertificado clsCertificado = new clsCertificado();
				return clsCertificado.GetCertificado(SerialCertificado, ArquivoCertificado, certpass);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// The integrator reply must be "id|message"; a reply with fewer than two parts throws
		/// inside the try and is reported as false with an explanatory message.
		/// </summary>
		public bool EnviarPagamento(pagMFe pag, ref string strIdPgtoMFe, ref string strMsgMFE)
		{
			try
			{
				IxledorCFe.clsIxledorCFe clsIxledorCFe = new IxledorCFe.clsIxledorCFe();
				string valor = "";
				clsIxledorCFe.FolderXml = FolderDestinoXml;
				clsIxledorCFe.FolderInputMFe = FolderInputMFe;
				clsIxledorCFe.FolderOutputMFe = FolderOutputMFe;
				valor = clsIxledorCFe.EnviarPagamento(pag.ChvValidador, pag.ChvRequisicao, pag.Estabelecimento, pag.serialPOS, pag.Cnpj, pag.IcmsBase, pag.ValorVenda);
				string[] array = valor.Split('|');
				strIdPgtoMFe = array[0];
				strMsgMFE = array[1];
				return true;
			}
			catch (Exception ex)
			{
				strMsgMFE = "Não foi possível enviar o pagamento para o integrador fiscal. \n\n" + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// The reply must hold at least ten pipe-separated fields in the order assigned below;
		/// fewer fields throw and return false with a message. A zero amount or an authorization
		/// code containing "not complete" in any case also returns false, but leaves strMsgMFE
		/// untouched.
		/// </summary>
		public bool VerificarStatusValidador(string _ChvValidador, string _Cnpj, string _idFila, ref respPagMFe respPag, ref string strMsgMFE)
		{
			try
			{
				IxledorCFe.clsIxledorCFe clsIxledorCFe = new IxledorCFe.clsIxledorCFe();
				string valor = "";
				respPag = new respPagMFe();
				clsIxledorCFe.FolderXml = FolderDestinoXml;
				clsIxledorCFe.FolderInputMFe = FolderInputMFe;
				clsIxledorCFe.FolderOutputMFe = FolderOutputMFe;
				valor = clsIxledorCFe.VerificarStatusValidador(_ChvValidador, _idFila, _Cnpj);
				string[] array = valor.Split('|');
				respPag.CodigoAutorizacao = array[0];
				respPag.Bin = array[1];
				respPag.DonoCartao = array[2];
				respPag.DataExpiracao = array[3];
				respPag.InstituicaoFinanceira = array[4];
				respPag.Parcelas = array[5];
				respPag.UltimosQuatroDigitos = array[6];
				respPag.CodigoPagamento = array[7];
				respPag.ValorPagamento = array[8];
				respPag.Tipo = array[9];
				if (Convert.ToDouble(respPag.ValorPagamento.Replace(".", ",")) == 0.0 || respPag.CodigoAutorizacao.ToLower().Contains("not complete"))
				{
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				strMsgMFE = "Não foi possível consultar o status do pagamento. \n\n" + ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Forwards the fiscal reply to the integrator; any exception returns an empty string and
		/// sets strMsgMFE.
		/// </summary>
		public string RespostaFiscal(respFiscal respFisc, ref string strMsgMFE)
		{
			try
			{
				IxledorCFe.clsIxledorCFe clsIxledorCFe = new IxledorCFe.clsIxledorCFe();
				clsIxledorCFe.FolderXml = FolderDestinoXml;
				clsIxledorCFe.FolderInputMFe = FolderInputMFe;
				clsIxledorCFe.FolderOutputMFe = FolderOutputMFe;
				return clsIxledorCFe.RespostaFiscal(respFisc.ChvValidador, respFisc.idFila, respFisc.ChvAcesso, respFisc.Cnpj, respFisc.Nsu, respFisc.NumerodeAprovacao, respFisc.Bandeira, respFisc.Adquirente, respFisc.NumeroDocumento, respFisc.ImpressaoFiscal);
			}
			catch (Exception ex)
			{
				strMsgMFE = "Não foi possível enviar a resposta fiscal para o Integrador. \n\n" + ex.Message;
				return "";
			}
		}

		/// <summary>
		/// Forwards the payment status to the integrator; any exception returns an empty string and
		/// sets strMsgMFE.
		/// </summary>
		public string EnviarStatusPagamento(stsPag stpag, ref string strMsgMFE)
		{
			try
			{
				IxledorCFe.clsIxledorCFe clsIxledorCFe = new IxledorCFe.clsIxledorCFe();
				clsIxledorCFe.FolderXml = FolderDestinoXml;
				clsIxledorCFe.FolderInputMFe = FolderInputMFe;
				clsIxledorCFe.FolderOutputMFe = FolderOutputMFe;
				return clsIxledorCFe.EnviarStatusPagamento(stpag.chvalidador, stpag.IdFila, stpag.CodigoAutorizacao, stpag.Bin, stpag.DonoCartao, stpag.DataExpiracao, stpag.InstFinanceira, stpag.Parcelas, stpag.CodigoPagamento, stpag.ValorPagamento, stpag.Tipo, stpag.UltimosQuatroDigitos);
			}
			catch (Exception ex)
			{
				strMsgMFE = "Não foi possível enviar o status do pagamento para o Integrador Fiscal. \n\n" + ex.Message;
				return string.Empty;
			}
		}
	}
}
