using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using zalneLio;

namespace PDVNFCe.Tests
{
    // zalneLio (001) talks to the recharge service by form POST and reads its <cellcard> XML answer; the service is
    // played here by an HttpListener on 127.0.0.1 that builds its answer from the posted fields.
    public class ZalneLioTests : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<Dictionary<string, string>> pedidos = new List<Dictionary<string, string>>();
        readonly string url;

        public ZalneLioTests()
        {
            // Port 0 lets the OS choose a free port; the listener is stopped so HttpListener can
            // bind the same port.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/recarga/";
            tcp.Stop();
            listener.Prefixes.Add(url);
            listener.Start();
            // Background thread, so the loop does not keep the test process alive.
            new Thread(Atende) { IsBackground = true }.Start();
            // pt-BR lets "15,50" parse; the service must still receive "15.50".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // The instance is not kept; the tests call through Variaveis.IRecargaRV. The password
            // must match the one the listener checks.
            new clsIRecargaCel("usu", "L01", "T1", "s3nha", "SP", "11", false, "", "", "", "", url, url, "2", "");
        }

        /// <summary>
        /// Closing makes GetContext throw, which ends Atende.
        /// </summary>
        public void Dispose() { listener.Close(); }

        void Atende()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                // Values are not URL-decoded; a key without '=' maps to "" and a repeated key
                // keeps its first value.
                var f = new StreamReader(ctx.Request.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                    .GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.First().ElementAtOrDefault(1) ?? "");
                lock (pedidos) pedidos.Add(f);
                string x;
                // A wrong password or phone "000" yields error 12, which the client reports as
                // "12-Recusado".
                if (f["senha_primaria"] != "s3nha" || f["fone"] == "000")
                    x = "<erro><codigo>12</codigo><mensagem>Recusado</mensagem></erro>";
                else if (f["codigo_transacao"] == "1")
                    x = "<operadoras><qtdOperadoras>2</qtdOperadoras><operadora><codigoOperadora>10</codigoOperadora><nomeOperadora>Vivo</nomeOperadora>"
                      + "<produtos><qtdProdutos>2</qtdProdutos>" + Prod("V10", "10.00", "ONLINE") + Prod("V20", "20.50", "PIN") + "</produtos></operadora>"
                      + "<operadora><codigoOperadora>20</codigoOperadora><nomeOperadora>Claro</nomeOperadora></operadora></operadoras>";
                else if (f["codigo_transacao"] == "7")
                    x = "<codigoTransacao>7</codigoTransacao><codigo>" + f["compra"] + "</codigo><cod_online>A1</cod_online><cod_retorno>" + f["cod_retorno"] + "</cod_retorno>";
                else
                    x = "<codigo>" + f["compra"] + "</codigo><cod_online>ON" + f["codigo_transacao"] + "</cod_online><produto>" + f["produto"] + "</produto><preco>" + f["valor"]
                      + "</preco><face>" + f["valor"] + "</face><vencimento>2030-01-01</vencimento><pin>PIN" + f["fone"] + "</pin><lote>L9</lote><serie>S9</serie><nsu>NSU" + f["fone"]
                      + "</nsu><mensagem>OK</mensagem><dataRV>2024-05-01</dataRV>";
                // Every answer is wrapped in the <cellcard> root the client reads.
                byte[] b = Encoding.UTF8.GetBytes("<cellcard>" + x + "</cellcard>");
                ctx.Response.OutputStream.Write(b, 0, b.Length);
                ctx.Response.Close();
            }
        }

        static string Prod(string cd, string preco, string modelo) =>
            "<produto><codigoProduto>" + cd + "</codigoProduto><nomeProduto>Vivo " + cd + "</nomeProduto><precovendaProduto>" + preco + "</precovendaProduto><modeloRecarga>" + modelo
            + "</modeloRecarga><valorMinimoProduto>0</valorMinimoProduto><valorMaximoProduto>0</valorMaximoProduto><valorIncrementoProduto>0</valorIncrementoProduto><precoVariavelProduto>0</precoVariavelProduto></produto>";

        [Fact]
        public void CargaDeOperadorasLeOperadorasEProdutos()
        {
            // Sized 1 although two entries come back; the calls replace the arrays through ref.
            var ops = new clsInterfaceRV.stdOperadoras[1];
            string msg = "";
            Assert.True(Variaveis.IRecargaRV.IniciaCargaOperadoras(ref ops, ref msg, 0));
            // Operators are listed as code-name pairs separated by ';'.
            Assert.Equal("10-Vivo;20-Claro", msg);
            Assert.Equal("1", pedidos.Single()["codigo_transacao"]);
            var prods = new clsInterfaceRV.stdProdutos[1];
            Assert.True(Variaveis.IRecargaRV.CapturaProdutosOperadora("10", ref prods));
            Assert.Equal(new[] { 10.0, 20.5 }, prods.Select(p => p.dblVlPrecoVenda));
            // V10 is ONLINE and V20 is PIN, so both flags end up set.
            Assert.True(Variaveis.booOperadoraPossuiRecargaPIN && Variaveis.booOperadoraPossuiRecargaON);
        }

        [Theory]
        [InlineData("PIN", "119", true, "3", "PIN119", "L9")]
        [InlineData("online", "119", true, "5", "NSU119", null)]
        [InlineData("ONLINE", "000", false, "5", null, null)]
        public void SolicitaRecargaEnviaModeloELeRetorno(string modelo, string fone, bool ok, string transacao, string nsu, string lote)
        {
            var ret = default(Variaveis.stdRecarga);
            Assert.Equal(ok, Variaveis.IRecargaRV.SolicitaRecargaCelular("000123", "20240501", "15,50", "11", fone, "V10", modelo, ref ret));
            var f = pedidos.Single();
            Assert.Equal(new[] { transacao, "15.50", "L01", "T1" }, new[] { f["codigo_transacao"], f["valor"], f["loja_primaria"], f["id_terminal"] });
            Assert.Equal(nsu, ret.strNsu);
            Assert.Equal(lote, ret.strLote);
            Assert.Equal(ok ? "OK" : "12-Recusado", ret.strMsgRetorno);
        }

        [Fact]
        public void FinalizaRecargaConfirmaCompra()
        {
            string msg = "";
            // Finalizing posts transaction 7 with the return code 2 and the purchase code.
            Assert.True(Variaveis.IRecargaRV.EnviaFinalizaRecarga(2, "000123", ref msg));
            var f = pedidos.Single();
            Assert.Equal(new[] { "7", "2", "000123" }, new[] { f["codigo_transacao"], f["cod_retorno"], f["compra"] });
        }

        [Fact]
        public void ChaveInvalidaRecusaSemChamarServico()
        {
            var cel = new clsIRecargaCel { strKey = "CHAVE-INVALIDA" };
            int avisos = 0;
            // Unlike Avisos, this closes every open form; any form shown at all proves the key was
            // refused.
            EventHandler fecha = (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) { avisos++; f.Close(); } };
            Application.Idle += fecha;
            string msg = "";
            try { Assert.False(cel.IniciaCargaOperadora(ref msg, 0)); }
            finally { Application.Idle -= fecha; }
            Assert.True(avisos > 0);
            // The key is rejected before anything is posted.
            Assert.Empty(pedidos);
        }
    }
}
