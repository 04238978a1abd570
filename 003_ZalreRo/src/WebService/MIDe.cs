using System.Xml;
using ZalreRo.ClassesNFe;

namespace ZalreRo.WebService
{
    /// <summary>
    /// The MID-e emitter: receives the note's XML over HTTP and answers with the authorisation.
    /// </summary>
    public class MIDe
    {
        private readonly string strUrl;

        public MIDe(string strUrl)
        {
            this.strUrl = strUrl;
        }

        /// <summary>
        /// The XML is posted as text/xml. Network errors propagate, since nothing here catches
        /// them.
        /// </summary>
        public RetornoWS AutorizaNFCe(string strXml)
        {
            XmlElement ret = new clsServicos().Http(strUrl, strXml, "text/xml");
            return new RetornoWS
            {
                chNFe = clsServicos.Texto(ret, "chNFe"),
                cStat = clsServicos.Texto(ret, "cStat"),
                xMotivo = clsServicos.Texto(ret, "xMotivo"),
                nProt = clsServicos.Texto(ret, "nProt"),
                dhRetorno = clsServicos.Texto(ret, "dhRetorno"),
                XmlCompactado = clsServicos.Texto(ret, "XmlCompactado"),
                xUrlDanfe = clsServicos.Texto(ret, "xUrlDanfe")
            };
        }
    }
}
