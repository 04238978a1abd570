using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    /// <summary>
    /// Each test gets its own database, dropped and rebuilt from schema.sql, because xUnit runs the
    /// constructor and Dispose around every test.
    /// </summary>
    public class VendaTelasTests : IDisposable
    {
        private const string Base = "pdvnfce_test_venda_telas";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        /// <summary>
        /// Captures the culture in effect when the instance is created so Dispose can restore it
        /// after the switch to pt-BR.
        /// </summary>
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;

        public VendaTelasTests()
        {
            // pt-BR makes typed values such as "3,00" read as three, as the forms expect.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // Dropping first lets CREATE succeed even when an aborted run left the database
            // behind.
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the output folder until an ancestor holds the schema; past the root
            // GetDirectoryName yields null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // Usuário 5 (operador) tem todos os privilégios; 7 pode liberar desconto de verba; 8 nada.
            Executa(Base, "INSERT INTO glb_usu (cd_usu, nm_usu, senha) VALUES (5, 'OPERADOR', '" + clsFuncoes.Crypt("555") + "')," +
                " (7, 'GERENTE', '" + clsFuncoes.Crypt("777") + "'), (8, 'CAIXA', '" + clsFuncoes.Crypt("888") + "');" +
                " INSERT INTO glb_usu_filial VALUES (5, 1), (7, 1), (8, 1);" +
                " INSERT INTO fp_func (cd_fun, pri_nm) VALUES (5, 'OPERADOR'), (7, 'GERENTE'), (8, 'CAIXA');" +
                " INSERT INTO glb_grp_usu VALUES (1, 'ADM', 1), (2, 'GERENCIA', 0), (3, 'CAIXAS', 0);" +
                " INSERT INTO glb_usu_grp VALUES (5, 1), (7, 2), (8, 3);" +
                " INSERT INTO glb_grp_usu_autr VALUES (2, 42, 1);" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, nr_ecf, cd_nf_serie, vlr_vd, vlr_desc, vlr_liq_vd) VALUES (1, 1, 20, 1, -1, 55, '1', 15, 0, 15);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, ds_prod_vd) VALUES" +
                " (1, 1, 20, 1, 100, 1, 1, 10, 10, 0, 10, 'DIPIRONA'), (1, 1, 20, 2, 200, 1, 1, 5, 5, 0, 5, 'GAZE')");

            // Company 1, branch 1 and till 1 match the seeded rows; the forms read these statics
            // instead of taking them as arguments.
            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            // User 5 acts as the logged operator, so a cancellation records cd_usu_cancel 5.
            MovimentoCaixa.lngCdUsu = 5;
            // Sale 20 is the seeded one: items of 10,00 and 5,00, total and net 15.
            Venda.lngCdVd = 20;
        }

        /// <summary>
        /// A quote with status '0' is carried over, one row per item; status '1' is refused with
        /// two messages and nothing is copied.
        /// </summary>
        [Theory]
        [InlineData("0", 2)]
        [InlineData("1", 0)]
        public void Orcamento_pendente_vai_para_a_venda_uma_linha_por_item(string stsOrc, int linhas)
        {
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nm_cli, cd_vend) VALUES (1, 1, 10, '" + stsOrc + "', 'MARIA', 9);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, qt, vlr_it, vlr_tot_it) VALUES (1, 1, 10, 1, 100, 2, 3, 6), (1, 1, 10, 2, 200, 1, 4, 4)");
            // Cleared so a data set left by an earlier test cannot satisfy the row count.
            clsObjetos.dsOrcamento = null;

            using (var tela = new frmOrcamento(10, false))
            {
                // Show runs the form's Load before Confirma, as an operator would.
                int avisos = Avisos(() => { tela.Show(); tela.Confirma(); });

                Assert.Equal(linhas > 0, tela.Confirmou);
                Assert.Equal(linhas == 0 ? 2 : 0, avisos);
                Assert.Equal(linhas, clsObjetos.dsOrcamento?.Tables[0].Rows.Count ?? 0);
                if (linhas > 0)
                {
                    // Row 1 comes from quote item 2 (product 200) and carries seller 9 from the
                    // quote header.
                    Assert.Equal(9, clsObjetos.dsOrcamento.Tables[0].Rows[1]["cd_vend"].ToLong());
                    Assert.Equal(200, clsObjetos.dsOrcamento.Tables[0].Rows[1]["cd_prod"].ToLong());
                }
            }
        }

        [Fact]
        public void CancelVenda_cancela_a_venda_e_os_itens()
        {
            using (var tela = new frmCancelVenda())
            {
                tela.Show();
                tela.Confirma();
                Assert.True(tela.Confirmou);
            }
            // Status 1 marks the sale cancelled and the logged user 5 is recorded; both items go
            // to status 2.
            Assert.Equal("1 5", Consulta("SELECT st_vd || ' ' || cd_usu_cancel FROM pdv_vd WHERE cd_vd = 20"));
            Assert.Equal("2,2", Consulta("SELECT string_agg(st_it::text, ',') FROM pdv_vd_it"));
        }

        [Fact]
        public void CancelProd_cancela_o_item_escolhido_e_refaz_o_total()
        {
            // Cancels item 2 (5,00), so the net drops from 15 to 10 while item 1 keeps status 1.
            using (var tela = new frmCancelProd(2, 0))
            {
                tela.Show();
                tela.Confirma();
            }
            Assert.Equal("1,2", Consulta("SELECT string_agg(st_it::text, ',' ORDER BY cd_it) FROM pdv_vd_it"));
            Assert.Equal(10, Consulta("SELECT vlr_liq_vd::float8 FROM pdv_vd").ToDouble());
        }

        [Fact]
        public void DescVenda_grava_o_desconto_e_o_liquido()
        {
            using (var tela = new frmDescVenda())
            {
                tela.Show();
                Campo(tela, "txtVlrDesc").Text = "3,00";
                tela.Confirma();
            }
            // 3,00 off 15,00 leaves 12,00; the numeric columns come back with four decimals.
            Assert.Equal("3.0000 12.0000", Consulta("SELECT vlr_desc || ' ' || vlr_liq_vd FROM pdv_vd"));
        }

        // Item de 10,00, limite de 20%, custo 7,50 e 10% de impostos: 10% passa (8,10 líquido de
        // impostos), 18% fica abaixo do custo (7,38), 25% passa do limite.
        [Theory]
        [InlineData("10", 1.0)]
        [InlineData("18", 0.0)]
        [InlineData("25", 0.0)]
        public void DescontoVerba_vai_ate_o_limite_sem_passar_do_custo(string perc, double vlrDescVerba)
        {
            PDV_VD vd = new PDV_VD();
            PDV_VD_IT item = new PDV_VD_IT { cd_emp = 1, cd_filial = 1, cd_vd = 20, cd_it = 1 };
            // Loads item 1 of sale 20 by the key set above, so the form sees its stored price of
            // 10,00.
            clsObjetos.CN.getReg<PDV_VD_IT>(ref item);
            DataTable dt = new DataTable();
            dt.Columns.Add("perc_desc_limite", typeof(double));
            // Only the limit column is supplied: 20%.
            dt.Rows.Add(20.0);

            using (var tela = new frmDescontoVerba(vd, item, dt.Rows[0], 7, 4, 3, 3, 7.5))
            {
                tela.Show();
                Campo(tela, "txtPercDesc").Text = perc;
                int avisos = Avisos(tela.Confirma);
                // A refused percentage shows exactly one message and leaves vlr_desc_verba at 0;
                // 10% of 10,00 stores 1,00.
                Assert.Equal(vlrDescVerba == 0 ? 1 : 0, avisos);
            }
            Assert.Equal(vlrDescVerba, Consulta("SELECT vlr_desc_verba::float8 FROM pdv_vd_it WHERE cd_it = 1").ToDouble());
        }

        /// <summary>
        /// User 7's group is authorized for the procedure, user 8's is not; without a procedure
        /// only the password is checked, so 8 passes.
        /// </summary>
        [Theory]
        [InlineData(7, "777", true, true)]
        [InlineData(7, "000", true, false)]
        [InlineData(8, "888", true, false)]
        [InlineData(8, "888", false, true)]
        public void Autorizacao_exige_senha_e_grupo_que_libera_o_procedimento(long cdUsu, string senha, bool comProcedimento, bool autorizado)
        {
            using (var tela = comProcedimento ? new frmAutorizacao(enumOutrosProcedimentos.PermitirDescontoVerba) : new frmAutorizacao())
            {
                tela.Show();
                Campo(tela, "txtCdUsuario").Text = cdUsu.ToString();
                Campo(tela, "txtSenha").Text = senha;
                Avisos(tela.Confirma);

                Assert.Equal(autorizado, tela.Autorizado);
                // A refused attempt leaves CodUsuario at 0.
                Assert.Equal(autorizado ? cdUsu : 0, tela.CodUsuario);
            }
        }

        [Fact]
        public void Serial_nao_aceita_nenhuma_chave()
        {
            using (var tela = new frmSerial())
            {
                tela.Show();
                Campo(tela, "txtSerial").Text = "ABCD-1234-EFGH-5678";
                Assert.Equal(1, Avisos(tela.Confirma));
                Assert.False(tela.Confirmou);
            }
        }

        [Fact]
        public void Biometria_sem_leitor_avisa_e_deixa_a_senha()
        {
            using (var tela = new FrmBiometria())
            {
                tela.Show();
                Assert.Equal(1, Avisos(tela.Confirma));
                Assert.False(tela.Confirmou);
            }
        }

        [Fact]
        public void IdentificaConsumidor_grava_o_documento_na_venda_e_acha_o_cliente()
        {
            // The CPF is stored as digits only; the masked value typed below must still find this
            // client.
            Executa(Base, "INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli, cgc_cpf, sts_cli) VALUES (1, 33, 'JOSE DA SILVA', '52998224725', 0)");
            PDV_VD vd = new PDV_VD();

            // The form fills vd through ref with the document, the client's name and
            // resp_imp_dados_consumidor.
            using (var tela = new frmIdentificaConsumidor(ref vd, true))
            {
                tela.Show();
                Campo(tela, "txtCgcCpf").Text = "529.982.247-25";
                tela.Confirma();

                Assert.Equal(33, tela.cd_cli_identificado);
            }
            Assert.Equal("52998224725", vd.cgc_cpf);
            Assert.Equal("JOSE DA SILVA", vd.nm_cli);
            Assert.Equal(1, vd.resp_imp_dados_consumidor);
        }

        // Fecha as caixas de mensagem abertas durante a ação e conta quantas foram.
        private static int Avisos(Action acao)
        {
            int avisos = 0;
            // Runs on Application.Idle while the action's dialogs wait; frmModelo forms are
            // skipped so the form under test stays open.
            EventHandler fecha = (s, e) =>
            {
                // ToArray copies the list because closing a form changes Application.OpenForms
                // during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmModelo)).ToArray()) { avisos++; f.Close(); }
            };
            Application.Idle += fecha;
            // Idle is a static event; unsubscribing in finally keeps this handler out of later
            // tests even when the action throws.
            try { acao(); }
            finally { Application.Idle -= fecha; }
            return avisos;
        }

        public void Dispose()
        {
            // Restores the culture first so a failure further down cannot leave pt-BR on the
            // thread.
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            clsObjetos.CN.CloseConnection();
            // PostgreSQL refuses to drop a database with open sessions, so the app connection and
            // the pooled ones are closed before the DROP.
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }

        /// <summary>
        /// Opens its own connection, apart from clsObjetos.CN, to read what the forms wrote.
        /// </summary>
        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                // Invariant culture keeps decimal points regardless of pt-BR; a null or DBNull
                // result becomes "".
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }
    }
}
