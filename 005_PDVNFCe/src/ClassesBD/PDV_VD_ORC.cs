/*
 * Holds five integer values for one record keyed on cd_emp, cd_filial, cd_vd and cd_orc, with
 * tp_orc_entg as the one non-key value. Every setter calls Validator.ValidateProperty first and
 * assigns only if no exception is thrown. All properties are int or long, so Required never fails
 * and any number, zero or negative, is stored.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_ORC
    {
        #region Declares Variaveis

        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        private long _cd_orc;
        /// <summary>
        /// No attribute limits tp_orc_entg to a set of codes, so any int passes.
        /// </summary>
        private int _tp_orc_entg;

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
                // MemberName must match the property name exactly, or ValidateProperty throws an
                // ArgumentException.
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
        public long cd_orc
        {
            get
            {
                return _cd_orc;
            }
            set
            {
                // cd_orc is marked Key along with cd_emp, cd_filial and cd_vd. A key built from
                // these four lets one cd_vd appear with several different cd_orc values.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_orc" });
                _cd_orc = value;
            }
        }

        [Required()]
        public int tp_orc_entg
        {
            get
            {
                return _tp_orc_entg;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_orc_entg" });
                _tp_orc_entg = value;
            }
        }

        #endregion Properties
    }
}
