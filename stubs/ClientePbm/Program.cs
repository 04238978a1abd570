// Stand-in for the PBM client program (Orizon) that the WelteTec library talks to through files: it watches the
// REQ folder of the given folder, answers each request in RESP under the same name ("TTT-III = valor" lines, as
// WelteTec's clsOrizon writes and reads them) and writes PROJETOS.txt. It authorises what autorizacoes.txt (beside
// the exe) lists and the sales it made itself, and refuses the rest.
// Usage: mono ClientePbm.exe <folder>   (creates <folder>/REQ and <folder>/RESP; stops with Ctrl+C)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ClientePbm
{
    internal static class Program
    {
        // project;authorisation;EAN;description;quantity;PMC;customer price
        private static string[][] autorizacoes;
        private static readonly Dictionary<string, string> vendas = new Dictionary<string, string>(); // sale NSU -> coupon
        private static int transacao;

        private static void Main(string[] args)
        {
            string pasta = args[0], req = Path.Combine(pasta, "REQ"), resp = Path.Combine(pasta, "RESP");
            Directory.CreateDirectory(req);
            Directory.CreateDirectory(resp);
            autorizacoes = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autorizacoes.txt"))
                .Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(';')).ToArray();
            File.WriteAllLines(Path.Combine(pasta, "PROJETOS.txt"), autorizacoes.Select(a => a[0]).Distinct(), Encoding.Default);
            Console.WriteLine("Programa da PBM atendendo em " + pasta);
            while (true)
            {
                foreach (string arq in Directory.GetFiles(req))
                {
                    Thread.Sleep(200); // the library writes the request with one copy
                    var pedido = File.ReadAllLines(arq, Encoding.Default).Where(l => l.Length >= 10).ToLookup(l => l.Substring(0, 7), l => l.Substring(10).Trim());
                    List<string> resposta = Responde(k => pedido[k].FirstOrDefault() ?? "");
                    File.WriteAllLines(Path.Combine(resp, Path.GetFileName(arq) + ".tmp"), resposta, Encoding.Default);
                    File.Move(Path.Combine(resp, Path.GetFileName(arq) + ".tmp"), Path.Combine(resp, Path.GetFileName(arq)));
                    File.Delete(arq);
                    Console.WriteLine(Path.GetFileName(arq) + ": " + pedido["000-000"].FirstOrDefault() + " -> " + string.Join(" | ", resposta.Where(l => l.StartsWith("009") || l.StartsWith("030"))));
                }
                Thread.Sleep(300);
            }
        }

        private static List<string> Responde(Func<string, string> campo)
        {
            string aut = campo("012-000");
            var itens = autorizacoes.Where(a => a[1] == aut && (campo("040-000") == "" || a[0] == campo("040-000"))).ToList();
            var r = new List<string> { "001-000 = " + (++transacao) };
            switch (campo("000-000"))
            {
                case "0100": // consulta da pré-autorização: os produtos autorizados
                    if (itens.Count == 0) return Recusa(r, "05", "AUTORIZACAO " + aut + " NAO ENCONTRADA");
                    r.AddRange(new[] { "009-000 = 00", "012-000 = " + aut, "030-000 = AUTORIZACAO " + aut + " OK", "901-000 = " + itens.Count.ToString("00") });
                    for (int i = 0; i < itens.Count; i++)
                    {
                        string n = i.ToString("000") + " = ";
                        decimal pmc = Valor(itens[i][5]), cliente = Valor(itens[i][6]);
                        r.AddRange(new[] { "902-" + n + itens[i][2], "903-" + n + itens[i][3], "905-" + n + itens[i][4],
                            "910-" + n + Centavos(pmc), "911-" + n + Centavos(pmc), "912-" + n + Centavos(cliente), "913-" + n + Centavos(pmc - cliente) });
                    }
                    return r;
                case "0200": // venda: cada produto tem de estar autorizado, na quantidade autorizada
                    if (itens.Count == 0) return Recusa(r, "05", "AUTORIZACAO " + aut + " NAO ENCONTRADA");
                    int total = int.Parse(campo("901-000") == "" ? "0" : campo("901-000"));
                    var recibo = new List<string> { "ORIZON " + itens[0][0] + " AUTORIZACAO " + aut, "PDV " + campo("941-000") + " CUPOM " + campo("002-000") };
                    for (int i = 0; i < total; i++)
                    {
                        string n = "-" + i.ToString("000"), ean = campo("902" + n);
                        string[] item = itens.FirstOrDefault(a => a[2] == ean);
                        if (item == null || int.Parse(campo("905" + n)) > int.Parse(item[4]))
                            return Recusa(r, "06", "PRODUTO " + ean + " NAO AUTORIZADO NESTA QUANTIDADE");
                        recibo.Add(ean + " " + int.Parse(campo("905" + n)) + " X " + (Valor(campo("911" + n)) / 100).ToString("0.00", CultureInfo.InvariantCulture));
                    }
                    string nsu = (100000 + transacao).ToString();
                    vendas[nsu] = campo("002-000");
                    r.AddRange(new[] { "009-000 = 00", "012-000 = " + nsu, "030-000 = VENDA AUTORIZADA" });
                    r.AddRange(recibo.Select((l, i) => "029-" + i.ToString("000") + " = " + l));
                    return r;
                case "0400": // cancelamento da pré-autorização
                    if (itens.Count == 0) return Recusa(r, "05", "AUTORIZACAO " + aut + " NAO ENCONTRADA");
                    r.AddRange(new[] { "009-000 = 00", "012-000 = " + aut, "030-000 = PRE-AUTORIZACAO CANCELADA" });
                    return r;
                case "0420": // cancelamento da venda que este programa fez, pelo NSU e cupom dela
                    if (!vendas.TryGetValue(aut, out string cupom) || cupom != campo("002-000"))
                        return Recusa(r, "07", "VENDA " + aut + " NAO ENCONTRADA");
                    vendas.Remove(aut);
                    r.AddRange(new[] { "009-000 = 00", "012-000 = " + aut, "030-000 = VENDA CANCELADA" });
                    return r;
                default:
                    return Recusa(r, "99", "OPERACAO " + campo("000-000") + " NAO ATENDIDA");
            }
        }

        private static List<string> Recusa(List<string> r, string status, string mensagem)
        {
            r.Add("009-000 = " + status);
            r.Add("030-000 = " + mensagem);
            return r;
        }

        private static decimal Valor(string s) { return decimal.Parse(s, CultureInfo.InvariantCulture); }

        private static string Centavos(decimal v) { return ((long)Math.Round(v * 100)).ToString("0000000"); }
    }
}
