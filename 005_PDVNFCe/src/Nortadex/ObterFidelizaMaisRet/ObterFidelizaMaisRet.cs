/*
 * Maps the OBTER_FIDELIZA_MAIS_RET response (a message, status, card, the EXISTE_ACAO_FIDELIZA
 * text and a URL) for XmlSerializer, and copies those five values field by field to and from
 * ObterFidelizaMaisRetDto.
 */
using PDVNFCe.Nortadex.Dtos;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PDVNFCe.Nortadex.ObterFidelizaMaisRet
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "OBTER_FIDELIZA_MAIS_RET")]
    public class ObterFidelizaMaisRet
    {
        [XmlElement(ElementName = "MSG")]
        public string Msg { get; set; }

        /// <summary>
        /// A missing STATUS element leaves 0; a non-integer value makes deserialization fail.
        /// </summary>
        [XmlElement(ElementName = "STATUS")]
        public int Status { get; set; }

        [XmlElement(ElementName = "CARTAO")]
        public string Cartao { get; set; }

        /// <summary>
        /// This is kept as the raw text from the response; nothing here turns it into a bool.
        /// </summary>
        [XmlElement(ElementName = "EXISTE_ACAO_FIDELIZA")]
        public string ExisteAcaoFideliza { get; set; }

        [XmlElement(ElementName = "URL_FIDELIZA")]
        public string UrlFideliza { get; set; }



        public ObterFidelizaMaisRetDto ToDto()
        {
            return new ObterFidelizaMaisRetDto 
            { 
                Msg = Msg, 
                Status = Status, 
                Cartao = Cartao, 
                ExisteAcaoFideliza = ExisteAcaoFideliza, 
                UrlFideliza = UrlFideliza 
            };
        }

        /// <summary>
        /// This method is static, unlike the instance FromDto of ConsultarPecPbmsConveniadoRet. dto
        /// must not be null.
        /// </summary>
        public static ObterFidelizaMaisRet FromDto(ObterFidelizaMaisRetDto dto)
        {
            return new ObterFidelizaMaisRet
            {
                Msg = dto.Msg,
                Status = dto.Status,
                Cartao = dto.Cartao,
                ExisteAcaoFideliza = dto.ExisteAcaoFideliza,
                UrlFideliza = dto.UrlFideliza
            };
        }
    }

}
