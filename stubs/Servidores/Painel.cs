// Stand-in for the external NFC-e emitter "Painel" (parameter URL_SERV_EMIS_NFCE, TP_EMISSOR_EXTERNO = Painel): it
// takes the PDV's lote (enviNFe, not signed: the Painel holds the store's certificate), applies the SEFAZ rules of
// Sefaz.cs to each note (access key, NCM, numbers already used) and answers retEnviNFe with the protocol or rejection.
using System.Net;
using System.Xml;

namespace Servidores
{
    public class Painel : IServico
    {
        private readonly Sefaz sefaz = new Sefaz();

        public string Prefixo => "/nfce/emissao";

        public void Atender(HttpListenerContext ctx)
        {
            var lote = new XmlDocument { PreserveWhitespace = true };
            lote.LoadXml(Http.Corpo(ctx));
            Http.Responde(ctx, 200, "text/xml", sefaz.Autorizacao(lote, false));
        }
    }
}
