/*
 * Holds one authorization record keyed by the double cd_ctrl, naming a procedure from
 * enumOutrosProcedimentos, the cd_cx and cd_usu_autr codes, tp_procd, and separate date and time
 * values. As in the other classes here, each setter validates the value against its own property's
 * attributes before storing it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using PDVNFCe.Objetos;


namespace PDVNFCe.ClassesBD
{
    class GLB_AUTR_CONC 
    {
        //GLB_AUTR_CONC
        public GLB_AUTR_CONC(){}

        public static string _FieldID = "cd_ctrl";
        public static string FieldID
        {
            get { return GLB_AUTR_CONC._FieldID; }
            set { GLB_AUTR_CONC._FieldID = value; }
        }

        double _cd_ctrl;
        [Key]
        [Required]
        public double cd_ctrl
        {
            get { return this._cd_ctrl; }

            // cd_ctrl is a double, so whole numbers above 2^53 are not all exact: 9007199254740993
            // reads back as 9007199254740992.
            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "cd_ctrl" });   this._cd_ctrl = value; }
        }

        int _cd_cx;
        [Required(ErrorMessage="Campo codigo do caixa deve ser informado")] 
        public int cd_cx
        {
            get { return this._cd_cx; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" }); this._cd_cx = value; }
        }

        enumOutrosProcedimentos _cd_procd;
        /// <summary>
        /// Required never fails for an enum value. No rule checks that the value is a defined
        /// member, so a cast such as (enumOutrosProcedimentos)999 is stored.
        /// </summary>
        [Required(ErrorMessage = "Campo codigo do procedimento deve ser informado")] 
        public enumOutrosProcedimentos cd_procd
        {
            get { return this._cd_procd; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_procd" }); this._cd_procd = value; }
        }

        long _cd_usu_autr;
        [Required(ErrorMessage="Campo codigo do usuario da autorização deve ser informado")] 
        public long cd_usu_autr
        {
            get { return this._cd_usu_autr; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_usu_autr" }); this._cd_usu_autr = value; }
        }

        DateTime _dt_autr;
        [DataType(DataType.Date)]
        public DateTime dt_autr
        {
            get { return this._dt_autr; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "dt_autr" });   this._dt_autr = value; }
        }

        /// <summary>
        /// Date and time live in two full DateTime fields, and the DataType attributes strip
        /// nothing. dt_autr therefore keeps any time part it is given, and both fields read
        /// DateTime.MinValue until set.
        /// </summary>
        DateTime _hr_autr;
        [DataType(DataType.DateTime)]
        public DateTime hr_autr
        {
            get { return this._hr_autr; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "hr_autr" });   this._hr_autr = value; }
        }
        
        int _tp_procd;
        [Required(ErrorMessage="Campo tipo do procedimento deve ser informado")] 
        public int tp_procd
        {
            get { return this._tp_procd; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_procd" }); this._tp_procd = value; }
        }

    }
}
