/*
 * Represents one operator movement record with validation on each property. Each setter runs
 * Validator.ValidateProperty for its own member and stores the value only if no
 * ValidationException is thrown. Five members carry [Key]: cd_emp, cd_filial, cd_cx, cd_mov and
 * st_mov. The static FieldID holds the text "cd_mov" for the whole process. The class has internal
 * access, so only code in the same assembly can use it.
 */
using PDVNFCe.Objetos;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    class PDV_MOV_DIARIO_OPERADOR
    {
        /// <summary>
        /// Static and shared by every caller. The backing _FieldID is public, so it can also be
        /// reassigned directly without passing through this property.
        /// </summary>
        public static string FieldID
        {
            get
            {
                return PDV_MOV_DIARIO_OPERADOR._FieldID;
            }
            set
            {
                PDV_MOV_DIARIO_OPERADOR._FieldID = value;
            }
        }
        public static  string _FieldID = "cd_mov";

        /// <summary>
        /// Fields keep their defaults (0, the default enum value and DateTime.MinValue) until a
        /// setter runs, and those defaults are never validated.
        /// </summary>
        private int _cd_cx;

        private int _cd_emp;

        private int _cd_filial;

        private long _cd_mov;

        private DateTime _dt_mov;

        private enumStsMovOperador _st_mov;

        private long _cd_oper;

        private double _vl_abert;

        private int _flag_consolidado;

        private double _cd_oper_fecha;

        [Key]
        [Required]
        public int cd_emp
        {
            get
            {
                return this._cd_emp;
            }
            set
            {
                // Validation runs before the field is written, so a failure leaves the previous
                // value stored. MemberName must match a public property name, or the call throws
                // ArgumentException.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_emp"
                });
                this._cd_emp = value;
            }
        }

        [Key]
        [Required]
        public int cd_filial
        {
            get
            {
                return this._cd_filial;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_filial"
                });
                this._cd_filial = value;
            }
        }

        [Key]
        [Required]
        public int cd_cx
        {
            get
            {
                return this._cd_cx;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_cx"
                });
                this._cd_cx = value;
            }
        }

        /// <summary>
        /// A long key; Required on it cannot fail, so 0 and negative values are accepted.
        /// </summary>
        [Key]
        [Required]
        public long cd_mov
        {
            get
            {
                return this._cd_mov;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_mov"
                });
                this._cd_mov = value;
            }
        }

        /// <summary>
        /// Date is only a hint; the time part of the DateTime is kept, and any value passes
        /// validation.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime dt_mov
        {
            get
            {
                return this._dt_mov;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "dt_mov"
                });
                this._dt_mov = value;
            }
        }

        /// <summary>
        /// Required on an enum cannot fail, so enumStsMovOperador values with no named member are
        /// stored too.
        /// </summary>
        [Key]
        [Required]
        public enumStsMovOperador st_mov
        {
            get
            {
                return this._st_mov;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "st_mov"
                });
                this._st_mov = value;
            }
        }

        [Required(ErrorMessage = "Campo codigo de operador deve ser informado")]
        public long cd_oper
        {
            get
            {
                return this._cd_oper;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_oper"
                });
                this._cd_oper = value;
            }
        }

        /// <summary>
        /// Currency is a formatting hint whose check always passes, and Required on a double cannot
        /// fail. A zero or negative opening amount is therefore accepted.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vl_abert
        {
            get
            {
                return this._vl_abert;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "vl_abert"
                });
                this._vl_abert = value;
            }
        }

        [Required(ErrorMessage = "Campo flag consolidado deve ser informado")]
        public int flag_consolidado
        {
            get
            {
                return this._flag_consolidado;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "flag_consolidado"
                });
                this._flag_consolidado = value;
            }
        }

        /// <summary>
        /// No attributes, so any double, fractional or negative, is stored.
        /// </summary>
        public double cd_oper_fecha
        {
            get
            {
                return this._cd_oper_fecha;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_oper_fecha"
                });
                this._cd_oper_fecha = value;
            }
        }
    }
}
