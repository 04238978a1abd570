// Stand-in for the Farmácia Popular (DATASUS) ServicoSolicitacaoWS SOAP-RPC service (namespace http://service.datasus.org/):
// confirmarAutorizacao and confirmarRecebimento of the authorisations it holds, for the pharmacy logins it knows.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servidores
{
    public class FarmaPop : IServico
    {
        public string Prefixo => "/farmaciapopular";

        public class Autorizacao { public string Solicitacao, Status = "AUTORIZADA", Cupom; }

        private static readonly Dictionary<string, string> Farmacias = new Dictionary<string, string> { { "FARMACIA01", "fp2024" } };
        public readonly Dictionary<string, Autorizacao> Autorizacoes = new Dictionary<string, Autorizacao>
        {
            { "900100200", new Autorizacao { Solicitacao = "777" } },
            { "900100300", new Autorizacao { Solicitacao = "778" } }
        };

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tns = "http://service.datasus.org/";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        public void Atender(HttpListenerContext ctx)
        {
            XDocument req = XDocument.Parse(Http.Corpo(ctx));
            string op = req.Descendants(Soap + "Body").Elements().First().Name.LocalName;
            System.Func<string, string> v = n => req.Descendants(n).Select(e => e.Value).FirstOrDefault() ?? "";
            string senha;
            bool logado = Farmacias.TryGetValue(v("usuarioFarmacia"), out senha) && senha == v("senhaFarmacia");
            Autorizacao a;
            lock (Autorizacoes) Autorizacoes.TryGetValue(v("nuAutorizacao"), out a);
            XElement corpo;
            lock (Autorizacoes)
            {
                if (op == "confirmarAutorizacao")
                {
                    if (!logado) corpo = Resposta(op, "ConfirmacaoAutorizacaoDTO", "inAutorizacaoSolicitacao", "99A", "statusConfirmacao", "", "descMensagemErro", "USUARIO OU SENHA DA FARMACIA INVALIDOS");
                    else if (a == null) corpo = Resposta(op, "ConfirmacaoAutorizacaoDTO", "inAutorizacaoSolicitacao", "10A", "statusConfirmacao", "", "descMensagemErro", "AUTORIZACAO " + v("nuAutorizacao") + " NAO ENCONTRADA");
                    else if (a.Solicitacao != v("coSolicitacaoFarmacia")) corpo = Resposta(op, "ConfirmacaoAutorizacaoDTO", "inAutorizacaoSolicitacao", "11A", "statusConfirmacao", "", "descMensagemErro", "SOLICITACAO NAO CONFERE COM A AUTORIZACAO");
                    else if (a.Status != "AUTORIZADA") corpo = Resposta(op, "ConfirmacaoAutorizacaoDTO", "inAutorizacaoSolicitacao", "42A", "statusConfirmacao", "4N74 - AUTORIZACAO JA CONFIRMADA", "descMensagemErro", "");
                    else
                    {
                        a.Status = "CONFIRMADA";
                        a.Cupom = v("nuCupomFiscal");
                        corpo = Resposta(op, "ConfirmacaoAutorizacaoDTO", "inAutorizacaoSolicitacao", "00A", "statusConfirmacao", "4N74 - AUTORIZACAO CONFIRMADA", "descMensagemErro", "");
                    }
                }
                else if (op == "confirmarRecebimento")
                {
                    var meds = req.Descendants("coCodigoBarra").Select(e => e.Parent).ToList();
                    if (!logado) corpo = Recebimento(op, "99R", "", "USUARIO OU SENHA DA FARMACIA INVALIDOS", "");
                    else if (a == null || a.Status != "CONFIRMADA") corpo = Recebimento(op, "20R", "", "AUTORIZACAO " + v("nuAutorizacao") + " NAO CONFIRMADA", "");
                    else
                    {
                        a.Status = "RECEBIDA";
                        double ms = meds.Sum(m => D(m, "qtAutorizada") * D(m, "vlPrecoSubsidiadoMS"));
                        double pac = meds.Sum(m => D(m, "qtAutorizada") * D(m, "vlPrecoSubsidiadoPaciente"));
                        string cupom = "FARMACIA POPULAR@AUTORIZACAO: " + v("nuAutorizacao") + "@CUPOM: " + v("nuCupomFiscal") + "@"
                            + string.Concat(meds.Select(m => m.Element("coCodigoBarra").Value + " QT " + D(m, "qtAutorizada").ToString(CultureInfo.InvariantCulture) + "@"))
                            + "VALOR MS: " + ms.ToString("0.00", CultureInfo.InvariantCulture) + "@VALOR PACIENTE: " + pac.ToString("0.00", CultureInfo.InvariantCulture);
                        corpo = Recebimento(op, "00R", "00RV - RECEBIMENTO CONFIRMADO", "", cupom);
                    }
                }
                else
                    corpo = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Operacao " + op + " nao atendida"));
            }
            var env = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XAttribute(XNamespace.Xmlns + "tns", Tns),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                new XElement(Soap + "Body", new XAttribute(Soap + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"), corpo));
            Http.Responde(ctx, corpo.Name.LocalName == "Fault" ? 500 : 200, "text/xml", env.ToString(SaveOptions.DisableFormatting));
        }

        private static double D(XElement m, string n) { return double.Parse(m.Element(n).Value, CultureInfo.InvariantCulture); }

        private static XElement Recebimento(string op, string codigo, string status, string mensagem, string cupom)
        {
            return Resposta(op, "ConfirmacaoRecebimentoDTO", "codigoRetorno", codigo, "statusRecebimento", status, "mensagemRetorno", mensagem, "cupomVinculado", cupom);
        }

        private static XElement Resposta(string op, string tipo, params string[] campos)
        {
            var ret = new XElement(op + "Return", new XAttribute(Xsi + "type", "tns:" + tipo));
            for (int i = 0; i < campos.Length; i += 2)
                ret.Add(new XElement(campos[i], new XAttribute(Xsi + "type", "xsd:string"), campos[i + 1]));
            return new XElement(Tns + (op + "Response"), ret);
        }
    }
}
