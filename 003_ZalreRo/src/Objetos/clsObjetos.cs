using System.Security.Cryptography.X509Certificates;

namespace ZalreRo.Objetos
{
    /// <summary>
    /// Settings of the current emission, set by clsIxledorNFe before each service call.
    /// </summary>
    internal static class clsObjetos
    {
        public static string FolderXml;
        public static string FolderNFe;
        public static Proxy ConfigProxy;
        public static X509Certificate2 x509Cert;
        public static string IDToken;
        public static string CSCToken;
        public static string URLConsChave;
    }
}
