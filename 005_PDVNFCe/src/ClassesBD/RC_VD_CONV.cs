/*
 * Represents a row of twenty-two columns: codes, dates, an amount, status and type values, an
 * authorization number and day counts. Each column is stored behind a setter that calls
 * Validator.ValidateProperty before assigning. CD_EMP and CD_CTR both carry Key, which forms a
 * composite key in the metadata, while the static FieldID names CD_CTR alone. NR_AUTORIZACAO is
 * the only string, and so the only property whose Required rule can actually reject a value; the
 * rest are value types that are never null.
 */
namespace PDVNFCe.ClassesBD
{
    using System;
    using System.ComponentModel.DataAnnotations;

    internal class RC_VD_CONV
    {
        /// <summary>
        /// Static and shared by all instances, so changing it through FieldID changes the
        /// identifier name for every caller.
        /// </summary>
        public static string _FieldID = "CD_CTR";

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
        /// No constructor sets these fields. A new instance holds 0 for numbers, null for
        /// _NR_AUTORIZACAO and DateTime.MinValue for every date until a setter runs.
        /// </summary>
        private int _CD_EMP;
        private long _CD_CTR;
        private int _CD_FILIAL;
        private int _CD_CX;
        private long _NR_ECF;
        private long _CD_CLI;
        private DateTime _DT_VD;
        private DateTime _DT_FECHA;
        private double _VLR_CONV;
        private int _ST_FECHVD_CONV;
        private long _CD_USU;
        private DateTime _DT_CAD;
        private DateTime _DT_ATUAL;
        private int _TP_LANC;
        private string _NR_AUTORIZACAO;
        private int _PARC;
        private int _TP_CANCEL;
        private long _CD_CONV;
        private DateTime _HR_VD;
        private DateTime _DT_GLOSA;
        private int _FLAG_CONV_AFASTADO;
        private int _QTD_DIAS_PRORROG;

