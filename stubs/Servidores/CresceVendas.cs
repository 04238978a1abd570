// Stand-in for the Cresce Vendas loyalty API ({CRESCE_VENDAS_URL}/pre-venda, /venda): its customers get 5% off each item
// and, per finished sale, one point a whole real and 2% of the total as balance; an unknown CPF is refused (404).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class CresceVendas : IServico
    {
        public string Prefixo => "/crescevendas";

        private class Cliente { public string Nome; public double Saldo, Pontos; }
        private readonly Dictionary<string, Cliente> _clientes = new Dictionary<string, Cliente> { { "12345678909", new Cliente { Nome = "MARIA DA SILVA" } } };

        public void Atender(HttpListenerContext ctx)
        {
            JObject req = JObject.Parse(Http.Corpo(ctx));
            Cliente c;
            lock (_clientes)
            {
                if (!_clientes.TryGetValue(new string(((string)req["cpf"] ?? "").Where(char.IsDigit).ToArray()), out c))
                {
                    Http.Responde(ctx, 404, "application/json", new JObject { ["mensagem"] = "cliente não cadastrado" }.ToString());
                    return;
                }
                JObject resp;
                if (ctx.Request.Url.AbsolutePath.EndsWith("/pre-venda"))
                    resp = new JObject { ["desconto"] = Math.Round((double)req["item"]["quantidade"] * (double)req["item"]["valorUnitario"] * 0.05, 2) };
                else
                {
                    double total = (double)req["total"], saldo = Math.Round(total * 0.02, 2), pontos = Math.Floor(total);
                    c.Saldo += saldo;
                    c.Pontos += pontos;
                    resp = new JObject { ["nomeCliente"] = c.Nome, ["saldo"] = saldo, ["pontos"] = pontos, ["saldoTotal"] = c.Saldo, ["pontosTotal"] = c.Pontos };
                }
                Http.Responde(ctx, 200, "application/json", resp.ToString());
            }
        }
    }
}
