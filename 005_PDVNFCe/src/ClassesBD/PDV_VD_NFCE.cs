/*
 * Holds nine values for one record keyed on cd_emp, cd_filial and cd_vd, visible only inside its
 * assembly because the class is internal. Each setter runs Validator.ValidateProperty against the
 * property's attributes and assigns only if nothing is thrown. chv_nfce is the only Required
 * string, which makes it the only property whose setter can reject a value of its type. The other
 * strings and the nullable dt_envio carry no Required and accept null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    internal class PDV_VD_NFCE
    {
        #region Declares Variaveis

        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        private string _chv_nfce;
        private string _aut_nfce;
        private string _ds_motivo_contg;
        private string _cod_stat;
        private string _protinutil_nfce;
        /// <summary>
        /// The field is nullable, so a record can exist with no dt_envio, and it reads null until
        /// set.
        /// </summary>
        private DateTime? _dt_envio;

        #endregion Declares Variaveis

        #region Properties

        //Properties code will all go here.

        //Sections divided up by primary keys and data fields

        [Required]
        [Key]
        public int cd_emp
        {
            get
            {
                return _cd_emp;
            }
            set
            {
                // Because validation comes before the assignment, a throw leaves _cd_emp
                // unchanged. Assigning first would let a rejected value stick.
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
        public string chv_nfce
        {
            get
            {
                return _chv_nfce;
            }
            set
            {
                // With AllowEmptyStrings left false, Required throws a ValidationException for
                // null, "" or whitespace, and chv_nfce keeps its prior value. Length and content
                // are not checked.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "chv_nfce" });
                _chv_nfce = value;
            }
        }

        /// <summary>
        /// aut_nfce, ds_motivo_contg and protinutil_nfce have no attributes, so validation passes
        /// for null and empty strings alike.
        /// </summary>
        public string aut_nfce
        {
            get
            {
                return _aut_nfce;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "aut_nfce" });
                _aut_nfce = value;
            }
        }

        public string ds_motivo_contg
        {
            get
            {
                return _ds_motivo_contg;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ds_motivo_contg" });
                _ds_motivo_contg = value;
            }
        }

        public string protinutil_nfce
        {
            get
            {
                return _protinutil_nfce;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "protinutil_nfce" });
                _protinutil_nfce = value;
            }
        }

        /// <summary>
        /// DataType.DateTime adds no constraint, so null and any DateTime pass validation.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? dt_envio
        {
            get
            {
                return _dt_envio;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_envio" });
                _dt_envio = value;
            }
        }

        /// <summary>
        /// cod_stat is a string, so leading zeros or letters are kept as given, and no attribute
        /// restricts its content.
        /// </summary>
        public string cod_stat
        {
            get
            {
                return _cod_stat;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cod_stat" });
                _cod_stat = value;
            }
        }

        #endregion Properties
    }
}
