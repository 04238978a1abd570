/*
 * Holds one check payment tied to a non-fiscal receipt, as a row-shaped object whose public
 * properties wrap private fields. Every setter calls Validator.ValidateProperty with a fresh
 * ValidationContext for this instance before it stores the value. If the attributes on the
 * property reject the value, a ValidationException propagates and the old value stays. The
 * constructor presets the consolidation flag, and a static FieldID names the column used as the
 * record identifier. Nothing checks the object as a whole, so any property never assigned keeps
 * its type default, for example null for strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using PDVNFCe.Objetos;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Four properties carry [Key]: cd_emp, cd_filial, cd_cx and cd_ctr, so a record is identified
    /// by all four together, not by cd_ctr alone.
    /// </summary>
    public class PDV_CUPOM_NAO_FISCAL_CHQS
    {
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_ctr;
        private int _nr_ord;   
        private string _nr_chq;
        private string _sr_chq;
        private string _ano_chq;
        private double _vlr_chq;
        private DateTime _dt_vencto;
        private int _cd_bc_chq;
        private string _ag_chq;
        private string _cpf_cgc_emi;
        private string _nm_emi;
        private string _fone_emi;
        private string _nr_cnt_chq;
        private string _aut_chq;
        private string _comp_chq;
        private int _c1_chq;
        private int _c2_chq;
        private string _cmc7_chq;
        private string _mes_ano_cnt_chq;
        /// <summary>
        /// Starts as the hash code of enumFlagConsolidado.Pendente rather than 0, because the
        /// constructor sets it.
        /// </summary>
        private int _flag_consolidado;

        public PDV_CUPOM_NAO_FISCAL_CHQS()
        {
            // Writes the backing field directly, so this initial value skips the validation in the
            // flag_consolidado setter.
            _flag_consolidado = enumFlagConsolidado.Pendente.GetHashCode();
        }

        
        /// <summary>
        /// Static and publicly writable, so its default "cd_ctr" is shared by every instance, and a
        /// change through either member is seen everywhere in the process.
        /// </summary>
        public static string _FieldID = "cd_ctr";

        /// <summary>
        /// Property wrapper over _FieldID; getting or setting it reads or replaces the same shared
        /// static string.
        /// </summary>
        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }
               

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
                // Validation runs before the assignment below; if ValidateProperty throws, _cd_emp
                // keeps its previous value. [Required] on an int never fails, since a boxed int is
                // never null.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_emp"
                });
                _cd_emp = value;
            }
        }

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
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_filial"
                });
                _cd_filial = value;
            }
        }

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
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_cx"
                });
                _cd_cx = value;
            }
        }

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
                // cd_ctr is a long while the other three key parts are int, so this part of the
                // key allows a wider range of values.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_ctr"
                });
                _cd_ctr = value;
            }
        }

        [DataType(DataType.Date)]
        public int nr_ord
        {
            get
            {
                return _nr_ord;
            }
            set
            {
                // [DataType] attributes, like the one here, only describe how a value should be
                // shown; for this int, the call has no rule that would reject a value.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "nr_ord"
                });
                _nr_ord = value;
            }

        }

        [Required(ErrorMessage = "Campo numero do cheque deve ser informado")]
        public string nr_chq
        {
            get
            {
                return _nr_chq;
            }
            set
            {
                // The one setter check that can fail in practice: [Required] on a string rejects
                // null, "" and whitespace-only text by default. For example, setting nr_chq = ""
                // throws a ValidationException carrying "Campo numero do cheque deve ser
                // informado".
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "nr_chq"
                });
                _nr_chq = value;
            }
        }

        [Required(ErrorMessage = "Campo tipo de serie do cheque deve ser informado")]
        public string sr_chq
        {
            get
            {
                return _sr_chq;
            }
            set
            {
                // Same rule as nr_chq: a null, empty or blank series throws with its own message,
                // and _sr_chq is left as it was.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "sr_chq"
                });
                _sr_chq = value;
            }
        }

        [Required(ErrorMessage = "Campo ano do chque deve ser informado")]
        public string ano_chq
        {
            get
            {
                return _ano_chq;
            }
            set
            {
                // The check year is kept as a string, so [Required] rejects only null, empty or
                // blank text; no format or numeric range is enforced here.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "ano_chq"
                });
                _ano_chq = value;
            }
        }
        
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_chq
        {
            get
            {
                return _vlr_chq;
            }
            set
            {
                // vlr_chq is a double, so [Required] cannot fail and a zero or negative amount is
                // accepted. Binary floating point also stores amounts such as 0.1 only
                // approximately.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "vlr_chq"
                });
                _vlr_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public DateTime dt_vencto
        {
            get
            {
                return _dt_vencto;
            }
            set
            {
                // DateTime is a value type, so an unset due date stays at DateTime.MinValue
                // instead of null, and [Required] does not reject it.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "dt_vencto"
                });
                _dt_vencto = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public int cd_bc_chq
        {
            get
            {
                return _cd_bc_chq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_bc_chq"
                });
                _cd_bc_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string ag_chq
        {
            get
            {
                return _ag_chq;
            }
            set
            {
                // From here on, the string properties use plain [Required] with no custom message,
                // so null or blank input throws with the library's default message for the member
                // name.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "ag_chq"
                });
                _ag_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string cpf_cgc_emi
        {
            get
            {
                return _cpf_cgc_emi;
            }
            set
            {
                // Only presence is checked; the length and digits of the document number are not
                // validated here.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cpf_cgc_emi"
                });
                _cpf_cgc_emi = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string nm_emi
        {
            get
            {
                return _nm_emi;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "nm_emi"
                });
                _nm_emi = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string fone_emi
        {
            get
            {
                return _fone_emi;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "fone_emi"
                });
                _fone_emi = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string nr_cnt_chq
        {
            get
            {
                return _nr_cnt_chq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "nr_cnt_chq"
                });
                _nr_cnt_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string aut_chq
        {
            get
            {
                return _aut_chq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "aut_chq"
                });
                _aut_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string comp_chq
        {
            get
            {
                return _comp_chq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "comp_chq"
                });
                _comp_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public int c1_chq
        {
            get
            {
                return _c1_chq;
            }
            set
            {
                // c1_chq and c2_chq are ints, so their [Required] always passes and any value is
                // stored.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "c1_chq"
                });
                _c1_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public int c2_chq
        {
            get
            {
                return _c2_chq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "c2_chq"
                });
                _c2_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string cmc7_chq
        {
            get
            {
                return _cmc7_chq;
            }
            set
            {
                // Stored as the string given; this setter checks only that it is non-empty, not
                // its length or content.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cmc7_chq"
                });
                _cmc7_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public string mes_ano_cnt_chq
        {
            get
            {
                return _mes_ano_cnt_chq;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "mes_ano_cnt_chq"
                });
                _mes_ano_cnt_chq = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public int flag_consolidado
        {
            get
            {
                return _flag_consolidado;
            }
            set
            {
                // Callers that move the record out of its initial state go through this setter;
                // being an int, any value passes validation, including ones outside
                // enumFlagConsolidado.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "flag_consolidado"
                });
                _flag_consolidado = value;
            }
        }
    }
}
