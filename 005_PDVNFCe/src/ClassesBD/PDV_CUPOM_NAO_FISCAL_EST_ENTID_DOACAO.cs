/*
 * Holds five numeric codes, each behind a property whose setter passes the new value to
 * Validator.ValidateProperty and only then stores it. No property here carries a validation
 * attribute, so the check finds no rule and every value of the right type is kept. The class has
 * no access modifier, so only code in its own assembly can use it.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    class PDV_CUPOM_NAO_FISCAL_EST_ENTID_DOACAO
    {
        //propriedades
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_ctr;
        private long _cd_entid;
        //--fim

        public int cd_emp
        {
            get { return _cd_emp; }

            // The MemberName literal must match the property name exactly; if the property is
            // renamed and the literal is not, ValidateProperty cannot find the member and throws
            // ArgumentException on every set.
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" }); _cd_emp = value; }
        }

        public int cd_filial
        {
            get { return _cd_filial; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" }); _cd_filial = value; }
        }

        public int cd_cx
        {
            get { return _cd_cx; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" }); _cd_cx = value; }
        }
        

        public long cd_ctr
        {
            get { return _cd_ctr; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr" }); _cd_ctr = value; }
        }

        public long cd_entid
        {
            get { return _cd_entid; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_entid" }); _cd_entid = value; }
        }
    }
}
