/*
 * Holds one record keyed jointly by id and rps_id, with one long, int, double or string property
 * per column. Each setter first calls Validator.ValidateProperty against the attributes on its own
 * property and stores the value only if that call returns. A rejected value therefore raises
 * ValidationException and leaves the previous value in place. Nothing is validated at
 * construction, so an unset property reads as 0 or null. The static FieldID pair holds one column
 * name shared by all instances.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class EST_RPS_IT
    {
        //EST_RPS_IT
        public EST_RPS_IT() { }

        /// <summary>
        /// Public and static, so the column name "id" is shared by every instance and all code in
        /// the process; writing either _FieldID or FieldID changes it for all of them.
        /// </summary>
        public static string _FieldID = "id";
        public static string FieldID
        {
            get { return EST_RPS_IT._FieldID; }
            set { EST_RPS_IT._FieldID = value; }
        }

        long _id;
        /// <summary>
        /// Together with rps_id this forms a composite key, so the same id may repeat under
        /// different rps_id values.
        /// </summary>
        [Key]
        [Required]
        public long id
        {
            get { return this._id; }

            // ValidationContext(this, null, null) binds the check to this instance, and MemberName
            // must match the property name exactly, case included; if it names no property,
            // ValidateProperty throws ArgumentException instead of validating. Required only
            // rejects null, which a long can never be, so every value passes, 0 and negatives
            // included.
            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "id" });   this._id = value; }
        }
        
        long _RPS_ID;
        /// <summary>
        /// Key carries no validation rule, so the setters accept an id and rps_id pair that another
        /// instance already holds.
        /// </summary>
        [Key]
        [Required]
        public long rps_id
        {
            get { return this._RPS_ID; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "rps_id" });   this._RPS_ID = value; }
        }
        
        int _CD_EMP;
        public int cd_emp
        {
            get { return this._CD_EMP; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "cd_emp" });   this._CD_EMP = value; }
        }
        
        int _CD_FILIAL;
        public int cd_filial
        {
            get { return this._CD_FILIAL; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "cd_filial" });   this._CD_FILIAL = value; }
        }
        
        int _CD_CNAE;
        /// <summary>
        /// Property names switch from lower case (cd_emp, cd_filial) to upper case from here on;
        /// each MemberName string follows its own property's case, so renaming the property or the
        /// string alone makes that setter throw.
        /// </summary>
        public int CD_CNAE
        {
            get { return this._CD_CNAE; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "CD_CNAE" });   this._CD_CNAE = value; }
        }
        
        int _CD_TRIB_MUNICIPIO;
        public int CD_TRIB_MUNICIPIO
        {
            get { return this._CD_TRIB_MUNICIPIO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "CD_TRIB_MUNICIPIO" });   this._CD_TRIB_MUNICIPIO = value; }
        }
       
        string _DESC_SERVICO;
        /// <summary>
        /// StringLength checks only the upper bound: a 51-character string throws
        /// ValidationException with this message and the field keeps its old value, while 50
        /// characters pass. Null passes because StringLength ignores null.
        /// </summary>
        [StringLength(50, ErrorMessage = "DESC_SERVICO não pode conter mais que 50 caracteres.")]
        public string DESC_SERVICO
        {
            get { return this._DESC_SERVICO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "DESC_SERVICO" });   this._DESC_SERVICO = value; }
        }
        
        double _VLR_ISS_RETIDO;
        /// <summary>
        /// DataType.Currency is display metadata and rejects nothing, so negative amounts and NaN
        /// are stored. As a double, 0.1 + 0.2 reads back as 0.30000000000000004.
        /// </summary>
        [DataType(DataType.Currency)]
        public double VLR_ISS_RETIDO
        {
            get { return this._VLR_ISS_RETIDO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "VLR_ISS_RETIDO" });   this._VLR_ISS_RETIDO = value; }
        }
        
        string _ITEM_LISTA_SERVICO;
        [StringLength(100, ErrorMessage = "ITEM_LISTA_SERVICO não pode conter mais que 100 caracteres.")]
        public string ITEM_LISTA_SERVICO
        {
            get { return this._ITEM_LISTA_SERVICO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "ITEM_LISTA_SERVICO" });   this._ITEM_LISTA_SERVICO = value; }
        }
        
        int _CD_MUN_INCIDENCIA;
        public int CD_MUN_INCIDENCIA
        {
            get { return this._CD_MUN_INCIDENCIA; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "CD_MUN_INCIDENCIA" });   this._CD_MUN_INCIDENCIA = value; }
        }
        
        int _QTD_SERV;
        public int QTD_SERV
        {
            get { return this._QTD_SERV; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "QTD_SERV" });   this._QTD_SERV = value; }
        }
        
        int _SERIE_PRESTACAO;
        public int SERIE_PRESTACAO
        {
            get { return this._SERIE_PRESTACAO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "SERIE_PRESTACAO" });   this._SERIE_PRESTACAO = value; }
        }
        
        int _SERV_TRIBUTAVEL;
        public int SERV_TRIBUTAVEL
        {
            get { return this._SERV_TRIBUTAVEL; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "SERV_TRIBUTAVEL" });   this._SERV_TRIBUTAVEL = value; }
        }
        
        int _TP_RECOLHIMENTO;
        public int TP_RECOLHIMENTO
        {
            get { return this._TP_RECOLHIMENTO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "TP_RECOLHIMENTO" });   this._TP_RECOLHIMENTO = value; }
        }
        
        double _VLR_DESCONTO;
        [DataType(DataType.Currency)]
        public double VLR_DESCONTO
        {
            get { return this._VLR_DESCONTO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "VLR_DESCONTO" });   this._VLR_DESCONTO = value; }
        }
        
        double _VLR_TOTAL;
        /// <summary>
        /// VLR_TOTAL is stored as set, because nothing in this class derives it from VLR_UNITARIO,
        /// QTD_SERV and VLR_DESCONTO. Keeping the four consistent is up to the caller.
        /// </summary>
        [DataType(DataType.Currency)]
        public double VLR_TOTAL
        {
            get { return this._VLR_TOTAL; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "VLR_TOTAL" });   this._VLR_TOTAL = value; }
        }
        
        double _VLR_UNITARIO;
        [DataType(DataType.Currency)]
        public double VLR_UNITARIO
        {
            get { return this._VLR_UNITARIO; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "VLR_UNITARIO" });   this._VLR_UNITARIO = value; }
        }
        
        int _CD_PROD;
        public int CD_PROD
        {
            get { return this._CD_PROD; }

            set { Validator.ValidateProperty(value, new ValidationContext(this,null,null) { MemberName = "CD_PROD" });   this._CD_PROD = value; }
        }

    }


}
