// Stands in for the Integrador Fiscal of SEFAZ-CE, the program beside the PDV that talks to the MF-e device:
// it watches the input folder for the command files that ControleXML writes (comando.xml) and answers each in the
// output folder as Mfe.*.cs reads it (Integrador: Identificador/Valor, IntegradorResposta, Resposta/retorno with
// the device's pipe-separated answer). It emits the sale's CF-e from the sale data (key, number and total computed
// here), cancels the last CF-e emitted, answers the query of a session and the card payments of the payment validator
// (VFP-e: Resposta with the payment's fields) and refuses the rest. It drives the same MF-e
// device that the SAT/MFE library stand-in (stubs/IxledorCFe) drives: the device's last CF-e (key|total|CPF/CNPJ) is
// kept in one file of the temporary folder that both read and write, so either one cancels the CF-e the other emitted last.
// Its process is named "Integrador", as the PDV looks for it. Usage: mono Integrador.exe [input] [output]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Integrador
{
    public static class Programa
    {
        private const string Serie = "900000001"; // número de série do MF-e que este Integrador atende
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly Dictionary<string, string> sessoes = new Dictionary<string, string>();
        private static int nCFe, idPagamento;
        private static string ultimaChave, ultimoCPF;
        private static decimal ultimoTotal;
        private static readonly string Ultimo = Path.Combine(Path.GetTempPath(), "pdv-mfe-ultimo-cfe.txt"); // o mesmo de stubs/IxledorCFe

        [DllImport("libc")]
        private static extern int prctl(int opcao, string nome, IntPtr a, IntPtr b, IntPtr c);

        public static void Main(string[] args)
        {
            string entrada = args.Length > 0 ? args[0] : "/tmp/pdv-mfe/input", saida = args.Length > 1 ? args[1] : "/tmp/pdv-mfe/output";
            Directory.CreateDirectory(entrada);
            Directory.CreateDirectory(saida);
            try { prctl(15, "Integrador", IntPtr.Zero, IntPtr.Zero, IntPtr.Zero); } catch (Exception) { } // PR_SET_NAME
            Console.WriteLine("Integrador: " + entrada + " -> " + saida);
            while (true)
            {
                foreach (string arq in Directory.GetFiles(entrada, "*.xml"))
                {
                    var cmd = new XmlDocument();
                    try { cmd.Load(arq); File.Delete(arq); }
                    catch (Exception) { continue; } // ainda sendo gravado
                    string id = Texto(cmd, "/Integrador/Identificador/Valor");
                    string metodo = cmd.SelectSingleNode("/Integrador/Componente/Metodo")?.Attributes["Nome"]?.Value ?? "";
                    var p = cmd.SelectNodes("/Integrador/Componente/Metodo/Parametros/Parametro").Cast<XmlNode>()
                        .ToDictionary(n => n["Nome"].InnerText, n => n["Valor"].InnerText);
                    string pagamento = Pagamento(metodo, p), retorno = pagamento != null ? "|AP" : Responde(metodo, p);
                    Console.WriteLine(metodo + " " + id + ": " + (pagamento ?? retorno.Split('|').Skip(1).Take(3).Aggregate((a, b) => a + "|" + b)));
                    string temp = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(saida)), "." + id + "-resposta.xml");
                    File.WriteAllText(temp, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Integrador><Identificador><Valor>" + SecurityElement.Escape(id)
                        + "</Valor></Identificador><IntegradorResposta><Codigo>AP</Codigo><Valor>" + retorno.Split('|')[1]
                        + "</Valor></IntegradorResposta><Resposta>" + (pagamento ?? "<retorno>" + SecurityElement.Escape(retorno) + "</retorno>") + "</Resposta></Integrador>");
                    File.Copy(temp, Path.Combine(saida, id + "-resposta.xml"), true);
                    File.Delete(temp);
                }
                Thread.Sleep(200);
            }
        }

        private static string Responde(string metodo, Dictionary<string, string> p)
        {
            string sessao = Valor(p, "numeroSessao"), retorno;
            if (metodo != "ConsultarNumeroSessao" && Valor(p, "codigoDeAtivacao").Length == 0)
                retorno = sessao + "|" + (metodo == "EnviarDadosVenda" ? "06001" : "07001") + "|0000|Código de ativação inválido|||";
            else if (metodo == "EnviarDadosVenda")
                retorno = Venda(sessao, Valor(p, "dadosVenda"));
            else if (metodo == "CancelarUltimaVenda")
                retorno = Cancelamento(sessao, Valor(p, "chave"));
            else if (metodo == "ConsultarNumeroSessao")
                return sessoes.TryGetValue(Valor(p, "cNumeroDeSessao").TrimStart('0'), out retorno) ? retorno : sessao + "|11003|0000|Sessão não existe|||";
            else
                return sessao + "|99999|0000|Método não suportado pelo Integrador: " + metodo + "|||";
            sessoes[sessao.TrimStart('0')] = retorno;
            return retorno;
        }

        // O validador de pagamentos (VFP-e): cada pagamento enviado ganha um id; a consulta do id dá a autorização e a
        // instituição do cartão; o status de um pagamento TEF enviado volta com o id. Outros métodos: null.
        private static string Pagamento(string metodo, Dictionary<string, string> p)
        {
            if (metodo == "EnviarPagamento")
                return "<IdPagamento>" + ++idPagamento + "</IdPagamento><Mensagem>Pagamento enviado para o Validador</Mensagem><StatusPagamento>ENVIADO</StatusPagamento>";
            if (metodo == "VerificarStatusValidador")
                return "<CodigoAutorizacao>7000" + Valor(p, "idFila") + "</CodigoAutorizacao><Bin>000000</Bin><DonoCartao>DonoDoCartao</DonoCartao>"
                    + "<DataExpiracao>2306</DataExpiracao><InstituicaoFinanceira>VISA</InstituicaoFinanceira><Parcelas>1</Parcelas>";
            if (metodo == "EnviarStatusPagamento")
                return "<IdPagamento>" + Valor(p, "IdFila") + "</IdPagamento><Mensagem>Status do pagamento recebido</Mensagem>";
            return null;
        }

        // A CF-e emitido: os dados da venda ganham a identificação do MF-e, a chave e o total dos itens.
        private static string Venda(string sessao, string dados)
        {
            var cfe = new XmlDocument();
            try { cfe.LoadXml(dados); } catch (XmlException e) { return sessao + "|06010|1999|Erro de validação do conteúdo: " + e.Message + "|||"; }
            var inf = (XmlElement)cfe.SelectSingleNode("/CFe/infCFe");
            string cnpj = Texto(cfe, "/CFe/infCFe/emit/CNPJ");
            var itens = cfe.SelectNodes("/CFe/infCFe/det/prod").Cast<XmlNode>().ToList();
            var ide = (XmlElement)cfe.SelectSingleNode("/CFe/infCFe/ide");
            if (ide == null || cnpj.Length != 14 || itens.Count == 0)
                return sessao + "|06010|1999|Erro de validação do conteúdo: CF-e sem emitente ou sem itens|||";
            decimal total = itens.Sum(i => Math.Round(Dec(i["qCom"]) * Dec(i["vUnCom"]), 2) - Dec(i["vDesc"]));
            DateTime agora = DateTime.Now;
            string chave = Chave(cnpj, ++nCFe, agora);
            inf.SetAttribute("Id", "CFe" + chave);
            string[] campos = { "cUF", "23", "cNF", chave.Substring(37, 6), "mod", "59", "nserieSAT", Serie, "nCFe", nCFe.ToString("000000"),
                "dEmi", agora.ToString("yyyyMMdd"), "hEmi", agora.ToString("HHmmss"), "cDV", chave.Substring(43), "tpAmb", "1" };
            for (int i = campos.Length - 2; i >= 0; i -= 2)
                ide.PrependChild(cfe.CreateElement(campos[i])).InnerText = campos[i + 1];
            var tot = (XmlElement)inf.SelectSingleNode("total") ?? (XmlElement)inf.AppendChild(cfe.CreateElement("total"));
            tot.AppendChild(cfe.CreateElement("vCFe")).InnerText = total.ToString("0.00", Inv);
            ultimaChave = "CFe" + chave; ultimoTotal = total;
            ultimoCPF = Texto(cfe, "/CFe/infCFe/dest/CNPJ") + Texto(cfe, "/CFe/infCFe/dest/CPF");
            GravaUltimo();
            return Resposta(sessao, "06000|0000|Emitido com sucesso + conteúdo notas.|" + nCFe.ToString("000000"), cfe.OuterXml, agora);
        }

        // O cancelamento só vale para o último CF-e emitido; o CF-e de cancelamento ganha chave e número próprios.
        private static string Cancelamento(string sessao, string chave)
        {
            LeUltimo();
            if (ultimaChave == null || chave != ultimaChave)
                return sessao + "|07007|1412|" + (chave != null && sessoes.Values.Any(r => r.Contains("|07000|") && r.Contains("|" + chave + "|"))
                    ? "Chave de acesso do CF-e-SAT já consta como cancelado" : "CF-e-SAT informado não é o último emitido") + "|||";
            DateTime agora = DateTime.Now;
            string nova = Chave(chave.Substring(9, 14), ++nCFe, agora);
            string canc = "<CFeCanc><infCFe Id=\"CFe" + nova + "\" chCanc=\"" + chave + "\"><ide><cUF>23</cUF><mod>59</mod><nserieSAT>" + Serie
                + "</nserieSAT><nCFe>" + nCFe.ToString("000000") + "</nCFe><dEmi>" + agora.ToString("yyyyMMdd") + "</dEmi><hEmi>" + agora.ToString("HHmmss")
                + "</hEmi></ide><total><vCFe>" + ultimoTotal.ToString("0.00", Inv) + "</vCFe></total></infCFe></CFeCanc>";
            string resposta = Resposta(sessao, "07000|0000|Cupom cancelado com sucesso + conteúdo CF-e-SAT cancelado.|" + nCFe.ToString("000000"), canc, agora, chave);
            ultimaChave = null;
            GravaUltimo();
            return resposta;
        }

        // numeroSessao|EEEEE|CCCC|mensagem|cod|mensagemSEFAZ|arquivo CF-e (Base64)|timeStamp|chave|valor|CPF/CNPJ|assinatura do QR Code
        private static string Resposta(string sessao, string situacao, string xml, DateTime agora, string chave = null)
        {
            chave = chave ?? ultimaChave;
            string carimbo = agora.ToString("yyyyMMddHHmmss"), valor = ultimoTotal.ToString("0.00", Inv);
            string qr = Convert.ToBase64String(System.Security.Cryptography.SHA256.Create().ComputeHash(
                Encoding.UTF8.GetBytes(chave + carimbo + valor + ultimoCPF)));
            return sessao + "|" + situacao + "||" + Convert.ToBase64String(Encoding.UTF8.GetBytes(xml)) + "|" + carimbo + "|" + chave + "|" + valor + "|" + ultimoCPF + "|" + qr;
        }

        // O último CF-e do MF-e, no arquivo que stubs/IxledorCFe também lê e grava (apagado quando cancelado).
        private static void GravaUltimo()
        {
            if (ultimaChave == null) File.Delete(Ultimo);
            else File.WriteAllText(Ultimo, ultimaChave + "|" + ultimoTotal.ToString(Inv) + "|" + ultimoCPF);
        }

        private static void LeUltimo()
        {
            string[] u = File.Exists(Ultimo) ? File.ReadAllText(Ultimo).Split('|') : new[] { null, "0", "" };
            ultimaChave = u[0];
            ultimoTotal = decimal.Parse(u[1], Inv);
            ultimoCPF = u[2];
        }

        // cUF(2) AAMM(4) CNPJ(14) modelo 59(2) série do MF-e(9) nCFe(6) cNF(6) DV(1)
        private static string Chave(string cnpj, int numero, DateTime agora)
        {
            string c = "23" + agora.ToString("yyMM") + cnpj + "59" + Serie + numero.ToString("000000") + new Random().Next(100000, 999999);
            int soma = 0;
            for (int i = c.Length - 1, peso = 2; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
                soma += (c[i] - '0') * peso;
            int dv = 11 - soma % 11;
            return c + (dv >= 10 ? 0 : dv);
        }

        private static string Valor(Dictionary<string, string> p, string nome) { return p.TryGetValue(nome, out string v) ? v.Trim() : ""; }
        private static string Texto(XmlNode raiz, string xpath) { return raiz.SelectSingleNode(xpath)?.InnerText ?? ""; }
        private static decimal Dec(XmlNode n) { return n == null ? 0 : decimal.Parse(n.InnerText, Inv); }
    }
}
