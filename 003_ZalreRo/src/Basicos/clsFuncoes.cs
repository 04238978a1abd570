using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ZalreRo.Objetos;

namespace ZalreRo.Basicos
{
    public static class clsFuncoes
    {
        private static readonly object _logLock = new object();
        private static string _arquivoLog;

        public static void IniciarLogging()
        {
            string pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(pasta);
            // The date is fixed when logging starts, so a process running past midnight keeps
            // writing the same file.
            _arquivoLog = Path.Combine(pasta, "NFe" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            LogSistema("Log iniciado.");
        }

        public static void LogSistema(string strMensagem, bool isOracle = false, bool isErpCatalog = false)
        {
            try
            {
                lock (_logLock)
                {
                    if (_arquivoLog == null) IniciarLogging();
                    // IO and permission failures are swallowed and never reach the caller.
                    File.AppendAllText(_arquivoLog, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.fff") + " - " + strMensagem + Environment.NewLine);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        public static string LimpaNumeros(string strTexto)
        {
            return new string((strTexto ?? "").Where(char.IsDigit).ToArray());
        }

        public static enumPlataformaSO getSO()
        {
            // Any Unix-like platform, macOS included, is reported as Linux.
            return Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX
                ? enumPlataformaSO.Linux : enumPlataformaSO.Windows;
        }

        public static string GenerateHasg(string strTexto)
        {
            // Lowercase hex of the UTF-8 SHA-1, always 40 characters.
            using (SHA1 sha1 = SHA1.Create())
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(strTexto)).Select(b => b.ToString("x2")));
        }
    }
}
