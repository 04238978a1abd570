using Npgsql;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using System;
using System.IO;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class ParametrosTests : IDisposable
    {
        private const string Base = "pdv_teste_parametros";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";

        public ParametrosTests()
        {
            // Dropped first, so a database left by an aborted run cannot make CREATE fail.
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder. If the schema is never found, GetDirectoryName
            // returns null at the root and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));

            // Columns: branch (0 = company-wide), name, value. Branch 1 must win over 0, branch 2
            // must be ignored, and the unknown name must not break loading.
            string[,] linhas =
            {
                { "1", "VALOR_MAX_EM_CAIXA", "3000,25" }, { "0", "VALOR_MAX_EM_CAIXA", "5000.50" },
                { "2", "VALOR_MAX_EM_CAIXA", "9" }, { "0", "AMBIENTE_PRODUCAO_NFCE", "S" },
                { "0", "motor_de_desconto_filial", "reshop" }, { "0", "TP_INTEGRACAO_FIDEL", "2" },
                { "1", "CD_CLI_PADRAO", "77" }, { "0", "URL_BELTARO_PROMO", "http://127.0.0.1/promo" },
                { "0", "PARAMETRO_INEXISTENTE", "x" }
            };
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            {
                cn.Open();
                for (int i = 0; i < linhas.GetLength(0); i++)
                    using (var cmd = new NpgsqlCommand("INSERT INTO pdv_parametro VALUES (1, @fil, @nm, @vl)", cn))
                    {
                        cmd.Parameters.AddWithValue("fil", int.Parse(linhas[i, 0]));
                        cmd.Parameters.AddWithValue("nm", linhas[i, 1]);
                        cmd.Parameters.AddWithValue("vl", linhas[i, 2]);
                        cmd.ExecuteNonQuery();
                    }
            }
        }

        [Fact]
        public void CarregaParametros_filial_sobrepoe_empresa_e_converte_tipos()
        {
            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);

            clsParametros.CarregaParametros();

            // Branch 1's "3000,25" wins over the company's "5000.50", and the comma is read as the
            // decimal mark.
            Assert.Equal(3000.25, clsParametros.VALOR_MAX_EM_CAIXA);
            Assert.True(clsParametros.AMBIENTE_PRODUCAO_NFCE);
            Assert.Equal(enumMotorDesconto.reshop, clsParametros.MOTOR_DE_DESCONTO_FILIAL);
            // "2" maps to Marka.
            Assert.Equal(enumTpIntegracaoFidel.Marka, clsParametros.TP_INTEGRACAO_FIDEL);
            Assert.Equal(77L, clsParametros.CD_CLI_PADRAO);
            Assert.Equal("http://127.0.0.1/promo", clsParametrosPromo.URL_BELTARO_PROMO);
            Assert.Equal("http://127.0.0.1/promo", clsParametros.URL_BELTARO_PROMO);
        }

        public void Dispose()
        {
            clsObjetos.CN.CloseConnection();
            // PostgreSQL refuses to drop a database with open connections, including idle pooled
            // ones.
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }
    }
}
