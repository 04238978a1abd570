/*
 * Holds one row per combination of cd_emp, cd_filial, cd_cx and cd_vd, with an item number, a
 * transaction id string and a double value. Each setter validates the incoming value with
 * Validator.ValidateProperty against that property's attributes before storing it, and throws
 * ValidationException when one fails.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_IT_DOTZ
    {   
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_vd;
        private int _cd_it;
        private string _transactionid;
        private double _dotz;
                               
        /// <summary>
        /// cd_emp, cd_filial, cd_cx and cd_vd carry [Key] and together form the composite key. Only
        /// cd_vd is a long, and the rest are ints. [Required] on these value types never fails, so
        /// 0 passes.
        /// </summary>
        [Required]
        [Key]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // The MemberName literal must equal the property name, or ValidateProperty throws
                // ArgumentException.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        [Required]
        [Key]
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }

        [Required]
        [Key]
        public int cd_cx
        {
            get { return _cd_cx; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" });
                _cd_cx = value;
            }
        }

        [Required]
        [Key]
        public long cd_vd
        {
            get { return _cd_vd; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vd" });
                _cd_vd = value;
            }
        }

        /// <summary>
        /// cd_it carries no attributes and is not marked [Key], so any int, including the default
        /// 0, is accepted.
        /// </summary>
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
        /// Null or a string of any length is accepted.
        /// </summary>
        public string transactionid
        {
            get { return _transactionid; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "transactionid" });
                _transactionid = value;
            }
        }

        /// <summary>
        /// [Required] on a double never fails. Zero, negative values and NaN all pass, since a
        /// value type is never null.
        /// </summary>
        [Required]
        public double dotz
        {
            get { return _dotz; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dotz" });
                _dotz = value;
            }
        }
    }
}
