/*
 * Maps an XML reply onto objects through System.Xml.Serialization attributes: the root
 * CONSULTAR_CARTOES_RET holds a STATUS number and a CARTOES element, which holds repeated CARTAO
 * children. XmlSerializer walks the tree from the top down, and each XmlElement name must match
 * its tag exactly, case included. Tags with no matching property are skipped. Text is converted by
 * the property's type, so the int, double, bool and DateTime properties make deserialization throw
 * on text they cannot parse, while a missing element leaves that type's default value.
 */
namespace PDVNFCe.Nortadex.ConsultarCartoesRet
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    
    
    /// <summary>
    /// Each property maps one child tag of CARTAO. XmlRoot lets a lone CARTAO document be read
    /// straight into this class; inside CARTOES, the list attribute in Cartoes decides which tag is
    /// read.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "CARTAO")]

    public class Cartao
    {
        [XmlElement(ElementName = "CARTAO_ID")]
        public int CartaoId { get; set; }

        [XmlElement(ElementName = "CARTAO_LIB")]
        public string CartaoLib { get; set; }

        [XmlElement(ElementName = "CARTAO_NOME")]
        public string CartaoNome { get; set; }

        [XmlElement(ElementName = "CARTAO_SEXO")]
        public string CartaoSexo { get; set; }

        [XmlElement(ElementName = "TITULAR_ID")]
        public int TitularId { get; set; }

        [XmlElement(ElementName = "TITULAR_MATRICULA")]
        public int TitularMatricula { get; set; }

        [XmlElement(ElementName = "TITULAR_NOME")]
        public string TitularNome { get; set; }

        [XmlElement(ElementName = "TITULAR_CPF")]
        public string TitularCpf { get; set; }

        [XmlElement(ElementName = "TITULAR_RG")]
        public string TitularRg { get; set; }

        [XmlElement(ElementName = "TITULAR_LIB")]
        public string TitularLib { get; set; }

        /// <summary>
        /// XmlSerializer reads double with invariant culture, so the text must use a dot: "150.75"
        /// gives 150.75, while "150,75" makes deserialization fail. The same holds for every double
        /// field in this class.
        /// </summary>
        [XmlElement(ElementName = "TITULAR_LIMITEMES")]
        public double TitularLimiteMes { get; set; }

        [XmlElement(ElementName = "CARTAO_LIMITEMES")]
        public double CartaoLimiteMes { get; set; }

        [XmlElement(ElementName = "EMPRESA_ID")]
        public int EmpresaId { get; set; }

        [XmlElement(ElementName = "EMPRESA_LIB")]
        public string EmpresaLib { get; set; }

        [XmlElement(ElementName = "EMPRESA_NOME")]
        public string EmpresaNome { get; set; }

        [XmlElement(ElementName = "EMPRESA_OBS1")]
        public string EmpresaObs1 { get; set; }

        [XmlElement(ElementName = "EMPRESA_OBS2")]
        public string EmpresaObs2 { get; set; }

        [XmlElement(ElementName = "EMPRESA_OBS3")]
        public string EmpresaObs3 { get; set; }

        [XmlElement(ElementName = "TITULAR_OBS1")]
        public string TitularObs1 { get; set; }

        [XmlElement(ElementName = "TITULAR_OBS2")]
        public string TitularObs2 { get; set; }

        [XmlElement(ElementName = "CARTAO_IMPORTACAO")]
        public string CartaoImportacao { get; set; }

        [XmlElement(ElementName = "CARTAO_NUMERO")]
        public string CartaoNumero { get; set; }

        [XmlElement(ElementName = "CARTAO_DIGITO")]
        public string CartaoDigito { get; set; }

        [XmlElement(ElementName = "EMPRESA_BLOQATEPGTO")]
        public string EmpresaBloqatePgto { get; set; }

        [XmlElement(ElementName = "EMPRESA_TODOSSEG")]
        public string EmpresaTodosSeg { get; set; }

        [XmlElement(ElementName = "CARTAO_DETITULAR")]
        public string CartaoDeTitular { get; set; }

        [XmlElement(ElementName = "SALDO_DEVEDOR")]
        public double SaldoDevedor { get; set; }

        [XmlElement(ElementName = "SALDO_RESTANTE")]
        public double SaldoRestante { get; set; }

        [XmlElement(ElementName = "SALDO_PONTOS")]
        public double SaldoPontos { get; set; }

        /// <summary>
        /// The text must be true, false, 1 or 0, as xs:boolean allows, and any other text fails
        /// deserialization. The same applies to FIDELIDADE.
        /// </summary>
        [XmlElement(ElementName = "PROG_DESC")]
        public bool ProgDesc { get; set; }

        [XmlElement(ElementName = "STATUS_CARTAO")]
        public string StatusCartao { get; set; }

        [XmlElement(ElementName = "FIDELIDADE")]
        public bool Fidelidade { get; set; }

        [XmlElement(ElementName = "LOGRADOURO")]
        public string Logradouro { get; set; }

        /// <summary>
        /// NUMERO must hold integer text; an empty tag or any non-digit text fails the whole read,
        /// because int has no empty value.
        /// </summary>
        [XmlElement(ElementName = "NUMERO")]
        public int Numero { get; set; }

        [XmlElement(ElementName = "COMPLEMENTO")]
        public string Complemento { get; set; }

        [XmlElement(ElementName = "BAIRRO")]
        public string Bairro { get; set; }

        [XmlElement(ElementName = "CIDADE")]
        public string Cidade { get; set; }

        [XmlElement(ElementName = "ESTADO")]
        public string Estado { get; set; }

        [XmlElement(ElementName = "CEP")]
        public string Cep { get; set; }

        [XmlElement(ElementName = "TELEFONE1")]
        public string Telefone1 { get; set; }

        [XmlElement(ElementName = "TELEFONE2")]
        public string Telefone2 { get; set; }

        [XmlElement(ElementName = "CELULAR")]
        public string Celular { get; set; }

        [XmlElement(ElementName = "EMAIL")]
        public string Email { get; set; }

        [XmlElement(ElementName = "ORGAO_EMISSOR_RG")]
        public string OrgaoEmissorRg { get; set; }

        [XmlElement(ElementName = "ESTADO_EMISSOR_RG")]
        public string EstadoEmissorRg { get; set; }

        [XmlElement(ElementName = "SEXO")]
        public string Sexo { get; set; }

        [XmlElement(ElementName = "OBS_REFERENCIA")]
        public string ObsReferencia { get; set; }

        [XmlElement(ElementName = "MAE")]
        public string Mae { get; set; }

        [XmlElement(ElementName = "PAI")]
        public string Pai { get; set; }

        /// <summary>
        /// The text is read as xs:dateTime, in year-month-day order with an optional time, not as
        /// dd/MM/yyyy. An empty element fails the read, and so does DATA_ALTERACAO under the same
        /// rule.
        /// </summary>
        [XmlElement(ElementName = "DATA_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [XmlElement(ElementName = "DATA_ALTERACAO")]
        public DateTime DataAlteracao { get; set; }

        [XmlElement(ElementName = "CARTAO_PEC")]
        public string CartaoPec { get; set; }
    }
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "CARTOES")]
    public class Cartoes
    {
        /// <summary>
        /// XmlElement on the list puts each CARTAO directly under CARTOES with no extra wrapper
        /// tag. Every CARTAO child becomes one list item, in document order.
        /// </summary>
        [XmlElement(ElementName = "CARTAO")]
        public List<Cartao> ListaCartoes { get; set; }
    }
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "CONSULTAR_CARTOES_RET")]
    public class ConsultarCartoesRet
    {
        /// <summary>
        /// Read as an int, so blank or non-numeric STATUS text fails the whole read, like the other
        /// value-type fields.
        /// </summary>
        [XmlElement(ElementName = "STATUS")]
        public int Status { get; set; }

        [XmlElement(ElementName = "CARTOES")]
        public Cartoes Cartoes { get; set; }
    }
}
