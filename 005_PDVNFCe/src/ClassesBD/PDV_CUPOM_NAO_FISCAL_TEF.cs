/*
 * Plain data holder in which every property setter runs DataAnnotations validation against that
 * property's own attributes before storing the value, so a string that is too long is rejected at
 * assignment. Five properties carry [Key] and form a composite key. The static FieldID names one
 * of them, cd_trn_tef, and is shared by all instances. The class has no behaviour beyond storage:
 * it is built with the empty constructor and filled one property at a time.
 */
using PDVNFCe.Basicos;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CUPOM_NAO_FISCAL_TEF
    {
		/// <summary>
		/// Each backing field is written only after Validator.ValidateProperty succeeds on the line
		/// before it. When validation throws ValidationException, the assignment is skipped and the
		/// field keeps its earlier value.
		/// </summary>
		private int _cd_emp;
		/// <summary>
		/// Required on an int always passes, because a boxed value type is never null, so the check
		/// only matters for reference types. Key takes no part in ValidateProperty and only marks
		/// the member for code that reads attributes.
		/// </summary>
		[Required,Key]
		public int cd_emp
		{
			get { return _cd_emp; }
			// MemberName must match the property name exactly, because Validator looks the
			// property up by that string to find its attributes. A misspelt name makes the call
			// throw ArgumentException instead of validating.
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_emp"});
_cd_emp = value; }
		}
		private int _cd_filial;
		[Required,Key]
		public int cd_filial
		{
			get { return _cd_filial; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_filial"});
_cd_filial = value; }
		}
		private int _cd_cx;
		[Required,Key]
		public int cd_cx
		{
			get { return _cd_cx; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_cx"});
_cd_cx = value; }
		}
		private long _cd_ctr;
		[Required,Key]
		public long cd_ctr
		{
			get { return _cd_ctr; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_ctr"});
_cd_ctr = value; }
		}
		private long _cd_trn_tef;
		[Required,Key]
		public long cd_trn_tef
		{
			get { return _cd_trn_tef; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_trn_tef"});
_cd_trn_tef = value; }
		}
		private long _cd_adm_cartao;
		[Required]
		public long cd_adm_cartao
		{
			get { return _cd_adm_cartao; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_adm_cartao"});
_cd_adm_cartao = value; }
		}
		/// <summary>
		/// This field has no initializer, so nr_autorizacao starts as null, unlike ds_bandeira and
		/// the later strings, which start empty. StringLength treats null as valid, so assigning
		/// null is also accepted.
		/// </summary>
		private string _nr_autorizacao;
		/// <summary>
		/// Example: a 51-character value fails StringLength(50), and ValidateProperty throws
		/// ValidationException carrying this message, leaving _nr_autorizacao unchanged. A value of
		/// exactly 50 characters passes.
		/// </summary>
		[StringLength(50,ErrorMessage="Campo numero da autorização não pode conter mais que 50 caracteres.")]
		public string nr_autorizacao
		{
			get { return _nr_autorizacao; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="nr_autorizacao"});
_nr_autorizacao = value; }
		}
		private int _cod_rede;
		[Required]
		public int cod_rede
		{
			get { return _cod_rede; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cod_rede"});
_cod_rede = value; }
		}
		private string _cod_modalidade;
		/// <summary>
		/// The 4-character cap is the tightest string limit in the class, and a fifth character
		/// makes the setter throw.
		/// </summary>
		[StringLength(4, ErrorMessage = "Campo código da modalidade não pode conter mais que 4 caracteres.")]
		public string cod_modalidade
		{
			get { return _cod_modalidade; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cod_modalidade"});
_cod_modalidade = value; }
		}
		private int _cod_bandeira;
		[Required]
		public int cod_bandeira
		{
			get { return _cod_bandeira; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cod_bandeira"});
_cod_bandeira = value; }
		}
		private double _vl_cartao;
		/// <summary>
		/// DataType(Currency) adds no check during validation, so negative or fractional amounts
		/// pass. Being double, sums of such amounts can carry binary rounding error.
		/// </summary>
		[Required,DataType(DataType.Currency)]
		public double vl_cartao
		{
			get { return _vl_cartao; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="vl_cartao"});
_vl_cartao = value; }
		}
		private long _nsu_tef;
		[Required]
		public long nsu_tef
		{
			get { return _nsu_tef; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="nsu_tef"});
_nsu_tef = value; }
		}
		private double _vl_saque_cartao;
		[Required,DataType(DataType.Currency)]
		public double vl_saque_cartao
		{
			get { return _vl_saque_cartao; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="vl_saque_cartao"});
_vl_saque_cartao = value; }
		}
		private int _trn_pos;
		[Required]
		public int trn_pos
		{
			get { return _trn_pos; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="trn_pos"});
_trn_pos = value; }
		}
		private int _gerenciador_tef;
		[Required]
		public int gerenciador_tef
		{
			get { return _gerenciador_tef; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="gerenciador_tef"});
