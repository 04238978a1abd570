// Stand-in for the ReShop loyalty API (RESHOP_URL: /token, /api/fidelidade/ConsultaCampanha, ProcessaOperacao,
// ConfirmaOperacao): the store's login, its members and one campaign (10% off every item of a member); a processed
// sale credits one point a whole real of its net value once confirmed. A sale with no customer document (the client
// consults and processes every sale) gets an NSU and no campaign, and earns no points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Reshop : IServico
    {
        public string Prefixo => "/reshop";

        private const string Usuario = "farmacia1", Senha = "reshop123";
        public class Operacao { public string Documento, Status = "PROCESSADA"; public double Pontos; }
        public readonly Dictionary<string, double> Pontos = new Dictionary<string, double> { { "12345678909", 0 } };
        public readonly Dictionary<string, Operacao> Operacoes = new Dictionary<string, Operacao>();
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private int _nsu = 300;

        public void Atender(HttpListenerContext ctx)
        {
            string rota = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length);
            string corpo = Http.Corpo(ctx);
            JObject resp;
            lock (Operacoes)
            {
                if (rota == "/token")
                {
                    var form = corpo.Split('&').Select(c => c.Split('=')).Where(c => c.Length == 2)
                        .ToDictionary(c => c[0], c => Uri.UnescapeDataString(c[1].Replace('+', ' ')));
                    string u, s;
                    if (!form.TryGetValue("username", out u) || !form.TryGetValue("password", out s) || u != Usuario || s != Senha)
                        resp = new JObject { ["error"] = "invalid_grant", ["error_description"] = "usuário ou senha inválidos" };
                    else
                    {
                        string t = Guid.NewGuid().ToString("N");
                        // Tokens are kept for the life of the process here, though the reply gives
                        // expires_in 3600. A bearer token from the real OAuth service stops
                        // working once that time has passed.
                        _tokens.Add(t);
                        resp = new JObject { ["access_token"] = t, ["token_type"] = "bearer", ["expires_in"] = 3600, ["userName"] = Usuario };
                    }
                }
                else if (!_tokens.Contains((ctx.Request.Headers["Authorization"] ?? "").Replace("Bearer ", "").Trim()))
                    resp = new JObject { ["Result"] = false, ["Message"] = "Authorization has been denied for this request." };
                else if (rota.EndsWith("/ConfirmaOperacao") || rota.EndsWith("/CancelaOperacao"))
                {
                    Operacao op;
                    bool ok = Operacoes.TryGetValue(ctx.Request.QueryString["nsu"] ?? "", out op) && op.Status == "PROCESSADA";
                    if (ok && rota.EndsWith("/ConfirmaOperacao")) { op.Status = "CONFIRMADA"; if (op.Documento != "") Pontos[op.Documento] += op.Pontos; }
                    else if (ok) op.Status = "CANCELADA";
                    resp = new JObject { ["Result"] = ok, ["Message"] = ok ? "OK" : "NSU não encontrado" };
                }
                else
                {
                    JObject req = JObject.Parse(corpo);
                    string doc = new string(((string)req["DocumentoFidelidade"] ?? "").Where(char.IsDigit).ToArray());
                    if (doc != "" && !Pontos.ContainsKey(doc))
                        resp = new JObject { ["Result"] = false, ["Resultado"] = false, ["Mensagem"] = "Cliente não participa do programa" };
                    else if (rota.EndsWith("/ConsultaCampanha"))
                    {
                        string nsu = string.IsNullOrEmpty((string)req["TransacaoAssociada"]) ? (++_nsu).ToString() : (string)req["TransacaoAssociada"];
                        var itens = new JArray(((JArray)req["Itens"]).Select(i => new JObject
                        {
                            ["Item"] = i["Item"], ["CodigoProduto"] = i["CodigoProduto"], ["Qtde"] = i["Qtde"], ["PrecoUnitario"] = i["PrecoUnitario"],
                            ["ValorLiquido"] = i["ValorLiquido"], ["ValorTotalDescontoItem"] = Math.Round((double)i["ValorLiquido"] * 0.10, 2)
                        }));
                        resp = new JObject { ["Result"] = true, ["Resultado"] = true, ["Nsu"] = nsu, ["QtdeCampanhasAtivadas"] = doc != "" ? 1 : 0,
                            ["CampanhasAtivadas"] = doc != "" ? new JArray(new JObject { ["Id"] = 1, ["NomeCampanha"] = "CLIENTE FIEL 10%", ["Itens"] = itens }) : new JArray() };
                    }
                    else
                    {
                        string nsu = (string)req["TransacaoAssociada"];
                        if (string.IsNullOrEmpty(nsu)) nsu = (++_nsu).ToString();
                        Operacoes[nsu] = new Operacao { Documento = doc, Pontos = doc != "" ? Math.Floor((double?)req["ValorLiquido"] ?? 0) : 0 };
                        resp = new JObject { ["Result"] = true, ["Resultado"] = true, ["Nsu"] = nsu, ["PontosCreditados"] = Operacoes[nsu].Pontos };
                    }
                }
            }
            Http.Responde(ctx, 200, "application/json", resp.ToString());
        }
    }
}
