/*
 * Flat holder of seven display strings for one PecPbm entry, named after fields of PecPbmDto and
 * its nested conveniado, integration and option DTOs.
 */
namespace PDVNFCe.Nortadex.ViewModel
{
    public class PecPbmViewModel
    {
        public string Descricao { get; set; }
        public string AbrangenciaDescricao { get; set; }
        public string TipoDescontoDescricao { get; set; }
        public string DtInsercao { get; set; }
        public string CampoPesquisa { get; set; }
        public string Conteudo { get; set; }
        public string OpcaoInformacaoAdicional { get; set; }
    }
}
