// Stand-in for the PBM concentrator (http://{CONCENTRADOR_PBM_IP}/pbm/...): holds the pre-authorisations made on the
// PBM portals; TrnCentre's session (iniciarSessao, capturaPreAutorizacao, continuaInterativo, confirmaVenda) answers
// the authorised products with the PBM price in "dados" (clsOperTEF.RespAutPBM), and the v2 routes confirm or cancel
// pre-authorisations. DermaClub routes (listardescontos, finalizarvenda, cancelarvenda): the DermaClub members it holds
// get 15% off the campaign's products.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Pbm : IServico
    {
        public string Prefixo => "/pbm";

        public class PreAutorizacao
        {
            public string Numero, Cpf, Status = "PENDENTE", Bloqueio;
            public decimal PercDesc;
            public List<Tuple<string, int, decimal>> Produtos = new List<Tuple<string, int, decimal>>();
        }

        public readonly Dictionary<string, PreAutorizacao> PreAutorizacoes = new Dictionary<string, PreAutorizacao>
        {
            { "PA100", new PreAutorizacao { Numero = "PA100", Cpf = "12345678909", PercDesc = 30m,
                Produtos = { Tuple.Create("7891000100101", 2, 10.00m) } } },
            { "PA200", new PreAutorizacao { Numero = "PA200", Cpf = "98765432100", Bloqueio = "BENEFICIÁRIO BLOQUEADO NO PROGRAMA" } }
        };
        private readonly Dictionary<string, string> _sessoes = new Dictionary<string, string>();
        private static readonly HashSet<string> MembrosDermaClub = new HashSet<string> { "12345678909" };
        private static readonly HashSet<long> ProdutosDermaClub = new HashSet<long> { 7891000100101, 7891000001004 };
        public readonly Dictionary<long, string> VendasDermaClub = new Dictionary<long, string>();
        private long _nsu = 5000;

        public void Atender(HttpListenerContext ctx)
        {
            JObject req = JObject.Parse(Http.Corpo(ctx));
            JObject resp;
            lock (PreAutorizacoes) resp = Responde(ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length), req);
            Http.Responde(ctx, 200, "application/json", resp.ToString(Newtonsoft.Json.Formatting.None));
        }

        private JObject Responde(string rota, JObject req)
        {
            PreAutorizacao pa;
            string sessao;
            switch (rota)
            {
                case "/iniciarSessao":
                    if (!PreAutorizacoes.TryGetValue((string)req["nroAutorizacao"] ?? "", out pa)) return Falha("AUTORIZAÇÃO NÃO ENCONTRADA");
                    if (pa.Bloqueio != null) return Falha(pa.Bloqueio);
                    if (pa.Status != "PENDENTE") return Falha("AUTORIZAÇÃO JÁ " + pa.Status);
                    string token = Guid.NewGuid().ToString("N");
                    _sessoes[token] = pa.Numero;
                    return Sucesso("SESSÃO INICIADA", new JObject { ["token"] = token });
                case "/capturaPreAutorizacao":
                    return _sessoes.ContainsKey((string)req["token"] ?? "") ? Sucesso("PRÉ-AUTORIZAÇÃO CAPTURADA", null) : Falha("SESSÃO INVÁLIDA");
                case "/continuaInterativo":
                case "/confirmaVenda":
                    if (!_sessoes.TryGetValue((string)req["token"] ?? "", out sessao)) return Falha("SESSÃO INVÁLIDA");
                    pa = PreAutorizacoes[sessao];
                    if (rota == "/confirmaVenda") pa.Status = "CONFIRMADA";
                    var resp = Sucesso(rota == "/confirmaVenda" ? "VENDA PBM CONFIRMADA" : "PRODUTOS AUTORIZADOS", RespAutPBM(pa));
                    resp["Token"] = (string)req["token"];
                    return resp;
                case "/venda/confirmar":
                case "/preautorizacao/cancelar":
                    var lista = (JArray)(req["Autorizacao"] ?? req["PreAutorizacao"]) ?? new JArray();
                    foreach (var a in lista)
                        if (!PreAutorizacoes.TryGetValue((string)a["preAutorizacao"] ?? "", out pa) || pa.Status == "CANCELADA")
                            return new JObject { ["erro"] = true, ["mensagem"] = "pré-autorização " + (string)a["preAutorizacao"] + " inválida" };
                    foreach (var a in lista)
                        PreAutorizacoes[(string)a["preAutorizacao"]].Status = rota == "/venda/confirmar" ? "CONFIRMADA" : "CANCELADA";
                    return new JObject { ["erro"] = false, ["mensagem"] = rota == "/venda/confirmar" ? "venda confirmada" : "pré-autorização cancelada", ["Autorizacao"] = lista };
                case "/listardescontos":
                    string cpf = (string)req["credenciais"]?[0]?["identificacao"] ?? "";
                    if (!MembrosDermaClub.Contains(cpf))
                        return new JObject { ["codigoResposta"] = "99", ["statusResposta"] = new JObject { ["codigo"] = "ERRO", ["mensagem"] = "CPF " + cpf + " não cadastrado no DermaClub" } };
                    var itens = new JArray();
                    foreach (var i in (JArray)req["itensCupom"] ?? new JArray())
                    {
                        bool campanha = ProdutosDermaClub.Contains((long)i["codigoProduto"]);
                        double preco = (double)i["precoUnitario"], qt = (double)i["qtdeVendida"], desc = campanha ? Math.Round(preco * 0.15, 2) : 0;
                        itens.Add(new JObject { ["idCampanha"] = campanha ? 1033 : 0, ["tipoProduto"] = i["tipoProduto"], ["codigoProduto"] = i["codigoProduto"],
                            ["precoUnitario"] = preco, ["flagTipoDesconto"] = campanha ? 1 : 0, ["descontoUnitario"] = desc, ["descTotal"] = desc * qt,
                            ["qtdeVendida"] = qt, ["qtdeAprovada"] = campanha ? qt : 0, ["idStatus"] = campanha ? 1 : 0 });
                    }
                    return new JObject { ["nsuHost"] = ++_nsu, ["codigoResposta"] = "00", ["statusResposta"] = new JObject { ["codigo"] = "OK", ["mensagem"] = "" },
                        ["credenciaisStatus"] = new JArray(new JObject { ["idProjeto"] = 1033, ["idStatus"] = 1, ["nome"] = "MARIA", ["itensDesconto"] = itens }) };
                case "/finalizarvenda":
                    VendasDermaClub[++_nsu] = "FINALIZADA " + (string)req["numCupom"];
                    return new JObject { ["nsuHost"] = _nsu, ["codigoResposta"] = "00", ["msgPromocional"] = "DERMACLUB: VOCE ECONOMIZOU NESTA COMPRA" };
                case "/cancelarvenda":
                    long nsu = (long?)req["nsuTransacao"] ?? 0;
                    if (!VendasDermaClub.ContainsKey(nsu)) return new JObject { ["codigoResposta"] = "14" };
                    VendasDermaClub[nsu] = "CANCELADA";
                    return new JObject { ["nsuHost"] = ++_nsu, ["codigoResposta"] = "00" };
                default:
                    return Falha("ROTA DESCONHECIDA " + rota);
            }
        }

        private static JObject RespAutPBM(PreAutorizacao pa)
        {
            var prods = new JArray();
            int i = 0;
            foreach (var p in pa.Produtos)
            {
                decimal liquido = Math.Round(p.Item3 * (100 - pa.PercDesc) / 100, 2);
                prods.Add(new JObject
                {
                    ["intIndiceMedicamento"] = ++i, ["sCodigoMedicamento"] = p.Item1, ["intQtdeAutorizada"] = p.Item2,
                    ["dblVlPrecoBruto"] = p.Item3, ["dblPercDesc"] = pa.PercDesc, ["dblVlPrecoLiquido"] = liquido, ["dblPrecoPraticado"] = liquido,
                    ["dblVlReceberLoja"] = liquido * p.Item2, ["sStatusMedicamento"] = "AUTORIZADO"
                });
            }
            return new JObject
            {
                ["_eTipoPBM"] = "TransCenter", ["sNrAutorizacaoPBM"] = pa.Numero, ["sStatusPreAut"] = pa.Status,
                ["intQtdeMedicamentosPBM"] = prods.Count, ["ProdsPBM"] = prods
            };
        }

        private static JObject Sucesso(string mensagem, JObject dados)
        {
            return new JObject { ["sucesso"] = true, ["mensagem"] = mensagem, ["exibirTela"] = false, ["dados"] = dados };
        }

        private static JObject Falha(string mensagem)
        {
            return new JObject { ["sucesso"] = false, ["mensagem"] = mensagem, ["exibirTela"] = false };
        }
    }
}
