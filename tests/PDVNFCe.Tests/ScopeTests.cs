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
    // TEF pelo Scope (GERENCIADOR_TEF 1): o substituto stubs/native/scopeapi.c (libscopeapi.so ao lado do PDVNFCe.exe
    // dos testes), que guarda as transações em Scope.trn e lê o cartão passado no pinpad de pinpad.txt, na pasta corrente.
    public class ScopeTests : IDisposable
    {
        private const string Base = "pdvnfce_test_scope";
        private const string Cartao = "4111111111111111";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;
        private readonly string dirOriginal = Environment.CurrentDirectory;
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "scope-" + Guid.NewGuid().ToString("N"));
        private readonly string impressora;
        private readonly List<string> janelas = new List<string>();

        public ScopeTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            impressora = CaixaTef(Base, pasta, "00000001");
            clsParametros.GERENCIADOR_TEF = (int)enumGerenciadorTEF.Scope;
            clsParametros.CD_FILIAL_TEF_SCOPE = 1;
            clsObjetos.iTEF = new ScopeAPI();
        }

        // O débito, da tela de venda ao fechamento: FinalizaVendaTests.Da_tela_de_venda_o_debito_pelo_Scope_fecha_a_venda_e_confirma_a_transacao.
        [Fact]
        public void Credito_a_vista_passado_no_pinpad_do_Scope_e_aprovado_e_confirmado_no_fim_da_venda()
        {
            Paga("2", "50,00", Cartao, "1");

            Assert.Equal("-1|VISA|50|000001", Consulta("SELECT st_transacao || '|' || ds_bandeira || '|' || vl_cartao::int || '|' || lpad(nsu_tef::text, 6, '0') FROM pdv_vd_tef"));
            Assert.Contains("COMPRA CREDITO", File.ReadAllText(clsObjetos.sCampinhoComprovantes + "-tef.txt"));
            Assert.True(clsComprovantes.ImprimeComprovantes("-tef.txt"));
            Assert.True(new Cartoes(clsObjetos.CN).FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, true));

            Assert.Equal("1", Consulta("SELECT st_transacao FROM pdv_vd_tef"));
            Assert.Contains("VALOR: 50,00", Impresso());
            Assert.Equal("C", Transacoes().Single().Split('|')[3]);
        }

        [Theory]
        [InlineData("4111111111111112", "50,00", "14")]
        [InlineData(Cartao, "5000,01", "51")]
        public void Cartao_recusado_pelo_Scope_nao_grava(string cartao, string valor, string retorno)
        {
            Assert.Equal("Transação encerrada com retorno. " + retorno, Paga("1", valor, cartao));

            Assert.Contains(janelas, j => j.Contains("Transação com cartão não efetuada."));
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd_tef"));
            Assert.Empty(Transacoes());
        }

        [Theory]
        [InlineData("CANCELAMENTO", "X", "12", "50,00", "000001")]
        [InlineData("REIMPRESSAO", "C", "15")]
        public void F5_cancela_ou_reimprime_pelas_funcoes_gerenciais_do_Scope(string impresso, string stVenda, params string[] respostas)
        {
            Paga("2", "50,00", Cartao, "1");
            new Cartoes(clsObjetos.CN).FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, true);
            clsComprovantes.ApagaComprovante("-tef.txt");
            Executa(Base, "UPDATE pdv_vd SET st_vd = 1");

            Responde(() => new Cartoes(clsObjetos.CN).FuncoesGerenciaisTEF(null), null, respostas);

            Assert.Contains(impresso, Impresso());
            Assert.Equal(stVenda, Transacoes()[0].Split('|')[3]);
            Assert.All(Transacoes(), t => Assert.NotEqual("P", t.Split('|')[3]));
        }

        // O cheque (1 nas funções gerenciais, com o valor pedido em seguida) vai ao Scope como consulta de cheque; o substituto
        // não a implementa e responde 65292, que o PDV mostra.
        [Fact]
        public void F5_cheque_vai_ao_Scope_como_consulta_de_cheque()
        {
            Executa(Base, "UPDATE pdv_vd SET st_vd = 1");

            Responde(() => new Cartoes(clsObjetos.CN).FuncoesGerenciaisTEF(null), null, new[] { "1", "50,00" });

            Assert.Contains(janelas, j => j.Contains("Não foi possível iniciar a transação.") && j.Contains("Transação não implementada"));
            Assert.DoesNotContain(janelas, j => j.Contains("Operação não disponível"));
        }

        [Fact]
        public void Abertura_do_PDV_inicia_o_Scope_e_desfaz_a_transacao_pendente()
        {
            Paga("1", "50,00", Cartao);

            clsObjetos.iTEF = null;
            using (var menu = new mdiMenu())
                Responde(() => typeof(mdiMenu).GetMethod("IniciaTEF", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null), null, new string[0]);

            Assert.IsType<ScopeAPI>(clsObjetos.iTEF);
            Assert.Equal("2", Consulta("SELECT st_transacao FROM pdv_vd_tef"));
            Assert.Equal("D", Transacoes().Single().Split('|')[3]);
            Assert.DoesNotContain(janelas, j => j.Contains("não encontrado") || j.Contains("Não foi possível"));
        }

        // PIX pelo Scope (3 na tela de cartão): o cliente paga o QR (pix.txt com o valor pago) e o operador confirma.
        [Theory]
        [InlineData("20,00", "-1|700|PIX|20", "C")]
        [InlineData("19,00", "", "D")]
        public void Pix_pelo_Scope_so_grava_o_que_o_cliente_pagou(string pagoPeloCliente, string gravado, string stTransacao)
        {
            Executa(Base, "UPDATE pdv_vd SET vlr_vd = 20, vlr_liq_vd = 20");
            Paga("3", "20,00", "", new Dictionary<Type, Action<Form>>
            {
                [typeof(frmPixScope)] = f =>
                {
                    File.WriteAllText("pix.txt", pagoPeloCliente);
                    ((Button)Campo(f, "btnConfirmaPagamento")).PerformClick();
                }
            });

            Assert.Equal(gravado, Consulta("SELECT st_transacao || '|' || cod_modalidade || '|' || ds_bandeira || '|' || vl_cartao::int FROM pdv_vd_tef WHERE trn_pos = 5"));
            new Cartoes(clsObjetos.CN).FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, true);
            Assert.Equal(stTransacao, Transacoes().Single().Split('|')[3]);
        }

        // Depois de um cartão recusado não há transação em andamento: o Scope dá um código de erro no lugar do handle, e a
        // captura dos dados da transação falha em vez de dar dados vazios por bons.
        [Fact]
        public void Sem_handle_do_Scope_a_captura_dos_dados_da_transacao_falha()
        {
            Paga("1", "50,00", "4111111111111112");
            Type handle = typeof(ScopeAPI).GetNestedType("enumTipoHandleTRN", BindingFlags.NonPublic);

            Assert.False((bool)typeof(ScopeAPI).GetMethod("_CapturaDadosTransacao", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(clsObjetos.iTEF, new object[] { new clsOperTEF(), Enum.ToObject(handle, 9) }));
        }

        // O cartão é passado no pinpad (pinpad.txt); a tela de coleta recebe as respostas dadas, na ordem.
        private string Paga(string tipo, string valor, string cartao, params string[] respostas)
        {
            return Paga(tipo, valor, cartao, null, respostas);
        }

        private string Paga(string tipo, string valor, string cartao, Dictionary<Type, Action<Form>> telas, params string[] respostas)
        {
            File.WriteAllText("pinpad.txt", cartao + "\n");
            using (var tela = new frmRecbtoCartoes(enumTpCupom.CupomFiscal, 6000, false, false, false))
            {
                tela.Show();
                tela.Controls.Find("txtTipo", true)[0].Text = tipo;
                tela.Controls.Find("txtValor", true)[0].Text = valor;
                Responde(tela.Confirma, tela, respostas, telas);
                return Controle<Label>(tela, "lblMsg").Text;
            }
        }

        private void Responde(Action acao, Form tela, string[] respostas, Dictionary<Type, Action<Form>> telas = null)
        {
            var fila = new Queue<string>(respostas);
            telas = telas ?? new Dictionary<Type, Action<Form>>();
            telas[typeof(frmTEFColeta)] = f =>
            {
                Campo(f, "txtOpcao").Text = fila.Dequeue();
                ((Button)Campo(f, "btnContinua")).PerformClick();
            };
            Janelas(acao, new HashSet<Form> { tela }, janelas, telas);
            Assert.Empty(fila);
        }

        private string Impresso() => Apoio.Impresso(impressora);

        private string[] Transacoes()
        {
            string arq = Path.Combine(pasta, "Scope.trn");
            return File.Exists(arq) ? File.ReadAllLines(arq) : new string[0];
        }

        public void Dispose() => FechaTef(Base, pasta, dirOriginal, culturaOriginal);

        private static string Consulta(string sql) => Apoio.Consulta(Base, sql);
    }
}
