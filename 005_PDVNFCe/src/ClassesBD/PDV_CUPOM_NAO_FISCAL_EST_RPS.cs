/*
 * Carries only the four-part key (cd_emp, cd_filial, cd_cx, cd_ctr) of a non-fiscal receipt
 * record. Each setter still runs Validator.ValidateProperty before storing, but no validation
 * attributes are declared on these properties, so any value is accepted. The key parts match those
 * of the other receipt classes, which lets the records be matched by the same four values.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CUPOM_NAO_FISCAL_EST_RPS
    {
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_ctr;
        
        public int cd_emp
        {
            
            get
            {
                return _cd_emp;
            }
            set
            {
                // With no attributes on cd_emp, this call has no rule to apply; it exists so that
                // each setter follows the same validate-then-store order.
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
                // cd_ctr is a long, unlike the int key parts, matching the type used for cd_ctr in
                // the related receipt classes.
                _cd_ctr = value;
            }
        }
       
    }
}
