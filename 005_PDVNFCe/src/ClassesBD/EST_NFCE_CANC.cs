using System;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Classe Mapeada da tabela EST_NFCE_CANC
    /// </summary>
    [Serializable()]
    internal class EST_NFCE_CANC
    {

        /// <summary>
        /// Campo CD_EMP da tabela EST_NFCE_CANC
        /// </summary>	
        private int _cd_emp;
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_NFCE_CANC
        /// </summary>	
        private int _cd_filial;
        /// <summary>
        /// Campo CD_VD da tabela EST_NFCE_CANC
        /// </summary>	
        private long _cd_vd;
        /// <summary>
        /// Campo CHV_NFCE da tabela EST_NFCE_CANC
        /// </summary>	
        private string _chv_nfce;
        /// <summary>
        /// Campo AUT_CANC da tabela EST_NFCE_CANC
        /// </summary>	
        private string _aut_canc;
        /// <summary>
        /// Campo XML_CANC da tabela EST_NFCE_CANC
        /// </summary>	
        private string _xml_canc;
        /// <summary>
        /// Campo DS_MOTIVO da tabela EST_NFCE_CANC
        /// </summary>	
        private string _ds_motivo;
        /// <summary>
        /// Campo ENUM_tp_canc da tabela EST_NFCE_CANC
        /// </summary>	
        private PDVNFCe.Objetos.enumTpCancel _tp_canc;
        /// <summary>
        /// Campo FLAG_CONSOLIDADO da tabela EST_NFCE_CANC
        /// </summary>	
        private int _flag_consolidado;
        /// <summary>
        /// Campo DT_EMIS da tabela EST_NFCE_CANC
        /// </summary>	
        private DateTime _dt_emis;
        /// <summary>
        /// Campo STS_PEND da tabela EST_NFCE_CANC
        /// </summary>	
        private int _sts_pend;
        /// <summary>
        /// Campo DT_ATU da tabela EST_NFCE_CANC
        /// </summary>	
        private DateTime _dt_atu;

        /// <summary>
        /// Campo da Chave primária
        /// </summary>	
        public static string _FieldID = "cd_vd";

        /// <summary>
        /// Campo da chave primária
        /// </summary>
        public static string FieldID
        {
            // The key column name is held in a static field, so it is shared by every instance of
            // this class in the process.
            get { return _FieldID; }
            // Setting this changes the key column name for every caller at once, including records
            // already built. Nothing checks that the new name matches a property of this class.
            set { _FieldID = value; }
        }


        /// <summary>
        /// Construtor da Classe
        /// </summary>	
        public EST_NFCE_CANC()
        {
        }

        /// <summary>
        /// Campo CD_EMP da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // If validation fails, ValidateProperty throws ValidationException before the
                // assignment below, so the field keeps its previous value. Required can never fail
                // on an int, because a boxed value type is never null. That means zero is accepted
                // here even though this column is part of the key.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }
        /// <summary>
        /// Campo CD_FILIAL da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                // The MemberName string must match the property name exactly. If the property is
                // renamed and this string is not, ValidateProperty throws ArgumentException on
                // every set, and the value can never be stored.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }
        /// <summary>
        /// Campo CD_VD da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public long cd_vd
        {
            get { return _cd_vd; }
            set
            {
                // Required does not catch a zero cd_vd, since a long always boxes to a non-null
                // value. A record whose sale code was never set still passes and keeps 0.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_vd" });
                _cd_vd = value;
            }
        }
        /// <summary>
        /// Campo CHV_NFCE da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo chave da nfce deve ser informado")]
        public string chv_nfce
        {
            get { return _chv_nfce; }
            set
            {
                // Required on a string rejects null, an empty string and whitespace only. Any of
                // these throws ValidationException with the message above, and the stored key is
                // left unchanged.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "chv_nfce" });
                _chv_nfce = value;
            }
        }
        /// <summary>
        /// Campo AUT_CANC da tabela EST_NFCE_CANC
        /// </summary>	
        public string aut_canc
        {
            get { return _aut_canc; }
            set
            {
                // This property has no validation attributes, so this call never throws for any
                // value. Null and empty are both accepted and stored.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "aut_canc" });
                _aut_canc = value;
            }
        }
        /// <summary>
        /// Campo XML_CANC da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo xml_canc deve ser informado")]
        public string xml_canc
        {
            get { return _xml_canc; }
            set
            {
                // Null, empty and whitespace-only values are rejected here. There is no length
                // limit, so any non-blank text of any size is accepted.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "xml_canc" });
                _xml_canc = value;
            }
        }
        /// <summary>
        /// Campo DS_MOTIVO da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo descrição do motivo deve ser informado")]
        public string ds_motivo
        {
            get { return _ds_motivo; }
            set
            {
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "ds_motivo" });
                _ds_motivo = value;
            }
        }
        /// <summary>
        /// Campo ENUM_tp_canc da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo tipo de cancelamento deve ser informado")]
        public PDVNFCe.Objetos.enumTpCancel tp_canc
        {
            get { return _tp_canc; }
            set
            {
                // Required never fails for an enum, because the boxed value is never null. An
                // integer cast to enumTpCancel that matches no named member is also accepted and
                // stored.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "tp_canc" });
                _tp_canc = value;
            }
        }
        /// <summary>
        /// Campo FLAG_CONSOLIDADO da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo flag consolidado deve ser informado")]
        public int flag_consolidado
        {
            get { return _flag_consolidado; }
            set
            {
                // Any int passes, including 0 and negative numbers. The attribute here cannot
                // reject a missing value because int has no null.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "flag_consolidado" });
                _flag_consolidado = value;
            }
        }
        /// <summary>
        /// Campo DT_EMIS da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        public DateTime dt_emis
        {
            get { return _dt_emis; }
            set
            {
                // The DataType attribute only gives a hint for display and formatting and always
                // reports the value as valid. DateTime.MinValue, the value a new instance starts
                // with, is therefore accepted.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "dt_emis" });
                _dt_emis = value;
            }
        }
        /// <summary>
        /// Campo STS_PEND da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Campo status pendente deve ser informado")]
        public int sts_pend
        {
            get { return _sts_pend; }
            set
            {
                // Any int is accepted. The check only runs when the property is set, so an
                // instance that never sets it keeps the default of 0 without any error.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "sts_pend" });
                _sts_pend = value;
            }
        }
        /// <summary>
        /// Campo DT_ATU da tabela EST_NFCE_CANC
        /// </summary>	
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.DateTime)]
        public DateTime dt_atu
        {
            get { return _dt_atu; }
            set
            {
                // This never throws for any DateTime, since the property has only a DataType
                // attribute. The call still needs MemberName to name an existing property.
                System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "dt_atu" });
                _dt_atu = value;
            }
        }

    }
}
