/*
 * Maps the CONSULTAR_PEC_PBMS_CONVENIADO_RET response (a status, a card and a PEC_PBMS block of
 * PEC_PBM entries) onto classes that XmlSerializer fills, and converts them to and from the plain
 * DTOs in PDVNFCe.Nortadex.Dtos. ToDto walks down from the root, turning each PecPbm into a
 * PecPbmDto and leaving nested nulls as nulls. FromDto does the reverse, building new objects
 * rather than changing the one it is called on.
 */
using PDVNFCe.Nortadex.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PDVNFCe.Nortadex.ConsultarPecPbmsConveniadoRet
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "CONSULTAR_PEC_PBMS_CONVENIADO_RET")]
    public class ConsultarPecPbmsConveniadoRet
    {
        /// <summary>
        /// A missing STATUS element leaves the default 0; text that is not an integer makes
        /// deserialization fail.
        /// </summary>
        [XmlElement(ElementName = "STATUS")]
        public int Status { get; set; }

        [XmlElement(ElementName = "CARTAO")]
        public string Cartao { get; set; }

        [XmlElement(ElementName = "PEC_PBMS")]
        public PecPmbs PecPbms { get; set; }


        public ConsultarPecPbmsConveniadoRetDto ToDto()
        {
            var dto = new ConsultarPecPbmsConveniadoRetDto { Status = Status, Cartao = Cartao, };
            // The wrapper is always created, even when PecPbms or its list is null; in that case
            // dto.PecPbms.PecPbm is null, not an empty list. A response with two PEC_PBM entries
            // gives a list of two PecPbmDto.
            dto.PecPbms = new PecPbmsDto 
            { 
                PecPbm = PecPbms?.PecPbm?.Select(p => p.ToDto())?.ToList() // Converte lista para DTO
            };
            return dto;
        }

        /// <summary>
        /// This method reads nothing from the instance it is called on. dto must not be null,
        /// because dto.Status is read without a check.
        /// </summary>
        public ConsultarPecPbmsConveniadoRet FromDto(ConsultarPecPbmsConveniadoRetDto dto)
        {
            var convert = new ConsultarPecPbmsConveniadoRet
                            { 
                                Status = dto.Status, 
                                Cartao = dto.Cartao,
                            };
            // As in ToDto, PecPbms is always set, and it holds a null list when the DTO had none.
            convert.PecPbms = new PecPmbs
            { 
                PecPbm = dto.PecPbms?.PecPbm?.Select(p => new PecPbm().FromDto(p))?.ToList() 
            };

            return convert;
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "PEC_PBMS")]
    public class PecPmbs
    {
        /// <summary>
        /// XmlElement on the list, with no XmlArray, makes each PEC_PBM child of PEC_PBMS one list
        /// item, without an extra wrapping element.
        /// </summary>
        [XmlElement(ElementName = "PEC_PBM")]
        public List<PecPbm> PecPbm { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "PEC_PBM")]
    public class PecPbm
    {
        [XmlElement(ElementName = "ID")]
        public int Id { get; set; }

        [XmlElement(ElementName = "DESCRICAO")]
        public string Descricao { get; set; }

        [XmlElement(ElementName = "ABRANGENCIA_ID")]
        public int AbrangenciaId { get; set; }

        [XmlElement(ElementName = "ABRANGENCIA_DESCRICAO")]
        public string AbrangenciaDescricao { get; set; }

        [XmlElement(ElementName = "TIPO_DESCONTO_ID")]
        public int TipoDescontoId { get; set; }

        [XmlElement(ElementName = "TIPO_DESCONTO_DESCRICAO")]
        public string TipoDescontoDescricao { get; set; }

        [XmlElement(ElementName = "PEC_PBM_CONVENIADO")]
        public PecPbmConveniado PecPbmConveniado { get; set; }

        /// <summary>
        /// PecPbmConveniado is converted only when present; otherwise the DTO field is null.
        /// </summary>
        public PecPbmDto ToDto()
        {
            return new PecPbmDto 
            {
                Id = Id, 
                Descricao = Descricao, 
                AbrangenciaId = AbrangenciaId, 
                AbrangenciaDescricao = AbrangenciaDescricao, 
                TipoDescontoId = TipoDescontoId, 
                TipoDescontoDescricao = TipoDescontoDescricao,
                PecPbmConveniado = PecPbmConveniado?.ToDto()
            };
        }

        public PecPbm FromDto(PecPbmDto dto)
        {
            return new PecPbm
            {
                Id = dto.Id,
                Descricao = dto.Descricao,
                AbrangenciaId = dto.AbrangenciaId,
                AbrangenciaDescricao = dto.AbrangenciaDescricao,
                TipoDescontoId = dto.TipoDescontoId,
                TipoDescontoDescricao = dto.TipoDescontoDescricao,
                PecPbmConveniado = PecPbmConveniado.FromDto(dto.PecPbmConveniado)
            };
        }
    }
}
