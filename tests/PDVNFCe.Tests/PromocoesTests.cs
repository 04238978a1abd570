using Npgsql;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Convenio;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.OpenCashBack;
using PDVNFCe.OpenCashBack.DTO;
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
    public class PromocoesTests : IDisposable
    {
        /// <summary>
        /// The process id goes into the database name so test runs in separate processes each
        /// create and drop their own database.
        /// </summary>
        private static readonly string Base = "pdvnfce_test_promocoes_" + System.Diagnostics.Process.GetCurrentProcess().Id;
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        /// <summary>
        /// Captured before the constructor switches to pt-BR, so Dispose can put the thread back as
        /// it was.
        /// </summary>
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private static readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;
        private readonly List<string> mensagens = new List<string>();

        public PromocoesTests()
        {
            // Decimal comma from here on: the "0,57" balance in the Cresce Vendas test comes from
            // this culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // Dropped first so a database left by an aborted run does not make CREATE DATABASE
            // fail.
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder until the schema is found. If it never is,
            // GetDirectoryName returns null at the root and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // Sale 30 is item 1 (2 x 10 = 20) plus item 2 (1 x 10 = 10), so 30 in all. The
            // expected discounts below are taken from this total.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, nr_ecf, cgc_cpf, vlr_vd, vlr_desc, vlr_liq_vd) VALUES (1, 1, 30, 1, 0, 321, '123.456.789-09', 30, 0, 30);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, cd_barras, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, ds_prod_vd) VALUES" +
                " (1, 1, 30, 1, 100, '7891000100101', 1, 2, 10, 20, 0, 20, 'DIPIRONA'), (1, 1, 30, 2, 200, '7891000200202', 1, 1, 10, 10, 0, 10, 'GAZE')");

            // These are static fields, so their values carry over to every other test that reads
            // them.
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
            // Each modal message box runs its own loop, which raises Idle. The handler closes the
            // box there, so the calling code goes on instead of waiting.
            Application.Idle += FechaMensagens;
            clsParametrosPromo.USA_BELTARO_PROMO = true;
            clsParametrosPromo.URL_BELTARO_PROMO = "http://127.0.0.1:" + porta + "/beltaropromo";
            clsParametrosPromo.BELTARO_PROMO_COMPANY = "1";
            clsObjetos.openCashBackHabilitado = true;
            clsObjetos.urlOpenCashBack = "http://127.0.0.1:" + porta + "/opencashback";
            clsObjetos.emailOpenCashBack = "pdv@farmaciamodelo.com.br";
            clsObjetos.senhaOpenCashBack = "ock123";
            clsObjetos.accessTokenOpenCashBack = "";
            clsPromo.FlagPromoOffline = false;
            clsParametros.CRESCE_VENDAS_LIBERADO_PARA_FILIAL = true;
            clsParametros.CRESCE_VENDAS_URL = "http://127.0.0.1:" + porta + "/crescevendas";
            clsParametros.PROPZ_HABILITADO = true;
            clsParametros.PROPZ_URL = "http://127.0.0.1:" + porta + "/propz";
            clsParametros.TP_INTEGRACAO_FIDEL = enumTpIntegracaoFidel.Dotz;
            clsParametros.DOTZ_URL = "http://127.0.0.1:" + porta + "/dotz";
            clsParametros.FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL = true;
            clsParametros.FIDELIDADE_BEMMAIS_URL_WEBSERVICE = "http://127.0.0.1:" + porta + "/bemmais";
            clsParametros.FIDELIDADE_BEMMAIS_TOKEN_ACESSO = "BEMMAIS-LOJA1";
            clsParametros.FIDELIDADE_BEMMAIS_PERC_DESC_PRIMEIRA_COMPRA = 10;
            clsParametros.RESHOP_URL = "http://127.0.0.1:" + porta + "/reshop";
            clsParametros.RESHOP_USER = "farmacia1";
            clsParametros.RESHOP_SENHA = "reshop123";
        }

        // Com o cliente identificado (7), o aniversário dele vai entre os eventos ao Beltaro Promo.
        [Theory]
        [InlineData("NULL")]
        [InlineData("7")]
        public void Venda_de_dois_itens_leva_o_desconto_Beltaro_Promo_e_o_confirma_no_fechamento(string cdCli)
        {
            // Client 7 is inserted in both cases. cdCli is pasted into the UPDATE as SQL text, so
            // "NULL" leaves the sale with no client.
            Executa(Base, "INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli, cgc_cpf, dt_nasc) VALUES (1, 7, 'JOSE', '12345678909', '1990-08-15'); UPDATE pdv_vd SET cd_cli = " + cdCli);
            var venda = new Venda(clsObjetos.CN);
            venda.SetBeltaroPromo(new clsDescontosPromo());
            Assert.Empty(Mensagens(() => venda.AplicaDescontosVenda(VendaAtual())));
            // A discount of 3 on the 30 total leaves 27.
            Assert.Equal("3.0000 27.0000", Consulta("SELECT concat_ws(' ', vlr_desc_itens, vlr_liq_vd) FROM pdv_vd"));

            // The private method is found by name. If it is renamed, GetMethod returns null and
            // Invoke throws.
            using (var tela = new frmFinalizaVenda(c => { }, null))
                Assert.Empty(Mensagens(() => Assert.True((bool)typeof(frmFinalizaVenda).GetMethod("ConfirmacaoBeltaroPromo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, null))));
            // The discount confirmed at closing is the same 3 that was applied to the items.
            Assert.Equal(3m, Promo().Confirmados.Single().Desconto);
            Assert.Equal("12", Consulta("SELECT mapversion_linxpromo FROM pdv_vd"));
        }

        [Fact]
        public void Recusa_do_Beltaro_Promo_mostra_a_mensagem_e_a_venda_segue_sem_desconto()
        {
            // With company "9" the service refuses, and the only message shown is the refusal.
            clsParametrosPromo.BELTARO_PROMO_COMPANY = "9";
            var venda = new Venda(clsObjetos.CN);
            venda.SetBeltaroPromo(new clsDescontosPromo());
            Assert.Contains("Não existe um mapa válido", Assert.Single(Mensagens(() => venda.AplicaDescontosVenda(VendaAtual()))));
            // coalesce because vlr_desc_itens may stay null when no discount was applied.
            Assert.Equal("0.0000 30.0000", Consulta("SELECT concat_ws(' ', coalesce(vlr_desc_itens, 0), vlr_liq_vd) FROM pdv_vd"));
        }

        // Duas linhas do mesmo produto com o desconto do Beltaro Promo (tipo 32): sem benefício, as duas voltam ao preço de tabela.
        [Fact]
        public void Sem_beneficio_do_Beltaro_Promo_as_duas_linhas_do_mesmo_produto_voltam_ao_preco_de_tabela()
        {
            // Both rows become product 100 at 10 with 1 off and type 32. The table price is 10,
            // which is the value both rows must go back to.
            Executa(Base, "INSERT INTO est_prod_preco (cd_emp, cd_filial, cd_prod, vlr_tabela) VALUES (1, 1, 100, 10);" +
                " UPDATE pdv_vd_it SET cd_prod = 100, cd_barras = '7891000100101', ds_prod_vd = 'DIPIRONA', qt_it = 1, vlr_it = 10, vlr_tot_it = 10, vlr_desc_it = 1, vlr_liq_it = 9, tipo_desconto = 32");
            clsParametrosPromo.BELTARO_PROMO_COMPANY = "9";
            var venda = new Venda(clsObjetos.CN);
            venda.SetBeltaroPromo(new clsDescontosPromo());
            // The messages are not checked here, but Mensagens is still needed so the refusal box
            // gets closed.
            Mensagens(() => venda.AplicaDescontosVenda(VendaAtual()));
            Assert.Equal("1 0.0000 10.0000 0, 2 0.0000 10.0000 0", Consulta("SELECT string_agg(concat_ws(' ', cd_it, vlr_desc_it, vlr_liq_it, tipo_desconto), ', ' ORDER BY cd_it) FROM pdv_vd_it"));
        }

        [Fact]
        public void Venda_com_OpenCashBack_usa_o_saldo_com_o_token_e_confirma_o_pedido()
        {
            var dto = new FinalizaVendaOpencashbackDto { DocumentoCliente = "12345678909", ClienteTemCadastroNaOpencashback = true, SaldoDisponivelTotal = 15, DadosVendaAtual = VendaAtual() };
            // Service amounts are in cents: the limit 300 is stored as 3.0000, and the balance 15
            // becomes 1500 below.
            Assert.Equal(300, OpenCashBackBase.EnviarPreVendaOpenCashback(ref dto).CashbackLimit);
            Assert.Equal("15.0000 3.0000 1 0", Consulta("SELECT concat_ws(' ', cashback_saldo_total, cashback_limite_venda, autentic_dois_fatores, confirmado) FROM pdv_vd_opencashback"));

            Assert.True(OpenCashBackApi.TokenDoisFatoresOpenCashBack(dto.ExternalId));
            // The token is the one the fake service generated for this order.
            Assert.True(OpenCashBackApi.ValidarTokenOpenCashBack(dto.ExternalId, Cashback().Pedidos[dto.ExternalId].Token));
            var confirmado = OpenCashBackApi.EditarPedidoOpenCashBack(new EditSaleRequest { Status = "done", Cashback = 300 }, dto.ExternalId);
            Assert.Equal(135, confirmado.CashbackReceived);
            // 1500 - 300 + 135 = 1335: the balance loses what was spent and gains what was earned.
            Assert.Equal(1500 - 300 + 135, confirmado.OckSaasOrder.Customer.Wallet.Balance);
        }

        // Meio quilo a 12,30 vale 615 centavos e 1,15 vale 115: o pedido leva 730, não a quantidade inteira nem o centavo cortado.
        [Fact]
        public void Pedido_OpenCashBack_leva_o_total_do_item_fracionado_com_os_centavos_certos()
        {
            Executa(Base, "UPDATE pdv_vd_it SET qt_it = 0.5, vlr_it = 12.30 WHERE cd_it = 1; UPDATE pdv_vd_it SET vlr_it = 1.15 WHERE cd_it = 2");
            var dto = new FinalizaVendaOpencashbackDto { DocumentoCliente = "12345678909", ClienteTemCadastroNaOpencashback = true, SaldoDisponivelTotal = 15, DadosVendaAtual = VendaAtual() };
            OpenCashBackBase.EnviarPreVendaOpenCashback(ref dto);
            Assert.Equal(730, Cashback().Pedidos[dto.ExternalId].Liquido);
        }

        [Fact]
        public void Token_OpenCashBack_errado_e_recusado_e_a_venda_segue_sem_usar_o_saldo()
        {
            var dto = new FinalizaVendaOpencashbackDto { DocumentoCliente = "12345678909", ClienteTemCadastroNaOpencashback = true, SaldoDisponivelTotal = 15, DadosVendaAtual = VendaAtual() };
            OpenCashBackBase.EnviarPreVendaOpenCashback(ref dto);
            Assert.True(OpenCashBackApi.TokenDoisFatoresOpenCashBack(dto.ExternalId));
            Assert.False(OpenCashBackApi.ValidarTokenOpenCashBack(dto.ExternalId, "000000"));
            // After a rejected token, asking for 300 gives nothing back; the same order sent with
            // 0 still returns 150.
            Assert.Equal(0, OpenCashBackApi.EditarPedidoOpenCashBack(new EditSaleRequest { Status = "done", Cashback = 300 }, dto.ExternalId).CashbackReceived);
            Assert.Equal(150, OpenCashBackApi.EditarPedidoOpenCashBack(new EditSaleRequest { Status = "done", Cashback = 0 }, dto.ExternalId).CashbackReceived);
        }

        [Fact]
        public void Venda_cancelada_cancela_o_pedido_OpenCashBack()
        {
            var dto = new FinalizaVendaOpencashbackDto { DocumentoCliente = "12345678909", ClienteTemCadastroNaOpencashback = true, SaldoDisponivelTotal = 15, DadosVendaAtual = VendaAtual() };
            OpenCashBackBase.EnviarPreVendaOpenCashback(ref dto);
            Assert.True(OpenCashBackBase.CancelaOpenCashBack(VendaAtual()));
            Assert.Equal("cancelled", Cashback().Pedidos[dto.ExternalId].Status);
            // confirmado was 0 after the pre-sale and is 2 after cancelling.
            Assert.Equal("2", Consulta("SELECT confirmado FROM pdv_vd_opencashback"));
        }

        [Fact]
        public void Cresce_Vendas_da_desconto_nos_itens_e_pontua_a_venda_finalizada()
        {
            var venda = new Venda(clsObjetos.CN);
            var cresceVendas = new ApiCresceVendas(clsObjetos.CN);
            venda.SetApiCresceVendas(ref cresceVendas);
            venda.AplicaDescontosVenda(VendaAtual());
            // A discount of 1.5 on 30 leaves 28.5.
            Assert.Equal("1.5000 28.5000", Consulta("SELECT concat_ws(' ', vlr_desc_itens, vlr_liq_vd) FROM pdv_vd"));

            Assert.True(cresceVendas.FinalizaVendas(30));
            // Balance is joined to the string through the current culture, hence the comma.
            Assert.Equal("28 0,57", cresceVendas.Pontos + " " + cresceVendas.Balance);
        }

        [Fact]
        public void Propz_da_desconto_ao_cliente_e_confirma_a_venda()
        {
            var propz = new ApiPropz(clsObjetos.CN) { sCgcCpf = "123.456.789-09" };
            var itens = new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(1, 1, 30);
            propz.BuscaDescontosItens(30, VendaAtual(), ref itens);
            // Per-item discounts 2 + 1 = 3, with the items in cd_it order.
            Assert.Equal(new[] { 2.0, 1.0 }, itens.Select(i => i.vlr_desc_it));
            Assert.True(propz.ConfirmaDescontosItensVenda(30));
            // Exactly one confirmation was recorded, so confirming does not send twice.
            Assert.Single(hospedeiro.Servicos.OfType<Servidores.Propz>().Single().Confirmadas);
        }

        [Theory]
        [InlineData("12345678909", true, 130)]
        [InlineData("98765432100", false, 100)]
        public void Dotz_pontua_a_compra_so_do_participante(string cartao, bool aceita, int saldo)
        {
            // Static field, cleared in Dispose.
            clsObjetos.strCartaoDotz = cartao;
            Assert.Equal(aceita, new DotzServices(clsObjetos.CN).PostCompra(VendaAtual()));
            // Only the participant's balance is read. It goes from 100 to 130 (100 plus the sale
            // total of 30), and for the other card it stays at 100.
            Assert.Equal(saldo, hospedeiro.Servicos.OfType<Servidores.Dotz>().Single().Saldos["12345678909"]);
        }

        [Fact]
        public void Bem_Mais_da_o_desconto_de_primeira_compra_ate_ela_ser_confirmada()
        {
            var bemMais = new Fidelidade.BemMais(clsObjetos.CN) { cpfCliente = "12345678909" };
            Assert.True(bemMais.ClientePossuiBemMais);
            string motivo = "";
            // 10 is the FIDELIDADE_BEMMAIS_PERC_DESC_PRIMEIRA_COMPRA value set in the constructor.
            Assert.Equal(10m, bemMais.DescontoFinalVenda(ref motivo));
            Assert.Equal("Desconto Primeira Compra", motivo);

            bemMais.ConfirmarPrimeiraCompra();
            Assert.Equal(0m, bemMais.DescontoFinalVenda(ref motivo));
            Assert.False(new Fidelidade.BemMais(clsObjetos.CN) { cpfCliente = "98765432100" }.ClientePossuiBemMais);
        }

        [Fact]
        public void ReShop_da_o_desconto_da_campanha_e_pontua_a_venda_confirmada()
        {
            // Set only in this test; Dispose resets it to the default.
            clsParametros.MOTOR_DE_DESCONTO_FILIAL = enumMotorDesconto.reshop;
            var venda = new Venda(clsObjetos.CN);
            var reshop = new ApiReShop { CodVendedor = "3", NrLoja = "1" };
            venda.SetApiReShop(ref reshop);
            venda.AplicaDescontosVenda(VendaAtual());
            // 301 is the NSU that the service keys its operations by below.
            Assert.Equal("3.0000 27.0000 301", Consulta("SELECT concat_ws(' ', vlr_desc_itens, vlr_liq_vd, nsu_vnd) FROM pdv_vd"));

            Assert.True(reshop.EnviaDadosProcessaOperacao(30));
            var servico = hospedeiro.Servicos.OfType<Servidores.Reshop>().Single();
            Assert.Equal("CONFIRMADA", servico.Operacoes["301"].Status);
            // 27 points, the same as the sale's net value.
            Assert.Equal(27, servico.Pontos["12345678909"]);
        }

        private static PDV_VD VendaAtual()
        {
            var vd = new PDV_VD();
            // Fails here if sale 30 is not found, rather than passing an empty sale on.
            Assert.True(new Venda(clsObjetos.CN).getVendaAtual(ref vd, false));
            return vd;
        }

        private Servidores.Promo Promo()
        {
            // Single throws unless the host has exactly one service of this type.
            return hospedeiro.Servicos.OfType<Servidores.Promo>().Single();
        }

        private Servidores.Cashback Cashback()
        {
            return hospedeiro.Servicos.OfType<Servidores.Cashback>().Single();
        }

        // Devolve os textos das caixas de mensagem que a ação abriu (FechaMensagens as responde todas).
        private List<string> Mensagens(Action acao)
        {
            mensagens.Clear();
            acao();
            // A copy, so boxes closed by later Idle events do not change the result.
            return new List<string>(mensagens);
        }

        private void FechaMensagens(object s, EventArgs e)
        {
            // Only forms from the WinForms assembly itself are closed, so the application's own
            // screens stay open. ToArray because closing changes OpenForms while it is being
            // enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Assembly == typeof(Form).Assembly).ToArray())
            {
                // The private field holds the message box text. If it is absent, the window
                // caption is used instead.
                mensagens.Add(Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) ?? f.Text));
                f.Close();
            }
        }

        public void Dispose()
        {
            Application.Idle -= FechaMensagens;
            clsObjetos.strCartaoDotz = "";
            // Chained assignment: every switch is set to false.
            clsParametrosPromo.USA_BELTARO_PROMO = clsObjetos.openCashBackHabilitado = clsParametros.CRESCE_VENDAS_LIBERADO_PARA_FILIAL = clsParametros.PROPZ_HABILITADO = clsParametros.FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL = false;
            clsParametros.TP_INTEGRACAO_FIDEL = default(enumTpIntegracaoFidel);
            clsParametros.MOTOR_DE_DESCONTO_FILIAL = default(enumMotorDesconto);
            hospedeiro.Dispose();
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            clsObjetos.CN.CloseConnection();
            // Pooled connections count as open sessions, and PostgreSQL will not drop a database
            // that has any. Closing and clearing the pools must come before the DROP.
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }

        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                // Invariant culture, so numbers read as "3.0000" even while the thread is set to
                // pt-BR.
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }
    }
}
