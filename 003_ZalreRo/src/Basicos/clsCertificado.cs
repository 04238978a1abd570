using System.Security.Cryptography.X509Certificates;

namespace ZalreRo.Basicos
{
    /// <summary>
    /// Loads the A1 certificate: from the PFX bytes and password, or else from the user's
    /// store by serial number.
    /// </summary>
    public class clsCertificado
    {
        public X509Certificate2 x509Cert { get; set; }

        public X509Certificate2 GetCertificado(string strSerial, byte[] arqCertificado, string strSenha)
        {
            try
            {
                // Non-empty PFX bytes take precedence and the serial is ignored. MachineKeySet
                // puts the private key in the machine key store, and Exportable allows exporting
                // it.
                if (arqCertificado != null && arqCertificado.Length > 0)
                {
                    x509Cert = new X509Certificate2(arqCertificado, strSenha, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);
                    return x509Cert;
                }
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                // Spaces are stripped from the serial. validOnly false also returns expired or
                // untrusted certificates, and with several matches the first is used.
                X509Certificate2Collection lista = store.Certificates.Find(X509FindType.FindBySerialNumber, (strSerial ?? "").Replace(" ", ""), false);
                store.Close();
                if (lista.Count == 0)
                {
                    throw new ExcecaoCertificadoDigital("Certificado digital não encontrado. Serial: " + strSerial);
                }
                x509Cert = lista[0];
                return x509Cert;
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                throw new ExcecaoCertificadoDigital("Não foi possível abrir o certificado digital.\n" + ex.Message);
            }
        }
    }
}
