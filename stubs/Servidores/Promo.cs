// Stand-in for the Beltaro Promo engine (GET {URL_BELTARO_PROMO}?request=<message .../>): holds the promotion map of
// company "1" (LEVE 2: 10% off every item of a ticket with two units or more), one ticket per store/terminal through
// evaluate, finish, commit and rollback; answers <message ack=...> as clsPromo's readers read it.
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
        public class Ticket { public string Status = "sales"; public decimal Desconto; }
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
                    return Ack("0");
                case "rollback":
                    Abertos.Remove(chave);
                    return Ack("0");
            }
            if (t == null) Abertos[chave] = t = new Ticket();
            t.Status = status;
            var itens = m.Elements("item-add").ToList();
            var resposta = Ack("0");
            decimal unidades = itens.Sum(i => Valor(i, "qty"));
            t.Desconto = 0;
            if (unidades < 2) return resposta;
            var apply = new XElement("apply");
            foreach (var i in itens)
            {
                decimal xprice = Valor(i, "xprice"), desc = Math.Round(xprice * 0.10m, 2);
                t.Desconto += desc;
                apply.Add(new XElement("item", new XAttribute("magnitude", "10"), new XAttribute("qty", (string)i.Attribute("qty")),
                    new XAttribute("seq", (string)i.Attribute("seq")), new XAttribute("value", Texto(desc)),
                    new XAttribute("valueWithTaxes", Texto(desc)), new XAttribute("xprice", Texto(xprice - desc))));
            }
            resposta.Add(new XElement("optional", new XElement("promo", new XAttribute("id", "LEVE2"), new XAttribute("code", "1"), new XAttribute("nro", "1"),
                new XElement("benefit", new XAttribute("TLOGMessage", "LEVE2"), new XAttribute("account", "0"), new XAttribute("applicationMethod", "ITEM"),
                    new XAttribute("baseAmount", Texto(itens.Sum(i => Valor(i, "xprice")))), new XAttribute("benefitType", "PercentageDiscount"),
                    new XAttribute("displayMessage", "LEVE 2 GANHE 10%"), new XAttribute("name", "LEVE 2 GANHE 10%"), new XAttribute("nro", "1"),
                    new XAttribute("order", "1"), new XAttribute("printerMessage", "LEVE 2 GANHE 10%"), new XAttribute("prorationMethod", "NONE"),
                    new XAttribute("discountAmount", Texto(t.Desconto)), new XAttribute("unit", "%"), apply))));
            return resposta;
        }

        private static XElement Ack(string ack)
        {
            return new XElement("message", new XAttribute("ack", ack), new XAttribute("mapversion", MapVersion));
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
