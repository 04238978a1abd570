/*
 * Splits a communication URL at its last '/' into a base part, Uri, and the remainder, EndPoint.
 * An empty URL gives empty strings for both.
 */
using System;
namespace PDVNFCe.SuperTroco.Domain.Models
{
    public class Url
    {
        public string UrlDeComunicacao { get; set; }

        public string Uri
        {
            get
            {
                var limite = LimiteEndPoint();

                if (UrlDeComunicacao == string.Empty)
                    return string.Empty;

                return UrlDeComunicacao.Substring(0, limite + 1);
            }
        }

        public string EndPoint
        {
            get
            {
                var limite = LimiteEndPoint();

                if (UrlDeComunicacao == string.Empty)
                    return string.Empty;

                // Gives "venda" for the same URL, or the whole string when it has no '/'.
                return UrlDeComunicacao.Substring(limite + 1);
            }
        }

        private int LimiteEndPoint()
        {
            if (UrlDeComunicacao == string.Empty)
                return 0;

            return UrlDeComunicacao.LastIndexOf("/");
        }
    }
}
