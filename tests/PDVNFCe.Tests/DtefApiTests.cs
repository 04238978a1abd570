using Npgsql;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.SuperTroco.Helpers.Functions;
using PDVNFCe.TEF;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    /// <summary>
    /// Each test gets its own database, created here and dropped in Dispose.
    /// </summary>
    public class DtefApiTests : IDisposable
    {
        private const string Base = "pdvnfce_test_dtef";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";

        public DtefApiTests()
        {
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            // This walks up from the output folder to the folder that holds the schema, as Raiz
            // does in DadosTests.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
        }

        [Fact]
        public void ListaPagamentosQrBeltaroVenda_lista_so_os_QR_da_venda_nao_cancelados()
        {
            // Only the first row matches. The others differ in status, in trn_pos (VISA has 0) or
            // in sale (6).
            Executa(Base, "INSERT INTO pdv_vd_tef (cd_emp, cd_filial, cd_vd, cd_trn_tef, ds_bandeira, vl_cartao, trn_pos, st_transacao) VALUES" +
                " (1, 1, 5, 1, 'PIX', 10.5, 4, 1), (1, 1, 5, 2, 'PIX', 3, 4, 2), (1, 1, 5, 3, 'VISA', 7, 0, 1), (1, 1, 6, 4, 'PIX', 9, 4, -1)");

            DataSet ds = new DataSet();
            Assert.True(DtefApi.ListaPagamentosQrBeltaroVenda(ref ds, 5));

            Assert.Single(ds.Tables[0].Rows);
            // The bandeira comes back under the column name ds_forma_pag_qr_beltaro.
            Assert.Equal("PIX", ds.Tables[0].Rows[0]["ds_forma_pag_qr_beltaro"]);
            Assert.Equal(10.5, Convert.ToDouble(ds.Tables[0].Rows[0]["vl_cartao"]));
        }

        /// <summary>
        /// The value is divided by 100, so 1500 cents becomes 15.00 reais.
        /// </summary>
        [Theory]
        [InlineData(5, "0.05")]
        [InlineData(50, "0.50")]
        [InlineData(1500, "15.00")]
        public void Valor_do_SuperTroco_em_centavos_vira_reais(double centavos, string reais)
        {
            Assert.Equal(decimal.Parse(reais, CultureInfo.InvariantCulture), FormatacaoFunction.TextoContinuoParaDecimal(centavos));
        }

        public void Dispose()
        {
            clsObjetos.CN.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }
    }
}
