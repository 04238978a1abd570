using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using ZalreRo.Basicos;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;

namespace ZalreRo.WebService
{
    /// <summary>
    /// Calls to the SEFAZ NF-e 4.00 services (SOAP 1.2 with the A1 certificate) and to the
    /// external emitters (Painel) over HTTP. The request is the file named by NomeArquivoXML;
    /// the answer's XML is kept in strXmlRetorno.
    /// </summary>
    public class clsServicos
    {
        private const string wsdl = "http://www.portalfiscal.inf.br/nfe/wsdl/";

        public string NomeArquivoXML { get; set; }

        /// <summary>
        /// Each call overwrites this. Http stores the whole answer, and Soap then replaces it with
        /// the unwrapped result.
        /// </summary>
        public string strXmlRetorno { get; set; }

        /// <summary>
        /// This is in milliseconds. 0 or less means 100000 (100 s). It must fit in an int because
        /// Http casts it.
        /// </summary>
        public long timeout { get; set; }

        public retEnviNFe NFeEnviarLote()
        {
            XmlDocument lote = new XmlDocument();
            lote.Load(NomeArquivoXML);
            // These take the first matching tag anywhere in the file. A missing tag makes
            // int.Parse throw.
            int cUF = int.Parse(Texto(lote.DocumentElement, "cUF"));
            int tpAmb = int.Parse(Texto(lote.DocumentElement, "tpAmb"));
            XmlElement ret;
            try
            {
                ret = Soap(clsWebServices.Url(cUF, tpAmb, "NFeAutorizacao"), "NFeAutorizacao4", lote.DocumentElement.OuterXml);
            }
            catch (WebException ex) when (ex.Response == null)
            {
                // Sem resposta da SEFAZ: 5001 pede ao PDV a emissão em contingência off-line.
                return new retEnviNFe { cStat = "5001", xMotivo = "Sem comunicação com a SEFAZ: " + ex.Message };
            }
            // 103 means the lote was received for later processing. The receipt is queried once,
            // right away, and that answer is returned as it stands.
            if (Texto(ret, "cStat") == "103")
            {
                // The receipt query uses the same tpAmb as the lote and layout 4.00.
                string strCons = $"<consReciNFe xmlns=\"{clsConstants.consNameSpaceNFe}\" versao=\"4.00\"><tpAmb>{tpAmb}</tpAmb><nRec>{Texto(ret, "nRec")}</nRec></consReciNFe>";
                ret = Soap(clsWebServices.Url(cUF, tpAmb, "NFeRetAutorizacao"), "NFeRetAutorizacao4", strCons);
            }
            return LerRetEnviNFe(ret);
        }

        public retEnviNFe NFeEnviarPainel(string strUrl, bool booNovoPainel = false)
        {
            string strLote = File.ReadAllText(NomeArquivoXML);
            if (booNovoPainel)
            {
                XmlDocument lote = new XmlDocument();
                lote.LoadXml(strLote);
                // The new Painel gets the lote as JSON. The root element name becomes the top JSON
                // key.
                return LerRetEnviNFe(Http(strUrl, JsonConvert.SerializeXmlNode(lote.DocumentElement), "application/json"));
            }
            return LerRetEnviNFe(Http(strUrl, strLote, "text/xml"));
        }

        public retConsNFe NFeConsultaNFe(consNFe DadosConsNFe)
        {
            XmlDocument pedido = new XmlDocument();
            pedido.Load(NomeArquivoXML);
            XmlElement ret = Soap(clsWebServices.Url(DadosConsNFe.cUF, (int)DadosConsNFe.tpAmb, "NFeConsultaProtocolo"), "NFeConsultaProtocolo4", pedido.DocumentElement.OuterXml);
            // xmlRet is taken from strXmlRetorno right after Soap, before anything else can
            // overwrite it.
            retConsNFe retConsNFe = new retConsNFe { cStat = Texto(ret, "cStat"), xmlRet = strXmlRetorno };
            retConsNFe.protNFe = LerRetEnviNFe(ret);
            return retConsNFe;
        }

