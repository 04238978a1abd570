// Stand-in for the Consignet payroll-agreement SOAP service (executarOperacao with an XML request in xmlParam): holds the
// agreement's user and the servants' payroll margins; CONSULTAR_SALDO, CONSIGNAR_FOLHA (contract while the margin
// covers it) and QUITAR_CONSIGNACAO; an empty xmlParam answers the connection check. Passwords arrive as MD5.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Servidores
{
    public class Consignet : IServico
    {
        public string Prefixo => "/consignet";

        private const string Usuario = "FARMACIA1", Senha = "consig123";
        public class Contrato { public string Cpf, Status = "ATIVO"; public decimal Valor; }
        public readonly Dictionary<string, decimal> Margens = new Dictionary<string, decimal> { { "12345678909", 200.00m } };
        public readonly Dictionary<string, Contrato> Contratos = new Dictionary<string, Contrato>();

        public void Atender(HttpListenerContext ctx)
        {
            string param = XDocument.Parse(Http.Corpo(ctx)).Descendants().First(e => e.Name.LocalName == "xmlParam").Value;
            var ret = new XElement("webservice", new XElement("acao", "RESPOSTA"));
            if (param.Trim().Length > 0)
            {
                XElement req = XElement.Parse(param);
                var a = req.Descendants("atributo").ToDictionary(x => (string)x.Element("nome"), x => (string)x.Element("valor"));
                string codigo, mensagem;
                var dados = new Dictionary<string, string>();
                lock (Contratos) Opera((string)req.Element("operacao"), a, dados, out codigo, out mensagem);
                var atributos = new XElement("atributos", Atributo("COD_RETORNO", codigo), Atributo("DESC_RETORNO", mensagem));
                foreach (var d in dados) atributos.Add(Atributo(d.Key, d.Value));
                ret.Add(new XElement("operacao", (string)req.Element("operacao")), atributos);
            }
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", ns = "http://services.consignet.db1.com.br";
            var env = new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(ns + "executarOperacaoResponse",
                new XElement(ns + "executarOperacaoReturn", ret.ToString(SaveOptions.DisableFormatting)))));
            Http.Responde(ctx, 200, "text/xml", env.ToString(SaveOptions.DisableFormatting));
        }

        private void Opera(string operacao, Dictionary<string, string> a, Dictionary<string, string> dados, out string codigo, out string mensagem)
        {
            string v;
            codigo = "0"; mensagem = "OPERACAO REALIZADA";
            if (!a.TryGetValue("USUARIO_CONVENIO", out v) || v != Usuario || a["SENHA_CONVENIO"] != Md5(Senha)) { codigo = "2"; mensagem = "USUARIO DO CONVENIO INVALIDO"; return; }
            if (operacao == "QUITAR_CONSIGNACAO")
            {
                Contrato c;
                if (!Contratos.TryGetValue(a["CONTRATO"], out c) || c.Status != "ATIVO") { codigo = "14"; mensagem = "CONTRATO NAO ENCONTRADO"; return; }
                c.Status = "QUITADO";
                Margens[c.Cpf] += c.Valor;
                return;
            }
            decimal margem;
            if (!Margens.TryGetValue(a["CPF"] ?? "", out margem)) { codigo = "5"; mensagem = "SERVIDOR NAO ENCONTRADO"; return; }
            if (operacao == "CONSULTAR_SALDO") { dados["SALDO"] = margem.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); return; }
            decimal valor = decimal.Parse(a["VL_PARCELA"].Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture) * int.Parse(a["QTDE_PARCELA"]);
            if (valor > margem) { codigo = "12"; mensagem = "MARGEM CONSIGNAVEL INSUFICIENTE"; return; }
            string numero = (Contratos.Count + 1001).ToString();
            Contratos[numero] = new Contrato { Cpf = a["CPF"], Valor = valor };
            Margens[a["CPF"]] = margem - valor;
            dados["CONTRATO"] = numero;
            dados["FOLHA_DESCONTO"] = DateTime.Today.AddMonths(1).ToString("yyyyMM");
        }

        private static XElement Atributo(string nome, string valor)
        {
            return new XElement("atributo", new XElement("nome", nome), new XElement("valor", valor));
        }

        private static string Md5(string texto)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(texto)).Select(b => b.ToString("x2")));
        }
    }
}
