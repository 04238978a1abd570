/*
 * Holds stored text as a string array, identified by the four Key properties cd_emp, cd_filial,
 * cd_cx and cd_vd, together with the int codes tp_comp and sts_imp and two dates. Each setter
 * validates before storing. Required on the int properties accepts any number, 0 included, because
 * an int is never null.
 */
using System;
using System.ComponentModel.DataAnnotations;



namespace PDVNFCe.ClassesBD
{
    public class PDV_COMPROVANTES_ARMAZENADOS
    {
        //PDV_COMPROVANTES_ARMAZENADOS
        public PDV_COMPROVANTES_ARMAZENADOS(){}

        /// <summary>
        /// Static and writable, so one assignment to _FieldID or FieldID changes the name "cd_vd"
        /// for every instance.
        /// </summary>
        public static string _FieldID = "cd_vd";
        public static string FieldID
        {
            get { return PDV_COMPROVANTES_ARMAZENADOS._FieldID; }
            set { PDV_COMPROVANTES_ARMAZENADOS._FieldID = value; }
        }

        int _cd_emp;
        /// <summary>
        /// Key on four properties forms a composite identity. Key adds no validation, so these
        /// setters do not refuse duplicate combinations.
        /// </summary>
        [Key]
        [Required(ErrorMessage="Campo codigo da empresa deve ser preenchido")] 
        public int cd_emp
        {
            get { return this._cd_emp; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" }); this._cd_emp = value; }
        }

        int _cd_filial;
        [Key]
        [Required(ErrorMessage="Campo codigo da filial deve ser preenchido")] 
        public int cd_filial
        {
            get { return this._cd_filial; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" }); this._cd_filial = value; }
        }

        int _cd_cx;
        [Key]
        [Required]
        public int cd_cx
        {
            get { return this._cd_cx; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "cd_cx" });   this._cd_cx = value; }
        }

        int _cd_vd;
        [Key]
        [Required]
        public int cd_vd
        {
            get { return this._cd_vd; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "cd_vd" });   this._cd_vd = value; }
        }

        string[] _comprovante_arm;
        /// <summary>
        /// Required rejects only a null array, so an empty array or one holding null elements
        /// passes. The setter keeps the caller's array reference without copying it, so later
        /// changes to that array show through the getter.
        /// </summary>
        [Required(ErrorMessage = "comprovante armazenado")] 
        public string[] comprovante_arm
        {
            get { return this._comprovante_arm; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "comprovante_arm" }); this._comprovante_arm = value; }
        }

        int _tp_comp;
        [Required(ErrorMessage = "Tipo de comprovante.")] 
        public int tp_comp
        {
            get { return this._tp_comp; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_comp" }); this._tp_comp = value; }
        }

        int _sts_imp;
        /// <summary>
        /// tp_comp and sts_imp take any int, since no rule limits them to known codes. 0 is both
        /// the default and an accepted value.
        /// </summary>
        [Required(ErrorMessage = "Status de impressão.")] 
        public int sts_imp
        {
            get { return this._sts_imp; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sts_imp" }); this._sts_imp = value; }
        }

        DateTime _dt_cad;
        /// <summary>
        /// dt_cad and dt_vd read DateTime.MinValue until set, and DataType.Date removes no time
        /// part from the stored value.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime dt_cad
        {
            get { return this._dt_cad; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "dt_cad" });   this._dt_cad = value; }
        }

        DateTime _dt_vd;
        [DataType(DataType.Date)]
        public DateTime dt_vd
        {
            get { return this._dt_vd; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "dt_vd" });   this._dt_vd = value; }
        }



    }
}
