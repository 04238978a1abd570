/*
 * Keeps a local SQLite database under a DadosNFCe folder of the working directory. It holds NFC-e
 * control rows, a license-server date and a single-row backup of the PDV.xml configuration. Setup
 * runs in order: CriarBancoSQLite writes the embedded SQLite.Interop.dll files on Windows and
 * creates the folder and file, then CriarTabelaSQlite builds the tables. Most methods get a fresh
 * open connection from DbConnection, which also overwrites the shared static field. The backup
 * methods instead open their own connection in a using block and share one lock. Every public
 * method catches its exceptions and logs or drops them instead of letting them reach the caller.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.Conexao
{
    public class ConexaoSqLite
    {
        /// <summary>
        /// Both paths come from Environment.CurrentDirectory when the type initializes, so they
        /// follow the process working directory, not the executable's folder.
        /// </summary>
        private static readonly string criaPasta = Environment.CurrentDirectory + "/DadosNFCe";
        private static readonly string nomePasta = criaPasta + "/DadosNFCe.sqlite";
        /// <summary>
        /// Holds only the connection most recently returned by DbConnection; each call replaces it.
        /// </summary>
        private static SQLiteConnection sqliteConnection;
        public ConexaoSqLite()
        {
        }
        /// <summary>
        /// Opens a new connection on every call, so a method that calls this twice, as GetNFCes
        /// does, works on two separate connections.
        /// </summary>
        private static SQLiteConnection DbConnection()
        {
            sqliteConnection = new SQLiteConnection(@"Data Source=" + nomePasta + "; Version=3;");
            sqliteConnection.Open();
            return sqliteConnection;
        }
        /// <summary>
        /// Returns all control rows in a DataSet; on failure it logs and returns whatever the
        /// DataSet holds by then, possibly no tables.
        /// </summary>
        public static DataSet GetNFCes()
        {
            SQLiteDataAdapter adpt = null;
            DataSet ds = new DataSet();
            try
            {
                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {

                    cmd.CommandText = "SELECT * FROM PDV_NFCE_CONTROLE_SQLITE";
                    // The adapter is built from the SQL text and a second connection, so the
                    // command above only supplies its CommandText.
                    adpt = new SQLiteDataAdapter(cmd.CommandText, DbConnection());

                    adpt.Fill(ds);
                }

                return ds;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }

            return ds;
        }

        /// <summary>
        /// Finds the control row for one sale by code, date, invoice number and series, and returns
        /// null when the query throws. The conversion helper decides the result when no row
        /// matches.
        /// </summary>
        public static PDV_NFCE_CONTROLE_SQLITE GetNFCe(PDV_VD dadosVenda)
        {
            SQLiteDataAdapter adpt = null;
            DataSet ds = new DataSet();
            PDV_NFCE_CONTROLE_SQLITE nfce = null;
            try
            {
                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {

                    cmd.CommandText = $@"SELECT *
                                    FROM PDV_NFCE_CONTROLE_SQLITE 
                                    WHERE cd_vd = @cd_vd 
                                    AND dt_vd = @dt_vd 
                                    AND numero_nf = @numero_nf 
                                    AND serie = @serie";
                    cmd.Parameters.AddWithValue("@cd_vd", dadosVenda.cd_vd);
                    // The date is bound as yyyy-MM-dd text, the same layout Add stores, so
                    // equality holds only for rows written in that layout.
                    cmd.Parameters.AddWithValue("@dt_vd", dadosVenda.dt_vd.FormatarData("yyyy-MM-dd"));
                    // For this lookup the sale's nr_ecf is the invoice number and cd_nf_serie is
                    // the series.
                    cmd.Parameters.AddWithValue("@numero_nf", dadosVenda.nr_ecf);
                    cmd.Parameters.AddWithValue("@serie", dadosVenda.cd_nf_serie);
                    adpt = new SQLiteDataAdapter(cmd);

                    adpt.Fill(ds);
                    nfce = clsObjetos.CN.DataSetToFirstElmentClass<PDV_NFCE_CONTROLE_SQLITE>(ds);
                }

                return nfce;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }

            return nfce;
        }

        /// <summary>
        /// Serializes SalvarBackupConfig and GetBackupConfig within this process, so a read does
        /// not run while the single backup row is being replaced.
        /// </summary>
        private static readonly object _backupConfigLock = new object();

        /// <summary>
        /// Creates the folder, the database file and the backup table when any is missing, so the
        /// backup methods work even if CriarTabelaSQlite never ran. Its CREATE TABLE text must stay
        /// identical to the one in CriarTabelaSQlite.
        /// </summary>
        private static void GarantirBancoEBackupConfig()
        {
            if (!Directory.Exists(criaPasta))
                Directory.CreateDirectory(criaPasta);
            if (!File.Exists(nomePasta))
                SQLiteConnection.CreateFile(nomePasta);

            using (var conn = new SQLiteConnection(@"Data Source=" + nomePasta + "; Version=3;"))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PDV_CONFIG_BACKUP(id INTEGER PRIMARY KEY, xml_content TEXT NOT NULL, xml_size INTEGER NOT NULL, xml_hash TEXT NOT NULL, last_update DATETIME NOT NULL)";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the SHA-256 of the UTF-8 bytes as 64 uppercase hex characters. BitConverter
        /// gives 32 dash-separated pairs, and removing the dashes joins them.
        /// </summary>
        private static string ComputarHashSha256(string conteudo)
        {
            using (var sha = SHA256.Create())
            {
                var bytes = Encoding.UTF8.GetBytes(conteudo);
                var hash = sha.ComputeHash(bytes);
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        /// <summary>
        /// Gravar backup da configuração PDV.xml no SQLite.
        /// Usa INSERT OR REPLACE (singleton id=1) para que o backup seja UMA LINHA.
        /// </summary>
        public static void SalvarBackupConfig(string xmlContent)
        {
            lock (_backupConfigLock)
            {
                try
                {
                    // Null or empty content is rejected before the database is touched, so an
                    // existing backup is not overwritten with nothing.
                    if (string.IsNullOrEmpty(xmlContent))
                    {
                        clsFuncoes.LogSistema("SalvarBackupConfig: conteúdo vazio, gravação abortada.");
                        return;
                    }

                    GarantirBancoEBackupConfig();
                    // The hash is stored beside the content so GetBackupConfig can detect a row
                    // that no longer matches what was written.
                    var hash = ComputarHashSha256(xmlContent);

                    using (var conn = new SQLiteConnection(@"Data Source=" + nomePasta + "; Version=3;"))
                    {
                        conn.Open();
                        using (var t = conn.BeginTransaction())
                        {
                            using (SQLiteCommand cmd = conn.CreateCommand())
                            {
                                cmd.Transaction = t;
                                // INSERT OR REPLACE com id=1 garante singleton (uma linha só).
                                cmd.CommandText = @"INSERT OR REPLACE INTO PDV_CONFIG_BACKUP(id, xml_content, xml_size, xml_hash, last_update) VALUES (1, @c, @s, @h, @d)";
                                cmd.Parameters.AddWithValue("@c", xmlContent);
                                // xml_size records the string's character count, not its UTF-8
                                // byte count, so the two differ for non-ASCII content.
                                cmd.Parameters.AddWithValue("@s", xmlContent.Length);
                                cmd.Parameters.AddWithValue("@h", hash);
                                // DateTime.Now is local time.
                                cmd.Parameters.AddWithValue("@d", DateTime.Now);
                                cmd.ExecuteNonQuery();
                            }
                            // Without Commit, the transaction rolls back when disposed and the
                            // previous backup row stays in place.
                            t.Commit();
                        }
                    }

                    // Only the first 16 of the 64 hash characters are logged.
                    clsFuncoes.LogSistema(string.Format("Backup PDV.xml gravado no SQLite (size={0}, hash={1}...).", xmlContent.Length, hash.Substring(0, 16)));
                }
                catch (Exception ex)
                {
                    // Failures are only logged, and the method returns normally whether or not the
                    // row was written.
                    clsFuncoes.LogSistema("Erro ao gravar backup config no SQLite: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Recuperar backup da configuração PDV.xml do SQLite, validando integridade via SHA256.
        /// </summary>
        public static string GetBackupConfig()
        {
            lock (_backupConfigLock)
            {
                try
                {
                    // A missing file yields null before GarantirBancoEBackupConfig runs, so a read
                    // does not create an empty database.
                    if (!File.Exists(nomePasta))
                    {
                        clsFuncoes.LogSistema("GetBackupConfig: arquivo SQLite não existe.");
                        return null;
                    }

                    // Ensures the table exists, so the SELECT below finds no row instead of
                    // failing on an unknown table.
                    GarantirBancoEBackupConfig();

                    using (var conn = new SQLiteConnection(@"Data Source=" + nomePasta + "; Version=3;"))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = @"SELECT xml_content, xml_hash FROM PDV_CONFIG_BACKUP WHERE id = 1";
                            using (var reader = cmd.ExecuteReader())
                            {
                                if (!reader.Read())
                                {
                                    clsFuncoes.LogSistema("GetBackupConfig: nenhum backup encontrado no SQLite.");
                                    return null;
                                }

                                // A NULL column comes back as DBNull, whose ToString is empty, so
                                // it falls into the empty check below.
                                var conteudo = reader["xml_content"]?.ToString();
                                var hashGravado = reader["xml_hash"]?.ToString();

                                if (string.IsNullOrEmpty(conteudo) || string.IsNullOrEmpty(hashGravado))
                                {
                                    clsFuncoes.LogSistema("GetBackupConfig: conteúdo ou hash vazio no SQLite.");
                                    return null;
                                }

                                // Validar integridade via hash
                                var hashCalculado = ComputarHashSha256(conteudo);
                                // Case is ignored, so a hash stored in lowercase hex still matches
                                // the uppercase value computed here.
                                if (!string.Equals(hashCalculado, hashGravado, StringComparison.OrdinalIgnoreCase))
                                {
                                    clsFuncoes.LogSistema("GetBackupConfig: hash não confere — backup SQLite corrompido.");
                                    return null;
                                }

                                // Every failure path above returns null, so callers only need a
                                // null test to choose a fallback.
                                return conteudo;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    clsFuncoes.LogSistema("Erro ao ler backup config do SQLite: " + ex.Message);
                    return null;
                }
            }
        }



        /// <summary>
        /// Inserts a new control row. The table has no key or unique constraint, so two calls for
        /// the same sale store two rows.
        /// </summary>
        public static void Add(PDV_NFCE_CONTROLE_SQLITE nfce)
        {            
            try
            {
                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {

                    cmd.CommandText = @"INSERT INTO PDV_NFCE_CONTROLE_SQLITE(cd_vd,status_id,serie,numero_nf,chave,aut_nfce,dt_vd) values (@cd_vd,@status_id,@serie,@numero_nf,@chave,@aut_nfce,@dt_vd)";
                    cmd.Parameters.AddWithValue("@cd_vd", nfce.cd_vd);
                    cmd.Parameters.AddWithValue("@status_id", nfce.status_id);
                    cmd.Parameters.AddWithValue("@serie", nfce.serie);
                    cmd.Parameters.AddWithValue("@numero_nf", nfce.numero_nf);
                    cmd.Parameters.AddWithValue("@chave", nfce.chave);
                    cmd.Parameters.AddWithValue("@aut_nfce", nfce.aut_nfce);
                    // dt_vd is written as yyyy-MM-dd, the layout the ELSE branch of the cleanup
                    // query compares as plain text.
                    cmd.Parameters.AddWithValue("@dt_vd", nfce.dt_vd.FormatarData("yyyy-MM-dd"));
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }

        }

        /// <summary>
        /// Sets status and authorization on rows matching sale code, access key, invoice number and
        /// date. Unlike GetNFCe, serie is not part of this match.
        /// </summary>
        public static void Update(PDV_NFCE_CONTROLE_SQLITE nfce)
        {
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(DbConnection()))
                {
                    cmd.CommandText = @"UPDATE PDV_NFCE_CONTROLE_SQLITE 
                                      SET status_id=@status_id, aut_nfce=@aut_nfce 
                                      WHERE cd_vd=@cd_vd 
                                      AND chave=@chave 
                                      AND numero_nf=@numero_nf 
                                      AND dt_vd=@dt_vd";
                    cmd.Parameters.AddWithValue("@status_id", nfce.status_id);
                    cmd.Parameters.AddWithValue("@cd_vd", nfce.cd_vd);
                    cmd.Parameters.AddWithValue("@chave", nfce.chave);
                    cmd.Parameters.AddWithValue("@numero_nf", nfce.numero_nf);
                    cmd.Parameters.AddWithValue("@aut_nfce", nfce.aut_nfce);
                    cmd.Parameters.AddWithValue("@dt_vd", nfce.dt_vd.FormatarData("yyyy-MM-dd"));
                    // The statement and the object are logged before execution, so a failing
                    // update still leaves its inputs in the log.
                    clsFuncoes.LogSistema($"Update SQlite: {cmd.CommandText}");
                    clsFuncoes.GeraLogObjeto<PDV_NFCE_CONTROLE_SQLITE>(nfce, "Update SQlite:");
                    int retorno = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }
        }

        /// <summary>
        /// Função para deleta do Sqlite os dados da license server.
        /// </summary>
        public static void DeleteLicenseServer()
        {
            // Removes every row from PDV_LS_SV; any exception ends the call without logging.
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(DbConnection()))
                {
                    cmd.CommandText = $@" DELETE FROM PDV_LS_SV ";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Função para atualizar o error do license server , default.
        /// </summary>
        public static void UpdateLicenseServerErro()
        {
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(DbConnection()))
                {
                    // There is no WHERE clause, so every row in PDV_LS_SV receives today's date in
                    // dd/MM/yyyy.
                    cmd.CommandText = "UPDATE PDV_LS_SV SET value_ls=@value_ls";
                    cmd.Parameters.AddWithValue("@value_ls", DateTime.Now.Date.FormatarData("dd/MM/yyyy"));
                    int retorno = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Função para inserir a data de atualização dia.
        /// </summary>
        public static void AddLicenseServerErro()
        {
            try
            {
                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {
                    // Always inserts id 1. The table has no key, so repeated calls add further
                    // rows rather than replacing one.
                    cmd.CommandText = @"INSERT INTO PDV_LS_SV(id,value_ls) values (@id,@value_ls)";
                    cmd.Parameters.AddWithValue("@id", 1);
                    cmd.Parameters.AddWithValue("@value_ls", DateTime.Now.Date.FormatarData("dd/MM/yyyy"));
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Função para buscar error do license server , default.
        /// </summary>
        public static string GetLicenseServerErro()
        {
            SQLiteDataAdapter adpt = null;
            DataSet ds = new DataSet();
            try
            {
                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {

                    cmd.CommandText = "SELECT value_ls FROM PDV_LS_SV";
                    // As in GetNFCes, the adapter runs the SQL text on a second connection.
                    adpt = new SQLiteDataAdapter(cmd.CommandText, DbConnection());

                    adpt.Fill(ds);

                    // Reads only the first returned row. On an empty table Rows[0] throws, and the
                    // catch turns that into an empty string, as it does for any other failure.
                    return ds.Tables[0].Rows[0]["value_ls"].ToString();
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Deletes control rows dated before today and logs how many were removed.
        /// </summary>
        public static void DeleteDadosDiasAnteriorSqlite()
        {
            try
            {
                // Disposing this connection also disposes the one held in the static field, since
                // DbConnection returned that same object.
                using (SQLiteConnection conn = DbConnection())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        // Rows may hold the date in either of two text layouts, so each row is
                        // compared with today in its own layout; the older dd/MM/yyyy text is
                        // rebuilt as year, month, day on both sides so it compares as a date.
                        cmd.CommandText = "DELETE FROM PDV_NFCE_CONTROLE_SQLITE WHERE CASE WHEN substr(dt_vd, 3, 1) = '/' " +
                            "THEN substr(dt_vd, 7, 4) || substr(dt_vd, 4, 2) || substr(dt_vd, 1, 2) < substr(@data_atual_formato_antigo, 7, 4) || substr(@data_atual_formato_antigo, 4, 2) || substr(@data_atual_formato_antigo, 1, 2) " +
                            "ELSE dt_vd < @data_atual END";

                        // The yyyy-MM-dd layout sorts as text in date order, so a plain string
                        // comparison with today's value selects the earlier days.
                        cmd.Parameters.AddWithValue("@data_atual", DateTime.Now.Date.FormatarData("yyyy-MM-dd"));
                        // The SQL reads only characters 1–10 of this value, taking day at 1, month
                        // at 4 and year at 7, so the time part never affects the result.
                        cmd.Parameters.AddWithValue("@data_atual_formato_antigo", DateTime.Now.Date.FormatarData("dd/MM/yyyy HH:mm:ss"));

                        int retorno = cmd.ExecuteNonQuery();
                        clsFuncoes.LogSistema($"Registros deletados sqlite: {retorno}");
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao deletar dados antigos sqlite: " + ex.Message);
            }
        }


        /// <summary>
        /// Writes the interop DLLs first, then creates the folder and an empty database file only
        /// when the folder itself is missing. An existing folder without the file is left as is
        /// here.
        /// </summary>
        public static void CriarBancoSQLite()
        {
            try
            {
                CriaPastasX86AndX64();
                if (!Directory.Exists(criaPasta))
                {
                    Directory.CreateDirectory(criaPasta);
                    SQLiteConnection.CreateFile(nomePasta);
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }
        }
        /// <summary>
        /// Builds the schema. Each CREATE uses IF NOT EXISTS, so running it again keeps the
        /// existing rows of these tables.
        /// </summary>
        public static void CriarTabelaSQlite()
        {
            try
            {
                if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                {
                    // On Linux, the database and the application folder are handed to the user running
                    // the program before the first connection writes to them.
                    ExecutarComandoLinux("sudo chown -Rf " + Environment.UserName + " " + nomePasta.Replace("\\", "/"));
                    ExecutarComandoLinux("sudo chown -Rf " + Environment.UserName + " " + AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/"));                    
                }

                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {
                    // Only PDV_NFCE_SQLITE is dropped; PDV_NFCE_CONTROLE_SQLITE and its rows
                    // survive.
                    cmd.CommandText = "DROP TABLE IF EXISTS PDV_NFCE_SQLITE";
                    clsFuncoes.LogSistema($"DeletaTabelaSQlite: {cmd.CommandText}");
                    cmd.ExecuteNonQuery();
                }

                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {
                    // dt_vd is declared datetime, but Add stores text in it, which is why the
                    // cleanup query compares strings.
                    cmd.CommandText = "CREATE TABLE IF NOT EXISTS PDV_NFCE_CONTROLE_SQLITE(" +
                        "cd_vd numeric(12)," +
                        "status_id int, " +
                        "serie varchar(100)," +
                        "numero_nf numeric(12), " +
                        "chave varchar(100), " +
                        "aut_nfce varchar(100)," +
                        "dt_vd datetime)";

                    clsFuncoes.LogSistema($"CriarTabelaSQlite: {cmd.CommandText}");
                    cmd.ExecuteNonQuery();
                }

                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {
                    cmd.CommandText = "CREATE TABLE IF NOT EXISTS PDV_LS_SV(id numeric(12), value_ls varchar(100))";
                    cmd.ExecuteNonQuery();
                }

                // Tabela de backup da configuração
                using (SQLiteCommand cmd = DbConnection().CreateCommand())
                {
                    // Whichever of this and GarantirBancoEBackupConfig runs first creates the
                    // table, so both definitions must match.
                    cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PDV_CONFIG_BACKUP(id INTEGER PRIMARY KEY, xml_content TEXT NOT NULL, xml_size INTEGER NOT NULL, xml_hash TEXT NOT NULL, last_update DATETIME NOT NULL)";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }
        }
        static void ExecutarComandoLinux(string comando)
        {
            clsFuncoes.ExecutaCmdLinux(comando);
        }
       /// <summary>
       /// On Windows only, copies the embedded SQLite.Interop.dll into an x64 folder and an x86
       /// folder under the working directory. A folder that already has the file is skipped.
       /// </summary>
       private static void CriaPastasX86AndX64()
        {            
            if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
            {
                string[] foldersCriaAlgumaCoisa = new string[] { "x64", "x86" };
                string catalagoDadosNFCe = string.Empty;
                foreach (var folderCria in foldersCriaAlgumaCoisa)
                {
                    catalagoDadosNFCe = $"{Environment.CurrentDirectory}/{folderCria}".Replace(@"\", "/");
                    byte[] file = null;
                    var fileExist = false;
                    string fullpathInterop = string.Empty;
                    string pathReplaceInterop = string.Empty;

                    // The resource name is built from the folder name, so the DLLs must be
                    // embedded as PDVNFCe.x64 and PDVNFCe.x86 resources.
                    using (var resource = Assembly.GetExecutingAssembly().GetManifestResourceStream($"PDVNFCe.{folderCria}.SQLite.Interop.dll"))
                    {
                        file = new byte[resource.Length];
                        resource.Read(file, 0, (int)resource.Length);
                        fullpathInterop = Path.Combine(catalagoDadosNFCe.Replace(@"\", "/"), "SQLite.Interop.dll");
                        pathReplaceInterop = fullpathInterop.Replace(@"\", "/");
                        fileExist = File.Exists(pathReplaceInterop);
                    }

                    if (!fileExist)
                    {
                        // Creating an existing directory does nothing. Only the write is guarded,
                        // and an IOException there is logged without stopping the loop for the
                        // other folder.
                        new FileInfo(fullpathInterop).Directory.Create();
                        try
                        {
                            File.WriteAllBytes(fullpathInterop, file);
                        }
                        catch (IOException ex)
                        {
                            clsFuncoes.LogSistema(ex.Message);
                        }
                    }
                }
            }
        }
    }
}
