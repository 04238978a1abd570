using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Agreement sale sources 0 to 3; each Description starts with its own value, and 0 is the
    /// internal one.
    /// </summary>
    public enum enumTipoVendaConvenioApi
    {
        [Description("0 - Interno")]
        convenioInterno=0,
        [Description("1 - API Fidelize")]
        fidelize=1,
        [Description("2 - API Profarma")]
        apiProfarma=2,
        [Description("3 - API CresceVendas")]
        apiCresceVendas = 3

    }
}