        public retConsStatServ NFeConsultaStatus(consStatServ DadosStatServ)
        {
            XmlDocument pedido = new XmlDocument();
            pedido.Load(NomeArquivoXML);
            XmlElement ret = Soap(clsWebServices.Url(DadosStatServ.cUF, DadosStatServ.tpAmb, "NFeStatusServico"), "NFeStatusServico4", pedido.DocumentElement.OuterXml);
            return new retConsStatServ { cStat = Texto(ret, "cStat"), xMotivo = Texto(ret, "xMotivo") };
        }

        public retEvento NFeCancelamento(DadosenvEvento DadosEvento)
        {
            XmlDocument pedido = new XmlDocument();
            pedido.Load(NomeArquivoXML);
            // Only the first event decides the address. Its cOrgao is cast to int.
            Evento evento = DadosEvento.eventos[0];
            XmlElement ret = Soap(clsWebServices.Url((int)evento.cOrgao, (int)evento.tpAmb, "NFeRecepcaoEvento"), "NFeRecepcaoEvento4", pedido.DocumentElement.OuterXml);
            return LerRetEvento(ret);
        }

        public retEvento NFeCancelamentoPainel(string strUrl, Evento DadosEvento)
        {
            // Json.NET writes the Evento's public properties, including the read-only versao.
            return LerRetEvento(Http(strUrl, JsonConvert.SerializeObject(DadosEvento), "application/json"));
        }

        public retInutNFe NFeInutilizacao(pedInut DadosPedInut)
        {
            XmlDocument pedido = new XmlDocument();
            pedido.Load(NomeArquivoXML);
            XmlElement ret = Soap(clsWebServices.Url(DadosPedInut.cUF, (int)DadosPedInut.tpAmb, "NFeInutilizacao"), "NFeInutilizacao4", pedido.DocumentElement.OuterXml);
            return LerRetInut(ret);
        }

        public retInutNFe NFeInutilizacaoPainel(string strUrl, pedInut DadosPedInut)
        {
            return LerRetInut(Http(strUrl, JsonConvert.SerializeObject(DadosPedInut), "application/json"));
        }

        private XmlElement Soap(string strUrl, string strServico, string strXml)
        {
            // strXml goes in raw. Callers pass DocumentElement.OuterXml so no XML declaration ends
            // up inside the envelope.
            string strEnvelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body>"
                + $"<nfeDadosMsg xmlns=\"{wsdl}{strServico}\">{strXml}</nfeDadosMsg></soap12:Body></soap12:Envelope>";
            XmlElement resposta = Http(strUrl, strEnvelope, "application/soap+xml; charset=utf-8");
            XmlNode result = resposta.GetElementsByTagName("nfeResultMsg")[0];
            // The answer is the first child of nfeResultMsg. Without that element, for instance on
            // a SOAP Fault, the whole answer element is used.
            XmlElement ret = result == null ? resposta : (XmlElement)result.FirstChild;
            strXmlRetorno = ret.OuterXml;
            return ret;
        }

