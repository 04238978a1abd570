/*
 * Static helpers that append timestamped lines to a per-day log file and report the assembly
 * version.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace zalneLio
{
    [Microsoft.VisualBasic.CompilerServices.StandardModule]
    internal static class Funcoes
    {
        // Grava a linha no log diario da recarga, na pasta de XML do componente
        public static void LogSistema(string strMsg)
        {
            // Exceptions from logging are discarded, so a failed write never reaches the caller.
            try
            {
                // When Variaveis._strDirAppXML is empty, the log goes to the application's startup
                // folder.
                string strDir = Variaveis._strDirAppXML.Length > 0 ? Variaveis._strDirAppXML : Application.StartupPath;
                Directory.CreateDirectory(strDir);
                // The date in the file name starts a new file each day.
                File.AppendAllText(Path.Combine(strDir, "LogRecarga" + DateTime.Now.ToString("yyyyMMdd") + ".txt"),
                    DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - " + strMsg + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        public static string getVersaoDll()
        {
            // Returns the executing assembly's version as major.minor.build.revision text.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
