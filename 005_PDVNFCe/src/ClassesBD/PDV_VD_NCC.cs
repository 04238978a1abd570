/*
 * Holds five values for one record keyed on cd_emp, cd_filial, cd_vd and cd_ctr_ncc, each setter
 * checking the new value with Validator.ValidateProperty before assigning it. All five properties
 * are numeric, so the Required attributes reject no value of the right type.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_NCC
    {
        #region Declares Variaveis

        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        /// <summary>
        /// cd_ctr_ncc is a double that is part of the key. Equality on it compares floating-point
        /// values exactly, so 1.0 and 1.0000000001 count as different keys.
        /// </summary>
        private double _cd_ctr_ncc;
        private double _vlr_ncc;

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
                // Validation runs before the assignment, so a thrown exception leaves _cd_emp at
                // its prior value.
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
        public double cd_ctr_ncc
        {
            get
            {
                return _cd_ctr_ncc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_ncc" });
                _cd_ctr_ncc = value;
            }
        }

        /// <summary>
        /// DataType.Currency only tags the value for display and accepts any double, so negative or
        /// NaN amounts are stored.
        /// </summary>
        [Required()]
        [DataType(DataType.Currency)]
        public double vlr_ncc
        {
            get
            {
                return _vlr_ncc;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ncc" });
                _vlr_ncc = value;
            }
        }

        #endregion Properties
    }
}
