/*
 * Extracts a DLL embedded as a manifest resource into the folder of the executing assembly and
 * loads it, so a later lookup can return it by name. Load compares the SHA1 of the resource with
 * the SHA1 of any file already at that path, and rewrites the file only when they differ or the
 * file is missing. CarregarAssembly keeps only strong-named assemblies, in a static dictionary
 * keyed by simple name and guarded by lockObj. Get reads that dictionary. Load must therefore run
 * before Get can return anything but null. Load swallows every failure, so a missing resource or a
 * locked file only leaves the dictionary without that entry.
 */
using ZalreRo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace PDVNFCe.Basicos
{
    public class EmbeddedAssembly
    {
        /// <summary>
        /// Size in bytes of the FileStream buffers and of each chunk copied during extraction.
        /// </summary>
        private const int BUFFER_SIZE = 81920;
        /// <summary>
        /// Created lazily by the first Load. Until then, or while empty, Get returns null straight
        /// away.
        /// </summary>
        private static Dictionary<string, Assembly> dic = null;
        private static readonly object lockObj = new object();

        public static void Load(String embeddedResource, String fileName)
        {

            lock (lockObj)
            {
                if (dic == null)
                    dic = new Dictionary<String, Assembly>();
            }

            var curAsm = Assembly.GetExecutingAssembly();

            // The target is resolved next to the executing assembly's own file, not the working
            // directory. For example, fileName "X.dll" with the assembly in C:\App gives
            // C:\App\X.dll.
            string arquivo = Path.Combine(Path.GetDirectoryName(curAsm.Location), fileName);
            arquivo = Path.GetFullPath(arquivo);

            try
            {
                // If the file on disk already matches the resource byte for byte (same hash),
                // extraction is skipped and the existing file is loaded.
                if (ArquivoEstaValido(embeddedResource, arquivo, curAsm))
                {
                    CarregarAssembly(arquivo);
                    return;
                }

                // Reached when the file is missing, differs, or hashing threw. Extraction
                // overwrites the file before it is loaded.
                ExtrairRecursoEmbarcado(embeddedResource, arquivo, curAsm);
                CarregarAssembly(arquivo);
            }
            catch (Exception)
            {
            }
        }

        public static Assembly Get(String assemblyFullName)
        {
            if (dic == null || dic.Count == 0)
                return null;

            // Satellite resource requests such as "Foo.resources, ..." are never answered from the
            // dictionary.
            if (assemblyFullName.Contains(".resources"))
                return null;

            string assemblyName = assemblyFullName.Split(new char[] { ',' })[0];

            lock (lockObj)
            {
                if (dic.ContainsKey(assemblyName))
                    return dic[assemblyName];
            }

            return null;
        }

        private static bool ArquivoEstaValido(string embeddedResource, string arquivo, Assembly curAsm)
        {
            if (!File.Exists(arquivo))
                return false;

            try
            {
                string hashRecurso = CalcularHashRecurso(embeddedResource, curAsm);
                string hashArquivo = CalcularHashArquivo(arquivo);

                // Both strings are uppercase hex without separators, so the case-insensitive
                // ordinal comparison is effectively an exact match.
                return hashRecurso.Equals(hashArquivo, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Any hashing failure, including a missing resource, counts as "not valid" and
                // sends Load down the extraction path.
                return false;
            }
        }

        private static string CalcularHashRecurso(string embeddedResource, Assembly curAsm)
        {
            using (var resource = curAsm.GetManifestResourceStream(embeddedResource))
            {
                if (resource == null)
                    throw new Exception(embeddedResource + " - Embedded Resource não encontrado");

                using (var sha1 = SHA1.Create())
                {
                    byte[] hashBytes = sha1.ComputeHash(resource);
                    // BitConverter gives "0A-FF" for bytes {0x0A, 0xFF}. Removing the hyphens
                    // yields "0AFF", the same format CalcularHashArquivo produces.
                    return BitConverter.ToString(hashBytes).Replace("-", string.Empty);
                }
            }
        }

        private static string CalcularHashArquivo(string arquivo)
        {
            using (var stream = new FileStream(
                arquivo,
                FileMode.Open,
                FileAccess.Read,
                FileShare.Read,
                BUFFER_SIZE))
            {
                using (var sha1 = SHA1.Create())
                {
                    byte[] hashBytes = sha1.ComputeHash(stream);
                    return BitConverter.ToString(hashBytes).Replace("-", string.Empty);
                }
            }
        }

        private static void ExtrairRecursoEmbarcado(string embeddedResource, string arquivo, Assembly curAsm)
        {
            string directory = Path.GetDirectoryName(arquivo);

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // When clsFuncoes.getSO reports Linux, Mono.Security.dll is never written, and any
            // copy already on disk is deleted.
            if (clsFuncoes.getSO() == PDVNFCe.Objetos.enumPlataformaSO.Linux && arquivo.Contains("Mono.Security.dll"))
            {
                if (File.Exists(arquivo))
                    File.Delete(arquivo);

                return;
            }

            using (var resource = curAsm.GetManifestResourceStream(embeddedResource))
            {
                if (resource == null)
                    throw new Exception(embeddedResource + " - Embedded Resource não encontrado");

                using (var fileStream = new FileStream(
                    arquivo,
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.None,
                    BUFFER_SIZE))
                {
                    byte[] buffer = new byte[BUFFER_SIZE];
                    int bytesRead;

                    // Copies in chunks of up to BUFFER_SIZE bytes until Read returns 0. The final
                    // chunk writes only bytesRead bytes.
                    while ((bytesRead = resource.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fileStream.Write(buffer, 0, bytesRead);
                    }

                    fileStream.Flush();
                }
            }
        }

        private static void CarregarAssembly(string arquivo)
        {
            // Unless clsFuncoes.getSO reports Windows, nothing is loaded or registered, even after
            // a successful extraction.
            if (clsFuncoes.getSO() != PDVNFCe.Objetos.enumPlataformaSO.Windows)
                return;

            try
            {
                Assembly assembly = Assembly.LoadFrom(arquivo);

                string fullName = assembly.FullName;
                string[] parts = fullName.Split(',');

                // FullName parts are name, Version, Culture and PublicKeyToken. parts[3] such as "
                // PublicKeyToken=abc" becomes "PUBLICKEYTOKEN=ABC". Only a value other than
                // "PUBLICKEYTOKEN=NULL" is registered, so unsigned assemblies are loaded but never
                // returned by Get.
                if (parts.Length >= 4)
                {
                    string publicKeyToken = parts[3].ToUpper().Trim();

                    if (!publicKeyToken.Equals("PUBLICKEYTOKEN=NULL"))
                    {
                        lock (lockObj)
                        {
                            string assemblyName = parts[0];

                            // The first assembly registered under a simple name wins. Later loads
                            // with the same name are ignored.
                            if (!dic.ContainsKey(assemblyName))
                            {
                                dic.Add(assemblyName, assembly);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
