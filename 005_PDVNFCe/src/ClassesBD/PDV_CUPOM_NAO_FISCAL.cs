/*
 * A record with about forty typed properties: composite key fields, cash-register counters,
 * payment and recharge amounts, and text fields with length limits. Most setters run the
 * DataAnnotations Validator against the incoming value before storing it. A value that breaks an
 * attribute rule throws ValidationException, and the property keeps its previous value. A few
 * setters store without this check. The constructor seeds flag_consolidado from
 * enumFlagConsolidado.Pendente, and every other field starts at its CLR default (0, null or
 * DateTime.MinValue).
 */
using System;
using PDVNFCe.Objetos;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CUPOM_NAO_FISCAL
    {
        /// <summary>
        /// A static default holding the name of the cd_ctr property. It is shared by every instance
        /// and by any code that reads FieldID, so reassigning it changes what all callers see.
        /// </summary>
        public static string _FieldID = "cd_ctr";

        /// <summary>
        /// Plain accessor for the shared static name. The setter stores any string, including null,
        /// and does not check it against a real property name.
        /// </summary>
        public static string FieldID
        {
            get
            {
                return _FieldID;
            }
            set
            {
                _FieldID = value;
            }
        }

        /// <summary>
        /// Backing field for cd_emp. It is one of the four fields marked [Key] in this class.
        /// </summary>
        private int _cd_emp;
        /// <summary>
        /// [Key] appears on cd_emp, cd_filial, cd_cx and cd_ctr, so a row is identified by all four
        /// values together and not by any one of them.
        /// </summary>
        [Key]
        [Required]
        public int cd_emp
        {
            get
            {
                return _cd_emp;
            }
            set
            {
                // Validation runs before the assignment, so a failing value never reaches the
                // field. MemberName must match the property name exactly, or ValidateProperty
                // throws ArgumentException instead of validating.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        private int _cd_filial;
        [Key]
        [Required]
        public int cd_filial
        {
            get
            {
                return _cd_filial;
            }
            set
            {
                // Same pattern as cd_emp. [Required] on an int never fails here, because a boxed
                // value type is never null.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }

        private int _cd_cx;
        [Key]
        [Required]
        public int cd_cx
        {
            get
            {
                return _cd_cx;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" });
                _cd_cx = value;
            }
        }

        /// <summary>
        /// cd_ctr is the property that the default _FieldID names, and the one key field typed as
        /// long.
        /// </summary>
        private long _cd_ctr;
        [Key]
        [Required]
        public long cd_ctr
        {
            get
            {
                return _cd_ctr;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr" });
                _cd_ctr = value;
            }
        }

        /// <summary>
        /// [DataType(Date)] only describes the value for display and binding. ValidateProperty does
        /// not reject values because of it, and any time-of-day part stays in the stored DateTime.
        /// </summary>
        private DateTime _dt_cupom;
        [DataType(DataType.Date)]
        public DateTime dt_cupom
        {
            get
            {
                return _dt_cupom;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_cupom" });
                _dt_cupom = value;
            }
        }

        private long _nr_coo;
        /// <summary>
        /// The custom ErrorMessage cannot appear through this setter: a long is never null, so 0
        /// passes [Required] like any other number.
        /// </summary>
        [Required(ErrorMessage="Campo numero do cupom deve ser informado")]
        public long nr_coo
        {
            get
            {
                return _nr_coo;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_coo" });
                _nr_coo = value;
            }
        }

        /// <summary>
        /// [Required] does not check enum membership. A cast value such as
        /// (enumTpCupomNaoFiscal)999 is accepted and stored.
        /// </summary>
        private enumTpCupomNaoFiscal _tp_cupom_nao_fiscal;
        [Required(ErrorMessage = "Campo tipo de cupom não fiscal deve ser informado")]
        public enumTpCupomNaoFiscal tp_cupom_nao_fiscal
        {
            get
            {
                return _tp_cupom_nao_fiscal;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_cupom_nao_fiscal" });
                _tp_cupom_nao_fiscal = value;
            }
        }

        /// <summary>
        /// Status enum with the same rule: any value of the enum type, defined member or not,
        /// passes validation.
        /// </summary>
        private enumStCupomNaoFiscal _st_cupom;
        [Required(ErrorMessage = "Campo status do cupom nao fiscal deve ser informado")]
        public enumStCupomNaoFiscal st_cupom
        {
            get
            {
                return _st_cupom;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_cupom" });
                _st_cupom = value;
            }
        }

        /// <summary>
        /// The backing field is named _vl_to_cupom while the property and its MemberName are
        /// vlr_to_cupom. Validation looks up the property, so the string must follow the property
        /// name, not the field name.
        /// </summary>
        private double _vl_to_cupom;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_to_cupom
        {
            get
            {
                return _vl_to_cupom;
            }
            set
            {
                // [Required] and [DataType(Currency)] let any double through here, including
                // negative numbers and NaN.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_to_cupom" });
                _vl_to_cupom = value;
            }
        }

        private double _vlr_dinh;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_dinh
        {
            get
            {
                return _vlr_dinh;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_dinh" });
                _vlr_dinh = value;
            }
        }

        /// <summary>
        /// The amounts vlr_chqs, vlr_chqs_a_vista and vlr_chqs_a_prz are stored independently. No
        /// setter checks that one equals the sum of the others.
        /// </summary>
        private double _vlr_chqs;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_chqs
        {
            get
            {
                return _vlr_chqs;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_chqs" });
                _vlr_chqs = value;
            }
        }

        private double _vlr_cartao;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_cartao
        {
            get
            {
                return _vlr_cartao;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_cartao" });
                _vlr_cartao = value;
            }
        }

        private double _vlr_chqs_a_vista;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_chqs_a_vista
        {
            get
            {
                return _vlr_chqs_a_vista;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_chqs_a_vista" });
                _vlr_chqs_a_vista = value;
            }
        }

        private double _vlr_chqs_a_prz;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_chqs_a_prz
        {
            get
            {
                return _vlr_chqs_a_prz;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_chqs_a_prz" });
                _vlr_chqs_a_prz = value;
            }
        }
        
        /// <summary>
        /// Another value-type [Required]. Its error message is never produced by the per-property
        /// check.
        /// </summary>
        private long _cd_usu;
        [Required(ErrorMessage = "Campo codigo do usuário deve ser informado")]
        public long cd_usu
        {
            get
            {
                return _cd_usu;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_usu" });
                _cd_usu = value;
            }
        }

        /// <summary>
        /// Discount and surcharge (vlr_acresc) are separate fields. Neither setter adjusts
        /// vlr_to_cupom.
        /// </summary>
        private double _vlr_desc;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_desc
        {
            get
            {
                return _vlr_desc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc" });
                _vlr_desc = value;
            }
        }

        private double _vlr_acresc;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_acresc
        {
            get
            {
                return _vlr_acresc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_acresc" });
                _vlr_acresc = value;
            }
        }

        /// <summary>
        /// This setter stores the value without calling Validator, so the attribute is only checked
        /// if some caller validates the whole object.
        /// </summary>
        private int _cont_cupom_fisc;
        [Required(ErrorMessage = "Campo contador de cupom fiscal deve ser informado")]
        public int cont_cupom_fisc
        {
            get
            {
                return _cont_cupom_fisc;
            }
            set
            {
                _cont_cupom_fisc = value;
            }
        }

        /// <summary>
        /// Stored without validation, like cont_cupom_fisc.
        /// </summary>
        private int _cont_geral_n_fisc;
        [Required(ErrorMessage = "Campo cont_geral_n_fisc deve ser informado")]
        public int cont_geral_n_fisc
        {
            get
            {
                return _cont_geral_n_fisc;
            }
            set
            {
                _cont_geral_n_fisc = value;
            }
        }

        /// <summary>
        /// Starts at the value assigned in the constructor, not at 0.
        /// </summary>
        private int _flag_consolidado;
        [Required(ErrorMessage = "Campo flag consolidado deve ser informado")]
        public int flag_consolidado
        {
            get
            {
                return _flag_consolidado;
            }
            set
            {
                // Runs when a caller assigns the property. The constructor writes the backing
                // field directly and so skips this check.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_consolidado"});
                _flag_consolidado = value;
            }
        }
        
        private long _cd_mov;
        [Required(ErrorMessage = "Campo codigo do movimento deve ser informado")]
        public long cd_mov
        {
            get
            {
                return _cd_mov;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_mov" });
                _cd_mov = value;
            }
        }

        /// <summary>
        /// Recharge amount, held alongside nr_cel_recarga, nm_oper_cel, cd_oper_cel and
        /// nr_autorizacao_cel. No setter checks that these agree with each other.
        /// </summary>
        private double _vlr_recarga_cel;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_recarga_cel
        {
            get
            {
                return _vlr_recarga_cel;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_recarga_cel" });
                _vlr_recarga_cel = value;
            }
        }

        private String _nr_cel_recarga;
        /// <summary>
        /// StringLength accepts null and empty strings. A 21-character value makes the setter throw
        /// ValidationException with this message.
        /// </summary>
        [StringLength(20, ErrorMessage="Numero celular não pode conter mais que 20 caracteres.")]

        public String nr_cel_recarga
        {
            get
            {
                return _nr_cel_recarga;
            }
            set
            {
                // Strings pass through unchanged: no trimming or padding is done before the length
                // check.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cel_recarga" });
                _nr_cel_recarga = value;
            }
        }

        private String _vs_pdv;
        /// <summary>
        /// Same 20-character limit. For example, a version string of 25 characters is rejected and
        /// the previous vs_pdv stays in place.
        /// </summary>
        [StringLength(20, ErrorMessage = "Versão do PDV não pode conter mais que 20 caracteres.")]

        public String vs_pdv
        {
            get
            {
                return _vs_pdv;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vs_pdv" });
                _vs_pdv = value;
            }
        }

        private String _nr_serie_imp;
        /// <summary>
        /// Limit of 40 characters. Null passes, so a missing serial number is stored as null.
        /// </summary>
        [StringLength(40, ErrorMessage = "Numero de Serie da Impressora não pode conter mais que 40 caracteres.")]
        public String nr_serie_imp
        {
            get
            {
                return _nr_serie_imp;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_serie_imp" });
                _nr_serie_imp = value;
            }
        }

        private int _alt_sist;
        [Required(ErrorMessage = "Campo alteracao de sistema deve ser informado")]
        public int alt_sist
        {
            get
            {
                return _alt_sist;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "alt_sist" });
                _alt_sist = value;
            }
        }

        /// <summary>
        /// Stored without validation, like the other two counter-style setters above.
        /// </summary>
        private int _reg_alterado;
        [Required(ErrorMessage = "Campo reg_alterado deve ser informado")]
        public int reg_alterado
        {
            get
            {
                return _reg_alterado;
            }
            set
            {
                _reg_alterado = value;
            }
        }

        private DateTime _hr_cupom;
        /// <summary>
        /// Described as DateTime rather than Date. Both hr_cupom and dt_cupom hold a full DateTime,
        /// and nothing links the two.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime hr_cupom
        {
            get
            {
                return _hr_cupom;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "hr_cupom" });
                _hr_cupom = value;
            }
        }

        private String _vs_pdv_rc;
        /// <summary>
        /// A limit of 50, wider than the 20 allowed for vs_pdv.
        /// </summary>
        [StringLength(50, ErrorMessage = "Versão Rc do PDV  não pode conter mais que 50 caracteres.")]
        public String vs_pdv_rc
        {
            get
            {
                return _vs_pdv_rc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vs_pdv_rc" });
                _vs_pdv_rc = value;
            }
        }

        /// <summary>
        /// The [StringLength(50)] on hash_protocolo is not enforced on assignment, because the
        /// setter below does not call Validator.
        /// </summary>
        private string _hash_protocolo;
        [StringLength(50, ErrorMessage = "Campo hash_protocolo não pode conter mais que 50 caracteres.")]

        public string hash_protocolo
        {
            get { return _hash_protocolo; }
            // Stores any string, of any length, directly.
            set { _hash_protocolo = value; }
        }

        private String _nm_oper_cel;
        [StringLength(40, ErrorMessage = "Nome da operadora de celular  não pode conter mais que 40 caracteres.")]
        public String nm_oper_cel
        {
            get
            {
                return _nm_oper_cel;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nm_oper_cel" });
                _nm_oper_cel = value;
            }
        }

        private String _nr_autorizacao_cel;
        [StringLength(50, ErrorMessage = "Numero de autorização de celular não pode conter mais que 50 caracteres.")]
        public String nr_autorizacao_cel
        {
            get
            {
                return _nr_autorizacao_cel;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_autorizacao_cel" });
                _nr_autorizacao_cel = value;
            }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue until assigned, since no setter or constructor step fills
        /// it.
        /// </summary>
        private DateTime _dt_cad;
        [DataType(DataType.Date)]
        public DateTime dt_cad
        {
            get
            {
                return _dt_cad;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_cad" });
                _dt_cad = value;
            }
        }

        private string _cd_oper_cel;
        [StringLength(20, ErrorMessage = "Codigo da operadora de celular não pode conter mais que 20 caracteres.")]
        public string cd_oper_cel
        {
            // The getter is compact, and the setter still validates the 20-character limit before
            // storing.
            get { return _cd_oper_cel; }
            set {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_oper_cel" });
                _cd_oper_cel = value;
            }
        }
        
        /// <summary>
        /// An int flag. Validation here accepts any integer, not just 0 or 1.
        /// </summary>
        private int _st_pend_estorno;
        [Required(ErrorMessage = "Campo pendente de estorno deve ser informado")]
        public int st_pend_estorno
        {
            get { return _st_pend_estorno; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_pend_estorno" });
                _st_pend_estorno = value;
            }
        }
        
        /// <summary>
        /// Same as st_pend_estorno: [Required] on an int accepts every value, so only the caller
        /// decides which numbers are meaningful.
        /// </summary>
        private int _flag_nfce;
        [Required(ErrorMessage = "Campo flag nfce deve ser informado")]
        public int flag_nfce
        {
            get { return _flag_nfce; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_nfce" });
                _flag_nfce = value;
            }
        }

        /// <summary>
        /// [DataType(Currency)] sits on a long here. The annotation is descriptive only and does
        /// not affect which values are accepted.
        /// </summary>
        private long _cd_cli;
        [Required]
        [DataType(DataType.Currency)]
        public long cd_cli
        {
            get
            {
                return _cd_cli;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cli" });
                _cd_cli = value;
            }
        }

        /// <summary>
        /// A value-type code, so the message below cannot be raised by the setter. Its default
        /// stays 0 unless assigned.
        /// </summary>
        private int _cd_mt_sangria;
        [Required(ErrorMessage = "Campo codigo do motivo da sangria ser informado")]
        public int cd_mt_sangria
        {
            get
            {
                return _cd_mt_sangria;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_mt_sangria" });
                _cd_mt_sangria = value;
            }
        }

        private String _obs_cupom;
        /// <summary>
        /// The only enforced rule is the 200-character maximum. Null and empty text are accepted
        /// despite the wording of the message.
        /// </summary>
        [StringLength(200, ErrorMessage = "Campo de observações da sangria deve ser informado")]

        public String obs_cupom
        {
            get
            {
                return _obs_cupom;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "obs_cupom" });
                _obs_cupom = value;
            }
        }

        /// <summary>
        /// This property has no attributes, so its Validator call checks only that the MemberName
        /// resolves to a property.
        /// </summary>
        private long _cd_vd_doacao;

        public long cd_vd_doacao
        {
            get
            {
                return _cd_vd_doacao;
            }
            set
            {
                // The call still throws ArgumentException if the property is renamed and this
                // string is not.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vd_doacao" });
                _cd_vd_doacao = value;
            }
        }

        /// <summary>
        /// Change amount, stored independently of vlr_dinh and vlr_to_cupom. No arithmetic relates
        /// them here.
        /// </summary>
        private double _vlr_troco;
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_troco
        {
            get
            {
                return _vlr_troco;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_troco" });
                _vlr_troco = value;
            }
        }


        /// <summary>
        /// Sets the initial consolidation flag, and leaves every other field at its CLR default.
        /// </summary>
        public PDV_CUPOM_NAO_FISCAL()
        {
            // The backing field is assigned directly, so no validation runs during construction.
            // For an int-backed enum, GetHashCode returns the member's underlying integer, so the
            // flag holds the numeric value of Pendente.
            this._flag_consolidado = enumFlagConsolidado.Pendente.GetHashCode();
        }
    }
}
