/*
 * Holds one row keyed by rps_id and rps_it_id, made of int codes, string codes, and decimal
 * percentages and amounts stored as plain properties. Every property is backed by a private field,
 * and each setter runs Validator.ValidateProperty on the incoming value before it stores it. If an
 * attribute fails, the setter throws ValidationException and the old value stays in place. Only
 * the two key properties carry attributes. The other setters go through the private Validate
 * helper and, having no attributes to check, accept any value of their type. Nothing is computed
 * here: values are stored exactly as assigned, and fields keep their type defaults until a setter
 * runs.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Has only the implicit parameterless constructor, so callers create an instance and then
    /// assign properties one at a time. Each assignment validates that one property only, never the
    /// object as a whole.
    /// </summary>
    public class EST_RPS_IT_IBS_CBS
    {
        /// <summary>
        /// Backing fields for the two key properties. As longs they start at 0, and a new instance
        /// keeps 0 until the setters run.
        /// </summary>
        private long _rps_id;
        private long _rps_it_id;
        /// <summary>
        /// The int fields default to 0 and the string fields to null. None of their properties
        /// restricts the value.
        /// </summary>
        private int _finNFSe;
        private int _indFinal;
        private int _indDest;
        private string _cIndOp;
        private string _cst;
        private string _cClassTrib;
        private string _cCredPres;
        private string _cstReg;
        private string _cClassTribReg;
        private decimal _pDifUf;
        private decimal _pDifMun;
        private decimal _pDifCbs;
        private int _tpOper;
        private string _refNFSe;
        private int _tpEnteGov;
        private string _cLocalidadeIncid;
        private string _xLocalidadeIncid;        
        /// <summary>
        /// The decimal fields keep the exact scale they are given, so 12.50m stays 12.50 and
        /// 0.123456m keeps all six places. Nothing in this class rounds them.
        /// </summary>
        private decimal _vBc;
        private decimal _vCalcReeRepRes;
        private decimal _pIbsUf;
        private decimal _pRedAliqUf;
        private decimal _pAliqEfetUf;
        private decimal _pIbsMun;
        private decimal _pRedAliqMun;
        private decimal _pAliqEfetMun;
        private decimal _pCbs;
        private decimal _pRedAliqCbs;
        private decimal _pAliqEfetCbs;
        private decimal _pRedAliqCompraGov;
        private decimal _pEfetIbsUfRegular;
        private decimal _vTribIbsUfRegular;
        private decimal _pEfetIbsMunRegular;
        private decimal _vTribIbsMunRegular;
        private decimal _pEfetCbsRegular;
        private decimal _vTribCbsRegular;
        private decimal _pEfetIbsUfCompraGov;
        private decimal _vTribIbsUfCompraGov;
        private decimal _pEfetCbsCompraGov;
        private decimal _pEfetIbsMunCompraGov;
        private decimal _vTribIbsMunCompraGov;
        private decimal _vTribCbsCompraGov;
        private decimal _pCredPresumidoIbs;
        private decimal _vCredPresumidoIbs;
        private decimal _vDifIbsUf;
        private decimal _vDifIbsMun;
        private decimal _vDifCbs;
        private decimal _pCredPresumidoCbs;
        private decimal _vCredPresumidoCbs;
        /// <summary>
        /// The tot_-prefixed fields sit on the same row as the others. Nothing here fills them from
        /// the other fields, so they stay 0 unless a caller sets them.
        /// </summary>
        private decimal _vTotNF;
        private decimal _tot_pAliqEfeRegIbsUf;
        private decimal _tot_vTribRegIbsUf;
        private decimal _tot_pAliqEfeRegIbsMun;
        private decimal _tot_vTribRegIbsMun;
        private decimal _tot_pAliqEfeRegCbs;
        private decimal _tot_vTribRegCbs;
        private decimal _tot_pIbsUf;
        private decimal _tot_vIbsUf;
        private decimal _tot_pIbsMun;
        private decimal _tot_vIbsMun;
        private decimal _tot_pCbs;
        private decimal _tot_vCbs;
        private decimal _tot_vIbsTot;
        private decimal _tot_pCredPresIbs;
        private decimal _tot_vCredPresIbs;
        private decimal _tot_vDifUf;
        private decimal _tot_vDifMun;

        /// <summary>
        /// Putting [Key] on both rps_id and rps_it_id marks the pair as a composite key for tools
        /// that read data annotations. [Required] can never fail on a long, because a value type is
        /// never null, so 0 is accepted.
        /// </summary>
        [Key]
        [Required]
        public long rps_id
        {
            get { return _rps_id; }
            set
            {
                // The key setters call the validator inline instead of through Validate. The
                // MemberName string must match the property name exactly, because ValidateProperty
                // looks the property up by that name and throws ArgumentException when it finds
                // none.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "rps_id" });
                _rps_id = value;
            }
        }

        [Key]
        [Required]
        public long rps_it_id
        {
            get { return _rps_it_id; }
            set
            {
                // Same check as in rps_id. The attributes are read from rps_it_id, so for example
                // rps_it_id = -1 passes [Required] and is stored.
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "rps_it_id" });
                _rps_it_id = value;
            }
        }

        /// <summary>
        /// From here on, every setter passes its own name to Validate. These properties carry no
        /// attributes, so validation only resolves the name and checks the value's type, and then
        /// the assignment goes ahead.
        /// </summary>
        public int finNFSe
        {
            get { return _finNFSe; }
            set 
            { 
                this.Validate(value, "finNFSe");
                _finNFSe = value;
            }
        }

        public int indFinal
        {
            get { return _indFinal; }
            set
            {
                this.Validate(value, "indFinal");
                _indFinal = value;
            }
        }

        public int indDest
        {
            get { return _indDest; }
            set
            {
                this.Validate(value, "indDest");
                _indDest = value;
            }
        }

        /// <summary>
        /// String properties accept null and any length. For example, cIndOp = null stores null
        /// without a ValidationException.
        /// </summary>
        public string cIndOp
        {
            get { return _cIndOp; }
            set
            {
                this.Validate(value, "cIndOp");
                _cIndOp = value;
            }
        }

        public string cst
        {
            get { return _cst; }
            set
            {
                this.Validate(value, "cst");
                _cst = value;
            }
        }

        public string cClassTrib
        {
            get { return _cClassTrib; }
            set
            {
                this.Validate(value, "cClassTrib");
                _cClassTrib = value;
            }
        }

        public string cCredPres
        {
            get { return _cCredPres; }
            set
            {
                this.Validate(value, "cCredPres");
                _cCredPres = value;
            }
        }

        public string cstReg
        {
            get { return _cstReg; }
            set
            {
                this.Validate(value, "cstReg");
                _cstReg = value;
            }
        }

        public string cClassTribReg
        {
            get { return _cClassTribReg; }
            set
            {
                this.Validate(value, "cClassTribReg");
                _cClassTribReg = value;
            }
        }

        /// <summary>
        /// Negative or very large decimals are stored unchanged. For example, pDifUf = -5m passes
        /// because no range attribute is present.
        /// </summary>
        public decimal pDifUf
        {
            get { return _pDifUf; }
            set
            {
                this.Validate(value, "pDifUf");
                _pDifUf = value;
            }
        }

        public decimal pDifMun
        {
            get { return _pDifMun; }
            set
            {
                this.Validate(value, "pDifMun");
                _pDifMun = value;
            }
        }

        public decimal pDifCbs
        {
            get { return _pDifCbs; }
            set
            {
                this.Validate(value, "pDifCbs");
                _pDifCbs = value;
            }
        }

        /// <summary>
        /// Any int is accepted, including 0. Since 0 is also the default, an unset tpOper looks the
        /// same as one set to 0.
        /// </summary>
        public int tpOper
        {
            get { return _tpOper; }
            set
            {
                this.Validate(value, "tpOper");
                _tpOper = value;
            }
        }

        public string refNFSe
        {
            get { return _refNFSe; }
            set
            {
                this.Validate(value, "refNFSe");
                _refNFSe = value;
            }
        }

        public int tpEnteGov
        {
            get { return _tpEnteGov; }
            set
            {
                this.Validate(value, "tpEnteGov");
                _tpEnteGov = value;
            }
        }

        public string cLocalidadeIncid
        {
            get { return _cLocalidadeIncid; }
            set
            {
                this.Validate(value, "cLocalidadeIncid");
                _cLocalidadeIncid = value;
            }
        }

        public string xLocalidadeIncid
        {
            get { return _xLocalidadeIncid; }
            set
            {
                this.Validate(value, "xLocalidadeIncid");
                _xLocalidadeIncid = value;
            }
        }

        /// <summary>
        /// vBc is independent storage. Assigning it does not recompute any percentage or amount
        /// property.
        /// </summary>
        public decimal vBc
        {
            get { return _vBc; }
            set
            {
                this.Validate(value, "vBc");
                _vBc = value;
            }
        }

        public decimal vCalcReeRepRes
        {
            get { return _vCalcReeRepRes; }
            set
            {
                this.Validate(value, "vCalcReeRepRes");
                _vCalcReeRepRes = value;
            }
        }

        /// <summary>
        /// pIbsUf, pRedAliqUf and pAliqEfetUf are stored separately. The class never combines them,
        /// so whatever the caller computes is what gets kept.
        /// </summary>
        public decimal pIbsUf
        {
            get { return _pIbsUf; }
            set
            {
                this.Validate(value, "pIbsUf");
                _pIbsUf = value;
            }
        }

        public decimal pRedAliqUf
        {
            get { return _pRedAliqUf; }
            set
            {
                this.Validate(value, "pRedAliqUf");
                _pRedAliqUf = value;
            }
        }

        public decimal pAliqEfetUf
        {
            get { return _pAliqEfetUf; }
            set
            {
                this.Validate(value, "pAliqEfetUf");
                _pAliqEfetUf = value;
            }
        }

        public decimal pIbsMun
        {
            get { return _pIbsMun; }
            set
            {
                this.Validate(value, "pIbsMun");
                _pIbsMun = value;
            }
        }

        public decimal pRedAliqMun
        {
            get { return _pRedAliqMun; }
            set
            {
                this.Validate(value, "pRedAliqMun");
                _pRedAliqMun = value;
            }
        }

        public decimal pAliqEfetMun
        {
            get { return _pAliqEfetMun; }
            set
            {
                this.Validate(value, "pAliqEfetMun");
                _pAliqEfetMun = value;
            }
        }

        public decimal pCbs
        {
            get { return _pCbs; }
            set
            {
                this.Validate(value, "pCbs");
                _pCbs = value;
            }
        }

        public decimal pRedAliqCbs
        {
            get { return _pRedAliqCbs; }
            set
            {
                this.Validate(value, "pRedAliqCbs");
                _pRedAliqCbs = value;
            }
        }

        public decimal pAliqEfetCbs
        {
            get { return _pAliqEfetCbs; }
            set
            {
                this.Validate(value, "pAliqEfetCbs");
                _pAliqEfetCbs = value;
            }
        }

        public decimal pRedAliqCompraGov
        {
            get { return _pRedAliqCompraGov; }
            set
            {
                this.Validate(value, "pRedAliqCompraGov");
                _pRedAliqCompraGov = value;
            }
        }

        public decimal pEfetIbsUfRegular
        {
            get { return _pEfetIbsUfRegular; }
            set
            {
                this.Validate(value, "pEfetIbsUfRegular");
                _pEfetIbsUfRegular = value;
            }
        }

        public decimal vTribIbsUfRegular
        {
            get { return _vTribIbsUfRegular; }
            set
            {
                this.Validate(value, "vTribIbsUfRegular");
                _vTribIbsUfRegular = value;
            }
        }

        public decimal pEfetIbsMunRegular
        {
            get { return _pEfetIbsMunRegular; }
            set
            {
                this.Validate(value, "pEfetIbsMunRegular");
                _pEfetIbsMunRegular = value;
            }
        }

        public decimal vTribIbsMunRegular
        {
            get { return _vTribIbsMunRegular; }
            set
            {
                this.Validate(value, "vTribIbsMunRegular");
                _vTribIbsMunRegular = value;
            }
        }

        public decimal pEfetCbsRegular
        {
            get { return _pEfetCbsRegular; }
            set
            {
                this.Validate(value, "pEfetCbsRegular");
                _pEfetCbsRegular = value;
            }
        }

        public decimal vTribCbsRegular
        {
            get { return _vTribCbsRegular; }
            set
            {
                this.Validate(value, "vTribCbsRegular");
                _vTribCbsRegular = value;
            }
        }

        /// <summary>
        /// From here on, properties are declared in a different order from their backing fields.
        /// Each getter and setter still pairs with the field of the same name, so a new property
        /// has to be wired to its field by name, not by position.
        /// </summary>
        public decimal pEfetIbsUfCompraGov
        {
            get { return _pEfetIbsUfCompraGov; }
            set
            {
                this.Validate(value, "pEfetIbsUfCompraGov");
                _pEfetIbsUfCompraGov = value;
            }
        }
        
        public decimal pCredPresumidoIbs
        {
            get { return _pCredPresumidoIbs; }
            set
            {
                this.Validate(value, "pCredPresumidoIbs");
                _pCredPresumidoIbs = value;
            }
        }

        public decimal vCredPresumidoIbs
        {
            get { return _vCredPresumidoIbs; }
            set
            {
                this.Validate(value, "vCredPresumidoIbs");
                _vCredPresumidoIbs = value;
            }
        }

        public decimal vTribCbsCompraGov
        {
            get { return _vTribCbsCompraGov; }
            set
            {
                this.Validate(value, "vTribCbsCompraGov");
                _vTribCbsCompraGov = value;
            }
        }

        public decimal vTribIbsMunCompraGov
        {
            get { return _vTribIbsMunCompraGov; }
            set
            {
                this.Validate(value, "vTribIbsMunCompraGov");
                _vTribIbsMunCompraGov = value;
            }
        }

        public decimal pEfetIbsMunCompraGov
        {
            get { return _pEfetIbsMunCompraGov; }
            set
            {
                this.Validate(value, "pEfetIbsMunCompraGov");
                _pEfetIbsMunCompraGov = value;
            }
        }

        public decimal pEfetCbsCompraGov
        {
            get { return _pEfetCbsCompraGov; }
            set
            {
                this.Validate(value, "pEfetCbsCompraGov");
                _pEfetCbsCompraGov = value;
            }
        }

        public decimal vTribIbsUfCompraGov
        {
            get { return _vTribIbsUfCompraGov; }
            set
            {
                this.Validate(value, "vTribIbsUfCompraGov");
                _vTribIbsUfCompraGov = value;
            }
        }

        public decimal vCredPresumidoCbs
        {
            get { return _vCredPresumidoCbs; }
            set
            {
                this.Validate(value, "vCredPresumidoCbs");
                _vCredPresumidoCbs = value;
            }
        }

        public decimal pCredPresumidoCbs
        {
            get { return _pCredPresumidoCbs; }
            set
            {
                this.Validate(value, "pCredPresumidoCbs");
                _pCredPresumidoCbs = value;
            }
        }

        public decimal vDifCbs
        {
            get { return _vDifCbs; }
            set
            {
                this.Validate(value, "vDifCbs");
                _vDifCbs = value;
            }
        }

        public decimal vDifIbsMun
        {
            get { return _vDifIbsMun; }
            set
            {
                this.Validate(value, "vDifIbsMun");
                _vDifIbsMun = value;
            }
        }       

        public decimal vDifIbsUf
        {
            get { return _vDifIbsUf; }
            set
            {
                this.Validate(value, "vDifIbsUf");
                _vDifIbsUf = value;
            }
        }

        /// <summary>
        /// vTotNF is stored per item row like every other value. The class holds no link to other
        /// rows and sums nothing.
        /// </summary>
        public decimal vTotNF
        {
            get { return _vTotNF; }
            set
            {
                this.Validate(value, "vTotNF");
                _vTotNF = value;
            }
        }

        public decimal tot_pAliqEfeRegIbsUf
        {
            get { return _tot_pAliqEfeRegIbsUf; }
            set
            {
                this.Validate(value, "tot_pAliqEfeRegIbsUf");
                _tot_pAliqEfeRegIbsUf = value;
            }
        }

        public decimal tot_vTribRegIbsUf
        {
            get { return _tot_vTribRegIbsUf; }
            set
            {
                this.Validate(value, "tot_vTribRegIbsUf");
                _tot_vTribRegIbsUf = value;
            }
        }

        public decimal tot_pAliqEfeRegIbsMun
        {
            get { return _tot_pAliqEfeRegIbsMun; }
            set
            {
                this.Validate(value, "tot_pAliqEfeRegIbsMun");
                _tot_pAliqEfeRegIbsMun = value;
            }
        }

        public decimal tot_vTribRegIbsMun
        {
            get { return _tot_vTribRegIbsMun; }
            set
            {
                this.Validate(value, "tot_vTribRegIbsMun");
                _tot_vTribRegIbsMun = value;
            }
        }

        public decimal tot_pAliqEfeRegCbs
        {
            get { return _tot_pAliqEfeRegCbs; }
            set
            {
                this.Validate(value, "tot_pAliqEfeRegCbs");
                _tot_pAliqEfeRegCbs = value;
            }
        }

        public decimal tot_vTribRegCbs
        {
            get { return _tot_vTribRegCbs; }
            set
            {
                this.Validate(value, "tot_vTribRegCbs");
                _tot_vTribRegCbs = value;
            }
        }

        public decimal tot_pIbsUf
        {
            get { return _tot_pIbsUf; }
            set
            {
                this.Validate(value, "tot_pIbsUf");
                _tot_pIbsUf = value;
            }
        }

        public decimal tot_vIbsUf
        {
            get { return _tot_vIbsUf; }
            set
            {
                this.Validate(value, "tot_vIbsUf");
                _tot_vIbsUf = value;
            }
        }

        public decimal tot_pIbsMun
        {
            get { return _tot_pIbsMun; }
            set
            {
                this.Validate(value, "tot_pIbsMun");
                _tot_pIbsMun = value;
            }
        }

        public decimal tot_vIbsMun
        {
            get { return _tot_vIbsMun; }
            set
            {
                this.Validate(value, "tot_vIbsMun");
                _tot_vIbsMun = value;
            }
        }

        public decimal tot_pCbs
        {
            get { return _tot_pCbs; }
            set
            {
                this.Validate(value, "tot_pCbs");
                _tot_pCbs = value;
            }
        }

        public decimal tot_vCbs
        {
            get { return _tot_vCbs; }
            set
            {
                this.Validate(value, "tot_vCbs");
                _tot_vCbs = value;
            }
        }

        /// <summary>
        /// Like the other tot_ values, tot_vIbsTot is plain storage. It is not checked against
        /// tot_vIbsUf plus tot_vIbsMun or against any other field.
        /// </summary>
        public decimal tot_vIbsTot
        {
            get { return _tot_vIbsTot; }
            set
            {
                this.Validate(value, "tot_vIbsTot");
                _tot_vIbsTot = value;
            }
        }

        public decimal tot_pCredPresIbs
        {
            get { return _tot_pCredPresIbs; }
            set
            {
                this.Validate(value, "tot_pCredPresIbs");
                _tot_pCredPresIbs = value;
            }
        }

        public decimal tot_vCredPresIbs
        {
            get { return _tot_vCredPresIbs; }
            set
            {
                this.Validate(value, "tot_vCredPresIbs");
                _tot_vCredPresIbs = value;
            }
        }

        public decimal tot_vDifUf
        {
            get { return _tot_vDifUf; }
            set
            {
                this.Validate(value, "tot_vDifUf");
                _tot_vDifUf = value;
            }
        }

        /// <summary>
        /// This is the last property and follows the same shape as the others: a private field, a
        /// getter, and a setter that calls Validate with the exact property name before assigning.
        /// </summary>
        public decimal tot_vDifMun
        {
            get { return _tot_vDifMun; }
            set
            {
                this.Validate(value, "tot_vDifMun");
                _tot_vDifMun = value;
            }
        }

        /// <summary>
        /// Shared by every non-key setter. The value arrives boxed as object. Each call builds a
        /// fresh ValidationContext with no service provider and no items, naming this instance and
        /// the member.
        /// </summary>
        private void Validate(Object value, string memberName)
        {
            // Throws ValidationException for a failing attribute and returns quietly when the
            // property has none. Throws ArgumentException when memberName is not a public property
            // of this type.
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = memberName });
        }
    }
}
