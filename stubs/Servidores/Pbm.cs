// Stand-in for the PBM concentrator (http://{CONCENTRADOR_PBM_IP}/pbm/...): holds the pre-authorisations made on the
// PBM portals; TrnCentre's session (iniciarSessao, capturaPreAutorizacao, continuaInterativo, confirmaVenda) answers
// the authorised products with the PBM price in "dados" (clsOperTEF.RespAutPBM), and the v2 routes confirm or cancel
// pre-authorisations. DermaClub routes (listardescontos, finalizarvenda, cancelarvenda): the DermaClub members it holds
// get 15% off the campaign's products. Funcional Card (iniciarSessaoFuncional, salesTransaction, salesConfirmTransaction,
// salesUpdateInvoiceCode) and e-Pharma (epharma/autenticacao, beneficiary validation, authorisation, sale) answer from the
// authorisations they hold, priced with their discount.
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

        // Funcional Card and e-Pharma authorisations: number -> (EAN, quantity, maximum price, discount %); and what was done with them.
        public readonly Dictionary<string, Tuple<string, int, decimal, decimal>> AutorizacoesFuncional = new Dictionary<string, Tuple<string, int, decimal, decimal>>
        {
            { "123", Tuple.Create("7891000001004", 2, 8.90m, 30m) }
        };
        public readonly Dictionary<string, Tuple<string, int, decimal, decimal>> AutorizacoesEpharma = new Dictionary<string, Tuple<string, int, decimal, decimal>>
        {
            { "777", Tuple.Create("7891000002001", 1, 5.50m, 20m) }
        };
        private static readonly HashSet<string> BeneficiariosEpharma = new HashSet<string> { "50:1001" };
        public readonly Dictionary<string, string> Situacao = new Dictionary<string, string>();
        private readonly HashSet<string> _tokens = new HashSet<string>();

        public void Atender(HttpListenerContext ctx)
        {
            string corpo = Http.Corpo(ctx);
            JObject req = corpo.Length > 0 ? JObject.Parse(corpo) : new JObject();
            JObject resp;
            string rota = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length);
            lock (PreAutorizacoes)
                resp = rota.StartsWith("/epharma/") ? Epharma(rota, req, ctx.Request.Headers) : rota.StartsWith("/sales") || rota == "/iniciarSessaoFuncional"
                    ? Funcional(rota, req, ctx.Request.Headers["Authorization"]) : Responde(rota, req);
            Http.Responde(ctx, 200, "application/json", resp.ToString(Newtonsoft.Json.Formatting.None));
        }

        private JObject Funcional(string rota, JObject req, string autorizacao)
        {
            if (rota == "/iniciarSessaoFuncional")
            {
                if (string.IsNullOrEmpty((string)req["login"]) || string.IsNullOrEmpty((string)req["url"])) return new JObject { ["token"] = null };
                string token = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(req["login"] + ":" + req["password"]));
                _tokens.Add(token);
                return new JObject { ["token"] = token };
            }
            string numero = (string)req["authorizationID"] ?? "";
            Tuple<string, int, decimal, decimal> aut = null;
            // Only the exact prefix "Basic " is stripped, so a header that spells the scheme in
            // another letter case gives SESSÃO INVÁLIDA, although HTTP treats auth scheme names as
            // case-insensitive.
            string erro = !_tokens.Contains((autorizacao ?? "").Replace("Basic ", "")) ? "SESSÃO INVÁLIDA"
                : !AutorizacoesFuncional.TryGetValue(numero, out aut) ? "AUTORIZAÇÃO " + numero + " NÃO ENCONTRADA" : null;
            string no = rota == "/salesConfirmTransaction" ? "sales_confirmPreAuthorizedSale" : "Sales_transaction";
            if (erro != null)
                return new JObject { ["data"] = new JObject { [no] = new JObject { ["statusCode"] = "1", ["statusMessage"] = erro } } };
            decimal desconto = Math.Round(aut.Item3 * aut.Item4 / 100, 2), unitario = aut.Item3 - desconto;
            var dados = new JObject { ["statusCode"] = "0", ["statusMessage"] = "OK", ["authorizationID"] = numero,
                ["cardPaidValue"] = unitario * aut.Item2, ["moneyPaidValue"] = 0, ["totalValue"] = unitario * aut.Item2 };
            if (rota == "/salesTransaction")
                dados["products"] = new JArray(new JObject { ["ean"] = aut.Item1, ["description"] = "PRODUTO " + aut.Item1, ["quantity"] = aut.Item2,
                    ["maxConsumerPrice"] = aut.Item3, ["unitPrice"] = unitario, ["discount"] = desconto.ToString(System.Globalization.CultureInfo.InvariantCulture) });
            else if (rota == "/salesConfirmTransaction")
            {
                Situacao["F" + numero] = "CONFIRMADA " + string.Join(",", ((JArray)req["products"] ?? new JArray()).Select(p => p["ean"] + "x" + p["quantity"]));
                dados["authorizationID"] = "9" + numero;
                dados["receipt"] = "FUNCIONAL CARD@AUTORIZACAO 9" + numero + "@CARTAO: " + dados["cardPaidValue"];
            }
            else
                Situacao["F" + numero] += " NFCE " + req["invoiceCode"];
            return new JObject { ["data"] = new JObject { [no] = dados } };
        }

        private JObject Epharma(string rota, JObject req, System.Collections.Specialized.NameValueCollection cab)
        {
            string[] partes = rota.Split('/');
            if (rota == "/epharma/autenticacao")
            {
                if (string.IsNullOrEmpty((string)req["username"]) || string.IsNullOrEmpty(cab["url"])) return new JObject { ["data"] = null, ["error"] = "CREDENCIAIS INVÁLIDAS" };
                string token = Guid.NewGuid().ToString("N");
                _tokens.Add(token);
                return new JObject { ["data"] = new JObject { ["token"] = token } };
            }
            // Likewise only the exact spelling "Bearer " is stripped, whereas HTTP accepts the
            // scheme name in any letter case.
            if (!_tokens.Contains((cab["Authorization"] ?? "").Replace("Bearer ", ""))) return new JObject { ["data"] = null, ["error"] = "TOKEN INVÁLIDO" };
            if (rota.EndsWith("/validacao"))
            {
                string chave = partes[3] + ":" + partes[5];
                if (!BeneficiariosEpharma.Contains(chave)) return new JObject { ["data"] = null, ["error"] = "BENEFICIÁRIO NÃO ELEGÍVEL" };
                _tokens.Add("E" + chave);
                return new JObject { ["data"] = new JObject { ["token"] = "E" + chave, ["beneficiary"] = new JObject { ["cardholderNumber"] = partes[5] } } };
            }
            if (!_tokens.Contains(cab["elegibilityToken"] ?? "")) return new JObject { ["data"] = null, ["error"] = "ELEGIBILIDADE NÃO VALIDADA" };
            Tuple<string, int, decimal, decimal> aut;
            if (rota.StartsWith("/epharma/transacao/autorizacao/"))
            {
                if (!AutorizacoesEpharma.TryGetValue(partes[4], out aut)) return new JObject { ["data"] = null, ["error"] = "AUTORIZAÇÃO NÃO ENCONTRADA" };
                return new JObject { ["data"] = new JObject { ["authorizationId"] = int.Parse(partes[4]), ["storeSequenceId"] = 1, ["code"] = 0, ["items"] = new JArray(new JObject {
                    ["ean"] = aut.Item1, ["productName"] = "PRODUTO " + aut.Item1, ["storeMaximumPrice"] = aut.Item3, ["factoryPrice"] = aut.Item3,
                    ["salePrice"] = Math.Round(aut.Item3 * (100 - aut.Item4) / 100, 2), ["approvedQuantity"] = aut.Item2 }) } };
            }
            string numero = (string)req["authorizationId"] ?? "";
            if (!AutorizacoesEpharma.ContainsKey(numero) || Situacao.ContainsKey("E" + numero))
                return new JObject { ["success"] = false, ["error"] = "AUTORIZAÇÃO " + numero + " INVÁLIDA", ["messages"] = "VENDA RECUSADA" };
            Situacao["E" + numero] = "VENDIDA " + req["fiscalDocument"]?["electronicKey"] + " " + string.Join(",", ((JArray)req["items"] ?? new JArray()).Select(i => i["ean"] + "x" + i["quantity"]));
            return new JObject { ["success"] = true, ["data"] = new JObject { ["saleId"] = ++_nsu, ["saleReceipt"] = "E-PHARMA AUTORIZACAO " + numero, ["storeSequenceId"] = 1 } };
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
