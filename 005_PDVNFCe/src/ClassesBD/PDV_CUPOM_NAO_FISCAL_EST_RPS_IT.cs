/*
 * Holds one line item of a non-fiscal receipt record. It has the same four key parts as its parent
 * record, plus cd_ctr_it to number the item within it, and a product code, tax type, quantity,
 * unit price, discount and total. Every setter runs Validator.ValidateProperty before storing, but
 * no validation attributes are declared, so any value is accepted, including zero or negative
 * amounts. The class does no arithmetic: each amount is stored exactly as the caller supplies it.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CUPOM_NAO_FISCAL_EST_RPS_IT
    {
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_ctr;
        /// <summary>
        /// Together with the four parent key parts, identifies one item, so items of the same
        /// record are told apart only by this value.
        /// </summary>
        private long _cd_ctr_it;
        private long _cd_prod;
        /// <summary>
        /// A long code whose meaning is set by callers; no range or allowed values are enforced
        /// here.
        /// </summary>
        private long _tipo_imposto;
        /// <summary>
        /// The quantity is a double, so fractional quantities such as 1.5 can be stored.
        /// </summary>
        private double _qt_it;
        private double _vlr_unitario;
        private double _vlr_desconto;
        /// <summary>
        /// Not derived from the other fields: nothing ties it to qt_it * vlr_unitario -
        /// vlr_desconto. For quantity 2, unit price 5.00 and discount 1.00, it holds 9.00 only if
        /// the caller stores that.
        /// </summary>
        private double _vlr_total;
        
        public int cd_emp
        {
            get
            {
                return _cd_emp;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_emp"
                });
                _cd_emp = value;
            }
        }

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

        public long cd_ctr
        {
            get
            {
                return _cd_ctr;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_ctr"
                });
                _cd_ctr = value;
            }
        }

        public long cd_ctr_it
        {
            get
            {
                return _cd_ctr_it;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_ctr_it"
                });
                _cd_ctr_it = value;
            }
        }

        public long cd_prod
        {
            get
            {
                return _cd_prod;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "cd_prod"
                });
                _cd_prod = value;
            }
        }

        public long tipo_imposto
        {
            get
            {
                return _tipo_imposto;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "tipo_imposto"
                });
                _tipo_imposto = value;
            }
        }

        public double qt_it
        {
            get
            {
                return _qt_it;
            }
            set
            {
                // No attributes apply, so a zero or negative quantity passes and is stored.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "qt_it"
                });
                _qt_it = value;
            }
        }

        public double vlr_unitario
        {
            get
            {
                return _vlr_unitario;
            }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "vlr_unitario"
                });
                _vlr_unitario = value;
            }
        }

        public double vlr_desconto
        {
            get
            {
                return _vlr_desconto;
            }
            set
            {
                // No check relates the discount to the unit price or the total, so a discount
                // larger than the line amount is accepted.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "vlr_desconto"
                });
                _vlr_desconto = value;
            }
        }

        public double vlr_total
        {
            get
            {
                return _vlr_total;
            }
            set
            {
                // Amounts are doubles, so adding up item totals can carry small binary rounding
                // errors, for example 0.1 + 0.2 is not exactly 0.3.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null)
                {
                    MemberName = "vlr_total"
                });
                _vlr_total = value;
            }
        }
    }
}
