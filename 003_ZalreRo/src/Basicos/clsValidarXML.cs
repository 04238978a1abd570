using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Schema;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using ZalreRo.WebService;

namespace ZalreRo.Basicos
{
    /// <summary>
    /// Signs the XML files with the A1 certificate, adds the NFC-e QR code and validates them
    /// against the schema files of the NFe folder (Schemas), when these are there.
    /// </summary>
    public class clsValidarXML
    {
        public enumSchema TipoSchema { get; set; }

        public string UrlQRCode { get; set; }

        public void ValidarAssinarXML(string strArquivo, string strVersao, clsCertificado Certificado, string strPastaSchemas, bool Versao3QrCode)
        {
            // The document is loaded without whitespace so the digest covers the compact form.
            // Saving with PreserveWhitespace true keeps that exact text.
            XmlDocument doc = new XmlDocument { PreserveWhitespace = false };
            doc.Load(strArquivo);
            X509Certificate2 cert = Certificado != null && Certificado.x509Cert != null ? Certificado.x509Cert : clsObjetos.x509Cert;
            string strTagAssinada = TipoSchema == enumSchema.NFENFe ? "infNFe" : TipoSchema == enumSchema.NFEenvEvento110111 ? "infEvento"
                : TipoSchema == enumSchema.NFEinutNFe ? "infInut" : null;
            if (strTagAssinada != null)
            {
                // ToList takes a copy first, because Assinar inserts Signature nodes into the
                // document while the loop runs.
                foreach (XmlElement el in doc.GetElementsByTagName(strTagAssinada).Cast<XmlElement>().ToList())
                {
                    // A parent that already holds a Signature is skipped, so running this again on
                    // the same file does not sign twice.
                    if (el.ParentNode["Signature", SignedXml.XmlDsigNamespaceUrl] == null)
                    {
                        Assinar(doc, el, cert);
                    }
                }
            }
            if (TipoSchema == enumSchema.NFENFe)
            {
                // This must come after signing: the offline QR code reads the DigestValue of the
                // signature.
                AdicionaQRCode(doc, Versao3QrCode);
            }
            // The final document is validated, with the signature and infNFeSupl included.
            Validar(doc, strPastaSchemas, strVersao);
            doc.PreserveWhitespace = true;
            doc.Save(strArquivo);
        }

        public void ValidaEvento(DadosenvEvento DadosEvento)
        {
            foreach (Evento evento in DadosEvento.eventos)
            {
                if (clsFuncoes.LimpaNumeros(evento.chNFe).Length != 44)
                    throw new Exception("Chave de acesso inválida para o evento: " + evento.chNFe);
                if (string.IsNullOrWhiteSpace(evento.nProt))
                    throw new Exception("Protocolo de autorização não informado para o evento da chave " + evento.chNFe);
                // The justification is measured after trimming and must be 15 to 255 characters;
                // null or empty fails.
                if (string.IsNullOrEmpty(evento.xJust) || evento.xJust.Trim().Length < 15 || evento.xJust.Trim().Length > 255)
                    throw new Exception("A justificativa do evento deve ter de 15 a 255 caracteres.");
            }
        }

        /// <summary>
        /// Signs the whole document (files of the PAF-NFC-e).
        /// </summary>
        public void AssinarXML_PAF(string strArquivo)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(strArquivo);
            Assinar(doc, doc.DocumentElement, clsObjetos.x509Cert);
            doc.PreserveWhitespace = true;
            doc.Save(strArquivo);
        }

