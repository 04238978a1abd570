using System;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Classe Mapeada da tabela EST_ORC_PAG_CARTAO
    /// </summary>
    [Serializable()]
    public class EST_ORC_PAG_CARTAO
    {

        /// <summary>
        /// Campo CD_EMP da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private int _CD_EMP = 0;
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private int _CD_FILIAL = 0;
        /// <summary>
        /// Campo CD_ORC_PAG da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private long _CD_ORC_PAG = 0;
        /// <summary>
        /// Campo CD_ORC da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private long _CD_ORC = 0;
        /// <summary>
        /// Campo CD_ORC_TELE da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private long _CD_ORC_TELE = 0;
        /// <summary>
        /// Campo VLR_PAG da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private double _VLR_PAG = 0;
        /// <summary>
        /// Campo DS_TIPO_PGTO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private string _DS_TIPO_PGTO = string.Empty;
        /// <summary>
        /// Campo AVISTA da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private int _AVISTA = 0;
        /// <summary>
        /// Campo NR_CARTAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private string _NR_CARTAO = string.Empty;
        /// <summary>
        /// Campo CD_SEGURANCA da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private string _CD_SEGURANCA = string.Empty;
        /// <summary>
        /// Campo VALIDADE da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private string _VALIDADE = string.Empty;
        /// <summary>
        /// Campo NR_AUTORIZACAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private string _NR_AUTORIZACAO = string.Empty;
        /// <summary>
        /// Campo DS_TIPO_CARTAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private string _DS_TIPO_CARTAO = string.Empty;
        /// <summary>
        /// Campo CPF da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private string _CPF = string.Empty;
        /// <summary>
        /// Campo CRYPTO_GESTAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        private int _CRYPTO_GESTAO = 1;

        /// <summary>
        /// Campo da Chave primária
        /// </summary>	
        public static string _FieldID = "CD_ORC_PAG";

        /// <summary>
        /// Campo da chave primária
        /// </summary>
        public static string FieldID
        {
            // The static key name is shared by every instance.
            get { return _FieldID; }
            // Setting this changes the key name for every caller, and the new name is not checked
            // against the properties.
            set { _FieldID = value; }
        }


        /// <summary>
        /// Construtor da Classe
        /// </summary>	
        public EST_ORC_PAG_CARTAO()
        {
        }

        /// <summary>
        /// Campo CD_EMP da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_EMP deve ser informado")]
        public int CD_EMP
        {
            get { return _CD_EMP; }
            set
            {
                // Only setters validate. The field initializers above (0, string.Empty,
                // CRYPTO_GESTAO = 1) are never checked, so a new instance holds empty strings in
                // properties marked Required.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_EMP" });
                _CD_EMP = value;
            }
        }
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_FILIAL deve ser informado")]
        public int CD_FILIAL
        {
            get { return _CD_FILIAL; }
            set
            {
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_FILIAL" });
                _CD_FILIAL = value;
            }
        }
        /// <summary>
        /// Campo CD_ORC_PAG da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo _CD_ORC_PAG deve ser informado")]
        [System.ComponentModel.DataAnnotations.Key]
        public long CD_ORC_PAG
        {
            get { return _CD_ORC_PAG; }
            set
            {
                // Any long passes, including 0, because Required cannot reject a value type.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_ORC_PAG" });
                _CD_ORC_PAG = value;
            }
        }
        /// <summary>
        /// Campo CD_ORC da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_ORC deve ser informado")]
        public long CD_ORC
        {
            get { return _CD_ORC; }
            set
            {
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_ORC" });
                _CD_ORC = value;
            }
        }
        /// <summary>
        /// Campo CD_ORC_TELE da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_ORC_TELE deve ser informado")]
        public long CD_ORC_TELE
        {
            get { return _CD_ORC_TELE; }
            set
            {
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_ORC_TELE" });
                // Required never fails on a long, so 0 is accepted here like any other value.
                _CD_ORC_TELE = value;
            }
        }
        /// <summary>
        /// Campo VLR_PAG da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo VLR_PAG deve ser informado")]
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double VLR_PAG
        {
            get { return _VLR_PAG; }
            set
            {
                // Any double is accepted, including 0, negative numbers and NaN. The Currency
                // DataType only affects display and always validates.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "VLR_PAG" });
                _VLR_PAG = value;
            }
        }
        /// <summary>
        /// Campo DS_TIPO_PGTO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo DS_TIPO_PGTO deve ser informado")]
        [System.ComponentModel.DataAnnotations.StringLength(30, ErrorMessage = "DS_TIPO_PGTO não pode conter mais que 30 caracteres.")]
        public string DS_TIPO_PGTO
        {
            get { return _DS_TIPO_PGTO; }
            set
            {
                // Null, empty or whitespace-only values fail Required. More than 30 characters
                // fails StringLength, so 30 characters pass and 31 throw.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "DS_TIPO_PGTO" });
                _DS_TIPO_PGTO = value;
            }
        }
        /// <summary>
        /// Campo AVISTA da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo AVISTA deve ser informado")]
        public int AVISTA
        {
            get { return _AVISTA; }
            set
            {
                // Any int is accepted, because the attribute cannot limit the range of a value
                // type.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "AVISTA" });
                _AVISTA = value;
            }
        }
        /// <summary>
        /// Campo NR_CARTAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo NR_CARTAO deve ser informado")]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "NR_CARTAO não pode conter mais que 100 caracteres.")]
        public string NR_CARTAO
        {
            get { return _NR_CARTAO; }
            set
            {
                // Null and blank values fail Required, and StringLength rejects anything over 100
                // characters. The property starts as string.Empty, which was never validated.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "NR_CARTAO" });
                _NR_CARTAO = value;
            }
        }
        /// <summary>
        /// Campo CD_SEGURANCA da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CD_SEGURANCA deve ser informado")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage = "CD_SEGURANCA não pode conter mais que 10 caracteres.")]
        public string CD_SEGURANCA
        {
            get { return _CD_SEGURANCA; }
            set
            {
                // A value must be non-blank and at most 10 characters long. For example, "123"
                // passes, while an empty string throws ValidationException and keeps the old
                // value.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CD_SEGURANCA" });
                _CD_SEGURANCA = value;
            }
        }
        /// <summary>
        /// Campo VALIDADE da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo VALIDADE deve ser informado")]
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage = "VALIDADE não pode conter mais que 10 caracteres.")]
        public string VALIDADE
        {
            get { return _VALIDADE; }
            set
            {
                // A value must be non-blank and no longer than 10 characters, so "12/2030" (7
                // characters) passes. The format of the text is not checked.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "VALIDADE" });
                _VALIDADE = value;
            }
        }
        /// <summary>
        /// Campo NR_AUTORIZACAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage = "NR_AUTORIZACAO não pode conter mais que 20 caracteres.")]
        public string NR_AUTORIZACAO
        {
            get { return _NR_AUTORIZACAO; }
            set
            {
                // Without Required, null passes here, because StringLength accepts null. Empty
                // strings also pass, and only values over 20 characters throw.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "NR_AUTORIZACAO" });
                _NR_AUTORIZACAO = value;
            }
        }
        /// <summary>
        /// Campo DS_TIPO_CARTAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage = "DS_TIPO_CARTAO não pode conter mais que 10 caracteres.")]
        public string DS_TIPO_CARTAO
        {
            get { return _DS_TIPO_CARTAO; }
            set
            {
                // Null and empty strings are accepted. Only values longer than 10 characters are
                // rejected.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "DS_TIPO_CARTAO" });
                _DS_TIPO_CARTAO = value;
            }
        }
        /// <summary>
        /// Campo CPF da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.StringLength(14, ErrorMessage = "CPF não pode conter mais que 14 caracteres.")]
        public string CPF
        {
            get { return _CPF; }
            set
            {
                // Only the length is checked, up to 14 characters. Null and empty strings pass,
                // and the content or format of the value is not validated.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CPF" });
                _CPF = value;
            }
        }
        /// <summary>
        /// Campo CRYPTO_GESTAO da tabela EST_ORC_PAG_CARTAO
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo CRYPTO_GESTAO deve ser informado")]
        public int CRYPTO_GESTAO
        {
            get { return _CRYPTO_GESTAO; }
            set
            {
                // Any int passes, and a new instance starts at 1 from its initializer, not at 0.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "CRYPTO_GESTAO" });
                _CRYPTO_GESTAO = value;
            }
        }

    }
}
