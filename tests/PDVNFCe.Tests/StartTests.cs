using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ECNFs;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class StartTests : IDisposable
    {
        private const string Base = "pdvnfce_test_start";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly string arqConfig = Path.Combine(Environment.CurrentDirectory, clsObjetos.strPDVConfig);
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;

        public StartTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // Two filiais with different data show that startup loads filial 2 from PDV.xml, not
            // the first row.
            Executa(Base, "INSERT INTO prc_filial (cd_emp, cd_filial, rz_filial, cgc, aliq_icms) VALUES" +
                " (1, 1, 'OUTRA FILIAL', '11111111000191', 0), (1, 2, 'FILIAL DO TESTE', '11222333000181', 17.5);" +
                " INSERT INTO pdv_parametro VALUES (1, 0, 'MSG_FINAL_CUPOM', 'VOLTE SEMPRE')," +
                " (1, 0, 'VALOR_MAX_EM_CAIXA', '100'), (1, 2, 'VALOR_MAX_EM_CAIXA', '250.50'), (1, 0, 'TP_TEF', '0')");

            File.WriteAllText(arqConfig, "<PDV><ServerDB>" + Tag("Host", "127.0.0.1") + Tag("DataBase", Base) +
                Tag("UserName", "pdv") + Tag("Password", "pdv") + Tag("Port", "5432") + "</ServerDB>" +
                "<Impressora><Fabricante>8</Fabricante><PortaImpressora>PDV</PortaImpressora>" +
                "<VelocidadePorta>9600</VelocidadePorta><ECFNaoDisp>1</ECFNaoDisp></Impressora>" +
                "<ParametrosCaixa><Empresa>1</Empresa><Filial>2</Filial><Caixa>3</Caixa></ParametrosCaixa></PDV>");
        }

        [Fact]
        public void Inicio_abre_a_base_e_carrega_filial_caixa_e_parametros()
        {
            Inicia(() =>
            {
                Assert.Equal(3, clsObjetos.intNrCaixa);
                Assert.Equal("FILIAL DO TESTE", clsObjetos.Filial.rz_filial);
                Assert.Equal("11222333000181", clsObjetos.Filial.cgc);
                Assert.Equal(17.5, clsObjetos.Filial.aliq_icms);
                Assert.Equal("VOLTE SEMPRE", clsParametros.MSG_FINAL_CUPOM);
                Assert.Equal(250.5, clsParametros.VALOR_MAX_EM_CAIXA);
                // With the printer section written in the constructor, startup builds
                // clsImpSpooler as the fiscal printer.
                Assert.IsType<clsImpSpooler>(clsObjetos.iECNF);
            });
        }

        // A tela de abertura do movimento mostra a versão do executável e o IP da máquina ("Vr: - IP:").
        [Fact]
        public void Tela_de_abertura_mostra_a_versao_e_o_ip_do_caixa()
        {
            string rotulo = null;
            Inicia(() => { }, f => rotulo = Campo(f, "lblVersao").Text);

            Assert.Matches(@"^Vr: 1\.0\.0\.0 - IP:\d+\.\d+\.\d+\.\d+$", rotulo);
        }

        // O caixa 3 tem gaveta (pdv_cx.util_gav): a tela da tecla G manda à impressora o comando da gaveta (ESC p).
        [Fact]
        public void Caixa_com_gaveta_abre_a_gaveta_pela_tecla_G()
        {
            // The printer port is a plain file, so the bytes sent can be read back; a file from an
            // earlier run is removed first.
            string impressora = Path.Combine(Environment.CurrentDirectory, "gaveta_teste.prn");
            File.Delete(impressora);
            // The caixa 3 row has util_gav 1, and user 1 is put in a group with td_priv 1, the
            // user that runs the drawer window below.
            Executa(Base, "INSERT INTO pdv_cx (cd_cx, cd_emp, cd_filial, nm_term, util_gav, emissor) VALUES (3, 1, 2, 'CAIXA 03', 1, 0);" +
                " INSERT INTO glb_grp_usu (cd_grp, nm_grp, td_priv) VALUES (1, 'ADMINISTRADORES', 1); INSERT INTO glb_usu_grp (cd_usu, cd_grp) VALUES (1, 1)");
            // The config now names the Elgin maker and the file as the port, with ECFNaoDisp set
            // to 0.
            File.WriteAllText(arqConfig, File.ReadAllText(arqConfig).Replace("<Fabricante>8</Fabricante><PortaImpressora>PDV</PortaImpressora>",
                "<Fabricante>" + (int)enumImpFabricante.Elgin + "</Fabricante><PortaImpressora>" + impressora + "</PortaImpressora>").Replace("<ECFNaoDisp>1", "<ECFNaoDisp>0"));

            Inicia(() =>
            {
                MovimentoCaixa.lngCdUsu = 1;
                using (var gaveta = new frmAbrirGaveta())
                {
                    gaveta.Show();
                    Tecla(gaveta, Keys.F2);
                }
                // The port is closed before the file is read.
                clsObjetos.iECNF.FecharPorta();
            });

            // The file is read with code page 850; the control bytes are the same in any encoding.
            string impresso = File.ReadAllText(impressora, Encoding.GetEncoding(850));
            File.Delete(impressora);
            Assert.Contains("\u001bp\u0000", impresso);
        }

        // Ctrl+F10 (NCC) numa sessão nova, sem a tela de faturas antes: o início já criou o cliente do servidor central.
        [Fact]
        public void Pagamento_com_NCC_consulta_o_servidor_central_numa_sessao_nova()
        {
            PbmTests.ConfiguracaoDoProcesso(); // a chamada WCF do Mono não espera o contexto das telas desta thread
            int porta = PortaLivre();
            // Sale 30 is open (st_vd -1) on caixa 3, and NCC 40 is worth 10 with sts_ncc 2 on the
            // central server's base.
            Executa(Base, "INSERT INTO prc_filial_srv_orc (cd_emp, cd_filial, cd_srv, srv, offline, tp_conexao) VALUES (1, 2, 1, '127.0.0.1:" + porta + "', 0, 0);" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, dt_vd, vlr_vd, vlr_liq_vd) VALUES (1, 2, 30, 3, -1, current_date, 30, 30);" +
                " INSERT INTO pdv_vd_dev_ncc (cd_ctr_ncc, cd_emp, cd_filial, vlr_ncc, sts_ncc) VALUES (40, 1, 2, 10, 2)");
            var janelas = new List<string>();
            // The central server stub writes to this test's database.
            Servidores.OrcamentoSRV.Banco = Servidor + "Database=" + Base;
            using (var central = new Servidores.Hospedeiro(porta))
            {
                central.Inicia();
                Inicia(() =>
                {
                    Venda.lngCdVd = 30;
                    MovimentoCaixa.sDtMovimento = DateTime.Today.ToString("dd/MM/yyyy");
                    using (var ncc = new frmRecbtoNCC(30))
                    {
                        ncc.Show();
                        Campo(ncc, "txtCodNCC").Text = "40";
                        // Every window already open is left alone, so only dialogs raised by the
                        // NCC confirmation are recorded, and none are expected.
                        Janelas(ncc.Confirma, new HashSet<Form>(Application.OpenForms.Cast<Form>()), janelas, new Dictionary<Type, Action<Form>>());
                    }
                });
            }

            Assert.Empty(janelas);
            // Numeric columns come back with four decimals and are formatted invariant (see
            // Consulta); using the NCC sets sts_ncc from 2 to 0.
            Assert.Equal("10.0000 0", Consulta("SELECT concat_ws(' ', n.vlr_ncc, d.sts_ncc) FROM pdv_vd_ncc n JOIN pdv_vd_dev_ncc d USING (cd_ctr_ncc)"));
        }

        // OpenCashBack ligado pela linha de pdv_parametro: o cliente da API entra no substituto com o login da loja.
        [Fact]
        public void OpenCashBack_ligado_pelo_parametro_consulta_a_carteira_no_servico()
        {
            int porta = PortaLivre();
            Executa(Base, "INSERT INTO pdv_parametro VALUES (1, 0, 'OPENCASHBACK_HABILITADO', '1'), (1, 0, 'OPENCASHBACK_URL', 'http://127.0.0.1:" + porta + "/opencashback')," +
                " (1, 0, 'OPENCASHBACK_EMAIL', 'pdv@farmaciamodelo.com.br'), (1, 0, 'OPENCASHBACK_SENHA', 'ock123')");
            PDVNFCe.OpenCashBack.Wallet carteira = null;
            using (var servidores = new Servidores.Hospedeiro(porta))
            {
                servidores.Inicia();
                // The check runs inside Inicia, because the OpenCashBack settings are only loaded
                // when the PDV starts.
                Inicia(() => carteira = PDVNFCe.OpenCashBack.OpenCashBackApi.VerificaCadastroOpenCashBack("12345678909"));
            }

            Assert.True(clsObjetos.openCashBackHabilitado);
            // The stub returns a balance of 1500 for this customer.
            Assert.Equal(1500, carteira.Balance);
        }

        // Mostra a janela principal como o programa (o início roda no Load), fecha a tela de abertura do movimento
        // que ela abre e roda a ação com o PDV iniciado.
        private static void Inicia(Action iniciado, Action<frmAbrirMovOperador> naAbertura = null)
        {
            using (var menu = new mdiMenu())
            {
                // The opening window is shown during Load, so it has to be closed from Idle for
                // menu.Show to return.
                EventHandler fecha = (s, e) =>
                {
                    foreach (var f in Application.OpenForms.OfType<frmAbrirMovOperador>().ToArray())
                    {
                        naAbertura?.Invoke(f);
                        f.Close();
                    }
                };
                Application.Idle += fecha;
                clsObjetos.eStCaixa = enumStCaixa.MovFechado; // nenhum movimento aberto por outro teste
                menu.Show();
                Application.Idle -= fecha;

                // A startup that fails closes the main window, which shows up here as IsDisposed.
                Assert.False(menu.IsDisposed);
                iniciado();
                menu.Close();
            }
        }

        // Sem a seção Impressora (um PDV.xml novo): recusada a impressora e cancelada a pergunta, o programa termina limpo.
        [Fact]
        public void Sem_impressora_o_programa_termina_depois_da_pergunta()
        {
            // O programa lê o PDV.xml da pasta dele, a mesma do teste.
            File.WriteAllText(arqConfig, Regex.Replace(File.ReadAllText(arqConfig), "<Impressora>.*</Impressora>", ""));
            // Logs are kept per day; the earlier content is saved so only lines from this run are
            // checked.
            string log = Path.Combine(Environment.CurrentDirectory, "Log", "PDV" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            string antes = File.Exists(log) ? File.ReadAllText(log) : "";
            // The executable runs as its own process under mono, because a startup without a
            // printer ends the program.
            var inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(Environment.CurrentDirectory, "PDVNFCe.exe") + "\"")
                { UseShellExecute = false, RedirectStandardError = true };
            using (var pdv = Process.Start(inicio))
            {
                // stderr is read asynchronously, so a full pipe cannot stall the process while the
                // loop waits for it to exit.
                var erro = pdv.StandardError.ReadToEndAsync();
                // Os avisos e a configuração do caixa recebem Esc, como o operador que não tem a impressora.
                for (int i = 0; i < 120 && !pdv.WaitForExit(500); i++)
                    Process.Start("xdotool", "key Escape").WaitForExit();
                // The loop waits up to 120 × 500 ms, about 60 seconds, pressing Escape after each
                // wait; a process still running then is killed and fails the exit-code check.
                if (!pdv.HasExited) pdv.Kill();
                pdv.WaitForExit();
                Assert.DoesNotContain("Exception", erro.Result);
                Assert.Equal(0, pdv.ExitCode);
            }
            Assert.Contains("Critica: Não foi possivel iniciar a impressora.", File.ReadAllText(log).Substring(antes.Length));
        }

        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                // The invariant culture keeps the decimal point in numbers, even though the thread
                // runs in pt-BR.
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            File.Delete(arqConfig);
            // Com ele vai o backup que o programa guarda no SQLite; senão a próxima leitura o restaura.
            File.Delete(Path.Combine(Environment.CurrentDirectory, "DadosNFCe", "DadosNFCe.sqlite"));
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
    }
}
