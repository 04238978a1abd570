// Stand-in for the ProFarma agreement API (GET {API_CONVENIO_URL}/api/Consulta?Cliente={cpf}&ChaveApi={token},
// ApiConvenioProFarma): answers the agreements of the customers it holds; no key or an unknown CPF is an error.
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class ProFarma : IServico
    {
        public string Prefixo => "/convenio/api/Consulta";

        public readonly Dictionary<string, string[]> Clientes = new Dictionary<string, string[]>
        {
            { "12345678909", new[] { "MARIA DA SILVA", "71", "CONVENIO PREFEITURA" } }
        };

        public void Atender(HttpListenerContext ctx)
        {
            string cpf = ctx.Request.QueryString["Cliente"] ?? "", chave = ctx.Request.QueryString["ChaveApi"] ?? "";
            string erro = chave.Length == 0 ? "CHAVE DE ACESSO INVÁLIDA" : !Clientes.ContainsKey(cpf) ? "CLIENTE " + cpf + " SEM CONVÊNIO" : null;
            var convenio = erro != null ? new JObject { ["erro"] = true, ["codigo"] = 1, ["mensagemErro"] = erro }
                : new JObject { ["erro"] = false, ["codigo"] = 0, ["ativo"] = true, ["nome"] = Clientes[cpf][0], ["codigoConvenio"] = Clientes[cpf][1], ["nomeConvenio"] = Clientes[cpf][2] };
            Http.Responde(ctx, 200, "application/json", new JObject { ["erro"] = erro != null, ["codigo"] = erro != null ? 1 : 0, ["mensagemErro"] = erro,
                ["convenios"] = new JArray(convenio) }.ToString());
        }
    }
}
