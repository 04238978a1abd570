// Stand-in for the CRM Bônus API (CRM_BONUS_URL: /api/Store/credentials/{cnpj}, /api/Pin/send|validate|resend,
// /api/Bonus/available|campaigns|submit|cancel, /api/Sales/total|cancel): gives each store a key made from its CNPJ,
// sends the customer a PIN it keeps, lets a validated customer spend his bonus balance up to 10% of the purchase, and
// on a submitted sale spends it and grants 5% of the total as a new bonus; cancelling a bonus gives a spent one back and takes an earned one away.
// The SMS with the PIN is written to the host's output (stubs/start.sh: /tmp/pdv-servidores.log).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class CrmBonus : IServico
    {
        public string Prefixo => "/crmbonus";

        public class Bonus { public string Id, UserId; public decimal Valor; public bool Usado; }
        public class Cliente { public string UserId, Pin; public decimal Compra; public bool Validado; }
        public readonly Dictionary<string, decimal> Saldos = new Dictionary<string, decimal> { { "12345678909", 5m } };
        public readonly Dictionary<string, Cliente> Clientes = new Dictionary<string, Cliente>();
        public readonly Dictionary<string, Bonus> Bonus_ = new Dictionary<string, Bonus>();
        public readonly Dictionary<string, string> Vendas = new Dictionary<string, string>();
        private readonly Random _sorteio = new Random();
        private int _seq;

        private static void Sms(JToken cliente, Cliente cli)
        {
            Console.WriteLine("CRM Bônus SMS para " + ((string)cliente?["phone"] ?? (string)cliente?["document_number"] ?? cli.UserId) + ": seu PIN CRM Bônus é " + cli.Pin);
        }

        public void Atender(HttpListenerContext ctx)
        {
            string caminho = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).TrimEnd('/').ToLowerInvariant();
            string corpo = Http.Corpo(ctx);
            JObject req = corpo.Trim().StartsWith("{") ? JObject.Parse(corpo) : new JObject();
            lock (Clientes)
            {
                if (caminho.StartsWith("/api/store/credentials/"))
                {
                    string cnpj = new string(caminho.Substring(23).Where(char.IsDigit).ToArray());
                    Json(ctx, 200, new JObject { ["id"] = 1, ["cnpj"] = cnpj, ["authorization"] = "pk_" + cnpj, ["usuario"] = "loja" + cnpj.Substring(0, Math.Min(8, cnpj.Length)) });
                    return;
                }
                string auth = ctx.Request.Headers["Authorization"] ?? "";
                if (!System.Text.RegularExpressions.Regex.IsMatch(auth, @"^Bearer pk_\d{14}$")) { Problema(ctx, 401, "Unauthorized", "Chave da loja inválida."); return; }

                string userId = (string)req["user_id"];
                Cliente cli = null;
                if (userId != null && !Clientes.TryGetValue(userId, out cli)) { Problema(ctx, 404, "Not Found", "Cliente não encontrado."); return; }
                switch (caminho)
                {
                    case "/api/pin/send":
                        string doc = (string)req["customer"]?["document_number"] ?? "";
                        cli = new Cliente { UserId = "usr-" + doc, Pin = _sorteio.Next(1000, 9999).ToString(), Compra = Valor(req["gross_value"]) };
                        Clientes[cli.UserId] = cli;
                        Sms(req["customer"], cli);
                        Json(ctx, 200, new JObject { ["data"] = new JObject { ["user_id"] = cli.UserId, ["message"] = "PIN enviado por SMS." } });
                        break;
                    case "/api/pin/resend":
                        Sms(req["customer"], cli);
                        Json(ctx, 200, new JObject { ["data"] = new JObject { ["user_id"] = cli.UserId, ["message"] = "PIN reenviado." } });
                        break;
                    case "/api/pin/validate":
                        cli.Validado = (string)req["pin"] == cli.Pin;
                        if (cli.Validado) Json(ctx, 200, new JObject { ["data"] = new JObject { ["user_id"] = cli.UserId, ["validated"] = true } });
                        else Problema(ctx, 422, "PIN inválido", "O PIN informado não confere com o enviado ao cliente.");
                        break;
                    case "/api/bonus/available":
                        if (!cli.Validado) { Problema(ctx, 403, "Forbidden", "PIN não validado."); return; }
                        decimal saldo;
                        Saldos.TryGetValue(cli.UserId.Substring(4), out saldo);
                        var bonus = new Bonus { Id = "b-" + (++_seq), UserId = cli.UserId, Valor = Math.Min(saldo, Math.Round(cli.Compra / 10, 2)) };
                        var ids = new JArray();
                        if (bonus.Valor > 0) { Bonus_[bonus.Id] = bonus; ids.Add(bonus.Id); }
                        Json(ctx, 200, new JObject { ["data"] = new JObject { ["bonus_ids"] = ids, ["discount"] = new JObject { ["sku"] = 0, ["default"] = bonus.Valor } } });
                        break;
                    case "/api/bonus/campaigns":
                        decimal total = Valor(req["totals"]?["total"]);
                        Json(ctx, 200, new JObject { ["data"] = new JArray(new[] { new { id = 7, minimo = 10m }, new { id = 9, minimo = 100m } }
                            .Where(c => total >= c.minimo).Select(c => new JObject { ["id"] = c.id, ["name"] = "Ganhe 5% de volta", ["minimum"] = c.minimo })) });
                        break;
                    case "/api/bonus/submit":
                        foreach (string id in req["bonus_ids"]?.Values<string>() ?? Enumerable.Empty<string>())
                        {
                            Bonus usado;
                            if (Bonus_.TryGetValue(id ?? "", out usado) && usado.UserId == userId && !usado.Usado) { usado.Usado = true; Saldos[userId.Substring(4)] -= usado.Valor; }
                        }
                        var gerado = new Bonus { Id = "g-" + (++_seq), UserId = userId, Valor = Math.Round(Valor(req["totals"]?["total"]) * 5 / 100, 2) };
                        Bonus_[gerado.Id] = gerado;
                        Json(ctx, 200, new JObject { ["data"] = new JObject { ["bonus_id"] = gerado.Id, ["bonus_sku"] = new JArray() } });
                        break;
                    case "/api/bonus/cancel":
                        foreach (string id in ((string)req["bonus_id"] ?? "").Split(','))
                        {
                            Bonus b;
                            if (!Bonus_.TryGetValue(id, out b) || b.UserId != userId) continue;
                            if (b.Usado) Saldos[userId.Substring(4)] += b.Valor;
                            else if (id.StartsWith("g-") && Saldos.ContainsKey(userId.Substring(4))) Saldos[userId.Substring(4)] -= b.Valor;
                            Bonus_.Remove(id);
                        }
                        Json(ctx, 200, new JObject { ["message"] = "Bônus cancelado." });
                        break;
                    case "/api/sales/total":
                        string pedido = (string)req["internal_order_id"];
                        Vendas[pedido] = "s-" + (++_seq);
                        foreach (string id in req["generated_bonus_ids"]?.Values<string>() ?? Enumerable.Empty<string>())
                        {
                            Bonus g;
                            if (Bonus_.TryGetValue(id ?? "", out g) && id.StartsWith("g-") && Saldos.ContainsKey(g.UserId.Substring(4))) Saldos[g.UserId.Substring(4)] += g.Valor;
                        }
                        Json(ctx, 200, new JObject { ["data"] = new JObject { ["sale_id"] = Vendas[pedido] } });
                        break;
                    case "/api/sales/cancel":
                        if (Vendas.Remove((string)req["internal_order_id"] ?? "")) Json(ctx, 200, new JObject { ["message"] = "Venda cancelada." });
                        else Problema(ctx, 404, "Not Found", "Venda não encontrada.");
                        break;
                    default:
                        Problema(ctx, 404, "Not Found", "Rota desconhecida: " + caminho);
                        break;
                }
            }
        }

        // Os valores chegam como texto "12.50".
        private static decimal Valor(JToken v)
        {
            return v == null ? 0 : decimal.Parse(((string)v).Replace(",", ""), CultureInfo.InvariantCulture);
        }

        private static void Problema(HttpListenerContext ctx, int status, string titulo, string detalhe)
        {
            Json(ctx, status, new JObject { ["title"] = titulo, ["detail"] = detalhe, ["status"] = status });
        }

        private static void Json(HttpListenerContext ctx, int status, JObject corpo)
        {
            Http.Responde(ctx, status, "application/json", corpo.ToString(Newtonsoft.Json.Formatting.None));
        }
    }
}
