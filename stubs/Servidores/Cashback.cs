// Stand-in for the OpenCashBack API ({urlOpenCashBack}: /auth/login, /customers/{doc}/wallet, /orders, PATCH /orders/{id},
// /orders/{id}/token[/validate]): holds the store's login and the customers' wallets; an order earns 5% and may spend
// up to 10% of its net total from the wallet, spending needs the SMS token it issued; amounts in cents.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Cashback : IServico
    {
        public string Prefixo => "/opencashback";

        private const string Email = "pdv@farmaciamodelo.com.br", Senha = "ock123";
        public class Pedido { public string Id, Documento, Token, Status = "pending"; public int Liquido, Limite, Usado; public bool TokenValidado; }
        public readonly Dictionary<string, int> Carteiras = new Dictionary<string, int> { { "12345678909", 1500 } };
        public readonly Dictionary<string, Pedido> Pedidos = new Dictionary<string, Pedido>();
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly Random _sorteio = new Random();

        public void Atender(HttpListenerContext ctx)
        {
            string[] p = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).Trim('/').Split('/');
            string corpo = Http.Corpo(ctx);
            JObject req = corpo.Trim().StartsWith("{") ? JObject.Parse(corpo) : new JObject();
            lock (Pedidos)
            {
                if (p[0] == "auth")
                {
                    if ((string)req["email"] != Email || (string)req["password"] != Senha) { Json(ctx, 401, new JObject { ["message"] = "invalid credentials" }); return; }
                    string t = Guid.NewGuid().ToString("N");
                    _tokens.Add(t);
                    Json(ctx, 200, new JObject { ["access_token"] = t, ["access_token_expire_at"] = DateTime.Now.AddHours(1) });
                    return;
                }
                string auth = ctx.Request.Headers["Authorization"] ?? "";
                if (!auth.StartsWith("Bearer ") || !_tokens.Contains(auth.Substring(7))) { Json(ctx, 401, new JObject { ["message"] = "unauthorized" }); return; }
                Pedido ped = null;
                if (p[0] == "orders" && p.Length > 1 && !Pedidos.TryGetValue(p[1], out ped)) { Json(ctx, 404, new JObject { ["message"] = "order not found" }); return; }

                if (p[0] == "customers")
                {
                    int saldo;
                    if (Carteiras.TryGetValue(p[1], out saldo)) Json(ctx, 200, new JObject { ["balance"] = saldo, ["redeemable_balance"] = saldo });
                    else Json(ctx, 404, new JObject { ["message"] = "customer not found" });
                }
                else if (p.Length == 1)
                {
                    ped = new Pedido { Id = (string)req["external_id"], Documento = (string)req["document"] ?? "", Liquido = (int)req["total"] - (int)req["discount"] };
                    int saldoCliente;
                    Carteiras.TryGetValue(ped.Documento, out saldoCliente);
                    ped.Limite = Math.Min(saldoCliente, ped.Liquido / 10);
                    Pedidos[ped.Id] = ped;
                    Json(ctx, 201, Resposta(ped));
                }
                else if (p.Length == 3)
                {
                    ped.Token = _sorteio.Next(100000, 999999).ToString();
                    Http.Responde(ctx, 201, "application/json", "");
                }
                else if (p.Length == 4)
                {
                    ped.TokenValidado = ped.Token != null && (string)req["token"] == ped.Token;
                    if (ped.TokenValidado) Http.Responde(ctx, 204, "application/json", "");
                    else Json(ctx, 422, new JObject { ["message"] = "invalid token" });
                }
                else if ((string)req["status"] == "cancelled")
                {
                    if (ped.Status == "done") Carteiras[ped.Documento] += ped.Usado - Ganho(ped);
                    ped.Status = "cancelled";
                    Json(ctx, 200, Resposta(ped));
                }
                else
                {
                    int usado = (int?)req["cashback"] ?? 0;
                    if (usado > ped.Limite) { Json(ctx, 422, new JObject { ["message"] = "cashback above the limit" }); return; }
                    if (usado > 0 && !ped.TokenValidado) { Json(ctx, 422, new JObject { ["message"] = "token not validated" }); return; }
                    ped.Usado = usado;
                    ped.Status = (string)req["status"] ?? ped.Status;
                    if (Carteiras.ContainsKey(ped.Documento)) Carteiras[ped.Documento] += Ganho(ped) - usado;
                    Json(ctx, 200, Resposta(ped));
                }
            }
        }

        private static int Ganho(Pedido ped)
        {
            return (ped.Liquido - ped.Usado) * 5 / 100;
        }

        private JObject Resposta(Pedido ped)
        {
            int saldo;
            Carteiras.TryGetValue(ped.Documento, out saldo);
            return new JObject
            {
                ["external_id"] = ped.Id, ["two_factor"] = Carteiras.ContainsKey(ped.Documento), ["cashback_limit"] = ped.Limite,
                ["cashback"] = ped.Usado, ["cashback_received"] = Ganho(ped),
                ["ock_saas_order"] = new JObject { ["external_id"] = ped.Id, ["status"] = ped.Status, ["used_cashback"] = ped.Usado,
                    ["customer"] = new JObject { ["wallet"] = new JObject { ["balance"] = saldo, ["redeemable_balance"] = saldo } } }
            };
        }

        private static void Json(HttpListenerContext ctx, int status, JObject corpo)
        {
            Http.Responde(ctx, status, "application/json", corpo.ToString(Newtonsoft.Json.Formatting.None));
        }
    }
}
