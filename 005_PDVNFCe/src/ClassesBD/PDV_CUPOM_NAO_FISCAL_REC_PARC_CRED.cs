/*
 * Holds a record keyed by five properties, with a double amount, a group of int codes and a paid
 * amount. Every setter runs Validator.ValidateProperty for its own property before storing the
 * value. All properties are int or double, so neither [Required] nor DataType can reject anything
 * and every set succeeds. Unlike the two classes before it, this one defines no static FieldID.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CUPOM_NAO_FISCAL_REC_PARC_CRED
    {
        //propriedades
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_ctr;
        private int _cd_ctr_parc;
        private double _vlr_parc;
        //--fim

        //propriedades protheus
        private int _cd_ctr_pgto;

        private int _tp_pgto_offline;
        private int _st_paga;
        private double _vlr_pago;

        //--fim propriedades protheus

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

        /// <summary>
        /// cd_ctr_parc is the fifth [Key] part after cd_emp, cd_filial, cd_cx and cd_ctr, so
        /// records that share the first four parts are told apart by this one.
        /// </summary>
        [Key]

        [Required]
        public int cd_ctr_parc
        {
            get { return _cd_ctr_parc; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_parc" }); _cd_ctr_parc = value; }
        }

        /// <summary>
        /// DataType.Date on a double only describes it; the check still accepts any number, so
        /// vlr_parc is stored as given.
        /// </summary>
        [DataType(DataType.Date)]
        public double vlr_parc
        {
            get { return _vlr_parc; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_parc" }); _vlr_parc = value; }
        }

        //--fim propriedades e validacoes

        [DataType(DataType.Date)]
        public int cd_ctr_pgto
        {
            // cd_ctr_pgto has no [Required], which makes no difference for an int: any value is
            // accepted.
            get { return _cd_ctr_pgto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_pgto" }); _cd_ctr_pgto = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public int tp_pgto_offline
        {
            get { return _tp_pgto_offline; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_pgto_offline" }); _tp_pgto_offline = value; }
        }

        /// <summary>
        /// [Required] on an int never fails, so the setter never produces this message; st_paga is
        /// 0 until set.
        /// </summary>
        [Required(ErrorMessage = "Campo status do cupom nao fiscal deve ser informado")]
        public int st_paga
        {
            get { return _st_paga; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_paga" }); _st_paga = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_pago
        {
            // vlr_pago is not compared with vlr_parc by any code here; each is stored
            // independently.
            get { return _vlr_pago; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_pago" }); _vlr_pago = value; }
        }
    }
}
