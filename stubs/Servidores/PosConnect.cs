// Stand-in for the PosConnect order API (POS_CONNECT_CONFIGURACAO.URL_COMUNICACAO + /core/v5/orders[/id[/closed]]): the
// store's key (Basic auth) and account (ServiceRefererName), its POS terminals; it holds the orders it was sent, the
// terminal pays an open order for its items' amount when the order is next read (charge with NSU, brand and
// authorisation, or a PIX end-to-end id), and PATCH .../closed closes it as paid or canceled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class PosConnect : IServico
    {
        public string Prefixo => "/posconnect";

        private const string Chave = "sk_loja1", Conta = "acc_loja1";
        private static readonly string[] Terminais = { "PB0000001", "PB0000002" };
        public readonly Dictionary<string, JObject> Pedidos = new Dictionary<string, JObject>();

        public void Atender(HttpListenerContext ctx)
        {
            if (ctx.Request.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(Chave + ":")) || ctx.Request.Headers["ServiceRefererName"] != Conta)
            { Http.Responde(ctx, 401, "application/json", "{\"message\":\"Authorization has been denied for this request.\"}"); return; }
            string[] rota = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).Trim('/').Split('/');
            if (rota.Length < 3 || rota[0] != "core" || rota[2] != "orders") { Http.Responde(ctx, 404, "application/json", "{}"); return; }
            lock (Pedidos)
            {
                if (ctx.Request.HttpMethod == "POST" && rota.Length == 3)
                {
                    JObject envio = JObject.Parse(Http.Corpo(ctx));
                    var ajustes = (JObject)envio["poi_payment_settings"];
                    if (ajustes?["devices_serial_number"] is JArray serie && serie.Count > 0 && serie.All(s => Terminais.Contains((string)s)))
                    {
                        string id = "or_" + (Pedidos.Count + 1).ToString("D6");
                        ajustes["created_at"] = ajustes["updated_at"] = DateTime.UtcNow;
                        Pedidos[id] = new JObject { ["id"] = id, ["status"] = "pending", ["items"] = envio["items"], ["customer"] = envio["customer"], ["poi_payment_settings"] = ajustes, ["charges"] = new JArray() };
                        Http.Responde(ctx, 200, "application/json", Pedidos[id].ToString());
                    }
                    else
                        Http.Responde(ctx, 422, "application/json", "{\"message\":\"devices_serial_number: terminal não encontrado\"}");
                    return;
                }
                if (rota.Length < 4 || !Pedidos.TryGetValue(rota[3], out JObject pedido)) { Http.Responde(ctx, 404, "application/json", "{\"message\":\"Order not found\"}"); return; }
                if (ctx.Request.HttpMethod == "GET" && rota.Length == 4)
                {
                    if ((string)pedido["status"] == "pending")
                        Paga(pedido);
                }
                else if (ctx.Request.HttpMethod == "PATCH" && rota.Length == 5 && rota[4] == "closed")
                {
                    string status = (string)JObject.Parse(Http.Corpo(ctx))["status"];
                    if ((string)pedido["status"] == "canceled" || (status == "paid" && (string)pedido["status"] != "paid"))
                    { Http.Responde(ctx, 400, "application/json", "{\"message\":\"Order can not be closed as " + status + "\"}"); return; }
                    pedido["status"] = status;
                    pedido["closed"] = true;
                }
                else { Http.Responde(ctx, 405, "application/json", "{}"); return; }
                Http.Responde(ctx, 200, "application/json", pedido.ToString());
            }
        }

        // O terminal cobra o total dos itens com o tipo, as parcelas e o terminal do pedido.
        private static void Paga(JObject pedido)
        {
            JObject setup = (JObject)pedido["poi_payment_settings"]["payment_setup"];
            string tipo = ((string)setup["type"] ?? "").ToLower(), n = pedido["id"].ToString().Substring(3);
            long total = pedido["items"].Sum(i => (long)i["amount"] * (long)(i["quantity"] ?? 1));
            var charge = new JObject { ["id"] = "ch_" + n, ["code"] = "9" + n, ["amount"] = total, ["status"] = "paid", ["payment_method"] = tipo };
            if (tipo == "pix")
                charge["last_transaction"] = new JObject { ["end_to_end_id"] = "E11222333" + DateTime.UtcNow.ToString("yyyyMMddHHmm") + n };
            else
                charge["metadata"] = new JObject { ["scheme_name"] = "Visa", ["account_holder_name"] = (string)pedido["customer"]?["name"], ["authorization_code"] = "A" + n,
                    ["installment_quantity"] = ((int?)setup["installments"] ?? 1).ToString(), ["installment_type"] = setup["installment_type"], ["account_funding_source"] = tipo,
                    ["transaction_timestamp"] = DateTime.UtcNow, ["terminal_serial_number"] = pedido["poi_payment_settings"]["devices_serial_number"][0] };
            ((JArray)pedido["charges"]).Add(charge);
            pedido["status"] = "paid";
        }
    }
}
