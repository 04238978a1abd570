using Npgsql;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
            Assert.Equal("1", Consulta("SELECT st_vd FROM pdv_vd"));
            // Uma pergunta e um comprovante, o da NFC-e (não o de venda não emitida).
            Assert.Single(janelas, j => j.Contains("comprovante de cancelamento"));
            string impresso = Impresso();
            Assert.Contains("CANCELAMENTO DE NFCe", impresso);
            Assert.DoesNotContain("NAO EMITIDA", impresso);
            Assert.DoesNotContain(janelas, j => j.Contains("inutiliza"));
        }

        [Fact]
        public void F2_sem_venda_so_avisa()
        {
            Janelas(() => Tecla(tela, Keys.F2));

            Assert.Contains("Não existe venda em andamento.", Assert.Single(janelas));
        }

        // Digita os itens na tela de venda e, pelo F2, paga em dinheiro na tela de recebimento e tecla o fim (F2) ou outra forma.
        private void Fecha(string dinheiro, Keys tecla = Keys.F2)
        {
            foreach (string cd in new[] { "100", "200", "200" })
            {
                Campo(tela, "txtCdProd").Text = cd;
                Janelas(() => Invoca(tela, "txtCdProd_KeyDown", Campo(tela, "txtCdProd"), new KeyEventArgs(Keys.Return)));
            }
            respostas[typeof(frmFinalizaVenda)] = f =>
            {
                Tecla(f, Keys.F3);
                Campo(f, "txtVlrDinheiro").Text = dinheiro;
                Invoca(f, "txtVlrDinheiro_Leave", f, EventArgs.Empty);
                Tecla(f, tecla);
            };
            Janelas(() => Tecla(tela, Keys.F2));
            respostas.Remove(typeof(frmFinalizaVenda));
            Assert.Equal("0", Consulta("SELECT st_vd FROM pdv_vd"));
            janelas.Clear();
        }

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

        public void Dispose()
        {
            tela.Dispose();
            sefaz.Dispose();
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }
    }
}
