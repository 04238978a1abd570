using System.ComponentModel;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Discount origin codes; Description holds each value as text.
    /// </summary>
    public enum enumTipoOrigemDescontoNortadex
    {
        //Automático (venda sem associado)
        [Description("1")]
        TipoDescontoAutomatico = 1,

        //Promoção
        [Description("2")]
        TipoDescontoPromocao = 2,

        //PBM
        [Description("3")]
        TipoDescontoPbmORFarmaPopular = 3,

        //consideram, recebimento de "troca por ponto"
        [Description("4")]
        TipoDescontoManualBalconistaInformouNoSistema = 4,

        //sem desconto
        [Description("5")]
        TipoDescontoSemDesconto = 5
    }
}
