// Stand-in for the Marka loyalty SOAP service (URL_CARTAO_MARKA: ConsultaCadastroPorCPF, InserirVenda, EstornaVenda)
// and its balance page: the store login of the back-office data; a sale earns one point a real paid (total less the
// voucher), the voucher is taken from the redeemable balance (1 point = R$ 0,01), a reversal takes both back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servidores
{
    public class Marka : IServico
    {
        public string Prefixo => "/marka";

        private const string Login = "loja1", Senha = "marka1";
        public readonly Dictionary<string, int> Pontos = new Dictionary<string, int>();
        private readonly Dictionary<string, Tuple<string, int>> vendas = new Dictionary<string, Tuple<string, int>>();

        public void Atender(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod == "GET")
            {
                string c = ctx.Request.QueryString["cartao"] ?? "";
                lock (Pontos) Http.Responde(ctx, 200, "text/html", "<html><body><p>MARKA FIDELIDADE</p><p>Cartao: " + c + "</p><p>Pontos: " + Saldo(c) +
                    "</p><p>Saldo para resgate: " + (Saldo(c) / 100m).ToString("N2", new CultureInfo("pt-BR")) + "</p></body></html>");
                return;
            }
            XElement op = XDocument.Parse(Http.Corpo(ctx)).Root.Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/")).Elements().First();
            Http.Responde(ctx, 200, "text/xml", "<Envelope xmlns=\"http://schemas.xmlsoap.org/soap/envelope/\"><Body><" + op.Name.LocalName + "Response>" +
                Responde(op, ctx) + "</" + op.Name.LocalName + "Response></Body></Envelope>");
        }

        private string Responde(XElement op, HttpListenerContext ctx)
        {
            string Valor(XElement e, string nome) => (string)e.Element(XName.Get(nome, op.Name.NamespaceName)) ?? (string)e.Element(nome) ?? "";
            XElement login = op.Element(XName.Get("dadosLogin", op.Name.NamespaceName));
            if (login == null || Valor(login, "login") != Login || Valor(login, "senha") != Senha)
                return Retorno("Login Marka inválido");
            lock (Pontos)
            {
                switch (op.Name.LocalName)
                {
                    case "ConsultaCadastroPorCPF":
                        string cpf = Valor(op, "CPF");
                        return Retorno("OK", "<cpf>" + cpf + "</cpf><cartao>" + cpf + "</cartao><saldo>" + Saldo(cpf) + "</saldo><saldoresgate>" +
                            (Saldo(cpf) / 100m).ToString(CultureInfo.InvariantCulture) + "</saldoresgate>");
                    case "InserirVenda":
                        XElement v = op.Element(XName.Get("venda", op.Name.NamespaceName));
                        string cartao = Valor(v, "cartao"), id = Valor(v, "id_vendapdv");
                        decimal total = Numero(Valor(v, "valortotal")), resgate = Numero(Valor(v, "valor_resgate"));
                        if (DateTime.TryParseExact(Valor(v, "datahora"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _) == false)
                            return Retorno("Data/hora da venda inválida");
                        if (resgate * 100 > Saldo(cartao))
                            return Retorno("Saldo para resgate insuficiente");
                        int ganhos = (int)Math.Floor(total - resgate);
                        Pontos[cartao] = Saldo(cartao) + ganhos - (int)(resgate * 100);
                        vendas[id] = Tuple.Create(cartao, ganhos - (int)(resgate * 100));
                        return Retorno("OK", "<pontos>" + ganhos + "</pontos><comprovante>MARKA FIDELIDADE - CARTAO " + cartao + " - PONTOS DA COMPRA: " + ganhos +
                            " - SALDO: " + Pontos[cartao] + "</comprovante><url>http://" + ctx.Request.Url.Authority + Prefixo + "/saldo?cartao=" + cartao + "</url>");
                    case "EstornaVenda":
                        if (!vendas.TryGetValue(Valor(op, "id_vendapdv"), out var venda))
                            return Retorno("Venda não encontrada");
                        Pontos[venda.Item1] = Saldo(venda.Item1) - venda.Item2;
                        vendas.Remove(Valor(op, "id_vendapdv"));
                        return Retorno("OK");
                }
            }
            return Retorno("Operação desconhecida: " + op.Name.LocalName);
        }

        private int Saldo(string cartao) => Pontos.TryGetValue(cartao, out int p) ? p : 0;

        private static decimal Numero(string s) => s.Length == 0 ? 0 : decimal.Parse(s.Replace(',', '.'), CultureInfo.InvariantCulture);

        private static string Retorno(string msg, string dados = "") => "<return><msgerro>" + msg + "</msgerro>" + dados + "</return>";
    }
}
