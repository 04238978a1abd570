// Stand-in for the Plataforma Beltaro over HTTPS: the Keycloak token service (/plataforma/token, password and refresh_token
// grants for the store's client and user) and the discount engine (/plataforma/acoes-pdv/integracoes and
// /acoes-pdv/transacoes/calcular-descontos): SCANNTECH gives 10% on DIPIRONA (EAN 7891000001004) and 15% on GAZE
// (7891000002001) paid with a credit card of BIN 411111, which stays an opportunity until that BIN is in the sale.
// CertificadoHttps makes the test certificate (openssl, at start) that the HttpListener serves and Mono trusts.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;

namespace Servidores
{
    public class Plataforma : IServico
    {
        public string Prefixo => "/plataforma";

        public const string ClientId = "pdv-ixledor", ClientSecret = "segredo-pdv", Usuario = "filial1", Senha = "filial123";
        public readonly List<string> Transacoes = new List<string>();

        public void Atender(HttpListenerContext ctx)
        {
            string caminho = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).TrimEnd('/');
            string corpo = Http.Corpo(ctx);
            lock (Transacoes)
            {
                if (caminho == "/token") { Token(ctx, corpo.Split('&').Select(c => c.Split('=')).ToDictionary(c => Uri.UnescapeDataString(c[0]), c => c.Length > 1 ? Uri.UnescapeDataString(c[1].Replace('+', ' ')) : "")); return; }
                string auth = ctx.Request.Headers["Authorization"] ?? "";
                // The scheme has to be spelled exactly "Bearer ", while HTTP treats auth scheme
                // names as case-insensitive.
                if (!auth.StartsWith("Bearer ") || !Valido(auth.Substring(7), "acesso"))
                {
                    Json(ctx, 401, new JObject { ["message"] = "token inválido" });
                    return;
                }
                if (caminho == "/acoes-pdv/integracoes")
                    Json(ctx, 200, new JArray(new JObject { ["nome"] = "Scanntech", ["urlIcone"] = "", ["opcoes"] = new JArray() }));
                else if (caminho == "/acoes-pdv/transacoes/calcular-descontos")
                    Json(ctx, 200, Calcula(JObject.Parse(corpo)));
                else
                    Json(ctx, 404, new JObject { ["message"] = "rota desconhecida" });
            }
        }

        private void Token(HttpListenerContext ctx, Dictionary<string, string> form)
        {
            Func<string, string> f = k => form.ContainsKey(k) ? form[k] : null;
            bool ok = f("client_id") == ClientId && f("client_secret") == ClientSecret &&
                (f("grant_type") == "password" ? f("username") == Usuario && f("password") == Senha
                : f("grant_type") == "refresh_token" && Valido(f("refresh_token") ?? "", "renovacao"));
            // Every refusal here is 401 invalid_grant "Invalid user credentials". OAuth 2.0
            // answers a bad or expired refresh token with 400 invalid_grant.
            if (!ok) { Json(ctx, 401, new JObject { ["error"] = "invalid_grant", ["error_description"] = "Invalid user credentials" }); return; }
            Json(ctx, 200, new JObject { ["access_token"] = Emite("acesso", DateTime.Now.AddMinutes(30)), ["expires_in"] = 1800, ["refresh_token"] = Emite("renovacao", DateTime.Now.AddHours(8)), ["refresh_expires_in"] = 28800, ["token_type"] = "Bearer" });
        }

        // Os tokens levam tipo e validade assinados com o segredo do cliente, então valem para qualquer instância.
        private static string Emite(string tipo, DateTime validade)
        {
            // Keycloak issues signed JWTs. These tokens only share the three dot-separated parts:
            // the middle part is local-time ticks rather than encoded claims, so no claims can be
            // read from them.
            return tipo + "." + validade.Ticks + "." + Assinatura(tipo + validade.Ticks);
        }

        private static bool Valido(string token, string tipo)
        {
            string[] p = token.Split('.');
            long ticks;
            return p.Length == 3 && p[0] == tipo && long.TryParse(p[1], out ticks) && p[2] == Assinatura(tipo + ticks) && new DateTime(ticks) > DateTime.Now;
        }

