// Stand-in for the Bem Mais loyalty web service ({FIDELIDADE_BEMMAIS_URL_WEBSERVICE}/integra/cliente, desconto): the
// customers it holds, with the store's token; the end-of-sale discount is the first purchase until one is confirmed,
// else the birthday when it is today.
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class BemMais : IServico
    {
        public string Prefixo => "/bemmais";

        private const string Token = "Bearer BEMMAIS-LOJA1";
        public class Cliente { public string Nome; public DateTime Nascimento; public int Compras; }
        public readonly Dictionary<string, Cliente> Clientes = new Dictionary<string, Cliente>
        {
            { "12345678909", new Cliente { Nome = "MARIA DA SILVA", Nascimento = new DateTime(1980, 3, 15) } }
        };

        public void Atender(HttpListenerContext ctx)
        {
            if (ctx.Request.Headers["Authorization"] != Token) { Http.Responde(ctx, 401, "application/json", "{\"message\":\"token inválido\"}"); return; }
            string rota = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).Trim('/');
            JObject corpo = ctx.Request.HttpMethod == "POST" ? JObject.Parse(Http.Corpo(ctx)) : null;
            string cpf = corpo != null ? (string)corpo["cpf"] : ctx.Request.QueryString["Num_cgc"] ?? ctx.Request.QueryString["cpf"];
            Cliente c;
            lock (Clientes)
            {
                if (!Clientes.TryGetValue(cpf ?? "", out c)) { Http.Responde(ctx, 404, "application/json", "{\"message\":\"cliente não encontrado\"}"); return; }
                JObject resp;
                if (rota == "integra/cliente")
                    resp = new JObject { ["Num_cgc"] = cpf, ["Des_cliente"] = c.Nome, ["Dta_nascimento"] = c.Nascimento.ToString("yyyy-MM-dd"), ["Ativo"] = "S" };
                else if (corpo != null)
                {
                    c.Compras++;
                    resp = new JObject { ["cpf"] = cpf, ["dataCompra"] = corpo["dataCompra"], ["filial"] = corpo["filial"] };
                }
                else
                {
                    string motivo = c.Compras == 0 ? "PRIMEIRA_COMPRA" : c.Nascimento.ToString("MMdd") == DateTime.Today.ToString("MMdd") ? "ANIVERSARIO" : null;
                    resp = new JObject { ["motivoDesconto"] = motivo, ["cpf"] = cpf, ["nome"] = c.Nome, ["dataNascimento"] = c.Nascimento.ToString("yyyy-MM-dd") };
                }
                Http.Responde(ctx, 200, "application/json", resp.ToString());
            }
        }
    }
}
