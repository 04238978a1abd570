// Stand-in for the Beltaro Promo engine (GET {URL_BELTARO_PROMO}?request=<message .../>): holds the promotion map of
// company "1" (LEVE 2: 10% off every item of a ticket with two units or more), one ticket per store/terminal through
// evaluate, finish, commit and rollback; answers <message ack=...> as clsPromo's readers read it. Keeps the store's
// vouchers (coupon-add: validated, a fixed discount on the ticket, used at commit) and gift cards (loyaltycard-add:
// validated, charged at commit) and its loyalty customers (customer-add: registered; with a loyaltycard-add, the card is
// enrolled to the customer, 9500 if the number is taken; alone, answers the customer with his cards).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servidores
{
    public class Promo : IServico
    {
        public string Prefixo => "/beltaropromo";

        private const string Empresa = "1", MapVersion = "12";
        public class Ticket { public string Status = "sales"; public decimal Desconto; public List<string> Vouchers = new List<string>(); public Dictionary<string, decimal> Recargas = new Dictionary<string, decimal>(); }
        // Vouchers da loja (código -> valor) e os já usados; cartões vale-presente (código -> saldo).
        public readonly Dictionary<string, decimal> Vouchers = new Dictionary<string, decimal> { { "VC0001", 5m }, { "VC0002", 10m } };
        public readonly HashSet<string> VouchersUsados = new HashSet<string>();
        public readonly Dictionary<string, decimal> Cartoes = new Dictionary<string, decimal> { { "VP0001", 0m }, { "VP0002", 20m } };
        // Clientes fidelidade (código -> cartões fidelidade).
        private readonly Dictionary<string, List<XElement>> Fidelizados = new Dictionary<string, List<XElement>>();
        public readonly Dictionary<string, Ticket> Abertos = new Dictionary<string, Ticket>();
        public readonly List<Ticket> Confirmados = new List<Ticket>();

        public void Atender(HttpListenerContext ctx)
        {
            XElement m = XElement.Parse(ctx.Request.QueryString["request"]);
            string chave = (string)m.Attribute("companyId") + "|" + (string)m.Attribute("store") + "|" + (string)m.Attribute("terminal");
            XElement resposta;
            lock (Abertos) resposta = Responde(m, chave);
            Http.Responde(ctx, 200, "text/xml", resposta.ToString(SaveOptions.DisableFormatting));
        }

        private XElement Responde(XElement m, string chave)
        {
            if ((string)m.Attribute("companyId") != Empresa) return Ack("2002");
            string status = (string)m.Attribute("status") ?? "";
            Ticket t;
            if ((string)m.Attribute("init-tck") == "True" && status != "commit") Abertos.Remove(chave);
            Abertos.TryGetValue(chave, out t);
            switch (status.ToLowerInvariant())
            {
                case "commit":
                    if (t == null || t.Status != "finish") return Ack("9002");
                    Abertos.Remove(chave);
                    Confirmados.Add(t);
                    VouchersUsados.UnionWith(t.Vouchers);
                    foreach (var r in t.Recargas) Cartoes[r.Key] += r.Value;
                    return Ack("0");
                case "rollback":
                    Abertos.Remove(chave);
                    return Ack("0");
            }
            var itens = m.Elements("item-add").ToList();
            var resposta = Ack("0");
            var cupons = m.Elements("coupon-add").Select(c => (string)c.Attribute("id") ?? "").ToList();
            var cartoes = m.Elements("loyaltycard-add").ToList();
            if (itens.Count == 0 && cupons.Count > 0)
            {
                foreach (var id in cupons)
                    resposta.Add(new XElement("coupon", new XAttribute("ack", !Vouchers.ContainsKey(id) ? "9101" : VouchersUsados.Contains(id) ? "9102" : "0"),
                        new XAttribute("amount", Texto(Vouchers.ContainsKey(id) ? Vouchers[id] : 0)), new XAttribute("id", id), new XAttribute("type", "VOUCHER")));
                return resposta;
            }
            if (itens.Count == 0 && m.Element("customer-add") != null)
                return Fidelidade(m.Element("customer-add"), cartoes.FirstOrDefault());
            if (itens.Count == 0 && cartoes.Count > 0)
            {
                foreach (var c in cartoes)
                {
                    string id = (string)c.Attribute("id");
                    if (!Cartoes.ContainsKey(id)) return Ack("0", new XElement("error", new XAttribute("ack", "9500"), new XAttribute("info", "cartão não encontrado"), new XAttribute("type", "loyaltycard")));
                    if (c.Attribute("chargeAmount") != null)
                    {
                        if (t == null) Abertos[chave] = t = new Ticket();
                        t.Status = status;
                        t.Recargas[id] = Valor(c, "chargeAmount");
                    }
                    resposta.Add(new XElement("loyaltycard", new XAttribute("ack", "0"), new XAttribute("id", id), new XAttribute("seq", (string)c.Attribute("seq") ?? "1"),
                        new XAttribute("amount", Texto(Cartoes[id] + (t != null && t.Recargas.ContainsKey(id) ? t.Recargas[id] : 0))), new XAttribute("type", (string)c.Attribute("type") ?? "VALEPRESENTE")));
                }
                return resposta;
            }
            if (t == null) Abertos[chave] = t = new Ticket();
            t.Status = status;
            decimal unidades = itens.Sum(i => Valor(i, "qty"));
            t.Desconto = 0;
            t.Vouchers = cupons.Where(id => Vouchers.ContainsKey(id) && !VouchersUsados.Contains(id)).ToList();
            var optional = new XElement("optional");
            if (t.Vouchers.Count > 0) optional.Add(DescontoVouchers(t, itens));
            if (optional.HasElements) resposta.Add(optional);
            if (unidades < 2) return resposta;
            var apply = new XElement("apply");
            decimal leve2 = 0;
            foreach (var i in itens)
            {
                decimal xprice = Valor(i, "xprice"), desc = Math.Round(xprice * 0.10m, 2);
                leve2 += desc;
                apply.Add(new XElement("item", new XAttribute("magnitude", "10"), new XAttribute("qty", (string)i.Attribute("qty")),
                    new XAttribute("seq", (string)i.Attribute("seq")), new XAttribute("value", Texto(desc)),
                    new XAttribute("valueWithTaxes", Texto(desc)), new XAttribute("xprice", Texto(xprice - desc))));
            }
            if (!optional.HasElements) resposta.Add(optional);
            t.Desconto += leve2;
            optional.Add(new XElement("promo", new XAttribute("id", "LEVE2"), new XAttribute("code", "1"), new XAttribute("nro", "1"),
                new XElement("benefit", new XAttribute("TLOGMessage", "LEVE2"), new XAttribute("account", "0"), new XAttribute("applicationMethod", "ITEM"),
                    new XAttribute("baseAmount", Texto(itens.Sum(i => Valor(i, "xprice")))), new XAttribute("benefitType", "PercentageDiscount"),
                    new XAttribute("displayMessage", "LEVE 2 GANHE 10%"), new XAttribute("name", "LEVE 2 GANHE 10%"), new XAttribute("nro", "1"),
                    new XAttribute("order", "1"), new XAttribute("printerMessage", "LEVE 2 GANHE 10%"), new XAttribute("prorationMethod", "NONE"),
                    new XAttribute("discountAmount", Texto(leve2)), new XAttribute("unit", "%"), apply)));
            return resposta;
        }

        // O cliente fidelidade: registrado; com um cartão, o cartão é dele se o número está livre; a resposta traz os cartões dele.
        private XElement Fidelidade(XElement cliente, XElement cartao)
        {
            string id = (string)cliente.Attribute("identifier") ?? "";
            if (cartao == null && cliente.Attribute("identifierType") == null && !Fidelizados.ContainsKey(id)) return Ack("0");
            if (!Fidelizados.ContainsKey(id)) Fidelizados[id] = new List<XElement>();
            if (cartao != null)
            {
                string nr = (string)cartao.Attribute("id");
                if (Cartoes.ContainsKey(nr) || Fidelizados.Values.Any(l => l.Any(c => (string)c.Attribute("id") == nr)))
                    return Ack("0", new XElement("error", new XAttribute("ack", "9500"), new XAttribute("info", "cartão já existe"), new XAttribute("type", "loyaltycard")));
                Fidelizados[id].Add(new XElement("loyaltycard", new XAttribute("id", nr), new XAttribute("type", (string)cartao.Attribute("type") ?? ""),
                    new XAttribute("amount", "0.00"), new XAttribute("status", "ACTIVE")));
                return Ack("0");
            }
            return Ack("0", new XElement("customers", new XElement("customer", new XAttribute("seq", (string)cliente.Attribute("seq") ?? "1"),
                new XAttribute("identifier", id), new XAttribute("email", ""), new XAttribute("name", ""), Fidelizados[id])));
        }

        private static XElement Ack(string ack, params object[] filhos)
        {
            return new XElement("message", new XAttribute("ack", ack), new XAttribute("mapversion", MapVersion), filhos);
        }

        // Os vouchers válidos do ticket: o seu valor, em desconto fixo rateado pelos itens (o último leva o resto).
        private XElement DescontoVouchers(Ticket t, List<XElement> itens)
        {
            decimal total = itens.Sum(i => Valor(i, "xprice")), valor = Math.Min(total, t.Vouchers.Sum(v => Vouchers[v])), resto = valor;
            var apply = new XElement("apply");
            for (int n = 0; n < itens.Count; n++)
            {
                decimal xprice = Valor(itens[n], "xprice"), desc = n == itens.Count - 1 ? resto : Math.Round(valor * xprice / total, 2);
                resto -= desc;
                apply.Add(new XElement("item", new XAttribute("magnitude", "0"), new XAttribute("qty", (string)itens[n].Attribute("qty")),
                    new XAttribute("seq", (string)itens[n].Attribute("seq")), new XAttribute("value", Texto(desc)),
                    new XAttribute("valueWithTaxes", Texto(desc)), new XAttribute("xprice", Texto(xprice - desc))));
            }
            t.Desconto += valor;
            return new XElement("promo", new XAttribute("id", "VOUCHER"), new XAttribute("code", "2"), new XAttribute("nro", "2"),
                new XElement("benefit", new XAttribute("TLOGMessage", "VOUCHER"), new XAttribute("account", "0"), new XAttribute("applicationMethod", "TICKET"),
                    new XAttribute("baseAmount", Texto(total)), new XAttribute("benefitType", "FixedDiscount"),
                    new XAttribute("displayMessage", "VOUCHER " + string.Join(",", t.Vouchers)), new XAttribute("name", "VOUCHER"), new XAttribute("nro", "1"),
                    new XAttribute("order", "1"), new XAttribute("printerMessage", "VOUCHER"), new XAttribute("prorationMethod", "PRORATE"),
                    new XAttribute("discountAmount", Texto(valor)), new XAttribute("unit", "$"), apply));
        }

        private static decimal Valor(XElement e, string nome)
        {
            return decimal.Parse((string)e.Attribute(nome) ?? "0", CultureInfo.InvariantCulture);
        }

        private static string Texto(decimal v)
        {
            return v.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
