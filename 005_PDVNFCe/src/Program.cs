/*
 * Main wires three exception hooks (UI thread, AppDomain and unobserved tasks) into LogException,
 * so every failure that reaches them is written to the system log instead of surfacing raw. It
 * then fixes the working directory and starts logging. Next it registers each embedded resource
 * under the dependency prefix with EmbeddedAssembly, and on Windows answers assembly lookups from
 * that store. Only after this does it open the main MDI form. The static fields are process-wide
 * flags and lists that any form can read or change during the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;
using PDVNFCe.Lote;
using PDVNFCe.Objetos;

namespace PDVNFCe
{
    static class Program
    {
        /// <summary>
        /// Static, so the same list and flags are seen by every caller for the whole life of the
        /// process; nothing here resets them.
        /// </summary>
        public static List<LoteProdutoPDV> LotesRecuperados = new List<LoteProdutoPDV>();
        public static bool ProdutosEnviadosDermaClub = false;
        public static bool ProdutosEnviadosDermaClubFinalizarVenda = false;
        public static bool ValidaFilialDermaCLub = false;
        public static bool chamadoPeloAtalho = false;
        public static bool erroDermaClubOriundoOrcamento = false;
        public static string cgc_cpfDermaclub = "";
        public static bool cancelouItemDermaclub = false;    
        public static bool dataMovimentoFechado = false;
        public static bool movimentoAberto = false;
        /// <summary>
        /// Ponto de entrada para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // CatchException sends UI-thread exceptions to the ThreadException handler below
            // rather than to the AppDomain handler; it has to run before any window is created,
            // which is why it precedes Application.Run.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);
            // Makes relative file paths resolve against the executable's folder even when the
            // program is started from another directory.
            System.IO.Directory.SetCurrentDirectory(System.AppDomain.CurrentDomain.BaseDirectory);


            ZalreRo.Basicos.clsFuncoes.IniciarLogging();

            Assembly thisAssemblyRef = Assembly.GetExecutingAssembly();
            string[] arrResources = thisAssemblyRef.GetManifestResourceNames();
            string resourcePath = "PDVNFCe.Dependencias.";
            // Example: a resource named "PDVNFCe.Dependencias.Foo.dll" yields dllName "Foo.dll",
            // which is the name passed to EmbeddedAssembly.Load.
            foreach (string res in arrResources.Where(rr => rr.StartsWith(resourcePath)))
            {
                string dllName = res.Substring(resourcePath.Length);
                // On Linux the embedded config resource is not handed to EmbeddedAssembly.Load at
                // all.
                if (dllName == "PDVNFCe.exe.config" && clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    continue;

                EmbeddedAssembly.Load(res, dllName);
            }

            if (clsFuncoes.getSO() == enumPlataformaSO.Windows)
            {
                // The resolve hook is attached only on Windows, and only after all embedded
                // resources have been loaded, so a lookup can already find them.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mdiMenu());
        }

        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // A null result tells the runtime that this handler could not supply the assembly.
            return EmbeddedAssembly.Get(args.Name);
        }
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogException("Exceção na UI Thread", e.Exception);
        }
        
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            LogException("Exceção não tratada no AppDomain", ex);
        }

        static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LogException("Exceção não observada em Task", e.Exception);
            // Marking the exception observed keeps the runtime from treating it as unhandled once
            // it has been logged.
            e.SetObserved();
        }

        static void LogException(string origem, Exception ex)
        {
            // ex is null when the AppDomain reports a non-Exception object; the null-conditional
            // operators then leave the message and stack trace empty instead of throwing inside
            // the handler.
            string mensagem = $"{origem}: {ex?.Message}\n\n\rStackTrace:\n\r{ex?.StackTrace}";
            clsFuncoes.LogSistema(mensagem, false);
        }
    }
}
