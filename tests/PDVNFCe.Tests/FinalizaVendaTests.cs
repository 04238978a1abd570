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
    [Collection("DiretorioCorrente")]
    public class FinalizaVendaTests : IDisposable
    {
        private static readonly string Base = "pdvnfce_test_finaliza_venda_" + Process.GetCurrentProcess().Id;
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        private readonly Dictionary<FieldInfo, object> parametros = new Dictionary<FieldInfo, object>();
        private bool? confirmou;
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "finaliza_teste_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly string impressora;
        private Servidores.Hospedeiro sefaz;

        public FinalizaVendaTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            impressora = Path.Combine(dirTeste, "impressora.prn");
            BaseNFCe(Base, dirTeste, porta);
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce)" +
                "   VALUES (1, 1, 20, 1, 1, -1, current_date, now(), 20, 0, 20, 1);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd)" +
                "   VALUES (1, 1, 20, 1, 100, 1, 1, 12, 12, 0, 12, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG')," +
                "          (1, 1, 20, 2, 200, 1, 1, 8, 8, 0, 8, 0, '30051090', 5102, 'F', 0, 'UN', '7891000002001', 'GAZE ESTERIL')");

            AbreCaixaNFCe(Base);
            Venda.lngCdVd = 20;
            sefaz = new Servidores.Hospedeiro(porta);
            sefaz.Inicia();
        }

        [Fact]
        public void Dinheiro_a_mais_mostra_o_troco_e_o_grava()
        {
            Paga(t => { Dinheiro(t, "30,00"); Tecla(t, Keys.F2); });

            Assert.True(confirmou);
            Assert.Contains(janelas, j => j.StartsWith("frmTroco") && j.Contains("10,00"));
            Assert.Equal("0 20.0000 10.0000", Consulta("SELECT concat_ws(' ', st_vd, vlr_dinh, vlr_troco) FROM pdv_vd"));
        }

        [Fact]
        public void Troco_doado_sai_em_cupom_de_doacao_para_a_entidade()
        {
            Parametro("DOACAO_FAZER_PERGUNTA_DOACAO_TROCO", true);
            Executa(Base, "INSERT INTO est_entidade_doacao (cd_emp, cd_entid, nm_entid) VALUES (1, 7, 'LAR DOS IDOSOS')");
            respostas[typeof(frmDoacao)] = f => { Campo(f, "txtVlrDoacao").Text = "4,00"; ((frmModelo)f).Confirma(); };

            Paga(t => { Dinheiro(t, "30,00"); Tecla(t, Keys.F2); });

            Assert.Equal("7", Consulta("SELECT string_agg(cd_entid::text, ',') FROM pdv_cupom_nao_fiscal_est_entid_doacao"));
            string cupom = Impresso();
            Assert.Contains("RECTO DOACAO", cupom);
            Assert.Contains("Dinheiro: 4,00", cupom);
        }

        [Fact]
        public void Esc_encerra_a_digitacao_e_depois_fecha_sem_fechar_a_venda()
        {
            var tela = Paga(t =>
            {
                Tecla(t, Keys.F3);
                Campo(t, "txtVlrDinheiro").Text = "5,00";
                Tecla(t, Keys.Escape);
                Assert.False(t.IsDisposed);
                Tecla(t, Keys.Escape);
            });

            Assert.True(tela.IsDisposed);
            Assert.Null(confirmou);
            Assert.Equal("-1 5.0000", Consulta("SELECT concat_ws(' ', st_vd, vlr_dinh) FROM pdv_vd"));
        }

        // O vale de 25,00 passa do restante (20,00): a tela do vale o recusa e nada é gravado.
        [Theory]
        [InlineData(8, 8, "12,00")]
        [InlineData(25, 0, "20,00")]
        public void Vale_compras_paga_ate_o_restante(int valor, double vlrTickets, string restante)
        {
            Parametro("TROCA_PONTOS_VALE_CP", true);
            Executa(Base, "INSERT INTO rc_cli_fideli_vale_compra VALUES (1, 44, 1, 'AUT44', " + valor + ")");
            respostas[typeof(frmRecebtoValeCompras)] = f => ((frmModelo)f).Confirma();
            string falta = null;

            Paga(t => { Tecla(t, Keys.F6); falta = Campo(t, "lblVlrRestante").Text; t.Close(); });

            Assert.Equal(restante, falta);
            Assert.Equal(vlrTickets, double.Parse(Consulta("SELECT coalesce(vlr_tickets, 0) FROM pdv_vd"), CultureInfo.InvariantCulture));
            Assert.Equal(valor > 20, janelas.Any(j => j.Contains("maior que o valor restante")));
        }

        // O vale da venda cancelada (F11) volta a ser oferecido na venda seguinte.
        [Fact]
        public void Vale_compras_de_venda_cancelada_paga_a_venda_seguinte()
        {
            Parametro("TROCA_PONTOS_VALE_CP", true);
            Executa(Base, "INSERT INTO rc_cli_fideli_vale_compra VALUES (1, 44, 1, 'AUT44', 8)");
            respostas[typeof(frmRecebtoValeCompras)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F6); f.Close(); };
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmCancelVenda)] = f => ((frmModelo)f).Confirma();

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() =>
                {
                    vendas.Show();
                    Tecla(vendas, Keys.F2);
                    Tecla(vendas, Keys.F11);
                    Campo(vendas, "txtCdProd").Text = "7891000001004";
                    typeof(frmVendas).GetMethod("txtCdProd_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vendas, new object[] { vendas, new KeyEventArgs(Keys.Return) });
                    Tecla(vendas, Keys.F2);
                });
            }

            Assert.Equal("20 1 8.0000|21 -1 8.0000", Consulta("SELECT string_agg(concat_ws(' ', cd_vd, st_vd, vlr_tickets), '|' ORDER BY cd_vd) FROM pdv_vd"));
        }

        // Scope (stubs/native/scopeapi.c): o cartão de débito passado no pinpad (pinpad.txt) paga tudo e a transação é
        // confirmada no fechamento da venda.
        [Fact]
        public void Da_tela_de_venda_o_debito_pelo_Scope_fecha_a_venda_e_confirma_a_transacao()
        {
            Parametro("TP_TEF", (int)enumTipoTEFPOS.Dedicado);
            Parametro("GERENCIADOR_TEF", (int)enumGerenciadorTEF.Scope);
            Parametro("CD_EMP_TEF_SCOPE", 1);
            Parametro("CD_FILIAL_TEF_SCOPE", 1);
            Executa(Base, "UPDATE pdv_cx SET id_term_tef = '00000001'");
            clsObjetos.iTEF = new TEF.ScopeAPI();
            File.WriteAllText("pinpad.txt", "5555555555554444\n");
            respostas[typeof(frmRecbtoCartoes)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmFinalizaVenda)] = f => Tecla(f, Keys.F5);

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F2); });
            }
            clsObjetos.iTEF = null;

            Assert.Equal("0 20.0000 1", Consulta("SELECT concat_ws(' ', st_vd, vlr_cartao, nr_ecf) FROM pdv_vd"));
            Assert.Equal("1 MASTERCARD", Consulta("SELECT concat_ws(' ', st_transacao, ds_bandeira) FROM pdv_vd_tef"));
            Assert.StartsWith("1|1|2000|C|555555", File.ReadAllLines("Scope.trn").Single());
            Assert.Contains("COMPRA DEBITO", Impresso());
        }

        // PIX pela carteira QR (3 na tela de cartão, fora do Scope), com a retaguarda como vem: a tela de cartão abre com o
        // foco no valor; o cliente paga o QR de frmQrBeltaro pela carteira; o fechamento finaliza o pedido na carteira e
        // imprime o comprovante com a forma, a carteira e o id fim a fim do pagamento.
        [Fact]
        public void Da_tela_de_venda_o_PIX_pela_carteira_QR_fecha_a_venda_e_finaliza_o_pedido()
        {
            Parametro("PIX_URL", "http://127.0.0.1:" + porta + "/pix");
            clsObjetos.PosIdQrBeltaro = "POS1";
            string foco = null;
            respostas[typeof(frmRecbtoCartoes)] = f => { foco = f.ActiveControl?.Name; Campo(f, "txtTipo").Text = "3"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmQrBeltaro)] = null;
            var cliente = System.Threading.Tasks.Task.Run(() =>
            {
                string id;
                while ((id = Consulta("SELECT id_payment FROM pdv_nsu_qr_beltaro")) == "")
                    Thread.Sleep(200);
                using (var carteira = new System.Net.WebClient())
                    carteira.UploadString(clsParametros.PIX_URL + "/carteira/pagar/" + id, "{\"value\":20,\"wallet\":\"BANCO DIGITAL\"}");
                return id;
            });
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmFinalizaVenda)] = f => Tecla(f, Keys.F5);

            // A espera de frmQrBeltaro continua no contexto das telas, como sob o Application.Run do programa (outras classes
            // de teste tiram o contexto das telas do processo).
            var contexto = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F2); });
            }
            SynchronizationContext.SetSynchronizationContext(contexto);

            Assert.True(cliente.Wait(10000));
            string id = cliente.Result;
            Assert.Equal("txtValor", foco);
            Assert.Equal("0 20.0000 4", Consulta("SELECT concat_ws(' ', st_vd, vlr_cartao, trn_pos) FROM pdv_vd JOIN pdv_vd_tef USING (cd_emp, cd_filial, cd_vd)"));
            Assert.Equal(8, new TEF.QrBeltaroApi(ref clsObjetos.CN).ConsultaSituacaoPagamento(id).payment_status.id);
            Assert.Equal("8", Consulta("SELECT st_pagamento FROM pdv_nsu_qr_beltaro"));
            string cupom = Impresso();
            Assert.Contains("Forma Pagamento: PIX", cupom);
            Assert.Contains("Carteira Utilizada: BANCO DIGITAL", cupom);
            Assert.Contains("Id-End-To-Ends: E" + id.ToUpper(), cupom);
        }

        // A base cai com a cobrança QR na tela: o Esc (Sim) estorna na carteira mas não grava o cancelamento. O operador é
        // avisado de cancelar à mão e a tela fecha sem pagamento; na base ele segue aguardando e o arquivo fica para a venda.
        [Fact]
        public void Cobranca_QR_que_o_Esc_nao_desfaz_avisa_o_operador_e_fecha_a_tela()
        {
            Parametro("PIX_URL", "http://127.0.0.1:" + porta + "/pix");
            clsObjetos.PosIdQrBeltaro = "POS1";
            var contexto = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var qr = new frmQrBeltaro(20, enumTpCupom.CupomFiscal);
            vistas.Add(qr);
            Janelas(() =>
            {
                qr.Show();
                for (int i = 0; i < 300 && !Controle<Button>(qr, "lblCancelar").Enabled; i++) { Application.DoEvents(); Thread.Sleep(50); }
                Executa(Base, "ALTER DATABASE " + Base + " CONNECTION LIMIT 0;" +
                    " SELECT pg_terminate_backend(pid) FROM pg_stat_activity WHERE datname = current_database() AND application_name = 'PDVNFCe'");
                Tecla(qr, Keys.Escape);
            });
            SynchronizationContext.SetSynchronizationContext(contexto);
            Executa("postgres", "ALTER DATABASE " + Base + " CONNECTION LIMIT -1");

            Assert.True(qr.IsDisposed);
            Assert.False(qr.Confirmou);
            Assert.Contains(janelas, j => j.Contains("Favor realizar o cancelamento do pagamento QrBeltaro manualmente."));
            Assert.Equal("6", Consulta("SELECT st_pagamento FROM pdv_nsu_qr_beltaro"));
            Assert.Single(ClassesBD.PDV_NSU_QR_BELTARO_Repository.ConsultarPorVendaECaixa(20, 1));
        }

        // O engano inofensivo: o cartão acima do restante é recusado antes de chegar ao TEF.
        [Fact]
        public void Cartao_acima_do_restante_e_recusado()
        {
            respostas[typeof(frmRecbtoCartoes)] = f => { Campo(f, "txtValor").Text = "25,00"; ((frmModelo)f).Confirma(); };

            Paga(t => { Tecla(t, Keys.F5); t.Close(); });

            Assert.Contains(janelas, j => j.Contains("Valor do cartão inválido. Máximo: 20,00"));
            Assert.Equal(0, double.Parse(Consulta("SELECT coalesce(vlr_cartao, 0) FROM pdv_vd"), CultureInfo.InvariantCulture));
        }

        [Fact]
        public void Desconto_na_venda_baixa_o_liquido()
        {
            Parametro("PERMITE_DESC_ARREDON", true);
            Parametro("PERMITE_DESCONTOS", true);
            respostas[typeof(frmDescVenda)] = f => { Campo(f, "txtVlrDesc").Text = "2,00"; ((frmModelo)f).Confirma(); };
            string liquido = null;

            Paga(t => { Tecla(t, Keys.F8); liquido = Campo(t, "lblVlrLiqVenda").Text; t.Close(); });

            Assert.Equal("18,00", liquido);
            Assert.Equal("2.0000 18.0000", Consulta("SELECT vlr_desc || ' ' || vlr_liq_vd FROM pdv_vd"));
        }

        // Duplicata só para cliente identificado com crédito liberado.
        [Theory]
        [InlineData(1, 0, 0, "consumidor final")]
        [InlineData(2, 0, 1, "crédito bloqueado")]
        [InlineData(2, 0, 0, null)]
        public void Duplicata_fica_para_o_cliente_com_credito(int cdCli, int consFinal, int stsCred, string recusa)
        {
            Parametro("FILIAL_PERMITE_TIPO_PGTO_DUPL_PDV", true);
            Executa(Base, "UPDATE rc_cli SET cons_final = " + consFinal + ", sts_cred = " + stsCred + " WHERE cd_cli = 2;" +
                " UPDATE pdv_vd SET cd_cli = " + cdCli);

            Paga(t =>
            {
                Tecla(t, Keys.F9);
                if (!((TextBox)Campo(t, "txtVlrDuplicata")).ReadOnly) Evento(t, "txtVlrDuplicata_Leave");
                t.Close();
            });

            Assert.Equal(recusa == null ? 20 : 0, double.Parse(Consulta("SELECT coalesce(vlr_dup, 0) FROM pdv_vd"), CultureInfo.InvariantCulture));
            Assert.Equal(recusa != null, janelas.Any(j => recusa != null && j.Contains(recusa)));
        }

        [Fact]
        public void Crediario_grava_as_parcelas_do_restante()
        {
            Parametro("LIBERA_ATALHO_RECEBIMENTO_CREDIARIO", true);
            Executa(Base, "INSERT INTO rc_cli_crediario VALUES (1, 2, 3, 15); UPDATE pdv_vd SET cd_cli = 2");
            respostas[typeof(frmRecbtoCrediario)] = f => ((frmModelo)f).Confirma();

            Paga(t => Tecla(t, Keys.F12));

            Assert.Equal("1 20.0000", Consulta("SELECT count(*) || ' ' || sum(vl_parc) FROM pdv_vd_cred"));
        }

        [Fact]
        public void Convenio_so_em_venda_aberta_para_convenio()
        {
            Paga(t => { Tecla(t, Keys.F7); t.Close(); });

            Assert.Contains(janelas, j => j.Contains("deverá ser aberta uma venda convênio"));
            Assert.Equal(0, double.Parse(Consulta("SELECT coalesce(vlr_conv, 0) FROM pdv_vd"), CultureInfo.InvariantCulture));
        }

        // Como frmVendas.FinalizaVenda abre a tela.
        private static frmFinalizaVenda Abre(Action<bool> confirmaOuCancela)
        {
            var tela = new frmFinalizaVenda(confirmaOuCancela, null);
            var bemMais = new Fidelidade.BemMais(clsObjetos.CN);
            var reshop = new Convenio.ApiReShop();
            var cresceVendas = new Convenio.ApiCresceVendas(clsObjetos.CN);
            var propz = new Convenio.ApiPropz(clsObjetos.CN);
            tela.SetBemMaisFidelidade(ref bemMais);
            tela.SetApiReShop(ref reshop);
            tela.SetApiCresceVendas(ref cresceVendas);
            tela.SetApiPropz(ref propz);
            return tela;
        }

        // Abre a tela como frmVendas, dá os passos e responde às janelas que eles abrirem.
        private frmFinalizaVenda Paga(Action<frmFinalizaVenda> passos)
        {
            var tela = Abre(c => confirmou = c);
            vistas.Add(tela);
            Janelas(() => { tela.Show(); passos(tela); });
            return tela;
        }

        private static void Dinheiro(frmFinalizaVenda tela, string valor)
        {
            Tecla(tela, Keys.F3);
            Campo(tela, "txtVlrDinheiro").Text = valor;
            Evento(tela, "txtVlrDinheiro_Leave");
        }

        private void Parametro(string nome, object valor)
        {
            FieldInfo campo = typeof(clsParametros).GetField(nome);
            parametros[campo] = campo.GetValue(null);
            campo.SetValue(null, valor);
        }

        private string Impresso()
        {
            clsObjetos.iECNF.FecharPorta();
            return File.ReadAllText(impressora, System.Text.Encoding.GetEncoding(850));
        }

        private static void Evento(Form tela, string nome)
        {
            typeof(frmFinalizaVenda).GetMethod(nome, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, EventArgs.Empty });
        }

        private void Janelas(Action acao)
        {
            Apoio.Janelas(acao, vistas, janelas, respostas);
        }

        public void Dispose()
        {
            sefaz?.Dispose();
            // O arquivo dos pagamentos QR fica ao lado do executável; um teste interrompido não o deixa para os outros.
            ClassesBD.PDV_NSU_QR_BELTARO_Repository.DeletarArquivo();
            foreach (var p in parametros) p.Key.SetValue(null, p.Value);
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
