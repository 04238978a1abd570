// Stand-in for the Propz offers API ({PROPZ_URL}/descontos, /confirmacao): its customers get 10% off each item; a
// confirmation is kept only when it names a customer it holds (else 404).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Propz : IServico
    {
        public string Prefixo => "/propz";

        private static readonly HashSet<string> Clientes = new HashSet<string> { "12345678909" };
        public readonly List<JObject> Confirmadas = new List<JObject>();

        public void Atender(HttpListenerContext ctx)
        {
            JObject req = JObject.Parse(Http.Corpo(ctx));
            if (!Clientes.Contains(new string(((string)req["documento"] ?? "").Where(char.IsDigit).ToArray())))
            {
                Http.Responde(ctx, 404, "application/json", new JObject { ["mensagem"] = "cliente sem ofertas" }.ToString());
                return;
            }
            if (ctx.Request.Url.AbsolutePath.EndsWith("/confirmacao"))
            {
                lock (Confirmadas) Confirmadas.Add(req);
                Http.Responde(ctx, 200, "application/json", new JObject { ["confirmado"] = true }.ToString());
                return;
            }
            var itens = new JArray(((JArray)req["itens"]).Select(i => new JObject
            {
                ["item"] = i["item"], ["desconto"] = Math.Round((double)i["quantidade"] * (double)i["valorUnitario"] * 0.10, 2)
            }));
            Http.Responde(ctx, 200, "application/json", new JObject { ["itens"] = itens }.ToString());
        }
    }
}
