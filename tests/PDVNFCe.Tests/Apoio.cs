using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using PDVNFCe.Impressoras;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PDVNFCe.Tests
{
    // O que as classes de teste usam igual: o PostgreSQL de teste, uma porta livre, o certificado A1 e as telas.
    internal static class Apoio
    {
        internal static int PortaLivre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        internal static void Executa(string banco, string sql)
        {
            using (var cn = new NpgsqlConnection("Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;Database=" + banco))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        // O primeiro valor da consulta no banco, como texto sem cultura.
        internal static string Consulta(string banco, string sql)
        {
            using (var cn = new NpgsqlConnection("Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;Database=" + banco))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }

        // As conexões do próprio pdv que ficaram no banco são encerradas; as do autovacuum, que WITH (FORCE) não pode
        // encerrar sem ser superusuário, o DROP DATABASE simples encerra sozinho.
        private static void ApagaBase(string banco)
        {
            Executa("postgres", "SELECT pg_terminate_backend(pid) FROM pg_stat_activity WHERE datname = '" + banco + "' AND usename = current_user AND pid <> pg_backend_pid()");
            Executa("postgres", "DROP DATABASE IF EXISTS " + banco);
        }

        // Um banco novo só com 005_PDVNFCe/db/schema.sql; devolve a raiz do repositório.
        internal static string BaseVazia(string banco)
        {
            ApagaBase(banco);
            Executa("postgres", "CREATE DATABASE " + banco);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(banco, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            return dir;
        }

        // Um banco novo com a loja de stubs/db/retaguarda.sql, o certificado de teste e a SEFAZ de stubs/Servidores na porta dada;
        // o diretório de teste passa a ser o corrente, com a impressora ESC/POS gravando em impressora.prn (e o PDV.xml
        // levando a base, se servidorDB). Devolve a raiz do repositório.
        internal static string BaseNFCe(string banco, string dirTeste, int porta, bool servidorDB = false)
        {
            string dir = BaseVazia(banco);
            Executa(banco, File.ReadAllText(Path.Combine(dir, "stubs/db/retaguarda.sql")));
            Directory.CreateDirectory(Path.Combine(dirTeste, "NFCe", "xml"));
            Environment.CurrentDirectory = dirTeste;
            File.WriteAllText(Path.Combine(dirTeste, "NFCe", "WebServices.xml"), "<WebServices><Estado cUF=\"35\" tpAmb=\"2\">" +
                string.Concat(new[] { "NFeAutorizacao", "NFeRetAutorizacao", "NFeConsultaProtocolo", "NFeStatusServico", "NFeRecepcaoEvento", "NFeInutilizacao" }
                    .Select(s => "<" + s + ">http://127.0.0.1:" + porta + "/sefaz/" + s + "4</" + s + ">")) +
                "<NFCeQRCode>http://127.0.0.1:" + porta + "/sefaz/qrcode</NFCeQRCode><NFCeUrlChave>http://127.0.0.1:" + porta + "/sefaz/consulta</NFCeUrlChave></Estado></WebServices>");
            File.WriteAllText(Path.Combine(dirTeste, clsObjetos.strPDVConfig), "<PDV>" + (!servidorDB ? "" : "<ServerDB><Host>" + clsFuncoes.Crypt2("127.0.0.1") +
                "</Host><DataBase>" + clsFuncoes.Crypt2(banco) + "</DataBase><UserName>" + clsFuncoes.Crypt2("pdv") + "</UserName><Password>" + clsFuncoes.Crypt2("pdv") +
                "</Password><Port>" + clsFuncoes.Crypt2("5432") + "</Port></ServerDB>") + "<Impressora><Fabricante>" + (int)enumImpFabricante.Elgin +
                "</Fabricante><PortaImpressora>" + Path.Combine(dirTeste, "impressora.prn") + "</PortaImpressora><VelocidadePorta>9600</VelocidadePorta></Impressora></PDV>");
            using (var cn = new NpgsqlConnection("Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;Database=" + banco))
            using (var cmd = new NpgsqlCommand(
                "INSERT INTO glb_cid VALUES (1, 'SAO PAULO', 'SP', 35, '3550308') ON CONFLICT DO NOTHING;" +
                " INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli, cons_final) VALUES (1, 1, 'CONSUMIDOR FINAL', 1) ON CONFLICT DO NOTHING;" +
                " INSERT INTO pdv_cx_nfce (cd_emp, cd_filial, cd_cx, csc_token, id_token) VALUES (1, 1, 1, 'CSC-TESTE-123', '000001') ON CONFLICT DO NOTHING;" +
                " INSERT INTO pdv_cx_nfce_certificado (cd_filial, arq_certificado, pintoken, serie, id_token, csc_token) VALUES (1, @pfx, 'pdv1234', '01', '000001', 'CSC-TESTE-123')" +
                "   ON CONFLICT (cd_filial) DO UPDATE SET arq_certificado = @pfx, pintoken = 'pdv1234'", cn))
            {
                cmd.Parameters.AddWithValue("pfx", CertificadoTeste(dirTeste));
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            return dir;
        }

        // O fim comum dos testes sobre um banco: o diretório e a cultura de antes, a conexão fechada, o banco e o diretório de teste apagados.
        internal static void FechaBase(string banco, string dirTeste, string dirOriginal, CultureInfo cultura)
        {
            Environment.CurrentDirectory = dirOriginal;
            Thread.CurrentThread.CurrentCulture = cultura;
            clsObjetos.CN.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            ApagaBase(banco);
            try { Directory.Delete(dirTeste, true); } catch (Exception) { }
        }

        // O caixa 1 com TEF dedicado (terminal idTermTef) sobre um banco só com o esquema, a venda 20 de 50,00 em aberto,
        // a pasta de teste como pasta corrente e a impressora gravando em pasta/impressora.prn, que é devolvido.
        internal static string CaixaTef(string banco, string pasta, string idTermTef)
        {
            BaseVazia(banco);
            Executa(banco, "INSERT INTO pdv_cx (cd_emp, cd_filial, cd_cx, id_term_tef) VALUES (1, 1, 1, '" + idTermTef + "');" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, vlr_vd, vlr_liq_vd) VALUES (1, 1, 20, 1, -1, 50, 50)");
            Directory.CreateDirectory(pasta);
            Environment.CurrentDirectory = pasta;
            string impressora = Path.Combine(pasta, "impressora.prn");
            clsComprovantes.ApagaComprovante(true);
            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", banco, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            clsObjetos.iECNF = new clsImpElgin();
            clsObjetos.iECNF.AbrePorta(impressora, enumImpVelocidadePorta.vel9600, false);
            clsParametros.TP_TEF = (int)enumTipoTEFPOS.Dedicado;
            clsParametros.CD_EMP_TEF_SCOPE = 1;
            MovimentoCaixa.sDtMovimento = DateTime.Today.ToString("dd/MM/yyyy");
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            Venda.lngCdVd = 20;
            return impressora;
        }

        // O que a impressora do teste recebeu (ela é fechada antes), no código de página dela.
        internal static string Impresso(string impressora)
        {
            clsObjetos.iECNF.FecharPorta();
            return Encoding.GetEncoding(850).GetString(File.ReadAllBytes(impressora));
        }

        // O fim dos testes de TEF: comprovantes apagados, impressora fechada, sem TEF, e o fim comum dos testes sobre um banco.
        internal static void FechaTef(string banco, string pasta, string dirOriginal, CultureInfo cultura)
        {
            clsComprovantes.ApagaComprovante(true);
            clsObjetos.iECNF.FecharPorta();
            clsObjetos.iTEF = null;
            FechaBase(banco, pasta, dirOriginal, cultura);
        }

        // O caixa 1 da filial 1 sobre o banco de teste, emitindo NFC-e direto à SEFAZ, com a impressora iniciada e o movimento de hoje.
        internal static void AbreCaixaNFCe(string banco)
        {
            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.Emissor = enumTipoEmissor.NFCe;
            clsObjetos.TipoDeEmissorExterno = TipoDeEmissorExterno.DiretoSefaz;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", banco, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            clsParametros.CarregaParametros();
            var filial = new PRC_FILIAL { cd_emp = 1, cd_filial = 1 };
            clsObjetos.CN.getReg(ref filial);
            clsObjetos.Filial = filial;
            new clsImpressora().InicializaImpressora();
            MovimentoCaixa.lngCdUsu = 1;
            MovimentoCaixa.sDtMovimento = DateTime.Today.ToString("dd/MM/yyyy");
        }

        /// <summary>A self-signed A1 certificate of the store (PKCS#12 with algorithms Mono reads), made with openssl.</summary>
        internal static byte[] CertificadoTeste(string dir)
        {
            string chave = Path.Combine(dir, "cert.key"), crt = Path.Combine(dir, "cert.crt"), pfx = Path.Combine(dir, "cert.pfx");
            Openssl("req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN=FARMACIA MODELO LTDA:11222333000181\" -keyout " + chave + " -out " + crt);
            Openssl("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass:pdv1234 -inkey " + chave + " -in " + crt + " -out " + pfx);
            return File.ReadAllBytes(pfx);
        }

        private static void Openssl(string args)
        {
            using (var p = Process.Start(new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true }))
            {
                string erro = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, erro);
            }
        }

        internal static void Tecla(Form tela, Keys tecla)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { new KeyEventArgs(tecla) });
        }

        internal static T Controle<T>(Form tela, string nome) where T : Control
        {
            return (T)tela.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tela);
        }

        // Responde às janelas abertas durante a ação: as de respostas fazem o que o teste manda (as que lá têm null ficam
        // abertas até se fecharem sozinhas), as perguntas recebem Sim, os avisos e as outras telas são fechados; o texto
        // de cada uma fica em janelas.
        internal static void Janelas(Action acao, HashSet<Form> vistas, List<string> janelas, Dictionary<Type, Action<Form>> respostas)
        {
            EventHandler responde = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !vistas.Contains(f)).ToArray())
                {
                    vistas.Add(f);
                    janelas.Add(f.GetType().Name + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f)
                        + string.Join(" / ", Todos(f).Select(c => c.Text).Where(t => t.Length > 0)));
                    if (respostas.TryGetValue(f.GetType(), out Action<Form> resposta) && resposta == null)
                        continue;
                    if (resposta != null)
                        resposta(f);
                    else
                        Todos(f).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.Text.Replace("&", "") == "Yes")?.PerformClick();
                    if (!f.IsDisposed) f.Close();
                }
            };
            Application.Idle += responde;
            try { acao(); }
            finally { Application.Idle -= responde; }
        }

        // A janela ativa que um gerenciador de janelas marcaria (a raiz do Xvfb não tem um): a tela em que o operador digita.
        internal static void Ativa(Form tela)
        {
            IntPtr d = XOpenDisplay(IntPtr.Zero), janela = tela?.Handle ?? IntPtr.Zero;
            XChangeProperty(d, XDefaultRootWindow(d), XInternAtom(d, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, ref janela, 1);
            XCloseDisplay(d);
        }

        // O teclado do operador: cada tecla (xdotool) vai à tela ativa com o caractere que ela digita, como de um teclado de verdade.
        internal static void Teclado(Form tela, params string[] teclas)
        {
            Ativa(tela);
            Application.DoEvents();
            foreach (string tecla in teclas)
            {
                Process.Start("xdotool", tecla).WaitForExit();
                for (int i = 0; i < 50; i++) { Application.DoEvents(); Thread.Sleep(20); }
            }
        }

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr nome);
        [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr d);
        [DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr d, string nome, bool soSeExiste);
        [DllImport("libX11")] private static extern int XChangeProperty(IntPtr d, IntPtr w, IntPtr prop, IntPtr tipo, int formato, int modo, ref IntPtr valor, int n);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr d);

        internal static IEnumerable<Control> Todos(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(f => new[] { f }.Concat(Todos(f)));
        }

        internal static Control Campo(Form tela, string nome)
        {
            return tela.Controls.Find(nome, true)[0];
        }
    }
}
