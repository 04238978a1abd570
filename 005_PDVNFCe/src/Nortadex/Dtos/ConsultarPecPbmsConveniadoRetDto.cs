/*
 * Plain property bags that mirror the CONSULTAR_PEC_PBMS_CONVENIADO_RET response without XML
 * attributes. The first three are filled by the ToDto methods of the response classes, while the
 * conveniado, integration and option DTOs hold the deeper nested values.
 */
using System.Collections.Generic;

namespace PDVNFCe.Nortadex.Dtos
{
    public class ConsultarPecPbmsConveniadoRetDto
    {
        public int Status { get; set; }
        public string Cartao { get; set; }
        public PecPbmsDto PecPbms { get; set; }
    }

    public class PecPbmsDto
    {
        /// <summary>
        /// This can be null when the response had no PEC_PBMS entries; see
        /// ConsultarPecPbmsConveniadoRet.ToDto.
        /// </summary>
        public List<PecPbmDto> PecPbm { get; set; }
    }

    public class PecPbmDto
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public int AbrangenciaId { get; set; }
        public string AbrangenciaDescricao { get; set; }
        public int TipoDescontoId { get; set; }
        public string TipoDescontoDescricao { get; set; }
        public PecPbmConveniadoDto PecPbmConveniado { get; set; }
    }

    public class PecPbmConveniadoDto
    {
        /// <summary>
        /// The date is kept as text; nothing here parses it or checks its format.
        /// </summary>
        public string DtInsercao { get; set; }
        public PecPbmIntegracaoDto PecPbmIntegracao { get; set; }
        public PecPbmOpcaoDto PecPbmOpcao { get; set; }
    }

    public class PecPbmIntegracaoDto
    {
        public string CampoPesquisa { get; set; }
        public string Conteudo { get; set; }
    }

    public class PecPbmOpcaoDto
    {
        public string TipoOpcao { get; set; }
        public int OpcaoId { get; set; }
        public string OpcaoDescricao { get; set; }
        public string OpcaoInformacaoAdicional { get; set; }
    }
}
