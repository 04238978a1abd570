/*
 * Keeps one record whose setters check each new value with the data-annotation Validator before
 * storing it. An invalid value throws ValidationException before the field is assigned, so the old
 * value stays. Fields start at 0 or null without passing that check.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD_BELTARO_INTEGRACAO_BINS
    {
        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        private string _cod_bin;
        private string _ultimos_4_digitos;

        /// <summary>
        /// Public, mutable and static, so setting FieldID changes it for every instance; it starts
        /// as the name of the cod_bin property.
        /// </summary>
        public static string _FieldID = "cod_bin";

        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }

        /// <summary>
        /// Validator ignores Key, and Required never fails for a value type, so cd_emp, cd_filial
        /// and cd_vd accept any number, 0 included.
        /// </summary>
        [Key]
        [Required]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });
                _cd_emp = value;
            }
        }
        [Key]
        [Required]
        public int cd_filial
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
        /// Both attributes apply here: Required throws for null, "" or whitespace only, and
        /// StringLength(6) throws for "1234567", while "123456" is stored.
        /// </summary>
        [Key]
        [Required]
        [StringLength(6, ErrorMessage = "Campo cod_bin não pode conter mais que 6 caracteres.")]
        public string cod_bin
        {
            get { return _cod_bin; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cod_bin" });
                _cod_bin = value;
            }
        }
        /// <summary>
        /// StringLength lets null through, so this property may stay unset; "1234" is stored and
        /// "12345" throws.
        /// </summary>
        [StringLength(4, ErrorMessage = "Campo ultimos_4_digitos não pode conter mais que 4 caracteres.")]
        public string ultimos_4_digitos
        {
            get { return _ultimos_4_digitos; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ultimos_4_digitos" });
                _ultimos_4_digitos = value;
            }
        }
    }
}
