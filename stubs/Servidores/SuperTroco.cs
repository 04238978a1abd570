// Stand-in for the SuperTroco (Platinum) service (glb_integra_super_troco.url_comunicacao, one POST endpoint with Basic auth):
// G17M logs the till in and issues a MID; G17A offers the whole reais of the change (at least R$ 10) for a prize of 10x;
// G17V registers the accepted purchase for a CPF and returns the slip (each line ended by '@'); G17C cancels a registered purchase. Values in cents.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class SuperTroco : IServico
    {
        public string Prefixo => "/supertroco";

        public const string Usuario = "farmacia1", Senha = "st123";
        public class Compra { public string Nsu, Cpf, Autorizacao; public long Valor; public bool Cancelada; }
        public readonly Dictionary<string, Compra> Compras = new Dictionary<string, Compra>();
        private readonly HashSet<string> _mids = new HashSet<string>();
        private int _nsuHost = 7000;

        public void Atender(HttpListenerContext ctx)
        {
            string basic = "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(Usuario + ":" + Senha));
            if (ctx.Request.Headers["Authorization"] != basic) { Http.Responde(ctx, 401, "application/json", "{\"message\":\"unauthorized\"}"); return; }
            var st = (JObject)JObject.Parse(Http.Corpo(ctx))["platinum"]["supertroco"];
            var r = new JObject { ["transacao"] = st["transacao"], ["cnpj"] = st["cnpj"], ["pdv"] = st["pdv"], ["nsupdv"] = st["nsupdv"],
                ["data"] = DateTime.Now.ToString("yyyyMMdd"), ["hora"] = DateTime.Now.ToString("HHmmss"), ["codresposta"] = "00", ["desresposta"] = "APROVADA" };
            lock (Compras)
            {
                string transacao = (string)st["transacao"];
                if (transacao != "G17M" && !_mids.Contains((string)st["mid"] ?? "")) Recusa(r, "12", "MID INVALIDO");
                else if (transacao == "G17M")
                {
                    string mid = Guid.NewGuid().ToString("N").Substring(0, 16);
                    _mids.Add(mid);
                    r["mid"] = mid;
                    r["datavalid"] = DateTime.Now.AddDays(1).ToString("yyyyMMdd");
                    r["horavalid"] = DateTime.Now.ToString("HHmmss");
                }
                else if (transacao == "G17A")
                {
                    long troco = (long)Math.Floor(Reais(st["valormeiopgto"]) - Reais(st["valorcompra"]));
                    if (troco < 10) Recusa(r, "51", "SEM OFERTA PARA O VALOR");
                    else r["Consulta"] = new JArray(new JObject
                    {
                        ["nomecampanha"] = "TROCO PREMIADO", ["valorsupertrocosugerido"] = (troco * 100).ToString(), ["valortotalpremio"] = (troco * 1000).ToString(),
                        ["mensagemdisplay"] = "Troque R$ " + troco + ",00 do troco e concorra a R$ " + troco * 10 + ",00", ["modoapresentaoferta"] = "1",
                        ["listavalorsugerido"] = new JArray(new JObject { ["valorlista"] = (troco * 100).ToString(), ["premiolista"] = (troco * 1000).ToString() })
                    });
                }
                else if (transacao == "G17V")
                {
                    string cpf = (string)st["cpfcliente"] ?? "";
                    if (cpf.Length != 11 || cpf == "00000000000") Recusa(r, "14", "CPF INVALIDO");
                    else
                    {
                        var c = new Compra { Nsu = (string)st["nsupdv"], Cpf = cpf, Valor = long.Parse((string)st["valorsupertroco"]), Autorizacao = (++_nsuHost).ToString() };
                        Compras[c.Nsu] = c;
                        r["autorizacao"] = r["nsuhost"] = c.Autorizacao;
                        r["valorsupertroco"] = c.Valor.ToString();
                        r["cupomimp"] = "SUPERTROCO - TROCO PREMIADO@CPF: " + cpf + "@VALOR: R$ " + (c.Valor / 100m).ToString("N2", new CultureInfo("pt-BR")) + "@AUTORIZACAO: " + c.Autorizacao +
                            "@#------------ via lojista ------------@AUTORIZACAO: " + c.Autorizacao + "@";
                    }
                }
                else if (transacao == "G17C")
                {
                    Compra c;
                    if (!Compras.TryGetValue((string)st["nsupdvcancela"] ?? "", out c)) Recusa(r, "25", "TRANSACAO NAO ENCONTRADA");
                    else { c.Cancelada = true; r["cupomimp"] = "SUPERTROCO - CANCELAMENTO@AUTORIZACAO: " + c.Autorizacao; }
                }
                else Recusa(r, "30", "TRANSACAO DESCONHECIDA");
            }
            Http.Responde(ctx, 200, "application/json", new JObject { ["platinum"] = new JObject { ["supertroco"] = r } }.ToString(Newtonsoft.Json.Formatting.None));
        }

        // O PDV manda os valores em centavos, só dígitos (ex.: "5000" é R$ 50,00).
        private static decimal Reais(JToken valor)
        {
            return decimal.Parse((string)valor ?? "0", CultureInfo.InvariantCulture) / 100;
        }

        private static void Recusa(JObject r, string codigo, string descricao)
        {
            r["codresposta"] = codigo;
            r["desresposta"] = descricao;
        }
    }
}
