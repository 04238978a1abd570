// Stand-in for the NetPoints redemption SOAP service (URL_WS_NETPOINTS, ResgateProdutosServiceEndpointImpl:
// resgatarProdutosNetpoints, consultarCampanhaResgate): its members' points by CPF and the partner products' prices in
// points; a redemption (tipoTransacao 1) debits the products from the member and answers a protocol, or an error.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servidores
{
    public class NetPoints : IServico
    {
        public string Prefixo => "/netpoints";

        private const string Ns = "http://webservices.netpoints.com.br/";
        public readonly Dictionary<long, int> Pontos = new Dictionary<long, int> { { 52998224725L, 5000 } };
        private readonly Dictionary<int, int> precos = new Dictionary<int, int> { { 501, 1500 }, { 502, 800 } };
        private int protocolos;

        public void Atender(HttpListenerContext ctx)
        {
            XElement op = XDocument.Parse(Http.Corpo(ctx)).Root.Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/")).Elements().First();
            string retorno;
            if (op.Name.LocalName == "consultarCampanhaResgate")
                retorno = string.Concat(precos.Select(p => "<produtos><codigoProduto>" + p.Key + "</codigoProduto><pontos>" + p.Value + "</pontos></produtos>"));
            else
            {
                XElement req = op.Elements().First();
                string V(string nome) => (string)req.Element(nome) ?? "";
                long.TryParse(V("cpf"), out long cpf);
                var itens = req.Elements("produtosResgate").Select(p => new { Codigo = (int)p.Element("codigoProduto"), Qtde = (int)p.Element("quantidade") }).ToList();
                lock (Pontos)
                {
                    int custo = itens.Sum(i => precos.TryGetValue(i.Codigo, out int p) ? p * i.Qtde : 0);
                    if (!Pontos.ContainsKey(cpf))
                        retorno = Erro(3, "Participante não encontrado");
                    else if (itens.Count == 0 || itens.Any(i => !precos.ContainsKey(i.Codigo)))
                        retorno = Erro(4, "Produto não participa da campanha de resgate");
                    else if (custo > Pontos[cpf])
                        retorno = Erro(2, "Saldo de pontos insuficiente");
                    else
                    {
                        if (V("tipoTransacao") == "1")
                            Pontos[cpf] -= custo;
                        retorno = "<protocolo>NP" + (++protocolos).ToString("D8") + "</protocolo>";
                    }
                }
            }
            Http.Responde(ctx, 200, "text/xml", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><n:" + op.Name.LocalName +
                "Response xmlns:n=\"" + Ns + "\"><return>" + retorno + "</return></n:" + op.Name.LocalName + "Response></s:Body></s:Envelope>");
        }

        private static string Erro(int codigo, string descricao) => "<erro><codigo>" + codigo + "</codigo><descricao>" + descricao + "</descricao></erro>";
    }
}
