/*
 * Sends one HTTPS request over a plain TCP socket wrapped in a BouncyCastle TLS client protocol.
 * The HTTP/1.1 request bytes are written by hand, and the decrypted stream goes to HttpWireParser
 * to read the response. Send checks the request, connects with a timeout, runs the TLS handshake,
 * writes what BuildRawRequest produced, then reads, logs and returns. Each call opens its own
 * connection and disposes it.
 */
using PDVNFCe.Basicos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Org.BouncyCastle.Tls;

namespace PDVNFCe.PlataformaBeltaro.Infra.Http
{
    public sealed class BouncyCastleHttpClient : IBouncyCastleHttpClient
    {
        public HttpResponse Send(HttpRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");
            if (string.IsNullOrEmpty(request.Url)) throw new ArgumentException("Url é obrigatória", "request");
            if (string.IsNullOrEmpty(request.Method)) throw new ArgumentException("Method é obrigatório", "request");

            // HEAD and OPTIONS are refused; any other method is passed through upper-cased.
            string method = request.Method.ToUpperInvariant();
            if (method == "HEAD" || method == "OPTIONS")
                throw new NotSupportedException("Método HTTP não suportado: " + method);

            Uri uri = new Uri(request.Url);
            if (uri.Scheme != Uri.UriSchemeHttps)
                throw new NotSupportedException("Apenas HTTPS é suportado");

            // Uri fills in 443 for an https URL without a port, so the fallback applies only if
            // Port is not positive.
            int port = uri.Port > 0 ? uri.Port : 443;
            // One timeout, 60000 ms by default, bounds the connect and each socket read and write,
            // not the whole exchange.
            int timeoutMs = request.TimeoutSeconds > 0
                ? (int)TimeSpan.FromSeconds(request.TimeoutSeconds).TotalMilliseconds
                : 60000;

            clsFuncoes.LogSistema(string.Format("[BC HTTP] {0} {1}{2} (timeout={3}ms)",
                method, uri.Host, uri.PathAndQuery, timeoutMs));

            using (TcpClient tcp = new TcpClient())
            {
                tcp.SendTimeout = timeoutMs;
                tcp.ReceiveTimeout = timeoutMs;

                // BeginConnect plus a wait handle puts a time limit on connecting; on timeout the
                // using block disposes the TcpClient.
                IAsyncResult ar = tcp.BeginConnect(uri.Host, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(timeoutMs))
                    throw new TimeoutException("TCP connect timeout " + uri.Host + ":" + port);
                tcp.EndConnect(ar);

                NetworkStream net = tcp.GetStream();
                net.ReadTimeout = timeoutMs;
                net.WriteTimeout = timeoutMs;

                CustomTlsClient tlsClient = new CustomTlsClient();
                // The host name is handed to the TLS client before Connect runs the handshake over
                // the network stream.
                tlsClient.SetServerName(uri.Host);

                TlsClientProtocol protocol = new TlsClientProtocol(net);
                protocol.Connect(tlsClient);

                Stream tls = protocol.Stream;

                byte[] rawRequest = BuildRawRequest(request, uri, method);
                tls.Write(rawRequest, 0, rawRequest.Length);
                tls.Flush();

                HttpResponse response = HttpWireParser.ReadResponse(tls);

                clsFuncoes.LogSistema(string.Format("[BC HTTP] resposta {0} {1} ({2} bytes)",
                    response.StatusCode,
                    response.ReasonPhrase ?? string.Empty,
                    response.BodyRaw != null ? response.BodyRaw.Length : 0));

                return response;
            }
        }

        private static byte[] BuildRawRequest(HttpRequest request, Uri uri, string method)
        {
            string path = string.IsNullOrEmpty(uri.PathAndQuery) ? "/" : uri.PathAndQuery;

            StringBuilder sb = new StringBuilder();
            sb.Append(method).Append(' ').Append(path).Append(" HTTP/1.1\r\n");
            sb.Append("Host: ").Append(uri.Host);
            // The port is added to Host only when it differs from 443.
            if (uri.Port > 0 && uri.Port != 443) sb.Append(':').Append(uri.Port);
            sb.Append("\r\n");
            sb.Append("User-Agent: PDVNFCe/PlataformaBeltaro\r\n");
            sb.Append("Connection: close\r\n");
            sb.Append("Accept-Encoding: gzip\r\n");

            bool hasAccept = false;
            bool hasContentType = false;

            if (request.Headers != null)
            {
                foreach (KeyValuePair<string, string> h in request.Headers)
                {
                    if (string.IsNullOrEmpty(h.Key)) continue;
                    string key = h.Key;

                    // Headers this method writes itself are dropped from the caller's set, so none
                    // is sent twice and Content-Length always matches the body.
                    if (string.Equals(key, "Host", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(key, "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(key, "Connection", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(key, "Accept-Encoding", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(key, "User-Agent", StringComparison.OrdinalIgnoreCase)) continue;

                    if (string.Equals(key, "Accept", StringComparison.OrdinalIgnoreCase)) hasAccept = true;
                    if (string.Equals(key, "Content-Type", StringComparison.OrdinalIgnoreCase)) hasContentType = true;

                    sb.Append(key).Append(": ").Append(h.Value ?? string.Empty).Append("\r\n");
                }
            }

            // Accept defaults to application/json unless the caller supplied one.
            if (!hasAccept)
                sb.Append("Accept: application/json\r\n");

            byte[] body = request.Body ?? new byte[0];
            // request.ContentType is used only for a non-empty body and only if Headers held no
            // Content-Type.
            if (body.Length > 0 && !hasContentType && !string.IsNullOrEmpty(request.ContentType))
                sb.Append("Content-Type: ").Append(request.ContentType).Append("\r\n");

            sb.Append("Content-Length: ").Append(body.Length).Append("\r\n");
            sb.Append("\r\n");

            // The head is encoded as ASCII, so non-ASCII characters in header values become '?';
            // the body bytes are appended unchanged.
            byte[] head = Encoding.ASCII.GetBytes(sb.ToString());
            byte[] all = new byte[head.Length + body.Length];
            Buffer.BlockCopy(head, 0, all, 0, head.Length);
            if (body.Length > 0) Buffer.BlockCopy(body, 0, all, head.Length, body.Length);

            return all;
        }
    }
}
