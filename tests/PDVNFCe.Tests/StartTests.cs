using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ECNFs;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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

        public StartTests()
        {
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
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
            using (var menu = new mdiMenu())
            {
                // Mostrada, a janela abre o movimento do operador: aqui só se fecha a tela.
                EventHandler fecha = (s, e) => { foreach (Form f in Application.OpenForms.OfType<frmAbrirMovOperador>().ToArray()) f.Close(); };
                Application.Idle += fecha;
                clsObjetos.eStCaixa = enumStCaixa.MovFechado; // nenhum movimento aberto por outro teste
                menu.Show();
                Application.Idle -= fecha;

                Assert.False(menu.IsDisposed);
                Assert.Equal(3, clsObjetos.intNrCaixa);
                Assert.Equal("FILIAL DO TESTE", clsObjetos.Filial.rz_filial);
                Assert.Equal("11222333000181", clsObjetos.Filial.cgc);
                Assert.Equal(17.5, clsObjetos.Filial.aliq_icms);
                Assert.Equal("VOLTE SEMPRE", clsParametros.MSG_FINAL_CUPOM);
                Assert.Equal(250.5, clsParametros.VALOR_MAX_EM_CAIXA);
                Assert.IsType<clsImpSpooler>(clsObjetos.iECNF);
                menu.Close();
            }
        }

        // Sem a seção Impressora (um PDV.xml novo): recusada a impressora e cancelada a pergunta, o programa termina limpo.
        [Fact]
        public void Sem_impressora_o_programa_termina_depois_da_pergunta()
        {
            // O programa lê o PDV.xml da pasta dele, a mesma do teste.
            File.WriteAllText(arqConfig, Regex.Replace(File.ReadAllText(arqConfig), "<Impressora>.*</Impressora>", ""));
            string log = Path.Combine(Environment.CurrentDirectory, "Log", "PDV" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            string antes = File.Exists(log) ? File.ReadAllText(log) : "";
            var inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(Environment.CurrentDirectory, "PDVNFCe.exe") + "\"")
                { UseShellExecute = false, RedirectStandardError = true };
            using (var pdv = Process.Start(inicio))
            {
                var erro = pdv.StandardError.ReadToEndAsync();
                // Os avisos e a configuração do caixa recebem Esc, como o operador que não tem a impressora.
                for (int i = 0; i < 120 && !pdv.WaitForExit(500); i++)
                    Process.Start("xdotool", "key Escape").WaitForExit();
                if (!pdv.HasExited) pdv.Kill();
                pdv.WaitForExit();
                Assert.DoesNotContain("Exception", erro.Result);
                Assert.Equal(0, pdv.ExitCode);
            }
            Assert.Contains("Critica: Não foi possivel iniciar a impressora.", File.ReadAllText(log).Substring(antes.Length));
        }

        public void Dispose()
        {
            File.Delete(arqConfig);
            // Com ele vai o backup que o programa guarda no SQLite; senão a próxima leitura o restaura.
            File.Delete(Path.Combine(Environment.CurrentDirectory, "DadosNFCe", "DadosNFCe.sqlite"));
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
