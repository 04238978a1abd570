/*
 * Pairs a procedure code from enumOutrosProcedimentos with its description and an int form code,
 * validating each value in its setter before storing it.
 */
using System.ComponentModel.DataAnnotations;
using PDVNFCe.Objetos;


namespace PDVNFCe.ClassesBD
{
    class GLB_PROCD_OUTR 
    {
        //GLB_PROCD_OUTR
        public GLB_PROCD_OUTR(){}

        /// <summary>
        /// Unlike the sibling classes, this one has no FieldID property, so the column name is
        /// reached only through this public static field.
        /// </summary>
        public static string _FieldID = "cd_outr_procd";

        enumOutrosProcedimentos _cd_outr_procd;
        [Key]
        [Required]
        public enumOutrosProcedimentos cd_outr_procd
        {
            get { return this._cd_outr_procd; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "cd_outr_procd" });   this._cd_outr_procd = value; }
        }

        string _ds_outr_procd;
        /// <summary>
        /// For a string, Required rejects null, empty and whitespace-only values with this message.
        /// A new instance still reads null here, since only the setter runs the check.
        /// </summary>
        [Required(ErrorMessage="Campo descrição do procedimento deve ser informado")] 
        public string ds_outr_procd
        {
            get { return this._ds_outr_procd; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ds_outr_procd" }); this._ds_outr_procd = value; }
        }

        int _cd_outr_frm;
        [Required(ErrorMessage = "Campo codigo do formulario deve ser informado")] 
        public int cd_outr_frm
        {
            get { return this._cd_outr_frm; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_outr_frm" }); this._cd_outr_frm = value; }
        }

    }
}
