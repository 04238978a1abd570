using Npgsql;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.IO;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class VendaRestoTests : IDisposable
    {
        private const string Base = "pdvnfce_test_venda_resto";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";

        public VendaRestoTests()
        {
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // There are two FECOP rows for product 100. Per the theory below, only RJ gives a
            // percentage (4), and it matches in lower case as well.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, vlr_liq_vd) VALUES (1, 1, 10, 1, 0, 200);" +
                " INSERT INTO est_prod_fecop_uf VALUES (1, 100, 'RJ', 4), (2, 100, 'SP', 1)");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            Venda.lngCdVd = 10;
        }

        [Fact]
        public void AdicionaTransacaoTEF_acumula_so_os_resgates_Dotz_da_venda()
        {
            var venda = new Venda(clsObjetos.CN);
            // The Dotz redemptions 20 + 5 build up into a single row with 25 and the latest
            // transaction id, 112. The VISA payment adds nothing.
            venda.DadosVendaTEF = Tef("DOTZ", 20, 111);
            Assert.True(venda.AdicionaTransacaoTEF());
            venda.DadosVendaTEF = Tef("DOTZ", 5, 112);
            Assert.True(venda.AdicionaTransacaoTEF());
            venda.DadosVendaTEF = Tef("VISA", 50, 113);
            Assert.True(venda.AdicionaTransacaoTEF());

            Assert.Equal("1|112|25.0000", Consulta("SELECT count(*) || '|' || max(transactionid) || '|' || max(dotz) FROM pdv_vd_it_dotz WHERE cd_vd = 10"));
        }

        [Theory]
        [InlineData("rj", 4)]
        [InlineData("SP", 0)]
        public void RetornarFecopUF_busca_o_percentual_do_produto_na_UF_da_empresa(string uf, double perc)
        {
            Assert.Equal(perc, new Venda(clsObjetos.CN).RetornarFecopUF(100, uf));
        }

        public void Dispose()
        {
            clsObjetos.CN.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }

        /// <summary>
        /// The NSU is reused as the authorization and receipt number so that each transaction stays
        /// distinct.
        /// </summary>
        private static PDV_VD_TEF Tef(string bandeira, double valor, long nsu)
        {
            return new PDV_VD_TEF
            {
                cd_emp = 1, cd_filial = 1, cd_vd = 10, cd_cx = 1, ds_bandeira = bandeira, vl_cartao = valor, nsu_tef = nsu,
                nr_autorizacao = nsu.ToString(), nr_comprovante = nsu.ToString(), nr_controle_transacao = "1"
            };
        }

        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            {
                cn.Open();
                using (var cmd = new NpgsqlCommand(sql, cn)) return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
