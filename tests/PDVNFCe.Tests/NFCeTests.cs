using Npgsql;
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
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    [Collection("DiretorioCorrente")]
    public class NFCeTests : IDisposable
    {
        private const string Base = "pdvnfce_test_nfce";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "nfce_teste_" + Guid.NewGuid().ToString("N"));
        private readonly int porta = PortaLivre();
        private readonly string impressora;
        private Servidores.Hospedeiro sefaz;
        private readonly List<string> mensagens = new List<string>();

        public NFCeTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            impressora = Path.Combine(dirTeste, "impressora.prn");
            BaseNFCe(Base, dirTeste, porta);
            Executa(Base, "INSERT INTO pdv_cx_est_nf_serie VALUES (1, 1, '1', 1, 1) ON CONFLICT DO NOTHING;" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, vlr_dinh, vlr_troco, cd_frm_pgto, flag_nfce)" +
                "   VALUES (1, 1, 10, 1, 1, 0, current_date, now(), 16, 1, 15, 20, 5, 1, 1);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd)" +
                "   VALUES (1, 1, 10, 1, 100, 1, 1, 11, 11, 1, 10, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG')," +
                "          (1, 1, 10, 2, 200, 1, 1, 5, 5, 0, 5, '30051090', 5102, 'F', 0, 'UN', '7891000002001', 'GAZE ESTERIL')");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.Emissor = enumTipoEmissor.NFCe;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            clsParametros.TP_EMISSOR_EXTERNO = 0; // não vem na base do teste: a emissão vai direto à SEFAZ
            clsParametros.CarregaParametros();
            var filial = new PDVNFCe.ClassesBD.PRC_FILIAL { cd_emp = 1, cd_filial = 1 };
            clsObjetos.CN.getReg<PDVNFCe.ClassesBD.PRC_FILIAL>(ref filial);
            clsObjetos.Filial = filial;
            new PDVNFCe.Impressoras.clsImpressora().InicializaImpressora();
            Venda.lngCdVd = 10;
            sefaz = new Servidores.Hospedeiro(porta);
            sefaz.Inicia();
        }

        [Fact]
        public void Venda_finalizada_sai_com_NFCe_autorizada_assinada_e_gravada()
        {
            string chave = Emite();

            Assert.Equal(44, chave.Length);
            Assert.StartsWith("135", Consulta("SELECT aut_nfce FROM est_nfce_env WHERE chv_nfce = '" + chave + "'"));
            string arquivo = Directory.GetFiles(Path.Combine(dirTeste, "NFCe"), "*-nfce-Ass.xml", SearchOption.AllDirectories).Single(f => f.Contains(chave));
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(arquivo);
            var assinado = new SignedXml(doc);
            assinado.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.True(assinado.CheckSignature());
        }

        [Fact]
        public void Nota_conjugada_com_servico_leva_no_total_o_ISS_dos_itens()
        {
            Executa(Base, "INSERT INTO pdv_parametro VALUES (1, 1, 'EMISSAO_NFC_E_CONJUGADA', '1'); UPDATE pdv_vd_it SET tipo_imposto = 1 WHERE cd_it = 2");
            clsParametros.CarregaParametros();

            string chave = Emite();

            var doc = new XmlDocument();
            doc.Load(Directory.GetFiles(Path.Combine(dirTeste, "NFCe"), "*-nfce-Ass.xml", SearchOption.AllDirectories).Single(f => f.Contains(chave)));
            Assert.Equal("0.00", doc.GetElementsByTagName("vISSQN")[0].InnerText);
            var total = (XmlElement)doc.GetElementsByTagName("ISSQNtot")[0];
            Assert.Equal("5.00", total["vServ"].InnerText);
            Assert.Equal("0.00", total["vISS"].InnerText);
        }

        [Fact]
        public void Com_emissor_externo_Painel_a_nota_sai_autorizada_pelo_Painel()
        {
            Executa(Base, "INSERT INTO pdv_parametro VALUES (1, 1, 'TP_EMISSOR_EXTERNO', '1'), (1, 1, 'URL_SERV_EMIS_NFCE', 'http://127.0.0.1:" + porta + "/nfce/emissao')");
            clsParametros.CarregaParametros();

            string chave = Emite();

            Assert.StartsWith("135", Consulta("SELECT aut_nfce FROM est_nfce_env WHERE chv_nfce = '" + chave + "'"));
            Assert.Single(Directory.GetFiles(Path.Combine(dirTeste, "NFCe"), "*-nfce-Ass.xml", SearchOption.AllDirectories));
        }

        [Fact]
        public void DANFE_da_nota_autorizada_sai_na_impressora()
        {
            string chave = Emite();

            bool reimpressaoCred = false;
            Responde(() => Assert.True(new clsNFCe(clsObjetos.CN).EmiteDANFE(ref reimpressaoCred, 10, false, 0, false, enumTpEmis.TpEmisNormal)));

            clsObjetos.iECNF.FecharPorta();
            string impresso = File.ReadAllText(impressora, System.Text.Encoding.GetEncoding(850));
            Assert.Contains("DIPIRONA 500MG", impresso);
            Assert.Contains(string.Join(" ", Enumerable.Range(0, 11).Select(i => chave.Substring(i * 4, 4))), impresso);
        }

        // Pedida a impressão reduzida, o operador recusa imprimir o DANFE; o DANFE seguinte sai completo, com os itens.
        [Fact]
        public void DANFE_reduzido_recusado_nao_deixa_o_seguinte_reduzido()
        {
            Emite();
            clsParametros.FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE = true;
            PDVNFCe.Impressao.TipoImpressao.ImpressaoReduzida = true;
            bool reimpressaoCred = false;
            EventHandler nao = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmModelo)).ToArray())
                    Todos(f).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.No || b.Text.Replace("&", "") == "No")?.PerformClick();
            };
            Application.Idle += nao;
            try { Assert.True(new clsNFCe(clsObjetos.CN).EmiteDANFE(ref reimpressaoCred, 10, false, 0, false, enumTpEmis.TpEmisNormal)); }
            finally { Application.Idle -= nao; }

            Responde(() => Assert.True(new clsNFCe(clsObjetos.CN).EmiteDANFE(ref reimpressaoCred, 10, false, 0, false, enumTpEmis.TpEmisNormal)));

            clsObjetos.iECNF.FecharPorta();
            Assert.Contains("DIPIRONA 500MG", File.ReadAllText(impressora, System.Text.Encoding.GetEncoding(850)));
        }

        [Fact]
        public void Cancelamento_da_ultima_NFCe_registra_o_evento_na_SEFAZ()
        {
            Emite();
            var venda = VendaAtual();

            bool ok = false;
            Responde(() => ok = venda.CancelaVendaFinalizada(false));

            Assert.True(ok, string.Join(" | ", mensagens));
            Assert.StartsWith("135", Consulta("SELECT aut_canc FROM est_nfce_canc WHERE cd_vd = 10"));
        }

        [Fact]
        public void Numero_pulado_e_inutilizado_na_SEFAZ()
        {
            // Outra venda: o controle SQLite da NFC-e (um por processo) não tem nota dela.
            Executa(Base, "UPDATE pdv_vd SET cd_vd = 11, nr_ecf = 7, cd_nf = 7, cd_nf_serie = '1'; UPDATE pdv_vd_it SET cd_vd = 11");
            Venda.lngCdVd = 11;
            var venda = VendaAtual();

            bool ok = false;
            Responde(() => ok = venda.CancelaVendaFinalizada(false));

            Assert.True(ok, string.Join(" | ", mensagens));
            Assert.StartsWith("135", Consulta("SELECT protinutil_nfce FROM pdv_vd_nfce WHERE cd_vd = 11"));
        }

        [Fact]
        public void Sem_SEFAZ_a_nota_sai_em_contingencia_e_e_reenviada_quando_ela_volta()
        {
            sefaz.Dispose();
            string chave = Emite();
            Assert.Equal("9", chave.Substring(34, 1));
            Assert.Equal("1", Consulta("SELECT sts_pend FROM est_nfce_env WHERE chv_nfce = '" + chave + "'"));

            sefaz = new Servidores.Hospedeiro(porta);
            sefaz.Inicia();
            var ds = new System.Data.DataSet();
            Assert.True(clsObjetos.CN.getReg(ref ds, new System.Text.StringBuilder("SELECT * FROM v_nfce_contingencia")));
            Assert.True(new clsNFCe(clsObjetos.CN).ReenviaContingencia(ds.Tables[0].Rows[0]));

            Assert.StartsWith("135", Consulta("SELECT aut_nfce FROM est_nfce_env WHERE chv_nfce = '" + chave + "'"));
            Assert.Equal("0", Consulta("SELECT sts_pend FROM est_nfce_env WHERE chv_nfce = '" + chave + "'"));
        }

        [Theory]
        [InlineData("", "F", "NCM do produto não definido")]
        [InlineData("30049099", "", "Codigo de tributação não atribuido")]
        [InlineData("1234", "F", "Retorno SEFAZ: 778")]
        public void Produto_sem_dados_fiscais_nao_sai_e_o_operador_ve_o_motivo(string ncm, string tributacao, string mensagem)
        {
            Executa(Base, "UPDATE pdv_vd_it SET ncm_prod = '" + ncm + "', cd_trib_fc = '" + tributacao + "' WHERE cd_it = 2");
            var venda = VendaAtual();

            bool ok = true;
            Responde(() => ok = venda.FinalizaVenda(false));

            Assert.False(ok);
            Assert.Contains(mensagens, m => m.Contains(mensagem));
            Assert.Equal("", Consulta("SELECT chv_nfce FROM pdv_vd WHERE cd_vd = 10"));
        }

        [Fact]
        public void Numero_ja_inutilizado_e_recusado_e_bloqueia_o_caixa()
        {
            // O número 1 fica inutilizado por outra venda (11) que não chegou a emitir a nota.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, nr_ecf, cd_nf, cd_nf_serie)" +
                " VALUES (1, 1, 11, 1, 1, 0, current_date, now(), 1, 1, '1')");
            Venda.lngCdVd = 11;
            var inutilizada = VendaAtual();
            Responde(() => Assert.True(inutilizada.CancelaVendaFinalizada(false)));

            Venda.lngCdVd = 10;
            var venda = VendaAtual();
            bool ok = true;
            Responde(() => ok = venda.FinalizaVenda(false));

            Assert.False(ok);
            Assert.Equal("1", PDVNFCe.Basicos.clsFuncoes.GetConfig(PDVNFCe.Basicos.PDVXML.OutrosParametros, PDVNFCe.Basicos.PDVXML.SecaoOutrosParametros.BloqueadoDuplicidade, true));
        }

        [Fact]
        public void Status_do_servico_da_SEFAZ_em_operacao_e_fora_do_ar()
        {
            bool emOperacao = false, foraDoAr = true;
            Responde(() => emOperacao = new clsNFCe(clsObjetos.CN).ValidaDisponibilidadeSefaz());
            sefaz.Dispose();
            Responde(() => foraDoAr = new clsNFCe(clsObjetos.CN).ValidaDisponibilidadeSefaz());

            Assert.True(emOperacao, string.Join(" | ", mensagens));
            Assert.False(foraDoAr);
        }

        [Fact]
        public void Reimpressao_do_DANFE_pela_tela_de_notas()
        {
            string chave = Emite();
            using (var tela = new frmDANFE())
            {
                Responde(() =>
                {
                    tela.Show();
                    Controle<TextBox>(tela, "txtNrNota").Text = "1";
                    Invoca(tela, "txtNrNota_Leave", tela, EventArgs.Empty);
                    var grade = Controle<DataGridView>(tela, "grvNFCe");
                    grade.CurrentCell = grade.Rows[0].Cells[0];
                    Invoca(tela, "grvNFCe_KeyDown", grade, new KeyEventArgs(Keys.F2));
                });
            }

            clsObjetos.iECNF.FecharPorta();
            Assert.Contains(string.Join(" ", Enumerable.Range(0, 11).Select(i => chave.Substring(i * 4, 4))), File.ReadAllText(impressora, System.Text.Encoding.GetEncoding(850)));
        }

        [Fact]
        public void Reimpressao_da_nota_de_venda_em_convenio()
        {
            string chave = Emite();
            Executa(Base, "INSERT INTO rc_cli_conv VALUES (1, 5, 1, 'CONVENIO TESTE', 0, 0); UPDATE pdv_vd SET cd_conv = 5, vlr_conv = 15 WHERE cd_vd = 10");
            using (var tela = new frmReimpressaoConv())
            {
                Responde(() =>
                {
                    tela.Show();
                    Controle<TextBox>(tela, "txtNrCupom").Text = "1";
                    Controle<TextBox>(tela, "txtNrCaixa").Text = "1";
                    Controle<MaskedTextBox>(tela, "mskDtVenda").Text = DateTime.Today.ToString("dd/MM/yyyy");
                    Invoca(tela, "txtNrCaixa_Leave", tela, EventArgs.Empty);
                    tela.Confirma();
                });
            }

            clsObjetos.iECNF.FecharPorta();
            Assert.Contains(string.Join(" ", Enumerable.Range(0, 11).Select(i => chave.Substring(i * 4, 4))), File.ReadAllText(impressora, System.Text.Encoding.GetEncoding(850)));
        }

        private static T Controle<T>(Control pai, string nome) where T : Control
        {
            return (T)pai.Controls.Find(nome, true).Single();
        }

        private static void Invoca(object alvo, string metodo, params object[] args)
        {
            alvo.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(alvo, args);
        }

        private static Venda VendaAtual()
        {
            var venda = new Venda(clsObjetos.CN);
            var vd = new PDVNFCe.ClassesBD.PDV_VD();
            Assert.True(venda.getVendaAtual(ref vd));
            venda.DadosVenda = vd;
            return venda;
        }

        /// <summary>Closes sale 10 as the payment screen does (Venda.FinalizaVenda) and returns its NFC-e key.</summary>
        private string Emite()
        {
            var venda = VendaAtual();
            bool ok = false;
            Responde(() => ok = venda.FinalizaVenda(false));
            Assert.True(ok, string.Join(" | ", mensagens));
            return Consulta("SELECT chv_nfce FROM pdv_vd WHERE cd_vd = 10");
        }

        public void Dispose()
        {
            sefaz?.Dispose();
            FechaBase(Base, Environment.GetEnvironmentVariable("NF_GUARDA") == null ? dirTeste : null, dirOriginal, culturaOriginal);
        }

        /// <summary>Runs the action answering every message box (Yes where asked), whose text is kept in mensagens.</summary>
        private void Responde(Action acao)
        {
            EventHandler fecha = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmModelo)).ToArray())
                {
                    var campo = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    mensagens.Add(campo != null ? (string)campo.GetValue(f) : f.Text);
                    var sim = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes);
                    if (sim != null) sim.PerformClick(); else f.Close();
                }
            };
            Application.Idle += fecha;
            try { acao(); }
            finally { Application.Idle -= fecha; }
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
