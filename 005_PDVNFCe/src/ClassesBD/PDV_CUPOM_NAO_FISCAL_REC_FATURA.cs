/*
 * Holds a record keyed by five properties, with a due date, several double amounts, a group of int
 * codes, and text and date fields. Each setter calls Validator.ValidateProperty with its own
 * property name before assigning, so a value that fails an attribute throws ValidationException
 * and is not stored. Of the attributed properties only nrfatura can fail, being the one string
 * marked [Required]; the int and double ones always pass. Backing fields for the later properties
 * are declared at the end of the class, which C# allows in any order.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CUPOM_NAO_FISCAL_REC_FATURA
    {
        //propriedades
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_ctr;
        private int _cd_rc_deb;
        private DateTime _dt_vencto;
        private double _vlr_sld_dp;
        private double _vlr_min_pgto;
        private double _vlr_tot_recbto;
        /// <summary>
        /// Static and public, so one value serves all instances and any code may overwrite it
        /// directly or through FieldID; it defaults to the cd_ctr property name.
        /// </summary>
        public static string _FieldID = "cd_ctr";
        //--fim

        //propriedades protheus
        private int _cd_ctr_pgto;

        private int _cd_ctr_fecha;
        private int _tp_pgto_offline;
        private int _st_paga;
        private double _vlr_pago;

        //--fim propriedades protheus

        public static string FieldID
        {
            get { return _FieldID; }

            set { _FieldID = value; }
        }

        /// <summary>
        /// cd_emp, cd_filial, cd_cx, cd_ctr and cd_rc_deb all carry [Key], forming a five-part
        /// composite key; [Required] on these numeric types cannot fail.
        /// </summary>
        [Key]
        [Required]

        public int cd_emp
        {
            get { return _cd_emp; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" }); _cd_emp = value; }
        }

        [Key]
        [Required]

        public int cd_filial
        {
            get { return _cd_filial; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" }); _cd_filial = value; }
        }

        [Key]

        [Required]
        public int cd_cx
        {
            get { return _cd_cx; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" }); _cd_cx = value; }
        }

        [Key]

        [Required]
        public long cd_ctr
        {
            get { return _cd_ctr; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr" }); _cd_ctr = value; }
        }

        [Key]

        [Required]
        public int cd_rc_deb
        {
            get { return _cd_rc_deb; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_rc_deb" }); _cd_rc_deb = value; }
        }

        /// <summary>
        /// Without [Required], and being a DateTime, this stays at DateTime.MinValue until set.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime dt_vencto
        {
            get { return _dt_vencto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_vencto" }); _dt_vencto = value; }
        }

        /// <summary>
        /// [Required] cannot reject a double and DataType.Currency only describes the value, so any
        /// amount, negative ones included, is stored as given.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_sld_dp
        {
            get { return _vlr_sld_dp; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_sld_dp" }); _vlr_sld_dp = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_min_pgto
        {
            get { return _vlr_min_pgto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_min_pgto" }); _vlr_min_pgto = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_tot_recbto
        {
            // vlr_tot_recbto is only stored; no setter checks it against vlr_sld_dp or
            // vlr_min_pgto.
            get { return _vlr_tot_recbto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_tot_recbto" }); _vlr_tot_recbto = value; }
        }

        //--fim propriedades e validacoes

        [Required]
        [DataType(DataType.Currency)]
        public int cd_ctr_pgto
        {
            get { return _cd_ctr_pgto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_pgto" }); _cd_ctr_pgto = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public int cd_ctr_fecha
        {
            get { return _cd_ctr_fecha; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_fecha" }); _cd_ctr_fecha = value; }
        }

        /// <summary>
        /// Every int is accepted here: neither [Required] nor DataType can reject a value-type
        /// number.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public int tp_pgto_offline
        {
            get { return _tp_pgto_offline; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_pgto_offline" }); _tp_pgto_offline = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public int st_paga
        {
            get { return _st_paga; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_paga" }); _st_paga = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_pago
        {
            get { return _vlr_pago; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_pago" }); _vlr_pago = value; }
        }

        /// <summary>
        /// This is the only setter in the class that an attribute can make throw: null, empty or
        /// whitespace-only text fails [Required] with the default message, and _nrfatura keeps its
        /// previous value, which is null until first set.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public string nrfatura
        {
            get { return _nrfatura; }
            // Each MemberName literal must equal its property's name; after a rename that leaves
            // the literal behind, ValidateProperty throws ArgumentException because the member is
            // not found.
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nrfatura" }); _nrfatura = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlrjuros
        {
            get { return _vlrjuros; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlrjuros" }); _vlrjuros = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_origin_fatura
        {
            get { return _vlr_origin_fatura; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_origin_fatura" }); _vlr_origin_fatura = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlrdesconto
        {
            get { return _vlrdesconto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlrdesconto" }); _vlrdesconto = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlrtotal
        {
            // vlrtotal is stored as given; nothing here derives it from vlrjuros, vlrdesconto or
            // the other amounts.
            get { return _vlrtotal; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlrtotal" }); _vlrtotal = value; }
        }

        /// <summary>
        /// Backing fields for nrfatura through vlrtotal; their placement after the properties that
        /// use them has no effect on behaviour.
        /// </summary>
        private string _nrfatura;
        private double _vlrjuros;
        private double _vlrdesconto;
        private double _vlrtotal;

        /// <summary>
        /// filial_origem, dt_lancto and nrdoc carry no attributes, so ValidateProperty passes any
        /// value, a null nrdoc included.
        /// </summary>
        public int filial_origem
        {
            get { return _filial_origem; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "filial_origem" }); _filial_origem = value; }
        }

        public DateTime dt_lancto
        {
            get { return _dt_lancto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_lancto" }); _dt_lancto = value; }
        }

        public string nrdoc
        {
            get { return _nrdoc; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nrdoc" }); _nrdoc = value; }
        }

        private int _filial_origem;
        private DateTime _dt_lancto;
        private string _nrdoc;
        /// <summary>
        /// Backs vlr_origin_fatura; like every double field here it is 0 until set.
        /// </summary>
        private double _vlr_origin_fatura;
    }
}
