// Stand-in for the remote servers the PDV talks to (SEFAZ, the central OrcamentoSRV, the Nortadex wsconvenio
// service and the REST APIs): one HttpListener on 127.0.0.1; each service is a class implementing IServico,
// found by reflection and chosen by the longest path prefix. Each service file says what it stands in for.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Servidores
{
    public interface IServico
    {
        /// <summary>Início do caminho atendido, ex.: "/nfserver".</summary>
        string Prefixo { get; }
        void Atender(HttpListenerContext ctx);
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int porta = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (var host = new Hospedeiro(porta, args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                host.Inicia();
                Console.WriteLine("Servidores em http://127.0.0.1:" + porta + "/: " + string.Join(", ", host.Servicos.Select(s => s.Prefixo)));
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }

    public sealed class Hospedeiro : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly IServico[] Servicos;

        public Hospedeiro(int porta, int portaHttps = 0)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            if (portaHttps > 0)
            {
                CertificadoHttps.Prepara(portaHttps);
                _listener.Prefixes.Add("https://127.0.0.1:" + portaHttps + "/");
            }
            Servicos = typeof(Hospedeiro).Assembly.GetTypes()
                .Where(t => typeof(IServico).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                .Select(t => (IServico)Activator.CreateInstance(t))
                .OrderByDescending(s => s.Prefixo.Length).ToArray();
        }

        public void Inicia()
        {
            _listener.Start();
            new Thread(Escuta) { IsBackground = true }.Start();
        }

        private void Escuta()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                new Thread(() => Atende(ctx)) { IsBackground = true }.Start();
            }
        }

        private void Atende(HttpListenerContext ctx)
        {
            string caminho = ctx.Request.Url.AbsolutePath;
            var servico = Servicos.FirstOrDefault(s => caminho.StartsWith(s.Prefixo, StringComparison.OrdinalIgnoreCase));
            try
            {
                if (servico == null)
                    Http.Responde(ctx, 404, "text/plain", "Nenhum serviço em " + caminho);
                else
                    servico.Atender(ctx);
            }
            catch (Exception ex)
            {
                try { Http.Responde(ctx, 500, "text/plain", ex.Message); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
        }
    }

    public static class Http
    {
        public static string Corpo(HttpListenerContext ctx)
        {
            using (var sr = new StreamReader(ctx.Request.InputStream, ctx.Request.ContentEncoding ?? Encoding.UTF8))
                return sr.ReadToEnd();
        }

        public static void Responde(HttpListenerContext ctx, int status, string contentType, string corpo)
        {
            byte[] dados = Encoding.UTF8.GetBytes(corpo ?? "");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType + "; charset=utf-8";
            ctx.Response.ContentLength64 = dados.Length;
            ctx.Response.OutputStream.Write(dados, 0, dados.Length);
            ctx.Response.OutputStream.Close();
        }
    }
}
