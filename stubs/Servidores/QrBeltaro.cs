// Stand-in for the QR wallet hub (PIX_URL: /v1/payment, /v1/payment/check/{id}, /v1/payment/order/confirm,
// /v2/payment/cancel): a payment waits (status 6) until the customer pays its amount from the wallet app
// (POST /carteira/pagar/{payment_id} {"value", optional "wallet" and "method", default PIX}, status 7); a confirmed paid order is finalised (8), a refund cancels (4).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class QrBeltaro : IServico
    {
        public string Prefixo => "/pix";

        private class Pagamento { public string Id, Pedido, Pos, Carteira, Metodo; public double Valor; public int Status; }

        private readonly Dictionary<string, Pagamento> _pagamentos = new Dictionary<string, Pagamento>();

        public void Atender(HttpListenerContext ctx)
        {
            string caminho = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).TrimEnd('/');
            JObject corpo = ctx.Request.HttpMethod == "GET" ? new JObject() : JObject.Parse(Http.Corpo(ctx));
            lock (_pagamentos)
            {
                if (caminho == "/v1/payment")
                {
                    double valor = corpo["payments"]?.Sum(p => (double)p["value"]) ?? 0;
                    if (valor <= 0 || string.IsNullOrEmpty((string)corpo["order_numberext"]))
                    {
                        Erro(ctx, "Pagamento sem valor ou sem número do pedido.");
                        return;
                    }
                    var pg = new Pagamento { Id = Guid.NewGuid().ToString("N"), Pedido = (string)corpo["order_numberext"], Pos = (string)corpo["pos_id"], Valor = valor, Status = 6 };
                    _pagamentos[pg.Id] = pg;
                    Sucesso(ctx, new JObject
                    {
                        ["payment_id"] = pg.Id, ["order_id"] = "OR" + pg.Id.Substring(0, 12), ["payment_status"] = new JObject { ["id"] = pg.Status },
                        ["qrcode"] = "PIX|" + pg.Id + "|" + valor.ToString("F2", System.Globalization.CultureInfo.InvariantCulture), ["wallets"] = new JArray()
                    });
                    return;
                }
                string[] p = caminho.Trim('/').Split('/');
                Pagamento achado = null;
                string id = p.Last();
                if (caminho == "/v1/payment/order/confirm" || caminho == "/v2/payment/cancel")
                    id = (string)(corpo["payments"]?.First?["payment_id"] ?? corpo["payment_id"]);
                if (id == null || !_pagamentos.TryGetValue(id, out achado))
                {
                    Erro(ctx, "Pagamento não encontrado.");
                    return;
                }
                if (caminho.StartsWith("/carteira/pagar/"))
                {
                    if (achado.Status != 6 || Math.Abs((double)corpo["value"] - achado.Valor) > 0.001)
                    {
                        Erro(ctx, "Pagamento não está aguardando este valor.");
                        return;
                    }
                    achado.Status = 7;
                    achado.Carteira = (string)corpo["wallet"] ?? "PIX";
                    achado.Metodo = (string)corpo["method"] ?? "PIX";
                }
                else if (caminho == "/v1/payment/order/confirm")
                {
                    foreach (JToken item in corpo["payments"])
                    {
                        if (!_pagamentos.TryGetValue((string)item["payment_id"], out Pagamento pg) || pg.Status != 7)
                        {
                            Erro(ctx, "Pagamento " + item["payment_id"] + " não realizado.");
                            return;
                        }
                    }
                    foreach (JToken item in corpo["payments"])
                        _pagamentos[(string)item["payment_id"]].Status = 8;
                    Sucesso(ctx, new JObject { ["order_id"] = "OR" + achado.Id.Substring(0, 12), ["date_time"] = DateTime.Now.ToString("s"), ["payments"] = corpo["payments"],
                        ["id_end_to_ends"] = new JArray(corpo["payments"].Select(item => new JObject { ["id_end_to_end"] = "E" + ((string)item["payment_id"]).ToUpper() })) });
                    return;
                }
                else if (caminho == "/v2/payment/cancel")
                {
                    achado.Status = 4;
                    Sucesso(ctx, new JObject { ["payment_id"] = achado.Id, ["refund_id"] = "RF" + achado.Id.Substring(0, 12) });
                    return;
                }
                Sucesso(ctx, new JObject
                {
                    ["payment_id"] = achado.Id, ["order_id"] = "OR" + achado.Id.Substring(0, 12), ["value"] = achado.Valor,
                    ["payment_status"] = new JObject { ["id"] = achado.Status }, ["order"] = new JObject { ["order_number_ext"] = achado.Pedido },
                    ["payment_method"] = achado.Metodo, ["transaction_id"] = achado.Metodo == null ? null : "TR" + achado.Id.Substring(0, 12),
                    ["id_end_to_end"] = achado.Metodo == null ? null : "E" + achado.Id.ToUpper(),
                    ["wallet"] = new JObject { ["cnpj"] = "", ["trading_name"] = achado.Carteira }
                });
            }
        }

        private static void Sucesso(HttpListenerContext ctx, JObject dados)
        {
            Http.Responde(ctx, 200, "application/json", new JObject { ["success"] = true, ["data"] = dados }.ToString());
        }

        private static void Erro(HttpListenerContext ctx, string descricao)
        {
            Http.Responde(ctx, 400, "application/json",
                new JObject { ["error"] = new JObject { ["languages"] = new JArray(new JObject { ["tag"] = "pt-BR", ["description"] = descricao }) } }.ToString());
        }
    }
}
