// Stand-in for the televendas server's PdvSRV SOAP service (/vendas-server/services/PdvSRVService, namespace
// http://web.server.televendas.itecbrazil.br/): the echo "upper" and "validaMovConferido", answered from the
// televendas orders it holds (order number per branch, with the stage the order has reached).
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servidores
{
    public class PdvSRV : IServico
    {
        public string Prefixo => "/vendas-server/services/PdvSRVService";

        // "empresa/filial/pedido" -> etapa do pedido no televendas.
        public readonly Dictionary<string, string> Pedidos = new Dictionary<string, string>
        {
            { "1/1/5001", "CONFERIDO" },
            { "1/1/5002", "SEPARACAO" }
        };

        public void Atender(HttpListenerContext ctx)
        {
            // The Body is found by local name alone, so any envelope namespace is accepted and the
            // answer is always SOAP 1.1. A SOAP 1.1 endpoint answers a foreign envelope namespace
            // with a VersionMismatch fault.
            XElement op = XDocument.Parse(Http.Corpo(ctx)).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            string[] arg = Enumerable.Range(0, 5).Select(i => (string)op.Elements().FirstOrDefault(e => e.Name.LocalName == "arg" + i) ?? "").ToArray();
            var resposta = new List<XElement>();
            if (op.Name.LocalName == "upper")
                resposta.Add(new XElement("return", arg[0].ToUpperInvariant()));
            else if (op.Name.LocalName == "validaMovConferido")
            {
                string etapa;
                lock (Pedidos) Pedidos.TryGetValue(arg[3] + "/" + arg[4] + "/" + arg[0], out etapa);
                resposta.Add(new XElement("return", etapa == "CONFERIDO" ? "true" : "false"));
                if (etapa == null)
                    resposta.Add(new XElement("msgErro", "Pedido " + arg[0] + " não encontrado na filial " + arg[4] + "."));
                else if (etapa != "CONFERIDO")
                    resposta.Add(new XElement("msgErro", "Pedido " + arg[0] + " na etapa " + etapa + ", ainda não conferido."));
            }
            else
            {
                Http.Responde(ctx, 500, "text/xml", Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"),
                    new XElement("faultstring", "Operação desconhecida: " + op.Name.LocalName))));
                return;
            }
            Http.Responde(ctx, 200, "text/xml", Envelope(new XElement(Ns + (op.Name.LocalName + "Response"), resposta)));
        }

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://web.server.televendas.itecbrazil.br/";

        private static string Envelope(XElement corpo)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XAttribute(XNamespace.Xmlns + "ns2", Ns),
                new XElement(Soap + "Body", corpo)).ToString(SaveOptions.DisableFormatting);
        }
    }
}
