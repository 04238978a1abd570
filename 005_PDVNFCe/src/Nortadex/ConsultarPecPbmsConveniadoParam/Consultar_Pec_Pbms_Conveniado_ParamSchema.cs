/*
 * XML-mapped request for the CONSULTAR_PEC_PBMS_CONVENIADO_PARAM element, carrying a CREDENCIADO
 * child with CODACESSO and SENHA and a CARTAO element; the attributes bind each Pascal-case
 * property to its upper-case element name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PDVNFCe.Nortadex.ConsultarPecPbmsConveniadoParam
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "CONSULTAR_PEC_PBMS_CONVENIADO_PARAM")]
    public class ConsultarPecPbmsConveniadoParam
    {
        public ConsultarPecPbmsConveniadoParam() 
        {
            // Only the credentials object is created here; Cartao stays null until it is set.
            Credenciado = new Credenciado();
        }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CREDENCIADO")]
        public Credenciado Credenciado { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CARTAO")]
        public string Cartao { get; set; }
    }

    /// <summary>
    /// This class has no constructor, so CodAcesso and Senha start null, and XmlSerializer leaves
    /// out any element whose string value is null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Credenciado
    {

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CODACESSO")]
        public string CodAcesso { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "SENHA")]
        public string Senha { get; set; }
    }

}
