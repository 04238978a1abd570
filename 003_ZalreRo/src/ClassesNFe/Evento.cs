using System.Collections.Generic;
using ZalreRo.Objetos;

namespace ZalreRo.ClassesNFe
{
    /// <summary>
    /// Event on a note (cancellation, 110111).
    /// </summary>
    public class Evento
    {
        // The event's version (versao of envEvento and evento) is the one set as verEvento.
        public string versao { get { return verEvento; } }
        /// <summary>
        /// Id is declared but no method shown here reads it.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// NFeCancelamento casts this to int to pick the SEFAZ address, so it must fit in an int.
        /// </summary>
        public long cOrgao { get; set; }
        public enumTipoAmbiente tpAmb { get; set; }
        public string CNPJ { get; set; }
        public string chNFe { get; set; }
        public string dhEvento { get; set; }
        public enumTpEventos tpEvento { get; set; }
        public int nSeqEvento { get; set; }
        /// <summary>
        /// This value is also read back through versao, so setting it sets both.
        /// </summary>
        public string verEvento { get; set; }
        public string descEvento { get; set; }
        public string nProt { get; set; }
        public string xJust { get; set; }
    }

    /// <summary>
    /// Batch of events sent together (envEvento).
    /// </summary>
    public class DadosenvEvento
    {
        /// <summary>
        /// The batch version is set on its own here. Each Evento takes its version from verEvento.
        /// </summary>
        public string versao { get; set; }
        public string idLote { get; set; }
        /// <summary>
        /// The list starts empty. NFeCancelamento reads eventos[0], so calling it with no event
        /// throws.
        /// </summary>
        public List<Evento> eventos { get; set; } = new List<Evento>();
    }

    /// <summary>
    /// LerRetEvento fills this. Tags missing from the answer come back as empty strings or 0.
    /// </summary>
    public class retEvento
    {
        public int tpAmb { get; set; }
        public string verAplic { get; set; }
        public long cOrgao { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        /// <summary>
        /// This is never null. LerRetEvento fills it from the infEvento element, or from the root
        /// of the answer when there is none.
        /// </summary>
        public infEvento infEvento { get; set; } = new infEvento();
    }

    public class infEvento
    {
        public int tpAmb { get; set; }
        public string verAplic { get; set; }
        public long cOrgao { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chNFe { get; set; }
        public string tpEvento { get; set; }
        public string xEvento { get; set; }
        public string dhRegEvento { get; set; }
        public string nProt { get; set; }
        public string xmlCanc { get; set; }
    }

    /// <summary>
    /// Request to void a range of note numbers (inutilização).
    /// </summary>
    public class pedInut
    {
        public string versao { get; set; }
        public enumTipoAmbiente tpAmb { get; set; }
        public int cUF { get; set; }
        public string ano { get; set; }
        public string CNPJ { get; set; }
        public enumMod mod { get; set; }
        public int serie { get; set; }
        /// <summary>
        /// In the layout, nNFIni to nNFFin is the range of numbers voided in this series, with
        /// nNFIni not above nNFFin.
        /// </summary>
        public int nNFIni { get; set; }
        public int nNFFin { get; set; }
        public string xJust { get; set; }
        public int tpEmis { get; set; }
        public int filial { get; set; }
        public int tipoemissor { get; set; }
        public string chave { get; set; }
    }

    /// <summary>
    /// LerRetInut fills cUF, cStat, xMotivo, dhRecbto and nProt from infInut, or from the root when
    /// there is none.
    /// </summary>
    public class retInutNFe
    {
        public int cUF { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chNFe { get; set; }
        public string dhRecbto { get; set; }
        public string nProt { get; set; }
        public string xmlInut { get; set; }
    }
}
