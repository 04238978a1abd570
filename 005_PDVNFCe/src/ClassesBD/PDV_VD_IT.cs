/*
 * Holds one record as private fields behind public get/set properties, and has no logic beyond
 * checking a value when it is set. Each instance setter builds a ValidationContext on this object,
 * names its own property and calls Validator.ValidateProperty. That call reads the property's
 * attributes and throws ValidationException before the field is written, so a rejected value
 * leaves the previous one in place. Only Required on strings and StringLength ever reject
 * anything; Key and DataType add metadata but no check. A static FieldID, shared by all instances,
 * holds the name of one of the key properties.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    /// <summary>
    /// Serializable lets field-based formatters persist the object by writing and reading the
    /// private fields directly. Values restored that way never pass through the property setters,
    /// so the Validator checks below do not run for them. The -1 and 3 held in _cd_tbl_desc and
    /// _tp_tbl_desc travel with the data like every other field.
    /// </summary>
    [Serializable]
    public class PDV_VD_IT
    {
        /// <summary>
        /// Each backing field pairs with the property of the same name minus the underscore. Code
        /// inside the class that assigns a field directly skips the check the matching setter
        /// performs. Numeric and enum fields start at zero, and string fields start null until a
        /// setter or a formatter fills them.
        /// </summary>
        private int _cd_emp;
        private int _cd_filial;
        private long _cd_vd;
        private int _cd_it;
        private long _cd_prod;
        private long _cd_vend;
        private double _qt_est_ant;
        private double _qt_it;
        /// <summary>
        /// An enum field starts at the enum's zero value whether or not the enum names a member for
        /// zero. The Required attribute on the property does not change that starting value.
        /// </summary>
        private PDVNFCe.Objetos.enumStProdVd _st_it;
        private double _tx_desc;
        private double _vlr_custo;
        private double _vlr_desc_tot_rat;
        private double _vlr_conv_prazo_rat;
        private double _vlr_it;
        private double _vlr_tot_it;
        /// <summary>
        /// This starts null even though its property is Required and limited to three characters.
        /// The rule is applied only when the setter runs, so an object that is never assigned this
        /// property still holds null.
        /// </summary>
        private string _cd_trib_fc;
        private double _tx_icms_it;       //Aliquota de creditamento do ICMS
        private double _tx_red_it;
        private long _cd_medico_rec;      // Codigo do Medico da receita (RPL)
        private double _vlr_avista_pbm;
        private double _vlr_reembol_pbm;
        private double _vlr_conv_pbm;
        private string _cnpj_conv;
        private double _qtde_ponto_fidel; // Pontos de Fidelidade que a empresa fornece
        private int _envio_fidel;         //Envio  vendas pontos fidelidade 0 Não enviado  1 Enviado
        private int _tipo_desconto;       // Tipo de Desconto 0-Nenhum 1-Percentual 2-Valor
        private int _vd_operador;         //Codigo do operador que realizou a venda.
        private double _qt_aut_pbm;       // Quantidade autorizada pbm
        private double _perc_desc_verba;  //% de Desconto da venda por verba.
        private long _cd_vend_verba;      //Código do vendedor verba com direito a desconto.
        private double _vlr_desc_verba;   //Valor do desconto
        private int _libera_vd_conv;      //Identifica se o produto pode ser vendido com o convenio do cliente no PDV
        private int _cd_totalizador_parcial;
        private int _alt_sist;
        private int _reg_alterado;
        private long _cd_usu_cancel;      //Codigo do usuario que liberou cancelamento em PDV
        private string _nr_protocolo_manipulado;//Numero do protocolo do medicamendo manipulado
        private PDVNFCe.Objetos.enumTpImposto _tipo_imposto;
        private double _vlr_imposto_it;
        private double _tx_imposto_it;
        private double _vlr_pmz;
        private double _perc_aplic;
        private double _vlr_liq_it;
        private string _cd_barras;
        private double _vlr_desc_it;//Valor do Desconto individual
        private int _tipo_desconto_beltaro_promo;
        private int _flag_direto_caixa; //flag que indica o movimento que determinado item pertence, por consequencia coloca o item no movimento de transito ou nao.
        private double _vlr_imposto_uf_it;
        private double _tx_imposto_uf_it;
        /// <summary>
        /// This starts at DateTime.MinValue, and Required on the property cannot fail for a
        /// DateTime, so that default reaches any reader who gets the object without dt_receita
        /// being set.
        /// </summary>
        private DateTime _dt_receita;
        private PDVNFCe.Objetos.enumTpDocCRMCRO _id_crm_cro;
        private int _crm_cro;
        private string _uf_crm_cro;
        private int _tp_prod_pbm;
        private double _qt_receita_pbm; // Qtde autorizada pelo medico
        private long _cd_usu_libera_pos_pbm;
        private double _valor_desconto_pos_pbm;
        private double _cd_prod_kit;
        /// <summary>
        /// The kit code and sequence are held as double, so whole numbers up to 2^53 round-trip
        /// exactly. Larger integers are rounded to the nearest representable double when stored
        /// here.
        /// </summary>
        private double _cd_seq_kit;
        private double _qt_it_kit;
        private int _ref_prod_pbm;
        private double _vlr_unit_pbm;     // Valor Unitario produto benef
        private string _nr_autorizacao_pbm;
        private int _nr_receita;
        private int _cd_receita;
        private int _tp_capt_receita;
        private string _nm_comprador_receita;
        private int _idade_receita;
        private string _nm_paciente_receita;
        private int _tipo_receita;
        private double _vlr_frete_rat;    //Valor do frete lançado no item para CFe, se somente uma parte do valor do frete da NFC-e.
        private int _cd_cid_receita;
        private string _uf_receita;
        private string _nr_doc_cli_receita;
        private int _tp_doc_cli_receita;
        /// <summary>
        /// These two initializers run before the empty constructor body, so every object made with
        /// new starts with -1 here and 3 in _tp_tbl_desc rather than zero. Their setters accept any
        /// int, so the starting values last only until something assigns them.
        /// </summary>
        private int _cd_tbl_desc = -1;
        private int _tp_tbl_desc = 3;
        private int _dependente;
        private int _flag_pre_vencidos;   //Ativa ao colocar um produto pre vencido em uma venda.
        private string _ds_prod_vd;       //Descrição do produto na nota não fiscal/fiscal.
        private double _qtde_pontos_fidel_adicional; //Pontos de Fidelidade Adicional que a empresa fornece
        private double _vl_desc_oferta;
        private double _perc_fcp;
        private double _perc_fecop_st;
        private double _perc_fecop_ret;
        private double _perc_icms;
        private double _perc_icms_subst;
        private double _perc_red_base_calc;
        private double _perc_red_base_calc_efet;
        private double _perc_icms_efet;
        private double _perc_icms_ret;
        private double _perc_st;
        private string _cd_benef;
        private double _vlr_icms_desonerado_it; // base de calculo desonerado itens
        private int _motivo_desonerado_icms;    // motivo icms desonerado itens
        private int _icms_desonerado;
        private int _origem_produto;
        private int _nr_cest;
        private int _cfop;                      // codigo cfop
        private double _vlr_fecop;              // valor do fecop
        private double _vlr_fecop_st;           // vlr de fecou st
        private double _vlr_fecop_ret;          // vlr de fecop retido
        /// <summary>
        /// The tax base, amount, exempt and other-value fields below are plain stored numbers. No
        /// property computes one from another, so keeping them consistent with the rates in the
        /// perc_ fields is up to whoever fills the object.
        /// </summary>
        private double _vlr_base_calc;         /* Valor base do imposto */
        private double _vlr_icms;              /* Valor do imposto */
        private double _vlr_base_subst;        /* Valor base de substituicao tributaria*/
        private double _vlr_isento;
        private double _vlr_outras;             /* Valor outras taxas */
        private double _vlr_icms_subst;                /* Valor do icms substituido */
        private double _vlr_base_calc_efet;  /* Valor base do imposto Efetivo*/
        private double _vlr_icms_efet;          /* Valor do imposto Efetivo */
        private double _vlr_base_calc_ret;     /* Valor base do imposto Retido */
        private double _vlr_icms_ret;            /* Valor do imposto Retido */
        private string _ncm_prod;                 /* Codigo do ncm do produto */
        private double _perc_desc_min;
        private double _perc_desc_max;
        private string _ds_un_med;
        private double _vlr_base_calc_pis;
        private double _vlr_base_calc_cofins;
        private long _cd_vend_lib;
        private double _tx_icms_desonerado_it;
        private long _tipo_pbm;
        private string _cnpj_projeto_pbm;
        private long _prot_icms_st;
        private int _cst_pis;
        private double _perc_aliq_pis;
        private double _vlr_base_pis;
        private double _vlr_pis;
        private int _cst_cofins;
        private double _perc_aliq_cofins;
        private double _vlr_base_cofins;
        private double _vlr_cofins;
        private string _bonus_used_crm_bonus;
        private double _vlr_desc_crm_bonus_sku;
        private double _vlr_desc_crm_bonus_default;
        /// <summary>
        /// The constructor calls no setter, so no validation happens at construction. Required
        /// strings such as cd_trib_fc and nr_protocolo_manipulado stay null until they are
        /// assigned.
        /// </summary>
        public PDV_VD_IT()
        {
        }

        /// <summary>
        /// A static public field shared by every instance and every thread in the process. Its
        /// initial value is the name of the cd_it key property. Writing it directly or through
        /// FieldID changes it for all callers at once.
        /// </summary>
        public static string _FieldID = "cd_it";
        public static string FieldID
        {
            get { return _FieldID; }
            // The static setter runs no Validator call and accepts any string, null or empty
            // included, because there is no instance to build a ValidationContext on.
            set { _FieldID = value; }
        }

        /// <summary>
        /// cd_emp, cd_filial, cd_vd and cd_it all carry Key, so together they identify one record.
        /// Key is not a validation attribute, and Required cannot fail on an int, so zero and
        /// negative values are stored like any other.
        /// </summary>
        [Key]
        [Required]
        public int cd_emp
        {
            get { return _cd_emp; }
            set
            {
                // ValidateProperty looks up the property named by MemberName on the object held in
                // the context, checks the value's type and then every validation attribute on that
                // property. It throws ValidationException at the first failure. Because the call
                // precedes the assignment, a failed set leaves the field unchanged. Passing null
                // for the service provider and items means attributes get no extra services. Every
                // instance setter repeats this pattern with its own MemberName, so renaming a
                // property without updating that string makes ValidateProperty throw
                // ArgumentException on every set.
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

        /// <summary>
        /// The sale code is a long while cd_emp and cd_filial are ints. Callers that build keys
        /// from these properties must keep each part's own width.
        /// </summary>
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
        /// Its name matches the initial value of FieldID. Like the other key parts, it accepts any
        /// int.
        /// </summary>
        [Key]
        [Required]
        public int cd_it
        {
            get { return _cd_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_it" });
                _cd_it = value;
            }
        }

        /// <summary>
        /// Required on a long never fails, because a value type cannot be null. A product code of 0
        /// is therefore accepted exactly as a real code is.
        /// </summary>
        [Required]
        public long cd_prod
        {
            get { return _cd_prod; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_prod" });
                _cd_prod = value;
            }
        }

        /// <summary>
        /// This property has no attributes, so ValidateProperty only confirms that the value is a
        /// long, which the compiler already ensures. Any value is stored.
        /// </summary>
        public long cd_vend
        {
            get { return _cd_vend; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vend" });
                _cd_vend = value;
            }
        }

        /// <summary>
        /// DataType(Currency) is display metadata: its validity check passes for the built-in data
        /// types, so it restricts nothing here. The stored double is not rounded to cents either;
        /// 1.005 stays 1.005.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double qt_est_ant
        {
            get { return _qt_est_ant; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_est_ant" });
                _qt_est_ant = value;
            }
        }

        /// <summary>
        /// No sign or range rule applies, so negative or fractional quantities are stored as given.
        /// Anything relying on a positive quantity must check it itself.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double qt_it
        {
            get { return _qt_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_it" });
                _qt_it = value;
            }
        }

        /// <summary>
        /// Required cannot fail on an enum, and there is no EnumDataType attribute. A cast value
        /// with no named member, such as (enumStProdVd)99, passes the check and is stored.
        /// </summary>
        [Required]
        public PDVNFCe.Objetos.enumStProdVd st_it
        {
            get { return _st_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_it" });
                _st_it = value;
            }
        }

        /// <summary>
        /// No range rule limits this value. A negative number or a value above 100 passes
        /// ValidateProperty and is stored unchanged.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double tx_desc
        {
            get { return _tx_desc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tx_desc" });
                _tx_desc = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_custo
        {
            get { return _vlr_custo; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_custo" });
                _vlr_custo = value;
            }
        }

        /// <summary>
        /// This and vlr_conv_prazo_rat hold amounts spread onto the item by something else. The
        /// class does no spreading itself and never compares the two with vlr_tot_it.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_desc_tot_rat
        {
            get { return _vlr_desc_tot_rat; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_tot_rat" });
                _vlr_desc_tot_rat = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_conv_prazo_rat
        {
            get { return _vlr_conv_prazo_rat; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_conv_prazo_rat" });
                _vlr_conv_prazo_rat = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_it
        {
            get { return _vlr_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_it" });
                _vlr_it = value;
            }
        }

        /// <summary>
        /// vlr_tot_it is stored as given and never derived from qt_it and vlr_it. For example,
        /// after setting qt_it to 2 and vlr_it to 5.50, this still returns its last assigned value,
        /// not 11.00, until it is set too.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_tot_it
        {
            get { return _vlr_tot_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_tot_it" });
                _vlr_tot_it = value;
            }
        }

        /// <summary>
        /// Required on a string rejects null, "" and whitespace-only text, because
        /// AllowEmptyStrings defaults to false, and StringLength(3) rejects anything longer than
        /// three characters. For example, "ab" and "abc" are stored, while "abcd" or "  " throws
        /// and keeps the old value.
        /// </summary>
        [Required]
        [StringLength(3)]
        public string cd_trib_fc
        {
            get { return _cd_trib_fc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_trib_fc" });
                _cd_trib_fc = value;
            }
        }

        /// <summary>
        /// Required cannot fail on a double, so this rate can be left at 0 or set to any value,
        /// negative included.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double tx_icms_it
        {
            get { return _tx_icms_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tx_icms_it" });
                _tx_icms_it = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double tx_red_it
        {
            get { return _tx_red_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tx_red_it" });
                _tx_red_it = value;
            }
        }

        /// <summary>
        /// Zero passes like any other long. Code reading this value cannot tell "not set" from a
        /// code of 0 by this property alone.
        /// </summary>
        [Required]
        public long cd_medico_rec
        {
            get { return _cd_medico_rec; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_medico_rec" });
                _cd_medico_rec = value;
            }
        }

        /// <summary>
        /// vlr_avista_pbm, vlr_reembol_pbm and vlr_conv_pbm are independent stored amounts. No
        /// property checks that they relate to each other or to the item totals.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_avista_pbm
        {
            get { return _vlr_avista_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_avista_pbm" });
                _vlr_avista_pbm = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_reembol_pbm
        {
            get { return _vlr_reembol_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_reembol_pbm" });
                _vlr_reembol_pbm = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_conv_pbm
        {
            get { return _vlr_conv_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_conv_pbm" });
                _vlr_conv_pbm = value;
            }
        }

        /// <summary>
        /// StringLength(20) without Required accepts null and "" but throws for 21 or more
        /// characters. Only the length is checked, so letters, punctuation or a wrong digit count
        /// under 21 are all stored.
        /// </summary>
        [StringLength(20)]
        public string cnpj_conv
        {
            get { return _cnpj_conv; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cnpj_conv" });
                _cnpj_conv = value;
            }
        }

        /// <summary>
        /// Points are held as a double, so fractional points are possible. This and
        /// qtde_pontos_fidel_adicional are separate fields that nothing here adds together.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double qtde_ponto_fidel
        {
            get { return _qtde_ponto_fidel; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qtde_ponto_fidel" });
                _qtde_ponto_fidel = value;
            }
        }

        /// <summary>
        /// The int accepts more than the 0 and 1 described on the field, for example 2 or -1. No
        /// attribute restricts it to those two.
        /// </summary>
        [Required]
        public int envio_fidel
        {
            get { return _envio_fidel; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "envio_fidel" });
                _envio_fidel = value;
            }
        }

        /// <summary>
        /// As with envio_fidel, the setter accepts any int, not only the three listed codes.
        /// Reading code must decide what an unlisted value means.
        /// </summary>
        [Required]
        public int tipo_desconto
        {
            get { return _tipo_desconto; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_desconto" });
                _tipo_desconto = value;
            }
        }

        [Required]
        public int vd_operador
        {
            get { return _vd_operador; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vd_operador" });
                _vd_operador = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double qt_aut_pbm
        {
            get { return _qt_aut_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_aut_pbm" });
                _qt_aut_pbm = value;
            }
        }

        /// <summary>
        /// The percentage and vlr_desc_verba are stored separately. Setting one does not recompute
        /// the other, so a 10 percent rate can sit beside any amount.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double perc_desc_verba
        {
            get { return _perc_desc_verba; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_desc_verba" });
                _perc_desc_verba = value;
            }
        }

        [Required]
        public long cd_vend_verba
        {
            get { return _cd_vend_verba; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vend_verba" });
                _cd_vend_verba = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_desc_verba
        {
            get { return _vlr_desc_verba; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_verba" });
                _vlr_desc_verba = value;
            }
        }

        [Required]
        public int libera_vd_conv
        {
            get { return _libera_vd_conv; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "libera_vd_conv" });
                _libera_vd_conv = value;
            }
        }

        /// <summary>
        /// cd_totalizador_parcial, alt_sist and reg_alterado are Required ints whose Required never
        /// fails. The class raises no event when they change, so anything tracking changes has to
        /// read them itself.
        /// </summary>
        [Required]
        public int cd_totalizador_parcial
        {
            get { return _cd_totalizador_parcial; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_totalizador_parcial" });
                _cd_totalizador_parcial = value;
            }
        }

        [Required]
        public int alt_sist
        {
            get { return _alt_sist; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "alt_sist" });
                _alt_sist = value;
            }
        }

        [Required]
        public int reg_alterado
        {
            get { return _reg_alterado; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "reg_alterado" });
                _reg_alterado = value;
            }
        }

        /// <summary>
        /// A long whose default of 0 passes Required, so an object with no cancellation recorded
        /// simply holds 0 here.
        /// </summary>
        [Required]
        public long cd_usu_cancel
        {
            get { return _cd_usu_cancel; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_usu_cancel" });
                _cd_usu_cancel = value;
            }
        }

        /// <summary>
        /// Unlike the optional limited strings, Required here rejects null, "" and blank text, and
        /// StringLength(50) rejects 51 or more characters. A caller with nothing to record must
        /// either leave the property unset or supply non-blank text.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string nr_protocolo_manipulado
        {
            get { return _nr_protocolo_manipulado; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_protocolo_manipulado" });
                _nr_protocolo_manipulado = value;
            }
        }

        /// <summary>
        /// Same rule as st_it: any value of enumTpImposto, named or not, passes and is stored.
        /// </summary>
        [Required]
        public PDVNFCe.Objetos.enumTpImposto tipo_imposto
        {
            get { return _tipo_imposto; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_imposto" });
                _tipo_imposto = value;
            }
        }

        /// <summary>
        /// vlr_imposto_it, tx_imposto_it and the _uf_ pair below are independent stored numbers.
        /// The class does not multiply the rate by any base to fill the amount.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_imposto_it
        {
            get { return _vlr_imposto_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_imposto_it" });
                _vlr_imposto_it = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double tx_imposto_it
        {
            get { return _tx_imposto_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tx_imposto_it" });
                _tx_imposto_it = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_pmz
        {
            get { return _vlr_pmz; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_pmz" });
                _vlr_pmz = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double perc_aplic
        {
            get { return _perc_aplic; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_aplic" });
                _perc_aplic = value;
            }
        }

        /// <summary>
        /// vlr_liq_it is not computed from vlr_tot_it minus the discount fields. It holds exactly
        /// what was last assigned.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_liq_it
        {
            get { return _vlr_liq_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_liq_it" });
                _vlr_liq_it = value;
            }
        }

        /// <summary>
        /// StringLength(14) without Required: null and "" are stored, and 15 or more characters
        /// throw. Characters are not checked, so non-digits within 14 pass.
        /// </summary>
        [StringLength(14)]
        public string cd_barras
        {
            get { return _cd_barras; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_barras" });
                _cd_barras = value;
            }
        }

        /// <summary>
        /// This item discount is not summed with vl_desc_oferta, the verba discount or the bonus
        /// discounts. Each keeps its own value.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_desc_it
        {
            get { return _vlr_desc_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_it" });
                _vlr_desc_it = value;
            }
        }

        [Required]
        public int tipo_desconto_beltaro_promo
        {
            get { return _tipo_desconto_beltaro_promo; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_desconto_beltaro_promo" });
                _tipo_desconto_beltaro_promo = value;
            }
        }

        [Required]
        public int flag_direto_caixa
        {
            get { return _flag_direto_caixa; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_direto_caixa" });
                _flag_direto_caixa = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double vlr_imposto_uf_it
        {
            get { return _vlr_imposto_uf_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_imposto_uf_it" });
                _vlr_imposto_uf_it = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double tx_imposto_uf_it
        {
            get { return _tx_imposto_uf_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tx_imposto_uf_it" });
                _tx_imposto_uf_it = value;
            }
        }

        /// <summary>
        /// DataType(DateTime) adds no check, and Required cannot fail on a DateTime. A never-set
        /// date reads as DateTime.MinValue rather than throwing.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime dt_receita
        {
            get { return _dt_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_receita" });
                _dt_receita = value;
            }
        }

        [Required]
        public PDVNFCe.Objetos.enumTpDocCRMCRO id_crm_cro
        {
            get { return _id_crm_cro; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "id_crm_cro" });
                _id_crm_cro = value;
            }
        }

        /// <summary>
        /// crm_cro is an int, so any leading zeros in the original number are not kept. Output
        /// needing a fixed width must pad it again.
        /// </summary>
        [Required]
        public int crm_cro
        {
            get { return _crm_cro; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "crm_cro" });
                _crm_cro = value;
            }
        }

        /// <summary>
        /// Two characters at most, null allowed. Case is not normalized, so "ab" and "AB" are
        /// stored as given.
        /// </summary>
        [StringLength(2)]
        public string uf_crm_cro
        {
            get { return _uf_crm_cro; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "uf_crm_cro" });
                _uf_crm_cro = value;
            }
        }

        [Required]
        public int tp_prod_pbm
        {
            get { return _tp_prod_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_prod_pbm" });
                _tp_prod_pbm = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double qt_receita_pbm
        {
            get { return _qt_receita_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_receita_pbm" });
                _qt_receita_pbm = value;
            }
        }

        /// <summary>
        /// cd_usu_libera_pos_pbm and valor_desconto_pos_pbm have no attributes, so ValidateProperty
        /// has nothing to reject and any value is stored.
        /// </summary>
        public long cd_usu_libera_pos_pbm
        {
            get { return _cd_usu_libera_pos_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_usu_libera_pos_pbm" });
                _cd_usu_libera_pos_pbm = value;
            }
        }

        public double valor_desconto_pos_pbm
        {
            get { return _valor_desconto_pos_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "valor_desconto_pos_pbm" });
                _valor_desconto_pos_pbm = value;
            }
        }

        /// <summary>
        /// Required on a double never fails. Because the code is a double, a value like 12.5 is
        /// accepted as a product code.
        /// </summary>
        [Required]
        public double cd_prod_kit
        {
            get { return _cd_prod_kit; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_prod_kit" });
                _cd_prod_kit = value;
            }
        }

        [Required]
        public double cd_seq_kit
        {
            get { return _cd_seq_kit; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_seq_kit" });
                _cd_seq_kit = value;
            }
        }

        [Required]
        [DataType(DataType.Currency)]
        public double qt_it_kit
        {
            get { return _qt_it_kit; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_it_kit" });
                _qt_it_kit = value;
            }
        }

        [Required]
        public int ref_prod_pbm
        {
            get { return _ref_prod_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ref_prod_pbm" });
                _ref_prod_pbm = value;
            }
        }

        /// <summary>
        /// The unit value is not linked to qt_aut_pbm or vlr_it. Nothing multiplies or compares
        /// them inside the class.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_unit_pbm
        {
            get { return _vlr_unit_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_unit_pbm" });
                _vlr_unit_pbm = value;
            }
        }

        /// <summary>
        /// Null and "" pass, and 21 or more characters throw ValidationException with the
        /// attribute's default message.
        /// </summary>
        [StringLength(20)]
        public string nr_autorizacao_pbm
        {
            get { return _nr_autorizacao_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_autorizacao_pbm" });
                _nr_autorizacao_pbm = value;
            }
        }

        /// <summary>
        /// nr_receita, cd_receita and tp_capt_receita have no attributes, so every int, zero
        /// included, is stored unchecked.
        /// </summary>
        public int nr_receita
        {
            get { return _nr_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_receita" });
                _nr_receita = value;
            }
        }

        public int cd_receita
        {
            get { return _cd_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_receita" });
                _cd_receita = value;
            }
        }

        public int tp_capt_receita
        {
            get { return _tp_capt_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_capt_receita" });
                _tp_capt_receita = value;
            }
        }

        /// <summary>
        /// The ErrorMessage given here becomes the ValidationException message when the name
        /// exceeds 100 characters. Null and "" still pass because the property is not Required.
        /// </summary>
        [StringLength(100, ErrorMessage = "Campo nome do comprador nao pode conter mais que 100 caracteres.")]
        public string nm_comprador_receita
        {
            get { return _nm_comprador_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nm_comprador_receita" });
                _nm_comprador_receita = value;
            }
        }

        public int idade_receita
        {
            get { return _idade_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "idade_receita" });
                _idade_receita = value;
            }
        }

        /// <summary>
        /// Same rule as nm_comprador_receita: up to 100 characters or null, with its own message on
        /// overflow.
        /// </summary>
        [StringLength(100, ErrorMessage = "Campo nome do paciente nao pode conter mais que 100 caracteres.")]
        public string nm_paciente_receita
        {
            get { return _nm_paciente_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nm_paciente_receita" });
                _nm_paciente_receita = value;
            }
        }

        public int tipo_receita
        {
            get { return _tipo_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_receita" });
                _tipo_receita = value;
            }
        }

        public double vlr_frete_rat
        {
            get { return _vlr_frete_rat; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_frete_rat" });
                _vlr_frete_rat = value;
            }
        }

        public int cd_cid_receita
        {
            get { return _cd_cid_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cid_receita" });
                _cd_cid_receita = value;
            }
        }

        /// <summary>
        /// A three-letter value such as "ABC" throws with the message given here. Null or "" is
        /// stored because no Required rule applies.
        /// </summary>
        [StringLength(2, ErrorMessage = "Campo uf da receita nao pode conter mais que 2 caracteres.")]
        public string uf_receita
        {
            get { return _uf_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "uf_receita" });
                _uf_receita = value;
            }
        }

        /// <summary>
        /// No length or format rule applies to this string, so any length, including empty or null,
        /// is stored.
        /// </summary>
        public string nr_doc_cli_receita
        {
            get { return _nr_doc_cli_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_doc_cli_receita" });
                _nr_doc_cli_receita = value;
            }
        }

        public int tp_doc_cli_receita
        {
            get { return _tp_doc_cli_receita; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_doc_cli_receita" });
                _tp_doc_cli_receita = value;
            }
        }

        public int dependente
        {
            get { return _dependente; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dependente" });
                _dependente = value;
            }
        }

        /// <summary>
        /// The int is not limited to 0 and 1, so any value set here is kept as is.
        /// </summary>
        public int flag_pre_vencidos
        {
            get { return _flag_pre_vencidos; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_pre_vencidos" });
                _flag_pre_vencidos = value;
            }
        }

        /// <summary>
        /// Up to 250 characters or null. A longer description throws rather than being cut.
        /// </summary>
        [StringLength(250)]
        public string ds_prod_vd
        {
            get { return _ds_prod_vd; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ds_prod_vd" });
                _ds_prod_vd = value;
            }
        }
            //Pontos de Fidelidade Adicional que a empresa fornece
        public double qtde_pontos_fidel_adicional
        {
            get { return _qtde_pontos_fidel_adicional; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qtde_pontos_fidel_adicional" });
                _qtde_pontos_fidel_adicional = value;
            }
        }

        /// <summary>
        /// Returns -1 from the field initializer until set. After that, any int is accepted,
        /// including -1 again.
        /// </summary>
        public int cd_tbl_desc
        {
            get { return _cd_tbl_desc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_tbl_desc" });
                _cd_tbl_desc = value;
            }
        }

        /// <summary>
        /// Required and DataType(Currency) both pass for any double, so this acts like the
        /// unattributed amount properties around it.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vl_desc_oferta
        {
            get { return _vl_desc_oferta; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vl_desc_oferta" });
                _vl_desc_oferta = value;
            }
        }

        /// <summary>
        /// Starts at 3 from the field initializer, and the setter has no rule narrowing the values
        /// it takes.
        /// </summary>
        public int tp_tbl_desc
        {
            get { return _tp_tbl_desc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_tbl_desc" });
                _tp_tbl_desc = value;
            }
        }

        /// <summary>
        /// From here on, most rate and amount properties carry no attributes. ValidateProperty then
        /// only confirms the value's type, and numbers are stored exactly as passed, negative ones
        /// included.
        /// </summary>
        public double perc_fcp
        {
            get { return _perc_fcp; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_fcp" });
                _perc_fcp = value;
            }
        }
        public double perc_fecop_st
        {
            get { return _perc_fecop_st; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_fecop_st" });
                _perc_fecop_st = value;
            }
        }
        public double perc_fecop_ret
        {
            get { return _perc_fecop_ret; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_fecop_ret" });
                _perc_fecop_ret = value;
            }
        }
        public double perc_icms
        {
            get { return _perc_icms; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_icms" });
                _perc_icms = value;
            }
        }
        public double perc_icms_subst
        {
            get { return _perc_icms_subst; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_icms_subst" });
                _perc_icms_subst = value;
            }
        }
        public double perc_red_base_calc
        {
            get { return _perc_red_base_calc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_red_base_calc" });
                _perc_red_base_calc = value;
            }
        }
        /// <summary>
        /// The effective reduction and rate are separate from perc_red_base_calc and perc_icms.
        /// Setting one pair does not change the other.
        /// </summary>
        public double perc_red_base_calc_efet
        {
            get { return _perc_red_base_calc_efet; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_red_base_calc_efet" });
                _perc_red_base_calc_efet = value;
            }
        }

        public double perc_icms_efet
        {
            get { return _perc_icms_efet; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_icms_efet" });
                _perc_icms_efet = value;
            }
        }

        public double perc_icms_ret
        {
            get { return _perc_icms_ret; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_icms_ret" });
                _perc_icms_ret= value;
            }
        }
        /// <summary>
        /// perc_st is a separate field from perc_icms_subst, and nothing keeps the two equal.
        /// </summary>
        public double perc_st
        {
            get { return _perc_st; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_st" });
                _perc_st = value;
            }
        }

        /// <summary>
        /// An unattributed string, so a code of any length, including empty or null, is accepted.
        /// </summary>
        public string cd_benef
        {
            get { return _cd_benef; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_benef" });
                _cd_benef = value;
            }
        }
        /// <summary>
        /// This is the one Required, Currency-tagged amount among unattributed neighbours, but on a
        /// double neither attribute can fail, so it takes any value.
        /// </summary>
        [Required]
        [DataType(DataType.Currency)]
        public double vlr_icms_desonerado_it
        {
            get { return _vlr_icms_desonerado_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_icms_desonerado_it" });
                _vlr_icms_desonerado_it = value;
            }
        }

        public int motivo_desonerado_icms
        {
            get { return _motivo_desonerado_icms; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "motivo_desonerado_icms" });
                _motivo_desonerado_icms = value;
            }
        }

        /// <summary>
        /// icms_desonerado and motivo_desonerado_icms are independent ints. Setting one does not
        /// require or clear the other.
        /// </summary>
        public int icms_desonerado
        {
            get { return _icms_desonerado; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "icms_desonerado" });
                _icms_desonerado = value;
            }
        }

        public int origem_produto
        {
            get { return _origem_produto; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "origem_produto" });
                _origem_produto = value;
            }
        }

        /// <summary>
        /// Held as an int, so any leading zeros in a code are not kept. A reader that needs the
        /// fixed-width text must pad it back.
        /// </summary>
        public int nr_cest
        {
            get { return _nr_cest; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cest" });
                _nr_cest = value;
            }
        }

        public int cfop
        {
            get { return _cfop; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cfop" });
                _cfop = value;
            }
        }

        /// <summary>
        /// vlr_fecop, vlr_fecop_st and vlr_fecop_ret are not computed from perc_fcp, perc_fecop_st
        /// or perc_fecop_ret. For example, perc_fcp 2 on a base of 100 leaves vlr_fecop at whatever
        /// was set, not 2.
        /// </summary>
        public double vlr_fecop
        {
            get { return _vlr_fecop; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_fecop" });
                _vlr_fecop = value;
            }
        }

        public double vlr_fecop_st
        {
            get { return _vlr_fecop_st; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_fecop_st" });
                _vlr_fecop_st = value;
            }
        }

        public double vlr_fecop_ret
        {
            get { return _vlr_fecop_ret; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_fecop_ret" });
                _vlr_fecop_ret = value;
            }
        }

        /// <summary>
        /// The ICMS base and amount are stored figures. The class never multiplies vlr_base_calc by
        /// perc_icms to fill vlr_icms.
        /// </summary>
        public double vlr_base_calc
        {
            get { return _vlr_base_calc; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_calc" });
                _vlr_base_calc = value;
            }
        }
        public double vlr_icms
        {
            get { return _vlr_icms; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_icms" });
                _vlr_icms = value;
            }
        }
        public double vlr_base_subst
        {
            get { return _vlr_base_subst; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_subst" });
                _vlr_base_subst = value;
            }
        }
        public double vlr_isento
        {
            get { return _vlr_isento; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_isento" });
                _vlr_isento = value;
            }
        }
        public double vlr_outras
        {
            get { return _vlr_outras; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_outras" });
                _vlr_outras = value;
            }
        }
        public double vlr_icms_subst
        {
            get { return _vlr_icms_subst; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_icms_subst" });
                _vlr_icms_subst = value;
            }
        }

        /// <summary>
        /// The effective base and amount pair with perc_icms_efet and perc_red_base_calc_efet only
        /// by name. No code here keeps them in step.
        /// </summary>
        public double vlr_base_calc_efet
        {
            get { return _vlr_base_calc_efet; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_calc_efet" });
                _vlr_base_calc_efet = value;
            }
        }

        public double vlr_icms_efet
        {
            get { return _vlr_icms_efet; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_icms_efet" });
                _vlr_icms_efet = value;
            }
        }

        public double vlr_base_calc_ret
        {
            get { return _vlr_base_calc_ret; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_calc_ret" });
                _vlr_base_calc_ret = value;
            }
        }

        public double vlr_icms_ret
        {
            get { return _vlr_icms_ret; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_icms_ret" });
                _vlr_icms_ret = value;
            }
        }

        /// <summary>
        /// The product code is a string with no length rule, so any text of any length is kept as
        /// given.
        /// </summary>
        public string ncm_prod
        {
            get { return _ncm_prod; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ncm_prod" });
                _ncm_prod = value;
            }
        }
        /// <summary>
        /// perc_desc_min and perc_desc_max are not checked against each other or against tx_desc. A
        /// minimum above the maximum is stored without error.
        /// </summary>
        public double perc_desc_min
        {
            get { return _perc_desc_min; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_desc_min" });
                _perc_desc_min = value;
            }
        }

        public double perc_desc_max
        {
            get { return _perc_desc_max; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_desc_max" });
                _perc_desc_max = value;
            }
        }
        public string ds_un_med
        {
            get { return _ds_un_med; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ds_un_med" });
                _ds_un_med = value;
            }
        }
        /// <summary>
        /// vlr_base_calc_pis and vlr_base_calc_cofins are separate from vlr_base_pis and
        /// vlr_base_cofins further down. The class keeps no link between the two pairs.
        /// </summary>
        public double vlr_base_calc_pis
        {
            get { return _vlr_base_calc_pis; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_calc_pis" });
                _vlr_base_calc_pis = value;
            }
        }

        public double vlr_base_calc_cofins
        {
            get { return _vlr_base_calc_cofins; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_calc_cofins" });
                _vlr_base_calc_cofins = value;
            }
        }

        public long cd_vend_lib
        {
            get { return _cd_vend_lib; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vend_lib" });
                _cd_vend_lib = value;
            }
        }

        public double tx_icms_desonerado_it
        {
            get { return _tx_icms_desonerado_it; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tx_icms_desonerado_it" });
                _tx_icms_desonerado_it = value;
            }
        }

        /// <summary>
        /// tipo_pbm is a long while tp_prod_pbm and ref_prod_pbm are ints, so each keeps its own
        /// range when copied elsewhere.
        /// </summary>
        public long tipo_pbm
        {
            get { return _tipo_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_pbm" });
                _tipo_pbm = value;
            }
        }

        public string cnpj_projeto_pbm
        {
            get { return _cnpj_projeto_pbm; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cnpj_projeto_pbm" });
                _cnpj_projeto_pbm = value;
            }
        }

        /// <summary>
        /// Any long, zero included, is stored, since no attribute is attached.
        /// </summary>
        public long prot_icms_st
        {
            get { return _prot_icms_st; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "prot_icms_st" });
                _prot_icms_st = value;
            }
        }

        /// <summary>
        /// cst_pis and cst_cofins are ints, so codes with leading zeros keep no record of them.
        /// </summary>
        public int cst_pis
        {
            get { return _cst_pis; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cst_pis" });
                _cst_pis = value;
            }
        }

        public double perc_aliq_pis
        {
            get { return _perc_aliq_pis; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_aliq_pis" });
                _perc_aliq_pis = value;
            }
        }

        public double vlr_base_pis
        {
            get { return _vlr_base_pis; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_pis" });
                _vlr_base_pis = value;
            }
        }

        /// <summary>
        /// vlr_pis is not derived from vlr_base_pis and perc_aliq_pis. For example, a base of 100
        /// at 1.65 leaves this at its last set value, not 1.65.
        /// </summary>
        public double  vlr_pis
        {
            get { return _vlr_pis; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_pis" });
                _vlr_pis = value;
            }
        }

        public int cst_cofins
        {
            get { return _cst_cofins; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cst_cofins" });
                _cst_cofins = value;
            }
        }

        public double perc_aliq_cofins
        {
            get { return _perc_aliq_cofins; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_aliq_cofins" });
                _perc_aliq_cofins = value;
            }
        }

        public double vlr_base_cofins
        {
            get { return _vlr_base_cofins; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_cofins" });
                _vlr_base_cofins = value;
            }
        }
        /// <summary>
        /// Like vlr_pis, this is stored rather than computed from vlr_base_cofins and
        /// perc_aliq_cofins.
        /// </summary>
        public double vlr_cofins
        {
            get { return _vlr_cofins; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_cofins" });
                _vlr_cofins = value;
            }
        }
        /// <summary>
        /// An unattributed string with no length limit, so null, empty or long text is stored
        /// unchanged.
        /// </summary>
        public string bonus_used_crm_bonus
        {
            get { return _bonus_used_crm_bonus; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "bonus_used_crm_bonus" });
                _bonus_used_crm_bonus = value;
            }
        }
    
        public double vlr_desc_crm_bonus_sku
        {
            get { return _vlr_desc_crm_bonus_sku; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_crm_bonus_sku" });
                _vlr_desc_crm_bonus_sku = value;
            }
        }
        /// <summary>
        /// The SKU and default bonus discounts are separate amounts. Neither is added into
        /// vlr_desc_it or the item totals by the class.
        /// </summary>
        public double vlr_desc_crm_bonus_default
        {
            get { return _vlr_desc_crm_bonus_default; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_crm_bonus_default" });
                _vlr_desc_crm_bonus_default = value;
            }
        }

    }
}
