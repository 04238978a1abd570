using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Impressoras;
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
    // As telas restantes, cada uma aberta de onde o programa a abre (ou, sem lugar, direto), sobre a loja de stubs/db/retaguarda.sql.
    [Collection("DiretorioCorrente")]
    public class TelasTests : IDisposable
    {
        private static readonly string Base = "pdvnfce_test_telas_" + Process.GetCurrentProcess().Id;
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "telas_teste_" + Guid.NewGuid().ToString("N"));
        private readonly List<string> mensagens = new List<string>();
        private readonly Servidores.Hospedeiro sefaz;
        private readonly string raiz;
        private Process socat;
        private string[] terminais = new string[0];
        private frmVendas tela;
        private Form fundo;

        public TelasTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            int porta = PortaLivre();
            raiz = BaseNFCe(Base, dirTeste, porta);

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.Emissor = enumTipoEmissor.NFCe;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            clsObjetos.Filial = new ClassesBD.PRC_FILIAL { cd_emp = 1, cd_filial = 1 };
            clsObjetos.CN.getReg(ref clsObjetos.Filial);
            MovimentoCaixa.lngCdUsu = 1;
            MovimentoCaixa.sNomeOperador = "OPERADOR";
            MovimentoCaixa.sDtMovimento = DateTime.Today.ToString("dd/MM/yyyy");
            clsObjetos.eStCaixa = enumStCaixa.MovAberto;
            Venda.lngCdVd = 0;
            sefaz = new Servidores.Hospedeiro(porta);
            sefaz.Inicia();
        }

        [Fact]
        public void ShiftM_abre_o_menu_fiscal_que_grava_o_txt_e_o_xml_assinado()
        {
            string pasta = Directory.CreateDirectory(Path.Combine(dirTeste, "paf")).FullName;
            GeraArquivosPaf(pasta);

            Assert.Contains("Arquivos gerados com sucesso.", mensagens);
            Assert.Contains("nao executa funcoes de recebimento", File.ReadAllText(Directory.GetFiles(pasta, "*.txt").Single()));
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(Directory.GetFiles(pasta, "*.xml").Single());
            Assert.Equal("III", ((XmlElement)doc.GetElementsByTagName("arquivo")[0]).GetAttribute("nroArquivo"));
            var assinado = new SignedXml(doc);
            assinado.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.True(assinado.CheckSignature());
        }

        // Shift+M na tela de fundo abre o menu fiscal, que gera os arquivos na pasta dada.
        private void GeraArquivosPaf(string pasta)
        {
            bool gerou = false;
            using (var modelo = new frmDescricaoPagamento())
            {
                fundo = modelo;
                modelo.Show();
                Responde(() => Invoca(modelo, "OnKeyDown", new KeyEventArgs(Keys.M | Keys.Shift)), f =>
                {
                    if (!(f is frmMenuFiscal_PAF_Requisicoes_Externas) || gerou) return false;
                    gerou = true;
                    Campo<TextBox>(f, "txtDiretorio").Text = pasta;
                    Campo<Button>(f, "btnGerarArquivo").PerformClick();
                    return false;
                });
            }
        }

        // O certificado da loja com outra senha: o XML não sai assinado, e o menu fiscal mostra o erro em vez do sucesso.
        [Fact]
        public void Menu_fiscal_com_a_senha_do_certificado_errada_mostra_o_erro()
        {
            Executa(Base, "UPDATE pdv_cx_nfce_certificado SET pintoken = 'outra'");
            string pasta = Directory.CreateDirectory(Path.Combine(dirTeste, "paf")).FullName;
            GeraArquivosPaf(pasta);

            Assert.DoesNotContain("Arquivos gerados com sucesso.", mensagens);
            Assert.Contains(mensagens, m => m.StartsWith("Erro ao gerar arquivo de Registros PAF NFCe."));
        }

        // Shift+M no teclado: o menu fiscal abre, e depois do Esc a caixa do produto está vazia e com o foco, e o código digitado entra.
        [Fact]
        public void ShiftM_na_venda_abre_o_menu_fiscal_e_Esc_devolve_a_venda()
        {
            AbreVendas(f => false);
            bool abriu = false;
            Responde(() => Teclado(tela, "key shift+m"), f =>
            {
                if (!(f is frmMenuFiscal_PAF_Requisicoes_Externas)) return false;
                abriu = true;
                Invoca(f, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                return true;
            });

            Assert.True(abriu);
            Assert.True(tela.Enabled);
            Assert.Empty(mensagens);
            Assert.Equal("", Controle<TextBox>("txtCdProd").Text);
            Assert.True(Controle<TextBox>("txtCdProd").Focused);
            Responde(() => Teclado(tela, "type 200", "key Return"), f => false);
            Ativa(null);
            Assert.Equal("200", Consulta("SELECT cd_prod FROM pdv_vd_it"));
        }

        [Fact]
        public void Inutilizacao_pendente_e_reenviada_a_SEFAZ_ao_abrir_a_venda()
        {
            Executa(Base, "INSERT INTO pdv_parametro VALUES (1, 1, 'VALIDAR_PENDENCIA_INUTILIZACAO', '1');" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, nr_ecf, cd_nf, cd_nf_serie) VALUES" +
                "   (1, 1, 30, 1, 1, 1, current_date, now(), 7, 7, '1'), (1, 1, 31, 1, 1, 1, current_date, now(), 8, 8, '1');" +
                " INSERT INTO est_nfce_canc (cd_emp, cd_filial, cd_vd, ds_motivo, tp_canc, sts_pend) VALUES (1, 1, 30, 'Rejeicao: sem resposta', 1, 2), (1, 1, 31, 'Rejeicao: sem resposta', 1, 2)");
            // Uma cópia nova: a pasta NFCe só com as subpastas que o build põe ao lado do PDVNFCe.exe, nenhuma nota emitida.
            string saida = Path.Combine(raiz, "005_PDVNFCe", "bin", "Debug", "net48");
            Directory.Delete(Path.Combine(dirTeste, "NFCe", "xml"));
            foreach (string pasta in Directory.GetDirectories(Path.Combine(saida, "NFCe"), "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dirTeste + pasta.Substring(saida.Length));
            bool reenviou = false;

            AbreVendas(f =>
            {
                if (Texto(f).StartsWith("Deseja realizar a impressão do comprovante"))
                {
                    Todos(f).OfType<Button>().First(b => b.DialogResult == DialogResult.Yes || b.Text.Replace("&", "") == "Yes").PerformClick();
                    return true;
                }
                if (!(f is frmPendenciaInutilizacao) || reenviou) return false;
                reenviou = true;
                // Down na grade passa à linha 2 (venda 31), cuja pendência o F3 tira; o F2 reenvia a da linha 1 que fica.
                var grade = Campo<DataGridView>(f, "grvNFCe");
                Invoca(grade, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Down));
                Invoca(f, "OnKeyDown", new KeyEventArgs(Keys.F3));
                Invoca(f, "OnKeyDown", new KeyEventArgs(Keys.F2));
                return true;
            });

            Assert.True(reenviou);
            Assert.Equal("0 ", Consulta("SELECT sts_pend || ' ' || coalesce(aut_canc, '') FROM est_nfce_canc WHERE cd_vd = 31"));
            Assert.Equal("0", Consulta("SELECT sts_pend FROM est_nfce_canc WHERE cd_vd = 30"));
            Assert.StartsWith("135", Consulta("SELECT aut_canc FROM est_nfce_canc WHERE cd_vd = 30"));
            Assert.Contains("COMPROVANTE CANCELAMENTO VENDA NAO EMITIDA", Impresso(Path.Combine(dirTeste, "impressora.prn")));
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void Mapa_resumo_grava_a_data_ate_a_do_ultimo_movimento(int diasDepois, bool grava)
        {
            DateTime dia = DateTime.Today.AddDays(-2);
            Executa(Base, "INSERT INTO pdv_mov_diario_operador (cd_emp, cd_filial, cd_cx, cd_mov, dt_mov, st_mov, cd_oper) VALUES (1, 1, 1, 1, '" + dia.ToString("yyyy-MM-dd") + "', 0, 1);" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, dt_vd, cd_nf, vlr_liq_vd) VALUES" +
                " (1, 1, 40, 1, 0, '" + dia.ToString("yyyy-MM-dd") + "', 5, 10), (1, 1, 41, 1, 1, '" + dia.ToString("yyyy-MM-dd") + "', 6, 7), (1, 1, 42, 1, 0, '" + dia.ToString("yyyy-MM-dd") + "', 7, 2.5)");

            using (var mapa = new frmMapaResumo())
            {
                fundo = mapa;
                mapa.Show();
                Assert.Equal(dia.ToString("dd/MM/yyyy"), mapa.mskDataMov.Text);
                mapa.mskDataMov.Text = dia.AddDays(diasDepois).ToString("dd/MM/yyyy");
                Responde(() => Invoca(mapa, "frmMapaResumo_KeyUp", mapa, new KeyEventArgs(Keys.F2)), f => false);
            }

            Assert.Equal(grava ? dia.ToString("yyyy-MM-dd") + " 5 7 12.5" : "",
                Consulta("SELECT to_char(dt_mov, 'YYYY-MM-DD') || ' ' || nr_cupom_ini::int || ' ' || nr_cupom_fim::int || ' ' || vlr_vd_liq::float8 FROM pdv_consld_vd"));
            Assert.Equal(!grava, mensagens.Any(m => m.StartsWith("A data deve ser inferior")));
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("DELETE FROM pdv_cx_est_nf_serie", false)]
        [InlineData("DELETE FROM est_nfce_nr", false)]
        public void Diagnostico_do_caixa_so_libera_a_venda_com_a_configuracao_completa(string estraga, bool libera)
        {
            if (estraga != "") Executa(Base, estraga);
            clsParametros.CarregaParametros();

            using (var diagnostico = new frmDiagnosticoConfiguracao())
            {
                fundo = diagnostico;
                Responde(diagnostico.Show, f => false);

                Assert.Equal(libera, Campo<Button>(diagnostico, "btnConfirma").Enabled);
                var linhas = Campo<DataGridView>(diagnostico, "grvDiagnosticoConfiguracao").Rows.Cast<DataGridViewRow>();
                Assert.Equal(libera, linhas.All(l => Convert.ToBoolean(l.Cells[1].Value)));
                Assert.Contains(linhas, l => l.Cells[0].Value.ToString() == "Certificado Digital - OK");
            }
            Assert.Equal(!libera, mensagens.Contains("Foram encontrados problemas na configuração do caixa para a emissão de notas."));
        }

        [Fact]
        public void Pesquisa_de_satisfacao_respondida_no_teclado_fica_na_venda()
        {
            string porta = Path.Combine(dirTeste, "teclado"), cliente = Path.Combine(dirTeste, "teclado-cliente");
            ParDeTerminais(porta, cliente);
            clsFuncoes.SetConfig("TecladoSatisfacao", "Porta", porta, true);
            clsFuncoes.SetConfig("TecladoSatisfacao", "Velocidade", "9600", true);
            Executa(Base, "INSERT INTO pdv_parametro VALUES (1, 1, 'PESQUISA_DE_SATISFACAO', '1')");
            clsParametros.CarregaParametros();
            new clsImpressora().InicializaImpressora();

            // A venda modal, como o mdiMenu a abre: a pesquisa aberta pela tecla do produto tem de fechar sozinha.
            var venda = new frmVendas();
            bool respondeu = false;
            int depois = 0;
            Responde(() => venda.ShowDialog(), f =>
            {
                if (f is frmDiagnosticoConfiguracao) return Confirma(f);
                // A loja da retaguarda está na NetPoints: o primeiro item pede o CPF do participante, que fica em branco.
                if (f is frmCpfNetPoints)
                {
                    Campo<Button>(f, "btnConfirma").PerformClick();
                    return true;
                }
                if (f == venda)
                {
                    Ativa(venda);
                    Campo<TextBox>(venda, "txtCdProd").Text = "100";
                    Invoca(venda, "txtCdProd_KeyDown", Campo<TextBox>(venda, "txtCdProd"), new KeyEventArgs(Keys.Return));
                    venda.Close();
                    return true;
                }
                if (!(f is frmPesquisaSatisfacao)) return false;
                if (!respondeu && Campo<LinkLabel>(f, "lblPesquisaSatis").Text.StartsWith("Aguardando resposta"))
                {
                    respondeu = true;
                    using (var tecla = new FileStream(cliente, FileMode.Open, FileAccess.Write))
                        tecla.Write(new[] { (byte)'7' }, 0, 1);
                }
                if (respondeu && ++depois == 10) f.DialogResult = DialogResult.Abort; // respondida e ainda aberta 1,5 s depois
                return true;
            });
            Ativa(null);
            venda.Dispose();

            Assert.True(respondeu);
            Assert.InRange(depois, 0, 9);
            Assert.Empty(mensagens);
            Assert.Equal(Venda.lngCdVd + " 7", Consulta("SELECT cd_vd || ' ' || cd_resp FROM pdv_vd_pesq_atend"));
        }

        [Fact]
        public void Configuracao_do_teclado_de_pesquisa_fica_no_PDV_xml()
        {
            string porta = "/dev/ttyUSBpdv" + Process.GetCurrentProcess().Id;
            ParDeTerminais(porta, Path.Combine(dirTeste, "teclado-cliente"));

            using (var config = new frmConfiguracaoTecladosG2())
            {
                fundo = config;
                config.Show();
                var portas = Campo<ComboBox>(config, "cboPortaTecladoG2");
                portas.SelectedIndex = portas.Items.IndexOf(porta);
                Campo<ComboBox>(config, "cboVelTecladoG2").SelectedIndex = 1;
                Responde(config.Confirma, f => false);
                Assert.True(config.IsDisposed);
            }

            Assert.Empty(mensagens);
            Assert.Equal(porta, clsFuncoes.GetConfig("TecladoSatisfacao", "Porta"));
            Assert.Equal("19200", clsFuncoes.GetConfig("TecladoSatisfacao", "Velocidade"));
        }

        // Testar Comunicacao com o teclado ligado na porta: ele responde "seat" ao "S" um instante depois.
        [Fact]
        public void Teste_de_comunicacao_acha_o_teclado_ligado()
        {
            string porta = "/dev/ttyUSBpdv" + Process.GetCurrentProcess().Id, cliente = Path.Combine(dirTeste, "teclado-cliente");
            ParDeTerminais(porta, cliente);
            var teclado = System.Threading.Tasks.Task.Run(() =>
            {
                using (var linha = new FileStream(cliente, FileMode.Open, FileAccess.ReadWrite))
                {
                    linha.ReadByte();
                    Thread.Sleep(200);
                    linha.Write(System.Text.Encoding.ASCII.GetBytes("seat"), 0, 4);
                }
            });

            using (var config = new frmConfiguracaoTecladosG2())
            {
                fundo = config;
                config.Show();
                var portas = Campo<ComboBox>(config, "cboPortaTecladoG2");
                portas.SelectedIndex = portas.Items.IndexOf(porta);
                Responde(Campo<Button>(config, "BtnTesteG2").PerformClick, f => false);
            }

            Assert.True(teclado.Wait(5000));
            Assert.Equal(new[] { "Teclado conectado com sucesso." }, mensagens);
        }

        // A tela de venda aberta como o mdiMenu a abre depois da sessão; o diagnóstico do caixa é confirmado.
        private void AbreVendas(Func<Form, bool> trata)
        {
            clsParametros.CarregaParametros();
            new clsImpressora().InicializaImpressora();
            tela = new frmVendas();
            Responde(tela.Show, f => f is frmDiagnosticoConfiguracao ? Confirma(f) : trata(f));
        }

        // O teclado é um aparelho serial: o par de pseudoterminais (socat) faz a porta dele (a) e o lado do cliente (b).
        private void ParDeTerminais(string a, string b)
        {
            terminais = new[] { a, b };
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b) { UseShellExecute = false });
            for (int i = 0; i < 50 && !(File.Exists(a) && File.Exists(b)); i++)
                Thread.Sleep(100);
        }

        // Responde à janela de cima que a ação abre: a que trata reconhece, ela responde; as outras (avisos) são fechadas e guardadas.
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
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o != tela && o != fundo && o.Visible && !o.IsDisposed);
                    if (f == null || (vezes.ContainsKey(f) && vezes[f] >= 20)) return;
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

        private static void Invoca(object alvo, string metodo, params object[] args)
        {
            alvo.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(alvo, args);
        }

        private T Controle<T>(string nome) where T : Control => Campo<T>(tela, nome);

        private static T Campo<T>(Form f, string nome) where T : Control
        {
            return (T)f.Controls.Find(nome, true).Single();
        }

        public void Dispose()
        {
            tela?.Dispose();
            if (socat != null && !socat.HasExited) socat.Kill();
            foreach (string t in terminais) File.Delete(t);
            sefaz.Dispose();
            FechaBase(Base, dirTeste, dirOriginal, culturaOriginal);
        }

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
