using System.Collections.Generic;
using ZalreRo.Objetos;

namespace ZalreRo.ClassesNFe
{
    /// <summary>
    /// Answer to a note sent (retEnviNFe), with its protocol.
    /// </summary>
    public class retEnviNFe
    {
        /// <summary>
        /// Strings start empty, so reading cStat or xMotivo never meets null.
        /// </summary>
        public int tpAmb { get; set; }
        public string verAplic { get; set; } = string.Empty;
        public string cStat { get; set; } = string.Empty;
        public string xMotivo { get; set; } = string.Empty;
        public int cUF { get; set; }
        public string dhRecbto { get; set; } = string.Empty;
        /// <summary>
        /// This is never null. Without infProt in the answer, LerRetEnviNFe leaves chNFe and nProt
        /// empty.
        /// </summary>
        public infProt infProt { get; set; } = new infProt();
    }

    public class infProt
    {
        public int tpAmb { get; set; }
        public string chNFe { get; set; } = string.Empty;
        public string dhRecbto { get; set; } = string.Empty;
        public string nProt { get; set; } = string.Empty;
        public string digVal { get; set; } = string.Empty;
        public string cStat { get; set; } = string.Empty;
        public string xMotivo { get; set; } = string.Empty;
        public string xmlNFe { get; set; } = string.Empty;
        public string JsonNFCe { get; set; } = string.Empty;
        public string UrlDanfe { get; set; } = string.Empty;
    }

    /// <summary>
    /// Authorised note with its protocol (procNFe).
    /// </summary>
    public class nfeProc
    {
    }

    /// <summary>
    /// tpAmb and cUF are ints here, matching what clsWebServices.Url takes.
    /// </summary>
    public class consStatServ
    {
        public int tpAmb { get; set; }
        public int cUF { get; set; }
        public string versao { get; set; }
    }

    public class retConsStatServ
    {
        public string cStat { get; set; } = string.Empty;
        public string xMotivo { get; set; } = string.Empty;
    }

    public class consNFe
    {
        public enumTipoAmbiente tpAmb { get; set; }
        public string xServ { get; set; }
        public string chNFe { get; set; }
        public int cUF { get; set; }
        public enumMod mod { get; set; }
        public int tpEmis { get; set; }
        public string versao { get; set; }
    }

    public class retConsNFe
    {
        public string cStat { get; set; } = string.Empty;
        /// <summary>
        /// NFeConsultaNFe fills this from the consult answer through LerRetEnviNFe.
        /// </summary>
        public retEnviNFe protNFe { get; set; } = new retEnviNFe();
        /// <summary>
        /// This is the unwrapped answer XML as received, not rebuilt from the fields.
        /// </summary>
        public string xmlRet { get; set; } = string.Empty;
    }

    /// <summary>
    /// Answer of the MID-e emitter.
    /// </summary>
    public class RetornoWS
    {
        /// <summary>
        /// Every field comes from clsServicos.Texto, so a missing tag gives an empty string.
        /// </summary>
        public string chNFe { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string nProt { get; set; }
        public string dhRetorno { get; set; }
        public string XmlCompactado { get; set; }
        public string xUrlDanfe { get; set; }
    }
}
