/*
 * Two certificate checks that accept a server certificate only when no problem or SSL policy error
 * is reported. OverrideValidation installs the second check for the whole process and turns on
 * Expect100Continue.
 */
namespace DralaRen
{
    class FPPolicy : System.Net.ICertificatePolicy
    {
        public bool CheckValidationResult(System.Net.ServicePoint srvPoint, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Net.WebRequest request, int certificateProblem)
        {
            // Zero means the framework found no problem with the certificate.
            return certificateProblem == 0;
        }
    }

    public static class SSLValidator
    {
        private static bool OnValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {

            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        public static void OverrideValidation()
        {
            // Replaces any callback installed before it, for every HTTPS request in the process.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidateCertificate);
            System.Net.ServicePointManager.Expect100Continue = true;


        }
    }
}
