using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    // TEF pela CliSiTef: o substituto stubs/native/clisitef.c (libclisitef.so ao lado do PDVNFCe.exe dos testes),
    // que guarda as transações em CliSiTef.trn e lê o teclado do pinpad de pinpad.txt, na pasta corrente.
    public class TefTests : IDisposable
    {
        private const string Base = "pdvnfce_test_tef";
        private const string Cartao = "4111111111111111";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "tef-" + Guid.NewGuid().ToString("N"));
        private readonly string impressora;
        private readonly List<string> mensagens = new List<string>();

        public TefTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            impressora = CaixaTef(Base, pasta, "SE000001");
            clsParametros.GERENCIADOR_TEF = (int)enumGerenciadorTEF.Sitef;
            clsParametros.IP_SERV_TEF = "127.0.0.1";
            clsObjetos.iTEF = new CliSitefAPI();
        }

        [Theory]
        [InlineData("1", "0100", "COMPRA DEBITO")]
        [InlineData("2", "0200", "COMPRA CREDITO")]
        public void Cartao_pago_pela_CliSiTef_imprime_o_comprovante_e_confirma_no_fim_da_venda(string tipo, string modalidade, string titulo)
        {
            Paga(tipo, "50,00", Cartao);

            Assert.Equal("-1|" + modalidade + "|VISA|50", Consulta("SELECT st_transacao || '|' || cod_modalidade || '|' || ds_bandeira || '|' || vl_cartao::int FROM pdv_vd_tef"));
            Assert.Contains(titulo, File.ReadAllText(clsObjetos.sCampinhoComprovantes + "-tef.txt"));

            Assert.True(clsComprovantes.ImprimeComprovantes("-tef.txt"));
            Assert.True(new Cartoes(clsObjetos.CN).FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, true));

            Assert.Equal("1", Consulta("SELECT st_transacao FROM pdv_vd_tef"));
            Assert.Contains("VALOR: 50,00", Impresso());
            Assert.Equal('C', Transacoes().Single().Split('|')[6][0]);
        }

        // Uma venda à tarde: a hora fiscal vai à CliSiTef e volta à operação em 24 horas (15:30:00 é 153000, não 033000).
        [Fact]
        public void Cartao_pago_a_tarde_manda_a_hora_fiscal_em_24_horas()
        {
            var op = new clsOperTEF { eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPgtoCredito, dblValorPgto = 50, intNrParc = 1,
                sDataVenda = DateTime.Today.ToString("dd/MM/yyyy"), sHoraVenda = "15:30:00", sNrCupom = "000020", sOperador = "OPERADOR" };

            Responde(() => Assert.True(clsObjetos.iTEF.EfetuaPagamento(ref op)), Cartao);

            Assert.Equal("153000", op.sHoraVenda);
            Assert.Equal("153000", Transacoes().Single().Split('|')[3]);
        }

        [Theory]
        [InlineData("4111111111111112", "50,00", "Dados inválidos.")]
        [InlineData(Cartao, "5000,01", "Transação negada pelo servidor SiTef.")]
        public void Cartao_recusado_pela_CliSiTef_da_a_mensagem_e_nao_grava(string cartao, string valor, string mensagem)
        {
            Paga("2", valor, cartao);

            Assert.Equal(new[] { mensagem, "Transação com cartão não efetuada." }, mensagens);
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd_tef"));
        }

        [Theory]
        [InlineData("1", "CANCELAMENTO", "X")]
        [InlineData("2", "REIMPRESSAO", "C")]
        public void F5_cancela_ou_reimprime_pela_funcao_gerencial_da_CliSiTef(string opcao, string impresso, string stVenda)
        {
            Paga("2", "50,00", Cartao);
            new Cartoes(clsObjetos.CN).FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, true);
            clsComprovantes.ApagaComprovante("-tef.txt");
            Executa(Base, "UPDATE pdv_vd SET st_vd = 1");

            Responde(() => new Cartoes(clsObjetos.CN).FuncoesGerenciaisTEF(null), opcao, "1");

            Assert.Contains(impresso, Impresso());
            Assert.Equal(stVenda, Transacoes()[0].Split('|')[6]);
            Assert.All(Transacoes(), t => Assert.NotEqual("P", t.Split('|')[6]));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Abertura_do_PDV_desfaz_a_transacao_pendente(bool gravadaNaVenda)
        {
            Paga("2", "50,00", Cartao);
            if (!gravadaNaVenda)
                Executa(Base, "DELETE FROM pdv_vd_tef");

            clsObjetos.iTEF = null;
            using (var menu = new mdiMenu())
                Responde(() => typeof(mdiMenu).GetMethod("IniciaTEF", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null));

            Assert.IsType<CliSitefAPI>(clsObjetos.iTEF);
            Assert.Equal("D", Transacoes().Single().Split('|')[6]);
            Assert.Equal(gravadaNaVenda ? "2 0" : "50", Consulta("SELECT concat_ws(' ', (SELECT st_transacao FROM pdv_vd_tef), vlr_cartao::int) FROM pdv_vd"));
            // O comprovante da transação desfeita não fica para sair no fim da venda.
            Assert.False(gravadaNaVenda && File.Exists(clsObjetos.sCampinhoComprovantes + "-tef.txt"));
        }

        [Theory]
        [InlineData("52998224725", true)]
        [InlineData("5299822", false)]
        public void CPF_digitado_no_pinpad(string digitado, bool leu)
        {
            File.WriteAllText("pinpad.txt", digitado + "\n");
            var dados = new clsDadosPinPad { etpDadosColeta = enumTpDadosColetaPINPAD.TpDadosCPF };

            Assert.Equal(leu, clsObjetos.iTEF.LeDadosPinPad(ref dados));
            Assert.Equal(leu ? digitado : null, dados.sDadosDigitados);
            Assert.Equal("DIGITE O CPF NO PINPAD", File.ReadAllText("pinpad-display.txt").Trim());
        }

        [Theory]
        [InlineData(20.0, true)]
        [InlineData(19.0, false)]
        public void Pix_pela_carteira_QR_so_confirma_o_que_o_cliente_pagou(double pagoPeloCliente, bool confirma)
        {
            int porta = PortaLivre();
            using (var hub = new Servidores.Hospedeiro(porta))
            using (var cliente = new System.Net.WebClient())
            {
                PreparaCarteira(hub, porta);

                var api = new QrBeltaroApi(ref clsObjetos.CN);
                double valor = 20;
                var dados = new ClassesBD.PDV_NSU_QR_BELTARO { cd_vd = 20 };
                var carteiras = new List<RetornoWallet>();
                api.IniciaPagamentoComQrBeltaro(ref valor, ref dados, enumTpCupom.CupomFiscal, ref carteiras);
                Assert.Equal("6|PIX|" + dados.id_payment + "|20.00", Consulta("SELECT st_pagamento || '|' || qr_code FROM pdv_nsu_qr_beltaro"));

                Record.Exception(() => cliente.UploadString(clsParametros.PIX_URL + "/carteira/pagar/" + dados.id_payment,
                    "{\"value\":" + pagoPeloCliente.ToString(CultureInfo.InvariantCulture) + "}"));

                Assert.Equal(confirma ? 7 : 6, api.ConsultaSituacaoPagamento(dados.id_payment).payment_status.id);
                Assert.Equal(confirma, Record.Exception(() => api.ConfirmaPagamentoQrBeltaro(new List<ClassesBD.PDV_NSU_QR_BELTARO> { dados })) == null);
            }
        }

        // Venda com dois PIX pela carteira QR, o primeiro já estornado na carteira: cancelar a venda estorna ainda o segundo.
        [Fact]
        public void Cancelamento_da_venda_estorna_o_PIX_que_segue_um_ja_estornado()
        {
            int porta = PortaLivre();
            bool liberado = clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL;
            using (var hub = new Servidores.Hospedeiro(porta))
            using (var cliente = new System.Net.WebClient())
            {
                try
                {
                    PreparaCarteira(hub, porta);
                    clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL = true;
                    var api = new QrBeltaroApi(ref clsObjetos.CN);
                    var pagos = new List<ClassesBD.PDV_NSU_QR_BELTARO>();
                    foreach (double parte in new[] { 5.0, 15.0 })
                    {
                        double valor = parte;
                        var dados = new ClassesBD.PDV_NSU_QR_BELTARO { cd_vd = 20 };
                        var carteiras = new List<RetornoWallet>();
                        api.IniciaPagamentoComQrBeltaro(ref valor, ref dados, enumTpCupom.CupomFiscal, ref carteiras);
                        cliente.UploadString(clsParametros.PIX_URL + "/carteira/pagar/" + dados.id_payment, "{\"value\":" + parte.ToString(CultureInfo.InvariantCulture) + "}");
                        Executa(Base, "INSERT INTO pdv_vd_tef (cd_emp, cd_filial, cd_vd, cd_trn_tef, cd_cx, vl_cartao, nsu_tef, trn_pos, st_transacao, dt_transacao)" +
                            " VALUES (1, 1, 20, " + (pagos.Count + 1) + ", 1, " + parte.ToString(CultureInfo.InvariantCulture) + ", " + dados.cd_ctr + ", " + (int)enumCartaoTipo.QRLINX +
                            ", -1, to_char(current_date, 'YYYYMMDD'))");
                        pagos.Add(dados);
                    }
                    Assert.False(string.IsNullOrEmpty(api.EstornaVenda(pagos[0].id_payment, 5, pagos[0].numberext).refund_id));

                    Assert.True(api.CancelarPagamentos(enumTpCupom.CupomFiscal));

                    Assert.Equal(4, api.ConsultaSituacaoPagamento(pagos[1].id_payment).payment_status.id);
                }
                finally
                {
                    clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL = liberado;
                }
            }
        }

        // O pedido da consulta do desconto do dia vira JSON e volta com os dois valores.
        [Fact]
        public void Consulta_do_desconto_do_dia_vira_JSON()
        {
            var consulta = new ConsultarDescontoDiario { Desconto = "10", DescontoDia = "20" };

            var lida = Newtonsoft.Json.JsonConvert.DeserializeObject<ConsultarDescontoDiario>(Newtonsoft.Json.JsonConvert.SerializeObject(consulta));

            Assert.Equal("10 20", lida.Desconto + " " + lida.DescontoDia);
        }

        private void PreparaCarteira(Servidores.Hospedeiro hub, int porta)
        {
            hub.Inicia();
            clsParametros.PIX_URL = "http://127.0.0.1:" + porta + "/pix";
            clsObjetos.Filial = new ClassesBD.PRC_FILIAL { cd_emp = 1, cd_filial = 1, cgc = "11222333000181" };
            clsObjetos.PosIdQrBeltaro = "POS1";
            Executa(Base, "UPDATE pdv_vd SET vlr_vd = 20, vlr_liq_vd = 20, dt_vd = current_date;" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, cd_prod, st_it, qt_it, vlr_it, vlr_tot_it, vlr_desc_it, vlr_liq_it, vlr_frete_rat, ds_prod_vd)" +
                " VALUES (1, 1, 20, 1, 100, 1, 1, 20, 20, 0, 20, 0, 'DIPIRONA')");
        }

        private void Paga(string tipo, string valor, string cartao)
        {
            using (var tela = new frmRecbtoCartoes(enumTpCupom.CupomFiscal, 6000, false, false, false))
            {
                tela.Show();
                tela.Controls.Find("txtTipo", true)[0].Text = tipo;
                tela.Controls.Find("txtValor", true)[0].Text = valor;
                Responde(tela.Confirma, cartao);
            }
        }

        // Responde a tela de coleta do TEF com as respostas dadas, na ordem, e fecha as caixas de mensagem, guardando o texto.
        private void Responde(Action acao, params string[] respostas)
        {
            var fila = new Queue<string>(respostas);
            var respondidas = new HashSet<Form>();
            EventHandler responde = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmModelo)).ToArray())
                {
                    if (f is frmTEFColeta)
                    {
                        if (!respondidas.Add(f)) continue;
                        f.Controls.Find("txtOpcao", true)[0].Text = fila.Dequeue();
                        ((Button)f.Controls.Find("btnContinua", true)[0]).PerformClick();
                        continue;
                    }
                    FieldInfo texto = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    mensagens.Add(texto == null ? f.Text : (string)texto.GetValue(f));
                    f.Close();
                }
            };
            Application.Idle += responde;
            try { acao(); }
            finally { Application.Idle -= responde; }
        }

        private string Impresso() => Apoio.Impresso(impressora);

        private string[] Transacoes()
        {
            return File.ReadAllLines(Path.Combine(pasta, "CliSiTef.trn"));
        }

        public void Dispose() => FechaTef(Base, pasta, dirOriginal, culturaOriginal);

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
