using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Tls;
using Org.BouncyCastle.Tls.Crypto;
using Org.BouncyCastle.X509;

namespace PDVNFCe.PlataformaBeltaro.Infra.Http
{
    /// <summary>
    /// TlsAuthentication minima usada pelo BC-TLS — sem certificado de cliente,
    /// valida a cadeia do certificado apresentado pelo servidor e o nome do host.
    /// </summary>
    internal sealed class PermissiveTlsAuthentication : TlsAuthentication
    {
        /// <summary>
        /// A null or empty name disables host matching in NotifyServerCertificate.
        /// </summary>
        private readonly string _serverName;

        public PermissiveTlsAuthentication()
            : this(null)
        {
        }

        public PermissiveTlsAuthentication(string serverName)
        {
            _serverName = serverName;
        }

        public TlsCredentials GetClientCredentials(Org.BouncyCastle.Tls.CertificateRequest certificateRequest)
        {
            // Null means no client certificate is sent.
            return null;
        }

        public void NotifyServerCertificate(TlsServerCertificate serverCertificate)
        {
            TlsCertificate[] certs = (serverCertificate == null || serverCertificate.Certificate == null)
                ? null
                : serverCertificate.Certificate.GetCertificateList();
            if (certs == null || certs.Length == 0)
                throw new TlsFatalAlert(AlertDescription.bad_certificate);

            using (X509Chain chain = new X509Chain())
            {
                // The chain is built against the Windows trust store without revocation checks;
                // the certificates after the first are offered only as intermediates.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                for (int i = 1; i < certs.Length; i++)
                    chain.ChainPolicy.ExtraStore.Add(new X509Certificate2(certs[i].GetEncoded()));

                if (!chain.Build(new X509Certificate2(certs[0].GetEncoded())))
                    throw new TlsFatalAlert(AlertDescription.bad_certificate);
            }

            // The leaf certificate (certs[0]) must both chain to a trusted root and match the
            // host.
            if (!string.IsNullOrEmpty(_serverName) && !CorrespondeAoHost(certs[0].GetEncoded(), _serverName))
                throw new TlsFatalAlert(AlertDescription.bad_certificate);
        }

        /// <summary>
        /// When any DNS SAN is present the subject CN is ignored; IP hosts match only IP SANs and
        /// never the CN.
        /// </summary>
        private static bool CorrespondeAoHost(byte[] encoded, string host)
        {
            Org.BouncyCastle.X509.X509Certificate cert = new X509CertificateParser().ReadCertificate(encoded);
            // A trailing dot is stripped so that "host.example." matches "host.example".
            host = host.TrimEnd('.');
            IPAddress ip;
            bool ehIp = IPAddress.TryParse(host, out ip);
            bool temDns = false;

            var sans = cert.GetSubjectAlternativeNames();
            if (sans != null)
            {
                foreach (var entry in sans)
                {
                    if (entry == null || entry.Count < 2) continue;
                    int tipo = Convert.ToInt32(entry[0]);
                    string valor = entry[1] as string;
                    if (valor == null) continue;

                    if (tipo == GeneralName.DnsName)
                    {
                        temDns = true;
                        if (!ehIp && NomeCorresponde(valor, host)) return true;
                    }
                    else if (tipo == GeneralName.IPAddress && ehIp)
                    {
                        IPAddress outro;
                        if (IPAddress.TryParse(valor, out outro) && outro.Equals(ip)) return true;
                    }
                }
            }

            if (temDns || ehIp) return false;

            foreach (string cn in cert.SubjectDN.GetValueList(X509Name.CN))
            {
                if (NomeCorresponde(cn, host)) return true;
            }
            return false;
        }

        /// <summary>
        /// A wildcard covers exactly one label: "*.a.example" matches "b.a.example" but not
        /// "a.example" or "c.b.a.example".
        /// </summary>
        private static bool NomeCorresponde(string padrao, string host)
        {
            padrao = padrao.TrimEnd('.');
            if (string.Equals(padrao, host, StringComparison.OrdinalIgnoreCase)) return true;
            if (!padrao.StartsWith("*.", StringComparison.Ordinal)) return false;
            int ponto = host.IndexOf('.');
            return ponto > 0 && string.Equals(padrao.Substring(1), host.Substring(ponto), StringComparison.OrdinalIgnoreCase);
        }
    }
}
