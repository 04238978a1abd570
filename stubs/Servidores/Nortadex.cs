// Stand-in for the Nortadex convênio service wsconvenio.asmx (SOAP 1.1): cards it holds, transactions it opens, validates
// (net value of the products sent), closes, confirms, cancels and partly returns; each answer is an XML text <X_RET> with
// STATUS (0 ok, 1 refused) and MSG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servidores
{
    public class Nortadex : IServico
    {
        public string Prefixo => "/wsconvenio";

        private class Cartao { public string Cpf, Nome, Senha; public bool Bloqueado; public long LimiteCentavos; }
        public class Transacao { public string Id, Cartao, Status = "ABERTA", DocFiscal; public long ValorCentavos, DevolvidoCentavos; }

        private static readonly Dictionary<string, Cartao> Cartoes = new Dictionary<string, Cartao>
        {
            { "6001000100", new Cartao { Cpf = "12345678909", Nome = "MARIA DA SILVA", Senha = "1234", LimiteCentavos = 50000 } },
            { "6001000200", new Cartao { Cpf = "98765432100", Nome = "JOSE SOUZA", Senha = "1234", Bloqueado = true, LimiteCentavos = 50000 } }
        };
        public readonly Dictionary<string, Transacao> Transacoes = new Dictionary<string, Transacao>();
        private int _proximo = 7000;

        public void Atender(HttpListenerContext ctx)
        {
            XElement operacao = XDocument.Parse(Http.Corpo(ctx)).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            string nome = operacao.Name.LocalName;
            XElement param = XElement.Parse(operacao.Elements().First(e => e.Name.LocalName == "xml").Value);
            string ret;
            lock (Transacoes) ret = Responde(param);
            XNamespace ns = "http://tempuri.org/";
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            var env = new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement(ns + (nome + "Response"), new XElement(ns + (nome + "Result"), ret))));
            Http.Responde(ctx, 200, "text/xml", env.ToString(SaveOptions.DisableFormatting));
        }

        private string Responde(XElement p)
        {
            string raiz = p.Name.LocalName.Replace("_PARAM", "_RET");
            Func<string, string> v = n => (string)p.Element(n) ?? "";
            Transacao t;
            Transacoes.TryGetValue(v("TRANSID"), out t);
            switch (p.Name.LocalName)
            {
                case "CONSULTAR_CARTAO_PARAM":
                case "ABRIR_TRANSACAO_PARAM":
                    Cartao c;
                    if (!Cartoes.TryGetValue(v("CARTAO"), out c)) return Recusa(raiz, "CARTÃO NÃO ENCONTRADO");
                    if (c.Bloqueado) return Recusa(raiz, "CONVENIADO BLOQUEADO");
                    if (v("CPF") != "" && v("CPF") != c.Cpf) return Recusa(raiz, "CPF NÃO CONFERE COM O CARTÃO");
                    if (raiz == "CONSULTAR_CARTAO_RET")
                        return Ok(raiz, "CARTÃO ATIVO", new XElement("NOME", c.Nome), new XElement("CPF", c.Cpf), new XElement("LIMITE", c.LimiteCentavos));
                    t = new Transacao { Id = (++_proximo).ToString(), Cartao = v("CARTAO") };
                    Transacoes[t.Id] = t;
                    return Ok(raiz, "TRANSAÇÃO ABERTA", new XElement("TRANSID", t.Id), new XElement("NOME", c.Nome));
                case "VALIDAR_PRODUTOS_PARAM":
                    if (t == null || t.Status != "ABERTA") return Recusa(raiz, "TRANSAÇÃO INVÁLIDA");
                    return Ok(raiz, "PRODUTOS VALIDADOS", new XElement("TRANSID", t.Id), new XElement("PRODUTOS", p.Descendants("PRODUTO").Select(pr =>
                    {
                        long qt = long.Parse((string)pr.Element("QTDE")), bru = qt * long.Parse((string)pr.Element("PRCUNITBRU")), liq = qt * long.Parse((string)pr.Element("PRCUNITLIQ"));
                        return new XElement("PRODUTO", new XElement("CODBARRAS", (string)pr.Element("CODBARRAS")), new XElement("STATUSPROD", 0), new XElement("QTDE", qt),
                            new XElement("PRCUNIT", pr.Element("PRCUNITLIQ").Value), new XElement("VLRBRU", bru), new XElement("PERCDESC", bru == 0 ? 0 : (bru - liq) * 10000 / bru),
                            new XElement("VLRDESC", bru - liq), new XElement("VLRLIQ", liq), new XElement("OBRIGRECEITA", "false"));
                    })));
                case "VALIDAR_FORMASPAGTO_PARAM":
                    return Ok(raiz, "OK", new XElement("FORMAPAGTO", new XElement("CODIGO", 1), new XElement("DESCRICAO", "A VISTA")),
                        new XElement("FORMAPAGTO", new XElement("CODIGO", 2), new XElement("DESCRICAO", "2 PARCELAS")));
                case "FECHAR_TRANSACAO_PARAM":
                    if (t == null) return Recusa(raiz, "TRANSAÇÃO INVÁLIDA");
                    if (t.Status != "ABERTA") return Recusa(raiz, "ESTA TRANSAÇÃO ESTÁ FECHADA");
                    if (v("SENHA_CARTAO") != "" && v("SENHA_CARTAO") != Cartoes[t.Cartao].Senha) return Recusa(raiz, "SENHA DO CARTÃO INVÁLIDA");
                    t.ValorCentavos = (long)decimal.Parse(v("VALORAUT") == "" ? "0" : v("VALORAUT"), CultureInfo.InvariantCulture);
                    if (t.ValorCentavos > Cartoes[t.Cartao].LimiteCentavos) return Recusa(raiz, "LIMITE INSUFICIENTE");
                    t.Status = "FECHADA";
                    return Ok(raiz, "TRANSAÇÃO FECHADA", new XElement("CUPOMAUT",
                        new XElement("LINHA", "CONVENIO NORTADEX"), new XElement("LINHA", "CARTAO: " + t.Cartao),
                        new XElement("LINHA", "TRANSACAO: " + t.Id), new XElement("LINHA", "VALOR: " + (t.ValorCentavos / 100m).ToString("0.00", CultureInfo.InvariantCulture))));
                case "CONFIRMAR_TRANSACAO_PARAM":
                    if (t == null) return Recusa(raiz, "TRANSAÇÃO INVÁLIDA");
                    if (t.Status == "ABERTA") return Recusa(raiz, "TRANSAÇÃO NÃO FECHADA");
                    if (t.Status == "CONFIRMADA") return Recusa(raiz, "ESTA TRANSAÇÃO ESTÁ FECHADA E CONFIRMADA");
                    t.Status = "CONFIRMADA";
                    t.DocFiscal = v("DOCFISCAL");
                    return Ok(raiz, "TRANSAÇÃO CONFIRMADA");
                case "CANCELAR_TRANSACAO_PARAM":
                    if (t == null) return Recusa(raiz, "TRANSAÇÃO INVÁLIDA");
                    t.Status = "CANCELADA";
                    return Ok(raiz, "TRANSAÇÃO CANCELADA");
                case "CANCELAR_PRODTRANS_PARAM":
                    if (t == null || t.Status != "CONFIRMADA") return Recusa(raiz, "TRANSAÇÃO INVÁLIDA");
                    long valor = long.Parse(v("VALORTOTALCANC") == "" ? "0" : v("VALORTOTALCANC"));
                    if (t.DevolvidoCentavos + valor > t.ValorCentavos) return Recusa(raiz, "VALOR DEVOLVIDO MAIOR QUE O DA TRANSAÇÃO");
                    t.DevolvidoCentavos += valor;
                    return Ok(raiz, "PRODUTOS CANCELADOS");
                default:
                    return Recusa(raiz, "OPERAÇÃO NÃO ATENDIDA: " + p.Name.LocalName);
            }
        }

        private static string Ok(string raiz, string msg, params object[] conteudo)
        {
            return new XElement(raiz, new XElement("STATUS", 0), new XElement("MSG", msg), conteudo).ToString(SaveOptions.DisableFormatting);
        }

        private static string Recusa(string raiz, string msg)
        {
            return new XElement(raiz, new XElement("STATUS", 1), new XElement("MSG", msg)).ToString(SaveOptions.DisableFormatting);
        }
    }
}