        internal XmlElement Http(string strUrl, string strCorpo, string strContentType)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);
            request.Method = "POST";
            request.ContentType = strContentType;
            request.Timeout = timeout > 0 ? (int)timeout : 100000;
            // The certificate is added only when one is loaded.
            if (clsObjetos.x509Cert != null)
            {
                request.ClientCertificates.Add(clsObjetos.x509Cert);
            }
            // A proxy is used only when it has an address. Its credentials are sent even if empty.
            if (clsObjetos.ConfigProxy != null && !string.IsNullOrEmpty(clsObjetos.ConfigProxy.Endereco))
            {
                request.Proxy = new WebProxy(clsObjetos.ConfigProxy.Endereco) { Credentials = new NetworkCredential(clsObjetos.ConfigProxy.Usuario, clsObjetos.ConfigProxy.Senha) };
            }
            byte[] corpo = Encoding.UTF8.GetBytes(strCorpo);
            using (Stream s = request.GetRequestStream())
            {
                s.Write(corpo, 0, corpo.Length);
            }
            string strResposta;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // Trimmed so the "{" test below sees the first non-blank character.
                strResposta = reader.ReadToEnd().Trim();
            }
            // JSON answers become XML so that every reader can use Texto. Json.NET throws if the
            // JSON root has more than one property.
            XmlDocument doc = strResposta.StartsWith("{") ? JsonConvert.DeserializeXmlNode(strResposta) : new XmlDocument();
            if (!strResposta.StartsWith("{"))
            {
                doc.LoadXml(strResposta);
            }
            // An empty or malformed answer makes LoadXml throw.
            strXmlRetorno = doc.DocumentElement.OuterXml;
            return doc.DocumentElement;
        }

        /// <summary>
        /// Texto takes the first match in the subtree. If the root lacks cStat, the cStat inside
        /// infProt is used instead.
        /// </summary>
        private static retEnviNFe LerRetEnviNFe(XmlElement ret)
        {
            retEnviNFe retorno = new retEnviNFe
            {
                tpAmb = Numero(Texto(ret, "tpAmb")),
                verAplic = Texto(ret, "verAplic"),
                cStat = Texto(ret, "cStat"),
                xMotivo = Texto(ret, "xMotivo"),
                cUF = Numero(Texto(ret, "cUF")),
                dhRecbto = Texto(ret, "dhRecbto")
            };
            // Without infProt, the note key and protocol stay empty.
            XmlElement inf = (XmlElement)ret.GetElementsByTagName("infProt")[0];
            if (inf != null)
            {
                retorno.infProt.tpAmb = Numero(Texto(inf, "tpAmb"));
                retorno.infProt.chNFe = Texto(inf, "chNFe");
                retorno.infProt.dhRecbto = Texto(inf, "dhRecbto");
                retorno.infProt.nProt = Texto(inf, "nProt");
                retorno.infProt.digVal = Texto(inf, "digVal");
                retorno.infProt.cStat = Texto(inf, "cStat");
                retorno.infProt.xMotivo = Texto(inf, "xMotivo");
            }
            else
            {
                retorno.infProt.chNFe = string.Empty;
                retorno.infProt.nProt = string.Empty;
            }
            return retorno;
        }

        private static retEvento LerRetEvento(XmlElement ret)
        {
            retEvento retorno = new retEvento
            {
                tpAmb = Numero(Texto(ret, "tpAmb")),
                verAplic = Texto(ret, "verAplic"),
                cOrgao = Numero(Texto(ret, "cOrgao")),
                cStat = Texto(ret, "cStat"),
                xMotivo = Texto(ret, "xMotivo")
            };
            // Without infEvento, the fields are read from the root, which also covers flat Painel
            // answers.
            XmlElement inf = (XmlElement)ret.GetElementsByTagName("infEvento")[0] ?? ret;
            retorno.infEvento.tpAmb = Numero(Texto(inf, "tpAmb"));
            retorno.infEvento.verAplic = Texto(inf, "verAplic");
            retorno.infEvento.cOrgao = Numero(Texto(inf, "cOrgao"));
            retorno.infEvento.cStat = Texto(inf, "cStat");
            retorno.infEvento.xMotivo = Texto(inf, "xMotivo");
            retorno.infEvento.chNFe = Texto(inf, "chNFe");
            retorno.infEvento.tpEvento = Texto(inf, "tpEvento");
            retorno.infEvento.xEvento = Texto(inf, "xEvento");
            retorno.infEvento.dhRegEvento = Texto(inf, "dhRegEvento");
            retorno.infEvento.nProt = Texto(inf, "nProt");
            return retorno;
        }

        private static retInutNFe LerRetInut(XmlElement ret)
        {
            // Falls back to the root in the same way as LerRetEvento.
            XmlElement inf = (XmlElement)ret.GetElementsByTagName("infInut")[0] ?? ret;
            return new retInutNFe
            {
                cUF = Numero(Texto(inf, "cUF")),
                cStat = Texto(inf, "cStat"),
                xMotivo = Texto(inf, "xMotivo"),
                dhRecbto = Texto(inf, "dhRecbto"),
                nProt = Texto(inf, "nProt")
            };
        }

        /// <summary>
        /// This matches the qualified name at any depth, so a prefixed tag such as "ns:cStat" is
        /// not found by "cStat".
        /// </summary>
        internal static string Texto(XmlElement el, string strTag)
        {
            XmlNodeList nos = el.GetElementsByTagName(strTag);
            return nos.Count > 0 ? nos[0].InnerText : string.Empty;
        }

        /// <summary>
        /// Empty or non-numeric text gives 0.
        /// </summary>
        private static int Numero(string strValor)
        {
            int valor;
            int.TryParse(strValor, out valor);
            return valor;
        }
    }
}
