using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ConcentradorPBM.NovoConcentradorPBM;
using PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class PbmTests : IDisposable
    {
        /// <summary>
        /// The process id keeps parallel test processes from sharing a database.
        /// </summary>
        private static readonly string Base = "pdvnfce_test_pbm_" + System.Diagnostics.Process.GetCurrentProcess().Id;
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;
        private readonly List<string> mensagens = new List<string>();
        /// <summary>
        /// Message boxes are answered No until a test sets otherwise.
        /// </summary>
        private DialogResult resposta = DialogResult.No;

        public PbmTests()
        {
            // Must run before any service client is created, for the reasons given at
            // ConfiguracaoDoProcesso.
            ConfiguracaoDoProcesso();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // Sale 30, receipt 321: 2 × 10 DIPIRONA plus 1 × 10 GAZE, so 30. Later checks use
            // these numbers: 3000 cents, and 1000 cents for one GAZE.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, nr_ecf, cgc_cpf, vlr_vd, vlr_desc, vlr_liq_vd) VALUES (1, 1, 30, 1, 0, 321, '123.456.789-09', 30, 0, 30);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, cd_barras, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, ds_prod_vd) VALUES" +
                " (1, 1, 30, 1, 100, '7891000100101', 1, 2, 10, 20, 0, 20, 'DIPIRONA'), (1, 1, 30, 2, 200, '7891000200202', 1, 1, 10, 10, 0, 10, 'GAZE');" +
                " INSERT INTO est_prod (cd_emp, cd_prod, ds_prod, ds_usual) VALUES (1, 100, 'DIPIRONA', 'DIPIRONA'), (1, 200, 'GAZE', 'GAZE');" +
                " INSERT INTO est_prod_cd_barra (cd_emp, cd_barra, cd_prod) VALUES (1, '7891000100101', 100), (1, '7891000200202', 200);" +
                " INSERT INTO pdv_cx (cd_emp, cd_filial, cd_cx, nm_term) VALUES (1, 1, 1, 'CAIXA 01')");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.Filial = new PRC_FILIAL { cd_emp = 1, cd_filial = 1, cgc = "11.222.333/0001-81" };
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            MovimentoCaixa.lngCdUsu = 5;
            Venda.lngCdVd = 30;
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
            // Stays installed for the whole test; Dispose removes it.
            Application.Idle += FechaMensagens;
            clsParametros.WEB_SERVICE_PEC_NORTADEX = "http://127.0.0.1:" + porta + "/wsconvenio";
            clsParametros.CONCENTRADOR_PBM_IP = "127.0.0.1:" + porta;
            clsParametros.CONCENTRADOR_DERMACLUB_IP = "http://127.0.0.1:" + porta + "/";
            clsParametros.CONSIGNET_ENDERECO_COMUNICACAO = "http://127.0.0.1:" + porta + "/consignet";
            clsParametros.CONSIGNET_USUARIO = "FARMACIA1";
            // Stored through Crypt, in the form the parameter is expected to hold.
            clsParametros.CONSIGNET_SENHA = clsFuncoes.Crypt("consig123");
            // PBM type 4 matches tipo_pbm in the cancellation test.
            Executa(Base, "INSERT INTO pbm_credencial (cd_emp, cd_filial, cd_tp_pbm, url) VALUES (1, 1, 4, 'http://127.0.0.1:" + porta + "')");
        }

        [Fact]
        public void Venda_convenio_Nortadex_pelo_cartao_fecha_confirma_e_devolve_parte()
        {
            using (var cartao = new frmNortadexClienteCartao(VendaAtual()))
            {
                cartao.Show();
                Controle<TextBox>(cartao, "txtCartao").Text = "6001000100";
                Assert.Empty(Mensagens(cartao.Confirma));
                Assert.True(cartao.Confirmou);
            }
            using (var recebe = new frmNortadex(30, 0))
            {
                Assert.Empty(Mensagens(recebe.Show));
                Mensagens(recebe.Confirma);
            }
            // Agreement value and payment both take the full 30, at the column's 4 decimals.
            Assert.Equal("30.0000 30.0000", Consulta("SELECT concat_ws(' ', v.vlr_conv, n.vlr_pgto) FROM pdv_vd v JOIN pdv_vd_nortadex n USING (cd_emp, cd_filial, cd_vd)"));

            var venda = new Venda(clsObjetos.CN);
            // Closed first, then confirmed.
            Assert.True(venda.ConfirmaVendaNortadex(enumNortadex.Fechar, 0));
            Assert.True(venda.ConfirmaVendaNortadex(enumNortadex.Confirmar, 0));
            var transacao = Nortadex().Transacoes[Consulta("SELECT nr_transacao FROM pdv_vd_nortadex")];
            // DocFiscal is the receipt number 321, and 3000 cents is 30.00.
            Assert.Equal("CONFIRMADA 321 3000", transacao.Status + " " + transacao.DocFiscal + " " + transacao.ValorCentavos);

            // Answers Yes to the devolution question.
            resposta = DialogResult.Yes;
            using (var devolucao = new frmDevolucaoNortadex())
            {
                devolucao.Show();
                Controle<CheckBox>(devolucao, "chkDevolucaoParcial").Checked = true;
                Controle<ComboBox>(devolucao, "cboCaixa").SelectedValue = 1;
                Controle<TextBox>(devolucao, "txtNrCupom").Text = "321";
                // F6 loads receipt 321 into the grid.
                Tecla(devolucao, Keys.F6);
                // Row 1 is GAZE; returning one unit is worth 10.00.
                var gaze = ((System.Collections.IList)Controle<DataGridView>(devolucao, "gridProdutosCupom").DataSource)[1];
                gaze.GetType().GetProperty("QuantidadeDevolvida").SetValue(gaze, 1L);
                // Both the question and the success notice must appear, in that order.
                Assert.Equal(new[] { "Confirma a devolução do cupom Nortadex?", "Cupom devolvido com sucesso no Nortadex." }, Mensagens(() => Tecla(devolucao, Keys.F2)));
            }
            Assert.Equal(1000, transacao.DevolvidoCentavos);
            Assert.EndsWith("-NORTADEX DEVOLVIDO", Consulta("SELECT dados_adicionais FROM pdv_vd"));
        }

        [Theory]
        [InlineData("6001000200", "CONVENIADO BLOQUEADO")]
        [InlineData("6009999999", "CARTÃO NÃO ENCONTRADO")]
        public void Cartao_Nortadex_recusado_mostra_a_mensagem_e_nao_abre_transacao(string nrCartao, string mensagem)
        {
            using (var cartao = new frmNortadexClienteCartao(VendaAtual()))
            {
                cartao.Show();
                Controle<TextBox>(cartao, "txtCartao").Text = nrCartao;
                // Cleared, so the card number alone identifies the cardholder.
                Controle<TextBox>(cartao, "txtCpf").Text = "";
                Assert.Contains(mensagem, Assert.Single(Mensagens(cartao.Confirma)));
                Assert.False(cartao.Confirmou);
            }
            // No transaction row may be written for a refused card.
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd_nortadex"));
        }

        [Fact]
        public void Venda_PBM_autoriza_com_preco_PBM_e_confirma_no_fechamento()
        {
            var tef = new CliSitefAPI();
            clsOperTEF op = OperacaoPbm("PA100");
            Assert.True(tef.CapturaPreAutorizacaoPBM(ref op));
            var prod = Assert.Single(op.RespAutPBM.ProdsPBM);
            // Quantity 2, gross price 10, PBM price 7.
            Assert.Equal("7891000100101 2 10 7", prod.sCodigoMedicamento + " " + prod.intQtdeAutorizada + " " + prod.dblVlPrecoBruto + " " + prod.dblPrecoPraticado);

            Assert.True(tef.ConfirmaAutorizacaoPBM(ref op));
            Assert.Equal("CONFIRMADA", op.RespAutPBM.sStatusPreAut);
            Assert.Equal("CONFIRMADA", Pbm().PreAutorizacoes["PA100"].Status);
        }

        [Theory]
        [InlineData("PA200", "BENEFICIÁRIO BLOQUEADO NO PROGRAMA")]
        [InlineData("PA999", "AUTORIZAÇÃO NÃO ENCONTRADA")]
        public void PBM_recusada_mostra_a_mensagem_do_concentrador(string autorizacao, string mensagem)
        {
            clsOperTEF op = OperacaoPbm(autorizacao);
            op.LabelMsgOperador = new Label();
            var mensagens = new List<string>();
            // The operator message reaches only the label, so each text change is collected.
            op.LabelMsgOperador.TextChanged += (s, e) => mensagens.Add(op.LabelMsgOperador.Text);
            Assert.False(new CliSitefAPI().CapturaPreAutorizacaoPBM(ref op));
            Assert.Contains(mensagem, mensagens);
            Assert.Empty(op.RespAutPBM.ProdsPBM);
        }

        [Fact]
        public void Venda_cancelada_cancela_a_pre_autorizacao_no_concentrador()
        {
            // Static list read by the concentrator; Dispose resets it.
            ListaPbmItem.PbmItem = new List<PbmItem> { new PbmItem { cd_it = 1, pre_autorizacao = "PA100", numero_sessao = "S1", tipo_pbm = 4 } };
            new NewConcentradorPBM().CancelarVendaPBM(VendaAtual());
            Assert.Equal("CANCELADA", Pbm().PreAutorizacoes["PA100"].Status);
            // Record.Exception returns null when nothing throws, and then the message check fails.
            Exception falha = Record.Exception(() => new NewConcentradorPBM().ConfirmarVendaPBM(VendaAtual()));
            Assert.Equal("Concentrador PBM: pré-autorização PA100 inválida", falha?.Message);
        }

        [Fact]
        public void DermaClub_da_desconto_ao_cliente_do_programa_e_finaliza_com_a_venda()
        {
            var dermaClub = new ConcentradorPBM.DermaClub(1033, "PDV00001", "S1", 1);
            var itens = new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(1, 1, 30);
            using (var credencial = new frmCredencialDermaClub(ref dermaClub, itens, "123.456.789-09", false))
            {
                credencial.Show();
                Assert.Empty(Mensagens(credencial.Confirma));
                var descontos = credencial.listaDescontoRetorno.credenciaisStatus[0].itensDesconto;
                // 3.00 off DIPIRONA, nothing off GAZE.
                Assert.Equal(new double?[] { 3.0, 0 }, descontos.Select(d => d.descTotal));
            }
            // codigoProduto is the DIPIRONA barcode as a number. 321 is the receipt.
            var fim = dermaClub.FinalizarVenda(new List<ConcentradorPBM.ItemDescontoFinalizarVenda> { new ConcentradorPBM.ItemDescontoFinalizarVenda { idCampanha = 1033, codigoProduto = 7891000100101, descTotal = 3 } }, 321);
            Assert.Equal("FINALIZADA 321", Pbm().VendasDermaClub[fim.nsuHost.Value]);
        }

        [Fact]
        public void DermaClub_recusa_quem_nao_e_do_programa_com_a_mensagem_do_concentrador()
        {
            var dermaClub = new ConcentradorPBM.DermaClub(1033, "PDV00001", "S1", 1);
            using (var credencial = new frmCredencialDermaClub(ref dermaClub, new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(1, 1, 30), "987.654.321-00", false))
            {
                credencial.Show();
                Assert.Equal("DermaClub: CPF 98765432100 não cadastrado no DermaClub", Assert.Single(Mensagens(credencial.Confirma)));
            }
        }

        [Fact]
        public void Consignet_consulta_a_margem_e_consigna_a_venda_em_folha_ate_o_limite()
        {
            Executa(Base, "INSERT INTO rc_cli (cd_emp, cd_cli, cgc_cpf, id_consignet) VALUES (1, 7, '12345678909', 'SRV7');" +
                " INSERT INTO rc_cli_conv (cd_emp, cd_conv, tp_conv, id_consignet) VALUES (1, 40, 4, 'PREF40');" +
                " INSERT INTO rc_cli_conv_rc_cli (cd_emp, cd_cli, cd_conv, matricula) VALUES (1, 7, 40, 'M123')");
            // Reached by name: a rename makes GetType return null and the test fail with
            // NullReferenceException.
            Type tipo = typeof(Venda).Assembly.GetType("PDVNFCe.Convenio.ApiConsignet");
            Assert.True((bool)tipo.GetMethod("ConvenioEhConsignet").Invoke(null, new object[] { 1, 40L }));
            // Built through the constructor with a single null argument.
            object consignet = Activator.CreateInstance(tipo, new object[] { null });
            Func<string, object[], object> chama = (metodo, args) => tipo.GetMethod(metodo).Invoke(consignet, args);
            Assert.True((bool)chama("TentaConectar", new object[0]));
            Assert.True((bool)chama("ConsultaSaldo", new object[] { 7L, 40L }));
            // Balance formatted in pt-BR.
            Assert.Equal("200,00", chama("GetSaldo", new object[0]));

            var vd = VendaAtual();
            vd.cd_cli = 7;
            vd.cd_conv = 40;
            Assert.True((bool)chama("ConsignaFolha", new object[] { vd, "2", "15.00" }));
            Assert.Equal("1001", chama("GetContrato", new object[0]));
            // The second request goes over the margin left after the first and must be refused
            // with the host's message.
            Assert.False((bool)chama("ConsignaFolha", new object[] { vd, "10", "50.00" }));
            Assert.Equal("MARGEM CONSIGNAVEL INSUFICIENTE", tipo.GetProperty("MsgRetorno").GetValue(consignet));
        }

        // A Consignet sai do ar depois da consulta da margem: a consignação volta recusada com o erro genérico.
        [Fact]
        public void Consignet_fora_do_ar_na_consignacao_recusa_com_o_erro_generico()
        {
            Executa(Base, "INSERT INTO rc_cli (cd_emp, cd_cli, cgc_cpf, id_consignet) VALUES (1, 7, '12345678909', 'SRV7');" +
                " INSERT INTO rc_cli_conv (cd_emp, cd_conv, tp_conv, id_consignet) VALUES (1, 40, 4, 'PREF40');" +
                " INSERT INTO rc_cli_conv_rc_cli (cd_emp, cd_cli, cd_conv, matricula) VALUES (1, 7, 40, 'M123')");
            Type tipo = typeof(Venda).Assembly.GetType("PDVNFCe.Convenio.ApiConsignet");
            object consignet = Activator.CreateInstance(tipo, new object[] { null });
            Assert.True((bool)tipo.GetMethod("ConsultaSaldo").Invoke(consignet, new object[] { 7L, 40L }));

            // A fresh free port with nothing listening, so the consignation call cannot connect.
            clsParametros.CONSIGNET_ENDERECO_COMUNICACAO = "http://127.0.0.1:" + PortaLivre() + "/consignet";
            var vd = VendaAtual();
            vd.cd_cli = 7;
            vd.cd_conv = 40;
            Assert.False((bool)tipo.GetMethod("ConsignaFolha").Invoke(consignet, new object[] { vd, "2", "15.00" }));
            Assert.Equal("Houve um erro genérico", tipo.GetProperty("MsgRetorno").GetValue(consignet));
        }

        // Sob o Mono, o primeiro SoapHttpClientProtocol do processo (o FarmaPop de DralaRenTests) troca o sistema de
        // configuração pelo do ASP.NET, que não lê o .config dos testes: o cliente Nortadex ficaria sem endpoint.
        // Ainda sob o Mono, a chamada síncrona (WCF, HttpWebRequest) pode continuar no contexto de sincronização da thread
        // que espera por ela: com o das telas, só terminava no tempo limite (60 s, 100 s) quando havia uma só CPU.
        internal static void ConfiguracaoDoProcesso()
        {
            // Stops Windows Forms from installing its context when the first control is created.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Also clears any context already installed on this thread.
            SynchronizationContext.SetSynchronizationContext(null);
            FieldInfo sistema = Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                .GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The field is checked for null, and only the ASP.NET configuration system is
            // replaced.
            if (sistema != null && sistema.GetValue(null)?.GetType().Name == "HttpConfigurationSystem")
                sistema.SetValue(null, Activator.CreateInstance(sistema.DeclaringType.Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
        }

        private static clsOperTEF OperacaoPbm(string autorizacao)
        {
            // Receipt 321 is nr_ecf of sale 30. The operator is the user set in MovimentoCaixa.
            var op = new clsOperTEF { sNrCupom = "321", sDataVenda = DateTime.Today.ToString("dd/MM/yyyy"), sHoraVenda = "101500", sOperador = "5" };
            op.RespAutPBM.eTipoPBM = enumTpConv.TransCenter;
            op.RespAutPBM.sNrAutorizacaoPBM = autorizacao;
            return op;
        }

        private static PDV_VD VendaAtual()
        {
            var vd = new PDV_VD();
            Assert.True(new Venda(clsObjetos.CN).getVendaAtual(ref vd, false));
            return vd;
        }

        private Servidores.Nortadex Nortadex()
        {
            return hospedeiro.Servicos.OfType<Servidores.Nortadex>().Single();
        }

        private Servidores.Pbm Pbm()
        {
            return hospedeiro.Servicos.OfType<Servidores.Pbm>().Single();
        }

        private static void Tecla(Form tela, Keys tecla)
        {
            // Calls the form's private "<TypeName>_KeyDown" handler, with the form as sender.
            tela.GetType().GetMethod(tela.GetType().Name + "_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, new KeyEventArgs(tecla) });
        }

        // Devolve os textos das caixas de mensagem que a ação abriu (FechaMensagens as responde todas).
        private List<string> Mensagens(Action acao)
        {
            // Cleared first, so only this action's boxes are returned.
            mensagens.Clear();
            acao();
            return new List<string>(mensagens);
        }

        private void FechaMensagens(object s, EventArgs e)
        {
            // Only forms from the Windows Forms assembly (message boxes), never the program's
            // screens.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Assembly == typeof(Form).Assembly).ToArray())
            {
                mensagens.Add(Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) ?? f.Text));
                // Setting DialogResult closes the modal box with the chosen answer.
                f.DialogResult = resposta;
            }
        }

        public void Dispose()
        {
            Application.Idle -= FechaMensagens;
            hospedeiro.Dispose();
            ListaPbmItem.PbmItem = null;
            // Static parameters are cleared, so later classes never call this test's stopped host.
            clsParametros.WEB_SERVICE_PEC_NORTADEX = clsParametros.CONCENTRADOR_PBM_IP = clsParametros.CONCENTRADOR_DERMACLUB_IP = clsParametros.CONSIGNET_ENDERECO_COMUNICACAO = "";
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            clsObjetos.CN.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }

        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                // Invariant culture, so decimals come back with '.' despite the pt-BR thread
                // culture.
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }
    }
}
