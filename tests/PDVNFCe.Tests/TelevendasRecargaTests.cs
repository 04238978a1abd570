using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Impressoras;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    // Televendas (PdvSRV), recarga de celular (001) e Farmácia Popular (002), sobre os dados da loja de stubs/db/retaguarda.sql,
    // com os servidores de stubs/Servidores numa porta livre.
    public class TelevendasRecargaTests : IDisposable
    {
        /// <summary>
        /// The process id in the name keeps two concurrent runs on one server from dropping each
        /// other's database.
        /// </summary>
        private static readonly string Base = "pdvnfce_test_televendas_" + System.Diagnostics.Process.GetCurrentProcess().Id;
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly string arqConfig = Path.Combine(Environment.CurrentDirectory, clsObjetos.strPDVConfig);
        private readonly List<string> mensagens = new List<string>();
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;

        public TelevendasRecargaTests()
        {
            PbmTests.ConfiguracaoDoProcesso();
            // The screens are driven with Brazilian formats. Dispose puts the original culture
            // back, since the thread outlives this class.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // The database is dropped first so that one left behind by an aborted run with the
            // same name does not make CREATE fail.
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // This walks up from the output folder to the folder that holds the schema. If there
            // is none, GetDirectoryName eventually returns null and Path.Combine throws, so the
            // loop cannot spin forever.
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            Executa(Base, File.ReadAllText(Path.Combine(dir, "stubs/db/retaguarda.sql")).Replace("127.0.0.1:8080", "127.0.0.1:" + porta));
            File.WriteAllText(arqConfig, "<PDV><Impressora><Fabricante>8</Fabricante><PortaImpressora>PDV</PortaImpressora>" +
                "<VelocidadePorta>9600</VelocidadePorta><ECFNaoDisp>1</ECFNaoDisp></Impressora></PDV>");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            // The connection must be open before getReg and CarregaParametros read from the
            // database.
            clsObjetos.CN.OpenConnection(false);
            clsObjetos.Filial = new ClassesBD.PRC_FILIAL { cd_emp = 1, cd_filial = 1 };
            clsObjetos.CN.getReg(ref clsObjetos.Filial);
            clsParametros.CarregaParametros();
            new clsImpressora().InicializaImpressora();
            // This is the session state that login and cash opening would leave. The sales screen
            // expects an open cash movement.
            MovimentoCaixa.lngCdUsu = 2;
            MovimentoCaixa.sNomeOperador = "CAIXA";
            MovimentoCaixa.sDtMovimento = DateTime.Today.ToString("dd/MM/yyyy");
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            // These are static, so a sale number left over from another test class is cleared
            // here.
            Venda.lngCdVd = 0;
            // The stub servers start last, after the database already points at their port.
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
        }

        [Fact]
        public void Tecla_L_importa_o_pedido_televendas_para_a_venda()
        {
            // Budget 20 is a televendas order (nr_ped_televd 5001, orig_orc 1) and budget 21 is a
            // counter budget. Only 20 may be listed and imported.
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, dt_emi, nm_cli, cd_vend, nr_ped_televd, orig_orc) VALUES" +
                " (1, 1, 20, '0', current_date, 'MARIA', 3, 5001, 1), (1, 1, 21, '0', current_date, 'BALCAO', 3, 0, 0);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, qt, vlr_it, vlr_tot_it) VALUES (1, 1, 20, 1, 100, 2, 8.90, 17.80), (1, 1, 21, 1, 200, 1, 5.50, 5.50)");
            var listados = new List<string>();

            using (var tela = AbreVenda())
                Responde(tela, () => Invoca(tela, "frmVendas_KeyDown", tela, new KeyEventArgs(Keys.L)), f =>
                {
                    if (f is frmOrcamento) return Confirma(f);
                    if (!(f is frmListaOrcamento)) return false;
                    var combo = Campo<ComboBox>(f, "cboTipoOrc");
                    combo.SelectedIndex = 2;
                    // The search is invoked explicitly, so the test does not depend on the index
                    // change refreshing the grid.
                    Invoca(f, "BuscaOrcamentos");
                    var grade = Campo<DataGridView>(f, "grvOrcamentos");
                    // The listed codes are taken before Enter acts on the row.
                    listados.AddRange(grade.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
                    grade.CurrentCell = grade.Rows[0].Cells[0];
                    Invoca(f, "grvOrcamentos_KeyDown", grade, new KeyEventArgs(Keys.Return));
                    return true;
                });

            Assert.Equal(new[] { "20" }, listados);
            // Postgres renders qt_it as text with its column scale, which gives 2.0000.
            Assert.Equal("5001 20 100 2.0000", Consulta("SELECT v.nr_ped_televd || ' ' || v.nr_orc || ' ' || i.cd_prod || ' ' || i.qt_it FROM pdv_vd v JOIN pdv_vd_it i USING (cd_emp, cd_filial, cd_vd)"));
            // The imported budget 20 moves to status 1, and budget 21 stays at 0.
            Assert.Equal("1 0", Consulta("SELECT string_agg(sts_orc, ' ' ORDER BY cd_orc) FROM est_orc WHERE cd_orc IN (20, 21)"));
        }

        // F6 com a data em branco só avisa: a lista carregada fica, e Enter abre o pedido da linha.
        [Fact]
        public void F6_com_a_data_em_branco_mantem_a_lista_e_Enter_abre_o_pedido()
        {
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, dt_emi, nm_cli, cd_vend, nr_ped_televd, orig_orc) VALUES" +
                " (1, 1, 20, '0', current_date, 'MARIA', 3, 5001, 1);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, qt, vlr_it, vlr_tot_it) VALUES (1, 1, 20, 1, 100, 2, 8.90, 17.80)");

            using (var tela = AbreVenda())
                Responde(tela, () => Invoca(tela, "frmVendas_KeyDown", tela, new KeyEventArgs(Keys.L)), f =>
                {
                    if (f is frmOrcamento) return Confirma(f);
                    if (!(f is frmListaOrcamento)) return false;
                    Campo<ComboBox>(f, "cboTipoOrc").SelectedIndex = 2;
                    Invoca(f, "BuscaOrcamentos");
                    // A blank date before F6 must only raise the warning. The rows already loaded
                    // have to stay for the Enter below.
                    Campo<MaskedTextBox>(f, "mskDataMov").Text = "";
                    Invoca(f, "frmListaOrcamento_KeyDown", f, new KeyEventArgs(Keys.F6));
                    var grade = Campo<DataGridView>(f, "grvOrcamentos");
                    grade.CurrentCell = grade.Rows[0].Cells[0];
                    Invoca(f, "grvOrcamentos_KeyDown", grade, new KeyEventArgs(Keys.Return));
                    return true;
                });

            Assert.Contains("Data de Movimentação inválida.", mensagens);
            Assert.Equal("5001 20", Consulta("SELECT nr_ped_televd || ' ' || nr_orc FROM pdv_vd"));
        }

        [Theory]
        [InlineData(5001, 0, null)]
        [InlineData(5002, 1, "Pedido 5002 na etapa SEPARACAO, ainda não conferido.")]
        public void Manutencao_televendas_confirma_so_o_pedido_que_o_servidor_da_como_conferido(long pedido, int status, string recusa)
        {
            // This is sale 40 with a pending televendas status of 1, plus its budget at status
            // '4'. The stub answers 5001 as checked and 5002 as still in SEPARACAO.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, nr_ecf, dt_vd, vlr_vd, nr_ped_televd, sts_orc_pend_televd) VALUES" +
                " (1, 1, 40, 1, 0, 321, current_date, 17.80, " + pedido + ", 1);" +
                " INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nr_ped_televd, orig_orc) VALUES (1, 1, 20, '4', " + pedido + ", 1)");

            using (var tela = new frmManutencaoTeleVd())
            {
                tela.Show();
                var grade = Campo<DataGridView>(tela, "grvPedido");
                grade.CurrentCell = grade.Rows[0].Cells[1];
                Responde(tela, () => Invoca(tela, "grvPedido_KeyDown", grade, new KeyEventArgs(Keys.F2)), f =>
                {
                    if (!Texto(f).StartsWith("Deseja confirmar o pedido do televendas?")) return false;
                    f.DialogResult = DialogResult.Yes;
                    return true;
                });
                // A confirmed order leaves the grid and a refused one stays, so the row count
                // equals the expected pending status.
                Assert.Equal(status, grade.Rows.Count);
            }

            Assert.Equal(status.ToString(), Consulta("SELECT sts_orc_pend_televd FROM pdv_vd"));
            // offline 0 together with the rewritten address shows that the call went to the stub
            // port.
            Assert.Equal("0 127.0.0.1:" + porta, Consulta("SELECT offline || ' ' || srv FROM prc_filial_srv_tele"));
            // The "-" keeps Contains away from null, which would throw. When no refusal is
            // expected, no collected message may contain a hyphen.
            Assert.Equal(recusa != null, mensagens.Any(m => m.Contains(recusa ?? "-")));
        }

        [Fact]
        public void Dados_do_cartao_do_pedido_televendas_corrigidos_e_gravados_cifrados()
        {
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, nr_orc) VALUES (1, 1, 40, 1, 0, 20);" +
                " INSERT INTO est_orc_pag_cartao (cd_emp, cd_filial, cd_orc_pag, cd_orc, nr_cartao, cd_seguranca, validade) VALUES (1, 1, 7, 20, '" + clsFuncoes.Crypt("4111111111111111") + "', '123', '12/29')");
            // The form finds the card through sale 40 and its nr_orc 20.
            Venda.lngCdVd = 40;

            using (var tela = new frmDadosCartaoTelevendas())
            {
                tela.Show();
                Assert.Equal("4111111111111111", Campo<TextBox>(tela, "txtNrCartao").Text);
                // Only the expiry date changes. The security code must survive the save.
                Campo<MaskedTextBox>(tela, "mskVal").Text = "01/31";
                Invoca(tela, "btnConfirma_Click", tela, EventArgs.Empty);
            }

            Assert.Equal("01/31 123", Consulta("SELECT validade || ' ' || cd_seguranca FROM est_orc_pag_cartao"));
            // The number is compared after DeCrypt, so the check holds whatever ciphertext the
            // save produces.
            Assert.Equal("4111111111111111", clsFuncoes.DeCrypt(Consulta("SELECT nr_cartao FROM est_orc_pag_cartao")));
        }

        [Fact]
        public void Recarga_de_celular_para_na_chave_do_componente_e_desfaz_o_cupom()
        {
            // RECARGA_CEL_WS is a static flag that outlives this database, which is why Dispose
            // resets it to false.
            Executa(Base, "INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES (1, 0, 'RECARGA_CEL_WS', '1')");
            clsParametros.CarregaParametros();
            // O programa procura o zalneLio.dll ao lado do executável (aqui, o do xunit) antes de usá-lo.
            string dll = Path.Combine(Application.StartupPath, "zalneLio.dll");
            // The dll is copied only when it is missing, so the finally block never deletes one
            // that was already there.
            bool copiou = !File.Exists(dll);
            if (copiou) File.Copy(typeof(zalneLio.clsIRecargaCel).Assembly.Location, dll);
            try
            {
                using (var tela = AbreVenda())
                    Responde(tela, () => Invoca(tela, "frmVendas_KeyDown", tela, new KeyEventArgs(Keys.R)), f => false);
            }
            finally
            {
                if (copiou) File.Delete(dll);
            }

            Assert.Contains("KeyCode da IRecargaCel inválida.", mensagens);
            // Texto falls back to the form's Name, so this would fail if the receipts screen had
            // opened.
            Assert.DoesNotContain("frmFinalizaRecebimentos", mensagens);
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_cupom_nao_fiscal_tef"));
            // The recharge receipt is kept but cancelled, and no TEF row is written.
            Assert.Equal("1", Consulta("SELECT count(*) FROM pdv_cupom_nao_fiscal WHERE tp_cupom_nao_fiscal = " + (int)enumTpCupomNaoFiscal.TpRecbtoRecarga + " AND st_cupom = " + (int)enumStCupomNaoFiscal.stCancelado));
        }

        [Theory]
        [InlineData("900100200", "777", true, "RECEBIDA")]
        [InlineData("900100200", "999", false, "AUTORIZADA")]
        [InlineData("900100999", "777", false, null)]
        public void Farmacia_Popular_confirma_autorizacao_e_recebimento_no_fechamento(string autorizacao, string solicitacao, bool confirma, string estado)
        {
            // The item is authorized for 2 units at 7.50 reimbursed and 1.40 cash each. Budget 20
            // carries the solicitation code and the credentials that are sent to the stub.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, nr_ecf, nr_orc, tipo_pbm) VALUES (1, 1, 40, 1, 0, 321, 20, 5);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, cd_barras, st_it, qt_it, nr_autorizacao_pbm, qt_aut_pbm, vlr_reembol_pbm, vlr_avista_pbm) VALUES" +
                " (1, 1, 40, 1, 100, '07891000001004', 1, 2, '" + autorizacao + "', 2, 7.50, 1.40);" +
                " INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nm_cli, fone_cli, cd_sol_pbm, usu_nm_farm_popular, usu_sh_farm_popular) VALUES (1, 1, 20, '4', 'MARIA', '11999990000', '" + solicitacao + "', 'vend3', 'v3');" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, vlr_it_autr_pbm) VALUES (1, 1, 20, 1, 100, 0)");
            Venda.lngCdVd = 40;
            // The receipts folder is named after the database so that concurrent runs do not share
            // it.
            clsObjetos.sCampinhoComprovantes = Path.Combine(Path.GetTempPath(), "comp_" + Base);

            bool confirmou = false;
            // A null screen means every visible modal form is a candidate.
            Responde(null, () => confirmou = new Venda(clsObjetos.CN).ConfirmaVendaPBMs(), f => false);

            Assert.Equal(confirma, confirmou);
            Servidores.FarmaPop.Autorizacao a;
            // An unknown authorization is not in the stub, so TryGetValue leaves a null and the
            // expected state is null.
            hospedeiro.Servicos.OfType<Servidores.FarmaPop>().Single().Autorizacoes.TryGetValue(autorizacao, out a);
            Assert.Equal(estado, a?.Status);
            // The expected values are 7.50 × 2 = 15.00 for MS and 1.40 × 2 = 2.80 for the patient.
            // The barcode is printed without its leading zero. With an empty prefix the check
            // passes whatever is stored.
            Assert.StartsWith(confirma ? "FARMACIA POPULAR\nAUTORIZACAO: 900100200\nCUPOM: 321\n7891000001004 QT 2\nVALOR MS: 15.00\nVALOR PACIENTE: 2.80\n" : "",
                Consulta("SELECT array_to_string(comprovante_arm, '') FROM pdv_comprovantes_armazenados").Replace("\r", ""));
            Assert.Equal(!confirma, mensagens.Any(m => m.StartsWith("Não foi possível confirmar a autorização.")));
        }

        private frmVendas AbreVenda()
        {
            var tela = new frmVendas();
            // The configuration diagnostic that opening the screen may show is confirmed. Any
            // other form is closed as a notice.
            Responde(tela, tela.Show, f => f is frmDiagnosticoConfiguracao && Confirma(f));
            return tela;
        }

        // Responde à janela modal de cima que a ação abre: a que trata reconhece, ela responde; as outras (avisos) são fechadas e guardadas.
        private void Responde(Form tela, Action acao, Func<Form, bool> trata)
        {
            var vezes = new Dictionary<Form, int>();
            Action<Action> comRelogio = null;
            comRelogio = a =>
            {
                // The WinForms timer ticks on the UI thread inside the message loop of the modal
                // that the action is blocked on.
                var relogio = new System.Windows.Forms.Timer { Interval = 150 };
                bool ativo = true;
                relogio.Tick += (s, e) =>
                {
                    // The last open form is the topmost one. The sales screen itself is excluded.
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o != tela && o.Visible && !o.IsDisposed && o.Modal);
                    // A form is handled at most three times, so one that will not close cannot
                    // loop forever.
                    if (f == null || (vezes.ContainsKey(f) && vezes[f] >= 3)) return;
                    vezes[f] = vezes.ContainsKey(f) ? vezes[f] + 1 : 1;
                    bool primeira = vezes[f] == 1;
                    // The timer is stopped while a form is handled, and forms opened by the
                    // handler are served by the new timer from the nested comRelogio.
                    relogio.Stop();
                    try
                    {
                        comRelogio(() =>
                        {
                            if (trata(f)) return;
                            if (primeira) mensagens.Add(Texto(f));
                            if (!f.IsDisposed) f.Close();
                        });
                    }
                    catch (Exception ex) { mensagens.Add(ex.Message); }
                    // After the action returns, ativo is false, so a tick that finishes late does
                    // not restart a disposed timer.
                    if (ativo) relogio.Start();
                };
                relogio.Start();
                try { a(); }
                finally { ativo = false; relogio.Dispose(); }
            };
            comRelogio(acao);
        }

        private static string Texto(Form f)
        {
            FieldInfo texto = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // Message boxes keep their text in the private field msgbox_text. Other forms give
            // their Name, which lets assertions match form names.
            return texto?.GetValue(f) as string ?? f.Name;
        }

        private static bool Confirma(Form f)
        {
            ((frmModelo)f).Confirma();
            return true;
        }

        private static void Invoca(Form f, string metodo, params object[] args)
        {
            // The handlers are private. A wrong name makes GetMethod return null, and the Invoke
            // call then throws.
            f.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
        }

        private static T Campo<T>(Form f, string nome) where T : Control
        {
            return (T)f.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(f);
        }

        public void Dispose()
        {
            // The stub servers stop before anything else is torn down.
            hospedeiro.Dispose();
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            File.Delete(arqConfig);
            // This deletes the SQLite backup the program keeps, so the next run does not restore
            // this run's data.
            File.Delete(Path.Combine(Environment.CurrentDirectory, "DadosNFCe", "DadosNFCe.sqlite"));
            clsObjetos.CN.CloseConnection();
            // Pooled connections to the test database would make DROP DATABASE fail.
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            clsParametros.RECARGA_CEL_WS = false;
        }

        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                // Invariant culture keeps numeric results with a dot whatever the thread culture
                // is.
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }
    }
}