_gerenciador_tef = value; }
		}
		private int _tp_adm;
		[Required]
		public int tp_adm
		{
			get { return _tp_adm; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="tp_adm"});
_tp_adm = value; }
		}
		private int _qt_parc;
		[Required]
		public int qt_parc
		{
			get { return _qt_parc; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="qt_parc"});
_qt_parc = value; }
		}
		/// <summary>
		/// ds_bandeira, nr_comprovante and nr_estabelecimento start as string.Empty, so reading
		/// them before any assignment yields an empty string rather than null.
		/// </summary>
		private string _ds_bandeira = string.Empty;
		[StringLength(50,ErrorMessage="Campo descrição da bandeira não pode conter mais que 50 caracteres.")]
		public string ds_bandeira
		{
			get { return _ds_bandeira; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="ds_bandeira"});
_ds_bandeira = value; }
		}
		private string _nr_comprovante = string.Empty;
		[StringLength(50,ErrorMessage="Campo numero do comprovate não pode conter mais que 50 caracteres.")]
		public string nr_comprovante
		{
			get { return _nr_comprovante; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="nr_comprovante"});
_nr_comprovante = value; }
		}
		private string _nr_estabelecimento = string.Empty;
		[StringLength(50,ErrorMessage="Campo numero do estabelecimento não pode conter mais que 50 caracteres.")]
		public string nr_estabelecimento
		{
			get { return _nr_estabelecimento; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="nr_estabelecimento"});
_nr_estabelecimento = value; }
		}
		/// <summary>
		/// From tipo_transacao to sts_imp_comp the properties carry no attributes, so
		/// ValidateProperty has nothing to check and every int value is accepted.
		/// </summary>
		private int _tipo_transacao;
		public int tipo_transacao
		{
			get { return _tipo_transacao; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="tipo_transacao"});
_tipo_transacao = value; }
		}
		private int _st_transacao;
		public int st_transacao
		{
			get { return _st_transacao; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="st_transacao"});
_st_transacao = value; }
		}
		private int _retorno_tef;
		public int retorno_tef
		{
			get { return _retorno_tef; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="retorno_tef"});
_retorno_tef = value; }
		}
		private int _sts_imp_comp;
		public int sts_imp_comp
		{
			get { return _sts_imp_comp; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="sts_imp_comp"});
_sts_imp_comp = value; }
		}
		/// <summary>
		/// FieldID is static and settable, so one value is shared by every instance, and any
		/// assignment changes it for all readers in the process. It holds the name of the
		/// cd_trn_tef property, not a value.
		/// </summary>
		private static string _FieldID = "cd_trn_tef";
		public static string FieldID
		{
			get { return _FieldID; }
			set { _FieldID = value; }
		}

		/// <summary>
		/// obs has no StringLength, so text of any length passes validation, and so does null.
		/// </summary>
		private string _obs = string.Empty;
		public string obs
		{
			get { return _obs; }
			set { Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "obs" });
				_obs = value;
			}
		}

        private string _nr_controle_transacao = string.Empty;
        [StringLength(8, ErrorMessage = "Campo nr_controle_transacao não pode conter mais que 8 caracteres.")]
        public string nr_controle_transacao
        {
            get { return _nr_controle_transacao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "nr_controle_transacao" });
                _nr_controle_transacao = value;
            }
        }

        private string _dt_transacao = string.Empty;
        /// <summary>
        /// dt_transacao and hr_transacao are stored as text capped at 8 and 6 characters. Only the
        /// length is checked; the content is not parsed or verified here.
        /// </summary>
        [StringLength(8, ErrorMessage = "Campo dt_transacao não pode conter mais que 8 caracteres.")]
        public string dt_transacao
        {
            get { return _dt_transacao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "dt_transacao" });
                _dt_transacao = value;
            }
        }

        private string _hr_transacao = string.Empty;
        [StringLength(6, ErrorMessage = "Campo hr_transacao não pode conter mais que 6 caracteres.")]
        public string hr_transacao
        {
            get { return _hr_transacao; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "hr_transacao" });
                _hr_transacao = value;
            }
        }

        private string _ds_forma_pag_qr_beltaro = string.Empty;
        /// <summary>
        /// This property has no attributes, so any string is accepted, whatever its length, and so
        /// is null.
        /// </summary>
        public string ds_forma_pag_qr_beltaro
        {
            get { return _ds_forma_pag_qr_beltaro; }
            set
            {
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = "ds_forma_pag_qr_beltaro" });
                _ds_forma_pag_qr_beltaro = value;
            }
        }
        /// <summary>
        /// The empty constructor leaves every field at its initializer or default without going
        /// through the setters, so those defaults are never validated.
        /// </summary>
        public PDV_CUPOM_NAO_FISCAL_TEF()
        {
        }
    }
}
