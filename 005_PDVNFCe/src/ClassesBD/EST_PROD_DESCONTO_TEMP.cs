/*
 * Holds one row identified by six [Key] fields (cd_emp, cd_filial, cd_ctr_vd, cd_ctr_orc, cd_prod,
 * cd_it), plus a quantity and two item values. Every setter first passes the incoming value to
 * Validator.ValidateProperty for this instance, under the property's own name. It stores the value
 * in the backing field only if no ValidationException is thrown, so a failed set leaves the
 * previous value in place.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class EST_PROD_DESCONTO_TEMP
    {
        #region Atributos

        /// <summary>
        /// Static, so every instance shares it, and any assignment through FieldID changes it for
        /// all of them; it starts as the name of the cd_it property.
        /// </summary>
        public static string _FieldID = "cd_it";

        /// <summary>
        /// These backing fields stay at their default of zero until set, and within this class the
        /// property setters are the only code that writes them.
        /// </summary>
        private long _cd_ctr_orc;

        private long _cd_ctr_vd;

        private int _cd_emp;

        private int _cd_filial;

        private long _cd_prod;

        private int _cd_it;

        private double _qt_it;

        private double _vlr_item;

        private double _vlr_item_liq;

        #endregion Atributos

        #region Propriedades

        public static string FieldID { get => _FieldID; set => _FieldID = value; }

        [Key]
        [Required]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // cd_emp is a non-nullable int, so the boxed value is never null and [Required]
                // passes for any number, zero included.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        [Key]
        [Required]
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }

        [Key]
        [Required]
        public long cd_ctr_vd
        {
            get { return _cd_ctr_vd; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_vd" });
                _cd_ctr_vd = value;
            }
        }

        [Key]
        [Required]
        public long cd_ctr_orc
        {
            get { return _cd_ctr_orc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_orc" });
                _cd_ctr_orc = value;
            }
        }

        [Key]
        [Required]
        public long cd_prod
        {
            get { return _cd_prod; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_prod" });
                _cd_prod = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double qt_it
        {
            get { return _qt_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_it" });
                _qt_it = value;
            }
        }

        /// <summary>
        /// cd_it is the last of the key properties, and its name matches the starting value of
        /// FieldID.
        /// </summary>
        [Key]
        [Required]
        public int cd_it
        {
            get { return _cd_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_it" });
                _cd_it = value;
            }
        }

        /// <summary>
        /// vlr_item and vlr_item_liq carry no attributes, so their validation call only checks that
        /// the value can be assigned to a double property.
        /// </summary>
        public double vlr_item
        {
            get { return _vlr_item; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_item" });
                _vlr_item = value;
            }
        }

        public double vlr_item_liq
        {
            get { return _vlr_item_liq; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_item_liq" });
                _vlr_item_liq = value;
            }
        }


        #endregion Propriedades
    }
}
