/*
 * Holds a row keyed by cd_emp, cd_filial and cd_cx, with dt_mov, the range nr_cupom_ini to
 * nr_cupom_fim, the net amount vlr_vd_liq, the user cd_usu, dt_cad, flag_consolidado and the
 * amounts vl_receb and vl_serv. Each setter validates first and stores only if validation returns,
 * so a failing value raises an exception and the old value stays. Properties never set read as 0
 * or DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;



namespace PDVNFCe.ClassesBD
{
    class PDV_CONSLD_VD 
    {
        //PDV_CONSLD_VD
        public PDV_CONSLD_VD(){}

        /// <summary>
        /// The shared column name here is "dt_mov". It is static and writable, so any assignment
        /// affects every instance.
        /// </summary>
        public static string _FieldID = "dt_mov";
        public static string FieldID
        {
            get { return PDV_CONSLD_VD._FieldID; }
            set { PDV_CONSLD_VD._FieldID = value; }
        }

        int _cd_emp;
        /// <summary>
        /// Key on cd_emp, cd_filial and cd_cx gives a three-part identity. No setter checks
        /// uniqueness, and Required on these ints accepts 0.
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

        DateTime _dt_mov;
        [DataType(DataType.Date)]
        public DateTime dt_mov
        {
            get { return this._dt_mov; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "dt_mov" });   this._dt_mov = value; }
        }

        /// <summary>
        /// Both coupon numbers are doubles with no ordering rule between them, so nr_cupom_ini 120
        /// with nr_cupom_fim 100 is accepted. Whole numbers up to 2^53 stay exact.
        /// </summary>
        double _nr_cupom_ini;
        [Required(ErrorMessage="Campo numero do coo inicial deve ser informado")] 
        public double nr_cupom_ini
        {
            get { return this._nr_cupom_ini; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cupom_ini" }); this._nr_cupom_ini = value; }
        }

        double _nr_cupom_fim;
        [Required(ErrorMessage="Campo numero do coo final deve ser informado")] 
        public double nr_cupom_fim
        {
            get { return this._nr_cupom_fim; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cupom_fim" }); this._nr_cupom_fim = value; }
        }

        double _vlr_vd_liq;
        /// <summary>
        /// Required plus DataType.Currency still accepts any double, including 0 and negatives,
        /// because neither attribute bounds the amount.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_vd_liq
        {
            get { return this._vlr_vd_liq; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "vlr_vd_liq" });   this._vlr_vd_liq = value; }
        }

        long _cd_usu;
        [Required(ErrorMessage="Campo codigo de usuário deve ser informado")] 
        public long cd_usu
        {
            get { return this._cd_usu; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_usu" }); this._cd_usu = value; }
        }

        DateTime _dt_cad;
        [DataType(DataType.Date)]
        public DateTime dt_cad
        {
            get { return this._dt_cad; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "dt_cad" });   this._dt_cad = value; }
        }

        int _flag_consolidado;
        /// <summary>
        /// The flag is an int with no range rule, so values other than 0 and 1 are stored as given.
        /// </summary>
        [Required(ErrorMessage="Campo flag consolidado deve ser informado")] 
        public int flag_consolidado
        {
            get { return this._flag_consolidado; }

            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_consolidado" }); this._flag_consolidado = value; }
        }

        /// <summary>
        /// vl_receb and vl_serv carry no attributes, so their setters fail only if the MemberName
        /// string stops matching the property name. In that case ValidateProperty throws
        /// ArgumentException.
        /// </summary>
        double _vl_receb;
        public double vl_receb
        {
            get { return this._vl_receb; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "vl_receb" });   this._vl_receb = value; }
        }

        double _vl_serv;
        public double vl_serv
        {
            get { return this._vl_serv; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "vl_serv" });   this._vl_serv = value; }
        }
    }

}
