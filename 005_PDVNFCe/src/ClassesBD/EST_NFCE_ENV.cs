using System;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Classe Mapeada da tabela EST_NFCE_ENV
    /// </summary>
    [Serializable()]
    public class EST_NFCE_ENV
    {

        /// <summary>
        /// Campo CD_EMP da tabela EST_NFCE_ENV
        /// </summary>	
        private int _cd_emp;
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_NFCE_ENV
        /// </summary>	
        private int _cd_filial;
        /// <summary>
        /// Campo CD_NF da tabela EST_NFCE_ENV
        /// </summary>	
        private long _cd_nf;
        /// <summary>
        /// Campo CHV_NFCE da tabela EST_NFCE_ENV
        /// </summary>	
        private string _chv_nfce;
        /// <summary>
        /// Campo AUT_NFCE da tabela EST_NFCE_ENV
        /// </summary>	
        private string _aut_nfce;
        /// <summary>
        /// Campo STS_PEND da tabela EST_NFCE_ENV
        /// </summary>	
        private int _sts_pend;
        /// <summary>
        /// Campo XML_NFCE da tabela EST_NFCE_ENV
        /// </summary>	
        private string _xml_nfce;
        /// <summary>
        /// Campo DS_MOTIVO da tabela EST_NFCE_ENV
        /// </summary>	
        private string _ds_motivo;
        /// <summary>
        /// Campo FLAG_CONSOLIDADO da tabela EST_NFCE_ENV
        /// </summary>	
        private int _flag_consolidado;
        /// <summary>
        /// Campo DT_CAD da tabela EST_NFCE_ENV
        /// </summary>	
        private DateTime _dt_cad;
        /// <summary>
        /// Campo CD_NF_SERIE da tabela EST_NFCE_ENV
        /// </summary>	
        private string _cd_nf_serie;

        /// <summary>
        /// Campo da Chave primária
        /// </summary>	
        public static string _FieldID = "cd_nf";


        /// <summary>
        /// Construtor da Classe
        /// </summary>	
        public EST_NFCE_ENV()
        {
        }

        /// <summary>
        /// Campo CD_EMP da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // Validation runs only when a value is set. A new instance holds defaults (0,
                // null, DateTime.MinValue) that were never checked, including null in the Required
                // string properties.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                // Any int passes, because Required cannot fail on a value type. A failed check
                // would throw before the field is assigned.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }
        /// <summary>
        /// Campo CD_NF da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public long cd_nf
        {
            get { return _cd_nf; }
            set
            {
                // Zero and negative numbers pass for this key column, because Required only
                // rejects null and a boxed long is never null.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_nf" });
                _cd_nf = value;
            }
        }
        /// <summary>
        /// Campo CD_NF_SERIE da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public string cd_nf_serie
        {
            get { return _cd_nf_serie; }
            set
            {
                // This is the only string among the key properties. Null, empty or whitespace-only
                // values throw ValidationException and leave the previous series in place.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_nf_serie" });
                _cd_nf_serie = value;
            }
        }
        /// <summary>
        /// Campo CHV_NFCE da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo chave da nfce deve ser informado")]
        public string chv_nfce
        {
            get { return _chv_nfce; }
            set
            {
                // Null, empty and whitespace-only values are rejected. There is no length limit on
                // the key text.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "chv_nfce" });
                _chv_nfce = value;
            }
        }
        /// <summary>
        /// Campo AUT_NFCE da tabela EST_NFCE_ENV
        /// </summary>	
        public string aut_nfce
        {
            get { return _aut_nfce; }
            set
            {
                // There are no attributes on this property, so every value, including null and
                // empty, is stored without error.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "aut_nfce" });
                _aut_nfce = value;
            }
        }
        /// <summary>
        /// Campo STS_PEND da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo status pendente deve ser informado")]
        public int sts_pend
        {
            get { return _sts_pend; }
            set
            {
                // Any int is accepted. The attribute can never reject a value type.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "sts_pend" });
                _sts_pend = value;
            }
        }
        /// <summary>
        /// Campo XML_NFCE da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo xml nfce deve ser informado")]
        public string xml_nfce
        {
            get { return _xml_nfce; }
            set
            {
                // A blank document is rejected, but the size of the text is not limited.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "xml_nfce" });
                _xml_nfce = value;
            }
        }
        /// <summary>
        /// Campo DS_MOTIVO da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo descrição do motivo deve ser informado")]
        public string ds_motivo
        {
            get { return _ds_motivo; }
            set
            {
                // Null, empty and whitespace-only values throw ValidationException before the
                // field changes.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "ds_motivo" });
                _ds_motivo = value;
            }
        }
        /// <summary>
        /// Campo FLAG_CONSOLIDADO da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo flag consolidado deve ser informado")]
        public int flag_consolidado
        {
            get { return _flag_consolidado; }
            set
            {
                // Any int passes here, including 0.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "flag_consolidado" });
                _flag_consolidado = value;
            }
        }
        /// <summary>
        /// Campo DT_CAD da tabela EST_NFCE_ENV
        /// </summary>	
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        public DateTime dt_cad
        {
            get { return _dt_cad; }
            set
            {
                // The DataType attribute always validates, so any DateTime, DateTime.MinValue
                // included, is stored.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "dt_cad" });
                _dt_cad = value;
            }
        }

    }
}
