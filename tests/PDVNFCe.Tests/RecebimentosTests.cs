using Npgsql;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class RecebimentosTests : IDisposable
    {
        private const string Base = "pdvnfce_test_recebimentos";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";
        private readonly CultureInfo culturaOriginal = Thread.CurrentThread.CurrentCulture;

        public RecebimentosTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // Sale 10 nets 100. Only the 35 item has libera_vd_conv = 1. Receipt 7 is worth 80
            // with no cheques yet.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, vlr_liq_vd, cgc_cpf) VALUES (1, 1, 10, 1, -1, 100, '52998224725');" +
                " INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, st_it, libera_vd_conv, vlr_liq_it) VALUES (1, 1, 10, 1, 1, 1, 35), (1, 1, 10, 2, 1, 0, 65);" +
                " INSERT INTO pdv_cupom_nao_fiscal (cd_emp, cd_filial, cd_cx, cd_ctr, st_cupom, vlr_to_cupom, vlr_chqs) VALUES (1, 1, 1, 7, -1, 80, 0)");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            Venda.lngCdVd = 10;
            CupomNaoFiscal.lngCdCtr = 7;
        }

        [Fact]
        public void Crediario_divide_em_parcelas_mensais_e_soma_no_cartao()
        {
            using (var tela = new frmRecbtoCrediario(3, 100, 100))
            {
                tela.Show();
                Campo(tela, "txtParcelas").Text = "3";
                tela.Confirma();
                Assert.True(tela.Confirmou);
            }
            // 100 / 3 gives 33.33 twice, and the last installment takes the leftover cent: 33.34.
            Assert.Equal("33.33,33.33,33.34", Consulta("SELECT string_agg(to_char(vl_parc, 'FM990.00'), ',' ORDER BY dt_parc) FROM pdv_vd_cred"));
            // Three installments, each in a different month, and the first one falls after today.
            Assert.Equal("True", Consulta("SELECT count(DISTINCT date_trunc('month', dt_parc)) = 3 AND min(dt_parc) > now() FROM pdv_vd_cred"));
            Assert.Equal("100", Consulta("SELECT vlr_cartao::int FROM pdv_vd"));
            Assert.Equal("2", Consulta("SELECT trn_pos FROM pdv_vd_tef"));
        }

        [Theory]
        [InlineData("3")]
        [InlineData("0")]
        public void Crediario_recusa_parcelas_fora_do_limite(string parcelas)
        {
            // With 2 as the first argument, both 3 installments and 0 are refused with one
            // warning, and no installment is written.
            using (var tela = new frmRecbtoCrediario(2, 100, 100))
            {
                tela.Show();
                Campo(tela, "txtParcelas").Text = parcelas;
                Assert.Equal(1, Avisos(tela.Confirma));
                Assert.False(tela.Confirmou);
            }
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd_cred"));
        }

        [Theory]
        [InlineData("30,00", 0, "30")]
        [InlineData("50,00", 1, "0")]
        public void Convenio_fica_no_limite_dos_itens_liberados(string valor, int avisos, string vlrConv)
        {
            // 30 is within the 35 of released items and is written. 50 is over it, gets one
            // warning, and vlr_conv stays null (read as 0).
            using (var tela = new frmRecbtoConv(100, 100, 0))
            {
                tela.Show();
                Campo(tela, "txtValor").Text = valor;
                Campo(tela, "txtParcelas").Text = "2";
                Assert.Equal(avisos, Avisos(tela.Confirma));
            }
            Assert.Equal(vlrConv, Consulta("SELECT COALESCE(vlr_conv, 0)::int FROM pdv_vd"));
        }

        [Fact]
        public void Cheque_do_cupom_nao_fiscal_soma_em_vlr_chqs()
        {
            using (var tela = new frmRecbtoCheque(enumTpCupom.CupomNaoFiscal, 7, 80, 80, false))
            {
                tela.Show();
                foreach (var campo in new[] { "txtBanco=1", "txtAgencia=123", "txtConta=4567", "txtNrCheque=100", "txtSerie=A", "txtComp=018",
                    "txtClienteDesde=01/2020", "txtCpf=529.982.247-25", "txtFone=1133334444", "txtNome=JOSE", "txtCmc7=00112342018000100571234567890",
                    "txtAutorizacao=99", "txtValor=80,00" })
                    Campo(tela, campo.Split('=')[0]).Text = campo.Split('=')[1];
                tela.Confirma();
            }
            Assert.Equal("80", Consulta("SELECT vlr_chqs::int FROM pdv_cupom_nao_fiscal"));
            // The CPF typed with its mask is stored as digits only.
            Assert.Equal("52998224725", Consulta("SELECT cpf_cgc_emi FROM pdv_cupom_nao_fiscal_chqs"));
        }

        [Theory]
        [InlineData("2", 0, 2)]
        [InlineData("4", 1, 0)]
        public void ErroPinPad_aceita_so_as_opcoes_da_lista(string opcao, int avisos, int selecionada)
        {
            using (var tela = new frmErroPagPinPad())
            {
                tela.Show();
                Campo(tela, "txtOpcao").Text = opcao;
                Assert.Equal(avisos, Avisos(tela.Confirma));
            }
            // Static field: an option outside the list gives a warning and leaves 0.
            Assert.Equal(selecionada, frmErroPagPinPad.OpcaoSelecionada);
        }

        // O recibo a finalizar não é achado (o contador aponta um que não existe): nada é gravado e a transação que
        // FinalizaCNF abriu é desfeita, em vez de ficar aberta na conexão de todos.
        [Fact]
        public void Finalizar_recibo_nao_achado_nao_deixa_a_transacao_aberta()
        {
            CupomNaoFiscal.lngCdCtr = 99;
            bool finalizou = true;

            // The result is assigned inside the lambda, because Avisos only returns the number of
            // dialogs it closed.
            Assert.Equal(1, Avisos(() => finalizou = new CupomNaoFiscal(clsObjetos.CN).FinalizaCNF(0, "", 0, true)));

            Assert.False(finalizou);
            // Checked on the shared connection that the other tests also use.
            Assert.False(clsObjetos.CN.StateTrnOpen);
        }

        // Fecha as caixas de mensagem abertas durante a ação e conta quantas foram.
        private static int Avisos(Action acao)
        {
            int avisos = 0;
            EventHandler fecha = (s, e) =>
            {
                // Anything not derived from frmModelo, such as a message box, is counted and
                // closed. ToArray because closing changes OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmModelo)).ToArray()) { avisos++; f.Close(); }
            };
            Application.Idle += fecha;
            try { acao(); }
            finally { Application.Idle -= fecha; }
            return avisos;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culturaOriginal;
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
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }
    }
}
