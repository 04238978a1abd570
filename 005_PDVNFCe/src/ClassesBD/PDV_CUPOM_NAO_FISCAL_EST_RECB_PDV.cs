/*
 * Holds one record with a four-part key, a code, an identifying text, a due date and an amount.
 * Every setter checks the incoming value against its property's attributes through
 * Validator.ValidateProperty before writing the backing field, so a rejected value leaves the old
 * one in place. Only ident_recb_pdv can actually be rejected, because [Required] cannot fail on
 * the int, long, double and DateTime properties.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CUPOM_NAO_FISCAL_EST_RECB_PDV
    {
        //propriedades
        private int _cd_emp;
        private int _cd_filial;
        private int _cd_cx;
        private long _cd_ctr;
        private long _cd_recb_pdv;
        private string _ident_recb_pdv;
        private DateTime _dt_vencto;
        private double _vlr_recb_pdv;
        /// <summary>
        /// Public and static, so one value is shared by every instance and can be changed directly
        /// as well as through FieldID; it starts as the name of the cd_ctr property.
        /// </summary>
        public static string _FieldID = "cd_ctr";

        //--fim

        public static string FieldID
        {
            get { return _FieldID; }

            set { _FieldID = value; }
        }

        /// <summary>
        /// [Key] on cd_emp, cd_filial, cd_cx and cd_ctr marks a composite key; [Required] on an int
        /// never fails, since an int is never null.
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

        [Required(ErrorMessage = "Campo codigo  de recebimento deve ser informado")]
        public long cd_recb_pdv
        {
            get { return _cd_recb_pdv; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_recb_pdv" }); _cd_recb_pdv = value; }
        }

        /// <summary>
        /// Null, empty or whitespace-only text fails [Required], and the setter throws
        /// ValidationException with this message; the field stays null until it is first set.
        /// </summary>
        [Required(ErrorMessage = "Campo Identificacao do recebimento deve ser informado")]
        public string ident_recb_pdv
        {
            get { return _ident_recb_pdv; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ident_recb_pdv" }); _ident_recb_pdv = value; }
        }

        [DataType(DataType.Date)]
        public DateTime dt_vencto
        {
            get { return _dt_vencto; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_vencto" }); _dt_vencto = value; }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_recb_pdv
        {
            get { return _vlr_recb_pdv; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_recb_pdv" }); _vlr_recb_pdv = value; }
        }
    }
}