        /// <summary>
        /// Two Key attributes in one class mark a composite key for metadata-aware consumers, and
        /// CD_EMP is one half of it alongside CD_CTR.
        /// </summary>
        [Required(ErrorMessage = "Campo CD_EMP deve ser informado"), Key]
        public int CD_EMP
        {
            get => _CD_EMP;
            set
            {
                // Each set builds a new ValidationContext for this instance naming the property.
                // ValidateProperty checks the value against that property's attributes and throws
                // ValidationException before the assignment, so the old value remains if a rule
                // fails.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_EMP) });
                _CD_EMP = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_CTR deve ser informado"), Key]
        public long CD_CTR
        {
            get => _CD_CTR;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_CTR) });
                _CD_CTR = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_FILIAL deve ser informado")]
        public int CD_FILIAL
        {
            get => _CD_FILIAL;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_FILIAL) });
                _CD_FILIAL = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_CX deve ser informado")]
        public int CD_CX
        {
            get => _CD_CX;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_CX) });
                _CD_CX = value;
            }
        }

        [Required(ErrorMessage = "Campo NR_ECF deve ser informado")]
        public long NR_ECF
        {
            get => _NR_ECF;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(NR_ECF) });
                _NR_ECF = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_CLI deve ser informado")]
        public long CD_CLI
        {
            get => _CD_CLI;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_CLI) });
                _CD_CLI = value;
            }
        }

        /// <summary>
        /// Required on a DateTime always passes because it cannot be null. DataType(Date) is only a
        /// hint, so a time part such as 14:30 is stored as given.
        /// </summary>
        [Required(ErrorMessage = "Campo DT_VD deve ser informado."), DataType(DataType.Date)]
        public DateTime DT_VD
        {
            get => _DT_VD;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(DT_VD) });
                _DT_VD = value;
            }
        }

        [Required(ErrorMessage = "Campo DT_FECHA deve ser informado."), DataType(DataType.Date)]
        public DateTime DT_FECHA
        {
            get => _DT_FECHA;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(DT_FECHA) });
                _DT_FECHA = value;
            }
        }

        /// <summary>
        /// Stored as a double with no rounding or range check. Currency is a hint only, so 19.999
        /// or a negative amount is accepted unchanged.
        /// </summary>
        [Required(ErrorMessage = "Campo VLR_CONV deve ser informado."), DataType(DataType.Currency)]
        public double VLR_CONV
        {
            get => _VLR_CONV;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(VLR_CONV) });
                _VLR_CONV = value;
            }
        }

        /// <summary>
        /// Required on an int never fails, so leaving this unset keeps it at 0 instead of raising
        /// an error.
        /// </summary>
        [Required(ErrorMessage = "Campo ST_FECHVD_CONV deve ser informado.")]
        public int ST_FECHVD_CONV
        {
            get => _ST_FECHVD_CONV;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(ST_FECHVD_CONV) });
                _ST_FECHVD_CONV = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_USU deve ser informado")]
        public long CD_USU
        {
            get => _CD_USU;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_USU) });
                _CD_USU = value;
            }
        }

        [Required(ErrorMessage = "Campo DT_CAD deve ser informado."), DataType(DataType.Date)]
        public DateTime DT_CAD
        {
            get => _DT_CAD;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(DT_CAD) });
                _DT_CAD = value;
            }
        }

        [Required(ErrorMessage = "Campo DT_ATUAL deve ser informado."), DataType(DataType.Date)]
        public DateTime DT_ATUAL
        {
            get => _DT_ATUAL;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(DT_ATUAL) });
                _DT_ATUAL = value;
            }
        }

        [Required(ErrorMessage = "Campo de TP_LANC deve ser informado.")]
        public int TP_LANC
        {
            get => _TP_LANC;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(TP_LANC) });
                _TP_LANC = value;
            }
        }

        /// <summary>
        /// The only Required rule here that can reject input. Null, an empty string or whitespace
        /// throws ValidationException with this message, and _NR_AUTORIZACAO keeps its previous
        /// value.
        /// </summary>
        [Required(ErrorMessage = "Campo NR_AUTORIZACAO deve ser informado.")]
        public string NR_AUTORIZACAO
        {
            get => _NR_AUTORIZACAO;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(NR_AUTORIZACAO) });
                _NR_AUTORIZACAO = value;
            }
        }

        /// <summary>
        /// No Range attribute applies, so zero or negative PARC values pass validation.
        /// </summary>
        [Required(ErrorMessage = "Campo PARC deve ser informado.")]
        public int PARC
        {
            get => _PARC;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(PARC) });
                _PARC = value;
            }
        }

        [Required(ErrorMessage = "Campo TP_CANCEL deve ser informado.")]
        public int TP_CANCEL
        {
            get => _TP_CANCEL;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(TP_CANCEL) });
                _TP_CANCEL = value;
            }
        }

        [Required(ErrorMessage = "Campo CD_CONV deve ser informado.")]
        public long CD_CONV
        {
            get => _CD_CONV;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(CD_CONV) });
                _CD_CONV = value;
            }
        }

        /// <summary>
        /// DataType.DateTime marks this value as carrying a time of day, unlike the date-only hints
        /// on the other date columns. The stored value is the same DateTime either way.
        /// </summary>
        [Required(ErrorMessage = "Campo HR_VD deve ser informado."), DataType(DataType.DateTime)]
        public DateTime HR_VD
        {
            get => _HR_VD;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(HR_VD) });
                _HR_VD = value;
            }
        }

        /// <summary>
        /// The only date without Required, yet validation treats it like the others. A DateTime is
        /// never null, so an absent value shows up as DateTime.MinValue rather than null.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime DT_GLOSA
        {
            get => _DT_GLOSA;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(DT_GLOSA) });
                _DT_GLOSA = value;
            }
        }

        [Required(ErrorMessage = "Campo FLAG_CONV_AFASTADO deve ser informado.")]
        public int FLAG_CONV_AFASTADO
        {
            get => _FLAG_CONV_AFASTADO;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(FLAG_CONV_AFASTADO) });
                _FLAG_CONV_AFASTADO = value;
            }
        }

        /// <summary>
        /// No Range attribute bounds it, so negative counts are accepted.
        /// </summary>
        [Required(ErrorMessage = "Campo QTD_DIAS_PRORROG deve ser informado.")]
        public int QTD_DIAS_PRORROG
        {
            get => _QTD_DIAS_PRORROG;
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = nameof(QTD_DIAS_PRORROG) });
                _QTD_DIAS_PRORROG = value;
            }
        }
    }
}
