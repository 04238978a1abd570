using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
    // Marka, PosConnect, NetPoints e o aceite LGPD: a venda 20 (20,00, cliente 2 da retaguarda) fechada pela tela de pagamento,
    // com os serviços de stubs/Servidores numa porta livre.
    [Collection("DiretorioCorrente")]
    public class MarkaPosConnectTests : IDisposable
    {
        /// <summary>
        /// The process id in the name gives each test process its own database.
        /// </summary>
        private static readonly string Base = "pdvnfce_test_marka_" + Process.GetCurrentProcess().Id;
        private const string Cpf = "52998224725";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "marka_teste_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro servidores;
        private bool? confirmou;

        public MarkaPosConnectTests()
        {
            PbmTests.ConfiguracaoDoProcesso();
            // pt-BR makes the typed "20,00" read as twenty. Dispose restores the original culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            BaseNFCe(Base, dirTeste, porta);
            // Sale 20 is open (st_vd -1), and its items 12 + 8 match the 20,00 total.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce)" +
                "   VALUES (1, 1, 20, 1, 2, -1, current_date, now(), 20, 0, 20, 1);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd, qtde_ponto_fidel, cd_vend)" +
                "   VALUES (1, 1, 20, 1, 100, 1, 1, 12, 12, 0, 12, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG', 1, 1)," +
                "          (1, 1, 20, 2, 200, 1, 1, 8, 8, 0, 8, 0, '30051090', 5102, 'F', 0, 'UN', '7891000002001', 'GAZE ESTERIL', 1, 1)");
            AbreCaixaNFCe(Base);
            // This points the payment screen at the sale inserted above.
            Venda.lngCdVd = 20;
            servidores = new Servidores.Hospedeiro(porta);
            servidores.Inicia();
        }

        // A loja na Marka, com os pontos nela (a retaguarda vem na NetPoints): 500 pontos = R$ 5,00 para resgate, mostrados
        // ao abrir o pagamento; a venda pontua R$ 1 = 1 ponto.
        [Fact]
        public void Marka_mostra_o_saldo_e_pontua_a_venda_no_fechamento()
        {
            Parametros("TP_INTEGRACAO_FIDEL=2", "CONTROLE_PONTOS_EXTERNO=0", "URL_CARTAO_MARKA=http://127.0.0.1:" + porta + "/marka", "FLAG_IMP_SALDO_MARKA=1");
            Executa(Base, "UPDATE pdv_vd SET nr_cartao_marka = '" + Cpf + "'");
            var marka = servidores.Servicos.OfType<Servidores.Marka>().Single();
            marka.Pontos[Cpf] = 500;
            string saldo = null;

            // The balance is read before paying, as it is shown when the screen opens.
            Paga(t => { saldo = Campo(t, "lblFidelidadeValorAtual").Text; Dinheiro(t, "20,00"); Tecla(t, Keys.F2); });

            Assert.True(confirmou);
            Assert.Equal("5,00", saldo);
            // 500 points plus the 20 earned by this R$ 20,00 sale at R$ 1 = 1 point gives 520.
            Assert.Equal(520, marka.Pontos[Cpf]);
            Assert.Equal("0 1", Consulta("SELECT concat_ws(' ', st_vd, envio_marka) FROM pdv_vd"));
            Assert.Contains(janelas, j => j.StartsWith("frmBrowserMarka") && j.Contains("Pontos: 520"));
        }

        [Fact]
        public void Cartao_pago_no_terminal_POS_pelo_PosConnect_entra_na_venda_e_o_pedido_e_baixado_no_fechamento()
        {
            PagaNoTerminalPos();

            Assert.True(confirmou);
            Assert.Equal("0 20.0000", Consulta("SELECT concat_ws(' ', st_vd, vlr_cartao) FROM pdv_vd"));
            Assert.Equal("1 10 3 VISA 20.0000", Consulta("SELECT concat_ws(' ', trn_pos, cd_adm_cartao, cod_bandeira, ds_bandeira, vl_cartao) FROM pdv_vd_tef"));
            Assert.Equal("BAIXADO PAGO CREDIT PB0000001 A000001", Consulta("SELECT concat_ws(' ', status_pedido_pos_connect, status_pagamento, tipo_transacao," +
                " numero_serie_terminal_pos, cd_autorizacao_bandeira) FROM pdv_vd_pos_connect_pedido_pagamento"));
            var pedido = servidores.Servicos.OfType<Servidores.PosConnect>().Single().Pedidos["or_000001"];
            // The charge amount is in cents: 2000 is R$ 20,00.
            Assert.Equal("paid 2000", pedido["status"] + " " + pedido["charges"][0]["amount"]);
            Assert.True((bool)pedido["closed"]);
        }

        // A nota cancelada (como frmCancelNota) avisa que o pagamento no POS não é estornado e cancela o pedido no PosConnect.
        [Fact]
        public void Nota_cancelada_avisa_do_pagamento_no_POS_e_cancela_o_pedido_PosConnect()
        {
            PagaNoTerminalPos();
            var vd = new PDVNFCe.ClassesBD.PDV_VD { cd_emp = 1, cd_filial = 1, cd_vd = 20 };
            clsObjetos.CN.getReg(ref vd);
            var venda = new Venda(clsObjetos.CN) { DadosVenda = vd };

            Janelas(() => Assert.True(venda.CancelaVendaFinalizada(false)));

            Assert.Contains(janelas, j => j.Contains("O pagamento Pos Connect da venda não será estornado"));
            Assert.Equal("1 CANCELADO", Consulta("SELECT concat_ws(' ', (SELECT st_vd FROM pdv_vd), status_pedido_pos_connect) FROM pdv_vd_pos_connect_pedido_pagamento"));
            Assert.Equal("canceled", (string)servidores.Servicos.OfType<Servidores.PosConnect>().Single().Pedidos["or_000001"]["status"]);
        }

        // Venda de troca de pontos: o resgate é confirmado no NetPoints antes da nota, ou a venda não fecha.
        [Theory]
        [InlineData(5000, 2700, true)]
        [InlineData(2000, 2000, false)]
        public void Troca_de_pontos_NetPoints_e_confirmada_no_fechamento(int saldo, int resta, bool fechou)
        {
            Parametros("URL_WS_NETPOINTS=http://127.0.0.1:" + porta + "/netpoints/ws/ResgateProdutosServiceEndpointImpl?wsdl");
            Executa(Base, "UPDATE pdv_vd SET vd_troca_fidel = 1, cd_cli_troca_fidel = 2");
            var netPoints = servidores.Servicos.OfType<Servidores.NetPoints>().Single();
            netPoints.Pontos[long.Parse(Cpf)] = saldo;

            // The screen is closed here only if F2 left it open, which happens when the redemption
            // is refused.
            Paga(t => { Dinheiro(t, "20,00"); Tecla(t, Keys.F2); if (!t.IsDisposed) t.Close(); });

            Assert.Equal(fechou, confirmou);
            Assert.Equal(resta, netPoints.Pontos[long.Parse(Cpf)]);
            Assert.Equal(fechou ? "0" : "-1", Consulta("SELECT st_vd FROM pdv_vd"));
            Assert.Equal(!fechou, janelas.Any(j => j.Contains("Saldo de pontos insuficiente")));
        }

        // Ao fechar a venda (F2), o cliente sem resposta LGPD é consultado e o aceite é gravado; quem já respondeu não é perguntado.
        [Theory]
        [InlineData(null, "1 " + Cpf)]
        [InlineData(2, "")]
        public void Aceite_LGPD_do_cliente_e_pedido_ao_fechar_a_venda(int? aceite, string gravado)
        {
            // The upsert works whether or not the base already has configuration row 1.
            Executa(Base, "INSERT INTO glb_config_aceite_lgpd VALUES (1, 1, 0, 0, 0, 1, 'AUTORIZA O USO DOS SEUS DADOS?') ON CONFLICT (cd_config_aceite_lgpd) DO UPDATE" +
                " SET ativa_valid_clientes_avista = 1, notificar_pend_aceite = 1, msg_confirma_pinpad = 'AUTORIZA O USO DOS SEUS DADOS?';" +
                " UPDATE rc_cli SET aceite_lgpd = " + (aceite?.ToString() ?? "NULL") + " WHERE cd_cli = 2");
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmAceiteLgpd)] = f => { Campo(f, "txtDocumento").Text = Cpf; ((frmModelo)f).Confirma(); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F2); });
            }

            // The question appears only for the client whose acceptance is NULL.
            Assert.Equal(aceite == null, janelas.Any(j => j.StartsWith("frmAceiteLgpd") && j.Contains("AUTORIZA O USO DOS SEUS DADOS?")));
            // With no acceptance row, string_agg yields NULL, which the test expects as an empty
            // string.
            Assert.Equal(gravado, Consulta("SELECT string_agg(aceite_lgpd || ' ' || documento_aceite, ',') FROM pdv_aceite_lgpd_rc_cli WHERE cd_cli = 2"));
        }

        // A venda 20 paga no crédito no terminal POS pelo PosConnect (F5) e fechada (F2).
        private void PagaNoTerminalPos()
        {
            Parametros("LIBERA_ACESSO_POS_CONNECT=1");
            Executa(Base, "UPDATE pos_connect_configuracao SET url_comunicacao = 'http://127.0.0.1:" + porta + "/posconnect'");
            respostas[typeof(frmRecbtoPosConnect)] = f => { Campo(f, "txtTipo").Text = "2"; ((frmModelo)f).Confirma(); };
            // F2 is sent only if the PosConnect payment left the screen open.
            Paga(t => { Tecla(t, Keys.F5); if (!t.IsDisposed) Tecla(t, Keys.F2); });
        }

        // Como frmVendas.FinalizaVenda abre a tela.
        private frmFinalizaVenda Paga(Action<frmFinalizaVenda> passos)
        {
            // confirmou stays null until the screen calls back, so Assert.True(confirmou) also
            // fails when the callback never runs.
            var tela = new frmFinalizaVenda(c => confirmou = c, null);
            var bemMais = new Fidelidade.BemMais(clsObjetos.CN);
            var reshop = new Convenio.ApiReShop();
            var cresceVendas = new Convenio.ApiCresceVendas(clsObjetos.CN);
            var propz = new Convenio.ApiPropz(clsObjetos.CN);
            // The setters take ref parameters, which must be variables, hence the locals.
            tela.SetBemMaisFidelidade(ref bemMais);
            tela.SetApiReShop(ref reshop);
            tela.SetApiCresceVendas(ref cresceVendas);
            tela.SetApiPropz(ref propz);
            vistas.Add(tela);
            Janelas(() => { tela.Show(); passos(tela); });
            return tela;
        }

        private static void Dinheiro(frmFinalizaVenda tela, string valor)
        {
            Tecla(tela, Keys.F3);
            Campo(tela, "txtVlrDinheiro").Text = valor;
            // Setting Text from code does not raise the WinForms Leave event, so the private
            // handler is called by reflection. That is how the typed cash amount reaches the
            // payment.
            typeof(frmFinalizaVenda).GetMethod("txtVlrDinheiro_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, EventArgs.Empty });
        }

        // Os parâmetros vão para os dados da loja do teste e são lidos como o programa os lê.
        private static void Parametros(params string[] valores)
        {
            foreach (string v in valores)
                Executa(Base, "INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES (1, 1, '" + v.Split('=')[0] + "', '" + v.Substring(v.IndexOf('=') + 1) + "')");
            // Reloaded so the program sees the rows just inserted.
            clsParametros.CarregaParametros();
        }

        private void Janelas(Action acao)
        {
            Apoio.Janelas(acao, vistas, janelas, respostas);
        }

        public void Dispose()
        {
            servidores.Dispose();
            // A fresh instance keeps a PosConnect configuration loaded during this test out of the
            // next one.
            clsObjetos.ConfiguracoesPosConnect = new PDVNFCe.Integracoes.PosConnect.Classes.Config.PosConnectConfig();
            // This removes every store parameter the test added, then reloads.
            Executa(Base, "DELETE FROM pdv_parametro WHERE cd_filial = 1");
            clsParametros.CarregaParametros();
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
