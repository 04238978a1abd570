// Stand-in for the Dotz points API ({DOTZ_URL}/purchases, /members/{id}/balance): the members it holds earn one point
// a whole real of each purchase; an unknown shopper is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Dotz : IServico
    {
        public string Prefixo => "/dotz";

        public readonly Dictionary<string, int> Saldos = new Dictionary<string, int> { { "12345678909", 100 } };

        public void Atender(HttpListenerContext ctx)
        {
            string[] p = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).Trim('/').Split('/');
            lock (Saldos)
            {
                if (p[0] == "members" && Saldos.ContainsKey(Uri.UnescapeDataString(p[1])))
                {
                    Http.Responde(ctx, 200, "application/json", new JObject { ["points"] = Saldos[Uri.UnescapeDataString(p[1])] }.ToString());
                    return;
                }
                JObject compra = p[0] == "purchases" ? JObject.Parse(Http.Corpo(ctx)) : new JObject();
                string membro = new string(((string)compra["shopperIdentification"] ?? "").Where(char.IsDigit).ToArray());
                if (!Saldos.ContainsKey(membro))
                {
                    Http.Responde(ctx, 404, "application/json", new JObject { ["code"] = "MEMBER_NOT_FOUND", ["message"] = "participante não encontrado" }.ToString());
                    return;
                }
                int pontos = (int)Math.Floor((double)compra["purchaseValue"]);
                Saldos[membro] += pontos;
                Http.Responde(ctx, 200, "application/json", new JObject
                {
                    ["locator"] = compra["locator"], ["transactionId"] = Guid.NewGuid().ToString("N"), ["memberIdentification"] = membro,
                    ["points"] = pontos, ["bonusPoints"] = 0, ["totalPoints"] = pontos
                }.ToString());
            }
        }
    }
}
