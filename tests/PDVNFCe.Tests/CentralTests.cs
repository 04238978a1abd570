using Npgsql;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    // O servidor central (OrcamentoSRV de stubs/Servidores) roda o SQL do PDV no banco do próprio teste.
    [Collection("DiretorioCorrente")]
    public class CentralTests : IDisposable
    {
        /// <summary>
        /// The process id keeps the test database apart from other test processes running at the
        /// same time.
        /// </summary>
        private static readonly string Base = "pdvnfce_test_central_" + System.Diagnostics.Process.GetCurrentProcess().Id;
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        /// <summary>
        /// This is captured before the constructor switches to pt-BR, so Dispose can restore the
        /// culture the runner had.
        /// </summary>
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;
        private readonly List<string> janelas = new List<string>();
        /// <summary>
        /// Forms in this set are skipped by the Idle handler in Janelas. The sale screen is added
        /// by hand so the handler never answers it or closes it.
        /// </summary>
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        /// <summary>
        /// Defaults to Yes. A test that sets No keeps it only for its own instance, because xUnit
        /// builds a new instance per test.
        /// </summary>
        private DialogResult respostaPergunta = DialogResult.Yes;
        private readonly string dirOriginal = Environment.CurrentDirectory;
        /// <summary>
        /// Each instance gets its own working directory, so printer and pinpad files from one test
        /// never reach another.
        /// </summary>
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "central_teste_" + Guid.NewGuid().ToString("N"));

        public CentralTests()
        {
            PbmTests.ConfiguracaoDoProcesso();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // Os comprovantes saem na impressora ESC/POS gravando no arquivo da porta.
            BaseNFCe(Base, dirTeste, porta);
            // This points the central server record at the local host. It also seeds sale 30 for
            // client 50 and NCC 40. The cashback test then expects the NCC it creates to be 41.
            Executa(Base, "UPDATE prc_filial_srv_orc SET srv = '127.0.0.1:" + porta + "';" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, dt_cad, vlr_vd, vlr_liq_vd) VALUES (1, 1, 30, 1, 50, 0, current_date, current_date, 30, 30);" +
                " INSERT INTO pdv_vd_dev_ncc (cd_ctr_ncc, cd_emp, cd_filial, vlr_ncc, sts_ncc) VALUES (40, 1, 1, 10, 2)");

            AbreCaixaNFCe(Base);
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            Venda.lngCdVd = 30;
            // Banco is set before Inicia so the stub server runs the PDV's SQL against this test's
            // database.
            Servidores.OrcamentoSRV.Banco = Servidor + "Database=" + Base;
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
        }

        [Fact]
        public void Conecta_ao_servidor_central_e_consulta_por_ele()
        {
            Assert.True(new clsConexaoWS().InicializaServidoresWS(enumServidorWS.enumServidorWSOrc));
            Assert.Equal(enumStWS.Online, clsObjetos.WsOrc.StatusServidor);

            var ds = new DataSet();
            Assert.True(clsObjetos.WsOrc.getConsultaSql(ref ds, new StringBuilder("SELECT c.rz_cli, d.vlr_liquido, d.dt_vencto FROM rc_deb d JOIN rc_cli c USING (cd_emp, cd_cli) ORDER BY d.cd_rc_deb")));
            // The values are compared as typed objects, so 50.0 must stay a double and the due
            // date must stay a DateTime.
            Assert.Equal(new object[] { "ANA CREDIARIO", 50.0, new DateTime(2026, 12, 10) }, ds.Tables[0].Rows[0].ItemArray);
            Assert.Equal(2, ds.Tables[0].Rows.Count);
            // After a successful connection the offline flag must stay 0.
            Assert.Equal("0", Consulta("SELECT offline FROM prc_filial_srv_orc"));
        }

        [Fact]
        public void Servidor_central_fora_do_ar_da_a_mensagem_e_fica_offline()
        {
            // A second free port has nothing listening on it, so the connection is refused.
            Executa(Base, "UPDATE prc_filial_srv_orc SET srv = '127.0.0.1:" + PortaLivre() + "'");

            // Opening the receipt screen is enough to trigger the connection attempt, so it is
            // disposed right away.
            Janelas(() => new frmRecbtoFaturaNv().Dispose());
            Assert.Contains(janelas, j => j.Contains("Servidor Fora do Ar."));
            Assert.Equal("1", Consulta("SELECT offline FROM prc_filial_srv_orc"));

            // Da vez seguinte pergunta antes de tentar de novo; "Não" nem tenta.
            janelas.Clear();
            // After the first failure, Janelas answers the reconnect question with this button.
            // With No, no connection is attempted and the status goes to Offline.
            respostaPergunta = DialogResult.No;
            Janelas(() => Assert.False(new clsConexaoWS().InicializaServidoresWS(enumServidorWS.enumServidorWSOrc)));
            Assert.Contains(janelas, j => j.Contains("Servidores OFF-LINE"));
            Assert.Equal(enumStWS.Offline, clsObjetos.WsOrc.StatusServidor);
        }

        [Fact]
        public void Recebe_a_fatura_do_cliente_e_a_estorna_pelas_opcoes_de_fatura()
        {
            respostas[typeof(frmRecbtoFaturaNv)] = f =>
            {
                Campo(f, "txtCodCli").Text = "50";
                Tecla(Campo(f, "txtCodCli"), Keys.Return, "txtCodCli_KeyDown", f);
                var grade = (DataGridView)Campo(f, "grvFaturas");
                grade.ClearSelection();
                grade.Rows[0].Selected = true;
                ((frmModelo)f).Confirma();
            };
            // The comma is the decimal separator because the culture is pt-BR. The 50,00 pays the
            // whole 50.00 installment.
            respostas[typeof(frmFinalizaRecebimentos)] = f => { Campo(f, "txtVlrDinheiro").Text = "50,00"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmOpcaoFatura)] = f => { Campo(f, "txtOpcaoFatura").Text = "1"; ((frmModelo)f).Confirma(); };

            // A tela de venda abre com o caixa configurado para emitir notas (frmDiagnosticoConfiguracao).
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand("INSERT INTO pdv_cx_nfce (cd_emp, cd_filial, cd_cx, csc_token, id_token) VALUES (1, 1, 1, 'CSC-TESTE-123', '000001') ON CONFLICT DO NOTHING;" +
                " INSERT INTO pdv_cx_nfce_certificado (cd_filial, arq_certificado, pintoken, serie, id_token, csc_token) VALUES (1, @pfx, 'pdv1234', '01', '000001', 'CSC-TESTE-123')" +
                "   ON CONFLICT (cd_filial) DO UPDATE SET arq_certificado = @pfx, pintoken = 'pdv1234'", cn))
            {
                // The same @pfx parameter feeds both the insert and the ON CONFLICT update, so
                // running the test again refreshes the certificate.
                cmd.Parameters.AddWithValue("pfx", CertificadoTeste(dirTeste));
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            // The sale screen only opens through frmDiagnosticoConfiguracao when the emitter is
            // NFCe.
            clsObjetos.Emissor = enumTipoEmissor.NFCe;
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
            using (var vendas = new frmVendas())
            {
                // Without this, the Idle handler would treat the sale screen as a new window and
                // close it.
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.R | Keys.Control); });

                // count(*) OVER () adds the number of rows to the text, so "1" at the end proves
                // the payment of debt 900 was recorded once.
                Assert.Equal("1 50.00 1", Consulta("SELECT concat_ws(' ', p.cd_ctr_pgto, i.vlr_pago, count(*) OVER ()) FROM rc_deb_pgto p JOIN rc_deb_pgto_it i USING (cd_ctr_pgto) WHERE i.cd_rc_deb = 900"));
                Assert.Equal("1 1", Consulta("SELECT concat_ws(' ', cd_ctr_pgto, st_paga) FROM pdv_cupom_nao_fiscal_rec_fatura WHERE cd_rc_deb = 900"));

                // This replaces option 1, so the second Ctrl+R reverses the payment instead of
                // receiving it again.
                respostas[typeof(frmOpcaoFatura)] = f => { Campo(f, "txtOpcaoFatura").Text = "2"; ((frmModelo)f).Confirma(); };
                respostas[typeof(frmEstornoFatura)] = f =>
                {
                    ((ComboBox)Campo(f, "cbo_Pesquisa_Estorno")).SelectedIndex = 0;
                    Campo(f, "txtCodPagamentoEst").Text = "1";
                    // Setting Text does not raise Leave, so the handler is called directly to load
                    // payment 1 before the labels are checked.
                    typeof(frmEstornoFatura).GetMethod("txtCodPagamentoEst_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                    Assert.Equal("ANA CREDIARIO 50,00", Campo(f, "lblnmcliEst").Text + " " + Campo(f, "lblVlrTotalEst").Text);
                    ((frmModelo)f).Confirma();
                };
                Janelas(() => Tecla(vendas, Keys.R | Keys.Control));
            }

            Assert.Equal("1", Consulta("SELECT st_estorno FROM rc_deb_pgto"));
            // After the reversal the debt shows as open again with its full 50.00.
            Assert.Equal("50.00", Consulta("SELECT vlr_liquido FROM ufd_rc_deb_cli_pdv(1, 50, 0) WHERE cd_rc_deb = 900"));
            // The printer port is closed before the file it writes to is read.
            clsObjetos.iECNF.FecharPorta();
            string impresso = File.ReadAllText(Path.Combine(dirTeste, "impressora.prn"), Encoding.GetEncoding(850));
            Assert.Contains("COMPROVANTE DE PAGAMENTO DE FATURA", impresso);
            Assert.Contains("COMPROVANTE DE ESTORNO DE BAIXA FATURA", impresso);
        }

        [Fact]
        public void Venda_com_OpenCashBack_fecha_na_tela_de_pagamento_com_a_NCC_do_servidor_central()
        {
            // SEFAZ e OpenCashBack noutro endereço: conexões que os clientes deles deixam abertas não tomam as do servidor central.
            int portaOutros = PortaLivre();
            // A second host serves SEFAZ and OpenCashBack, so connections those clients leave open
            // do not use up the central host.
            using (var outros = new Servidores.Hospedeiro(portaOutros))
            {
                outros.Inicia();
                // Every SEFAZ service, plus the QR code and lookup URLs, points at the second
                // host. The service names carry the suffix 4.
                File.WriteAllText(Path.Combine(dirTeste, "NFCe", "WebServices.xml"), "<WebServices><Estado cUF=\"35\" tpAmb=\"2\">" +
                    string.Concat(new[] { "NFeAutorizacao", "NFeRetAutorizacao", "NFeConsultaProtocolo", "NFeStatusServico", "NFeRecepcaoEvento", "NFeInutilizacao" }
                        .Select(w => "<" + w + ">http://127.0.0.1:" + portaOutros + "/sefaz/" + w + "4</" + w + ">")) +
                    "<NFCeQRCode>http://127.0.0.1:" + portaOutros + "/sefaz/qrcode</NFCeQRCode><NFCeUrlChave>http://127.0.0.1:" + portaOutros + "/sefaz/consulta</NFCeUrlChave></Estado></WebServices>");
                using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
                using (var cmd = new NpgsqlCommand(
                    "INSERT INTO pdv_cx_nfce (cd_emp, cd_filial, cd_cx, csc_token, id_token) VALUES (1, 1, 1, 'CSC-TESTE-123', '000001') ON CONFLICT DO NOTHING;" +
                    " INSERT INTO pdv_cx_nfce_certificado (cd_filial, arq_certificado, pintoken, serie, id_token, csc_token) VALUES (1, @pfx, 'pdv1234', '01', '000001', 'CSC-TESTE-123')" +
                    "   ON CONFLICT (cd_filial) DO UPDATE SET arq_certificado = @pfx, pintoken = 'pdv1234';" +
                    " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce, vlr_opencashback, cgc_cpf)" +
                    "   VALUES (1, 1, 20, 1, 1, -1, current_date, now(), 20, 0, 20, 1, 2, '12345678909');" +
                    " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd)" +
                    "   VALUES (1, 1, 20, 1, 100, 1, 1, 12, 12, 0, 12, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG')," +
                    "          (1, 1, 20, 2, 200, 1, 1, 8, 8, 0, 8, 0, '30051090', 5102, 'F', 0, 'UN', '7891000002001', 'GAZE ESTERIL')", cn))
                {
                    cmd.Parameters.AddWithValue("pfx", CertificadoTeste(dirTeste));
                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
                clsObjetos.Emissor = enumTipoEmissor.NFCe;
                clsObjetos.TipoDeEmissorExterno = TipoDeEmissorExterno.DiretoSefaz;
                clsObjetos.openCashBackHabilitado = true;
                clsObjetos.urlOpenCashBack = "http://127.0.0.1:" + portaOutros + "/opencashback";
                clsObjetos.emailOpenCashBack = "pdv@farmaciamodelo.com.br";
                clsObjetos.senhaOpenCashBack = "ock123";
                clsObjetos.accessTokenOpenCashBack = "";
                clsObjetos.iTEF = new TEF.CliSitefAPI();
                Venda.lngCdVd = 20;
                // A tela de venda consulta a carteira do CPF da venda no F2; o recebimento mostra o saldo e usa R$ 2,00,
                // com o token que o OpenCashBack manda ao cliente digitado no pinpad.
                var cashback = outros.Servicos.OfType<Servidores.Cashback>().Single();
                string saldo = null;
                // MessageBoxForm is not public, so its type is looked up by name to register a
                // response for it.
                respostas[typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm")] = f =>
                {
                    if (janelas.Last().Contains("token no PinPad"))
                        File.WriteAllText("pinpad.txt", cashback.Pedidos.Values.Single().Token + "\n");
                    Todos(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes")?.PerformClick();
                };
                respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
                respostas[typeof(frmFinalizaVenda)] = tela =>
                {
                    saldo = Campo(tela, "lblMsgSaldoOpencashback").Text;
                    Tecla(tela, Keys.F3);
                    // 18,00 in cash plus the 2,00 of cashback settles the 20,00 sale.
                    Campo(tela, "txtVlrDinheiro").Text = "18,00";
                    typeof(frmFinalizaVenda).GetMethod("txtVlrDinheiro_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, EventArgs.Empty });
                    Tecla(tela, Keys.F2);
                };
                using (var vendas = new frmVendas())
                {
                    vistas.Add(vendas);
                    Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F2); });
                }

                Assert.Equal("Você possui um cashback de R$ 15,00 e nesta venda pode utilizar o valor de R$ 2,00", saldo);
                // The sale code goes back to 0 only when the sale closes.
                Assert.Equal(0, Venda.lngCdVd);
                Assert.Contains("MessageBoxForm: Nesta compra você acumulou R$ 0.90 de Cashback.OK", janelas);
                // The wallet is in cents: 1500 - 200 used + 90 earned = 1390.
                Assert.Equal(1500 - 200 + 90, cashback.Carteiras["12345678909"]);
                // The 2.00 of cashback is also recorded as an NCC on the sale.
                Assert.Equal("0 18.0000 2.0000 2.0000", Consulta("SELECT concat_ws(' ', st_vd, vlr_dinh, vlr_opencashback, vlr_ncc) FROM pdv_vd WHERE cd_vd = 20"));
                // The NCC created for the sale gets code 41, after the 40 seeded in the
                // constructor, and its status is 0.
                Assert.Equal("41 2.0000 0", Consulta("SELECT concat_ws(' ', cd_ctr_ncc, vlr_ncc, sts_ncc) FROM pdv_vd_dev_ncc WHERE cd_ctr_ncc = (SELECT cd_ctr_ncc FROM pdv_vd_ncc WHERE cd_vd = 20)"));
            }
        }

        private static void Tecla(Form tela, Keys tecla)
        {
            // OnKeyDown is protected, so it is called through reflection. This runs the form's own
            // KeyDown handling as a real key press would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { new KeyEventArgs(tecla) });
        }

        private static void Tecla(Control campo, Keys tecla, string evento, Form tela)
        {
            // The named private handler is called with the field as sender, the same way a key
            // press in that field would call it.
            tela.GetType().GetMethod(evento, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { campo, new KeyEventArgs(tecla) });
        }

        // Responde às janelas abertas durante a ação: as de respostas fazem o que o teste manda, as
        // perguntas recebem respostaPergunta, os avisos são fechados; o texto de cada uma fica em janelas.
        private void Janelas(Action acao)
        {
            // Modal windows run their own message loop, which raises Application.Idle. This
            // handler is how the test reaches windows opened inside acao.
            EventHandler responde = (s, e) =>
            {
                // A snapshot is taken because responding to a window can open or close others and
                // change OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !vistas.Contains(f) && f.Visible).ToArray())
                {
                    // The window is marked as seen before it is answered, so Idle events raised
                    // during the answer do not handle it again.
                    vistas.Add(f);
                    // The msgbox_text field exists only on some windows. For the rest the null
                    // adds nothing and only the control texts are recorded.
                    janelas.Add(f.GetType().Name + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f)
                        + string.Join(" / ", Todos(f).Select(c => c.Text).Where(t => t.Length > 0)));
                    if (respostas.TryGetValue(f.GetType(), out Action<Form> resposta))
                        resposta(f);
                    else
                        Todos(f).OfType<Button>().FirstOrDefault(b => b.DialogResult == respostaPergunta || b.Text.Replace("&", "") == (respostaPergunta == DialogResult.Yes ? "Yes" : "No"))?.PerformClick();
                    // A window the response left open is closed so its ShowDialog returns and acao
                    // can go on.
                    if (!f.IsDisposed) f.Close();
                }
            };
            Application.Idle += responde;
            try { acao(); }
            finally { Application.Idle -= responde; }
        }

        public void Dispose()
        {
            // The static state these tests set is cleared, because the next test class runs in the
            // same process.
            hospedeiro.Dispose();
            clsObjetos.WsOrc = null;
            clsObjetos.iFat = null;
            clsObjetos.iTEF = null;
            clsObjetos.openCashBackHabilitado = false;
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
