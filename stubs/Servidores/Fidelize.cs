// Stand-in for the Fidelize agreement SOAP service (rpc, urn:fidelize; WS.ConvenioFidelizeWS posts to FIDELIZE_URL):
// login gives a token that every other operation needs; the cards it holds per CPF are looked up, a pre-sale within
// the card's balance is released with a 10% discount, then confirmed or cancelled by its release number.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Xml.Linq;

namespace Servidores
{
    public class Fidelize : IServico
    {
        public string Prefixo => "/fidelize";

        // CPF -> card, holder, agreement code, agreement name, balance.
        public readonly Dictionary<string, Tuple<string, string, string, string, decimal>> Cartoes = new Dictionary<string, Tuple<string, string, string, string, decimal>>
        {
            { "12345678909", Tuple.Create("6363000100", "MARIA DA SILVA", "15", "METALURGICA ABC", 300m) }
        };
        public readonly Dictionary<string, string> Vendas = new Dictionary<string, string>();
        private readonly HashSet<string> _tokens = new HashSet<string>();

        public void Atender(HttpListenerContext ctx)
        {
            XElement op = XDocument.Parse(Http.Corpo(ctx)).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            Func<string, string> p = n => (string)op.Element(n) ?? "";
            string corpo;
            lock (Vendas)
                corpo = op.Name.LocalName == "login" ? Novo(p("convenio") + p("conveniado"))
                    : !_tokens.Contains(p("token")) ? null : Responde(op.Name.LocalName, p);
            Http.Responde(ctx, corpo == null ? 500 : 200, "text/xml; charset=utf-8", "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body>" +
                (corpo == null ? "<soapenv:Fault><faultcode>Client</faultcode><faultstring>token inválido</faultstring></soapenv:Fault>"
                    : "<ns1:" + op.Name.LocalName + "Response xmlns:ns1=\"urn:fidelize\"><return>" + corpo + "</return></ns1:" + op.Name.LocalName + "Response>") +
                "</soapenv:Body></soapenv:Envelope>");
        }

        private string Novo(string credencial)
        {
            if (credencial.Length == 0) return null;
            string token = Guid.NewGuid().ToString("N");
            _tokens.Add(token);
            return token;
        }

        private string Responde(string operacao, Func<string, string> p)
        {
            var cartao = Cartoes.Values.FirstOrDefault(c => c.Item1 == p("cartao"));
            switch (operacao)
            {
                case "verificaStatusUsuario":
                    return Cartoes.TryGetValue(p("cpf"), out var c) ? "<item><cd_status>4</cd_status><ds_cliente>" + c.Item2 + "</ds_cliente><cartao_titular>" + c.Item1 +
                        "</cartao_titular><cod_conveniada>" + c.Item3 + "</cod_conveniada><conveniada>" + c.Item4 + "</conveniada></item>" : "";
                case "consultaDadosCliente":
                    return cartao == null ? "<status>0</status><mensagem>CARTÃO NÃO ENCONTRADO</mensagem>"
                        : "<status>1</status><nome_empresa>" + cartao.Item4 + "</nome_empresa><nome_cliente>" + cartao.Item2 + "</nome_cliente><nome_titular>" + cartao.Item2 +
                          "</nome_titular><valor_limite>" + Numero(cartao.Item5) + "</valor_limite><saldo_cliente>" + Numero(cartao.Item5) + "</saldo_cliente><status_cliente>ATIVO</status_cliente>";
                case "verificaSenhaUsuario":
                    return Cartoes.ContainsKey(p("cpf")) && p("senha") == "1234" ? "1" : "0";
                case "enviaPreVenda":
                    decimal valor = decimal.Parse(p("valor_liquido"), CultureInfo.InvariantCulture);
                    if (cartao == null || valor > cartao.Item5)
                        return "<status>0</status><msg>" + (cartao == null ? "CARTÃO NÃO ENCONTRADO" : "SALDO INSUFICIENTE") + "</msg>";
                    string liberacao = (70000 + Vendas.Count + 1).ToString();
                    Vendas[liberacao] = "PRE-VENDA " + p("venda") + " " + Numero(valor);
                    return "<status>1</status><liberacao>" + liberacao + "</liberacao><valor_liberado>" + Numero(valor) + "</valor_liberado><valor_desconto>" +
                        Numero(Math.Round(valor * 0.10m, 2)) + "</valor_desconto><saldo_atual>" + Numero(cartao.Item5 - valor) + "</saldo_atual><nome_cliente>" + cartao.Item2 + "</nome_cliente>";
                case "confirmaVenda":
                case "cancelaVenda":
                    string lib = p("liberacao");
                    if (!Vendas.ContainsKey(lib))
                        return operacao == "cancelaVenda" ? "" : "<status>0</status><mensagem>LIBERAÇÃO " + SecurityElement.Escape(lib) + " NÃO ENCONTRADA</mensagem>";
                    Vendas[lib] = (operacao == "confirmaVenda" ? "CONFIRMADA CUPOM " + p("cupom") : "CANCELADA") + " " + Vendas[lib];
                    return "<status>1</status><mensagem>OK</mensagem><cupom><linha>FIDELIZE</linha><linha>LIBERACAO " + lib + "</linha><linha>" +
                        (operacao == "confirmaVenda" ? "VENDA CONFIRMADA" : "VENDA CANCELADA") + "</linha></cupom>";
                default:
                    return null;
            }
        }

        private static string Numero(decimal v) => v.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
