// Stand-in for the SEFAZ NFC-e 4.00 web services (NFeAutorizacao4, NFeRetAutorizacao4, NFeConsultaProtocolo4,
// NFeStatusServico4, NFeRecepcaoEvento4, NFeInutilizacao4): SOAP 1.2 under /sefaz/<service>. Each document's
// XMLDSig signature and access key are checked; notes, events and voided ranges are kept in memory, so a
// repeated number, an unknown key or a number already used gets the rejection of the SEFAZ rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Servidores
{
    public class Sefaz : IServico
    {
        private const string Ns = "http://www.portalfiscal.inf.br/nfe";
        private readonly object Trava = new object();
        private readonly Dictionary<string, Nota> Notas = new Dictionary<string, Nota>();
        private readonly List<string> Inutilizadas = new List<string>();
        private long _seqProt;

        private class Nota { public string Chave; public string Prot; public string DigVal; public string DhRecbto; public bool Cancelada; }

        public string Prefixo => "/sefaz";

        public void Atender(HttpListenerContext ctx)
        {
            var env = new XmlDocument { PreserveWhitespace = true };
            env.LoadXml(Http.Corpo(ctx));
            var msg = (XmlElement)env.GetElementsByTagName("nfeDadosMsg")[0];
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(msg.InnerXml.Trim());
            string servico = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).Trim('/');
            string ret;
            lock (Trava)
            {
                switch (servico)
                {
                    case "NFeAutorizacao4": ret = Autorizacao(doc); break;
                    // This always rejects with 656, whatever receipt is sent. SEFAZ answers a
                    // known receipt with the result of its lot.
                    case "NFeRetAutorizacao4": ret = Cab("retConsReciNFe", Txt(doc.DocumentElement, "tpAmb"), "35", "656", "Rejeicao: Consumo Indevido (lote sincrono)"); break;
                    case "NFeConsultaProtocolo4": ret = Consulta(doc); break;
                    case "NFeStatusServico4": ret = Cab("retConsStatServ", Txt(doc.DocumentElement, "tpAmb"), Txt(doc.DocumentElement, "cUF"), "107", "Servico em Operacao"); break;
                    case "NFeRecepcaoEvento4": ret = Evento(doc); break;
                    case "NFeInutilizacao4": ret = Inutilizacao(doc); break;
                    default: Http.Responde(ctx, 404, "text/plain", "Servico desconhecido: " + servico); return;
                }
            }
            Http.Responde(ctx, 200, "application/soap+xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body>" +
                "<nfeResultMsg xmlns=\"http://www.portalfiscal.inf.br/nfe/wsdl/" + servico + "\">" + ret + "</nfeResultMsg></soap12:Body></soap12:Envelope>");
        }

        internal string Autorizacao(XmlDocument lote, bool assinada = true)
        {
            // Only the first NFe of the lot is judged. SEFAZ returns a protNFe for every note of a
            // lot.
            var nfe = (XmlElement)lote.GetElementsByTagName("NFe", Ns)[0];
            var inf = (XmlElement)nfe.GetElementsByTagName("infNFe", Ns)[0];
            string tpAmb = Txt(inf, "tpAmb"), cUF = Txt(inf, "cUF");
            string chave = inf.GetAttribute("Id").Replace("NFe", "");
            string cStat, xMotivo;
            Nota nota = null;
            // No XML schema validation is made here. SEFAZ rejects a document that is off its
            // schema (225) before these checks.
            if (assinada && !AssinaturaValida(nfe))
            { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (chave != ChaveDosCampos(inf))
            { cStat = "502"; xMotivo = "Rejeicao: Erro na Chave de Acesso - Campo Id nao corresponde a concatenacao dos campos correspondentes"; }
            else if (ItemSemNcm(inf) > 0)
            { cStat = "778"; xMotivo = "Rejeicao: Informado NCM inexistente [nItem:" + ItemSemNcm(inf) + "]"; }
            else if (Inutilizadas.Contains(Numeracao(chave)))
            { cStat = "206"; xMotivo = "Rejeicao: NF-e ja esta inutilizada na Base de dados da SEFAZ"; }
            else if (Notas.ContainsKey(Numeracao(chave)))
            {
                nota = Notas[Numeracao(chave)];
                bool mesma = nota.Chave == chave;
                cStat = mesma ? "204" : "539";
                xMotivo = mesma ? "Rejeicao: Duplicidade de NF-e [nRec:" + nota.Prot + "]"
                    : "Rejeicao: Duplicidade de NF-e, com diferenca na Chave de Acesso [chNFe:" + nota.Chave + "]";
                nota = null;
            }
            else
            {
                nota = new Nota { Chave = chave, Prot = Protocolo(cUF), DigVal = DigVal(nfe), DhRecbto = Agora() };
                Notas[Numeracao(chave)] = nota;
                cStat = "100"; xMotivo = "Autorizado o uso da NF-e";
            }
            return "<retEnviNFe xmlns=\"" + Ns + "\" versao=\"4.00\"><tpAmb>" + tpAmb + "</tpAmb><verAplic>STUB-4.00</verAplic><cStat>104</cStat>" +
                   "<xMotivo>Lote processado</xMotivo><cUF>" + cUF + "</cUF><dhRecbto>" + Agora() + "</dhRecbto>" +
                   ProtNFe(tpAmb, chave, nota, cStat, xMotivo) + "</retEnviNFe>";
        }

        private string Consulta(XmlDocument doc)
        {
            string tpAmb = Txt(doc.DocumentElement, "tpAmb"), chave = Txt(doc.DocumentElement, "chNFe");
            Nota nota = Notas.Values.FirstOrDefault(n => n.Chave == chave);
            if (nota == null)
                return Cab("retConsSitNFe", tpAmb, chave.Substring(0, 2), "217", "Rejeicao: NF-e nao consta na base de dados da SEFAZ").Replace("</retConsSitNFe>", "<chNFe>" + chave + "</chNFe></retConsSitNFe>");
            string cStat = nota.Cancelada ? "101" : "100", xMotivo = nota.Cancelada ? "Cancelamento de NF-e homologado" : "Autorizado o uso da NF-e";
            return Cab("retConsSitNFe", tpAmb, chave.Substring(0, 2), cStat, xMotivo)
                .Replace("</retConsSitNFe>", "<chNFe>" + chave + "</chNFe>" + ProtNFe(tpAmb, chave, nota, "100", "Autorizado o uso da NF-e") + "</retConsSitNFe>");
        }

        private string Evento(XmlDocument doc)
        {
            var ev = (XmlElement)doc.GetElementsByTagName("evento", Ns)[0];
            var inf = (XmlElement)ev.GetElementsByTagName("infEvento", Ns)[0];
            string tpAmb = Txt(inf, "tpAmb"), chave = Txt(inf, "chNFe"), cOrgao = Txt(inf, "cOrgao"), tpEvento = Txt(inf, "tpEvento");
            Nota nota = Notas.Values.FirstOrDefault(n => n.Chave == chave);
            string cStat, xMotivo, nProt = "";
            if (!AssinaturaValida(ev)) { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (nota == null) { cStat = "217"; xMotivo = "Rejeicao: NF-e nao consta na base de dados da SEFAZ"; }
            else if (nota.Cancelada) { cStat = "573"; xMotivo = "Rejeicao: Duplicidade de Evento"; }
            else if (Txt(inf, "nProt") != nota.Prot) { cStat = "222"; xMotivo = "Rejeicao: Protocolo de Autorizacao de Uso difere do cadastrado"; }
            else { nota.Cancelada = true; nProt = Protocolo(cOrgao); cStat = "135"; xMotivo = "Evento registrado e vinculado a NF-e"; }
            return "<retEnvEvento xmlns=\"" + Ns + "\" versao=\"1.00\"><idLote>" + Txt(doc.DocumentElement, "idLote") + "</idLote><tpAmb>" + tpAmb +
                   "</tpAmb><verAplic>STUB-4.00</verAplic><cOrgao>" + cOrgao + "</cOrgao><cStat>128</cStat><xMotivo>Lote de Evento Processado</xMotivo>" +
                   "<retEvento versao=\"1.00\"><infEvento><tpAmb>" + tpAmb + "</tpAmb><verAplic>STUB-4.00</verAplic><cOrgao>" + cOrgao + "</cOrgao><cStat>" + cStat +
                   "</cStat><xMotivo>" + xMotivo + "</xMotivo><chNFe>" + chave + "</chNFe><tpEvento>" + tpEvento + "</tpEvento><xEvento>Cancelamento</xEvento>" +
                   "<nSeqEvento>" + Txt(inf, "nSeqEvento") + "</nSeqEvento><dhRegEvento>" + Agora() + "</dhRegEvento><nProt>" + nProt + "</nProt></infEvento></retEvento></retEnvEvento>";
        }

        private string Inutilizacao(XmlDocument doc)
        {
            var inf = (XmlElement)doc.GetElementsByTagName("infInut", Ns)[0];
            string tpAmb = Txt(inf, "tpAmb"), cUF = Txt(inf, "cUF");
            long ini = long.Parse(Txt(inf, "nNFIni")), fin = long.Parse(Txt(inf, "nNFFin"));
            string prefixo = Txt(inf, "CNPJ") + Txt(inf, "mod") + long.Parse(Txt(inf, "serie")).ToString("000");
            var faixa = Enumerable.Range(0, (int)(fin - ini + 1)).Select(i => prefixo + (ini + i).ToString("000000000")).ToList();
            string cStat, xMotivo, nProt = "";
            if (!AssinaturaValida(doc.DocumentElement)) { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (fin < ini) { cStat = "453"; xMotivo = "Rejeicao: Ano de inutilizacao nao pode ser superior ao Ano atual"; }
            else if (faixa.Any(Inutilizadas.Contains)) { cStat = "563"; xMotivo = "Rejeicao: Ja existe pedido de Inutilizacao com a mesma faixa de inutilizacao"; }
            else if (faixa.Any(Notas.ContainsKey)) { cStat = "241"; xMotivo = "Rejeicao: Um numero da faixa ja foi utilizado"; }
            else { Inutilizadas.AddRange(faixa); nProt = Protocolo(cUF); cStat = "102"; xMotivo = "Inutilizacao de numero homologado"; }
            return "<retInutNFe xmlns=\"" + Ns + "\" versao=\"4.00\"><infInut><tpAmb>" + tpAmb + "</tpAmb><verAplic>STUB-4.00</verAplic><cStat>" + cStat +
                   "</cStat><xMotivo>" + xMotivo + "</xMotivo><cUF>" + cUF + "</cUF><ano>" + Txt(inf, "ano") + "</ano><CNPJ>" + Txt(inf, "CNPJ") +
                   "</CNPJ><mod>" + Txt(inf, "mod") + "</mod><serie>" + Txt(inf, "serie") + "</serie><nNFIni>" + ini + "</nNFIni><nNFFin>" + fin +
                   "</nNFFin><dhRecbto>" + Agora() + "</dhRecbto><nProt>" + nProt + "</nProt></infInut></retInutNFe>";
        }

        /// <summary>Checks the enveloped signature that is a child of (or follows) the signed element, with the certificate it carries.</summary>
        private static bool AssinaturaValida(XmlElement pai)
        {
            var sig = pai.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).Cast<XmlElement>().FirstOrDefault();
            if (sig == null) return false;
            var copia = new XmlDocument { PreserveWhitespace = true };
            copia.LoadXml(pai.OuterXml);
            var signed = new SignedXml(copia);
            signed.LoadXml((XmlElement)copia.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // The signature is checked only against the key it carries. Unlike SEFAZ, nothing here
            // looks at the certificate chain, its validity or the issuer's CNPJ.
            try { return signed.CheckSignature(); } catch (Exception) { return false; }
        }

        /// <summary>cUF, AAMM, CNPJ, mod, serie, nNF, tpEmis, cNF and the mod-11 digit, from the note's own fields.</summary>
        private static string ChaveDosCampos(XmlElement inf)
        {
            string chave = Txt(inf, "cUF").PadLeft(2, '0') + DateTimeOffset.Parse(Txt(inf, "dhEmi")).ToString("yyMM") + Txt((XmlElement)inf.GetElementsByTagName("emit", Ns)[0], "CNPJ").PadLeft(14, '0')
                + Txt(inf, "mod") + long.Parse(Txt(inf, "serie")).ToString("000") + long.Parse(Txt(inf, "nNF")).ToString("000000000") + Txt(inf, "tpEmis") + long.Parse(Txt(inf, "cNF")).ToString("00000000");
            int soma = 0, peso = 2;
            for (int i = chave.Length - 1; i >= 0; i--) { soma += (chave[i] - '0') * peso; peso = peso == 9 ? 2 : peso + 1; }
            int dv = 11 - soma % 11;
            return chave + (dv >= 10 ? 0 : dv);
        }

        private static int ItemSemNcm(XmlElement inf)
        {
            int n = 0;
            foreach (XmlElement det in inf.GetElementsByTagName("det", Ns))
            {
                n++;
                string ncm = Txt(det, "NCM");
                // Only the form of the NCM is checked. SEFAZ looks the code up in the NCM table.
                if (ncm.Length != 8 || ncm == "00000000") return n;
            }
            return 0;
        }

        private string ProtNFe(string tpAmb, string chave, Nota nota, string cStat, string xMotivo)
        {
            return "<protNFe versao=\"4.00\"><infProt><tpAmb>" + tpAmb + "</tpAmb><verAplic>STUB-4.00</verAplic><chNFe>" + chave + "</chNFe><dhRecbto>" +
                   (nota != null ? nota.DhRecbto : Agora()) + "</dhRecbto>" + (nota != null ? "<nProt>" + nota.Prot + "</nProt><digVal>" + nota.DigVal + "</digVal>" : "") +
                   "<cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo></infProt></protNFe>";
        }

        private static string Cab(string raiz, string tpAmb, string cUF, string cStat, string xMotivo)
        {
            return "<" + raiz + " xmlns=\"" + Ns + "\" versao=\"4.00\"><tpAmb>" + tpAmb + "</tpAmb><verAplic>STUB-4.00</verAplic><cStat>" + cStat +
                   "</cStat><xMotivo>" + xMotivo + "</xMotivo><cUF>" + cUF + "</cUF><dhRecbto>" + Agora() + "</dhRecbto></" + raiz + ">";
        }

        /// <summary>CNPJ, model, series and number: what one note's numbering is.</summary>
        private static string Numeracao(string chave) => chave.Substring(6, 14) + chave.Substring(20, 2) + chave.Substring(22, 3) + chave.Substring(25, 9);

        private string Protocolo(string cUF) => "1" + cUF.PadLeft(2, '0') + DateTime.Now.ToString("yy") + (++_seqProt).ToString("0000000000");

        private static string DigVal(XmlElement nfe) => Txt(nfe, "DigestValue");

        private static string Agora() => DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

        private static string Txt(XmlElement el, string tag)
        {
            var nos = el.GetElementsByTagName(tag, Ns);
            if (nos.Count == 0) nos = el.GetElementsByTagName(tag, SignedXml.XmlDsigNamespaceUrl);
            if (nos.Count == 0) nos = el.GetElementsByTagName(tag);
            return nos.Count > 0 ? nos[0].InnerText : "";
        }
    }
}
