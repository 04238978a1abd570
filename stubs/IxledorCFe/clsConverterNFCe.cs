// Stands in for IxledorCFe.Basicos.clsConverterNFCe of the IxledorCFe SAT/MFE library (not
// available): turns an NFC-e file into the sale data (CFe/infCFe) that the SAT/MFE signs.
using System.IO;
using System.Xml;
using IxledorCFe.Classes;

namespace IxledorCFe.Basicos
{
    public class clsConverterNFCe
    {
        private XmlDocument nfce;
        private Empresa empresa;
        private string strDestino;

        public void ConverterNFCeXml(string strArquivoNFCe, Empresa empresa, string strDestino)
        {
            nfce = new XmlDocument();
            nfce.Load(strArquivoNFCe);
            this.empresa = empresa;
            this.strDestino = strDestino;
        }

        /// <summary>
        /// The CF-e sale data in layout versaoDadosEnt, also saved to the destination file.
        /// </summary>
        public string ConverterSAT(string strVersao)
        {
            XmlDocument cfe = new XmlDocument();
            XmlElement inf = Tag(cfe, Tag(cfe, cfe, "CFe"), "infCFe");
            inf.SetAttribute("versaoDadosEnt", strVersao);
            XmlElement ide = Tag(cfe, inf, "ide");
            Tag(cfe, ide, "CNPJ", empresa.CNPJSoftwareHouse);
            Tag(cfe, ide, "signAC", empresa.SignACSAT);
            Tag(cfe, ide, "numeroCaixa", empresa.NumeroCaixa);
            XmlElement emit = Tag(cfe, inf, "emit");
            Tag(cfe, emit, "CNPJ", Valor(nfce.DocumentElement, "emit", "CNPJ"));
            Tag(cfe, emit, "IE", Valor(nfce.DocumentElement, "emit", "IE"));
            Tag(cfe, emit, "indRatISSQN", empresa.IndRatISSQNSAT ? "S" : "N");
            XmlElement dest = Tag(cfe, inf, "dest");
            string strDoc = Valor(nfce.DocumentElement, "dest", "CNPJ");
            if (strDoc != "") Tag(cfe, dest, "CNPJ", strDoc);
            else if ((strDoc = Valor(nfce.DocumentElement, "dest", "CPF")) != "") Tag(cfe, dest, "CPF", strDoc);
            foreach (XmlElement det in nfce.GetElementsByTagName("det"))
            {
                XmlElement item = Tag(cfe, inf, "det");
                item.SetAttribute("nItem", det.GetAttribute("nItem"));
                XmlElement prod = Tag(cfe, item, "prod");
                foreach (string campo in new[] { "cProd", "cEAN", "xProd", "NCM", "CFOP", "uCom", "qCom", "vUnCom" })
                {
                    string strValor = Valor(det, "prod", campo);
                    if (strValor != "" && strValor != "SEM GTIN") Tag(cfe, prod, campo, strValor);
                }
                Tag(cfe, prod, "indRegra", "A");
                string strDesc = Valor(det, "prod", "vDesc");
                if (strDesc != "") Tag(cfe, prod, "vDesc", strDesc);
                XmlElement imposto = Tag(cfe, item, "imposto");
                XmlNode icms = det.GetElementsByTagName("ICMS")[0];
                if (icms != null) imposto.AppendChild(cfe.ImportNode(icms, true));
            }
            Tag(cfe, inf, "total");
            XmlElement pgto = Tag(cfe, inf, "pgto");
            foreach (XmlElement detPag in nfce.GetElementsByTagName("detPag"))
            {
                XmlElement mp = Tag(cfe, pgto, "MP");
                Tag(cfe, mp, "cMP", detPag["tPag"].InnerText);
                Tag(cfe, mp, "vMP", detPag["vPag"].InnerText);
            }
            string strInfCpl = Valor(nfce.DocumentElement, "infAdic", "infCpl");
            if (strInfCpl != "") Tag(cfe, Tag(cfe, inf, "infAdic"), "infCpl", strInfCpl);
            cfe.Save(strDestino);
            return cfe.OuterXml;
        }

        /// <summary>
        /// In contingency the MFE takes the signed NFC-e itself, numbered nNF.
        /// </summary>
        public string ConverteMFeCongitencia(int nNF)
        {
            nfce.Save(strDestino);
            return nfce.OuterXml;
        }

        private static XmlElement Tag(XmlDocument doc, XmlNode pai, string strNome, string strValor = null)
        {
            XmlElement el = doc.CreateElement(strNome);
            if (strValor != null) el.InnerText = strValor;
            pai.AppendChild(el);
            return el;
        }

        private static string Valor(XmlElement raiz, string strGrupo, string strCampo)
        {
            XmlNode grupo = raiz.GetElementsByTagName(strGrupo)[0];
            XmlNode campo = grupo == null ? null : ((XmlElement)grupo).GetElementsByTagName(strCampo)[0];
            return campo == null ? "" : campo.InnerText;
        }
    }
}
