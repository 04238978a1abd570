using System.Xml;

namespace ZalreRo.Basicos
{
    /// <summary>
    /// Reads back from a signed NF-e the fields the services need.
    /// </summary>
    public class clsLerXML
    {
        /// <summary>
        /// Holds only the fields read back by Nfe; the object is reused, so a later call overwrites
        /// the earlier values.
        /// </summary>
        public class DadosNFe
        {
            public string chavenfe { get; set; }
            public int cUF { get; set; }
            public int tpAmb { get; set; }
            public string tpEmis { get; set; }
            public string digVal { get; set; }
        }

        public DadosNFe DadosNfe { get; set; } = new DadosNFe();

        /// <param name="strXml">Path of the file, or the XML itself when ehXml is true.</param>
        public void Nfe(string strXml, bool ehXml)
        {
            XmlDocument doc = new XmlDocument();
            if (ehXml)
            {
                doc.LoadXml(strXml);
            }
            else
            {
                doc.Load(strXml);
            }
            // Takes the first infNFe. If the document has none, GetAttribute throws a
            // NullReferenceException.
            XmlElement infNFe = (XmlElement)doc.GetElementsByTagName("infNFe")[0];
            DadosNfe.chavenfe = infNFe.GetAttribute("Id");
            // If the tag is missing, int.Parse gets an empty string and throws, while tpEmis and
            // digVal just stay empty.
            DadosNfe.cUF = int.Parse(Valor(doc, "cUF"));
            DadosNfe.tpAmb = int.Parse(Valor(doc, "tpAmb"));
            DadosNfe.tpEmis = Valor(doc, "tpEmis");
            DadosNfe.digVal = Valor(doc, "DigestValue");
        }

        private static string Valor(XmlDocument doc, string strTag)
        {
            XmlNodeList nos = doc.GetElementsByTagName(strTag);
            // Returns the first match anywhere in the document, or an empty string when the tag is
            // absent.
            return nos.Count > 0 ? nos[0].InnerText : string.Empty;
        }
    }
}
