/*
 * Holds one record row as a plain in-memory object: identifiers, two dates, integer codes,
 * monetary amounts as double, and address and contact strings for the _tomador and _prestador
 * sides. Each property setter passes the new value to the DataAnnotations Validator, which checks
 * it against that property's attributes before the backing field is written. A value that breaks a
 * StringLength limit therefore throws ValidationException, and the previous value stays. Getters
 * return the fields unchanged, and no property is computed from another. The static FieldID is
 * shared by all instances and defaults to "id", the name of the Key property.
 */
using System;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// The class is a mutable object with the compiler-supplied parameterless constructor. A new
    /// instance starts with numbers at 0, DateTime fields at DateTime.MinValue and strings at null.
    /// These defaults never pass through the validating setters, so a fresh instance is not checked
    /// against its attributes until a property is assigned.
    /// </summary>
    public class EST_RPS
    {
        /// <summary>
        /// This field is public, static and writable, so one value is shared by every instance and
        /// every thread in the process. Assigning it directly or through FieldID changes what all
        /// readers see at once. Its default "id" is the same text as the name of the property
        /// marked Key.
        /// </summary>
        public static string _FieldID = "id";

        /// <summary>
        /// Wraps _FieldID with no check of its own. Null or any other string assigned here is
        /// stored as given and returned unchanged.
        /// </summary>
        public static string FieldID
        {
            // Reads the static field through the class name, so the result is the same no matter
            // which code or instance asks.
            get { return EST_RPS._FieldID; }
            set { EST_RPS._FieldID = value; }
        }

        #region "    Definições de variaveis    "
        /// <summary>
        /// Each backing field holds the last value that passed validation. Code inside the class
        /// that writes these fields directly bypasses the Validator calls in the setters.
        /// </summary>
        private long _id;
        private int _cd_emp;
        private int _cd_filial;
        /// <summary>
        /// Both DateTime fields default to DateTime.MinValue, and no attribute rejects that value.
        /// An unset date therefore looks the same as one explicitly set to MinValue.
        /// </summary>
        private System.DateTime _dt_comp;
        private System.DateTime _dt_emis;
        /// <summary>
        /// None of the integer codes and flags has a Range or similar attribute, so their setters
        /// accept any int, including 0 and negative values.
        /// </summary>
        private int _tp_rps;
        private int _num_rps;
        private int _serie_rps;
        private int _cd_nt_op_servico;
        private int _reg_esp_trib;
        private int _opt_simples;
        private int _incent_fiscal;
        private int _status;
        private int _trib_mun;
        private int _trib_prest;
        /// <summary>
        /// Money and rate fields use double, a binary floating-point type that stores values such
        /// as 0.1 inexactly. For example, 0.1 + 0.2 gives 0.30000000000000004, so a sum of several
        /// fields can differ from the expected decimal amount in the last digits. Round before
        /// comparing or formatting.
        /// </summary>
        private double _vlr_servicos;
        private double _vlr_deducoes;
        private double _vlr_pis;
        private double _vlr_cofins;
        private double _vlr_inss;
        private double _vlr_ir;
        private double _vlr_csll;
        private double _vlr_iss;
        private double _vlr_iss_ret;
        private double _vlr_otr_retencoes;
        private double _vlr_base_calculo;
        private double _perc_alq_iss;
        private double _vlr_liquido_nfse;
        private double _vlr_desc_incondicionado;
        private double _vlr_desc_condicionado;
        private double _vlr_red_bc;
        private double _vlr_repasse;
        private double _vlr_aprox_imposto;
        private double _perc_alq_aprox_imposto;
        /// <summary>
        /// String fields default to null. StringLengthAttribute treats null as valid, so null can
        /// always be assigned to these properties; only a string longer than its limit throws.
        /// </summary>
        private string _cnpj_tomador;
        private string _rz_tomador;
        private string _end_tomador;
        private string _nr_tomador;
        private string _cpl_tomador;
        private string _bairro_tomador;
        private string _cd_mun_tomador;
        private string _uf_tomador;
        private string _cep_tomador;
        private string _cnpj_prestador;
        private string _insc_mun_prestador;
        private string _end_prestador;
        private string _nr_prestador;
        private string _cpl_prestador;
        private string _bairro_prestador;
        private string _uf_prestador;
        private string _cep_prestador;
        private string _cd_pais_prestador;
        private string _ddd_prestador;
        private string _tel_prestador;
        private string _rz_prestador;
        private string _email_prestador;
        /// <summary>
        /// These are validated with their own limits rather than the 100 used by most strings: 60
        /// for both cidade fields, 50 for tel_tomador and 150 for email_tomador.
        /// </summary>
        private string _cidade_tomador;
        private string _cidade_prestador;
        private string _tel_tomador;
        private string _email_tomador;
        /// <summary>
        /// pgto_parc_antecip has no attribute, so any integer passes its setter.
        /// </summary>
        private int _pgto_parc_antecip;
        /// <summary>
        /// These four amounts are marked Currency like the other vlr_ fields and use the same
        /// double representation.
        /// </summary>
        private double _vlr_inicial;
        private double _vlr_multa;
        private double _vlr_juros;
        private double _vlr_ipi;
        #endregion

        #region "    Propriedades    "

        // Define the property name and data type.
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        public long id
        {
            // Returns the stored key. No lookup or default is applied, so an unset instance
            // returns 0.
            get { return _id; }
            // Validation runs before assignment, so if ValidateProperty throws, _id keeps its
            // previous value. Required cannot fail on a long because the boxed value is never
            // null, so 0 and negative ids pass. Key is metadata for consumers of the class and
            // adds no check here.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "id" });  _id = value; }
        }
        // Define the property name and data type.      
        public int cd_emp
        {
            // Returns the field set by the setter below, or 0 if it was never assigned.
            get { return _cd_emp; }
            // The setter boxes the int and builds a ValidationContext for this instance with
            // MemberName "cd_emp" and no service provider or items. The Validator then finds the
            // property by that name. The string must match the property name exactly: if it does
            // not, for example after a rename, ValidateProperty throws ArgumentException and the
            // value is not stored.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_emp" }); _cd_emp = value; }
        }
        // Define the property name and data type.      
        public int cd_filial
        {
            get { return _cd_filial; }
            // cd_filial has no attribute, so validation only confirms that the named property
            // exists and that an int fits its type. Every int is stored.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_filial" }); _cd_filial = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Date)]
        public System.DateTime dt_comp
        {
            // Returns the date exactly as stored, including its time part and DateTimeKind.
            get { return _dt_comp; }
            // DataType(Date) is descriptive metadata and performs no range check.
            // DateTime.MinValue, a time-of-day part and any DateTimeKind are all stored as given.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "dt_comp" }); _dt_comp = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Date)]
        public System.DateTime dt_emis
        {
            get { return _dt_emis; }
            // The two dates are never compared. A dt_emis earlier than dt_comp is accepted, and
            // each is validated on its own.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "dt_emis" }); _dt_emis = value; }
        }
        // Define the property name and data type.      
        public int tp_rps
        {
            get { return _tp_rps; }
            // A new ValidationContext is allocated on every assignment. Loading many rows runs
            // this reflection-based validation once per property per row.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "tp_rps" }); _tp_rps = value; }
        }
        // Define the property name and data type.      
        public int num_rps
        {
            get { return _num_rps; }
            // num_rps is not checked for uniqueness. The class never looks at other instances, so
            // two objects with the same number and series are both accepted.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "num_rps" }); _num_rps = value; }
        }
        // Define the property name and data type.      
        public int serie_rps
        {
            get { return _serie_rps; }
            // serie_rps is an int, so a series is stored as a number: leading zeros in a source
            // text are lost once it has been parsed.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "serie_rps" }); _serie_rps = value; }
        }
        // Define the property name and data type.      
        public int cd_nt_op_servico
        {
            get { return _cd_nt_op_servico; }
            // As with the other integer codes, any int passes, so valid codes must be enforced by
            // the code that sets the value.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_nt_op_servico" }); _cd_nt_op_servico = value; }
        }
        // Define the property name and data type.      
        public int reg_esp_trib
        {
            get { return _reg_esp_trib; }
            // No attribute limits reg_esp_trib, so validation succeeds for every int.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "reg_esp_trib" }); _reg_esp_trib = value; }
        }
        // Define the property name and data type.      
        public int opt_simples
        {
            get { return _opt_simples; }
            // opt_simples is an int rather than a bool, so values other than 0 and 1 are also
            // stored unchanged.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "opt_simples" }); _opt_simples = value; }
        }
        // Define the property name and data type.      
        public int incent_fiscal
        {
            get { return _incent_fiscal; }
            // Like opt_simples, incent_fiscal accepts any integer, not just two states.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "incent_fiscal" }); _incent_fiscal = value; }
        }
        // Define the property name and data type.      
        public int status
        {
            get { return _status; }
            // status is stored as given. The class has no transitions between values and no check
            // that a change is allowed from the current one.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "status" }); _status = value; }
        }
        // Define the property name and data type.      
        public int trib_mun
        {
            get { return _trib_mun; }
            // No attribute, so every int passes validation and is stored.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "trib_mun" }); _trib_mun = value; }
        }
        // Define the property name and data type.      
        public int trib_prest
        {
            get { return _trib_prest; }
            // Same rule as trib_mun: any int value is accepted.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "trib_prest" }); _trib_prest = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_servicos
        {
            get { return _vlr_servicos; }
            // The Currency data type does not bound the value. Negative amounts, NaN and
            // infinities all pass validation and are stored.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_servicos" }); _vlr_servicos = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_deducoes
        {
            get { return _vlr_deducoes; }
            // vlr_deducoes is not subtracted from anything in this class. Values such as
            // vlr_base_calculo and vlr_liquido_nfse are separate properties that the caller sets.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_deducoes" }); _vlr_deducoes = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_pis
        {
            get { return _vlr_pis; }
            // vlr_pis is stored as given. No rate is applied here, so it is not derived from
            // vlr_servicos or vlr_base_calculo.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_pis" }); _vlr_pis = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_cofins
        {
            get { return _vlr_cofins; }
            // Stored as given, with the same rules as vlr_pis: any double, no derivation.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_cofins" }); _vlr_cofins = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_inss
        {
            get { return _vlr_inss; }
            // Any double passes. Setting this amount does not change vlr_liquido_nfse.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_inss" }); _vlr_inss = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_ir
        {
            get { return _vlr_ir; }
            // Any double is stored. No retention total is recomputed when this changes.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_ir" }); _vlr_ir = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_inicial
        {
            get { return _vlr_inicial; }
            // vlr_inicial is independent of vlr_multa and vlr_juros. Setting it does not add them
            // in, and they do not change when it changes.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_inicial" }); _vlr_inicial = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_multa
        {
            get { return _vlr_multa; }
            // Any double passes validation; the penalty amount is not derived from a rate here.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_multa" }); _vlr_multa = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_juros
        {
            get { return _vlr_juros; }
            // Stored as given. vlr_juros is not computed from dates or from vlr_inicial.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_juros" }); _vlr_juros = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_ipi
        {
            get { return _vlr_ipi; }
            // Any double is accepted. vlr_ipi is not included in any total that this class
            // computes, since it computes none.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_ipi" }); _vlr_ipi = value; }
        }
        // Define the property name and data type.      
        public int pgto_parc_antecip
        {
            get { return _pgto_parc_antecip; }
            // Declared among the amounts but holds an int. Any integer passes.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "pgto_parc_antecip" }); _pgto_parc_antecip = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_csll
        {
            get { return _vlr_csll; }
            // Any double passes. The setter does not touch other retention fields.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_csll" }); _vlr_csll = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_iss
        {
            get { return _vlr_iss; }
            // vlr_iss is not computed from perc_alq_iss and vlr_base_calculo; the caller must keep
            // the three consistent. For example, a base of 1000.0 at 5.0 gives 50.0 only if the
            // caller sets 50.0.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_iss" }); _vlr_iss = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_iss_ret
        {
            get { return _vlr_iss_ret; }
            // vlr_iss_ret is stored separately from vlr_iss, and nothing checks that one does not
            // exceed the other.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_iss_ret" }); _vlr_iss_ret = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_otr_retencoes
        {
            get { return _vlr_otr_retencoes; }
            // Stored as given, with no link to the named retention fields above.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_otr_retencoes" }); _vlr_otr_retencoes = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_base_calculo
        {
            get { return _vlr_base_calculo; }
            // vlr_base_calculo is not derived here from vlr_servicos, vlr_deducoes or discounts.
            // It holds whatever double was last assigned.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_base_calculo" }); _vlr_base_calculo = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double perc_alq_iss
        {
            get { return _perc_alq_iss; }
            // The Currency attribute does not restrict the range, so values above 100 or below 0
            // are stored unchanged.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "perc_alq_iss" }); _perc_alq_iss = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_liquido_nfse
        {
            get { return _vlr_liquido_nfse; }
            // vlr_liquido_nfse is not recomputed when amounts or retentions change. It keeps the
            // last assigned value even after other fields are edited.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_liquido_nfse" }); _vlr_liquido_nfse = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_desc_incondicionado
        {
            get { return _vlr_desc_incondicionado; }
            // Any double passes; the two discount fields are independent.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_desc_incondicionado" }); _vlr_desc_incondicionado = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_desc_condicionado
        {
            get { return _vlr_desc_condicionado; }
            // Stored as given. It is not compared with vlr_servicos, so a discount larger than the
            // service amount is accepted.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_desc_condicionado" }); _vlr_desc_condicionado = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_red_bc
        {
            get { return _vlr_red_bc; }
            // Any double is accepted and stored without affecting vlr_base_calculo.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_red_bc" }); _vlr_red_bc = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_repasse
        {
            get { return _vlr_repasse; }
            // Stored as given, with no attribute beyond Currency.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_repasse" }); _vlr_repasse = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double vlr_aprox_imposto
        {
            get { return _vlr_aprox_imposto; }
            // vlr_aprox_imposto is not computed from perc_alq_aprox_imposto; the two are set
            // independently.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "vlr_aprox_imposto" }); _vlr_aprox_imposto = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Currency)]
        public double perc_alq_aprox_imposto
        {
            get { return _perc_alq_aprox_imposto; }
            // No range check applies, so any double, including negative values, is stored.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "perc_alq_aprox_imposto" }); _perc_alq_aprox_imposto = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(14, ErrorMessage = "CNPJ Tomador não pode conter mais que 14 caracteres.")]
        public string cnpj_tomador
        {
            // Returns the value as stored. No formatting or mask is added or removed.
            get { return _cnpj_tomador; }
            // StringLength(14) counts characters, so punctuation counts toward the limit. A
            // 14-digit string passes, while a formatted value with separators longer than 14
            // characters throws ValidationException with the message above and leaves the old
            // value in place. Null passes.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cnpj_tomador" }); _cnpj_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Razão Tomador não pode conter mais que 100 caracteres.")]
        public string rz_tomador
        {
            get { return _rz_tomador; }
            // StringLength counts UTF-16 code units, so a precomposed accented letter counts as
            // one character. Exactly 100 characters pass and 101 throw.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "rz_tomador" }); _rz_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Endereço Tomador não pode conter mais que 100 caracteres.")]
        public string end_tomador
        {
            get { return _end_tomador; }
            // Limit is 100 characters. Leading and trailing spaces count toward it because nothing
            // trims the value.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "end_tomador" }); _end_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Número Tomador não pode conter mais que 100 caracteres.")]
        public string nr_tomador
        {
            get { return _nr_tomador; }
            // nr_tomador is a string, so values that are not digits are accepted as long as they
            // fit in 100 characters.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "nr_tomador" }); _nr_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Cpl Tomador não pode conter mais que 100 caracteres.")]
        public string cpl_tomador
        {
            get { return _cpl_tomador; }
            // Up to 100 characters. An empty string passes as well as null.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cpl_tomador" }); _cpl_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Bairro Tomador não pode conter mais que 100 caracteres.")]
        public string bairro_tomador
        {
            get { return _bairro_tomador; }
            // Same 100-character rule. The text is not trimmed or normalized before storing.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "bairro_tomador" }); _bairro_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "cd_mun_tomador não pode conter mais que 100 caracteres.")]
        public string cd_mun_tomador
        {
            get { return _cd_mun_tomador; }
            // cd_mun_tomador is held as text and only its length is checked, so non-digit content
            // is stored.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_mun_tomador" }); _cd_mun_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "UF Tomador não pode conter mais que 100 caracteres.")]
        public string uf_tomador
        {
            get { return _uf_tomador; }
            // Only the length is validated, against 100 characters. Case and content are stored as
            // given.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "uf_tomador" }); _uf_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "CEP Tomador não pode conter mais que 100 caracteres.")]
        public string cep_tomador
        {
            get { return _cep_tomador; }
            // Up to 100 characters are accepted. No format or mask is enforced, so digits with or
            // without separators are stored as given.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cep_tomador" }); _cep_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "CNPJ Prestador não pode conter mais que 100 caracteres.")]
        public string cnpj_prestador
        {
            get { return _cnpj_prestador; }
            // cnpj_prestador allows up to 100 characters, unlike the 14 on cnpj_tomador. A value
            // that fits here can still throw if it is copied into cnpj_tomador.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cnpj_prestador" }); _cnpj_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Inscrição Municipal Prestador não pode conter mais que 100 caracteres.")]
        public string insc_mun_prestador
        {
            get { return _insc_mun_prestador; }
            // Only the 100-character length is checked.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "insc_mun_prestador" }); _insc_mun_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Endereço Prestador não pode conter mais que 100 caracteres.")]
        public string end_prestador
        {
            get { return _end_prestador; }
            // Up to 100 characters. The text is not trimmed, so surrounding spaces count.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "end_prestador" }); _end_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Número Prestador não pode conter mais que 100 caracteres.")]
        public string nr_prestador
        {
            get { return _nr_prestador; }
            // A string of up to 100 characters. Non-digit content is accepted.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "nr_prestador" }); _nr_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "_cpl_prestador não pode conter mais que 100 caracteres.")]
        public string cpl_prestador
        {
            get { return _cpl_prestador; }
            // The error message text differs from the property name but has no effect on
            // validation, which uses the MemberName "cpl_prestador".
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cpl_prestador" }); _cpl_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Bairro Prestador não pode conter mais que 100 caracteres.")]
        public string bairro_prestador
        {
            get { return _bairro_prestador; }
            // Up to 100 characters, stored as given.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "bairro_prestador" }); _bairro_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "UF Prestador não pode conter mais que 100 caracteres.")]
        public string uf_prestador
        {
            get { return _uf_prestador; }
            // Only length is checked, so any text up to 100 characters passes.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "uf_prestador" }); _uf_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "CEP Prestador não pode conter mais que 100 caracteres.")]
        public string cep_prestador
        {
            get { return _cep_prestador; }
            // Up to 100 characters; no format check.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cep_prestador" }); _cep_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "DDD Prestador não pode conter mais que 100 caracteres.")]
        public string ddd_prestador
        {
            get { return _ddd_prestador; }
            // Length only; DDD text up to 100 characters is stored unchanged.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "ddd_prestador" }); _ddd_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Cod Pais Prestador não pode conter mais que 100 caracteres.")]
        public string cd_pais_prestador
        {
            get { return _cd_pais_prestador; }
            // Held as text, so leading zeros in a code are kept as typed.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cd_pais_prestador" }); _cd_pais_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "Telefone Prestador não pode conter mais que 100 caracteres.")]
        public string tel_prestador
        {
            get { return _tel_prestador; }
            // Up to 100 characters. Separators and spaces count toward the limit.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "tel_prestador" }); _tel_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "rz_prestador não pode conter mais que 100 caracteres.")]
        public string rz_prestador
        {
            get { return _rz_prestador; }
            // Up to 100 characters; null and empty strings pass.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "rz_prestador" }); _rz_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "E-mail Prestador não pode conter mais que 100 caracteres.")]
        public string email_prestador
        {
            get { return _email_prestador; }
            // Only the 100-character length is validated. No EmailAddress attribute is present, so
            // text without an at sign is stored.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "email_prestador" }); _email_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(60, ErrorMessage = "Cidade Tomador não pode conter mais que 60 caracteres.")]
        public string cidade_tomador
        {
            get { return _cidade_tomador; }
            // The 60-character limit is lower than the 100 used for other address fields. A
            // 61-character city name throws, while the same text fits in end_tomador.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cidade_tomador" }); _cidade_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(60, ErrorMessage = "Cidade Prestador não pode conter mais que 60 caracteres.")]
        public string cidade_prestador
        {
            get { return _cidade_prestador; }
            // Also limited to 60 characters; the value is not checked against cd_mun_tomador or
            // any other code.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "cidade_prestador" }); _cidade_prestador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "Telefone Tomador não pode conter mais que 50 caracteres.")]
        public string tel_tomador
        {
            get { return _tel_tomador; }
            // tel_tomador allows 50 characters, half the 100 allowed for tel_prestador. A phone
            // number copied between the two sides can pass one setter and fail the other.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "tel_tomador" }); _tel_tomador = value; }
        }
        // Define the property name and data type.      
        [System.ComponentModel.DataAnnotations.StringLength(150, ErrorMessage = "E-mail Tomador não pode conter mais que 150 caracteres.")]
        public string email_tomador
        {
            get { return _email_tomador; }
            // email_tomador has the widest limit here, 150 characters, and like email_prestador it
            // checks length only, not format.
            set { System.ComponentModel.DataAnnotations.Validator.ValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null) { MemberName = "email_tomador" }); _email_tomador = value; }
        }

        #endregion
    }
}
