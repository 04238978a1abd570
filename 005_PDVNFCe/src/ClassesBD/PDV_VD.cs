/*
 * Holds one sale record as a plain object, with a static FieldID that carries the text "cd_vd".
 * Each instance property wraps a private backing field. Each setter first calls
 * Validator.ValidateProperty with a new ValidationContext on this instance and the property's own
 * name, so the DataAnnotations attributes on that property are checked before the field changes. A
 * failing value throws ValidationException and the old value stays. Required only rejects null, so
 * it never blocks the int, long, double, bool, DateTime or enum members, and the StringLength
 * limits on strings are the attributes that can reject input. The constructor seeds the
 * consolidation flag, the tax regime from the current Filial object and a null validade_merck.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_VD
    {


        /// <summary>
        /// Static, so a single value is shared by every instance and every thread in the process,
        /// with no locking. Writing either this public field or the FieldID property changes what
        /// all later readers see. The text it starts with matches the name of the long property
        /// cd_vd declared below.
        /// </summary>
        public static string _FieldID = "cd_vd";
        /// <summary>
        /// Pass-through wrapper over _FieldID with no validation and no null check, so any string,
        /// null included, can be stored and is returned unchanged.
        /// </summary>
        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }



        private int _cd_emp;

        /// <summary>
        /// cd_emp, cd_filial and cd_vd all carry Key, marking a three-part composite key for
        /// whatever mapping reads these attributes. Key is not a validation attribute, so it plays
        /// no part in ValidateProperty. Required on an int never fails, so 0 is accepted and is
        /// also the value before the first assignment.
        /// </summary>
        [Key()]
        [Required()]
        public int cd_emp
        {
            get { return _cd_emp; }
            // Validation runs before the assignment, so if ValidateProperty threw, _cd_emp would
            // keep its prior value. The MemberName string must equal the property name exactly.
            // The validator looks the property up by that name on this object's type and throws
            // ArgumentException when none matches, so renaming a property means renaming this
            // string too.
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_emp" });  _cd_emp = value; }
        }

        private int _cd_filial;

        [Key()]
        [Required()]
        public int cd_filial
        {
            get { return _cd_filial; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_filial" }); _cd_filial = value; }
        }

        private long _cd_vd;

        /// <summary>
        /// Declared long rather than int like cd_emp and cd_filial, so values past Int32.MaxValue
        /// (2,147,483,647) fit. Any code that copies it into an int would overflow or throw for
        /// such values.
        /// </summary>
        [Key()]
        [Required()]
        public long cd_vd
        {
            get { return _cd_vd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_vd" }); _cd_vd = value; }
        }

        private long _cd_cli;

        /// <summary>
        /// A long can never be null, so this Required and its custom message never trigger. A
        /// cd_cli of 0 passes and is stored. Callers that need a real customer code must test for
        /// it themselves.
        /// </summary>
        [Required(ErrorMessage = "Campo codigo do cliente deve ser informado")]
        public long cd_cli
        {
            get { return _cd_cli; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cli" }); _cd_cli = value; }
        }

        private int _cd_cx;

        /// <summary>
        /// Same pattern as the key members: Required without a message, on a value type, so every
        /// int including negatives is accepted.
        /// </summary>
        [Required()]
        public int cd_cx
        {
            get { return _cd_cx; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cx" }); _cd_cx = value; }
        }

        private long _cd_nf;

        /// <summary>
        /// cd_nf is set like any other field. Nothing in this class generates or checks it against
        /// cd_nf_serie or nr_ecf further down, so the caller decides all of them.
        /// </summary>
        [Required(ErrorMessage = "Campo codigo da nota deve ser informado")]
        public long cd_nf
        {
            get { return _cd_nf; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_nf" }); _cd_nf = value; }
        }

        private long _cd_usu;

        [Required(ErrorMessage = "Campo codigo do usuário deve ser informado")]
        public long cd_usu
        {
            get { return _cd_usu; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_usu" }); _cd_usu = value; }
        }

        /// <summary>
        /// Starts as DateTime.MinValue until set. DataType(Date) is a descriptive attribute whose
        /// IsValid returns true, so it neither strips nor rejects a time-of-day component. A value
        /// carrying 14:30 is stored with the 14:30 intact.
        /// </summary>
        [DataType(DataType.Date)]
        private DateTime _dt_vd;

        [Required(ErrorMessage = "Campo data da venda deve ser informado.")]
        [DataType(DataType.Date)]
        public DateTime dt_vd
        {
            get { return _dt_vd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_vd" }); _dt_vd = value; }
        }

        private DateTime _hr_vd;

        /// <summary>
        /// Date and time are kept in two separate DateTime members, dt_vd and hr_vd. Nothing here
        /// keeps their parts in step, so code that rebuilds a single timestamp must choose which
        /// part to take from each.
        /// </summary>
        [Required(ErrorMessage = "Campo hora da venda deve ser informado.")]
        [DataType(DataType.DateTime)]
        public DateTime hr_vd
        {
            get { return _hr_vd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "hr_vd" }); _hr_vd = value; }
        }

        private long _nr_orc;

        /// <summary>
        /// nr_orc is a plain long with no link enforced to orig_orc. Any number, including 0, is
        /// stored as given.
        /// </summary>
        [Required(ErrorMessage = "Campo numero do orcamento deve ser informado")]
        public long nr_orc
        {
            get { return _nr_orc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_orc" }); _nr_orc = value; }
        }

        private Objetos.enumStVd _st_vd;

        /// <summary>
        /// Enum members accept any numeric value cast to the enum type. Required cannot fail for a
        /// value type and no EnumDataType attribute is present, so (Objetos.enumStVd)999 is stored
        /// as is. Before the first set it holds numeric 0, whether or not the enum names that
        /// value.
        /// </summary>
        [Required(ErrorMessage = "Campo status da venda deve ser informado")]
        public Objetos.enumStVd st_vd
        {
            get { return _st_vd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_vd" }); _st_vd = value; }
        }

        [Required(ErrorMessage = "Campo valor do cartao deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_cartao;

        /// <summary>
        /// Money is kept as double, so sums of these members carry binary rounding. For example,
        /// 0.1 + 0.2 gives 0.30000000000000004, and totals compared with == can differ in the last
        /// digits. DataType(Currency) only describes the value and neither rounds nor rejects it.
        /// Negative amounts also pass.
        /// </summary>
        [Required(ErrorMessage = "Campo valor do cartao deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_cartao
        {
            get { return _vlr_cartao; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_cartao" }); _vlr_cartao = value; }
        }

        [Required(ErrorMessage = "Campo valor dos cheques deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_chqs;

        /// <summary>
        /// vlr_chqs is its own stored total, next to vl_chqs_a_vista and vl_chqs_a_prz further
        /// down. No code in this class sums the two parts or compares them with it.
        /// </summary>
        [Required(ErrorMessage = "Campo valor dos cheques deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_chqs
        {
            get { return _vlr_chqs; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_chqs" }); _vlr_chqs = value; }
        }

        [Required(ErrorMessage = "Campo valor do convenio deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_conv;

        /// <summary>
        /// Same rule as the other payment amounts: the setter stores any double, and only the
        /// caller decides how vlr_conv relates to cd_conv and qt_parc_conv.
        /// </summary>
        [Required(ErrorMessage = "Campo valor do convenio deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_conv
        {
            get { return _vlr_conv; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_conv" }); _vlr_conv = value; }
        }

        [Required(ErrorMessage = "Campo valor do desconto deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_desc;

        /// <summary>
        /// vlr_desc and vlr_desc_itens are independent members. Setting one never changes the other
        /// or any total.
        /// </summary>
        [Required(ErrorMessage = "Campo valor do desconto deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_desc
        {
            get { return _vlr_desc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc" }); _vlr_desc = value; }
        }

        [Required(ErrorMessage = "Campo valor do desconto dos itens deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_desc_itens;

        [Required(ErrorMessage = "Campo valor do desconto dos itens deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_desc_itens
        {
            get { return _vlr_desc_itens; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_itens" }); _vlr_desc_itens = value; }
        }

        [Required(ErrorMessage = "Campo valor em dinheiro deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_dinh;

        /// <summary>
        /// Cash amount, stored as given. A cash payment larger than the sale is not adjusted here,
        /// and vlr_troco below is a separate member that the caller fills.
        /// </summary>
        [Required(ErrorMessage = "Campo valor em dinheiro deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_dinh
        {
            get { return _vlr_dinh; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_dinh" }); _vlr_dinh= value; }
        }
        
        [Required(ErrorMessage = "Campo valor em duplicata deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_dup;

        [Required(ErrorMessage = "Campo valor em duplicata deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_dup
        {
            get { return _vlr_dup; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_dup" }); _vlr_dup = value; }
        }

        [Required(ErrorMessage = "Campo valor liquido da venda deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_liq_vd;

        /// <summary>
        /// Nothing here derives vlr_liq_vd from vlr_vd and the discount members. Every total is
        /// stored exactly as a caller sets it. For example, vlr_vd 100, vlr_desc 10 and vlr_liq_vd
        /// 95 are all accepted together, so keeping them consistent falls to the code that fills
        /// this object.
        /// </summary>
        [Required(ErrorMessage = "Campo valor liquido da venda deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_liq_vd
        {
            get { return _vlr_liq_vd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_liq_vd" }); _vlr_liq_vd = value;  }
        }

        [Required(ErrorMessage = "Campo valor tickets da venda deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_tickets;

        [Required(ErrorMessage = "Campo valor tickets da venda deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_tickets
        {
            get { return _vlr_tickets; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_tickets" }); _vlr_tickets = value; }
        }

        [Required(ErrorMessage = "Campo valor total dos produtos deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_tot_prod;

        /// <summary>
        /// vlr_tot_prod and vlr_vd are both stored totals with no formula between them in this
        /// class.
        /// </summary>
        [Required(ErrorMessage = "Campo valor total dos produtos deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_tot_prod
        {
            get { return _vlr_tot_prod; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_tot_prod" }); _vlr_tot_prod = value; }
        }

        [Required(ErrorMessage = "Campo valor bruto da venda deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_vd;

        [Required(ErrorMessage = "Campo valor bruto da venda deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_vd
        {
            get { return _vlr_vd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_vd" }); _vlr_vd = value; }
        }
      
        /// <summary>
        /// From here on several members carry no attributes at all. Their setters still call
        /// ValidateProperty, which then only confirms the named property exists and the value suits
        /// its type, so any number is accepted.
        /// </summary>
        private double _vlr_frete_tot;

        public double vlr_frete_tot
        {
            get { return _vlr_frete_tot; }
            // Even with nothing to check, each set still builds a new ValidationContext and runs
            // the validator's lookup. Setters in tight loops pay that cost on every assignment.
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_frete_tot" }); _vlr_frete_tot = value; }
        }

        private double _vlr_cartoes_beltaro;

        public double vlr_cartoes_beltaro
        {
            get { return _vlr_cartoes_beltaro; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_cartoes_beltaro" }); _vlr_cartoes_beltaro = value; }
        }

        private double _vlr_opencashback;

        public double vlr_opencashback
        {
            get { return _vlr_opencashback; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_opencashback" }); _vlr_opencashback = value; }
        }

        private double _vlr_desc_linxpromo;

        public double vlr_desc_linxpromo
        {
            get { return _vlr_desc_linxpromo; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_linxpromo" }); _vlr_desc_linxpromo = value; }
        }


       
        [StringLength(20, ErrorMessage = "Versão do PDV não pode conter mais que 20 caracteres.")]
        private string _vs_pdv;

        /// <summary>
        /// StringLength(20) allows 0 to 20 characters. A 21-character string makes the setter throw
        /// ValidationException, and _vs_pdv keeps its previous value. Null passes because
        /// StringLength treats null as valid, and with no minimum set, an empty string also passes.
        /// </summary>
        [StringLength(20, ErrorMessage = "Versão do PDV não pode conter mais que 20 caracteres.")]
        public string vs_pdv
        {
            get { return _vs_pdv; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vs_pdv" }); _vs_pdv = value; }
        }
       
        [Required()]
        [DataType(DataType.Currency)]
        private double _vl_chqs_a_vista;

        /// <summary>
        /// vl_chqs_a_vista and vl_chqs_a_prz follow the same double-with-Required pattern as
        /// vlr_chqs. Any value, 0 or negative included, is stored.
        /// </summary>
        [Required()]
        [DataType(DataType.Currency)]
        public double vl_chqs_a_vista
        {
            get { return _vl_chqs_a_vista; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vl_chqs_a_vista" }); _vl_chqs_a_vista = value; }
        }

        [Required()]
        [DataType(DataType.Currency)]
        private double _vl_chqs_a_prz;

        [Required()]
        [DataType(DataType.Currency)]
        public double vl_chqs_a_prz
        {
            get { return _vl_chqs_a_prz; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vl_chqs_a_prz" }); _vl_chqs_a_prz = value; }
        }

        [Required()]
        private Objetos.enumTpOrc _orig_orc;

        /// <summary>
        /// Enum-typed like st_vd, so the same rule holds: any cast value is accepted and an unset
        /// member reads as numeric 0.
        /// </summary>
        [Required()]
        public Objetos.enumTpOrc orig_orc
        {
            get { return _orig_orc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "orig_orc" }); _orig_orc = value; }
        }


        [Required()]
        [DataType(DataType.Currency)]
        private double _vlr_troco_chq;

        /// <summary>
        /// vlr_troco_chq is separate from vlr_troco. Neither is computed from the payment amounts
        /// here.
        /// </summary>
        [Required()]
        [DataType(DataType.Currency)]
        public double vlr_troco_chq
        {
            get { return _vlr_troco_chq; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_troco_chq" }); _vlr_troco_chq = value; }
        }


        [Required()]
        private long _nsu_conv_ext;

        /// <summary>
        /// Required on a long never fails, so 0 is stored until a caller sets a real value. Compare
        /// nsu_vnd further down, which keeps its NSU as a string.
        /// </summary>
        [Required()]
        public long nsu_conv_ext
        {
            get { return _nsu_conv_ext; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nsu_conv_ext" }); _nsu_conv_ext = value; }
        }

        [StringLength(60, ErrorMessage = "Numero do cartao marka não pode conter mais que 60 caracteres.")]
        private string _nr_cartao_marka;

        /// <summary>
        /// Starts null, unlike nr_cartao_pbm below, which starts as String.Empty. Readers of these
        /// string members must handle null for every one without an initializer. The limit is 60
        /// characters: 61 throws.
        /// </summary>
        [StringLength(60, ErrorMessage = "Numero do cartao marka não pode conter mais que 60 caracteres.")]
        public string nr_cartao_marka
        {
            get { return _nr_cartao_marka; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cartao_marka" }); _nr_cartao_marka = value; }
        }

        [Required(ErrorMessage = "Campo tipo deve ser informado")]
        private int _tipo;

        /// <summary>
        /// A plain int with no range attribute, so negative and large values are stored as given.
        /// </summary>
        [Required(ErrorMessage = "Campo tipo deve ser informado")]
        public int tipo
        {
            get { return _tipo; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo" }); _tipo = value; }
        }

        [Required(ErrorMessage = "Campo alteracao de recebimento deve ser informado")]
        private int _alt_recbto;

        /// <summary>
        /// Held as int, not bool. Required cannot enforce a 0/1 domain here, so a 2 or a -1 is
        /// stored unchanged.
        /// </summary>
        [Required(ErrorMessage = "Campo alteracao de recebimento deve ser informado")]
        public int alt_recbto
        {
            get { return _alt_recbto; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "alt_recbto" }); _alt_recbto = value; }
        }

        private long _cd_usu_cancel;

        /// <summary>
        /// No attributes: 0 until a cancelling user is assigned. Nothing ties it to cd_mt_cancel or
        /// st_canc_paf, which are set on their own.
        /// </summary>
        public long cd_usu_cancel
        {
            get { return _cd_usu_cancel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_usu_cancel" }); _cd_usu_cancel = value; }
        }

        [Required(ErrorMessage = "Campo flag venda troca fidelidade deve ser informado")]
        private int _vd_troca_fidel;

        /// <summary>
        /// Another int flag where Required cannot limit the values. It is set independently of
        /// cd_cli_troca_fidel, so the class allows a nonzero flag with a 0 customer and the
        /// reverse.
        /// </summary>
        [Required(ErrorMessage = "Campo flag venda troca fidelidade deve ser informado")]
        public int vd_troca_fidel
        {
            get { return _vd_troca_fidel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vd_troca_fidel" }); _vd_troca_fidel = value; }
        }

        private long _cd_cli_troca_fidel;

        /// <summary>
        /// The customer whose points pay a points-exchange sale (NetPoints, WS/clsNetPoints).
        /// </summary>
        public long cd_cli_troca_fidel
        {
            get { return _cd_cli_troca_fidel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cli_troca_fidel" }); _cd_cli_troca_fidel = value; }
        }

        private long _nr_ped_televd;

        /// <summary>
        /// No attributes, so any long is stored. Until set it reads 0.
        /// </summary>
        public long nr_ped_televd
        {
            get {return _nr_ped_televd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_ped_televd" });  _nr_ped_televd = value; }
        }

        [Required(ErrorMessage = "Campo tipo de prazo de pagamento deve ser informado")]
        private int _tipo_prazo_pgto;

        /// <summary>
        /// Any int is accepted. No mapping to a set of allowed payment-term types exists in this
        /// class.
        /// </summary>
        [Required(ErrorMessage = "Campo tipo de prazo de pagamento deve ser informado")]
        public int tipo_prazo_pgto
        {
            get { return _tipo_prazo_pgto; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_prazo_pgto" }); _tipo_prazo_pgto = value; }
        }

        [Required(ErrorMessage = "Campo Status de pendencia de confirmacao televendas deve ser informado")]
        private Objetos.enumStsTeleVd _sts_orc_pend_televd;

        /// <summary>
        /// Enum member with the same open domain as st_vd: undefined numeric values cast to
        /// enumStsTeleVd are accepted.
        /// </summary>
        [Required(ErrorMessage = "Campo Status de pendencia de confirmacao televendas deve ser informado")]
        public Objetos.enumStsTeleVd sts_orc_pend_televd
        {
            get { return _sts_orc_pend_televd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sts_orc_pend_televd" }); _sts_orc_pend_televd = value; }
        }



        /// <summary>
        /// Initialized to String.Empty when the object is built, so a new instance reads "" here
        /// rather than null. Assigning null later still passes validation and replaces it, because
        /// StringLength accepts null.
        /// </summary>
        [StringLength(60, ErrorMessage = "Numero do cartao PBM não pode conter mais que 60 caracteres.")]
        private string _nr_cartao_pbm = String.Empty;

        [StringLength(60, ErrorMessage = "Numero do cartao PBM não pode conter mais que 60 caracteres.")]
        public string nr_cartao_pbm
        {
            get { return _nr_cartao_pbm; }
            // 60-character cap: a 60-character card number is stored, and a 61-character one
            // throws ValidationException and leaves the current value.
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cartao_pbm" }); _nr_cartao_pbm = value; }
        }

        [Required(ErrorMessage = "Campo codigo do convenio deve ser informado")]
        private long _cd_conv;

        /// <summary>
        /// Required on a long again never fires, so an unset cd_conv reads 0.
        /// </summary>
        [Required(ErrorMessage = "Campo codigo do convenio deve ser informado")]
        public long cd_conv
        {
            get { return _cd_conv; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_conv" }); _cd_conv = value; }
        }

        [StringLength(100, ErrorMessage = "Nome do cliente nao pode conter mais que 100 caracteres.")]
        private string _nm_cli;

        /// <summary>
        /// A 100-character name is accepted, and 101 characters throws. StringLength counts UTF-16
        /// code units via string length, so a character outside the Basic Multilingual Plane counts
        /// as two toward the 100.
        /// </summary>
        [StringLength(100, ErrorMessage = "Nome do cliente nao pode conter mais que 100 caracteres.")]
        public string nm_cli
        {
            get { return _nm_cli; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nm_cli" }); _nm_cli = value; }
        }

        [StringLength(20, ErrorMessage = "CPF do cliente nao pode conter mais que 20 caracteres.")]
        private string _cgc_cpf;

        /// <summary>
        /// The 20-character limit counts every character, including any dots, dashes or slashes. No
        /// digit or format check runs, so "abc" passes.
        /// </summary>
        [StringLength(20, ErrorMessage = "CPF do cliente nao pode conter mais que 20 caracteres.")]
        public string cgc_cpf
        {
            get { return _cgc_cpf; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cgc_cpf" }); _cgc_cpf = value; }
        }

        [StringLength(200, ErrorMessage = "Endereco do cliente nao pode conter mais que 50 caracteres.")]
        private string _end_cli;

        [StringLength(200, ErrorMessage = "Endereco do cliente nao pode conter mais que 50 caracteres.")]
        public string end_cli
        {
            get { return _end_cli; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "end_cli" }); _end_cli = value; }
        }

        [Required(ErrorMessage = "Campo resposta do cpf na nota deve ser informado")]
        private int _resp_imp_dados_consumidor;

        /// <summary>
        /// Int with no domain check, so any value is stored for this answer field.
        /// </summary>
        [Required(ErrorMessage = "Campo resposta do cpf na nota deve ser informado")]
        public int resp_imp_dados_consumidor
        {
            get { return _resp_imp_dados_consumidor; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "resp_imp_dados_consumidor" }); _resp_imp_dados_consumidor = value; }
        }

        [Required()]
        [DataType(DataType.Currency)]
        private double _vlr_troco;

        /// <summary>
        /// Change value as a double. Nothing here computes it from the payment amounts and vlr_vd.
        /// </summary>
        [Required()]
        [DataType(DataType.Currency)]
        public double vlr_troco
        {
            get { return this._vlr_troco; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_troco" }); _vlr_troco = value; }
        }

        [Required(ErrorMessage = "Campo contador de cupom fiscal deve ser informado")]
        private long _cont_cupom_fisc;

        /// <summary>
        /// long counter, stored as given. Nothing in this class increments it.
        /// </summary>
        [Required(ErrorMessage = "Campo contador de cupom fiscal deve ser informado")]
        public long cont_cupom_fisc
        {
            get { return _cont_cupom_fisc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cont_cupom_fisc" }); _cont_cupom_fisc = value; }
        }

        [Required(ErrorMessage = "Campo flag consolidado deve ser informado")]
        private int _flag_consolidado;

        /// <summary>
        /// The constructor writes the backing field directly, so that initial value never goes
        /// through ValidateProperty. Later assignments through this property are validated like any
        /// other.
        /// </summary>
        [Required(ErrorMessage = "Campo flag consolidado deve ser informado")]
        public int flag_consolidado
        {
            get { return _flag_consolidado; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_consolidado" }); _flag_consolidado = value; }
        }

        [Required(ErrorMessage = "Campo codigo da forma de pagamento deve ser informado")]
        private int _cd_frm_pgto;

        /// <summary>
        /// Int code for the form of payment. Any value is stored, and it is set independently of
        /// the per-method amounts above.
        /// </summary>
        [Required(ErrorMessage = "Campo codigo da forma de pagamento deve ser informado")]
        public int cd_frm_pgto
        {
            get { return _cd_frm_pgto; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_frm_pgto" }); _cd_frm_pgto = value; }
        }

        [Required(ErrorMessage = "Campo quantidade de parcelas crediario deve ser informado")]
        private int _qt_parc_cred;

        /// <summary>
        /// No range attribute, so 0 or negative installment counts are stored. Code that divides an
        /// amount by qt_parc_cred or qt_parc_conv must guard against 0 itself.
        /// </summary>
        [Required(ErrorMessage = "Campo quantidade de parcelas crediario deve ser informado")]
        public int qt_parc_cred
        {
            get { return _qt_parc_cred; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_parc_cred" }); _qt_parc_cred = value; }
        }

        [Required(ErrorMessage = "Campo quantidade de parcelas convenio deve ser informado")]
        private int _qt_parc_conv;

        [Required(ErrorMessage = "Campo quantidade de parcelas convenio deve ser informado")]
        public int qt_parc_conv
        {
            get { return _qt_parc_conv; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qt_parc_conv" }); _qt_parc_conv = value; }
        }

        [Required()]
        [DataType(DataType.Currency)]
        private double _vlr_ncc;

        [Required()]
        [DataType(DataType.Currency)]
        public double vlr_ncc
        {
            get { return _vlr_ncc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_ncc" }); _vlr_ncc = value; }
        }

        [Required()]
        [DataType(DataType.Currency)]
        private double _perc_rec_conv;

        /// <summary>
        /// Double with no range, so any value, negative included, is stored.
        /// </summary>
        [Required()]
        [DataType(DataType.Currency)]
        public double perc_rec_conv
        {
            get { return _perc_rec_conv; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "perc_rec_conv" }); _perc_rec_conv = value; }
        }

        [Required(ErrorMessage = "Campo tipo de percentual de convenio deve ser informado")]
        private int _tp_perc_rec_conv;

        /// <summary>
        /// Int with no allowed set defined here. Any value passes.
        /// </summary>
        [Required(ErrorMessage = "Campo tipo de percentual de convenio deve ser informado")]
        public int tp_perc_rec_conv
        {
            get { return _tp_perc_rec_conv; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_perc_rec_conv" }); _tp_perc_rec_conv = value; }
        }

        [StringLength(40, ErrorMessage = "Nome do comprador nao pode conter mais que 40 caracteres.")]
        private string _nm_comprador;

        /// <summary>
        /// 40-character limit: a 41-character buyer name throws and the old value stays.
        /// </summary>
        [StringLength(40, ErrorMessage = "Nome do comprador nao pode conter mais que 40 caracteres.")]
        public string nm_comprador
        {
            get { return _nm_comprador; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nm_comprador" }); _nm_comprador = value; }
        }

        private string _dados_adicionais;

        /// <summary>
        /// No length attribute, unlike most string members, so strings of any length pass this
        /// setter. Any limit on long text comes from wherever the record is stored.
        /// </summary>
        public string dados_adicionais
        {
            get { return _dados_adicionais; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dados_adicionais" }); _dados_adicionais = value; }
        }

        [Required(ErrorMessage = "Campo codigo do movimento deve ser informado")]
        private long _cd_mov;

        /// <summary>
        /// Required on a long, so 0 passes. This member is not linked to cd_cx or cd_usu inside the
        /// class.
        /// </summary>
        [Required(ErrorMessage = "Campo codigo do movimento deve ser informado")]
        public long cd_mov
        {
            get { return _cd_mov; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_mov" }); _cd_mov = value; }
        }

        [Required()]
        [DataType(DataType.Currency)]
        private double _vlr_recarga_cel;

        /// <summary>
        /// Recharge amount is stored on its own. No check here requires nr_cel_recarga to be
        /// non-empty when this is nonzero.
        /// </summary>
        [Required()]
        [DataType(DataType.Currency)]
        public double vlr_recarga_cel
        {
            get { return _vlr_recarga_cel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_recarga_cel" }); _vlr_recarga_cel = value; }
        }

        /// <summary>
        /// Starts as String.Empty like nr_cartao_pbm, so a fresh object reads "" here instead of
        /// null.
        /// </summary>
        [StringLength(20, ErrorMessage = "Numero celular não pode conter mais que 20 caracteres.")]
        private string _nr_cel_recarga = String.Empty;

        /// <summary>
        /// 20 characters at most, counting spaces, parentheses and dashes. For example, "(11)
        /// 91234-5678" is 15 characters and passes.
        /// </summary>
        [StringLength(20, ErrorMessage = "Numero celular não pode conter mais que 20 caracteres.")]
        public string nr_cel_recarga
        {
            get { return _nr_cel_recarga; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cel_recarga" }); _nr_cel_recarga = value; }
        }

        private int _st_canc_paf;

        /// <summary>
        /// Plain int with no attributes, so any value is accepted.
        /// </summary>
        public int st_canc_paf
        {
            get { return _st_canc_paf; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_canc_paf" }); _st_canc_paf = value; }
        }



        [StringLength(40, ErrorMessage = "Numero de Serie da Impressora não pode conter mais que 40 caracteres.")]
        private string _nr_serie_imp;

        /// <summary>
        /// 40-character cap. A longer serial throws ValidationException from the setter.
        /// </summary>
        [StringLength(40, ErrorMessage = "Numero de Serie da Impressora não pode conter mais que 40 caracteres.")]
        public string nr_serie_imp
        {
            get { return _nr_serie_imp; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_serie_imp" }); _nr_serie_imp = value; }
        }

        [Required(ErrorMessage = "Campo alteracao de sistema deve ser informado")]
        private int _alt_sist;

        /// <summary>
        /// alt_sist and reg_alterado are int flags with Required, which cannot fail on an int, so
        /// every value passes.
        /// </summary>
        [Required(ErrorMessage = "Campo alteracao de sistema deve ser informado")]
        public int alt_sist
        {
            get { return _alt_sist; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "alt_sist" }); _alt_sist = value; }
        }

        [Required(ErrorMessage = "Campo reg_alterado deve ser informado")]
        private int _reg_alterado;

        [Required(ErrorMessage = "Campo reg_alterado deve ser informado")]
        public int reg_alterado
        {
            get { return _reg_alterado; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "reg_alterado" }); _reg_alterado = value; }
        }

        [Required(ErrorMessage = "Campo quantidade de prorrogacao venda deve ser informado")]
        private int _qtd_dias_prorrog;

        /// <summary>
        /// A day count as int. Negative values pass, and nothing here adds it to dt_vd or any other
        /// date.
        /// </summary>
        [Required(ErrorMessage = "Campo quantidade de prorrogacao venda deve ser informado")]
        public int qtd_dias_prorrog
        {
            get { return _qtd_dias_prorrog; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qtd_dias_prorrog" }); _qtd_dias_prorrog = value; }
        }

        [Required(ErrorMessage = "Campo flag liberacao de venda convenio deve ser informado")]
        private int _flag_conv_lib_senha;

        /// <summary>
        /// Int flag. Any value is stored, with no tie to cd_conv or vlr_conv.
        /// </summary>
        [Required(ErrorMessage = "Campo flag liberacao de venda convenio deve ser informado")]
        public int flag_conv_lib_senha
        {
            get { return _flag_conv_lib_senha; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_conv_lib_senha" }); _flag_conv_lib_senha = value; }
        }



        [StringLength(50, ErrorMessage = "Versão Rc do PDV  não pode conter mais que 50 caracteres.")]
        private string _vs_pdv_rc;

        /// <summary>
        /// Its limit is 50, wider than the 20 of vs_pdv. A 30-character value is valid here but
        /// would throw if copied into vs_pdv.
        /// </summary>
        [StringLength(50, ErrorMessage = "Versão Rc do PDV  não pode conter mais que 50 caracteres.")]
        public string vs_pdv_rc
        {
            get { return _vs_pdv_rc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vs_pdv_rc" }); _vs_pdv_rc = value; }
        }



        [StringLength(40, ErrorMessage = "Nome da operadora de celular  não pode conter mais que 40 caracteres.")]
        private string _nm_oper_cel;

        /// <summary>
        /// 40-character cap, separate from cd_oper_cel below, which allows 20.
        /// </summary>
        [StringLength(40, ErrorMessage = "Nome da operadora de celular  não pode conter mais que 40 caracteres.")]
        public string nm_oper_cel
        {
            get {   return _nm_oper_cel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nm_oper_cel" });  _nm_oper_cel = value; }
        }





        [Required(ErrorMessage = "Campo valor do convenio PBM deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_conv_pbm;

        /// <summary>
        /// Stored independently of vlr_conv. Nothing sums the convention amounts.
        /// </summary>
        [Required(ErrorMessage = "Campo valor do convenio PBM deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_conv_pbm
        {
            get { return _vlr_conv_pbm; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_conv_pbm" }); _vlr_conv_pbm = value; }
        }



        [DataType(DataType.Date)]
        private DateTime _dt_cad;

        /// <summary>
        /// No Required attribute, but DateTime cannot be null, so an unset dt_cad reads
        /// DateTime.MinValue rather than a missing value. The constructor does not fill it.
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime dt_cad
        {
            get { return _dt_cad; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_cad" });  _dt_cad = value; }
        }



        [Required(ErrorMessage = "Campo tipo de PBM/Convenio deve ser informado")]
        private Objetos.enumTpConv _tipo_pbm;

        /// <summary>
        /// Enum-typed: any numeric value cast to enumTpConv passes, and the unset value is numeric
        /// 0.
        /// </summary>
        [Required(ErrorMessage = "Campo tipo de PBM/Convenio deve ser informado")]
        public Objetos.enumTpConv tipo_pbm
        {
            get { return _tipo_pbm; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_pbm" }); _tipo_pbm = value; }
        }


        [StringLength(20, ErrorMessage = "Codigo da operadora de celular não pode conter mais que 20 caracteres.")]
        private string _cd_oper_cel;

        /// <summary>
        /// Kept as text, so a code with leading zeros such as "007" keeps them. Up to 20 characters
        /// are allowed.
        /// </summary>
        [StringLength(20, ErrorMessage = "Codigo da operadora de celular não pode conter mais que 20 caracteres.")]
        public string cd_oper_cel
        {
            get { return _cd_oper_cel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_oper_cel" }); _cd_oper_cel = value; }
        }

        [Required(ErrorMessage = "Campo valor do imposto deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_imposto;

        /// <summary>
        /// vlr_imposto is stored as given. It is not computed from tx_med_imposto and vlr_vd in
        /// this class.
        /// </summary>
        [Required(ErrorMessage = "Campo valor do imposto deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_imposto
        {
            get {  return _vlr_imposto;  }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_imposto" }); _vlr_imposto = value; }
        }

        [Required(ErrorMessage = "Campo valor da taxa media de imposto deve ser informado")]
        [DataType(DataType.Currency)]
        private double _tx_med_imposto;

        /// <summary>
        /// Double with no range limit, so any value is stored.
        /// </summary>
        [Required(ErrorMessage = "Campo valor da taxa media de imposto deve ser informado")]
        [DataType(DataType.Currency)]
        public double tx_med_imposto
        {
            get {return    _tx_med_imposto;   }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tx_med_imposto" });   _tx_med_imposto = value; }
        }

        private int _cd_mt_cancel;

        /// <summary>
        /// No attributes: 0 until a cancellation reason code is assigned.
        /// </summary>
        public int cd_mt_cancel
        {
            get { return _cd_mt_cancel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_mt_cancel" });  _cd_mt_cancel = value; }
        }

        [Required(ErrorMessage = "Campo homologacao nfce deve ser informado")]
        private int _homolog_nfce;

        /// <summary>
        /// Int flag with Required that cannot fail on an int, so any value is kept.
        /// </summary>
        [Required(ErrorMessage = "Campo homologacao nfce deve ser informado")]
        public int homolog_nfce
        {
            get {  return  _homolog_nfce;   }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "homolog_nfce" });   _homolog_nfce = value; }
        }

        [Required(ErrorMessage = "Campo codigo do cliente deve ser informado")]
        private long _cd_cli_dep;

        /// <summary>
        /// Same Required message text as cd_cli, but this is a separate long. A long can't be null,
        /// so 0 passes here too.
        /// </summary>
        [Required(ErrorMessage = "Campo codigo do cliente deve ser informado")]
        public long cd_cli_dep
        {
            get { return _cd_cli_dep; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cli_dep" }); _cd_cli_dep = value; }
        }

        [Required(ErrorMessage = "Campo flag nfce deve ser informado")]
        private int _flag_nfce;

        [Required(ErrorMessage = "Campo flag nfce deve ser informado")]
        public int flag_nfce
        {
            // Int flag, any value stored. It is not tied to tp_emis or chv_nfce.
            get {return _flag_nfce; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_nfce" });  _flag_nfce = value; }
        }

        [StringLength(50, ErrorMessage = "Codigo da série da nota nao deve ser superior a 50 caracteres.")]
        private string _cd_nf_serie;

        /// <summary>
        /// Up to 50 characters. A 51-character series code throws and leaves the previous value.
        /// </summary>
        [StringLength(50, ErrorMessage = "Codigo da série da nota nao deve ser superior a 50 caracteres.")]
        public string cd_nf_serie
        {
            get {   return _cd_nf_serie;   }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_nf_serie" });  _cd_nf_serie = value; }
        }

        private string _url_danfe_nfce;

        /// <summary>
        /// Any string is stored. The setter does not check that the text is a well-formed URL or
        /// limit its length.
        /// </summary>
        public string url_danfe_nfce
        {
            get {return _url_danfe_nfce; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "url_danfe_nfce" });  _url_danfe_nfce = value; }
        }

        private string _inf_cpl_nfce;

        /// <summary>
        /// Free text without a length attribute, so any length passes the setter.
        /// </summary>
        public string inf_cpl_nfce
        {
            get { return _inf_cpl_nfce; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "inf_cpl_nfce" }); _inf_cpl_nfce = value; }
        }

        private double _vlr_desc_promo;

        public double vlr_desc_promo
        {
            get { return _vlr_desc_promo; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_desc_promo" }); _vlr_desc_promo = value; }
        }

        private double _vlr_imposto_uf;

        /// <summary>
        /// vlr_imposto_uf and vlr_imposto_mun are independent of vlr_imposto. Nothing here keeps
        /// their sum equal to it.
        /// </summary>
        public double vlr_imposto_uf
        {
            get { return _vlr_imposto_uf; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_imposto_uf" }); _vlr_imposto_uf = value; }
        }

        private double _vlr_imposto_mun;

        public double vlr_imposto_mun
        {
            get { return _vlr_imposto_mun; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_imposto_mun" }); _vlr_imposto_mun= value; }
        }

        [StringLength(50, ErrorMessage = "Numero de autorização marka não pode conter mais que 50 caracteres.")]
        private string _nr_autorizacao_marka;

        /// <summary>
        /// 50-character cap on this authorization number. Each nr_autorizacao member has its own
        /// separate limit.
        /// </summary>
        [StringLength(50, ErrorMessage = "Numero de autorização marka não pode conter mais que 50 caracteres.")]
        public string nr_autorizacao_marka
        {
            get { return _nr_autorizacao_marka; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_autorizacao_marka" }); _nr_autorizacao_marka = value; }
        }

        [Required(ErrorMessage = "Campo envio marka deve ser informado")]
        private int _envio_marka;

        [Required(ErrorMessage = "Campo envio marka deve ser informado")]
        public int envio_marka
        {
            get { return _envio_marka; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "envio_marka" }); _envio_marka = value; }
        }

        [Required(ErrorMessage = "Campo numero do cupom deve ser informado")]
        private long _nr_ecf;

        /// <summary>
        /// Required on a long never fires, so 0 is accepted. Set independently of cd_nf and nr_mfe.
        /// </summary>
        [Required(ErrorMessage = "Campo numero do cupom deve ser informado")]
        public long nr_ecf
        {
            get { return _nr_ecf; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_ecf" });  _nr_ecf = value; }
        }

        [StringLength(50, ErrorMessage = "Numero de autorização de celular não pode conter mais que 50 caracteres.")]
        private string _nr_autorizacao_cel;

        /// <summary>
        /// 50 characters at most, the same as nr_autorizacao and nr_autorizacao_marka.
        /// </summary>
        [StringLength(50, ErrorMessage = "Numero de autorização de celular não pode conter mais que 50 caracteres.")]
        public string nr_autorizacao_cel
        {
            get { return _nr_autorizacao_cel; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_autorizacao_cel" }); _nr_autorizacao_cel = value; }
        }

        private string _cd_projeto_pbm;

        /// <summary>
        /// No length attribute, so any string is stored.
        /// </summary>
        public string cd_projeto_pbm
        {
            get { return _cd_projeto_pbm; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_projeto_pbm" });  _cd_projeto_pbm = value; }
        }

        private string _hash_protocolo;

        [Required(ErrorMessage = "Campo valor pagamento a vista PBM deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_pbm_pgto_a_vista;

        /// <summary>
        /// These PBM payment amounts are independent doubles. Nothing here checks that they add up
        /// to vlr_conv_pbm.
        /// </summary>
        [Required(ErrorMessage = "Campo valor pagamento a vista PBM deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_pbm_pgto_a_vista
        {
            get { return _vlr_pbm_pgto_a_vista; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_pbm_pgto_a_vista" }); _vlr_pbm_pgto_a_vista = value; }
        }

        [Required(ErrorMessage = "Campo valor pagamento cartao PBM deve ser informado")]
        [DataType(DataType.Currency)]
        private double _vlr_pbm_pgto_cartao;

        [Required(ErrorMessage = "Campo valor pagamento cartao PBM deve ser informado")]
        [DataType(DataType.Currency)]
        public double vlr_pbm_pgto_cartao
        {
            get { return _vlr_pbm_pgto_cartao; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_pbm_pgto_cartao" }); _vlr_pbm_pgto_cartao = value; }
        }

        [Required(ErrorMessage = "Campo tipo de pagamento PBM deve ser informado")]
        private Objetos.enumTpPgtoPBM _tp_pbm_pgto;

        /// <summary>
        /// Enum member: any numeric value cast to enumTpPgtoPBM is accepted.
        /// </summary>
        [Required(ErrorMessage = "Campo tipo de pagamento PBM deve ser informado")]
        public Objetos.enumTpPgtoPBM tp_pbm_pgto
        {
            get { return _tp_pbm_pgto; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_pbm_pgto" }); _tp_pbm_pgto = value; }
        }

        [Required(ErrorMessage = "Campo tipo de emissão deve ser informado")]
        private Objetos.enumTpEmis _tp_emis;

        /// <summary>
        /// Same open-enum rule. tp_emis is not tied to flag_nfce or chv_nfce.
        /// </summary>
        [Required(ErrorMessage = "Campo tipo de emissão deve ser informado")]
        public Objetos.enumTpEmis tp_emis
        {
            get { return _tp_emis; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_emis" });  _tp_emis = value; }
        }

        private string _chv_nfce;

        /// <summary>
        /// No length or digit check, so a key of any length or content is stored as given.
        /// </summary>
        public string chv_nfce
        {
            get {  return _chv_nfce; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "chv_nfce" }); _chv_nfce = value; }
        }

        [Required(ErrorMessage = "Campo status de emissão do DANFE deve ser informado")]
        private Objetos.enumStImpDANFE _st_imp;

        /// <summary>
        /// Enum member for print status. Any cast value passes and the unset value is numeric 0.
        /// </summary>
        [Required(ErrorMessage = "Campo status de emissão do DANFE deve ser informado")]
        public Objetos.enumStImpDANFE st_imp
        {
            get { return _st_imp; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "st_imp" }); _st_imp = value; }
        }

        private long _cd_cli_pbm;

        /// <summary>
        /// No attributes, so any long is stored. Set separately from cd_cli and cd_cli_dep.
        /// </summary>
        public long cd_cli_pbm
        {
            get { return _cd_cli_pbm; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_cli_pbm" });  _cd_cli_pbm = value; }
        }

        private string _nr_tel_cupom;

        /// <summary>
        /// No length limit, unlike nr_cel_recarga, which is capped at 20 characters.
        /// </summary>
        public string nr_tel_cupom
        {
            get { return _nr_tel_cupom; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_tel_cupom" });  _nr_tel_cupom = value; }
        }

        private double _qtde_pontos_fidel_externo;

        /// <summary>
        /// Point quantity held as double, so fractional quantities are stored and rounding follows
        /// double arithmetic.
        /// </summary>
        public double qtde_pontos_fidel_externo
        {
            get { return _qtde_pontos_fidel_externo; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qtde_pontos_fidel_externo" });  _qtde_pontos_fidel_externo = value; }
        }


        private int _pend_conf_fidelize;

        /// <summary>
        /// Int flag without attributes. Every value is accepted.
        /// </summary>
        public int pend_conf_fidelize
        {
            get { return _pend_conf_fidelize; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "pend_conf_fidelize" });  _pend_conf_fidelize = value; }
        }

        /// <summary>
        /// Field initializers run before this body, so nr_cartao_pbm and nr_cel_recarga are already
        /// String.Empty. The body then sets three members. Everything else keeps its language
        /// default: 0, false, null, DateTime.MinValue, or numeric 0 for enums.
        /// </summary>
        public PDV_VD()
        {
            // Assigned to the field, so this skips the setter's validation. For an int-backed
            // enum, GetHashCode returns the member's numeric value, so the stored int is
            // Pendente's number.
            _flag_consolidado = Objetos.enumFlagConsolidado.Pendente.GetHashCode();
            // Goes through the property, so it is validated like any later assignment. It copies
            // the value found on Objetos.clsObjetos.Filial at construction time, so later changes
            // to that static object do not reach an already-built sale. Building one therefore
            // reads that static state each time.
            regime_tributario = Objetos.clsObjetos.Filial.flag_micro_empresa;
            // Null is already the default. Setting it through the property passes because
            // ValidateProperty accepts null for a DateTime? property. The same null assigned to a
            // non-nullable property through the validator would throw.
            validade_merck = null;
        }




        private long _nr_mfe;

        /// <summary>
        /// Long with no attributes, so 0 until set, independent of nr_ecf.
        /// </summary>
        public long nr_mfe
        {
            get { return _nr_mfe; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_mfe" }); _nr_mfe = value; }
        }



        private int _regime_tributario;

        /// <summary>
        /// Seeded by the constructor from the Filial object. Callers may overwrite it afterwards
        /// with any int, since no attribute limits it.
        /// </summary>
        public int regime_tributario
        {
            get { return _regime_tributario; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "regime_tributario" }); _regime_tributario = value; }
        }



        private string _nr_cartao_api;

        /// <summary>
        /// No length limit, so any card text or null is stored.
        /// </summary>
        public string nr_cartao_api
        {
            get { return _nr_cartao_api; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_cartao_api" });  _nr_cartao_api = value; }
        }

        private int _tp_vd_api;

        /// <summary>
        /// Int with no allowed set defined here, so any value passes.
        /// </summary>
        public int tp_vd_api
        {
            get { return _tp_vd_api; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tp_vd_api" });  _tp_vd_api = value; }
        }

        private string _nsu_vnd;

        /// <summary>
        /// Kept as string, unlike nsu_conv_ext, which is long, so leading zeros in this NSU
        /// survive.
        /// </summary>
        public string nsu_vnd
        {
            get { return _nsu_vnd; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nsu_vnd" });  _nsu_vnd = value; }
        }

        private int _tipo_desconto_beltaro_promo;

        public int tipo_desconto_beltaro_promo
        {
            get { return _tipo_desconto_beltaro_promo; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_desconto_beltaro_promo" });  _tipo_desconto_beltaro_promo = value; }
        }


        private int _mapversion_linxpromo;

        public int mapversion_linxpromo
        {
            get { return _mapversion_linxpromo; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "mapversion_linxpromo" });  _mapversion_linxpromo = value; }
        }

        private int _flag_somente_desc_contrato;

        /// <summary>
        /// Int flag. Every value is accepted because the property has no attributes.
        /// </summary>
        public int flag_somente_desc_contrato
        {
            get { return _flag_somente_desc_contrato; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_somente_desc_contrato" }); _flag_somente_desc_contrato = value; }
        }

        private int _flag_solic_crm;

        public int flag_solic_crm
        {
            get { return _flag_solic_crm; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_solic_crm" }); _flag_solic_crm = value; }
        }

        private long _cd_ctr_glb_tp_fidel_linxpromo;

        public long cd_ctr_glb_tp_fidel_linxpromo
        {
            get { return _cd_ctr_glb_tp_fidel_linxpromo; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_ctr_glb_tp_fidel_linxpromo" }); _cd_ctr_glb_tp_fidel_linxpromo = value; }
        }

        private int _qtde_mes_lanc_futuro;

        /// <summary>
        /// A month count as int with no range. Negative or zero values are stored, and any date
        /// arithmetic with it happens outside this class.
        /// </summary>
        public int qtde_mes_lanc_futuro
        {
            get { return _qtde_mes_lanc_futuro; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "qtde_mes_lanc_futuro" }); _qtde_mes_lanc_futuro = value; }
        }

        private int _flag_vlr_icms_desonerado_desconto;

        public int flag_vlr_icms_desonerado_desconto
        {
            get { return _flag_vlr_icms_desonerado_desconto; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "flag_vlr_icms_desonerado_desconto" }); _flag_vlr_icms_desonerado_desconto = value; }
        }

        private int _tx_icms_desonerado;

        [StringLength(50, ErrorMessage ="Numero de autorização não pode conter mais que 50 caracteres.")]        
        private string _nr_autorizacao;

        /// <summary>
        /// 50-character cap. A longer value throws ValidationException and the previous value
        /// stays.
        /// </summary>
        [StringLength(50, ErrorMessage = "Numero de autorização não pode conter mais que 50 caracteres.")]
        public string nr_autorizacao
        {
            get { return _nr_autorizacao; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_autorizacao" }); _nr_autorizacao = value; }
        }
        private string _user_id_crm_bonus;

        /// <summary>
        /// These CRM bonus strings carry no attributes, so any length or null is accepted.
        /// </summary>
        public string user_id_crm_bonus
        {
            get { return _user_id_crm_bonus; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "user_id_crm_bonus" });  _user_id_crm_bonus = value; }
        }

        private string _bonus_ids_crm_bonus;

        /// <summary>
        /// A single string. No splitting or parsing happens here, so whatever list separator the
        /// caller uses is stored unchanged.
        /// </summary>
        public string bonus_ids_crm_bonus
        {
            get { return _bonus_ids_crm_bonus; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "bonus_ids_crm_bonus" });  _bonus_ids_crm_bonus = value; }
        }

        private string _bonus_id_retorno_crm_bonus;

        public string bonus_id_retorno_crm_bonus
        {
            get { return _bonus_id_retorno_crm_bonus; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "bonus_id_retorno_crm_bonus" }); _bonus_id_retorno_crm_bonus = value; }
        }

        private string _sale_id_crm_bonus;

        public string sale_id_crm_bonus
        {
            get { return _sale_id_crm_bonus; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "sale_id_crm_bonus" }); _sale_id_crm_bonus = value; }
        }

        private long _id_campanha_crm_bonus;

        /// <summary>
        /// Long, 0 until set. Not checked against id_cancel_crm_bonus or the bonus strings.
        /// </summary>
        public long id_campanha_crm_bonus
        {
            get { return _id_campanha_crm_bonus; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "id_campanha_crm_bonus" }); _id_campanha_crm_bonus = value; }
        }

        private int _utilizou_pin_master;

        /// <summary>
        /// Int flag rather than bool, so values other than 0 and 1 are stored as given.
        /// </summary>
        public int utilizou_pin_master
        {
            get { return _utilizou_pin_master; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "utilizou_pin_master" }); _utilizou_pin_master = value; }
        }

        private int _crm_bonus_oriundo_orc;

        public int crm_bonus_oriundo_orc
        {
            get { return _crm_bonus_oriundo_orc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "crm_bonus_oriundo_orc" }); _crm_bonus_oriundo_orc = value; }
        }

        private long _id_cancel_crm_bonus;

        /// <summary>
        /// Long with no attributes, set independently of the other bonus members.
        /// </summary>
        public long id_cancel_crm_bonus
        {
            get { return _id_cancel_crm_bonus; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "id_cancel_crm_bonus" }); _id_cancel_crm_bonus = value; }
        }

        private string _obs_isencao_icms_farm_popular;

        /// <summary>
        /// Free text with no length limit on the setter.
        /// </summary>
        public string obs_isencao_icms_farm_popular
        {
            get { return _obs_isencao_icms_farm_popular; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "obs_isencao_icms_farm_popular" }); _obs_isencao_icms_farm_popular = value; }
        }

        private int _tipo_frete;

        /// <summary>
        /// Int with no allowed set defined in this class.
        /// </summary>
        public int tipo_frete
        {
            get { return _tipo_frete; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "tipo_frete" }); _tipo_frete = value; }
        }

        private string _uid_plataforma_beltaro;

        public string uid_plataforma_beltaro
        {
            get { return _uid_plataforma_beltaro; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "uid_plataforma_beltaro" }); _uid_plataforma_beltaro = value; }
        }

        private string _partner_promotion_id;

        /// <summary>
        /// Any string, null included, is stored without a length check.
        /// </summary>
        public string partner_promotion_id
        { 
            get { return _partner_promotion_id; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "partner_promotion_id" }); _partner_promotion_id = value; }
        }

        private int _utiliza_desc_propz_orc;

        /// <summary>
        /// Int flag with no attributes, so any value passes.
        /// </summary>
        public int utiliza_desc_propz_orc
        {
            get { return _utiliza_desc_propz_orc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "utiliza_desc_propz_orc" }); _utiliza_desc_propz_orc = value; }
        }

        private bool _venda_dotz;

        /// <summary>
        /// The only bool member of the class. It reads false until set, and ValidateProperty has no
        /// attribute to check on it.
        /// </summary>
        public bool venda_dotz
        {
            get { return _venda_dotz; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "venda_dotz" }); _venda_dotz = value; }
        }

        private string _senha_servidor_consignet;

        public string senha_servidor_consignet
        {
            get { return _senha_servidor_consignet; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "senha_servidor_consignet" }); _senha_servidor_consignet = value; }
        }

        private string _nr_contrato_consignet;

        public string nr_contrato_consignet
        {
            get { return _nr_contrato_consignet; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_contrato_consignet" }); _nr_contrato_consignet = value; }
        }

        private string _folha_desconto_consignet;

        public string folha_desconto_consignet
        {
            get { return _folha_desconto_consignet; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "folha_desconto_consignet" }); _folha_desconto_consignet = value; }
        }

        private string _consignet_venda_sem_comunicacao;

        public string consignet_venda_sem_comunicacao
        {
            get { return _consignet_venda_sem_comunicacao; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "consignet_venda_sem_comunicacao" }); _consignet_venda_sem_comunicacao = value; }
        }

        private int _cd_parceiro;

        /// <summary>
        /// Int code with no attributes, independent of cd_cli and cd_conv.
        /// </summary>
        public int cd_parceiro
        {
            get { return _cd_parceiro; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cd_parceiro" }); _cd_parceiro = value; }
        }

        private string _cpf_cliente_parceiro;

        /// <summary>
        /// Unlike cgc_cpf, which is capped at 20 characters, this string has no length limit in the
        /// setter.
        /// </summary>
        public string cpf_cliente_parceiro
        {
            get { return _cpf_cliente_parceiro; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "cpf_cliente_parceiro" }); _cpf_cliente_parceiro = value; }
        }

        private string _nome_cliente_parceiro;

        /// <summary>
        /// No limit here, while nm_cli stops at 100 characters. Copying a long value from this
        /// member into nm_cli could throw.
        /// </summary>
        public string  nome_cliente_parceiro
        {
            get { return _nome_cliente_parceiro; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nome_cliente_parceiro" }); _nome_cliente_parceiro = value; }
        }

        private double _vlr_efet_icms;

        /// <summary>
        /// vlr_efet_icms and vlr_base_calc_efet are independent doubles. Nothing here derives one
        /// from the other or from vlr_imposto.
        /// </summary>
        public double vlr_efet_icms
        {
            get { return _vlr_efet_icms; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_efet_icms" }); _vlr_efet_icms = value; }
        }

        private double _vlr_base_calc_efet;

        public double vlr_base_calc_efet
        {
            get { return _vlr_base_calc_efet; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "vlr_base_calc_efet" }); _vlr_base_calc_efet = value; }
        }

        private string _protocolo_merck;

        public string protocolo_merck
        {
            get { return _protocolo_merck; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "protocolo_merck" }); _protocolo_merck = value; }
        }

        private DateTime? _validade_merck;

        /// <summary>
        /// The only nullable DateTime in the class. Null stands for no value given, and the
        /// constructor sets it explicitly, so an unset instance reads null here, not
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? validade_merck
        {
            get { return _validade_merck; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "validade_merck" }); _validade_merck = value; }
        }

        
        private DateTime _dt_hr_emi_orc;

        /// <summary>
        /// Date and time are held in one DateTime, unlike the split dt_vd/hr_vd pair. It starts at
        /// DateTime.MinValue because the constructor leaves it untouched.
        /// </summary>
        public DateTime dt_hr_emi_orc
        {
            get { return _dt_hr_emi_orc; }
            set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_hr_emi_orc" }); _dt_hr_emi_orc = value; }
        }
    }
}
