/*
 * Stores nine values for one record keyed on cd_emp, cd_filial, cd_vd, cd_it and cd_lote, plus a
 * static FieldID string shared by the whole class. Each instance setter runs
 * Validator.ValidateProperty against that property's attributes and assigns the field only if no
 * ValidationException is thrown. FieldID lies outside that path: its setter assigns without any
 * check. Because it is static, a write made in one place is seen through every instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// One batch line of a sold item, keyed by the sale, the item and the batch, so two items of
    /// the same sale that share a batch code keep separate lines.
    /// </summary>
    public class PDV_VD_IT_LOTE
    {
        #region Declares Variaveis

        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        private int _cd_it;
        private long _cd_lote;
        private double _qtde_lote;
        private DateTime _dt_fabr;
        private DateTime _dt_valid;
        private string _nr_lote;

        #endregion Declares Variaveis

        #region Properties

        /// <summary>
        /// The field starts as string.Empty and is itself public, so code can change it directly as
        /// well as through FieldID.
        /// </summary>
        public static string _FieldID = string.Empty;
        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }

        //Properties code will all go here.

        //Sections divided up by primary keys and data fields

        [Required()]
        [Key]
        public int cd_emp
        {
            get
            {
                return _cd_emp;
            }
            set
            {
                // ValidationContext needs MemberName to name a public property of this class,
                // otherwise ValidateProperty throws an ArgumentException. Every setter below
                // follows the same pattern.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        [Required()]
        [Key]
        public int cd_filial
        {
            get
            {
                return _cd_filial;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }

        [Required()]
        [Key]
        public long cd_vd
        {
            get
            {
                return _cd_vd;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vd" });
                _cd_vd = value;
            }
        }

        [Required()]
        [Key]
        public int cd_it
        {
            get
            {
                return _cd_it;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_it" });
                _cd_it = value;
            }
        }

        /// <summary>
        /// cd_lote is a long and is never null, so Required always passes and this setter never
        /// raises the custom ErrorMessage. A cd_lote of 0 is accepted.
        /// </summary>
        [Required(ErrorMessage = "Codigo do lote é requerido")]
        [Key]
        public long cd_lote
        {
            get
            {
                return _cd_lote;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_lote" });
                _cd_lote = value;
            }
        }

        /// <summary>
        /// Listed as Currency, but the attribute does not limit the number. Fractional
        /// quantities such as 0.5 are kept as given.
        /// </summary>
        [Required(ErrorMessage = "Quantidade do lote é requerida")]
        [DataType(DataType.Currency)]
        public double qtde_lote
        {
            get
            {
                return _qtde_lote;
            }
            set
            {
                // A zero, negative or NaN quantity also passes, since Required cannot fail for a
                // double.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qtde_lote" });
                _qtde_lote = value;
            }
        }

        /// <summary>
        /// dt_fabr and dt_valid have no attributes and no ordering check between them, so dt_valid
        /// may be earlier than dt_fabr. Until set, both read DateTime.MinValue.
        /// </summary>
        public DateTime dt_fabr
        {
            get
            {
                return _dt_fabr;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_fabr" });
                _dt_fabr = value;
            }
        }

        public DateTime dt_valid
        {
            get
            {
                return _dt_valid;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_valid" });
                _dt_valid = value;
            }
        }

        /// <summary>
        /// nr_lote has no attributes, so null and empty strings are stored, unlike the Key property
        /// cd_lote.
        /// </summary>
        public string nr_lote
        {
            get
            {
                return _nr_lote;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_lote" });
                _nr_lote = value;
            }
        }

        #endregion Properties
    }
}
