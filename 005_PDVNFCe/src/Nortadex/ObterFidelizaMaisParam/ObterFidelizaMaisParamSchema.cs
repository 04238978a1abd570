/*
 * XML-mapped request for the OBTER_FIDELIZA_MAIS_PARAM element, sending the CREDENCIADO block with
 * CODACESSO and SENHA together with the OPERADOR and CARTAO values; the attributes bind each
 * Pascal-case property to its upper-case element name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PDVNFCe.Nortadex.ObterFidelizaMaisParam
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "OBTER_FIDELIZA_MAIS_PARAM")]
    public class ObterFidelizaMaisParam
    {
        public ObterFidelizaMaisParam() 
        {
            // Only the credentials object is created here; Operador and Cartao stay null until
            // they are set.
            Credenciado = new Credenciado();
        }


        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CREDENCIADO")]
        public Credenciado Credenciado { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OPERADOR")]
        public string Operador { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CARTAO")]
        public string Cartao { get; set; }
    }

    /// <summary>
    /// This class has no constructor, so both strings start null, and XmlSerializer omits any
    /// element whose string is null.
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