        private static void Assinar(XmlDocument doc, XmlElement elemento, X509Certificate2 cert)
        {
            if (cert == null)
            {
                throw new ExcecaoCertificadoDigital("Certificado digital não carregado para a assinatura.");
            }
            SignedXml signed = new SignedXml(doc) { SigningKey = cert.PrivateKey };
            signed.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            string strId = elemento.GetAttribute("Id");
            // "#Id" points the reference at the signed element. With no Id, the empty URI covers
            // the whole document.
            Reference reference = new Reference(strId == "" ? "" : "#" + strId) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            signed.AddReference(reference);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(cert));
            signed.KeyInfo = keyInfo;
            signed.ComputeSignature();
            XmlElement assinatura = signed.GetXml();
            // The root gets the Signature inside it. Any other element gets it as a sibling, which
            // is what the check in ValidarAssinarXML looks for.
            if (elemento == doc.DocumentElement)
                elemento.AppendChild(doc.ImportNode(assinatura, true));
            else
                elemento.ParentNode.AppendChild(doc.ImportNode(assinatura, true));
        }

        /// <summary>
        /// QR code of the NFC-e (NT 2015.002, version 2; version 3 online carries no hash):
        /// online "chave|2|tpAmb|cIdToken|hash", offline "chave|2|tpAmb|dia|vNF|digVal hex|cIdToken|hash",
        /// hash = SHA-1 of the fields followed by the CSC.
        /// </summary>
        private void AdicionaQRCode(XmlDocument doc, bool Versao3QrCode)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("n", clsConstants.consNameSpaceNFe);
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            XmlElement xNFe = (XmlElement)doc.SelectSingleNode("//n:NFe", ns);
            // If infNFeSupl already exists, nothing is added, so running this again leaves the QR
            // code as it is.
            if (xNFe == null || xNFe.SelectSingleNode("n:infNFeSupl", ns) != null)
            {
                return;
            }
            // Drops the first three characters of Id, leaving the access key.
            string strChave = ((XmlElement)xNFe.SelectSingleNode("n:infNFe", ns)).GetAttribute("Id").Substring(3);
            int cUF = int.Parse(xNFe.SelectSingleNode("n:infNFe/n:ide/n:cUF", ns).InnerText);
            string tpAmb = xNFe.SelectSingleNode("n:infNFe/n:ide/n:tpAmb", ns).InnerText;
            // Any tpEmis other than "1" builds the offline form.
            bool offline = xNFe.SelectSingleNode("n:infNFe/n:ide/n:tpEmis", ns).InnerText != "1";
            // The leading "0" lets a token with no digits parse as 0. Parsing also strips zeros,
            // so "000001" becomes "1".
            string strIdToken = int.Parse("0" + clsFuncoes.LimpaNumeros(clsObjetos.IDToken)).ToString();
            string strParam;
            if (Versao3QrCode && !offline)
            {
                // The version 3 online form carries only key, version and tpAmb.
                strParam = strChave + "|3|" + tpAmb;
            }
            else
            {
                strParam = strChave + "|2|" + tpAmb;
                if (offline)
                {
                    // Only the day of issue goes in, as two digits; day 5 becomes "05".
                    string dia = DateTimeOffset.Parse(xNFe.SelectSingleNode("n:infNFe/n:ide/n:dhEmi", ns).InnerText, CultureInfo.InvariantCulture).Day.ToString("00");
                    string vNF = xNFe.SelectSingleNode("n:infNFe/n:total/n:ICMSTot/n:vNF", ns).InnerText;
                    string digVal = xNFe.SelectSingleNode("ds:Signature/ds:SignedInfo/ds:Reference/ds:DigestValue", ns).InnerText;
                    strParam += "|" + dia + "|" + vNF + "|" + ExtensionMethods.ToHexadecimal(digVal);
                }
                strParam += "|" + strIdToken;
                // The CSC is used only for the hash and never appears in the URL. The hash is
                // uppercased.
                strParam += "|" + clsFuncoes.GenerateHasg(strParam + clsObjetos.CSCToken).ToUpper();
            }
            UrlQRCode = clsWebServices.Url(cUF, int.Parse(tpAmb), "NFCeQRCode") + "?p=" + strParam;
            // A configured URLConsChave takes precedence over the per-UF address.
            string strUrlChave = string.IsNullOrEmpty(clsObjetos.URLConsChave) ? clsWebServices.Url(cUF, int.Parse(tpAmb), "NFCeUrlChave") : clsObjetos.URLConsChave;
            XmlElement supl = doc.CreateElement("infNFeSupl", clsConstants.consNameSpaceNFe);
            XmlElement qr = doc.CreateElement("qrCode", clsConstants.consNameSpaceNFe);
            // CDATA keeps the "?" and "|" of the URL literal.
            qr.AppendChild(doc.CreateCDataSection(UrlQRCode));
            supl.AppendChild(qr);
            XmlElement url = doc.CreateElement("urlChave", clsConstants.consNameSpaceNFe);
            url.InnerText = strUrlChave;
            supl.AppendChild(url);
            xNFe.InsertAfter(supl, xNFe.SelectSingleNode("n:infNFe", ns));
        }

        private void Validar(XmlDocument doc, string strPastaSchemas, string strVersao)
        {
            string strNome = TipoSchema == enumSchema.NFENFe ? "nfe" : TipoSchema == enumSchema.NFEenvEvento110111 ? "envEventoCancNFe"
                : TipoSchema == enumSchema.NFEinutNFe ? "inutNFe" : TipoSchema == enumSchema.NFEconsSitNFe ? "consSitNFe" : "consStatServ";
            // Version "4.00" for NFENFe gives "nfe_v4.00.xsd". If that file is missing, validation
            // is silently skipped.
            string strSchema = Path.Combine(strPastaSchemas ?? Path.Combine(clsObjetos.FolderNFe, "Schemas"), $"{strNome}_v{strVersao}.xsd");
            if (!File.Exists(strSchema))
            {
                return;
            }
            XmlDocument copia = new XmlDocument();
            // A copy is validated so that the schema set is not attached to the document that is
            // saved.
            copia.LoadXml(doc.OuterXml);
            copia.Schemas.Add(clsConstants.consNameSpaceNFe, strSchema);
            // The first schema message of any severity aborts with an exception.
            copia.Validate((s, e) => throw new Exception("XML inválido (" + strNome + "): " + e.Message));
        }
    }
}
