using System;
using System.Collections.Generic;
using System.Text;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tls;
using Org.BouncyCastle.Tls.Crypto;
using Org.BouncyCastle.Tls.Crypto.Impl.BC;
using PDVNFCe.Basicos;

namespace PDVNFCe.PlataformaBeltaro.Infra.Http
{
    /// <summary>
    /// TlsClient customizado usando BouncyCastle:
    ///  - Aceita TLS 1.2 e TLS 1.3
    ///  - Cipher suites AEAD (GCM / ChaCha20-Poly1305)
    ///  - SNI injetado via GetSniServerNames
    ///  - Autenticação via PermissiveTlsAuthentication (valida a cadeia do cert do servidor e o nome do host)
    /// </summary>
    internal sealed class CustomTlsClient : DefaultTlsClient
    {
        private string _serverName;

        public CustomTlsClient()
            : base(new BcTlsCrypto(new SecureRandom()))
        {
        }

        /// <summary>
        /// Holds the host used for SNI and for certificate name checking; it must be called before
        /// the handshake, because GetAuthentication and GetSniServerNames read it at that point.
        /// </summary>
        public void SetServerName(string serverName)
        {
            _serverName = serverName;
        }

        /// <summary>
        /// TLS 1.3 is listed first, so it is the preferred version, with TLS 1.2 kept for servers
        /// that cannot negotiate 1.3.
        /// </summary>
        protected override ProtocolVersion[] GetSupportedVersions()
        {
            return new ProtocolVersion[]
            {
                ProtocolVersion.TLSv13,
                ProtocolVersion.TLSv12
            };
        }

        /// <summary>
        /// Only AEAD suites are offered; a server that supports nothing but CBC or RSA key exchange
        /// will fail the handshake.
        /// </summary>
        protected override int[] GetSupportedCipherSuites()
        {
            return new int[]
            {
                // TLS 1.3
                CipherSuite.TLS_AES_256_GCM_SHA384,
                CipherSuite.TLS_AES_128_GCM_SHA256,
                CipherSuite.TLS_CHACHA20_POLY1305_SHA256,
                // TLS 1.2 ECDHE + GCM / ChaCha20
                CipherSuite.TLS_ECDHE_ECDSA_WITH_AES_256_GCM_SHA384,
                CipherSuite.TLS_ECDHE_RSA_WITH_AES_256_GCM_SHA384,
                CipherSuite.TLS_ECDHE_ECDSA_WITH_AES_128_GCM_SHA256,
                CipherSuite.TLS_ECDHE_RSA_WITH_AES_128_GCM_SHA256,
                CipherSuite.TLS_ECDHE_ECDSA_WITH_CHACHA20_POLY1305_SHA256,
                CipherSuite.TLS_ECDHE_RSA_WITH_CHACHA20_POLY1305_SHA256,
                // Fallbacks TLS 1.2 DHE
                CipherSuite.TLS_DHE_RSA_WITH_AES_256_GCM_SHA384,
                CipherSuite.TLS_DHE_RSA_WITH_AES_128_GCM_SHA256
            };
        }

        public override TlsAuthentication GetAuthentication()
        {
            // A new authentication object is created per handshake so that it captures the current
            // server name; a null name skips the host check but keeps chain validation.
            return new PermissiveTlsAuthentication(_serverName);
        }

        protected override IList<ServerName> GetSniServerNames()
        {
            // With no server name the SNI extension is left out entirely, since an empty host_name
            // entry would not be valid.
            if (string.IsNullOrEmpty(_serverName)) return null;
            return new List<ServerName>
            {
                new ServerName(NameType.host_name, System.Text.Encoding.ASCII.GetBytes(_serverName))
            };
        }

        public override void NotifyAlertReceived(short alertLevel, short alertDescription)
        {
            clsFuncoes.LogSistema(string.Format("[BC TLS] Alert recebido level={0} desc={1}",
                alertLevel, alertDescription));
        }

        /// <summary>
        /// The cause exception is not logged, only the message text.
        /// </summary>
        public override void NotifyAlertRaised(short alertLevel, short alertDescription, string message, Exception cause)
        {
            clsFuncoes.LogSistema(string.Format("[BC TLS] Alert enviado level={0} desc={1} msg={2}",
                alertLevel, alertDescription, message));
        }

        public override void NotifyHandshakeComplete()
        {
            // The base call runs first so that the library's own completion handling is not
            // skipped.
            base.NotifyHandshakeComplete();
            clsFuncoes.LogSistema(string.Format("[BC TLS] handshake ok server={0}",
                _serverName ?? string.Empty));
        }
    }
}
