using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Integracoes.LicenseServer;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Integracoes.LicenseServer.LicenseServer;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class SessaoTests : IDisposable
    {
        private const string Base = "pdvnfce_test_sessao";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly string arqConfig = Path.Combine(Environment.CurrentDirectory, clsObjetos.strPDVConfig);
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// The local servers are hosted on a free port, and the license URL written below points to
        /// it.
        /// </summary>
        private readonly int porta = PortaLivre();

        public SessaoTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // The database is dropped and recreated for every test, so rows from a test that
            // stopped halfway do not carry over.
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The schema is found by climbing from the output folder; at the root,
            // GetDirectoryName returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // The password is stored as Crypt produces it, so logging in with "1234" only matches
            // if the program applies the same function.
            Executa(Base, "INSERT INTO prc_filial (cd_emp, cd_filial, rz_filial, cgc) VALUES (1, 1, 'FILIAL', '11222333000181');" +
                " INSERT INTO glb_usu (cd_usu, nm_usu, senha, sit) VALUES (2, 'CAIXA', '" + clsFuncoes.Crypt("1234") + "', 0);" +
                " INSERT INTO glb_usu_filial VALUES (2, 1); INSERT INTO fp_func (cd_emp, cd_fun, nm_fun, pri_nm) VALUES (1, 2, 'MARIA DO CAIXA', 'MARIA');" +
                " INSERT INTO glb_grp_usu VALUES (2, 'CAIXAS', 0); INSERT INTO glb_usu_grp VALUES (2, 2); INSERT INTO glb_grp_usu_autr VALUES (2, 1, 1);" +
                " INSERT INTO pdv_parametro VALUES (1, 0, 'URL_API_REST_NFSERVER', 'http://127.0.0.1:" + porta + "/nfserver'), (1, 0, 'TP_TEF', '0')");

            // Every connection value goes through Crypt2 (see Tag), because the program reads
            // PDV.xml in that form.
            File.WriteAllText(arqConfig, "<PDV><ServerDB>" + Tag("Host", "127.0.0.1") + Tag("DataBase", Base) +
                Tag("UserName", "pdv") + Tag("Password", "pdv") + Tag("Port", "5432") + "</ServerDB>" +
                "<Impressora><Fabricante>8</Fabricante><PortaImpressora>PDV</PortaImpressora>" +
                "<VelocidadePorta>9600</VelocidadePorta><ECFNaoDisp>1</ECFNaoDisp></Impressora>" +
                "<ParametrosCaixa><Empresa>1</Empresa><Filial>1</Filial><Caixa>1</Caixa></ParametrosCaixa></PDV>");
            // eStCaixa is static, and a test that ran earlier can leave the till open, which would
            // change what startup shows.
            clsObjetos.eStCaixa = enumStCaixa.MovFechado;
        }

        [Theory]
        [InlineData("1234", 1, "")]
        [InlineData("9999", 0, "Senha não confere!")]
        public void Inicio_abre_a_sessao_do_operador_e_mostra_a_licenca_recusada(string senha, int sessoes, string aviso)
        {
            var telas = new List<string>();
            using (var h = new Servidores.Hospedeiro(porta))
            using (var menu = new mdiMenu())
            {
                h.Inicia();
                // Idle fires many times: pedido makes sure the login is filled in only once, and
                // confirmou ignores the login window until Confirma has run.
                bool pedido = false, confirmou = false;
                Responde(() => menu.Show(), f =>
                {
                    if (f is frmAbrirMovOperador && !pedido)
                    {
                        pedido = true;
                        f.Controls.Find("txtCdOperador", true)[0].Text = "000002";
                        f.Controls.Find("txtSenha", true)[0].Text = senha;
                        // BeginInvoke runs Confirma after this Idle handler returns, not nested
                        // inside it.
                        f.BeginInvoke(new Action(() => { ((frmAbrirMovOperador)f).Confirma(); confirmou = true; }));
                        return;
                    }
                    if (f is frmAbrirMovOperador && !confirmou) return;
                    // The license window is recorded by its title, a message box by its text, and
                    // any other window by its type name (see Texto).
                    telas.Add(f is frmLicenseServer ? f.Controls.Find("lblTitulo", true)[0].Text : Texto(f));
                    f.Close();
                });
                menu.Close();
            }

            Assert.Equal(sessoes, Consulta("SELECT count(*) FROM pdv_mov_diario_operador WHERE cd_oper = 2 AND st_mov = 0 AND dt_mov = current_date"));
            // The till movement (tp_mov -1) is opened by startup whatever the password, so it is
            // there in both cases.
            Assert.Equal(1, Consulta("SELECT count(*) FROM pdv_mov_cx WHERE tp_mov = -1 AND dt_mov = current_date"));
            Assert.Equal(sessoes == 1 ? enumStCaixa.MovAberto : enumStCaixa.MovFechado, clsObjetos.eStCaixa);
            // A wrong password shows the message and then the login window again; a correct one
            // reaches the blocked license.
            Assert.Equal(sessoes == 1 ? new[] { "LICENÇA BLOQUEADA" } : new[] { aviso, "frmAbrirMovOperador" }, telas);
            if (sessoes == 1)
            {
                Assert.Equal(2, MovimentoCaixa.lngCdUsu);
                Assert.Equal(enumStatusLicenseServer.Bloqueio_Total, clsObjetos.LicenseServer.Status);
            }
        }

        // Leitor Nitgen: o dedo no leitor é a primeira linha de digital.txt; a digital do operador foi cadastrada pelo Cadastrar.
        [Theory]
        [InlineData("indicador direito da Maria", 1, "LICENÇA BLOQUEADA")]
        [InlineData("polegar de outra pessoa", 0, "Digital não confere.")]
        public void Operador_cadastrado_abre_a_sessao_pela_digital(string dedo, int sessoes, string tela)
        {
            // Cadastrar reads the finger from digital.txt, so the operator's own finger has to be
            // in the file while the template is made.
            File.WriteAllText("digital.txt", "indicador direito da Maria\n");
            Executa(Base, "INSERT INTO pdv_parametro VALUES (1, 0, 'VALIDAR_USUARIO_POR_BIOMETRIA', 'S'); UPDATE glb_usu SET biometria = '" + new Nitgen.Dll.Biometria().Cadastrar() + "'");
            // The file is then rewritten with the finger this case presents at login.
            File.WriteAllText("digital.txt", dedo + "\n");
            var telas = new List<string>();
            try
            {
                using (var h = new Servidores.Hospedeiro(porta))
                using (var menu = new mdiMenu())
                {
                    h.Inicia();
                    bool pedido = false;
                    Responde(() => menu.Show(), f =>
                    {
                        if (f is frmAbrirMovOperador && !pedido)
                        {
                            pedido = true;
                            f.BeginInvoke(new Action(() => ((frmAbrirMovOperador)f).Confirma()));
                        }
                        else if (f is FrmBiometria && f.Tag == null)
                        {
                            // Tag marks the biometric window as handled, so a later Idle does not
                            // call Confirma on it again.
                            f.Tag = f;
                            ((FrmBiometria)f).Confirma();
                            // A match closes the window; only one still open holds a refusal
                            // message to record.
                            if (!f.IsDisposed && f.Visible) { telas.Add(Campo(f, "lblMsg").Text); f.Close(); }
                        }
                        else if (!(f is frmAbrirMovOperador) && !(f is FrmBiometria))
                        {
                            telas.Add(f is frmLicenseServer ? Campo(f, "lblTitulo").Text : Texto(f));
                            f.Close();
                        }
                    });
                    menu.Close();
                }
            }
            finally { File.Delete("digital.txt"); }

            Assert.Equal(sessoes, Consulta("SELECT count(*) FROM pdv_mov_diario_operador WHERE cd_oper = 2 AND st_mov = 0 AND dt_mov = current_date"));
            Assert.Equal(tela, telas.First());
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(2, false)]
        public void Servidor_de_licenca_recusa_e_nao_desbloqueia(long usuario, bool admin)
        {
            // -1 stores no earlier failure date.
            PreparaLicenca("http://127.0.0.1:" + porta + "/nfserver", -1);
            MovimentoCaixa.lngCdUsu = usuario;
            var avisos = new List<string>();
            using (var h = new Servidores.Hospedeiro(porta))
            {
                h.Inicia();
                var licenca = new LicenseServer();
                clsObjetos.LicenseServer = licenca.ConsultarDados();
                licenca.ValidarErro();

                Assert.Equal(enumStatusLicenseServer.Bloqueio_Total, clsObjetos.LicenseServer.Status);
                Assert.Equal(admin, clsObjetos.LicenseServer.AdminUsuario);
                Assert.Contains("11.222.333/0001-81", clsObjetos.LicenseServer.Mensagem);
                // The unlock attempt fails, and its message box is recorded and closed so the call
                // can return.
                Responde(() => Assert.False(licenca.RealizarDesbloqueioConfianca()), f => { avisos.Add(Texto(f)); f.Close(); });
            }
            Assert.Equal(enumStatusLicenseServer.Bloqueio_Total, clsObjetos.LicenseServer.Status);
            Assert.StartsWith("Não foi possível realizar Desbloqueio de Confiança.", avisos.Single());
        }

        [Theory]
        [InlineData(-1, enumStatusLicenseServer.LiberadoComErro)]
        [InlineData(30, enumStatusLicenseServer.LiberadoComErro)]
        [InlineData(31, enumStatusLicenseServer.Bloqueio_Total)]
        public void Servidor_fora_do_ar_libera_com_erro_ate_30_dias_da_primeira_falha(int diasDaFalha, enumStatusLicenseServer status)
        {
            // Nothing listens on a fresh free port, so the license query fails and reports
            // ErroSrvTelevendas.
            PreparaLicenca("http://127.0.0.1:" + PortaLivre() + "/nfserver", diasDaFalha);
            MovimentoCaixa.lngCdUsu = 2;

            var licenca = new LicenseServer();
            clsObjetos.LicenseServer = licenca.ConsultarDados();
            Assert.Equal(enumStatusLicenseServer.ErroSrvTelevendas, clsObjetos.LicenseServer.Status);
            // With the first failure 30 days ago the till is released with an error; at 31 days it
            // is blocked.
            licenca.ValidarErro();

            Assert.Equal(status, clsObjetos.LicenseServer.Status);
            // With no stored failure (-1), today is recorded as the first failure: Math.Max(-1, 0)
            // gives 0, so the stored date is today.
            Assert.Equal(DateTime.Today.AddDays(-Math.Max(diasDaFalha, 0)).ToString("dd/MM/yyyy"), ConexaoSqLite.GetLicenseServerErro());
        }

        // O arquivo que ConexaoSqLite fixou na primeira vez que foi usada (a pasta corrente de então).
        private static string ArquivoSqLite => (string)typeof(ConexaoSqLite).GetField("nomePasta", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        private static void PreparaLicenca(string url, int diasDaFalha)
        {
            clsParametros.URL_API_REST_NFSERVER = url;
            clsObjetos.Filial = new PRC_FILIAL { cgc = "11.222.333/0001-81" };
            ConexaoSqLite.CriarBancoSQLite();
            ConexaoSqLite.CriarTabelaSQlite();
            ConexaoSqLite.DeleteLicenseServer();
            if (diasDaFalha < 0) return;
            // The failure date is written straight into the file ConexaoSqLite uses, in the
            // dd/MM/yyyy form it reads back.
            using (var cn = new SQLiteConnection("Data Source=" + ArquivoSqLite + "; Version=3;"))
            using (var cmd = new SQLiteCommand("INSERT INTO PDV_LS_SV (id, value_ls) VALUES (1, @data)", cn))
            {
                cn.Open();
                cmd.Parameters.AddWithValue("@data", DateTime.Today.AddDays(-diasDaFalha).ToString("dd/MM/yyyy"));
                cmd.ExecuteNonQuery();
            }
        }

        private static string Texto(Form f)
        {
            FieldInfo campo = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return campo != null ? (string)campo.GetValue(f) : f.GetType().Name;
        }

        /// <summary>Runs acao and hands every window other than the main one to responde while it waits.</summary>
        private static void Responde(Action acao, Action<Form> responde)
        {
            EventHandler ocioso = (s, e) =>
            {
                // ToArray takes a copy of the list, because the handler closes forms and OpenForms
                // would change during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is mdiMenu) && f.Visible).ToArray())
                    responde(f);
            };
            Application.Idle += ocioso;
            // The handler is removed in finally, so a failing test does not leave it answering
            // windows in later tests.
            try { acao(); }
            finally { Application.Idle -= ocioso; }
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            // These are static values, and later classes would otherwise inherit this test's
            // license URL.
            clsParametros.URL_API_REST_NFSERVER = "";
            ConexaoSqLite.DeleteLicenseServer();
            File.Delete(arqConfig);
            // Com ele vai o backup que o programa guarda no SQLite; senão a próxima leitura o restaura.
            File.Delete(ArquivoSqLite);
            // The connection and pooled connections are closed first, because PostgreSQL refuses
            // to drop a database that still has connections.
            clsObjetos.CN?.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }

        private static string Tag(string nome, string valor)
        {
            return "<" + nome + ">" + clsFuncoes.Crypt2(valor) + "</" + nome + ">";
        }

        private static int Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                // count(*) returns bigint, so it is converted to the int the tests compare.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}
