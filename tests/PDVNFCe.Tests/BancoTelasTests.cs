using Npgsql;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Drawing;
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
    // Atalhos da tela de venda que só leem objetos do banco e linhas da retaguarda (stubs/db/retaguarda.sql):
    // descontos por cargo e de verba, mesclagem de orçamentos, hub de descontos, DermaClub, cliente PBM, crediário,
    // tipos de cartão fidelidade e doação.
    [Collection("DiretorioCorrente")]
    public class BancoTelasTests : IDisposable
    {
        private const string Base = "pdvnfce_test_banco_telas";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        private readonly Dictionary<FieldInfo, object> parametros = new Dictionary<FieldInfo, object>();
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "banco_telas_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro hospedeiro;

        public BancoTelasTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            BaseNFCe(Base, dirTeste, porta);
            // Os endereços da retaguarda, na porta do teste.
            Executa(Base, "UPDATE glb_parceiro SET endpoint_parceiro = 'http://127.0.0.1:" + porta + "/daldaren/';" +
                " UPDATE pdv_parametro SET vl_parametro = replace(vl_parametro, '127.0.0.1:8080', '127.0.0.1:" + porta + "')");
            AbreCaixaNFCe(Base);
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            clsObjetos.dsOrcamento = null;
            Venda.lngCdVd = 0;
            hospedeiro = new Servidores.Hospedeiro(porta);
            hospedeiro.Inicia();
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
        }

        // Venda aberta 20 com a dipirona (100, do DermaClub) e a gaze (200).
        private void VendaAberta(long cdCli = 1)
        {
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce, cd_frm_pgto)" +
                "   VALUES (1, 1, 20, 1, " + cdCli + ", -1, current_date, now(), 20, 0, 20, 1, 1);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd)" +
                "   VALUES (1, 1, 20, 1, 100, 1, 1, 10, 10, 0, 10, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG')," +
                "          (1, 1, 20, 2, 200, 1, 2, 5, 10, 0, 10, 0, '30059090', 5102, 'F', 0, 'UN', '7891000002001', 'GAZE ESTERIL')");
            Venda.lngCdVd = 20;
        }

        // A gerente Carla (usuário 4, senha 1234) autoriza.
        private static void Gerente(Form f)
        {
            Campo(f, "txtCdUsuario").Text = "4";
            Campo(f, "txtSenha").Text = "1234";
            ((frmModelo)f).Confirma();
        }

        private void NaVenda(Action<frmVendas> passos)
        {
            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(() => { vendas.Show(); passos(vendas); });
            }
        }

        private static void Linha(frmVendas vendas, int linha)
        {
            var grade = Controle<DataGridView>(vendas, "grvProdutos");
            grade.ClearSelection();
            grade.Rows[linha].Selected = true;
        }

        // Ctrl+Shift+C: o cargo de vendedora da gerente dá 15% na dipirona; Ctrl+Shift+D: a gaze tem verba até 10%.
        [Fact]
        public void Descontos_por_cargo_e_de_verba_pelas_teclas_da_venda()
        {
            VendaAberta();
            respostas[typeof(frmAutorizacao)] = Gerente;
            respostas[typeof(frmDescontoCargo)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmDescontoVerba)] = f => { Campo(f, "txtPercDesc").Text = "10"; ((frmModelo)f).Confirma(); };

            NaVenda(v =>
            {
                Linha(v, 0);
                Tecla(v, Keys.Control | Keys.Shift | Keys.C);
                Linha(v, 1);
                Tecla(v, Keys.Control | Keys.Shift | Keys.D);
            });

            Assert.DoesNotContain(janelas, j => j.Contains("Erro") || j.Contains("sem Desconto"));
            Assert.Equal("1.5000 2 4 0.0000 0|1.0000 -1 0 10.0000 4", Consulta("SELECT string_agg(concat_ws(' ', vlr_desc_it, cd_tbl_desc, cd_vend_lib, perc_desc_verba, cd_vend_verba), '|' ORDER BY cd_it) FROM pdv_vd_it"));
        }

        // M: dois orçamentos do dia viram um só, com os itens dos dois, que a venda carrega (baixando-o); os de origem saem da lista.
        [Fact]
        public void M_mescla_os_orcamentos_marcados_num_novo_que_vai_para_a_venda()
        {
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, dt_emi, nm_cli, cd_cli, cd_vend, vlr_prod, tipo_pbm, nr_ped_televd) VALUES" +
                " (1, 1, 10, '0', current_date, 'CONSUMIDOR FINAL', 1, 3, 17.80, -1, 0), (1, 1, 11, '0', current_date, 'CONSUMIDOR FINAL', 1, 3, 5.50, -1, 0);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, cd_barra, ds_usual, qt, vlr_it, vlr_tot_it, vlr_desc) VALUES" +
                " (1, 1, 10, 1, 100, '7891000001004', 'DIPIRONA 500MG', 2, 8.90, 17.80, 0), (1, 1, 11, 1, 200, '7891000002001', 'GAZE ESTERIL', 1, 5.50, 5.50, 0)");
            respostas[typeof(frmMesclaOrcamentos)] = f =>
            {
                foreach (DataGridViewRow r in Controle<DataGridView>(f, "dtmesclaOrcamentos").Rows)
                    r.Cells[0].Style.BackColor = Color.Yellow;
                ((frmModelo)f).Confirma();
            };
            respostas[typeof(frmOrcamento)] = f => ((frmModelo)f).Confirma();

            NaVenda(v => Tecla(v, Keys.M));

            Assert.Equal("12 1 23.3000 1:100:2.0000,2:200:1.0000", Consulta("SELECT concat_ws(' ', o.cd_orc, o.sts_orc, o.vlr_prod, string_agg(i.cd_it || ':' || i.cd_prod || ':' || i.qt, ',' ORDER BY i.cd_it))" +
                " FROM est_orc o JOIN est_orc_cpl i USING (cd_emp, cd_filial, cd_orc) WHERE o.cd_orc = 12 GROUP BY o.cd_emp, o.cd_filial, o.cd_orc"));
            Assert.Equal("2,2", Consulta("SELECT string_agg(sts_orc, ',') FROM est_orc WHERE cd_orc IN (10, 11)"));
            Assert.Equal("100,200", Consulta("SELECT string_agg(cd_prod::text, ',' ORDER BY cd_it) FROM pdv_vd_it"));
        }

        // Com a validação de nome, dois orçamentos do mesmo cliente (nome igual) se mesclam sem pedir o N.
        [Fact]
        public void M_mescla_orcamentos_do_mesmo_cliente_com_a_validacao_de_nome()
        {
            Parametro("VALIDA_NOME_ORCAMENTO_MESCLAR", true);
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, dt_emi, nm_cli, cd_cli, cd_vend, vlr_prod, tipo_pbm, nr_ped_televd) VALUES" +
                " (1, 1, 10, '0', current_date, 'MARIA DA SILVA', 1, 3, 17.80, -1, 0), (1, 1, 11, '0', current_date, 'MARIA DA SILVA', 1, 3, 5.50, -1, 0);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, cd_barra, ds_usual, qt, vlr_it, vlr_tot_it, vlr_desc) VALUES" +
                " (1, 1, 10, 1, 100, '7891000001004', 'DIPIRONA 500MG', 2, 8.90, 17.80, 0), (1, 1, 11, 1, 200, '7891000002001', 'GAZE ESTERIL', 1, 5.50, 5.50, 0)");
            respostas[typeof(frmMesclaOrcamentos)] = f =>
            {
                foreach (DataGridViewRow r in Controle<DataGridView>(f, "dtmesclaOrcamentos").Rows)
                    r.Cells[0].Style.BackColor = Color.Yellow;
                ((frmModelo)f).Confirma();
            };
            respostas[typeof(frmOrcamento)] = f => ((frmModelo)f).Confirma();

            NaVenda(v => Tecla(v, Keys.M));

            Assert.DoesNotContain(janelas, j => j.Contains("Nomes/Razões Sociais diferentes"));
            Assert.Equal("2,2", Consulta("SELECT string_agg(sts_orc, ',') FROM est_orc WHERE cd_orc IN (10, 11)"));
            Assert.Equal("100,200", Consulta("SELECT string_agg(cd_prod::text, ',' ORDER BY cd_prod) FROM pdv_vd_it"));
        }

        // Ctrl+Shift+H: o parceiro Daldaren da retaguarda reconhece o CPF, que fica na venda com o nome que ele devolve.
        [Fact]
        public void Hub_de_descontos_grava_o_parceiro_e_o_cliente_dele_na_venda()
        {
            Parametro("LIBERA_HUB_DESCONTOS", true);
            VendaAberta();
            respostas[typeof(frmHubDescontos)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmCpfDesconto)] = f => { Campo(f, "txtCpf").Text = "123.456.789-09"; ((frmModelo)f).Confirma(); };

            NaVenda(v => Tecla(v, Keys.Control | Keys.Shift | Keys.H));

            Assert.Equal("1 12345678909 MARIA DA SILVA", Consulta("SELECT concat_ws(' ', cd_parceiro, cpf_cliente_parceiro, nome_cliente_parceiro) FROM pdv_vd"));
        }

        // Shift+F7: a dipirona é do projeto DermaClub 1033; o concentrador dá 15% a quem é do programa.
        [Fact]
        public void Shift_F7_da_o_desconto_DermaClub_ao_item_do_projeto()
        {
            VendaAberta();
            respostas[typeof(frmCredencialDermaClub)] = f => { Campo(f, "txtCpf").Text = "123.456.789-09"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmAutorizacaoDermaClub)] = f => ((frmModelo)f).Confirma();

            NaVenda(v => Tecla(v, Keys.Shift | Keys.F7));

            Assert.DoesNotContain(janelas, j => j.Contains("Erro ao consultar"));
            Assert.Equal("1.5000|0.0000", Consulta("SELECT string_agg(vlr_desc_it::text, '|' ORDER BY cd_it) FROM pdv_vd_it"));
        }

        // F10 na gaze depois do Shift+F7: a dipirona fica na venda com o desconto DermaClub, que o fechamento manda ao concentrador.
        [Fact]
        public void F10_num_item_fora_do_DermaClub_mantem_o_desconto_que_vai_no_fechamento()
        {
            VendaAberta(50);
            respostas[typeof(frmCredencialDermaClub)] = f => { Campo(f, "txtCpf").Text = "123.456.789-09"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmAutorizacaoDermaClub)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmCancelProd)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmRecbtoCrediario)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F12); if (!f.IsDisposed) Tecla(f, Keys.F2); };

            NaVenda(v => { Tecla(v, Keys.Shift | Keys.F7); Linha(v, 1); Tecla(v, Keys.F10); Tecla(v, Keys.F2); });

            Assert.Equal("0 1:1.5000:5002|2:0.0000", Consulta("SELECT st_vd || ' ' || (SELECT string_agg(concat_ws(':', st_it, vlr_desc_it, nr_autorizacao_pbm), '|' ORDER BY cd_it) FROM pdv_vd_it) FROM pdv_vd"));
            Assert.Equal(new[] { "FINALIZADA 1" }, hospedeiro.Servicos.OfType<Servidores.Pbm>().Single().VendasDermaClub.Values);
        }

        // Venda PBM (F7, opção 2): o orçamento autorizado pela TrnCentre vai para o cliente TrnCentre da retaguarda.
        [Fact]
        public void Venda_PBM_toma_o_cliente_da_PBM()
        {
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nm_cli) VALUES (1, 1, 10, '0', 'MARIA');" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, qt, vlr_it, vlr_tot_it) VALUES (1, 1, 10, 1, 100, 1, 8.90, 8.90)");
            var oper = new TEF.clsOperTEF();
            oper.RespAutPBM.eTipoPBM = enumTpConv.TransCenter;
            using (var tela = new frmOrcamento(oper))
            {
                vistas.Add(tela);
                Janelas(() => { tela.Show(); Campo(tela, "txtCdOrc").Text = "10"; tela.Confirma(); });
                Assert.True(tela.Confirmou);
                Assert.Equal(61, tela.CodigoClientePbm);
            }
        }

        // F12: o crediário da cliente Ana fecha a venda; sai a autorização de débito e a parcela entra nos pagamentos da NFC-e.
        [Fact]
        public void F12_crediario_imprime_a_autorizacao_de_debito_e_vai_para_a_NFCe()
        {
            VendaAberta(50);
            respostas[typeof(frmRecbtoCrediario)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F12); if (!f.IsDisposed) Tecla(f, Keys.F2); };

            NaVenda(v => Tecla(v, Keys.F2));

            Assert.Equal("0 20.0000", Consulta("SELECT v.st_vd || ' ' || n.vlr_crediario FROM pdv_vd v JOIN v_nfce n USING (cd_emp, cd_filial, cd_vd) LIMIT 1"));
            Assert.Contains("<tPag>05</tPag>", Consulta("SELECT xml_nfce FROM est_nfce_env"));
            clsObjetos.iECNF.FecharPorta();
            string cupom = File.ReadAllText(Path.Combine(dirTeste, "impressora.prn"), System.Text.Encoding.GetEncoding(850));
            Assert.Contains("AUTORIZACAO DE DEBITO", cupom);
            Assert.Contains("ANA CREDIARIO", cupom);
        }

        // F12 numa venda de 40,00 da Ana (até 3 parcelas, de no mínimo 15,00): cabem 2; 3 é recusado e 2 fecham a venda.
        [Fact]
        public void F12_crediario_divide_a_venda_maior_ate_onde_o_valor_minimo_da_parcela_deixa()
        {
            VendaAberta(50);
            Executa(Base, "UPDATE pdv_vd_it SET qt_it = 6, vlr_tot_it = 30, vlr_liq_it = 30 WHERE cd_it = 2; UPDATE pdv_vd SET vlr_vd = 40, vlr_liq_vd = 40");
            respostas[typeof(frmRecbtoCrediario)] = f => { foreach (string qt in new[] { "3", "2" }) { Campo(f, "txtParcelas").Text = qt; ((frmModelo)f).Confirma(); } };
            respostas[typeof(frmFinalizaVenda)] = f => { Tecla(f, Keys.F12); if (!f.IsDisposed) Tecla(f, Keys.F2); };

            NaVenda(v => Tecla(v, Keys.F2));

            Assert.Contains(janelas, j => j.Contains("Quantidade de parcelas inválida. Máximo: 2"));
            Assert.Equal("0 20.0000,20.0000", Consulta("SELECT st_vd || ' ' || (SELECT string_agg(vl_parc::text, ',' ORDER BY cd_parc) FROM pdv_vd_cred) FROM pdv_vd"));
        }

        // Ctrl+N lista os tipos de cartão fidelidade da retaguarda; Ctrl+D doa para a entidade cadastrada.
        [Fact]
        public void Ctrl_N_lista_os_cartoes_fidelidade_e_Ctrl_D_doa_para_a_entidade()
        {
            Parametro("USA_BELTARO_PROMO", true, typeof(clsParametrosPromo));
            string[] tipos = null;
            respostas[typeof(frmFidelidadeBeltaroPromo)] = f => tipos = Controle<ComboBox>(f, "cbTipoCartao").Items.Cast<object>().Select(o => o.ToString()).ToArray();
            respostas[typeof(frmDoacao)] = f => { Campo(f, "txtVlrDoacao").Text = "5,00"; ((frmModelo)f).Confirma(); };

            NaVenda(v => { Tecla(v, Keys.Control | Keys.N); Tecla(v, Keys.Control | Keys.D); });

            Assert.Equal(new[] { "Selecione", "CARTAO FIDELIDADE" }, tipos);
            Assert.Equal("1 5.0000", Consulta("SELECT e.cd_entid || ' ' || c.vlr_to_cupom FROM pdv_cupom_nao_fiscal_est_entid_doacao e JOIN pdv_cupom_nao_fiscal c USING (cd_emp, cd_filial, cd_cx, cd_ctr)"));
            Assert.Contains("O LAR SAO VICENTE AGRADECE A SUA DOACAO", Impresso(Path.Combine(dirTeste, "impressora.prn")));
        }

        // Ctrl+Shift+I: o CPF da cliente Ana (crediário) a identifica na venda.
        [Fact]
        public void Ctrl_Shift_I_identifica_pelo_CPF_a_cliente_do_crediario()
        {
            VendaAberta();
            respostas[typeof(frmIdentificaConsumidor)] = f => { Campo(f, "txtCgcCpf").Text = "111.444.777-35"; ((frmModelo)f).Confirma(); };

            NaVenda(v => Tecla(v, Keys.Control | Keys.Shift | Keys.I));

            Assert.Equal("50 11144477735", Consulta("SELECT cd_cli || ' ' || cgc_cpf FROM pdv_vd"));
        }

        // Ctrl+N fideliza o cliente 7 no Beltaro Promo com o cartão do tipo da retaguarda (prefixo 637 + código); no
        // segundo Ctrl+N a consulta do cliente ao Beltaro Promo acha o cartão.
        [Fact]
        public void Ctrl_N_fideliza_o_cliente_no_Beltaro_Promo_e_depois_acha_o_cartao()
        {
            Parametro("USA_BELTARO_PROMO", true, typeof(clsParametrosPromo));
            // O servidor central, que também grava o cartão, roda no banco do teste.
            Executa(Base, "UPDATE prc_filial_srv_orc SET srv = '127.0.0.1:" + porta + "'");
            Servidores.OrcamentoSRV.Banco = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;Database=" + Base;
            var cartoes = new List<object>();
            respostas[typeof(frmFidelidadeBeltaroPromo)] = f =>
            {
                Campo(f, "TbBuscaCodigo").Text = "7";
                ((Button)Campo(f, "btnPesquisa")).PerformClick();
                cartoes.AddRange(Controle<DataGridView>(f, "dgvVouchers").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["nr_cartao"].Value));
                if (cartoes.Count == 0) ((Button)Campo(f, "btnFidelizar")).PerformClick();
            };

            NaVenda(v => { Tecla(v, Keys.Control | Keys.N); Tecla(v, Keys.Control | Keys.N); });

            Assert.Contains(janelas, j => j.Contains("Cliente JOSE SERVIDOR Fidelizado no Beltaro Promo com Sucesso"));
            Assert.Equal(new object[] { "6377" }, cartoes);
            Assert.Equal("7 1", Consulta("SELECT DISTINCT c.nr_cartao || ' ' || r.flag_cli_fidel_beltaro_promo FROM rc_cli_fideli_cartao c JOIN rc_cli r USING (cd_emp, cd_cli)"));
        }

        private void Parametro(string nome, object valor, Type classe = null)
        {
            FieldInfo campo = (classe ?? typeof(clsParametros)).GetField(nome);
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
            clsObjetos.dsOrcamento = null;
            Venda.lngCdVd = 0;
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
