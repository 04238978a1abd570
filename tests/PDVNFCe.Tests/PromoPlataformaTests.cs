using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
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
    // CRM Bônus, Plataforma Beltaro e SuperTroco pela venda, com os substitutos de stubs/Servidores.
    [Collection("DiretorioCorrente")]
    public class PromoPlataformaTests : IDisposable
    {
        private static readonly string Base = "pdvnfce_test_promo_plataforma_" + Process.GetCurrentProcess().Id;
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        private readonly Dictionary<FieldInfo, object> parametros = new Dictionary<FieldInfo, object>();
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "promo_plataforma_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;

        public PromoPlataformaTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // NFC-e pela SEFAZ de stubs/Servidores; o PDV.xml leva a base (os controladores do CRM Bônus abrem a sua).
            BaseNFCe(Base, dirTeste, porta, true);
            // The sale totals 12 + 8 = 20. The CPF is stored with its mask.
            Executa(Base, "UPDATE glb_integra_super_troco SET url_comunicacao = 'http://127.0.0.1:" + porta + "/supertroco/platinum';" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce, cgc_cpf)" +
                "   VALUES (1, 1, 20, 1, 1, -1, current_date, now(), 20, 0, 20, 1, '123.456.789-09');" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd," +
                "   vlr_desc_crm_bonus_sku, vlr_desc_crm_bonus_default)" +
                "   VALUES (1, 1, 20, 1, 100, 1, 1, 12, 12, 0, 12, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG', 0, 0)," +
                "          (1, 1, 20, 2, 200, 1, 1, 8, 8, 0, 8, 0, '30051090', 5102, 'F', 0, 'UN', '7891000002001', 'GAZE ESTERIL', 0, 0)");

            AbreCaixaNFCe(Base);
            Venda.lngCdVd = 20;
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
        }

        [Fact]
        public void Bonus_CRM_Bonus_validado_pelo_PIN_desconta_a_venda_e_e_confirmado_no_fechamento()
        {
            Parametro("HABILITA_CRM_BONUS", true);
            Parametro("CRM_BONUS_URL", "http://127.0.0.1:" + porta + "/crmbonus");
            var crm = Servico<Servidores.CrmBonus>();
            // The CPF is typed with its mask. The stub's SMS shows it without one.
            respostas[typeof(frmCpfNetPoints)] = f => { Campo(f, "txtCpfCgcNetPoints").Text = "123.456.789-09"; ((Button)Campo(f, "btnConfirma")).PerformClick(); };
            // O PIN, como o cliente o lê no SMS que o substituto escreve na sua saída.
            var sms = new StringWriter();
            var saida = Console.Out;
            // Output is redirected before the sale starts, so the stub's SMS, and with it the PIN,
            // lands in sms.
            Console.SetOut(sms);
            respostas[typeof(frmSenhaNetPoints)] = f => { Campo(f, "txtSenha").Text = System.Text.RegularExpressions.Regex.Match(sms.ToString(), @"SMS para 12345678909: seu PIN CRM Bônus é (\d+)").Groups[1].Value; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmCrmBonusCampanhas)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
            // With no CPF on the sale, it must come from the CPF prompt.
            Executa(Base, "UPDATE pdv_vd SET cgc_cpf = NULL");
            string bonus = null, liquido = null;
            respostas[typeof(frmFinalizaVenda)] = f =>
            {
                bonus = Campo(f, "txtCrmBonus").Text;
                liquido = Campo(f, "lblVlrLiqVenda").Text;
                Dinheiro((frmFinalizaVenda)f, "18,00");
                Tecla(f, Keys.F2);
            };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                // finally puts the console back even if a window step throws.
                try { Janelas(() => { vendas.Show(); Tecla(vendas, Keys.X | Keys.Control | Keys.Shift); Tecla(vendas, Keys.F2); }); }
                finally { Console.SetOut(saida); }
            }

            Assert.Equal("2,00 18,00", bonus + " " + liquido);
            // The 2.00 bonus is split by item value: 2 × 12/20 = 1.20 and 2 × 8/20 = 0.80.
            Assert.Equal("1.2000 0.8000", Consulta("SELECT string_agg(vlr_desc_crm_bonus_default::text, ' ' ORDER BY cd_it) FROM pdv_vd_it"));
            // sale_id arrives after the closing, so the test waits up to 10 s.
            Assert.True(SpinWait.SpinUntil(() => Consulta("SELECT sale_id_crm_bonus FROM pdv_vd") != "", 10000));
            Assert.Equal("0 2.0000 18.0000 usr-12345678909 7", Consulta("SELECT concat_ws(' ', st_vd, vlr_desc, vlr_liq_vd, user_id_crm_bonus, id_campanha_crm_bonus) FROM pdv_vd"));
            // The 2.00 used leaves the balance, and the sale credits 0.90.
            Assert.Equal(5m - 2m + 0.9m, crm.Saldos["12345678909"]);

            // A nota cancelada (como frmCancelNota) cancela no CRM Bônus o bônus que a venda gerou e a venda.
            var venda = new Venda(clsObjetos.CN);
            var vd = new PDV_VD { cd_emp = 1, cd_filial = 1, cd_vd = long.Parse(Consulta("SELECT cd_vd FROM pdv_vd")) };
            clsObjetos.CN.getReg(ref vd);
            venda.DadosVenda = vd;
            Janelas(() => Assert.True(venda.CancelaVendaFinalizada(false)));
            Assert.Equal(5m - 2m, crm.Saldos["12345678909"]);
            Assert.Empty(crm.Vendas);
        }

        [Fact]
        public void PIN_errado_do_CRM_Bonus_mostra_a_recusa_e_a_venda_segue_sem_bonus()
        {
            Parametro("CRM_BONUS_URL", "http://127.0.0.1:" + porta + "/crmbonus");
            respostas[typeof(frmSenhaNetPoints)] = f => { Campo(f, "txtSenha").Text = "0000"; ((frmModelo)f).Confirma(); };
            var vd = new PDV_VD();
            // This loads sale 20, the one named by Venda.lngCdVd.
            Assert.True(new Venda(clsObjetos.CN).getVendaAtual(ref vd, false));

            bool aplicou = true;
            Janelas(() => aplicou = CrmBonus.CrmBonusManager.Resolver<CrmBonus.Controller.CrmBonusDadosVendaController>().ValidaPinCrmBonus(ref vd, null));

            Assert.False(aplicou);
            Assert.Contains(janelas, j => j.Contains("CRM Bônus: O PIN informado não confere"));
            Assert.Null(vd.user_id_crm_bonus);
            // A wrong PIN writes no bonus discount to any item.
            Assert.Equal("0.0000", Consulta("SELECT sum(vlr_desc_crm_bonus_default)::text FROM pdv_vd_it"));
        }

        // Com o desconto do próprio PDV (20%) melhor que o da promoção (10%), o item fica como estava.
        [Theory]
        [InlineData(0, "10.0000 1.2000 10.8000|0.0000 0.0000 8.0000", "1.2000 18.8000", "SCANNTECH SC-100 1")]
        [InlineData(20, "20.0000 2.4000 9.6000|0.0000 0.0000 8.0000", "2.4000 17.6000", "")]
        public void Plataforma_Beltaro_por_HTTPS_da_a_promocao_nos_itens_da_venda(int descontoPdv, string itens, string venda, string integracao)
        {
            int https = PortaLivre();
            // With 20 % on item 1: 12 × 20 / 100 = 2.40 off and 9.60 net.
            Executa(Base, "UPDATE pdv_vd_it SET tx_desc = " + descontoPdv + ", vlr_desc_it = vlr_tot_it * " + descontoPdv + " / 100, vlr_liq_it = vlr_tot_it * (100 - " + descontoPdv + ") / 100 WHERE cd_it = 1");
            Parametro("PLATAFORMA_BELTARO_TOKEN_AMBIENTE_OUTROS", "https://127.0.0.1:" + https + "/plataforma/token");
            Parametro("PLATAFORMA_BELTARO_MOTOR_DESCONTO_AMBIENTE_OUTROS", "https://127.0.0.1:" + https + "/plataforma");
            // A uid distinct per case shows that this very request reached the HTTPS stub.
            Executa(Base, "UPDATE pdv_vd SET uid_plataforma_beltaro = 'T-" + descontoPdv + "'");
            var vd = new PDV_VD();
            Assert.True(new Venda(clsObjetos.CN).getVendaAtual(ref vd, false));
            var oportunidades = new List<PlataformaBeltaro.Controller.OportunidadeInfoDTO>();

            // A second host serves HTTPS on its own port, apart from the main one.
            using (var plataforma = new Servidores.Hospedeiro(PortaLivre(), https))
            {
                plataforma.Inicia();
                PlataformaBeltaro.PlataformaBeltaroManager.Resolver<PlataformaBeltaro.Controller.PlataformaBeltaroDadosVendaController>().AplicaDescontosVenda(vd, ref oportunidades);
                Assert.Equal("T-" + descontoPdv, plataforma.Servicos.OfType<Servidores.Plataforma>().Single().Transacoes.Single());
            }

            // At 0 %, the 10 % promotion gives 1.20 off and 10.80 net, so the sale comes to 10.80
            // + 8 = 18.80. At 20 %, the item keeps 9.60, so the sale comes to 9.60 + 8 = 17.60.
            Assert.Equal(itens, Consulta("SELECT string_agg(concat_ws(' ', tx_desc, vlr_desc_it, vlr_liq_it), '|' ORDER BY cd_it) FROM pdv_vd_it"));
            Assert.Equal(venda, Consulta("SELECT concat_ws(' ', vlr_desc_itens, vlr_liq_vd) FROM pdv_vd"));
            Assert.Equal(integracao, Consulta("SELECT concat_ws(' ', integracao, id_promocao, cd_it) FROM pdv_vd_it_beltaro_integracao"));
            // Item 2 gets no discount and comes back as an opportunity.
            Assert.Equal("7891000002001", Assert.Single(oportunidades).Ean);
        }

        // Abaixo de R$ 10,00 de troco não há oferta: o troco sai em dinheiro.
        [Theory]
        [InlineData("50,00", "0,00", 30, 1)]
        [InlineData("25,00", "5,00", 5, 0)]
        public void Troco_vira_SuperTroco_no_fechamento_com_o_comprovante_da_compra(string pago, string trocoEmDinheiro, int vlrTroco, int compras)
        {
            Executa(Base, "UPDATE glb_integra_super_troco SET flag_habilitado = 1");
            string oferta = null, troco = null;
            respostas[typeof(frmSugestaoSuperTroco)] = f => { oferta = Campo(f, "lstValores").Text; ((frmModelo)f).Confirma(); };

            // The label is read after F2, once any Super Troco offer has been answered.
            Paga(t => { Dinheiro(t, pago); Tecla(t, Keys.F2); troco = Controle<Label>(t, "lblVlrTroco").Text; });

            Assert.Equal(trocoEmDinheiro, troco);
            // vlr_troco keeps the full change (50 − 20 = 30 or 25 − 20 = 5) even when it goes to
            // Super Troco.
            Assert.Equal("0 " + vlrTroco + ".0000 1", Consulta("SELECT concat_ws(' ', st_vd, vlr_troco, nr_ecf) FROM pdv_vd"));
            Assert.Equal(compras, Servico<Servidores.SuperTroco>().Compras.Count);
            if (compras == 0) return;
            Assert.Equal("R$ 30,00  -  Prêmio R$ 300,00", oferta);
            string impresso = File.ReadAllText(Path.Combine(dirTeste, "impressora.prn"));
            // The printout must have the CPF filled in and no leftover placeholder or cut tag.
            Assert.Contains("CPF: 12345678909\n", impresso);
            Assert.DoesNotContain("@CPF", impresso);
            Assert.DoesNotContain("<CORTE>", impresso);
            var compra = Servico<Servidores.SuperTroco>().Compras.Values.Single();
            // The stub stores the value in cents: 30.00 → 3000.
            Assert.Equal("12345678909 3000", compra.Cpf + " " + compra.Valor);
            Assert.Equal("20 1 " + compra.Nsu, Consulta("SELECT concat_ws(' ', cd_vd, nr_ecf, nsu_pdv) FROM pdv_cupom_nao_fiscal_super_troco"));
        }

        private T Servico<T>()
        {
            return hospedeiro.Servicos.OfType<T>().Single();
        }

        // Abre a tela de pagamento como frmVendas.FinalizaVenda, dá os passos e responde às janelas.
        private frmFinalizaVenda Paga(Action<frmFinalizaVenda> passos)
        {
            var tela = new frmFinalizaVenda(c => { }, null);
            var bemMais = new Fidelidade.BemMais(clsObjetos.CN);
            var reshop = new Convenio.ApiReShop();
            var cresceVendas = new Convenio.ApiCresceVendas(clsObjetos.CN);
            var propz = new Convenio.ApiPropz(clsObjetos.CN);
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
            typeof(frmFinalizaVenda).GetMethod("txtVlrDinheiro_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, EventArgs.Empty });
        }

        private void Parametro(string nome, object valor)
        {
            FieldInfo campo = typeof(clsParametros).GetField(nome);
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
            // These statics hold Super Troco state and would otherwise carry into the next test.
            clsObjetos.SuperTrocoIntegracao = null;
            clsObjetos.SuperTrocoAceitacao = default(SuperTroco.Helpers.Enums.SuperTrocoAceitacao);
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
