using Npgsql;
using PDVNFCe.ClassesBD;
using PDVNFCe.ConcentradorPBM.NovoConcentradorPBM;
using PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    /// <summary>
    /// Each test rebuilds the database from schema.sql and seeds open sale 20 (st_vd -1) with two
    /// items. It also sets the static clsObjetos connection and company, branch and register codes.
    /// Dispose puts the culture and the PBM list back and drops the database.
    /// </summary>
    public class FrmVendasTests : IDisposable
    {
        private const string Base = "pdvnfce_test_frm_vendas";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;

        public FrmVendasTests()
        {
            // The label assertions expect pt-BR formatting, such as "15,00" with a comma decimal.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // Dropping first lets CREATE succeed when an aborted run left the database behind.
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // This walks up from the output folder until the schema is found. If it never is,
            // GetDirectoryName reaches null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // Seed totals: vlr_vd 16 = 11 + 5, vlr_desc 1 is item 1's discount, and vlr_liq_vd 15
            // = 10 + 5. Only item 1 (product 100) has a verba discount percentage.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, vlr_vd, vlr_desc, vlr_liq_vd) VALUES (1, 1, 20, 1, -1, 16, 1, 15);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, perc_desc_verba, vlr_frete_rat, ds_prod_vd) VALUES" +
                " (1, 1, 20, 1, 100, 1, 1, 11, 11, 1, 10, 5, 0, 'DIPIRONA'), (1, 1, 20, 2, 200, 1, 1, 5, 5, 0, 5, 0, 0, 'GAZE')");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.Emissor = enumTipoEmissor.MFE;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            // Venda.lngCdVd is static, and IntegracoesTests sets it to 20, so it is cleared here
            // before each test.
            Venda.lngCdVd = 0;
        }

        [Fact]
        public void Tela_de_venda_recupera_a_venda_em_andamento_na_grade()
        {
            using (var tela = new frmVendas())
            {
                // Recovering the open sale must raise exactly one extra window, which Avisos
                // counts and closes.
                int avisos = Avisos(tela.Show);

                Assert.Equal(1, avisos);
                Assert.Equal(2, Controle<DataGridView>(tela, "grvProdutos").Rows.Count);
                Assert.Equal("20", Controle<Label>(tela, "lblNrVenda").Text);
                // The total shown is vlr_liq_vd (15), not vlr_vd (16).
                Assert.Equal("15,00", Controle<Label>(tela, "lblTotVenda").Text);
                Assert.Equal("1,00", Controle<Label>(tela, "lblValorTotalDescontos").Text);
            }
        }

        /// <summary>
        /// Product 100 carries perc_desc_verba 5, product 200 carries 0, and product 300 is not in
        /// the sale.
        /// </summary>
        [Theory]
        [InlineData(100, true)]
        [InlineData(200, false)]
        [InlineData(300, false)]
        public void Item_com_desconto_de_verba_nao_recebe_mais_quantidade(long cdProd, bool bloqueia)
        {
            using (var tela = new frmVendas())
            {
                Avisos(tela.Show);
                // This private method is found by name. Renaming it makes GetMethod return null
                // and Invoke throw.
                MethodInfo valida = typeof(frmVendas).GetMethod("validaItemInseridoDescVerba", BindingFlags.NonPublic | BindingFlags.Instance);

                Assert.Equal(bloqueia, (bool)valida.Invoke(tela, new object[] { cdProd }));
            }
        }

        /// <summary>
        /// With erro true, the exception message is "Concentrador PBM: " followed by the server's
        /// mensagem. With erro false, nothing is thrown.
        /// </summary>
        [Theory]
        [InlineData(false, "")]
        [InlineData(true, "Concentrador PBM: autorização expirada")]
        public void Concentrador_PBM_confirma_cada_pre_autorizacao_uma_vez(bool erro, string falha)
        {
            int porta = PortaLivre();
            string corpo = null;
            using (var servidor = new HttpListener())
            {
                servidor.Prefixes.Add("http://127.0.0.1:" + porta + "/");
                servidor.Start();
                // Only one request is accepted and answered. The path is appended to the body so a
                // single string checks both.
                servidor.BeginGetContext(r =>
                {
                    var ctx = servidor.EndGetContext(r);
                    // corpo is set before the response is written, so it is already filled when
                    // ConfirmarVendaPBM gets its answer.
                    corpo = new StreamReader(ctx.Request.InputStream).ReadToEnd() + " " + ctx.Request.Url.AbsolutePath;
                    byte[] resposta = Encoding.UTF8.GetBytes("{\"erro\":" + erro.ToString().ToLower() + ",\"mensagem\":\"autorização expirada\"}");
                    ctx.Response.OutputStream.Write(resposta, 0, resposta.Length);
                    ctx.Response.Close();
                }, null);

                clsParametros.CONCENTRADOR_PBM_IP = "127.0.0.1:" + porta;
                // Both items share pre-authorization PA1 and session S1. The body must still
                // mention PA1 only once.
                ListaPbmItem.PbmItem = new List<PbmItem>
                {
                    new PbmItem { cd_it = 1, pre_autorizacao = "PA1", numero_sessao = "S1", tipo_pbm = 7 },
                    new PbmItem { cd_it = 2, pre_autorizacao = "PA1", numero_sessao = "S1", tipo_pbm = 7 }
                };

                Exception falhou = Record.Exception(() => new NewConcentradorPBM().ConfirmarVendaPBM(new PDV_VD { cd_vd = 20, cgc_cpf = "123.456.789-09" }));

                Assert.Equal(falha, falhou?.Message ?? "");
                Assert.EndsWith("/pbm/venda/confirmar", corpo);
                // The number of split pieces minus one equals the number of occurrences of "PA1".
                Assert.Equal(1, corpo.Split(new[] { "\"PA1\"" }, StringSplitOptions.None).Length - 1);
                // The CPF must be sent with its punctuation removed.
                Assert.Contains("\"cpfCartao\":\"12345678909\"", corpo);
            }
        }

        /// <summary>
        /// This reads a private designer field of frmVendas by name. A renamed control makes
        /// GetField return null and the call throw.
        /// </summary>
        private static T Controle<T>(Form tela, string nome) where T : Control
        {
            return (T)typeof(frmVendas).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tela);
        }

        /// <summary>
        /// Runs acao and closes every open form that is not a frmModelo whenever the message loop
        /// goes idle. Idle also fires inside modal loops started by acao. Returns how many forms
        /// were closed.
        /// </summary>
        private static int Avisos(Action acao)
        {
            int avisos = 0;
            EventHandler fecha = (s, e) =>
            {
                // ToArray takes a snapshot because Close removes the form from OpenForms during
                // the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmModelo)).ToArray()) { avisos++; f.Close(); }
            };
            Application.Idle += fecha;
            try { acao(); }
            finally { Application.Idle -= fecha; }
            return avisos;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            ListaPbmItem.PbmItem = null;
            // The connection must be closed and the pools cleared before the drop. Otherwise
            // pooled connections keep the database in use and DROP DATABASE fails.
            clsObjetos.CN.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }
    }
}