        private static string Assinatura(string texto)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(texto + ClientSecret))).Replace("-", "").Substring(0, 32);
        }

        private JObject Calcula(JObject req)
        {
            Transacoes.Add((string)req["transacaoErp"]);
            var bins = req["bins"]?.Values<string>().ToList() ?? new List<string>();
            var resultados = new JArray();
            foreach (JObject p in req["produtos"])
            {
                string ean = (string)p["ean"];
                int qt = (int)p["quantidade"];
                decimal bruto = (decimal)p["valorUnitarioBruto"], pctErp = (decimal?)p["percentualErp"] ?? 0;
                var r = new JObject { ["ean"] = ean, ["fabricante"] = p["fabricante"], ["grupo"] = p["grupo"], ["quantidade"] = qt, ["valorUnitarioBruto"] = bruto,
                    ["sugeridoErp"] = Sugestao(bruto, qt, pctErp), ["sugeridoIntegracoes"] = new JArray(), ["oportunidades"] = new JArray() };
                if (ean == "7891000001004")
                    ((JArray)r["sugeridoIntegracoes"]).Add(Promocao("SC-100", "Dipirona 10% off", bruto, qt, 10));
                else if (ean == "7891000002001" && bins.Contains("411111"))
                    ((JArray)r["sugeridoIntegracoes"]).Add(Promocao("SC-200", "Gaze 15% no cartão", bruto, qt, 15));
                else if (ean == "7891000002001")
                {
                    var op = Promocao("SC-200", "Gaze 15% no cartão", bruto, qt, 15);
                    op["condicoes"] = new JObject { ["descricao"] = "Pagando com cartão de crédito participante",
                        ["formaPagamento"] = new JArray(new JObject { ["tipoPagamento"] = "CARTAO_CREDITO", ["descricao"] = "Cartão participante", ["codigoMoeda"] = "BRL", ["bins"] = new JArray("411111") }) };
                    ((JArray)r["oportunidades"]).Add(op);
                }
                resultados.Add(r);
            }
            return new JObject { ["transacaoErp"] = req["transacaoErp"], ["resultados"] = resultados };
        }

        private static JObject Sugestao(decimal bruto, int qt, decimal pct)
        {
            decimal liq = Math.Round(bruto * (100 - pct) / 100, 2);
            return new JObject { ["percentualDesconto"] = pct, ["valorUnitarioLiq"] = liq, ["valorTotal"] = liq * qt };
        }

        private static JObject Promocao(string id, string titulo, decimal bruto, int qt, decimal pct)
        {
            var s = Sugestao(bruto, qt, pct);
            s["promocao"] = new JObject { ["id"] = id, ["integracao"] = "SCANNTECH", ["titulo"] = titulo, ["descricao"] = titulo, ["tipoPromocao"] = "PERCENTUAL",
                ["integracaoPromocaoId"] = id, ["chaveCancelamento"] = "C-" + id };
            return s;
        }

        private static void Json(HttpListenerContext ctx, int status, JToken corpo)
        {
            Http.Responde(ctx, status, "application/json", corpo.ToString(Newtonsoft.Json.Formatting.None));
        }
    }

    // Certificado de teste do HTTPS: uma AC "PDV Servidores" feita uma vez (openssl) e aceita pelo Mono (raiz do usuário),
    // e para a porta um certificado de 127.0.0.1 assinado por ela, onde o HttpListener do Mono o procura.
    public static class CertificadoHttps
    {
        public static void Prepara(int porta)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            Directory.CreateDirectory(dir);
            string ac = Path.Combine(dir, "servidores-ac"), cert = Path.Combine(dir, porta.ToString());
            lock (typeof(CertificadoHttps))
            {
                foreach (string velho in Directory.GetFiles(dir).Where(a => char.IsDigit(Path.GetFileName(a)[0]) && File.GetLastWriteTime(a) < DateTime.Now.AddDays(-1)))
                    File.Delete(velho);
                if (!File.Exists(ac + ".pem"))
                    Openssl("req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=PDV-Servidores-AC -keyout " + ac + ".key -out " + ac + ".pem");
                var raiz = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                raiz.Open(OpenFlags.ReadWrite);
                raiz.Add(new X509Certificate2(ac + ".pem"));
                raiz.Close();
                File.WriteAllText(cert + ".ext", "subjectAltName=IP:127.0.0.1,DNS:localhost");
                Openssl("req -newkey rsa:2048 -nodes -subj /CN=127.0.0.1 -keyout " + cert + ".key -out " + cert + ".csr");
                Openssl("x509 -req -days 30 -in " + cert + ".csr -CA " + ac + ".pem -CAkey " + ac + ".key -CAcreateserial -extfile " + cert + ".ext -outform DER -out " + cert + ".cer");
                Openssl("rsa -in " + cert + ".key -outform PVK -pvk-none -out " + cert + ".pvk");
                foreach (string temporario in new[] { ".key", ".csr", ".ext" })
                    File.Delete(cert + temporario);
            }
        }

        private static void Openssl(string args)
        {
            using (var p = Process.Start(new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("openssl " + args.Split(' ')[0] + " falhou");
            }
        }
    }
}
