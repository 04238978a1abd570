/*
 * Carries nine values in private fields behind public properties for one record, with cd_emp,
 * cd_filial, cd_vd and dt_parc marked Key and cd_parc outside that key. Every setter hands the new
 * value to Validator.ValidateProperty before assigning it. That call checks the property's
 * attributes and throws a ValidationException on failure, so a rejected value leaves the old field
 * value in place. Getters run no checks, so a field that was never set reads as 0,
 * DateTime.MinValue or null, even where the property is Required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_CRED
    {
        #region Declares Variaveis

        private int _cd_emp;
        private int _cd_filial;
        private int _sts_lanc_cred;
        private long _cd_vd;
        private long _cd_parc;
        private DateTime _dt_parc;
        private double _vl_parc;
        private string _nr_fatura;
        private string _cgc_cpf;

        #endregion Declares Variaveis

        #region Properties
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
                // The MemberName literal must match a public property of this class, or
                // ValidateProperty throws an ArgumentException and nothing is stored. Required on
                // an int never fails, because an int is never null, so any value, 0 included, is
                // accepted.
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
        public DateTime dt_parc
        {
            get
            {
                return _dt_parc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_parc" });
                _dt_parc = value;
            }
        }

        [Required()]
        public double vl_parc
        {
            get
            {
                return _vl_parc;
            }
            set
            {
                // Required cannot fail for a double, so negative amounts, NaN and infinities are
                // stored as given.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vl_parc" });
                _vl_parc = value;
            }
        }

        [Required()]
        public string nr_fatura
        {
            get
            {
                return _nr_fatura;
            }
            set
            {
                // Required leaves AllowEmptyStrings false, so null, "" or a whitespace-only string
                // throws and nr_fatura keeps its prior value. No length or format limit applies.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_fatura" });
                _nr_fatura = value;
            }
        }

        [Required()]
        public string cgc_cpf
        {
            get
            {
                return _cgc_cpf;
            }
            set
            {
                // The same string rule applies here, and the text is stored unchanged with no
                // digit or format check.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cgc_cpf" });
                _cgc_cpf = value;
            }
        }

        public long cd_parc
        {
            get
            {
                return _cd_parc;
            }
            set
            {
                // cd_parc has no attributes, so validation finds nothing to check and any long is
                // stored.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_parc" });
                _cd_parc = value;
            }
        }

        public int sts_lanc_cred
        {
            get
            {
                return _sts_lanc_cred;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sts_lanc_cred" });
                _sts_lanc_cred = value;
            }
        }

        #endregion Properties
    }
}
