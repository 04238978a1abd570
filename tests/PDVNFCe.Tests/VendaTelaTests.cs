using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Impressoras;
using PDVNFCe.Objetos;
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
    // A tela de venda aberta como o mdiMenu a abre depois da sessão, sobre os dados da loja de stubs/db/retaguarda.sql.
    public class VendaTelaTests : IDisposable
    {
        private static readonly string Base = "pdvnfce_test_venda_tela_" + System.Diagnostics.Process.GetCurrentProcess().Id;
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly string arqConfig = Path.Combine(Environment.CurrentDirectory, clsObjetos.strPDVConfig);
        private readonly List<string> mensagens = new List<string>();
        private frmVendas tela;

        public VendaTelaTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // The 8080 address is left unchanged here, and no stub server is started.
            Executa(Base, File.ReadAllText(Path.Combine(dir, "stubs/db/retaguarda.sql")));
            File.WriteAllText(arqConfig, "<PDV><Impressora><Fabricante>8</Fabricante><PortaImpressora>PDV</PortaImpressora>" +
                "<VelocidadePorta>9600</VelocidadePorta><ECFNaoDisp>1</ECFNaoDisp></Impressora></PDV>");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            clsObjetos.Filial = new ClassesBD.PRC_FILIAL { cd_emp = 1, cd_filial = 1 };
            clsObjetos.CN.getReg(ref clsObjetos.Filial);
            clsParametros.CarregaParametros();
            new clsImpressora().InicializaImpressora();
            MovimentoCaixa.lngCdUsu = 1;
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            MovimentoCaixa.sDtMovimento = DateTime.Today.ToString("dd/MM/yyyy");
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            Venda.lngCdVd = 0;

            tela = new frmVendas();
            Responde(tela.Show, f => f is frmDiagnosticoConfiguracao ? Confirma(f) : false);
        }

        [Theory]
        [InlineData("100", 100, 1.0, 8.90)]
        [InlineData("7891000002001", 200, 1.0, 5.50)]
        [InlineData("2123400002509", 1234, 0.25, 22.25)]
        public void Produto_por_codigo_ean_ou_etiqueta_de_balanca_entra_na_venda(string lido, long cdProd, double qtde, double total)
        {
            Digita(lido);

            // Postgres renders numerics with a dot and scale four, so the expected values are
            // formatted the same way.
            Assert.Equal(cdProd + " " + qtde.ToString("0.0000", CultureInfo.InvariantCulture) + " " + total.ToString("0.0000", CultureInfo.InvariantCulture),
                Consulta("SELECT cd_prod || ' ' || qt_it || ' ' || vlr_liq_it FROM pdv_vd_it"));
            Assert.Equal(1, Grade().Rows.Count);
            // The label follows the pt-BR culture, so N2 gives the comma form.
            Assert.Equal(total.ToString("N2"), Controle<Label>("lblTotVenda").Text);
        }

        [Fact]
        public void Quantidade_com_asterisco_soma_na_linha_do_mesmo_produto()
        {
            // Product 100 goes in as 1 + 3 = 4 on one line: 4 × 8.90 = 35.60, plus 5.50 makes
            // 41.10.
            Digita("100");
            Digita("3*100");
            Digita("7891000002001");

            Assert.Equal(2, Grade().Rows.Count);
            Assert.Equal("4,000", Grade().Rows[0].Cells[3].Value);
            Assert.Equal("41,10", Controle<Label>("lblTotVenda").Text);
        }

        [Fact]
        public void Codigo_desconhecido_avisa_e_nao_abre_venda()
        {
            Digita("999");

            Assert.Contains(mensagens, m => m.StartsWith("Produto não encontrado"));
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd_it"));
        }

        [Fact]
        public void F3_escolhe_o_vendedor()
        {
            // F3 may show frmFormaPgto first, and that form is confirmed.
            Tecla(Keys.F3, f =>
            {
                if (f is frmFormaPgto) return Confirma(f);
                if (!(f is frmVendedor)) return false;
                Campo<TextBox>(f, "txtCdVendedor").Text = "3";
                return Confirma(f);
            });

            Assert.Equal("3 - JOAO DO BALCAO", Controle<Label>("lblNmVendedor").Text);
        }

        [Fact]
        public void F10_cancela_o_item_escolhido_na_grade()
        {
            Digita("100");
            Digita("200");
            Grade().CurrentCell = Grade().Rows[0].Cells[0];

            // The first line (product 100) gets st_it 2, and the total drops to the 5.50 of
            // product 200.
            Tecla(Keys.F10, f => f is frmCancelProd && Confirma(f));

            Assert.Equal("2,1", Consulta("SELECT string_agg(st_it::text, ',' ORDER BY cd_it) FROM pdv_vd_it"));
            Assert.Equal(1, Grade().Rows.Count);
            Assert.Equal("5,50", Controle<Label>("lblTotVenda").Text);
        }

        [Fact]
        public void F11_cancela_a_venda_e_limpa_a_tela()
        {
            Digita("100");

            Tecla(Keys.F11, f => f is frmCancelVenda && Confirma(f));

            Assert.Equal("1", Consulta("SELECT st_vd FROM pdv_vd"));
            Assert.Equal(0, Grade().Rows.Count);
        }

        [Fact]
        public void F2_abre_a_tela_de_recebimento_da_venda()
        {
            Digita("100");
            var abertas = new List<Form>();

            Tecla(Keys.F2, f =>
            {
                if (!(f is frmFinalizaVenda)) return false;
                abertas.Add(f);
                f.Close();
                return true;
            });

            Assert.Single(abertas);
            Assert.Equal(1, Grade().Rows.Count);
        }

        [Fact]
        public void F9_desconto_acima_do_limite_do_vendedor_passa_com_a_senha_do_gerente()
        {
            // F9 sets up the discount for the next item, so Digita comes after it. 10% of 8.90 is
            // 0.89, which leaves 8.01. Manager 4 approves the discount above seller 3's limit.
            Tecla(Keys.F9, f =>
            {
                if (f is frmVendedor) { Campo<TextBox>(f, "txtCdVendedor").Text = "3"; return Confirma(f); }
                if (f is frmFormaPgto) return Confirma(f);
                if (f is frmLiberaDesc) { Campo<TextBox>(f, "txtCdVendedor").Text = "4"; Campo<TextBox>(f, "txtSenha").Text = "1234"; return Confirma(f); }
                if (Texto(f).StartsWith("Desconto acima do permitido")) { f.DialogResult = DialogResult.Yes; return true; }
                if (!(f is frmDescProd)) return false;
                Campo<TextBox>(f, "txtSenha").Text = "1234";
                Campo<TextBox>(f, "txtPercDesc").Text = "10,00";
                return Confirma(f);
            });
            Digita("100");

            Assert.Equal("0.8900 8.0100 3", Consulta("SELECT vlr_desc_it || ' ' || vlr_liq_it || ' ' || cd_vend FROM pdv_vd_it"));
        }

        [Theory]
        [InlineData("529.982.247-25", "52998224725")]
        [InlineData("111.222.333-44", "")]
        public void Consumidor_identificado_pelo_cpf_valido_fica_na_venda(string documento, string gravado)
        {
            Digita("100");
            int vezes = 0;

            Tecla(Keys.I | Keys.Control | Keys.Shift, f =>
            {
                // Only the first identification form is filled in. If it shows again, it is closed
                // as a notice.
                if (!(f is frmIdentificaConsumidor) || vezes++ > 0) return false;
                Campo<TextBox>(f, "txtCgcCpf").Text = documento;
                return Confirma(f);
            });

            Assert.Equal(gravado, Consulta("SELECT coalesce(cgc_cpf, '') FROM pdv_vd"));
            // The invalid document is reported with its digits only.
            Assert.Equal(gravado == "", mensagens.Contains("CPF/CNPJ inválido: 11122233344"));
        }

        [Fact]
        public void F8_consulta_o_preco_sem_registrar()
        {
            string preco = null;
            Tecla(Keys.F8, f =>
            {
                if (!(f is frmConsProd)) return false;
                Campo<TextBox>(f, "txtCdProd").Text = "7891000001004";
                f.GetType().GetMethod("txtCdProd_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new KeyEventArgs(Keys.Return) });
                preco = Campo<Label>(f, "lblPrecoProd").Text;
                // Returning false closes the query form, so no item is registered.
                return false;
            });

            Assert.Contains("8,90", preco);
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd_it"));
        }

        [Fact]
        public void F6_importa_o_orcamento_para_a_venda()
        {
            Executa(Base, "INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nm_cli, cd_vend) VALUES (1, 1, 10, '0', 'MARIA', 3);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, qt, vlr_it, vlr_tot_it) VALUES (1, 1, 10, 1, 100, 2, 8.90, 17.80), (1, 1, 10, 2, 200, 1, 5.50, 5.50)");

            Tecla(Keys.F6, f =>
            {
                if (!(f is frmOrcamento)) return false;
                Campo<TextBox>(f, "txtCdOrc").Text = "10";
                return Confirma(f);
            });

            Assert.Equal("100 2.0000,200 1.0000", Consulta("SELECT string_agg(cd_prod || ' ' || qt_it, ',' ORDER BY cd_it) FROM pdv_vd_it"));
            Assert.Equal("10", Consulta("SELECT nr_orc FROM pdv_vd"));
            Assert.Equal(2, Grade().Rows.Count);
        }

        // O código de barras de pré-vencido (flag 1) do segundo item do orçamento marca esse item, não o primeiro.
        [Fact]
        public void F6_marca_pre_vencido_pelo_codigo_de_barras_de_cada_item_do_orcamento()
        {
            // Only the barcode of product 200 carries the flag. Product 100 has no flag, which
            // coalesces to 0.
            Executa(Base, "INSERT INTO est_prod_cd_barra (cd_emp, cd_barra, cd_prod, flag_pre_vencidos) VALUES (1, '7891000002995', 200, 1);" +
                " INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, nm_cli, cd_vend) VALUES (1, 1, 10, '0', 'MARIA', 3);" +
                " INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, cd_barra, qt, vlr_it, vlr_tot_it) VALUES" +
                " (1, 1, 10, 1, 100, '7891000001004', 2, 8.90, 17.80), (1, 1, 10, 2, 200, '7891000002995', 1, 5.50, 5.50)");

            Tecla(Keys.F6, f =>
            {
                if (!(f is frmOrcamento)) return false;
                Campo<TextBox>(f, "txtCdOrc").Text = "10";
                return Confirma(f);
            });

            Assert.Equal("100 0,200 1", Consulta("SELECT string_agg(cd_prod || ' ' || coalesce(flag_pre_vencidos, 0), ',' ORDER BY cd_it) FROM pdv_vd_it"));
        }

        // T: o telefone vinculado de uma venda nova (nr_tel_cupom vazio, não nulo) fica na venda.
        [Fact]
        public void T_vincula_o_telefone_a_venda()
        {
            Digita("100");

            Tecla(Keys.T, f =>
            {
                if (!(f is frmTelVinculado)) return false;
                Campo<TextBox>(f, "txtTelefone").Text = "11987654321";
                return Confirma(f);
            });

            Assert.Equal("11987654321", Consulta("SELECT nr_tel_cupom FROM pdv_vd"));
        }

        // V marca o item seguinte como vendido pelo operador e T (sem venda, um aviso) abre outra tela: a letra de nenhuma fica
        // na caixa do produto, e o código digitado em seguida entra na venda.
        [Fact]
        public void Letras_de_atalho_nao_ficam_na_caixa_do_produto()
        {
            // The keystrokes go through Teclado rather than the handlers, so the letters really
            // reach the product box.
            Responde(() => Teclado(tela, "key v", "key t", "type 7891000001004", "key Return"), f => false);
            Ativa(null);

            Assert.Contains("Para informar um telefone vinculado e necessario abertura da venda.", mensagens);
            Assert.DoesNotContain(mensagens, m => m.StartsWith("Produto não encontrado"));
            // vd_operador 1 comes from V, and only the scanned product is in the sale.
            Assert.Equal("100 1", Consulta("SELECT cd_prod || ' ' || vd_operador FROM pdv_vd_it"));
        }

        private void Digita(string texto)
        {
            Controle<TextBox>("txtCdProd").Text = texto;
            var enter = new KeyEventArgs(Keys.Return);
            // Any form that is shown, such as a product-not-found notice, is recorded and closed.
            Responde(() => Invoca("txtCdProd_KeyDown", Controle<TextBox>("txtCdProd"), enter), f => false);
        }

        private void Tecla(Keys tecla, Func<Form, bool> trata)
        {
            Responde(() => Invoca("frmVendas_KeyDown", tela, new KeyEventArgs(tecla)), trata);
        }

        // Responde à janela modal de cima que a ação abre: a que trata reconhece, ela responde; as outras (avisos) são fechadas e guardadas.
        // Cada resposta corre com um relógio novo, que vê as janelas que ela mesma abre.
        private void Responde(Action acao, Func<Form, bool> trata)
        {
            var vezes = new Dictionary<Form, int>();
            Action<Action> comRelogio = null;
            comRelogio = a =>
            {
                var relogio = new System.Windows.Forms.Timer { Interval = 150 };
                bool ativo = true;
                relogio.Tick += (s, e) =>
                {
                    // Any visible form other than the sales screen counts here, modal or not.
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o != tela && o.Visible && !o.IsDisposed);
                    if (f == null || (vezes.ContainsKey(f) && vezes[f] >= 3)) return;
                    vezes[f] = vezes.ContainsKey(f) ? vezes[f] + 1 : 1;
                    bool primeira = vezes[f] == 1;
                    relogio.Stop();
                    try
                    {
                        comRelogio(() =>
                        {
                            if (trata(f)) return;
                            if (primeira) mensagens.Add(Texto(f));
                            if (!f.IsDisposed) f.Close();
                        });
                    }
                    catch (Exception ex) { mensagens.Add(ex.Message); }
                    if (ativo) relogio.Start();
                };
                relogio.Start();
                try { a(); }
                finally { ativo = false; relogio.Dispose(); }
            };
            comRelogio(acao);
        }

        private static string Texto(Form f)
        {
            FieldInfo texto = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return texto?.GetValue(f) as string ?? f.Name;
        }

        private static bool Confirma(Form f)
        {
            ((frmModelo)f).Confirma();
            return true;
        }

        private void Invoca(string metodo, params object[] args)
        {
            typeof(frmVendas).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, args);
        }

        private DataGridView Grade() => Controle<DataGridView>("grvProdutos");

        private T Controle<T>(string nome) where T : Control => Campo<T>(tela, nome);

        private static T Campo<T>(Form f, string nome) where T : Control
        {
            return (T)f.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(f);
        }

        public void Dispose()
        {
            // The screen is disposed before the connection it uses is closed.
            tela.Dispose();
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
            File.Delete(arqConfig);
            // Com ele vai o backup que o programa guarda no SQLite; senão a próxima leitura o restaura.
            File.Delete(Path.Combine(Environment.CurrentDirectory, "DadosNFCe", "DadosNFCe.sqlite"));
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
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
