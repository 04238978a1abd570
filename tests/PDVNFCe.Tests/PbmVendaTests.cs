using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO;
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
    // Vendas PBM e convênio fechadas pela tela de pagamento, sobre os dados da loja de stubs/db/retaguarda.sql.
    [Collection("DiretorioCorrente")]
    public class PbmVendaTests : IDisposable
    {
        private static readonly string Base = "pdvnfce_test_pbm_venda_" + Process.GetCurrentProcess().Id;
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        private readonly Dictionary<FieldInfo, object> parametros = new Dictionary<FieldInfo, object>();
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "pbm_venda_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;

        public PbmVendaTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // A NFC-e sai pela SEFAZ de stubs/Servidores; o cupom, pela impressora gravando num arquivo.
            BaseNFCe(Base, dirTeste, porta);
            AbreCaixaNFCe(Base);
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            clsObjetos.dsOrcamento = null;
            Venda.lngCdVd = 0;
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
            Parametro("CONCENTRADOR_PBM_IP", "127.0.0.1:" + porta);
        }

        // O orçamento da pré-autorização PBM (portal do concentrador v2) entra pela F6; a venda fecha em dinheiro na tela
        // de pagamento e o fechamento confirma a pré-autorização no concentrador. Se o concentrador a recusa (cancelada
        // no portal), a venda é cancelada com a mensagem.
        [Theory]
        [InlineData("PENDENTE", "0", "CONFIRMADA")]
        [InlineData("CANCELADA", "1", "CANCELADA")]
        public void Venda_PBM_do_orcamento_fecha_na_tela_de_pagamento_e_confirma_no_concentrador(string noPortal, string stVd, string situacao)
        {
            Parametro("ATIVAR_CONCENTRADOR_PBM_V2", true);
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nm_cli, cd_vend, cgc_cpf, tipo_pbm) VALUES (1, 1, 10, '0', 'MARIA', 3, '12345678909', 4);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, cd_barra, ds_usual, qt, vlr_it, vlr_tot_it, vlr_desc, nr_autr_pbm, qt_aut_pbm, vlr_pbm, vlr_cliente)" +
                "   VALUES (1, 1, 10, 1, 100, '7891000001004', 'DIPIRONA 500MG', 2, 8.90, 17.80, 5.34, 'PA100', 2, 0, 12.46), (1, 1, 10, 2, 200, '7891000002001', 'GAZE ESTERIL', 1, 5.50, 5.50, 0, '', 0, 0, 0);" +
                " INSERT INTO est_orc_pbm (cd_emp, cd_filial, cd_orc, id_terminal, numero_sessao, cgc_cpf) VALUES (1, 1, 10, 'PDV00001', 'S77', '12345678909')");
            respostas[typeof(frmOrcamento)] = f => { Campo(f, "txtCdOrc").Text = "10"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFinalizaVenda)] = f => { Dinheiro((frmFinalizaVenda)f, "17,96"); Tecla(f, Keys.F2); };
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F6); });
                Assert.Equal("PA100 S77 4", string.Join(",", ListaPbmItem.PbmItem.Select(p => p.pre_autorizacao + " " + p.numero_sessao + " " + p.tipo_pbm)));
                Pbm().PreAutorizacoes["PA100"].Status = noPortal;
                Janelas(() => Tecla(vendas, Keys.F2));
            }

            Assert.Equal(stVd, Consulta("SELECT st_vd FROM pdv_vd"));
            Assert.Equal(situacao, Pbm().PreAutorizacoes["PA100"].Status);
            Assert.Equal(stVd == "1", janelas.Any(j => j.Contains("Erro Concentrador PBM")));
            Assert.Empty(ListaPbmItem.PbmItem);
        }

        // O cliente pede o cupom digital e o concentrador recusa a PBM depois da NFC-e: a venda cancelada não deixa a escolha
        // para a venda seguinte.
        [Fact]
        public void Cupom_digital_da_venda_PBM_recusada_nao_fica_para_a_venda_seguinte()
        {
            Parametro("HABILITA_ENVIO_CUPOM_ELETRONICO", true);
            respostas[typeof(frmTipoImpressao)] = f => { ((RadioButton)Campo(f, "rdbDigital")).Checked = true; Campo(f, "txtTelefone").Text = "11987654321"; ((frmModelo)f).Confirma(); };

            Venda_PBM_do_orcamento_fecha_na_tela_de_pagamento_e_confirma_no_concentrador("CANCELADA", "1", "CANCELADA");

            bool digital = Impressao.TipoImpressao.CupomEnvaidoDigital;
            Impressao.TipoImpressao.CupomEnvaidoDigital = false;
            Assert.False(digital);
        }

        // Orçamento de convênio Nortadex (transação aberta no Nortadex, valor autorizado) pela F6: F7 na tela de pagamento
        // recebe pelo Nortadex e o fechamento fecha e confirma a transação com o número do cupom.
        [Fact]
        public void Venda_Nortadex_fecha_na_tela_de_pagamento_e_confirma_a_transacao()
        {
            PbmTests.ConfiguracaoDoProcesso();
            Parametro("WEB_SERVICE_PEC_NORTADEX", "http://127.0.0.1:" + porta + "/wsconvenio");
            string transacao;
            using (var ws = new Nortadex.clsWsConvenioNortadex())
                transacao = ws.AbrirTransacao("6001000100", "11222333000181", "12345678909", "3").SelectSingleNode("ABRIR_TRANSACAO_RET/TRANSID").InnerText;
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nm_cli, cd_vend, cgc_cpf) VALUES (1, 1, 11, '0', 'MARIA DA SILVA', 3, '12345678909');" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, cd_barra, ds_usual, qt, vlr_it, vlr_tot_it, vlr_desc) VALUES (1, 1, 11, 1, 100, '7891000001004', 'DIPIRONA 500MG', 2, 8.90, 17.80, 0);" +
                " INSERT INTO est_orc_nortadex (cd_emp, cd_filial, cd_orc, cd_moeda, id_empresa, nr_cartao, cpf_cgc, nr_transacao, vlr_aut, prog_desc, pede_senha)" +
                "   VALUES (1, 1, 11, 1, '1', '6001000100', '12345678909', '" + transacao + "', 17.80, '0', 0)");
            respostas[typeof(frmOrcamento)] = f => { Campo(f, "txtCdOrc").Text = "11"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F7); if (!f.IsDisposed) Tecla(f, Keys.F2); };
            respostas[typeof(frmNortadex)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F6); Tecla(vendas, Keys.F2); });
            }

            Assert.Equal("0 17.8000", Consulta("SELECT concat_ws(' ', st_vd, vlr_conv) FROM pdv_vd"));
            var t = hospedeiro.Servicos.OfType<Servidores.Nortadex>().Single().Transacoes[transacao];
            Assert.Equal("CONFIRMADA " + Consulta("SELECT nr_ecf FROM pdv_vd") + " 1780", t.Status + " " + t.DocFiscal + " " + t.ValorCentavos);
        }

        // Orçamento 9 da retaguarda, troca de pontos NetPoints, pela F6: a venda guarda o cliente da troca (o do orçamento), o
        // fechamento resgata os pontos dele no NetPoints e o comprovante leva os pontos e o cartão.
        [Fact]
        public void Troca_de_pontos_NetPoints_do_orcamento_resgata_os_pontos_do_cliente_no_fechamento()
        {
            Parametro("URL_WS_NETPOINTS", "http://127.0.0.1:" + porta + "/netpoints/ws/ResgateProdutosServiceEndpointImpl?wsdl");
            respostas[typeof(frmOrcamento)] = f => { Campo(f, "txtCdOrc").Text = "9"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFinalizaVenda)] = f => { Dinheiro((frmFinalizaVenda)f, "17,80"); Tecla(f, Keys.F2); };
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); Tecla(vendas, Keys.F6); Tecla(vendas, Keys.F2); });
            }

            Assert.Equal("0 2", Consulta("SELECT concat_ws(' ', st_vd, cd_cli_troca_fidel) FROM pdv_vd"));
            Assert.Equal(2000, hospedeiro.Servicos.OfType<Servidores.NetPoints>().Single().Pontos[52998224725L]);
            string comprovante = Impresso(Path.Combine(dirTeste, "impressora.prn"));
            Assert.Contains("NUMERO DO CARTAO: 52998224725", comprovante);
            Assert.Contains("CONFIRMO A TROCA DE 3.000,00 PONTO(S)", comprovante);
        }

        // Venda pelo cartão (Ctrl+F) com o produto lançado: a F2 valida os produtos no Nortadex, que dá o valor autorizado;
        // F7 na tela de pagamento recebe esse valor pelo Nortadex e o fechamento fecha e confirma a transação.
        [Fact]
        public void Venda_Nortadex_pelo_cartao_valida_os_produtos_e_confirma_a_transacao()
        {
            PbmTests.ConfiguracaoDoProcesso();
            Parametro("WEB_SERVICE_PEC_NORTADEX", "http://127.0.0.1:" + porta + "/wsconvenio");
            Parametro("SENHA_ACESSO_PEC_NORTADEX", "senha1");
            respostas[typeof(frmNortadexClienteCartao)] = f => { Campo(f, "txtCartao").Text = "6001000100"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F7); if (!f.IsDisposed) Tecla(f, Keys.F2); };
            respostas[typeof(frmNortadex)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();

            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() =>
                {
                    vendas.Show();
                    Campo(vendas, "txtCdProd").Text = "7891000001004";
                    typeof(frmVendas).GetMethod("txtCdProd_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vendas, new object[] { Campo(vendas, "txtCdProd"), new KeyEventArgs(Keys.Return) });
                    Tecla(vendas, Keys.Control | Keys.F);
                    Tecla(vendas, Keys.F2);
                });
            }

            Assert.Equal("0 8.9000", Consulta("SELECT concat_ws(' ', st_vd, vlr_conv) FROM pdv_vd"));
            var t = hospedeiro.Servicos.OfType<Servidores.Nortadex>().Single().Transacoes.Values.Single();
            Assert.Equal("CONFIRMADA " + Consulta("SELECT nr_ecf FROM pdv_vd") + " 890", t.Status + " " + t.DocFiscal + " " + t.ValorCentavos);
        }

        // Funcional Card pelo concentrador: a pré-autorização traz os produtos com o desconto em %, a confirmação devolve o
        // comprovante e a nova autorização; uma autorização desconhecida mostra a mensagem do programa.
        [Fact]
        public void FuncionalCard_captura_a_pre_autorizacao_e_confirma_no_concentrador()
        {
            var funcional = new ConcentradorPBM.FuncionalCard.FuncionalCard("https://funcional.example/api");
            var op = new TEF.clsOperTEF();
            op.RespAutPBM.sNrAutorizacaoPBM = "000123";
            bool capturou = false, confirmou = false, recusou = true;
            Janelas(() =>
            {
                capturou = funcional.IniciarSessao("LOJA1", "senha1") && funcional.CapturaPreAutorizacaoPBM(ref op, "000123", DateTime.Today.ToString("dd/MM/yyyy"), "11222333000181");
                confirmou = funcional.ConfirmaAutorizacaoPBM(ref op, "11222333000181");
                var outra = new TEF.clsOperTEF();
                recusou = !funcional.CapturaPreAutorizacaoPBM(ref outra, "000999", DateTime.Today.ToString("dd/MM/yyyy"), "11222333000181");
            });

            Assert.True(capturou && confirmou && recusou);
            var prod = Assert.Single(op.RespAutPBM.ProdsPBM);
            Assert.Equal("7891000001004 2 30 6,23", prod.sCodigoMedicamento + " " + prod.intQtdeAutorizada + " " + Math.Round(prod.dblPercDesc, 2) + " " + prod.dblVlPrecoLiquido);
            Assert.Equal("9123", op.RespAutPBM.sNrAutorizacaoPBM);
            Assert.StartsWith("FUNCIONAL CARD\nAUTORIZACAO 9123", op.RespPgto.sComprovanteLoja);
            Assert.Equal("CONFIRMADA 7891000001004x2", Pbm().Situacao["F123"]);
            Assert.Equal(new[] { "MessageBoxForm: AUTORIZAÇÃO 999 NÃO ENCONTRADAOK" }, janelas);
        }

        // e-Pharma pelo concentrador: só o beneficiário elegível recebe o token com que se consulta a autorização e se
        // finaliza a venda com a chave da NFC-e.
        [Fact]
        public void Epharma_valida_o_beneficiario_consulta_a_autorizacao_e_finaliza_a_venda()
        {
            var epharma = new ConcentradorPBM.Epharma.Epharma("https://epharma.example/api");
            Assert.True(epharma.Autenticar("LOJA1", "senha1", "CLIENTE1", epharma.UrlEpharma));
            Assert.Null(epharma.ValidarBeneficiario("50", "9999", epharma.UrlEpharma));
            string elegibilidade = epharma.ValidarBeneficiario("50", "1001", epharma.UrlEpharma);

            var autorizacao = epharma.ConsultarAutorizacaoPBM("777", "11222333000181", epharma.UrlEpharma, elegibilidade);
            Assert.Equal(4.40, Assert.Single(autorizacao.data.items).salePrice);
            string chave = "35201211222333000181650010000000011000000010";
            Assert.True(epharma.FinalizarVenda("11222333000181", chave, epharma.UrlEpharma, elegibilidade, autorizacao).success);
            Assert.Equal("VENDIDA " + chave + " 7891000002001x1", Pbm().Situacao["E777"]);
        }

        private Servidores.Pbm Pbm()
        {
            return hospedeiro.Servicos.OfType<Servidores.Pbm>().Single();
        }

        // Como frmVendas.FinalizaVenda abre a tela de pagamento.
        private frmFinalizaVenda Abre()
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
            ListaPbmItem.PbmItem = null;
            clsObjetos.dsOrcamento = null;
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        // F7 na tela de pagamento de uma venda de convênio Consignet: a Consignet responde e o convênio recebe o restante.
        [Fact]
        public void Convenio_Consignet_pela_F7_da_tela_de_pagamento()
        {
            clsParametros.CONSIGNET_ENDERECO_COMUNICACAO = "http://127.0.0.1:" + porta + "/consignet";
            // O servidor 7 e o convênio 40 vêm de stubs/db/retaguarda.sql.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, cd_conv, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce) VALUES (1, 1, 20, 1, 7, 40, -1, current_date, now(), 20, 0, 20, 1);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd, libera_vd_conv)" +
                "   VALUES (1, 1, 20, 1, 100, 1, 1, 20, 20, 0, 20, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG', 1)");
            Venda.lngCdVd = 20;
            respostas[typeof(frmRecbtoConv)] = f => ((frmModelo)f).Confirma();

            // Como frmVendas.FinalizaVenda abre a tela.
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
            Janelas(() => { tela.Show(); Tecla(tela, Keys.F7); tela.Close(); });

            Console.WriteLine(string.Join("\n", janelas));
            Assert.Equal("20.0000", Consulta("SELECT vlr_conv FROM pdv_vd"));
            Assert.DoesNotContain(janelas, j => j.Contains("Consignet"));
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
