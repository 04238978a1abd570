// Stand-in for the Daldaren discount partner (GET {endpoint}{cpf}, ApiDaldaren): the members it holds come back with
// their data; any other CPF gets a "not found" status without data.
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Daldaren : IServico
    {
        public string Prefixo => "/daldaren/";

        public readonly Dictionary<string, string> Membros = new Dictionary<string, string> { { "12345678909", "MARIA DA SILVA" } };

        public void Atender(HttpListenerContext ctx)
        {
            string cpf = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).Trim('/');
            Http.Responde(ctx, 200, "application/json", (Membros.ContainsKey(cpf)
                ? new JObject { ["status"] = "success", ["code"] = "200", ["message"] = "", ["data"] = new JObject { ["id"] = 1, ["cpf"] = cpf, ["name"] = Membros[cpf] } }
                : new JObject { ["status"] = "error", ["code"] = "404", ["message"] = "CPF não encontrado", ["data"] = null }).ToString());
        }
    }
}
