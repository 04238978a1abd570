/*
 * Holds one row per combination of cd_emp, cd_filial, cd_cx and cd_vd, with a date, an int status
 * and an error text. Each setter checks the incoming value against that property's data-annotation
 * attributes with Validator.ValidateProperty before storing it, and throws ValidationException if
 * one fails. A property with no attributes accepts any value of its type.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_CRM_BONUS_TOTALS
    {
        private long _cd_emp;
        private long _cd_filial;
        private long _cd_cx;
        private long _cd_vd;
        private DateTime _dt_vd;

        private int _sts_envio_crm_bonus;
        private String _descricao_erro;

        /// <summary>
        /// The four [Key] properties form a composite key. [Required] never fails on a long,
        /// because a value type cannot be null, so 0 is accepted.
        /// </summary>
        [Key]
        [Required]
        public long cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // The MemberName literal must match the property name exactly. Otherwise
                // ValidateProperty throws ArgumentException instead of validating.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }

        [Key]
        [Required]
        public long cd_filial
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
        public long cd_cx
        {
            get { return _cd_cx; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" });
                _cd_cx = value;
            }
        }

        [Key]
        [Required]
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
        /// dt_vd defaults to DateTime.MinValue until it is set. No attribute restricts the date.
        /// </summary>
        public DateTime dt_vd
        {
            get { return _dt_vd; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_vd" });
                _dt_vd = value;
            }
        }

        /// <summary>
        /// Any int is stored. The default 0 cannot be told apart from an explicit 0.
        /// </summary>
        public int sts_envio_crm_bonus
        {
            get { return _sts_envio_crm_bonus; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sts_envio_crm_bonus" });
                _sts_envio_crm_bonus = value;
            }
        }

        /// <summary>
        /// descricao_erro has no attributes, so null or any string passes.
        /// </summary>
        public string descricao_erro
        {
            get { return _descricao_erro; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "descricao_erro" });
                _descricao_erro = value;
            }
        }
    }
}
