using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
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
    // Vouchers e vale-presente Beltaro Promo, CRM Bônus, ReShop, Dotz, SuperTroco, Bem Mais, gift card e RPS pela venda.
    [Collection("DiretorioCorrente")]
    public class IntegracoesTests : IDisposable
    {
        private static readonly string Base = "pdvnfce_test_integracoes_" + Process.GetCurrentProcess().Id;
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        private readonly Dictionary<FieldInfo, object> parametros = new Dictionary<FieldInfo, object>();
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "integracoes_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;

        public IntegracoesTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            BaseNFCe(Base, dirTeste, porta, true);
            Executa(Base, "UPDATE glb_integra_super_troco SET url_comunicacao = 'http://127.0.0.1:" + porta + "/supertroco/platinum';" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce, cgc_cpf)" +
                "   VALUES (1, 1, 20, 1, 1, -1, current_date, now(), 12, 0, 12, 1, NULL);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd," +
                "   vlr_desc_crm_bonus_sku, vlr_desc_crm_bonus_default)" +
                "   VALUES (1, 1, 20, 1, 100, 1, 1, 12, 12, 0, 12, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG', 0, 0)");

            AbreCaixaNFCe(Base);
            Venda.lngCdVd = 20;
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
        }

        [Fact]
        public void Voucher_do_Shift_D_desconta_a_venda_e_fica_usado_no_fechamento()
        {
            UsaBeltaroPromo();
            respostas[typeof(frmVoucherPromo)] = f => { Campo(f, "txtVoucher").Text = "VC0001"; Evento(f, "txtVoucher_KeyDown", new KeyEventArgs(Keys.Enter)); };
            respostas[typeof(frmFinalizaVenda)] = f => { Dinheiro((frmFinalizaVenda)f, "7,00"); Tecla(f, Keys.F2); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.D | Keys.Shift); });
                Assert.Equal("5.0000 7.0000", Consulta("SELECT concat_ws(' ', vlr_desc_itens, vlr_liq_vd) FROM pdv_vd"));
                Janelas(() => Tecla(vendas, Keys.F2));
            }

            Assert.Equal("0", Consulta("SELECT st_vd FROM pdv_vd"));
            Assert.Contains("VC0001", Servico<Servidores.Promo>().VouchersUsados);
        }

        // O voucher validado pelo código fica na venda com o id e o tipo que o Beltaro Promo respondeu, e dá o desconto.
        [Fact]
        public void Voucher_do_Shift_D_fica_na_venda_com_o_id_e_o_tipo_do_Beltaro_Promo()
        {
            UsaBeltaroPromo();
            respostas[typeof(frmVoucherPromo)] = f => { Campo(f, "txtVoucher").Text = "VC0001"; Evento(f, "txtVoucher_KeyDown", new KeyEventArgs(Keys.Enter)); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.D | Keys.Shift); });
            }

            Assert.Equal("VC0001 1 VC0001 VOUCHER", Consulta("SELECT concat_ws(' ', cd_barcode, qty, id, type) FROM pdv_vd_vouchers WHERE cd_vd = 20"));
            Assert.Equal("5.0000 7.0000", Consulta("SELECT concat_ws(' ', vlr_desc_itens, vlr_liq_vd) FROM pdv_vd"));
        }

        [Fact]
        public void Vale_presente_do_Shift_P_sem_venda_aberta_carrega_o_cartao_no_Beltaro_Promo()
        {
            UsaBeltaroPromo();
            Executa(Base, "DELETE FROM pdv_vd_it; DELETE FROM pdv_vd");
            Venda.lngCdVd = 0;
            var digitados = new Queue<string>(new[] { "VP0001", "50,00" });
            respostas[typeof(Form)] = f => { Todos(f).OfType<TextBox>().Single().Text = digitados.Dequeue(); Todos(f).OfType<Button>().First(b => b.Text == "OK").PerformClick(); };
            respostas[typeof(frmFinalizaRecebimentos)] = f => { Campo(f, "txtVlrDinheiro").Text = "50,00"; ((frmModelo)f).Confirma(); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.P | Keys.Shift); });
            }

            Assert.Empty(digitados);
            Assert.Equal(50m, Servico<Servidores.Promo>().Cartoes["VP0001"]);
            Assert.Equal("50.0000", Consulta("SELECT vlr_to_cupom FROM pdv_cupom_nao_fiscal WHERE tp_cupom_nao_fiscal = " + (int)enumTpCupomNaoFiscal.TpValePresente));
            Assert.Equal("VP0001 50.0000", Consulta("SELECT concat_ws(' ', identificacao_cartao, valor) FROM pdv_cupom_nao_fiscal_cartao_beltaro_promo"));
        }

        [Fact]
        public void Venda_sem_cliente_com_ReShop_fecha_e_o_ReShop_confirma_a_operacao_sem_pontos()
        {
            Parametro(typeof(clsParametros), "MOTOR_DE_DESCONTO_FILIAL", enumMotorDesconto.reshop);
            Parametro(typeof(clsParametros), "RESHOP_URL", "http://127.0.0.1:" + porta + "/reshop");
            Parametro(typeof(clsParametros), "RESHOP_USER", "farmacia1");
            Parametro(typeof(clsParametros), "RESHOP_SENHA", "reshop123");
            Executa(Base, "DELETE FROM pdv_vd_it; DELETE FROM pdv_vd");
            Venda.lngCdVd = 0;
            respostas[typeof(frmFinalizaVenda)] = f => { Dinheiro((frmFinalizaVenda)f, "10,00"); Tecla(f, Keys.F2); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Produto(vendas, "7891000001004"); Tecla(vendas, Keys.F2); });
            }

            Assert.True("0" == Consulta("SELECT st_vd FROM pdv_vd"), string.Join("\n", janelas));
            var operacao = Servico<Servidores.Reshop>().Operacoes.Values.Single();
            Assert.Equal(" CONFIRMADA 0", operacao.Documento + " " + operacao.Status + " " + operacao.Pontos);
        }

        [Fact]
        public void Dotz_do_Ctrl_O_pede_o_CPF_sobre_a_abertura_de_venda_e_o_guarda()
        {
            Parametro(typeof(clsParametros), "TP_INTEGRACAO_FIDEL", enumTpIntegracaoFidel.Dotz);
            Parametro(typeof(clsObjetos), "strCartaoDotz", "");
            Parametro(typeof(clsParametros), "DOTZ_URL", "http://127.0.0.1:" + porta + "/dotz");
            Executa(Base, "DELETE FROM pdv_vd_it; DELETE FROM pdv_vd");
            Venda.lngCdVd = 0;
            Form dono = null;
            respostas[typeof(frmAbrirVenda)] = f => { Campo(f, "txtCdCli").Text = "50"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmCpfNetPoints)] = f => { dono = f.Owner; Campo(f, "txtCpfCgcNetPoints").Text = "123.456.789-09"; ((Button)Campo(f, "btnConfirma")).PerformClick(); };
            respostas[typeof(frmFinalizaVenda)] = f => { Dinheiro((frmFinalizaVenda)f, "12,00"); Tecla(f, Keys.F2); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.O | Keys.Control); Tecla(vendas, Keys.C); });
                Assert.True(vendas.Enabled);
                Assert.Equal("50 t 12345678909", Consulta("SELECT concat_ws(' ', cd_cli, venda_dotz, nr_cartao_marka) FROM pdv_vd WHERE st_vd = -1"));
                Janelas(() => { Produto(vendas, "7891000001004"); Tecla(vendas, Keys.F2); });
            }

            Assert.IsType<frmAbrirVenda>(dono);
            Assert.Equal("12345678909", clsObjetos.strCartaoDotz);
            Assert.True("0" == Consulta("SELECT st_vd FROM pdv_vd"), string.Join("\n", janelas));
            string danfe = File.ReadAllText(Path.Combine(dirTeste, "impressora.prn"));
            Assert.Contains("Cartao Fidel.: 12345678909", danfe);
            Assert.Contains("Voce ganhou 8,00 DOTZ.", danfe);
            Assert.Equal(108, Servico<Servidores.Dotz>().Saldos["12345678909"]);
        }

        [Fact]
        public void Cliente_Bem_Mais_da_venda_ganha_o_desconto_de_primeira_compra()
        {
            Parametro(typeof(clsParametros), "FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL", true);
            Parametro(typeof(clsParametros), "FIDELIDADE_BEMMAIS_URL_WEBSERVICE", "http://127.0.0.1:" + porta + "/bemmais");
            Parametro(typeof(clsParametros), "FIDELIDADE_BEMMAIS_TOKEN_ACESSO", "BEMMAIS-LOJA1");
            Parametro(typeof(clsParametros), "FIDELIDADE_BEMMAIS_PERC_DESC_PRIMEIRA_COMPRA", 10m);
            Executa(Base, "UPDATE pdv_vd SET cgc_cpf = '123.456.789-09'");
            Fidelidade.BemMais bemMais;
            string motivo = "";

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Produto(vendas, "7891000001004"); });
                bemMais = (Fidelidade.BemMais)typeof(frmVendas).GetField("BemMaisFidelidade", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vendas);
            }

            Assert.True(bemMais.ClientePossuiBemMais);
            Assert.Equal(10m, bemMais.DescontoFinalVenda(ref motivo));
            Assert.Equal("Desconto Primeira Compra", motivo);
        }

        [Fact]
        public void Gift_card_do_Ctrl_G_recarrega_pelo_SiTef_e_recebe_o_valor()
        {
            Parametro(typeof(clsParametros), "TP_TEF", (int)enumTipoTEFPOS.Dedicado);
            Parametro(typeof(clsParametros), "GERENCIADOR_TEF", (int)enumGerenciadorTEF.Sitef);
            Parametro(typeof(clsParametros), "IP_SERV_TEF", "127.0.0.1");
            Parametro(typeof(clsObjetos), "iTEF", new TEF.CliSitefAPI());
            Executa(Base, "DELETE FROM pdv_vd_it; DELETE FROM pdv_vd");
            Venda.lngCdVd = 0;
            var coleta = new Queue<string>(new[] { "4111111111111111", "50,00" });
            respostas[typeof(frmGiftCard)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmTEFColeta)] = f => { Campo(f, "txtOpcao").Text = coleta.Dequeue(); ((Button)Campo(f, "btnContinua")).PerformClick(); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.G | Keys.Control); });
            }

            Assert.True(coleta.Count == 0, string.Join("\n", janelas));
            Assert.True(System.Text.RegularExpressions.Regex.IsMatch(File.ReadAllText(Path.Combine(dirTeste, "CliSiTef.trn")), @"\|24\|5000\|C\|"), string.Join("\n", janelas));
            // O cartão paga a recarga: a tela de recebimento, sem restante, confirma sozinha.
            Assert.Equal("50.0000 50.0000", Consulta("SELECT concat_ws(' ', c.vlr_to_cupom, t.vl_cartao) FROM pdv_cupom_nao_fiscal c JOIN pdv_cupom_nao_fiscal_tef t USING (cd_emp, cd_filial, cd_cx, cd_ctr) WHERE c.tp_cupom_nao_fiscal = " + (int)enumTpCupomNaoFiscal.TpGiftCard));
            Assert.Contains("RECARGA GIFT CARD", File.ReadAllText(Path.Combine(dirTeste, "impressora.prn")));
        }

        // A tela abre com o foco no serviço: o operador o digita, clica no valor (à frente do painel da tela) e o digita; o recibo
        // é recebido em dinheiro, gravado com as tabelas RPS do cupom e impresso. Modelo de integração 0: nada vai para o EST_RPS.
        // Modelo 1: o EST_RPS que AbreCNF abre para a venda RPS, gravado com os seus valores, e o item dele.
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Tecla_S_emite_o_recibo_provisorio_do_servico_informado(int modelo)
        {
            Parametro(typeof(clsParametros), "FILIAL_EMITE_RPS_PDV", true);
            Parametro(typeof(clsParametros), "RPS_MODELO_INTEGRACAO", modelo);
            Executa(Base, "DELETE FROM pdv_vd_it; DELETE FROM pdv_vd");
            Venda.lngCdVd = 0;
            string foco = null;
            string clique(Control c) { var p = c.PointToScreen(new System.Drawing.Point(c.Width / 2, c.Height / 2)); return "mousemove " + p.X + " " + p.Y + " click 1"; }
            respostas[typeof(frmReciboProvisorioServicos)] = f => { foco = f.ActiveControl?.Name; Teclado(f, "type 300", clique(Campo(f, "txtVlrServico")), "type 40,00"); Ativa(null); ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFinalizaRecebimentos)] = f => { Campo(f, "txtVlrDinheiro").Text = "40,00"; ((frmModelo)f).Confirma(); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.S); });
            }

            Assert.Equal("txtCdServico", foco);
            Assert.True("40.0000 0" == Consulta("SELECT concat_ws(' ', vlr_to_cupom, st_cupom) FROM pdv_cupom_nao_fiscal JOIN pdv_cupom_nao_fiscal_est_rps USING (cd_emp, cd_filial, cd_cx, cd_ctr) WHERE tp_cupom_nao_fiscal = " + (int)enumTpCupomNaoFiscal.TpRecbtoServicos), string.Join("\n", janelas));
            Assert.Equal("300 40.0000", Consulta("SELECT concat_ws(' ', cd_prod, vlr_total) FROM pdv_cupom_nao_fiscal_est_rps_it"));
            Assert.Equal(modelo == 0 ? "0 0" : "1 1", Consulta("SELECT concat_ws(' ', (SELECT count(*) FROM est_rps), (SELECT count(*) FROM est_rps_it))"));
            if (modelo == 1)
                Assert.Equal("0 0 40.0000 40.0000 t 300 1 40.0000 APLICACAO INJETAVEL", Consulta("SELECT concat_ws(' ', r.tp_rps, r.status, r.vlr_servicos, r.vlr_liquido_nfse, r.num_rps = r.id," +
                    " i.cd_prod, i.qtd_serv, i.vlr_total, i.desc_servico) FROM est_rps r JOIN est_rps_it i ON i.rps_id = r.id"));
            Assert.Matches("0000300 APLICACAO DE INJETAVEL +1,00 +UN 40,00 40,00", File.ReadAllText(Path.Combine(dirTeste, "impressora.prn")));
        }

        // Dois serviços da venda, pagos em dinheiro e cheque, vão sem tela para o recibo provisório: cada um sai na sua linha do
        // comprovante, e o total do recibo é a soma deles, com os pagamentos da venda.
        [Fact]
        public void Servicos_da_venda_saem_um_por_linha_no_recibo_provisorio()
        {
            Parametro(typeof(clsParametros), "FILIAL_EMITE_RPS_PDV", true);
            Executa(Base, "DELETE FROM pdv_vd_it; UPDATE pdv_vd SET vlr_vd = 65, vlr_liq_vd = 65, vlr_dinh = 40, vlr_chqs = 25;" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ds_un_med, ds_prod_vd)" +
                "   VALUES (1, 1, 20, 1, 300, 1, 1, 40, 40, 0, 40, 0, 'UN', 'APLICACAO INJETAVEL'), (1, 1, 20, 2, 300, 1, 1, 25, 25, 0, 25, 0, 'UN', 'APLICACAO INJETAVEL')");
            var venda = new Venda(clsObjetos.CN);
            var vd = new PDV_VD();
            Assert.True(venda.getVendaAtual(ref vd, false));
            venda.DadosVenda = vd;
            bool enviou = false;

            Janelas(() => enviou = frmVendas.EnviaServicosRPS(venda));

            Assert.True(enviou, string.Join("\n", janelas));
            string recibo = File.ReadAllText(Path.Combine(dirTeste, "impressora.prn"));
            Assert.Matches("(?m)^0000300 APLICACAO DE INJETAVEL +1,00 +UN 40,00 40,00", recibo);
            Assert.Matches("(?m)^0000300 APLICACAO DE INJETAVEL +1,00 +UN 25,00 25,00", recibo);
            Assert.Equal("65.0000 40.0000 25.0000 0.0000 0", Consulta("SELECT concat_ws(' ', vlr_to_cupom, vlr_dinh, vlr_chqs, vlr_cartao, st_cupom) FROM pdv_cupom_nao_fiscal"));
            Assert.Equal("1 40.0000, 2 25.0000", Consulta("SELECT string_agg(cd_ctr_it || ' ' || vlr_total, ', ' ORDER BY cd_ctr_it) FROM pdv_cupom_nao_fiscal_est_rps_it"));
        }

        // Sem recibo de serviços aberto, nenhum serviço da lista é lançado, e a lista responde com a falha.
        [Fact]
        public void Lista_de_servicos_sem_recibo_aberto_informa_que_nao_lancou()
        {
            bool lancou = true;

            Janelas(() => lancou = new ReciboProvisorioServicos().AdicionaServicoAoRps(new List<PDV_CUPOM_NAO_FISCAL_EST_RPS_IT> {
                new PDV_CUPOM_NAO_FISCAL_EST_RPS_IT { cd_ctr_it = 1, cd_prod = 300, qt_it = 1, vlr_unitario = 40, vlr_total = 40, tipo_imposto = 10 },
                new PDV_CUPOM_NAO_FISCAL_EST_RPS_IT { cd_ctr_it = 2, cd_prod = 300, qt_it = 1, vlr_unitario = 25, vlr_total = 25, tipo_imposto = 10 } }));

            Assert.False(lancou, string.Join("\n", janelas));
            Assert.Equal("0 0", Consulta("SELECT concat_ws(' ', (SELECT count(*) FROM pdv_cupom_nao_fiscal), (SELECT count(*) FROM pdv_cupom_nao_fiscal_est_rps_it))"));
        }

        private void UsaBeltaroPromo()
        {
            Parametro(typeof(clsParametrosPromo), "USA_BELTARO_PROMO", true);
            Parametro(typeof(clsParametrosPromo), "URL_BELTARO_PROMO", "http://127.0.0.1:" + porta + "/beltaropromo");
            Parametro(typeof(clsParametrosPromo), "BELTARO_PROMO_COMPANY", "1");
            Parametro(typeof(clsParametros), "USA_BELTARO_PROMO", true);
            PDVNFCe.BeltaroPromo.clsPromo.FlagPromoOffline = false;
        }

        private T Servico<T>()
        {
            return hospedeiro.Servicos.OfType<T>().Single();
        }

        private static void Evento(Form tela, string metodo, EventArgs e)
        {
            tela.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, e });
        }

        private static void Produto(frmVendas vendas, string codigo)
        {
            Campo(vendas, "txtCdProd").Text = codigo;
            Evento(vendas, "txtCdProd_KeyDown", new KeyEventArgs(Keys.Return));
        }

        private static void Dinheiro(frmFinalizaVenda tela, string valor)
        {
            Tecla(tela, Keys.F3);
            Campo(tela, "txtVlrDinheiro").Text = valor;
            Evento(tela, "txtVlrDinheiro_Leave", EventArgs.Empty);
        }

        private void Parametro(Type classe, string nome, object valor)
        {
            FieldInfo campo = classe.GetField(nome);
            if (!parametros.ContainsKey(campo)) parametros[campo] = campo.GetValue(null);
            campo.SetValue(null, valor);
        }

        private void Janelas(Action acao)
        {
            Apoio.Janelas(acao, vistas, janelas, respostas);
        }

        public void Dispose()
        {
            hospedeiro.Dispose();
            foreach (var p in parametros) p.Key.SetValue(null, p.Value);
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
