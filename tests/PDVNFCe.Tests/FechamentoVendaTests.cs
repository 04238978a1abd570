using Npgsql;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    // A venda fechada da tela de venda, itens digitados como o operador: 100 + 200 + 200 = 19,90; a NFC-e vai à SEFAZ de stubs/Servidores.
    [Collection("DiretorioCorrente")]
    public class FechamentoVendaTests : IDisposable
    {
        private static readonly string Base = "pdvnfce_test_fechamento_" + System.Diagnostics.Process.GetCurrentProcess().Id;
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>>();
        private readonly Dictionary<FieldInfo, object> parametros = new Dictionary<FieldInfo, object>();
        private readonly string dirOriginal = Environment.CurrentDirectory;
        // Um só por processo: o SQLite de controle da NFC-e fica no diretório corrente da primeira vez.
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "fechamento_" + System.Diagnostics.Process.GetCurrentProcess().Id);
        private readonly int porta = PortaLivre();
        private readonly Servidores.Hospedeiro sefaz;
        private readonly frmVendas tela;

        public FechamentoVendaTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            BaseNFCe(Base, dirTeste, porta);
            AbreCaixaNFCe(Base);
            Conexao.ConexaoSqLite.CriarBancoSQLite(); // como o mdiMenu ao iniciar
            Conexao.ConexaoSqLite.CriarTabelaSQlite();
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            Venda.lngCdVd = 0;
            sefaz = new Servidores.Hospedeiro(porta);
            sefaz.Inicia();
            respostas[typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma();
            tela = new frmVendas();
            vistas.Add(tela);
            Janelas(tela.Show);
            janelas.Clear();
        }

        [Fact]
        public void Venda_fechada_grava_os_totais_dos_itens_e_a_nota_sai_com_eles()
        {
            Fecha("19,90");

            Assert.Equal("19.9000 19.9000 19.9000 0", Consulta("SELECT concat_ws(' ', vlr_tot_prod, vlr_vd, vlr_liq_vd, st_vd) FROM pdv_vd"));
            XmlDocument nota = Nota();
            var total = (XmlElement)nota.GetElementsByTagName("ICMSTot")[0];
            Assert.Equal("19.90 19.90", total["vProd"].InnerText + " " + total["vNF"].InnerText);
            Assert.Contains("19,90", Impresso().Split('\n').First(l => l.StartsWith("Valor total")));
        }

        [Fact]
        public void Dinheiro_com_troco_grava_o_que_pagou_a_venda_e_a_nota_leva_o_entregue()
        {
            Fecha("50,00");

            Assert.Equal("19.9000 30.1000", Consulta("SELECT concat_ws(' ', vlr_dinh, vlr_troco) FROM pdv_vd"));
            XmlDocument nota = Nota();
            Assert.Equal("50.00", nota.GetElementsByTagName("vPag")[0].InnerText);
            Assert.Equal("30.10", nota.GetElementsByTagName("vTroco")[0].InnerText);
            Assert.Contains("50,00", Impresso().Split('\n').First(l => l.StartsWith("Dinheiro")));
        }

        [Fact]
        public void Metade_em_dinheiro_e_metade_em_cheque_fecha_a_venda_e_imprime_a_NFCe()
        {
            respostas[typeof(frmRecbtoCheque)] = f =>
            {
                foreach (var c in new[] { "txtBanco=1", "txtAgencia=1234", "txtConta=5678", "txtNrCheque=123", "txtSerie=A", "txtComp=018", "txtClienteDesde=01/2020", "txtCpf=529.982.247-25" })
                    Campo(f, c.Split('=')[0]).Text = c.Split('=')[1];
                ((frmModelo)f).Confirma();
            };

            // O cheque cobre o restante: a tela confirma sozinha, como o F2.
            Fecha("10,00", Keys.F4);

            Assert.Equal("10.0000 9.9000 1 0.0000", Consulta("SELECT concat_ws(' ', vlr_dinh, vlr_chqs, nr_ecf, vlr_troco) FROM pdv_vd"));
            Assert.Equal("1", Consulta("SELECT count(*) FROM pdv_vd_chqs WHERE vl_chq = 9.9"));
            Assert.Equal(0, ((DataGridView)Campo(tela, "grvProdutos")).Rows.Count);
            string cupom = Impresso();
            Assert.Contains("GAZE ESTERIL", cupom);
            Assert.Contains("Dinheiro                                   10,00", cupom);
            Assert.Contains("Cheques                                     9,90", cupom);
        }

        [Fact]
        public void I_sem_venda_reimprime_a_NFCe_e_Esc_fecha_a_tela()
        {
            Fecha("19,90");
            string chave = Consulta("SELECT chv_nfce FROM pdv_vd");
            string tipo = null;
            bool fechou = false;
            respostas[typeof(frmDANFE)] = f =>
            {
                Campo(f, "txtNrNota").Text = "1";
                Invoca(f, "txtNrNota_Leave", f, EventArgs.Empty);
                var grade = (DataGridView)Campo(f, "grvNFCe");
                tipo = ((System.Data.DataTable)grade.DataSource).Rows[0]["tipo"].ToString();
                grade.CurrentCell = grade.Rows[0].Cells[0];
                Invoca(f, "grvNFCe_KeyDown", grade, new KeyEventArgs(Keys.F2));
                // O Esc do operador só chega à tela se, respondidas as perguntas, o foco está nela.
                fechou = f.ContainsFocus;
                Tecla(f, Keys.Escape);
                fechou &= f.IsDisposed || !f.Visible;
            };

            Janelas(() => Tecla(tela, Keys.I));

            Assert.Equal("NFCE", tipo);
            Assert.True(fechou);
            Assert.Contains(string.Join(" ", Enumerable.Range(0, 11).Select(i => chave.Substring(i * 4, 4))), Impresso());
        }

        [Fact]
        public void F11_sem_venda_cancela_a_ultima_NFCe_na_SEFAZ_e_imprime_o_comprovante()
        {
            Fecha("19,90");
            respostas[typeof(frmCancelNota)] = f => ((frmModelo)f).Confirma();
            clsObjetos.UltimoCupomAutorizado = null; // o PDV foi reaberto depois da venda

            Janelas(() => Tecla(tela, Keys.F11));

            Assert.StartsWith("135", Consulta("SELECT aut_canc FROM est_nfce_canc"));
            // O evento guardado leva a versão (a do envEvento enviado vai no procEventoNFe).
            string evento = Consulta("SELECT xml_canc FROM est_nfce_canc");
            Assert.Contains("<procEventoNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.00\">", evento);
            Assert.Contains("<evento versao=\"1.00\">", evento);
            Assert.Equal("1", Consulta("SELECT st_vd FROM pdv_vd"));
            // Uma pergunta e um comprovante, o da NFC-e (não o de venda não emitida).
            Assert.Single(janelas, j => j.Contains("comprovante de cancelamento"));
            string impresso = Impresso();
            Assert.Contains("CANCELAMENTO DE NFCe", impresso);
            Assert.DoesNotContain("NAO EMITIDA", impresso);
            Assert.DoesNotContain(janelas, j => j.Contains("inutiliza"));
        }

        // A loja da retaguarda está na NetPoints: o CPF dado na tela do primeiro item fica na venda (cartão e CPF) e a nota sai
        // com ele no destinatário; a tela não volta nos itens seguintes.
        [Fact]
        public void CPF_dado_ao_NetPoints_fica_na_venda_e_vai_a_nota()
        {
            int vezes = 0;
            respostas[typeof(frmCpfNetPoints)] = f => { vezes++; Campo(f, "txtCpfCgcNetPoints").Text = "52998224725"; ((Button)Campo(f, "btnConfirma")).PerformClick(); };

            Fecha("19,90");

            Assert.Equal(1, vezes);
            Assert.Equal("52998224725 52998224725", Consulta("SELECT concat_ws(' ', nr_cartao_marka, cgc_cpf) FROM pdv_vd"));
            Assert.Equal("52998224725", ((XmlElement)Nota().GetElementsByTagName("dest")[0])["CPF"].InnerText);
            Assert.DoesNotContain("CONSUMIDOR NAO IDENTIFICADO", Impresso());
        }

        // Com o TEF pelo Scope, F4 (CPF pelo pinpad do SiTef) não lê nada, e a tela do CPF segue em uso.
        [Fact]
        public void F4_na_tela_do_CPF_sem_SiTef_deixa_a_tela_em_uso()
        {
            Parametro("GERENCIADOR_TEF", (int)enumGerenciadorTEF.Scope);
            bool emUso = false;
            // A tela presa é liberada depois de vista, para o teste seguir.
            respostas[typeof(frmCpfNetPoints)] = f => { Tecla(f, Keys.F4); emUso = f.Enabled; f.Enabled = true; ((Button)Campo(f, "btnConfirma")).PerformClick(); };

            Itens();

            Assert.True(emUso);
        }

        [Fact]
        public void F2_sem_venda_so_avisa()
        {
            Janelas(() => Tecla(tela, Keys.F2));

            Assert.Contains("Não existe venda em andamento.", Assert.Single(janelas));
        }

        // F9 com 5% antes do item 100 (até 5% o vendedor 3 dá): a nota leva o bruto dos itens, o desconto e o total que a venda
        // cobra, e o cupom os mesmos valores.
        [Fact]
        public void Desconto_no_item_a_nota_e_o_cupom_fecham_no_total_da_venda()
        {
            respostas[typeof(frmVendedor)] = f => { Campo(f, "txtCdVendedor").Text = "3"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmFormaPgto)] = f => ((frmModelo)f).Confirma();
            respostas[typeof(frmDescProd)] = f => { Campo(f, "txtSenha").Text = "1234"; Campo(f, "txtPercDesc").Text = "5,00"; ((frmModelo)f).Confirma(); };
            Janelas(() => Tecla(tela, Keys.F9));

            Fecha("19,45");

            Assert.Equal("19.9000 0.4500 19.4500 19.4500", Consulta("SELECT concat_ws(' ', vlr_tot_prod, vlr_desc_itens, vlr_liq_vd, vlr_dinh) FROM pdv_vd"));
            var total = (XmlElement)Nota().GetElementsByTagName("ICMSTot")[0];
            Assert.Equal("19.90 0.45 19.45", total["vProd"].InnerText + " " + total["vDesc"].InnerText + " " + total["vNF"].InnerText);
            string cupom = Impresso();
            Assert.Equal(new[] { "Valor total R$ 19,90" }, Linhas(cupom, "Valor total"));
            Assert.Equal(new[] { "Desconto R$ 0,45" }, Linhas(cupom, "Desconto"));
            Assert.Equal(new[] { "Valor a Pagar 19,45" }, Linhas(cupom, "Valor a Pagar"));
        }

        // SiTef (stubs/native/clisitef.c; o TEF da loja em retaguarda.sql): o crédito de 8,90 pendente quando o PDV parou é desfeito
        // na abertura seguinte; a venda fecha com débito 8,90, crédito 5,50 e 5,50 em dinheiro. A nota leva cada cartão no seu
        // tPag e o cupom cada pagamento uma vez, na sua linha; o desfeito não sai.
        [Fact]
        public void Debito_e_credito_saem_cada_um_no_seu_tipo_e_o_cartao_desfeito_nao_sai()
        {
            clsObjetos.iTEF = new TEF.CliSitefAPI();
            Cartoes("2=8,90", "1=8,90", "2=5,50");
            Itens();
            Paga(f => { Tecla(f, Keys.F5); f.Close(); });
            clsObjetos.iTEF = null;
            using (var menu = new mdiMenu())
                Janelas(() => typeof(mdiMenu).GetMethod("IniciaTEF", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null));

            // O PDV reaberto retoma a venda em andamento.
            using (var vendas = new frmVendas())
            {
                vistas.Add(vendas);
                Janelas(vendas.Show);
                Paga(f => { Tecla(f, Keys.F5); Tecla(f, Keys.F5); Dinheiro(f, "5,50"); }, vendas);
            }

            Assert.Equal("0 2,1,1", Consulta("SELECT st_vd || ' ' || (SELECT string_agg(st_transacao::text, ',' ORDER BY cd_trn_tef) FROM pdv_vd_tef) FROM pdv_vd"));
            var pagamentos = Nota().GetElementsByTagName("detPag").Cast<XmlElement>().Select(p => p["tPag"].InnerText + " " + p["vPag"].InnerText);
            Assert.Equal(new[] { "01 5.50", "03 5.50", "04 8.90" }, pagamentos.OrderBy(p => p).ToArray());
            string cupom = Impresso();
            Assert.Equal(new[] { "Cartao Debito 8,90" }, Linhas(cupom, "Cartao Debito"));
            Assert.Equal(new[] { "Cartao Credito 5,50" }, Linhas(cupom, "Cartao Credito"));
            Assert.Equal(new[] { "Dinheiro 5,50" }, Linhas(cupom, "Dinheiro"));
            // O cAut de cada cartão é a autorização que o seu comprovante imprime (SiTef 135), não o número do comprovante.
            var autorizacoes = Regex.Matches(cupom, @"AUT: (\d+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct();
            Assert.Equal(autorizacoes.OrderBy(a => a), Nota().GetElementsByTagName("cAut").Cast<XmlElement>().Select(a => a.InnerText).OrderBy(a => a));
        }

        // Scope (stubs/native/scopeapi.c): a cliente Ana (C, cliente 50) paga 4,90 em PIX (o QR pago, pix.txt) e o restante no
        // crediário (F12). O cupom leva o PIX na linha Pix e o crediário uma vez, sem linha de cartão.
        [Fact]
        public void Pix_do_Scope_e_crediario_saem_cada_um_uma_vez_na_sua_linha()
        {
            Parametro("GERENCIADOR_TEF", (int)enumGerenciadorTEF.Scope);
            Executa(Base, "UPDATE pdv_cx SET id_term_tef = '00000001'");
            clsObjetos.iTEF = new TEF.ScopeAPI();
            Cartoes("3=4,90");
            respostas[typeof(frmPixScope)] = f => { File.WriteAllText("pix.txt", "4,90"); ((Button)Campo(f, "btnConfirmaPagamento")).PerformClick(); };
            respostas[typeof(frmAbrirVenda)] = f => { Campo(f, "txtCdCli").Text = "50"; ((frmModelo)f).Confirma(); };
            respostas[typeof(frmRecbtoCrediario)] = f => ((frmModelo)f).Confirma();
            Janelas(() => Tecla(tela, Keys.C));
            Itens();

            Paga(f => { Tecla(f, Keys.F5); Tecla(f, Keys.F12); if (!f.IsDisposed) Tecla(f, Keys.F2); });

            Assert.Equal("0 50 15.0000", Consulta("SELECT concat_ws(' ', st_vd, cd_cli, (SELECT sum(vl_parc) FROM pdv_vd_cred)) FROM pdv_vd"));
            string cupom = Impresso();
            Assert.Equal(new[] { "Pix 4,90" }, Linhas(cupom, "Pix"));
            Assert.Equal(new[] { "Crediario 15,00" }, Linhas(cupom, "Crediario"));
            Assert.Empty(Linhas(cupom, "Cartao"));
        }

        // Digita os itens na tela de venda e, pelo F2, paga em dinheiro na tela de recebimento e tecla o fim (F2) ou outra forma.
        private void Fecha(string dinheiro, Keys tecla = Keys.F2)
        {
            Itens();
            Paga(f => Dinheiro(f, dinheiro, tecla));
            Assert.Equal("0", Consulta("SELECT st_vd FROM pdv_vd"));
            janelas.Clear();
        }

        private void Itens()
        {
            foreach (string cd in new[] { "100", "200", "200" })
            {
                Campo(tela, "txtCdProd").Text = cd;
                Janelas(() => Invoca(tela, "txtCdProd_KeyDown", Campo(tela, "txtCdProd"), new KeyEventArgs(Keys.Return)));
            }
        }

        // O F2 da tela de venda abre a tela de recebimento, onde os passos são dados.
        private void Paga(Action<Form> passos, frmVendas vendas = null)
        {
            respostas[typeof(frmFinalizaVenda)] = passos;
            Janelas(() => Tecla(vendas ?? tela, Keys.F2));
            respostas.Remove(typeof(frmFinalizaVenda));
        }

        private static void Dinheiro(Form f, string dinheiro, Keys tecla = Keys.F2)
        {
            Tecla(f, Keys.F3);
            Campo(f, "txtVlrDinheiro").Text = dinheiro;
            Invoca(f, "txtVlrDinheiro_Leave", f, EventArgs.Empty);
            if (!f.IsDisposed) Tecla(f, tecla);
        }

        // Cartões pela tela de cartão (F5), tipo=valor cada um; a coleta do TEF recebe o cartão passado no pinpad.
        private void Cartoes(params string[] cartoes)
        {
            var fila = new Queue<string>(cartoes);
            respostas[typeof(frmRecbtoCartoes)] = f =>
            {
                Campo(f, "txtTipo").Text = fila.Peek().Split('=')[0];
                Campo(f, "txtValor").Text = fila.Dequeue().Split('=')[1];
                ((frmModelo)f).Confirma();
            };
            respostas[typeof(frmTEFColeta)] = f => { Campo(f, "txtOpcao").Text = "4111111111111111"; ((Button)Campo(f, "btnContinua")).PerformClick(); };
        }

        // As linhas impressas que começam pelo texto dado, com os espaços do alinhamento reduzidos a um.
        private static string[] Linhas(string impresso, string inicio) =>
            impresso.Split('\n').Where(l => l.StartsWith(inicio)).Select(l => string.Join(" ", l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))).ToArray();

        private XmlDocument Nota()
        {
            var doc = new XmlDocument();
            doc.Load(Directory.GetFiles(Path.Combine(dirTeste, "NFCe"), "*-nfce-Ass.xml", SearchOption.AllDirectories).Single());
            return doc;
        }

        private string Impresso()
        {
            clsObjetos.iECNF.FecharPorta();
            return File.ReadAllText(Path.Combine(dirTeste, "impressora.prn"), System.Text.Encoding.GetEncoding(850));
        }

        private static void Invoca(object alvo, string metodo, params object[] args)
        {
            alvo.GetType().GetMethod(metodo, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(alvo, args);
        }

        private void Janelas(Action acao)
        {
            Apoio.Janelas(acao, vistas, janelas, respostas);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);

        private void Parametro(string nome, object valor)
        {
            FieldInfo campo = typeof(clsParametros).GetField(nome);
            if (!parametros.ContainsKey(campo)) parametros[campo] = campo.GetValue(null);
            campo.SetValue(null, valor);
        }

        public void Dispose()
        {
            foreach (var p in parametros) p.Key.SetValue(null, p.Value);
            clsObjetos.iTEF = null;
            tela.Dispose();
            sefaz.Dispose();
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }
    }
}
