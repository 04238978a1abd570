/*
 * Holds one cheque record as a plain object whose property setters check each incoming value
 * against that property's data-annotation attributes before storing it. Every setter builds a
 * ValidationContext on the instance and calls Validator.ValidateProperty with the property's own
 * name. A rejected value throws ValidationException and leaves the backing field unchanged. No
 * constructor runs these checks, so a new instance keeps nulls and zeros until each property is
 * assigned.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Sql;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
	public class PDV_VD_CHQS
	{
		/// <summary>
		/// Static and publicly writable, so this column name is shared by every instance, and any
		/// reassignment is seen by all code that reads FieldID.
		/// </summary>
		public static string _FieldID = @"nr_ord";
		
		public static string FieldID
		{
			get { return _FieldID; }
			set { _FieldID = value; }
		}
		
		/// <summary>
		/// The getters return these fields without checks. String fields start as null, and numeric
		/// and date fields start at zero or DateTime.MinValue until their setter runs.
		/// </summary>
		private int _cd_emp;
		private int _cd_filial;
		private long _cd_vd;
		private long _nr_ord;
		private string _nr_chq;
		private string _sr_chq;
		private string _ano_chq;
		private double _vl_chq;
		private DateTime _dt_emi;
		private DateTime _dt_vencto;
		private int _cd_bc_chq;
		private string _ag_chq;
		private string _cpf_cgc_emi;
		private string _nm_emi;
		private string _fone_emi;
		private string _nr_cnt_chq;
		private int _vinc;
		private string _aut_chq;
		private string _comp_chq;
		private int _c1_chq;
		private int _c2_chq;
		private string _cmc7_chq;
		private string _mes_ano_cnt_chq;
		
		/// <summary>
		/// Key marks cd_emp, cd_filial, cd_vd and nr_ord as a four-part key. Required never rejects
		/// anything here because an int can't be null, so any int, zero included, is stored.
		/// </summary>
		[Required]
		[Key]
		public int cd_emp
		{
			get { return _cd_emp; }
			set
			{
				// The MemberName string must match the property name exactly, since Validator
				// finds the attributes by that name. Renaming the property without changing this
				// string makes every assignment throw.
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_emp" });
				_cd_emp = value;
			}
		} //cd_emp
		
		[Required]
		[Key]
		public int cd_filial
		{
			get { return _cd_filial; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_filial" });
				_cd_filial = value;
			}
		} //cd_filial
		
		[Required]
		[Key]
		public long cd_vd
		{
			get { return _cd_vd; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_vd" });
				_cd_vd = value;
			}
		} //cd_vd
		
		[Required]
		[Key]
		public long nr_ord
		{
			get { return _nr_ord; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"nr_ord" });
				_nr_ord = value;
			}
		} //nr_ord
		
		/// <summary>
		/// For strings, Required rejects null, empty and whitespace-only values, so nr_chq can't be
		/// set blank. No length limit is declared.
		/// </summary>
		[Required]
		public string nr_chq
		{
			get { return _nr_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"nr_chq" });
				_nr_chq = value;
			}
		} //nr_chq
		
		/// <summary>
		/// Assigning "AB" gives length 2, above the limit of 1, so ValidationException carries this
		/// message and _sr_chq keeps its earlier value. Null fails Required instead.
		/// </summary>
		[Required, StringLength(1, ErrorMessage = "Campo série do cheque não pode conter mais de 1 caracter.")]
		public string sr_chq
		{
			get { return _sr_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"sr_chq" });
				_sr_chq = value;
			}
		} //sr_chq
		
		[Required, StringLength(4, ErrorMessage = "Campo ano do cheque não pode conter mais de 4 caracteres.")]
		public string ano_chq
		{
			get { return _ano_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"ano_chq" });
				_ano_chq = value;
			}
		} //ano_chq
		
		/// <summary>
		/// DataType only describes the value as money and doesn't restrict it, so zero or negative
		/// amounts pass. Required can't fail on a double.
		/// </summary>
		[Required, DataType(DataType.Currency)]
		public double vl_chq
		{
			get { return _vl_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"vl_chq" });
				_vl_chq = value;
			}
		} //vl_chq
		
		[Required, DataType(DataType.DateTime)]
		public DateTime dt_emi
		{
			get { return _dt_emi; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"dt_emi" });
				_dt_emi = value;
			}
		} //dt_emi
		
		/// <summary>
		/// No check ties this date to dt_emi, so a due date earlier than the issue date is stored
		/// without error.
		/// </summary>
		[Required, DataType(DataType.DateTime)]
		public DateTime dt_vencto
		{
			get { return _dt_vencto; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"dt_vencto" });
				_dt_vencto = value;
			}
		} //dt_vencto
		
		[Required]
		public int cd_bc_chq
		{
			get { return _cd_bc_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_bc_chq" });
				_cd_bc_chq = value;
			}
		} //cd_bc_chq
		
		[Required, StringLength(10, ErrorMessage = "Campo agência do cheque não pode conter mais de 10 caracteres.")]
		public string ag_chq
		{
			get { return _ag_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"ag_chq" });
				_ag_chq = value;
			}
		} //ag_chq
		
		[Required, StringLength(16, ErrorMessage = "Campo cpf/cgc não pode conter mais de 16 caracteres.")]
		public string cpf_cgc_emi
		{
			get { return _cpf_cgc_emi; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cpf_cgc_emi" });
				_cpf_cgc_emi = value;
			}
		} //cpf_cgc_emi
		
		/// <summary>
		/// Without Required, null and empty names are accepted, and only values longer than 60
		/// characters are rejected. The same holds for fone_emi, aut_chq and cmc7_chq, each with
		/// its own limit.
		/// </summary>
		[StringLength(60, ErrorMessage = "Campo nome do emitente não pode conter mais de 60 caracteres.")]
		public string nm_emi
		{
			get { return _nm_emi; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"nm_emi" });
				_nm_emi = value;
			}
		} //nm_emi
		
		[StringLength(20, ErrorMessage = "Campo telefone do emitente não pode conter mais de 20 caracteres.")]
		public string fone_emi
		{
			get { return _fone_emi; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"fone_emi" });
				_fone_emi = value;
			}
		} //fone_emi
		
		[Required]
		public string nr_cnt_chq
		{
			get { return _nr_cnt_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"nr_cnt_chq" });
				_nr_cnt_chq = value;
			}
		} //nr_cnt_chq
		
		/// <summary>
		/// Required can't fail on an int, so vinc, c1_chq and c2_chq accept any value.
		/// </summary>
		[Required]
		public int vinc
		{
			get { return _vinc; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"vinc" });
				_vinc = value;
			}
		} //vinc
		
		[StringLength(50, ErrorMessage = "Campo autorização do cheque não pode conter mais que 50 caracteres")]
		public string aut_chq
		{
			get { return _aut_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"aut_chq" });
				_aut_chq = value;
			}
		} //aut_chq
		
		[Required, StringLength(3, ErrorMessage = "Campo compensação do cheque não pode conter mais que 3 caracteres")]
		public string comp_chq
		{
			get { return _comp_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"comp_chq" });
				_comp_chq = value;
			}
		} //comp_chq
		
		[Required]
		public int c1_chq
		{
			get { return _c1_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"c1_chq" });
				_c1_chq = value;
			}
		} //c1_chq
		
		[Required]
		public int c2_chq
		{
			get { return _c2_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"c2_chq" });
				_c2_chq = value;
			}
		} //c2_chq
		
		[StringLength(50, ErrorMessage = "Campo cmc7 do cheque não pode conter mais que 50 caracteres")]
		public string cmc7_chq
		{
			get { return _cmc7_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cmc7_chq" });
				_cmc7_chq = value;
			}
		} //cmc7_chq
		
		/// <summary>
		/// Both rules apply: the value must be non-blank and at most 7 characters, so an
		/// 8-character string throws with this message.
		/// </summary>
		[Required, StringLength(7, ErrorMessage = "Campo mes e ano da conta não pode conter mais que 7 caracteres")]
		public string mes_ano_cnt_chq
		{
			get { return _mes_ano_cnt_chq; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"mes_ano_cnt_chq" });
				_mes_ano_cnt_chq = value;
			}
		} //mes_ano_cnt_chq
		
	}
}
