/*
 * Registers a customer in RC_CLI by turning a dtoClienteSimplificado into one hand-built INSERT
 * statement and running it through the clsOrcSVR service client. CadastraCliente is the entry
 * point. It replaces a code of zero or below with MAX(CD_CLI)+1, read through WsOrc, and stops if
 * that read fails; otherwise it executes the insert. A failure at either step shows a message
 * through clsFuncoes.Critica and returns false. Before being placed in the SQL, text values have
 * their single quotes doubled and the birth date is reduced to a yyyyMMdd literal or NULL.
 */
namespace PDVNFCe.Basicos
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Text;

    using PDVNFCe.WS;
    using static PDVNFCe.Objetos.clsObjetos;

    public class dtoClienteSimplificado
    {
        public long cd_cli { get; set; }
        public long cd_emp { get; set; }
        public long cd_filial { get; set; }
        public string cgc_cpf { get; set; }
        public string rz_cli { get; set; }
        public int sexo_cli { get; set; }
        public string dt_nasc { get; set; }
        public string email { get; set; }
        public string cep { get; set; }
        public string end_cli { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string complemento { get; set; }
        public string obs { get; set; }
        public long cd_cid { get; set; }
    }

    public class clsClienteSimplificado
    {
        public dtoClienteSimplificado Cliente { get; set; }

        public bool SqlServerOnline => WsOrc != null;

        public clsClienteSimplificado()
        {
            Cliente = new dtoClienteSimplificado();
            WsOrc = new clsOrcSVR();
        }

        public clsClienteSimplificado(dtoClienteSimplificado dto)
        {
            Cliente = dto;
            WsOrc = new clsOrcSVR();
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted SQL literal: a'b becomes
        /// a''b. A null input stays null and interpolates as an empty string.
        /// </summary>
        private static string Texto(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Trims spaces and surrounding single quotes, then parses with the current culture. A
        /// value parsed as 15 March 1990 yields the quoted literal '19900315'. Null, empty or
        /// unparsable text yields the bare word NULL, which is why DT_NASC is the one value left
        /// unquoted in the template.
        /// </summary>
        private static string Data(string valor)
        {
            string texto = valor?.Trim().Trim('\'');
            DateTime data;
            return DateTime.TryParse(texto, out data)
                ? $"'{data.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}'"
                : "NULL";
        }

        /// <summary>
        /// Numeric codes are written as quoted literals too, such as '42', while every text field
        /// passes through Texto.
        /// </summary>
        private string GeraSqlInsert()
        {
            return
$@"INSERT INTO RC_CLI( CD_CLI
                                              , CD_EMP
                                              , CD_FILIAL
                                              , CGC_CPF
                                              , RZ_CLI
                                              , SEXO_CLI
                                              , DT_NASC
                                              , EMAIL
                                              , CEP
                                              , END_CLI
                                              , NUMERO
                                              , BAIRRO
                                              , COMPLEMENTO
                                              , OBS
                                              , CD_CID
                               ) VALUES ('{Cliente.cd_cli}'
                                       , '{Cliente.cd_emp}'
                                       , '{Cliente.cd_filial}'
                                       , '{Texto(Cliente.cgc_cpf)}'
                                       , '{Texto(Cliente.rz_cli)}'
                                       , '{Cliente.sexo_cli}'
                                       ,  {Data(Cliente.dt_nasc)}
                                       , '{Texto(Cliente.email)}'
                                       , '{Texto(Cliente.cep)}'
                                       , '{Texto(Cliente.end_cli)}'
                                       , '{Texto(Cliente.numero)}'
                                       , '{Texto(Cliente.bairro)}'
                                       , '{Texto(Cliente.complemento)}'
                                       , '{Texto(Cliente.obs)}'
                                       , '{Cliente.cd_cid}'
                               );";
        }

        private bool GravaClienteSqlServer()
        {
            string sql = GeraSqlInsert();
            return ExecuteSqlServerNonQuery(sql);
        }

        private bool GravaClientePostgres()
        {
            StringBuilder sb = new StringBuilder(GeraSqlInsert());
            return CN.ExecutaSQL(sb);
        }

        /// <summary>
        /// Runs the query through WsOrc with -1 as the last argument and hands back only the first
        /// row of the first table. On failure it reports an error and returns null.
        /// </summary>
        private DataRow ExecuteSqlServerQuery(string query)
        {
            DataSet dts = new DataSet();
            bool success = WsOrc.getConsultaSql(ref dts, new StringBuilder(query), -1);
            if (!success)
            {
                clsFuncoes.Critica("Houve um erro ao executar consulta");
                return null;
            }
            return dts.Tables[0].Rows[0];
        }

        /// <summary>
        /// Builds its own clsOrcSVR on each call instead of reusing WsOrc.
        /// </summary>
        private bool ExecuteSqlServerNonQuery(string query)
        {
            clsOrcSVR wsOrc = new clsOrcSVR();
            return wsOrc.ExecuteSql(new StringBuilder(query), -1);
        }

        /// <summary>
        /// If the largest stored code is 119, the query yields 120. A return of -1 signals that the
        /// query failed.
        /// </summary>
        public long GetProximoCodigo()
        {
            var strSql = @"SELECT MAX(CD_CLI) + 1 AS proximoCodigo
                                 FROM rc_cli";

            var rows = ExecuteSqlServerQuery(strSql);

            if (rows == null)
                return -1;

            return rows["proximoCodigo"].ToLong();
        }

        public bool CadastraCliente()
        {
            // A code of zero or below is replaced with the next one from the table, while a
            // positive code supplied by the caller is kept as it is.
            Cliente.cd_cli = Cliente.cd_cli <= 0 ? GetProximoCodigo() : Cliente.cd_cli;

            // Stops on the -1 that GetProximoCodigo returns when its query fails, so no insert is
            // attempted.
            if (Cliente.cd_cli < 0)
                return false;

            if (!GravaClienteSqlServer())
            {
                clsFuncoes.Critica("Houve um erro ao inserir cliente no SQL Server");
                return false;
            }

            return true;
        }
    }
}
