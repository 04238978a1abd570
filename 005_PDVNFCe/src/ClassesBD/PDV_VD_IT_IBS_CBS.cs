/*
 * Carries one item's IBS and CBS figures: identifying codes, cd_trib_ibs_cbs, the cst_ibs_cbs and
 * class_trib_ibs_cbs strings, vlr_bc_ibs_cbs, and three parallel groups for ibs_uf, ibs_mun and
 * cbs. Each group has a perc, a perc and vlr with the _diferimento suffix, a vlr with _dev_trib,
 * perc fields with _red and _red_efet, and a closing vlr, with a lone vlr_ibs between the second
 * and third groups. Every setter calls Validator.ValidateProperty, but no property has a
 * validation attribute, so any value passes and is stored unchanged. No setter computes or
 * cross-checks one field from another.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_IT_IBS_CBS
    {
        /// <summary>
        /// Unlike the other record classes here, none of these identifying properties carry Key or
        /// Required, so nothing in this class marks which fields identify a row.
        /// </summary>
        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        private int _cd_it;
        private long _cd_prod;
        private int _cd_trib_ibs_cbs;
        private string _cst_ibs_cbs;
        private string _class_trib_ibs_cbs;
        /// <summary>
        /// All amounts and rates from here on are double, binary floating point: 0.1 plus 0.2 gives
        /// 0.30000000000000004. The Decimal fields of PDV_VD_IT_BELTARO_INTEGRACAO hold such sums
        /// exactly, and no rounding happens in this class.
        /// </summary>
        private double _vlr_bc_ibs_cbs;
        /// <summary>
        /// _perc_ibs_uf through _vlr_ibs_uf form the ibs_uf group. _perc_ibs_mun through
        /// _vlr_ibs_mun repeat it field for field, and the cbs fields repeat it once more, so a
        /// field added to one group has no counterpart in the others unless it is added there too.
        /// </summary>
        private double _perc_ibs_uf;
        private double _perc_ibs_uf_diferimento;
        private double _vlr_ibs_uf_diferimento;
        private double _vlr_ibs_uf_dev_trib;
        private double _perc_ibs_uf_red;
        private double _perc_ibs_uf_red_efet;
        private double _vlr_ibs_uf;
        private double _perc_ibs_mun;
        private double _perc_ibs_mun_diferimento;
        private double _vlr_ibs_mun_diferimento;
        private double _vlr_ibs_mun_dev_trib;
        private double _perc_ibs_mun_red;
        private double _perc_ibs_mun_red_efet;
        private double _vlr_ibs_mun;
        /// <summary>
        /// _vlr_ibs is not derived from _vlr_ibs_uf and _vlr_ibs_mun: setting those to 1.50 and
        /// 0.50 leaves it at 0, or at its last assigned value, until it is set itself.
        /// </summary>
        private double _vlr_ibs;
        private double _perc_cbs;
        private double _perc_cbs_diferimento;
        private double _vlr_cbs_diferimento;
        private double _vlr_cbs_dev_trib;
        private double _perc_cbs_red;
        private double _perc_cbs_red_efet;
        private double _vlr_cbs;

        /// <summary>
        /// Public static and settable, so every instance shares it; it starts as the name of cd_it.
        /// </summary>
        public static string _FieldID = "cd_it";

        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }

        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // With no attributes on the property, this call only confirms that MemberName
                // names a public property of this type whose type fits the value, and it throws
                // ArgumentException otherwise; the same holds for every setter in the class.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }
        public int cd_filial
        {
            get { return _cd_filial; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" });
                _cd_filial = value;
            }
        }
        public long cd_vd
        {
            get { return _cd_vd; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vd" });
                _cd_vd = value;
            }
        }
        public int cd_it
        {
            get { return _cd_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_it" });
                _cd_it = value;
            }
        }
        public long cd_prod
        {
            get { return _cd_prod; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_prod" });
                _cd_prod = value;
            }
        }
        /// <summary>
        /// cd_trib_ibs_cbs takes any int, including 0, which is its value before the first set.
        /// </summary>
        public int cd_trib_ibs_cbs
        {
            get { return _cd_trib_ibs_cbs; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_trib_ibs_cbs" });
                _cd_trib_ibs_cbs = value;
            }
        }
        /// <summary>
        /// cst_ibs_cbs and class_trib_ibs_cbs have neither Required nor StringLength, so null, ""
        /// and strings of any length are all stored.
        /// </summary>
        public string cst_ibs_cbs
        {
            get { return _cst_ibs_cbs; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cst_ibs_cbs" });
                _cst_ibs_cbs = value;
            }
        }
        public string class_trib_ibs_cbs
        {
            get { return _class_trib_ibs_cbs; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "class_trib_ibs_cbs" });
                _class_trib_ibs_cbs = value;
            }
        }
        /// <summary>
        /// There is no Range attribute, so negative numbers, NaN and infinity pass validation just
        /// as ordinary amounts do.
        /// </summary>
        public double vlr_bc_ibs_cbs
        {
            get { return _vlr_bc_ibs_cbs; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_bc_ibs_cbs" });
                _vlr_bc_ibs_cbs = value;
            }
        }
        /// <summary>
        /// The class fixes no scale for the perc fields: 0.1 and 10 are both stored as given, and
        /// nothing limits them to 0..100.
        /// </summary>
        public double perc_ibs_uf
        {
            get { return _perc_ibs_uf; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_uf" });
                _perc_ibs_uf = value;
            }
        }
        /// <summary>
        /// perc_ibs_uf_diferimento and vlr_ibs_uf_diferimento are independent, so storing the perc
        /// does not update the vlr.
        /// </summary>
        public double perc_ibs_uf_diferimento
        {
            get { return _perc_ibs_uf_diferimento; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_uf_diferimento" });
                _perc_ibs_uf_diferimento = value;
            }
        }
        public double vlr_ibs_uf_diferimento
        {
            get { return _vlr_ibs_uf_diferimento; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ibs_uf_diferimento" });
                _vlr_ibs_uf_diferimento = value;
            }
        }
        /// <summary>
        /// vlr_ibs_uf_dev_trib follows the same rule: plain storage, with no check against the
        /// other ibs_uf fields.
        /// </summary>
        public double vlr_ibs_uf_dev_trib
        {
            get { return _vlr_ibs_uf_dev_trib; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ibs_uf_dev_trib" });
                _vlr_ibs_uf_dev_trib = value;
            }
        }
        public double perc_ibs_uf_red
        {
            get { return _perc_ibs_uf_red; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_uf_red" });
                _perc_ibs_uf_red = value;
            }
        }
        /// <summary>
        /// perc_ibs_uf_red_efet is stored apart from perc_ibs_uf_red, and setting one leaves the
        /// other as it was.
        /// </summary>
        public double perc_ibs_uf_red_efet
        {
            get { return _perc_ibs_uf_red_efet; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_uf_red_efet" });
                _perc_ibs_uf_red_efet = value;
            }
        }
        /// <summary>
        /// vlr_ibs_uf closes the ibs_uf group; it is not recomputed when vlr_bc_ibs_cbs or any
        /// ibs_uf perc changes.
        /// </summary>
        public double vlr_ibs_uf
        {
            get { return _vlr_ibs_uf; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ibs_uf" });
                _vlr_ibs_uf = value;
            }
        }
        /// <summary>
        /// The ibs_mun group starts here and matches the ibs_uf group property for property, with
        /// the same absence of checks.
        /// </summary>
        public double perc_ibs_mun
        {
            get { return _perc_ibs_mun; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_mun" });
                _perc_ibs_mun = value;
            }
        }
        public double perc_ibs_mun_diferimento
        {
            get { return _perc_ibs_mun_diferimento; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_mun_diferimento" });
                _perc_ibs_mun_diferimento = value;
            }
        }
        public double vlr_ibs_mun_diferimento
        {
            get { return _vlr_ibs_mun_diferimento; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ibs_mun_diferimento" });
                _vlr_ibs_mun_diferimento = value;
            }
        }
        public double vlr_ibs_mun_dev_trib
        {
            get { return _vlr_ibs_mun_dev_trib; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ibs_mun_dev_trib" });
                _vlr_ibs_mun_dev_trib = value;
            }
        }
        public double perc_ibs_mun_red
        {
            get { return _perc_ibs_mun_red; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_mun_red" });
                _perc_ibs_mun_red = value;
            }
        }
        public double perc_ibs_mun_red_efet
        {
            get { return _perc_ibs_mun_red_efet; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_ibs_mun_red_efet" });
                _perc_ibs_mun_red_efet = value;
            }
        }
        /// <summary>
        /// vlr_ibs_mun is likewise stored only as given, and together with vlr_ibs_uf it does not
        /// feed vlr_ibs.
        /// </summary>
        public double vlr_ibs_mun
        {
            get { return _vlr_ibs_mun; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ibs_mun" });
                _vlr_ibs_mun = value;
            }
        }
        public double vlr_ibs
        {
            get { return _vlr_ibs; }
            set
            {
                // Accepts any double: after vlr_ibs_uf = 2.00 and vlr_ibs_mun = 1.00, vlr_ibs can
                // still be set to 5.00 or 0.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ibs" });
                _vlr_ibs = value;
            }
        }
        /// <summary>
        /// The cbs group has the same fields as the IBS groups but no uf/mun split, so there is one
        /// perc_cbs and one vlr_cbs.
        /// </summary>
        public double perc_cbs
        {
            get { return _perc_cbs; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_cbs" });
                _perc_cbs = value;
            }
        }
        public double perc_cbs_diferimento
        {
            get { return _perc_cbs_diferimento; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_cbs_diferimento" });
                _perc_cbs_diferimento = value;
            }
        }
        public double vlr_cbs_diferimento
        {
            get { return _vlr_cbs_diferimento; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_cbs_diferimento" });
                _vlr_cbs_diferimento = value;
            }
        }
        public double vlr_cbs_dev_trib
        {
            get { return _vlr_cbs_dev_trib; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_cbs_dev_trib" });
                _vlr_cbs_dev_trib = value;
            }
        }
        /// <summary>
        /// perc_cbs_red and perc_cbs_red_efet, like their IBS counterparts, are two separately
        /// stored rates.
        /// </summary>
        public double perc_cbs_red
        {
            get { return _perc_cbs_red; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_cbs_red" });
                _perc_cbs_red = value;
            }
        }
        public double perc_cbs_red_efet
        {
            get { return _perc_cbs_red_efet; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_cbs_red_efet" });
                _perc_cbs_red_efet = value;
            }
        }
        /// <summary>
        /// vlr_cbs is the last field and, like every other, reaches its backing field unchanged
        /// once the attribute-free validation returns.
        /// </summary>
        public double vlr_cbs
        {
            get { return _vlr_cbs; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_cbs" });
                _vlr_cbs = value;
            }
        }
    }
}
