using Npgsql;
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
    // Vendas de convênio Consignet e Fidelize do cliente 7 (stubs/db/retaguarda.sql), da tela de vendas ao cancelamento.
    [Collection("DiretorioCorrente")]
    public class ConvenioTests : IDisposable
    {
        /// <summary>
        /// The process id keeps the test database apart from other test processes running at the
        /// same time.
        /// </summary>
        private static readonly string Base = "pdvnfce_test_convenio_" + Process.GetCurrentProcess().Id;
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        /// <summary>
        /// This holds the first value seen for each clsParametros field, so Dispose restores the
        /// value from before the test even when a field is set twice.
        /// </summary>
        private readonly Dictionary<FieldInfo, object> parametros = new Dictionary<FieldInfo, object>();
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "convenio_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;

        public ConvenioTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            BaseNFCe(Base, dirTeste, porta);
            AbreCaixaNFCe(Base);
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            // The order and sale code are static and may still hold values from earlier tests.
            clsObjetos.dsOrcamento = null;
            Venda.lngCdVd = 0;
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
            PbmTests.ConfiguracaoDoProcesso();
            Parametro("CONSIGNET_ENDERECO_COMUNICACAO", "http://127.0.0.1:" + porta + "/consignet");
            Parametro("FIDELIZE_URL", "http://127.0.0.1:" + porta + "/fidelize");
            respostas[typeof(frmVendedor)] = f => { Campo(f, "txtCdVendedor").Text = "3"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFormaPgto)] = f =>
            {
                var formas = Controle<DataGridView>(f, "grvFormaPgto");
                // The last row of the payment form grid is the one chosen.
                formas.CurrentCell = formas[0, formas.Rows.Count - 1];
                ((frmModelo)f).Confirma();
            };
            respostas[typeof(frmAbrirVenda)] = f => { Campo(f, "txtCdCli").Text = "7"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
        }

        // Ctrl+C com o cliente 7 (convênio 40, Consignet), itens 100 e 200, F2 e F7 em 2 parcelas: a margem é consultada, a venda
        // consignada em folha e o contrato fica na venda; o cancelamento da nota quita a consignação e devolve a margem.
        [Fact]
        public void Convenio_Consignet_consigna_a_venda_na_folha_e_o_cancelamento_quita()
        {
            var consignet = hospedeiro.Servicos.OfType<Servidores.Consignet>().Single();
            // F2 is sent only if F7 left the payment screen open.
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F7); if (!f.IsDisposed) Tecla(f, Keys.F2); };
            respostas[typeof(frmRecbtoConv)] = f => { Campo(f, "txtParcelas").Text = "2"; ((frmModelo)f).Confirma(); };

            Vende(Keys.C | Keys.Control);

            // 14.40 goes to the agreement in 2 installments under contract 1001, discounted from
            // next month's payroll.
            Assert.Equal("0 14.4000 2 1001 " + DateTime.Today.AddMonths(1).ToString("yyyy/MM"),
                Consulta("SELECT concat_ws(' ', st_vd, vlr_conv, qt_parc_conv, nr_contrato_consignet, folha_desconto_consignet) FROM pdv_vd"));
            // The margin of 200 is reduced by the 14.40 consigned.
            Assert.Equal(200m - 14.40m, consignet.Margens["12345678909"]);
            string impressora = Path.Combine(dirTeste, "impressora.prn");
            Assert.Contains("CONTRATO CONSIGNET", File.ReadAllText(impressora));

            // A reimpressão do convênio (F7 opção 3) traz o comprovante guardado da consignação.
            int antes = File.ReadAllText(impressora).Length;
            respostas[typeof(frmOpcaoVenda)] = f => { Campo(f, "txtCdOpcao").Text = "3"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmReimpressaoConv)] = f =>
            {
                Campo(f, "txtNrCupom").Text = Consulta("SELECT nr_ecf FROM pdv_vd");
                Campo(f, "txtNrCaixa").Text = "1";
                Campo(f, "mskDtVenda").Text = DateTime.Today.ToString("dd/MM/yyyy");
                // Setting Text does not raise Leave, so the handler is called to look up the
                // receipt.
                typeof(frmReimpressaoConv).GetMethod("txtNrCaixa_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                ((frmModelo)f).Confirma();
            };
            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F7); });
            }
            Assert.Contains("CONSIGNET - CONTRATO 1001", File.ReadAllText(impressora).Substring(antes));

            Cancela();
            Assert.Equal("QUITADO", consignet.Contratos["1001"].Status);
            // Cancelling gives the whole 200 of margin back.
            Assert.Equal(200m, consignet.Margens["12345678909"]);
        }

        // Acima da margem a Consignet não é chamada a consignar e o convênio não é recebido.
        [Fact]
        public void Convenio_Consignet_recusa_valor_acima_da_margem()
        {
            var consignet = hospedeiro.Servicos.OfType<Servidores.Consignet>().Single();
            // A margin of 10 is below the 14.40 sale, so the agreement must be refused.
            consignet.Margens["12345678909"] = 10m;
            // The screen is closed after F7 so the sale is not finished some other way.
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F7); f.Close(); };
            respostas[typeof(frmRecbtoConv)] = f => { ((frmModelo)f).Confirma(); f.Close(); };

            Vende(Keys.C | Keys.Control);

            Assert.Contains(janelas, j => j.Contains("Valor acima da margem consignável: 10,00"));
            Assert.Equal("0.0000", Consulta("SELECT vlr_conv FROM pdv_vd"));
            Assert.Empty(consignet.Contratos);
        }

        // F7 opção 4 (Fidelize) com o cliente 7: o cliente é consultado pelo CPF, a F2 envia os itens (10% de desconto), a venda
        // fecha em dinheiro e é confirmada no Fidelize; o cancelamento da nota cancela a venda no Fidelize.
        [Fact]
        public void Venda_Fidelize_envia_os_itens_confirma_no_fechamento_e_cancela_com_a_nota()
        {
            Parametro("FIDELIZE_LIBERADO_PARA_FILIAL", true);
            var fidelize = hospedeiro.Servicos.OfType<Servidores.Fidelize>().Single();
            respostas[typeof(frmOpcaoVenda)] = f => { Campo(f, "txtCdOpcao").Text = "4"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFinalizaVenda)] = f =>
            {
                Tecla(f, Keys.F3);
                Campo(f, "txtVlrDinheiro").Text = "12,96";
                typeof(frmFinalizaVenda).GetMethod("txtVlrDinheiro_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                Tecla(f, Keys.F2);
            };

            Vende(Keys.F7);

            // 14.40 with 10% off gives a discount of 1.44 and 12.96 paid. A pending confirmation
            // value of 1 marks the sale as confirmed.
            Assert.Equal("0 1 6363000100 70001 1.4400 12.9600 1", Consulta("SELECT concat_ws(' ', st_vd, tp_vd_api, nr_cartao_api, nr_autorizacao_marka, vlr_desc, vlr_liq_vd, pend_conf_fidelize) FROM pdv_vd"));
            // O desconto do Fidelize vai à nota pelos itens: ela soma o que o cliente paga.
            var nota = new System.Xml.XmlDocument();
            nota.LoadXml(Consulta("SELECT xml_nfce FROM est_nfce_env"));
            var total = (System.Xml.XmlElement)nota.GetElementsByTagName("ICMSTot")[0];
            // vProd 14.40 - vDesc 1.44 = vNF 12.96.
            Assert.Equal("14.40 1.44 12.96", total["vProd"].InnerText + " " + total["vDesc"].InnerText + " " + total["vNF"].InnerText);
            Assert.Equal("CONFIRMADA CUPOM " + Consulta("SELECT nr_ecf FROM pdv_vd") + " PRE-VENDA " + Consulta("SELECT cd_vd FROM pdv_vd") + " 14.40", fidelize.Vendas["70001"]);

            Cancela();
            Assert.StartsWith("CANCELADA CONFIRMADA", fidelize.Vendas["70001"]);
            // After cancelling, the pending confirmation value becomes 2.
            Assert.Equal("2", Consulta("SELECT pend_conf_fidelize FROM pdv_vd"));
        }

        // Cliente cujo CPF o Fidelize não conhece: a venda Fidelize não abre.
        [Fact]
        public void Venda_Fidelize_nao_abre_para_cliente_que_o_Fidelize_nao_conhece()
        {
            Parametro("FIDELIZE_LIBERADO_PARA_FILIAL", true);
            // Removing the CPF makes the stub answer that it does not know the client.
            hospedeiro.Servicos.OfType<Servidores.Fidelize>().Single().Cartoes.Remove("12345678909");
            respostas[typeof(frmOpcaoVenda)] = f => { Campo(f, "txtCdOpcao").Text = "4"; ((frmModelo)f).Confirma(); };

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F7); });
            }

            Assert.Contains(janelas, j => j.Contains("Cliente não liberado para compras no Fidelize."));
            // The refusal happens before any sale row is written.
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd"));
        }

        // A venda Fidelize em andamento cancelada (F11) depois da pré-venda cancela a liberação no Fidelize.
        [Fact]
        public void Venda_Fidelize_cancelada_em_andamento_cancela_a_pre_venda()
        {
            Parametro("FIDELIZE_LIBERADO_PARA_FILIAL", true);
            respostas[typeof(frmOpcaoVenda)] = f => { Campo(f, "txtCdOpcao").Text = "4"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFinalizaVenda)] = f => f.Close();
            respostas[typeof(frmCancelVenda)] = f => ((frmModelo)f).Confirma();

            // F11 comes after F2, once the pre-sale already exists in Fidelize.
            Vende(Keys.F7, Keys.F11);

            Assert.Equal("CANCELADA PRE-VENDA " + Consulta("SELECT cd_vd FROM pdv_vd") + " 14.40", hospedeiro.Servicos.OfType<Servidores.Fidelize>().Single().Vendas["70001"]);
            Assert.Equal("1 2", Consulta("SELECT concat_ws(' ', st_vd, pend_conf_fidelize) FROM pdv_vd"));
        }

        // A tecla abre a venda do cliente 7, os itens 100 e 200 entram pelo código de barras e a F2 abre a tela de pagamento;
        // depois dela, as teclas seguintes.
        private void Vende(Keys abertura, params Keys[] depois)
        {
            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() =>
                {
                    vendas.Show();
                    Tecla(vendas, abertura);
                    foreach (string ean in new[] { "7891000001004", "7891000002001" })
                    {
                        Campo(vendas, "txtCdProd").Text = ean;
                        // Return in the product field is what adds the item. Setting Text alone
                        // adds nothing.
                        typeof(frmVendas).GetMethod("txtCdProd_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vendas, new object[] { Campo(vendas, "txtCdProd"), new KeyEventArgs(Keys.Return) });
                    }
                    Tecla(vendas, Keys.F2);
                    foreach (Keys tecla in depois)
                        Tecla(vendas, tecla);
                });
            }
        }

        // Como frmCancelNota cancela a nota.
        private void Cancela()
        {
            // Each test has exactly one sale, so its code is read straight from the table.
            var vd = new PDV_VD { cd_emp = 1, cd_filial = 1, cd_vd = long.Parse(Consulta("SELECT cd_vd FROM pdv_vd")) };
            clsObjetos.CN.getReg(ref vd);
            var venda = new Venda(clsObjetos.CN) { DadosVenda = vd };
            // This is the call frmCancelNota makes, with its windows answered by Janelas.
            Janelas(() => Assert.True(venda.CancelaVendaFinalizada(false)));
        }

        private void Parametro(string nome, object valor)
        {
            FieldInfo campo = typeof(clsParametros).GetField(nome);
            // Only the first original value is kept, so a second call does not overwrite what
            // Dispose restores.
            if (!parametros.ContainsKey(campo)) parametros[campo] = campo.GetValue(null);
            campo.SetValue(null, valor);
        }

        private void Janelas(Action acao)
        {
            Apoio.Janelas(acao, vistas, janelas, respostas);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);

        public void Dispose()
        {
            hospedeiro.Dispose();
            // The parameters are static and shared by the whole process, so they are put back for
            // the next test.
            foreach (var p in parametros) p.Key.SetValue(null, p.Value);
            clsObjetos.dsOrcamento = null;
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }
    }
}
