using Npgsql;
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
    // O caixa emite pelo MF-e: os comandos vão às pastas do Integrador (stubs/Integrador, iniciado aqui sobre pastas
    // temporárias). Com o emissor NFC-e: em SP, sem a SEFAZ, a nota em contingência fica como SAT; no Ceará ela sai
    // pelo SAT da biblioteca (stubs/IxledorCFe).
    [Collection("DiretorioCorrente")]
    public class MfeTests : IDisposable
    {
        private const string Base = "pdvnfce_test_mfe";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly List<string> janelas = new List<string>();
        private readonly HashSet<Form> vistas = new HashSet<Form>();
        private readonly Dictionary<Type, Action<Form>> respostas = new Dictionary<Type, Action<Form>> { [typeof(frmDiagnosticoConfiguracao)] = f => ((frmModelo)f).Confirma() };
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string dirTeste = Path.Combine(Path.GetTempPath(), "mfe_teste_" + Guid.NewGuid().ToString("N"));
        private readonly string impressora;
        private readonly int porta = PortaLivre();
        private readonly Process integrador;
        private bool? confirmou;

        public MfeTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            impressora = Path.Combine(dirTeste, "impressora.txt");
            string dir = BaseNFCe(Base, dirTeste, porta);

            // O WebServices.xml do PDV com a SEFAZ numa porta sem servidor (fora do ar); o cupom sai pela impressora gravando no arquivo da porta.
            File.WriteAllText(Path.Combine(dirTeste, "NFCe", "WebServices.xml"), File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/NFCe/WebServices.xml")).Replace("127.0.0.1:8080", "127.0.0.1:" + porta));
            File.WriteAllText(Path.Combine(dirTeste, clsObjetos.strPDVConfig), "<PDV><Impressora><Fabricante>" + (int)enumImpFabricante.Elgin +
                "</Fabricante><PortaImpressora>" + impressora + "</PortaImpressora><VelocidadePorta>9600</VelocidadePorta></Impressora>" +
                "<ParametrosCaixa><ImpContingOffLine>1</ImpContingOffLine></ParametrosCaixa></PDV>");
            Executa(Base, "UPDATE pdv_cx_nfce SET ativacao_sat = '12345678', sign_sat = 'SIGNAC-TESTE';" +
                " UPDATE pdv_cx_nfce_certificado SET ativacao_sat = '12345678', sign_sat = 'SIGNAC-TESTE';" +
                " UPDATE pdv_cx SET emissor = 1;" +
                " UPDATE pdv_parametro SET vl_parametro = '1' WHERE nm_parametro = 'AMBIENTE_PRODUCAO_NFCE';" +
                " INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_cli, st_vd, dt_vd, hr_vd, vlr_vd, vlr_desc, vlr_liq_vd, flag_nfce)" +
                "   VALUES (1, 1, 20, 1, 1, -1, current_date, now(), 20, 0, 20, 1);" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ncm_prod, cfop, cd_trib_fc, origem_produto, ds_un_med, cd_barras, ds_prod_vd)" +
                "   VALUES (1, 1, 20, 1, 100, 1, 1, 12, 12, 0, 12, 0, '30049099', 5102, 'F', 0, 'UN', '7891000001004', 'DIPIRONA 500MG')," +
                "          (1, 1, 20, 2, 200, 1, 1, 8, 8, 0, 8, 0, '30051090', 5102, 'F', 0, 'UN', '7891000002001', 'GAZE ESTERIL')");

            AbreCaixaNFCe(Base);
            // Como a abertura: o emissor vem de pdv_cx.emissor e as pastas do Integrador, de PASTA_INPUT_MFE / PASTA_OUTPUT_MFE.
            clsObjetos.Emissor = (enumTipoEmissor)int.Parse(Consulta("SELECT emissor FROM pdv_cx WHERE cd_cx = 1"));
            clsObjetos.FoldeInputMFe = Path.Combine(dirTeste, "input");
            clsObjetos.FoldeOutputMFe = Path.Combine(dirTeste, "output");
            clsObjetos.DadosSessaoMFE = null;
            Venda.lngCdVd = 20;
            integrador = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "stubs/Integrador/bin/Debug/net48/Integrador.exe") + "\" \""
                + clsObjetos.FoldeInputMFe + "\" \"" + clsObjetos.FoldeOutputMFe + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("Integrador:", integrador.StandardOutput.ReadLine());
        }

        [Fact]
        public void Venda_de_dois_itens_fecha_com_o_CFe_do_MFe_gravado_e_impresso()
        {
            string chave = FechaVenda();

            Assert.Matches("^CFe23[0-9]{42}$", chave);
            Assert.Equal(chave, Consulta("SELECT e.chv_nfce FROM est_nfce_env e JOIN pdv_vd v ON e.cd_nf = v.nr_ecf AND e.cd_nf_serie = v.cd_nf_serie WHERE v.cd_vd = 20"));
            string cupom = Impresso();
            Assert.Contains("CUPOM FISCAL ELETRONICO - SAT", cupom);
            Assert.Contains("DIPIRONA 500MG", cupom);
            Assert.Contains("GAZE ESTERIL", cupom);
        }

        [Fact]
        public void Venda_com_CPF_leva_no_QR_Code_do_cupom_so_os_digitos_do_CPF()
        {
            Executa(Base, "UPDATE pdv_vd SET cgc_cpf = '12345678909', nm_cli = 'MARIA DA SILVA' WHERE cd_vd = 20");

            string chave = FechaVenda();

            Assert.Matches("^CFe23[0-9]{42}$", chave);
            string cupom = Impresso();
            Assert.Contains("|12345678909|", cupom);
            Assert.DoesNotContain("|CPF:", cupom);
        }

        [Fact]
        public void Ultima_venda_e_cancelada_no_MFe_com_F11_e_o_comprovante_sai()
        {
            // Com MFE_VIA_DLL o cancelamento vai pela biblioteca (stubs/IxledorCFe) ao mesmo MF-e em que o Integrador emitiu.
            Executa(Base, "INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES (1, 0, 'MFE_VIA_DLL', '1')");
            clsParametros.CarregaParametros();
            FechaVenda();
            var tela = new frmVendas();
            vistas.Add(tela);
            Janelas(tela.Show);
            respostas[typeof(frmCancelNota)] = f => ((frmModelo)f).Confirma();

            Janelas(() => Tecla(tela, Keys.F11));
            tela.Dispose();

            Assert.Equal("1", Consulta("SELECT st_vd FROM pdv_vd WHERE cd_vd = 20"));
            Assert.Matches("^CFe23[0-9]{42}$", Consulta("SELECT chv_nfce FROM est_nfce_canc WHERE cd_vd = 20"));
            Assert.Contains("CANCELAMENTO", Impresso());
        }

        [Fact]
        public void Em_SP_sem_a_SEFAZ_a_nota_sai_em_contingencia_como_SAT_e_e_impressa()
        {
            clsObjetos.Emissor = enumTipoEmissor.NFCe;

            FechaVenda();

            Assert.Equal("4", Consulta("SELECT tp_emis FROM pdv_vd WHERE cd_vd = 20")); // TpEmisSAT
            Assert.Contains("CUPOM FISCAL ELETRONICO - SAT", Impresso());
        }

        [Fact]
        public void MFe_recusa_a_venda_sem_codigo_de_ativacao_e_a_venda_nao_fecha()
        {
            Executa(Base, "UPDATE pdv_cx_nfce SET ativacao_sat = NULL");

            string chave = FechaVenda(false);

            Assert.Equal("", chave);
            Assert.Contains(janelas, j => j.Contains("Falha ao capturar o retorno do Integrador MFE."));
        }

        [Fact]
        public void No_Ceara_a_nota_do_emissor_NFCe_sai_pelo_SAT()
        {
            clsObjetos.Emissor = enumTipoEmissor.NFCe;
            Executa(Base, "UPDATE glb_cid SET ds_cid = 'FORTALEZA', uf = 'CE', cd_uf_ibge = 23, cd_municipio_ibge = '2304400'");

            string chave = FechaVenda();

            Assert.Matches("^CFe23[0-9]{42}$", chave);
            // Gravada como SAT, com o número do CF-e tirado da chave; o cupom do SAT leva o número, a chave e o QR Code do SAT.
            Assert.Equal("4 " + int.Parse(chave.Substring(34, 6)), Consulta("SELECT concat_ws(' ', tp_emis, nr_mfe) FROM pdv_vd WHERE cd_vd = 20"));
            string qrCode = Consulta("SELECT url_danfe_nfce FROM pdv_vd WHERE cd_vd = 20");
            Assert.StartsWith(chave + "|20.00|", qrCode);
            string cupom = Impresso();
            Assert.Contains("CUPOM FISCAL ELETRONICO - SAT", cupom);
            Assert.Contains("SAT No:" + int.Parse(chave.Substring(34, 6)), cupom);
            Assert.Contains(string.Join(" ", Enumerable.Range(0, 11).Select(i => chave.Substring(3 + i * 4, 4))), cupom);
            Assert.Contains(qrCode, cupom);
        }

        // A tela de notas (reimpressão, F2) do caixa MF-e acha a venda pelo número do CF-e e o mostra na grade e na pergunta.
        [Fact]
        public void Tela_de_notas_do_MFe_mostra_o_numero_do_CFe()
        {
            FechaVenda();
            long cfe = long.Parse(Consulta("SELECT nr_mfe FROM pdv_vd WHERE cd_vd = 20"));
            object nota = null;
            using (var tela = new frmDANFE())
            {
                vistas.Add(tela);
                Janelas(() =>
                {
                    tela.Show();
                    Campo(tela, "txtNrNota").Text = cfe.ToString();
                    typeof(frmDANFE).GetMethod("txtNrNota_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, EventArgs.Empty });
                    var grade = (DataGridView)Campo(tela, "grvNFCe");
                    grade.CurrentCell = grade.Rows[0].Cells[0];
                    nota = grade["Nota", 0].Value;
                    typeof(frmDANFE).GetMethod("grvNFCe_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { grade, new KeyEventArgs(Keys.F2) });
                });
            }

            Assert.Equal(cfe.ToString(), Convert.ToString(nota));
            Assert.Contains(janelas, j => j.Contains("Nota: " + cfe.ToString("000000")));
        }

        // Venda paga no cartão (TEF): o pagamento vai ao validador do Integrador (VFP-e), que o confirma, e o CF-e sai.
        [Fact]
        public void Venda_paga_com_cartao_TEF_sai_no_MFe_com_o_pagamento_confirmado()
        {
            Executa(Base, CaixaComValidador + " UPDATE pdv_vd SET vlr_cartao = 20 WHERE cd_vd = 20;" + Cartao(1, 20));

            Assert.Matches("^CFe23[0-9]{42}$", Finaliza());
            Assert.Equal("1 1", Consulta("SELECT concat_ws(' ', idpgto_mfe, pendencia_envio_mfe) FROM pdv_vd_tef WHERE cd_vd = 20"));
        }

        // Venda paga em dois cartões: cada transação guarda o seu pagamento no validador.
        [Fact]
        public void Venda_paga_com_dois_cartoes_guarda_o_pagamento_de_cada_um()
        {
            Executa(Base, CaixaComValidador + " UPDATE pdv_vd SET vlr_cartao = 20 WHERE cd_vd = 20;" + Cartao(1, 12) + Cartao(2, 8));

            Finaliza();

            Assert.Equal("1 2", Consulta("SELECT string_agg(idpgto_mfe::text, ' ' ORDER BY cd_trn_tef) FROM pdv_vd_tef WHERE cd_vd = 20"));
        }

        // Um cupom gravado sem protocolo fica pendente (sts_pend 1); com protocolo, não.
        [Fact]
        public void Cupom_gravado_sem_protocolo_fica_pendente()
        {
            var adiciona = typeof(Mfe).GetMethod("AdicionaNFCe", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var nota in new[] { 5, 6 })
                Assert.True((bool)adiciona.Invoke(new Mfe(clsObjetos.CN), new object[] { new ZalreRo.ClassesNFe.NFe { ide = { serie = 1, nNF = nota } },
                    "CFe2300000000000000000000000000000000000000000" + nota, nota == 5 ? "" : "20240101120000", "", "<CFe/>" }));

            Assert.Equal("5:1 6:0", Consulta("SELECT string_agg(cd_nf || ':' || sts_pend, ' ' ORDER BY cd_nf) FROM est_nfce_env"));
        }

        // Fecha a venda 20 como a tela de pagamento (Venda.FinalizaVenda) e devolve a chave gravada na venda.
        private string Finaliza()
        {
            var venda = new Venda(clsObjetos.CN);
            var vd = new PDVNFCe.ClassesBD.PDV_VD();
            Assert.True(venda.getVendaAtual(ref vd));
            venda.DadosVenda = vd;
            bool ok = false;
            Janelas(() => ok = venda.FinalizaVenda(false));
            Assert.True(ok, string.Join(" | ", janelas));
            return Consulta("SELECT chv_nfce FROM pdv_vd WHERE cd_vd = 20");
        }

        // O caixa 1 com o validador de pagamentos (VFP-e).
        private const string CaixaComValidador = "INSERT INTO pdv_cx_terminal_pos (cd_emp, cd_filial, id_pos, cd_cx, chaverequisicaopos, chavevalidadorpos, serialpos, codest, merchanid)" +
            " VALUES (1, 1, 1, 1, 'REQ-TESTE', 'VALIDADOR-TESTE', 'POS-TESTE', 10, '123');";

        // Uma transação TEF aprovada da venda 20.
        private static string Cartao(int transacao, decimal valor)
        {
            return " INSERT INTO pdv_vd_tef (cd_emp, cd_filial, cd_vd, cd_trn_tef, cd_cx, nr_autorizacao, cod_modalidade, ds_bandeira, vl_cartao, nsu_tef, trn_pos, qt_parc, st_transacao)" +
                " VALUES (1, 1, 20, " + transacao + ", 1, '12345" + transacao + "', '02', 'VISA', " + valor.ToString(CultureInfo.InvariantCulture) + ", 99" + transacao + ", 0, 1, 1);";
        }

        // Fecha a venda 20 pela tela de pagamento, em dinheiro, e devolve a chave gravada na venda.
        private string FechaVenda(bool fecha = true)
        {
            var tela = new frmFinalizaVenda(c => confirmou = c, null);
            var bemMais = new Fidelidade.BemMais(clsObjetos.CN);
            var reshop = new Convenio.ApiReShop();
            var cresceVendas = new Convenio.ApiCresceVendas(clsObjetos.CN);
            var propz = new Convenio.ApiPropz(clsObjetos.CN);
            tela.SetBemMaisFidelidade(ref bemMais);
            tela.SetApiReShop(ref reshop);
            tela.SetApiCresceVendas(ref cresceVendas);
            tela.SetApiPropz(ref propz);
            vistas.Add(tela);
            Janelas(() =>
            {
                tela.Show();
                Tecla(tela, Keys.F3);
                Campo(tela, "txtVlrDinheiro").Text = "20,00";
                typeof(frmFinalizaVenda).GetMethod("txtVlrDinheiro_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { tela, EventArgs.Empty });
                Tecla(tela, Keys.F2);
            });
            if (fecha) Assert.True(confirmou == true, string.Join(" | ", janelas));
            return Consulta("SELECT chv_nfce FROM pdv_vd WHERE cd_vd = 20");
        }

        private string Impresso()
        {
            clsObjetos.iECNF.FecharPorta();
            return File.ReadAllText(impressora, System.Text.Encoding.GetEncoding(850));
        }

        private void Janelas(Action acao)
        {
            Apoio.Janelas(acao, vistas, janelas, respostas);
        }

        public void Dispose()
        {
            integrador.Kill();
            integrador.WaitForExit();
            clsObjetos.Emissor = enumTipoEmissor.NFCe;
            FechaBase(Base, Environment.GetEnvironmentVariable("NF_GUARDA") == null ? dirTeste : null, dirOriginal, culturaOriginal);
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
