using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace PDVNFCe.Tests
{
    // DralaRen (002) sends Farmácia Popular confirmations through its SOAP-RPC proxy; the DATASUS service is
    // played here by an HttpListener on 127.0.0.1 that computes its answer from the request envelope.
    public class DralaRenTests : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Tns = "http://service.datasus.org/";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        readonly HttpListener listener = new HttpListener();
        readonly string url;

        public DralaRenTests()
        {
            // Binding port 0 makes the system pick a free port. It is released right away so the
            // HttpListener can take it.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            url = "http://127.0.0.1:" + port + "/farmaciapopular/ServicoSolicitacaoWS";
            // An HttpListener prefix must end with "/". This one covers the url path used by the
            // client.
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/farmaciapopular/");
            listener.Start();
            // A background thread does not keep the test process alive.
            new Thread(Atende) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Closing the listener makes GetContext throw, which ends the Atende loop.
        /// </summary>
        public void Dispose() { listener.Close(); }

        void Atende()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                XDocument req = XDocument.Load(ctx.Request.InputStream);
                Func<string, string> v = n => req.Descendants(n).Select(e => e.Value).FirstOrDefault();
                // The operation is the first element inside Body, for example
                // confirmarAutorizacao.
                string op = req.Descendants(Soap + "Body").Elements().First().Name.LocalName;
                XElement corpo;
                // A wrong password gets an HTTP 500 with a SOAP Fault. The client must turn that
                // into code "999" and "Erro: " plus the faultstring.
                if (v("senhaFarmacia") != "s3nha")
                {
                    ctx.Response.StatusCode = 500;
                    corpo = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"),
                        new XElement("faultstring", "Usuario " + v("usuarioFarmacia") + " nao autenticado"));
                }
                else if (op == "confirmarAutorizacao")
                    corpo = Resposta(op, "ConfirmacaoAutorizacaoDTO",
                        "inAutorizacaoSolicitacao", v("nuAutorizacao"),
                        "statusConfirmacao", "CONFIRMADA",
                        "descMensagemErro", "cupom " + v("nuCupomFiscal") + " sol " + v("coSolicitacaoFarmacia") + " vend " + v("usuarioVendedor"));
                else
                {
                    // Each medicine is the parent of a coCodigoBarra element. For the test data,
                    // MS = 2 × 10.5 + 1 × 3 = 24 and patient = 2 × 1.25 + 1 × 0.5 = 3, giving
                    // "24/3".
                    var meds = req.Descendants("coCodigoBarra").Select(e => e.Parent).ToList();
                    double ms = meds.Sum(m => D(m, "qtAutorizada") * D(m, "vlPrecoSubsidiadoMS"));
                    double pac = meds.Sum(m => D(m, "qtAutorizada") * D(m, "vlPrecoSubsidiadoPaciente"));
                    corpo = Resposta(op, "ConfirmacaoRecebimentoDTO",
                        "codigoRetorno", meds.Count.ToString(),
                        "mensagemRetorno", ms.ToString(CultureInfo.InvariantCulture) + "/" + pac.ToString(CultureInfo.InvariantCulture),
                        "statusRecebimento", v("nuAutorizacao"),
                        "cupomVinculado", "CUPOM " + v("nuCupomFiscal") + ":" + string.Join(",", meds.Select(m => m.Element("coCodigoBarra").Value)));
                }
                // The rpc/encoded envelope carries xsi:type on every value, in the shape of the
                // DATASUS replies.
                var env = new XDocument(new XElement(Soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", Soap), new XAttribute(XNamespace.Xmlns + "tns", Tns),
                    new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                    new XElement(Soap + "Body", new XAttribute(Soap + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"), corpo)));
                byte[] b = Encoding.UTF8.GetBytes(env.ToString());
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(b, 0, b.Length);
                // Closing the response sends it to the client.
                ctx.Response.Close();
            }
        }

        /// <summary>
        /// Numbers are parsed in the invariant culture. A missing element throws, which ends the
        /// listener thread.
        /// </summary>
        static double D(XElement m, string n) { return double.Parse(m.Element(n).Value, CultureInfo.InvariantCulture); }

        /// <summary>
        /// campos holds name/value pairs in order, so it must have an even length. The Return
        /// element has no namespace, unlike the Response wrapper.
        /// </summary>
        static XElement Resposta(string op, string tipo, params string[] campos)
        {
            var ret = new XElement(op + "Return", new XAttribute(Xsi + "type", "tns:" + tipo));
            for (int i = 0; i < campos.Length; i += 2)
                ret.Add(new XElement(campos[i], new XAttribute(Xsi + "type", "xsd:string"), campos[i + 1]));
            return new XElement(Tns + (op + "Response"), ret);
        }

        global::DralaRen.DralaRen Cliente()
        {
            var fp = new global::DralaRen.DralaRen();
            fp.SetaUrlFarmaciaPopular(url);
            return fp;
        }

        static global::DralaRen.Usuario Usuario(string senha)
        {
            return new global::DralaRen.Usuario { usuarioFarmacia = "farm01", senhaFarmacia = senha, usuarioVendedor = "vend7", senhaVendedor = "x" };
        }

        [Fact]
        public void ConfirmarAutorizacao_EnviaSolicitacaoEDevolveRetornoDoServico()
        {
            var sol = new global::DralaRen.Solicitacao { nuAutorizacao = "A123", nuCupomFiscal = "555", coSolicitacaoFarmacia = "S9" };
            var ret = Cliente().ConfirmarAutorizacao(sol, Usuario("s3nha"));
            Assert.Equal("A123", ret.cdCodigo);
            Assert.Equal("CONFIRMADA", ret.statusConfirmacao);
            Assert.Equal("cupom 555 sol S9 vend vend7", ret.descMensagemErro);
        }

        [Fact]
        public void ConfirmarRecebimento_EnviaSoOsMedicamentosAdicionadosAposLimpar()
        {
            var fp = Cliente();
            fp.addmedicamento(new global::DralaRen.Medicamento { coCodigoBarra = "111", qtAutorizada = 9, vlPrecoSubsidiadoMS = 1 });
            // The medicine added before the clear must not reach the service. The return counts 2
            // items and lists only 7891 and 7892.
            fp.clearmedicamento();
            fp.addmedicamento(new global::DralaRen.Medicamento { coCodigoBarra = "7891", qtAutorizada = 2, vlPrecoSubsidiadoMS = 10.5, vlPrecoSubsidiadoPaciente = 1.25 });
            fp.addmedicamento(new global::DralaRen.Medicamento { coCodigoBarra = "7892", qtAutorizada = 1, vlPrecoSubsidiadoMS = 3, vlPrecoSubsidiadoPaciente = 0.5 });
            var ret = fp.confirmarRecebimento(Usuario("s3nha"), new global::DralaRen.Recebimento { nuAutorizacao = "A77", nuCupomFiscal = "900" });
            Assert.Equal("2", ret.codigoRetorno);
            Assert.Equal("24/3", ret.mensagemRetorno);
            Assert.Equal("A77", ret.statusRecebimento);
            Assert.Equal("CUPOM 900:7891,7892", ret.CupomVinculado);
        }

        [Fact]
        public void FalhaDoServico_Retorna999ComAMensagemDoErro()
        {
            var fp = Cliente();
            // Empty requests still reach the service, so the fault comes from the authentication
            // check.
            var aut = fp.ConfirmarAutorizacao(new global::DralaRen.Solicitacao(), Usuario("errada"));
            var rec = fp.confirmarRecebimento(Usuario("errada"), new global::DralaRen.Recebimento());
            Assert.Equal("999", aut.cdCodigo);
            Assert.StartsWith("Erro: Usuario farm01 nao autenticado", aut.descMensagemErro);
            Assert.Equal("999", rec.codigoRetorno);
            Assert.StartsWith("Erro: Usuario farm01 nao autenticado", rec.mensagemRetorno);
        }
    }
}
