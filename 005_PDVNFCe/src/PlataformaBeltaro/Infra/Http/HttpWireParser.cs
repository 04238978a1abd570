using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace PDVNFCe.PlataformaBeltaro.Infra.Http
{
    /// <summary>
    /// Parser HTTP/1.1 sobre stream (TCP raw ou TLS). Le apenas a resposta (headers + body).
    /// </summary>
    internal static class HttpWireParser
    {
        /// <summary>
        /// Reads exactly one response from the stream, and the order of steps matters: headers,
        /// then the body framed by Transfer-Encoding, Content-Length or connection close, then
        /// decompression, then charset decoding.
        /// </summary>
        public static HttpResponse ReadResponse(Stream stream)
        {
            string headerBlock = ReadHeaderBlock(stream);

            string[] lines = headerBlock.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            if (lines.Length == 0 || string.IsNullOrEmpty(lines[0]))
                throw new IOException("Resposta HTTP vazia ou inválida");

            int statusCode;
            string reason;
            ParseStatusLine(lines[0], out statusCode, out reason);

            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                if (string.IsNullOrEmpty(line)) continue;

                int colon = line.IndexOf(':');
                if (colon <= 0) continue;

                string name = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();

                // Repeated headers are joined with ", ", so "Set-Cookie" values merge into one
                // string.
                if (headers.ContainsKey(name))
                    headers[name] = headers[name] + ", " + value;
                else
                    headers[name] = value;
            }

            byte[] rawBody;
            string te;
            string contentLengthStr;
            // Chunked takes precedence over Content-Length when both are present.
            if (headers.TryGetValue("Transfer-Encoding", out te) &&
                te.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                rawBody = ReadChunkedBody(stream);
            }
            else if (headers.TryGetValue("Content-Length", out contentLengthStr))
            {
                int contentLength;
                if (!int.TryParse(contentLengthStr, out contentLength))
                    throw new IOException("Content-Length inválido: " + contentLengthStr);
                rawBody = ReadExact(stream, contentLength);
            }
            else
            {
                // With neither framing header, the body runs to end of stream, which only
                // terminates if the server closes the connection.
                rawBody = ReadToEnd(stream);
            }

            string contentEncoding;
            if (headers.TryGetValue("Content-Encoding", out contentEncoding))
            {
                // Only one coding is undone; a value such as "deflate, gzip" is treated as gzip
                // alone.
                if (contentEncoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) >= 0)
                    rawBody = GUnzip(rawBody);
                else if (contentEncoding.IndexOf("deflate", StringComparison.OrdinalIgnoreCase) >= 0)
                    rawBody = Inflate(rawBody);
            }

            // Defaults to UTF-8 when the charset is absent or unknown to Encoding.GetEncoding.
            Encoding e = Encoding.UTF8;
            string contentType;
            if (headers.TryGetValue("Content-Type", out contentType))
            {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(
                    contentType, @"charset=([\w\-]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    try { e = Encoding.GetEncoding(m.Groups[1].Value); }
                    catch { e = Encoding.UTF8; }
                }
            }

            HttpResponse resp = new HttpResponse();
            resp.StatusCode = statusCode;
            resp.ReasonPhrase = reason;
            resp.Headers = headers;
            resp.BodyRaw = rawBody;
            resp.BodyText = e.GetString(rawBody ?? new byte[0]);
            return resp;
        }

        private static void ParseStatusLine(string line, out int statusCode, out string reason)
        {
            // A split limit of 3 keeps spaces inside the reason phrase, e.g. "HTTP/1.1 404 Not
            // Found" gives "Not Found".
            string[] parts = line.Split(new char[] { ' ' }, 3);
            if (parts.Length < 2) throw new IOException("Status line inválida: " + line);

            if (!int.TryParse(parts[1], out statusCode))
                throw new IOException("Status code inválido: " + parts[1]);

            reason = parts.Length > 2 ? parts[2] : string.Empty;
        }

        /// <summary>
        /// Reads byte by byte so that no body bytes are consumed past the blank line; the returned
        /// text drops the final CRLFCRLF.
        /// </summary>
        private static string ReadHeaderBlock(Stream s)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                int p1 = -1, p2 = -1, p3 = -1;
                while (true)
                {
                    int b = s.ReadByte();
                    if (b < 0)
                        throw new IOException("Conexão encerrada antes de terminar headers");

                    ms.WriteByte((byte)b);

                    // p1..p3 hold the previous three bytes, so the loop stops on the 4-byte
                    // sequence \r\n\r\n.
                    if (p1 == '\r' && p2 == '\n' && p3 == '\r' && b == '\n')
                        break;

                    p1 = p2;
                    p2 = p3;
                    p3 = b;
                }

                byte[] all = ms.ToArray();
                int len = all.Length - 4;
                if (len < 0) len = 0;
                return Encoding.ASCII.GetString(all, 0, len);
            }
        }

        private static byte[] ReadChunkedBody(Stream s)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    string sizeLine = ReadAsciiLine(s);
                    int semi = sizeLine.IndexOf(';');
                    if (semi >= 0) sizeLine = sizeLine.Substring(0, semi);

                    int chunkSize;
                    try
                    {
                        // Chunk sizes are hexadecimal, e.g. "1a" gives 26 bytes.
                        chunkSize = Convert.ToInt32(sizeLine.Trim(), 16);
                    }
                    catch
                    {
                        throw new IOException("Chunk size inválido: " + sizeLine);
                    }

                    if (chunkSize == 0)
                    {
                        // Skips trailer headers until the empty line that ends the message.
                        while (!string.IsNullOrEmpty(ReadAsciiLine(s))) { }
                        break;
                    }

                    byte[] chunk = ReadExact(s, chunkSize);
                    ms.Write(chunk, 0, chunkSize);

                    // Discards the CRLF that follows each chunk's data.
                    ReadExact(s, 2);
                }

                return ms.ToArray();
            }
        }

        private static string ReadAsciiLine(Stream s)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                int prev = -1;
                while (true)
                {
                    int b = s.ReadByte();
                    if (b < 0) break;

                    // Returns the line without its CR; at end of stream the partial line is
                    // returned as is.
                    if (prev == '\r' && b == '\n')
                    {
                        long keep = ms.Length - 1;
                        if (keep < 0) keep = 0;
                        return Encoding.ASCII.GetString(ms.GetBuffer(), 0, (int)keep);
                    }

                    ms.WriteByte((byte)b);
                    prev = b;
                }

                return Encoding.ASCII.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than requested; it throws if the stream
        /// ends early.
        /// </summary>
        private static byte[] ReadExact(Stream s, int count)
        {
            byte[] buf = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = s.Read(buf, offset, count - offset);
                if (read <= 0)
                    throw new IOException("Fim de stream inesperado (esperado " + count + " bytes, lido " + offset + ")");
                offset += read;
            }
            return buf;
        }

        private static byte[] ReadToEnd(Stream s)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buf = new byte[8192];
                while (true)
                {
                    int n = s.Read(buf, 0, buf.Length);
                    if (n <= 0) break;
                    ms.Write(buf, 0, n);
                }
                return ms.ToArray();
            }
        }

        private static byte[] GUnzip(byte[] input)
        {
            using (MemoryStream ms = new MemoryStream(input))
            using (GZipStream gz = new GZipStream(ms, CompressionMode.Decompress))
            using (MemoryStream outMs = new MemoryStream())
            {
                gz.CopyTo(outMs);
                return outMs.ToArray();
            }
        }

        private static byte[] Inflate(byte[] input)
        {
            using (MemoryStream ms = new MemoryStream(input))
            using (DeflateStream df = new DeflateStream(ms, CompressionMode.Decompress))
            using (MemoryStream outMs = new MemoryStream())
            {
                df.CopyTo(outMs);
                return outMs.ToArray();
            }
        }
    }
}
