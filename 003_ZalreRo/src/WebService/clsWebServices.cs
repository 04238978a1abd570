using System;
using System.IO;
using System.Xml;
using ZalreRo.Objetos;

namespace ZalreRo.WebService
{
    /// <summary>
    /// Addresses of the SEFAZ services per UF and environment, read from WebServices.xml in the
    /// NFe folder: &lt;WebServices&gt;&lt;Estado cUF="35" tpAmb="2"&gt;&lt;NFeAutorizacao&gt;url...
    /// </summary>
    public static class clsWebServices
    {
        public static string Url(int cUF, int tpAmb, string strServico)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(clsObjetos.FolderNFe, "WebServices.xml"));
            XmlNode no = doc.SelectSingleNode($"/WebServices/Estado[@cUF='{cUF}' and @tpAmb='{tpAmb}']/{strServico}");
            if (no == null || string.IsNullOrWhiteSpace(no.InnerText))
            {
                throw new Exception($"Endereço do serviço {strServico} não configurado para a UF {cUF}, ambiente {tpAmb} (WebServices.xml).");
            }
            return no.InnerText.Trim();
        }
    }
}
