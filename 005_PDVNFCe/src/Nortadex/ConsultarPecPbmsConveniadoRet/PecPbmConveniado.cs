/*
 * Maps the PEC_PBM_CONVENIADO XML element and its PEC_PBM_INTEGRACAO and PEC_PBM_OPCAO children
 * onto classes, and copies them to and from the matching types in PDVNFCe.Nortadex.Dtos. The
 * DT_INSERCAO value is held as DtInsercaoDateTime and reaches XML and DTOs only as DtInsercao
 * text, which is converted through the ToDate and FormatarData helpers. ToDto and FromDto copy
 * field by field and pass a null nested child through as null, so either child may be absent.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Nortadex.Dtos;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace PDVNFCe.Nortadex.ConsultarPecPbmsConveniadoRet
{
    
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "PEC_PBM_CONVENIADO")]
    public class PecPbmConveniado
    {
        /// <summary>
        /// This is a text property over DtInsercaoDateTime. The setter parses the incoming text
        /// with ToDate and keeps only the DateTime. The getter rebuilds the text with the
        /// dd/MM/yyyy pattern, so what is read back comes from that round trip, not from the
        /// original text.
        /// </summary>
        [XmlElement(ElementName = "DT_INSERCAO")]
        public string DtInsercao
        {
            get
            {
                return DtInsercaoDateTime.ToDate().ToString().FormatarData("dd/MM/yyyy");
            }
            set
            {
                DtInsercaoDateTime = value.ToDate();
            }
        }

        /// <summary>
        /// Excluded from XML so the value appears only once, as DT_INSERCAO; setting it directly
        /// changes what DtInsercao returns.
        /// </summary>
        [XmlIgnore]
        public DateTime DtInsercaoDateTime { get; set; }

        [XmlElement(ElementName = "PEC_PBM_INTEGRACAO")]
        public PecPbmIntegracao PecPbmIntegracao { get; set; }

        [XmlElement(ElementName = "PEC_PBM_OPCAO")]
        public PecPbmOpcao PecPbmOpcao { get; set; }

        /// <summary>
        /// The ?. operator keeps a missing child as null in the DTO instead of throwing.
        /// </summary>
        public PecPbmConveniadoDto ToDto()
        {
            return new PecPbmConveniadoDto()
            {
                DtInsercao = DtInsercao,
                PecPbmIntegracao = this.PecPbmIntegracao?.ToDto(),
                PecPbmOpcao = this.PecPbmOpcao?.ToDto()
            };
        }

        /// <summary>
        /// Ignores the current instance and returns a new object, so callers write new
        /// PecPbmConveniado().FromDto(dto). The dto must not be null, because its properties are
        /// read without a check.
        /// </summary>
        public PecPbmConveniado FromDto(PecPbmConveniadoDto dto)
        {
            return new PecPbmConveniado()
            {
                DtInsercao = dto.DtInsercao,
                PecPbmIntegracao = dto.PecPbmIntegracao != null ? new PecPbmIntegracao().FromDto(dto.PecPbmIntegracao) : null,
                PecPbmOpcao = dto.PecPbmOpcao != null ? new PecPbmOpcao().FromDto(dto.PecPbmOpcao) : null
            };
        }
    }
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "PEC_PBM_INTEGRACAO")]
    public class PecPbmIntegracao
    {
        [XmlElement(ElementName = "CAMPO_PESQUISA")]
        public string CampoPesquisa { get; set; }

        [XmlElement(ElementName = "CONTEUDO")]
        public string Conteudo { get; set; }

        public PecPbmIntegracaoDto ToDto()
        {
            return new PecPbmIntegracaoDto()
            {
                CampoPesquisa = this.CampoPesquisa,
                Conteudo = this.Conteudo
            };
        }
        
        /// <summary>
        /// Same pattern as the other FromDto methods: a new object is copied from dto, which must
        /// not be null.
        /// </summary>
        public PecPbmIntegracao FromDto(PecPbmIntegracaoDto dto)
        {
            return new PecPbmIntegracao()
            {
                CampoPesquisa = dto.CampoPesquisa,
                Conteudo = dto.Conteudo
            };
        }
    }
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "PEC_PBM_OPCAO")]
    public class PecPbmOpcao
    {
        [XmlElement(ElementName = "TIPO_OPCAO")]
        public string TipoOpcao { get; set; }

        [XmlElement(ElementName = "OPCAO_ID")]
        public int OpcaoId { get; set; }

        [XmlElement(ElementName = "OPCAO_DESCRICAO")]
        public string OpcaoDescricao { get; set; }

        [XmlElement(ElementName = "OPCAO_INFORMACAO_ADICIONAL")]
        public string OpcaoInformacaoAdicional { get; set; }

        public PecPbmOpcaoDto ToDto()
        {
            return new PecPbmOpcaoDto()
            {
                TipoOpcao = this.TipoOpcao,
                OpcaoId = this.OpcaoId,
                OpcaoDescricao = this.OpcaoDescricao,
                OpcaoInformacaoAdicional = this.OpcaoInformacaoAdicional
            };
        }
        public PecPbmOpcao FromDto(PecPbmOpcaoDto dto)
        {
            return new PecPbmOpcao()
            {
                TipoOpcao = dto.TipoOpcao,
                OpcaoId = dto.OpcaoId,
                OpcaoDescricao = dto.OpcaoDescricao,
                OpcaoInformacaoAdicional = dto.OpcaoInformacaoAdicional
            };
        }
    }
}
