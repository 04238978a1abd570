/*
 * Holds one PDV_MOV_CX row as a plain object whose properties carry DataAnnotations metadata: four
 * [Key] properties form a composite key, and the rest are required or typed values. Each setter
 * runs Validator.ValidateProperty against that property's attributes before writing its backing
 * field, so a check that throws leaves the previous value in place. The static FieldID holds the
 * column name cd_ctr for code that reads it at class level.
 */
using System;
using System.ComponentModel.DataAnnotations;
using PDVNFCe.Objetos;

namespace PDVNFCe.ClassesBD
{
	internal class PDV_MOV_CX
	{
		/// <summary>
		/// Static and mutable, so one assignment through FieldID changes the name every caller
		/// sees, for all instances.
		/// </summary>
		public static string _FieldID = "cd_ctr";
		private double _cd_ctr;
		private int _cd_cx;
		private int _cd_emp;
		private int _cd_filial;
		private long _cd_usu;
		private double _cd_usu_mov;
		private DateTime _dt_mov;
		private DateTime _hr_mov;
		private double _nr_coo;
		private enumTpMovimentacaoCaixa _tp_mov;
		private double _vl_mov;

		public static string FieldID
		{
			get
			{
				return _FieldID;
			}
			set
			{
				_FieldID = value;
			}
		}

		/// <summary>
		/// cd_ctr is one of four [Key] properties, with cd_cx, cd_emp and cd_filial; together they
		/// form a composite key, and cd_ctr is the one FieldID names.
		/// </summary>
		[Key]
		[Required]
		public double cd_ctr
		{
			get
			{
				return _cd_ctr;
			}
			set
			{
				// Validation runs before the assignment, so a ValidationException here skips the
				// store. A boxed double is never null, so [Required] does not reject any value, 0
				// included.
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cd_ctr"
				});
				_cd_ctr = value;
			}
		}

		[Key]
		[Required]
		public int cd_cx
		{
			get
			{
				return _cd_cx;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cd_cx"
				});
				_cd_cx = value;
			}
		}

		[Key]
		[Required(ErrorMessage = "Campo codigo da empresa deve ser preenchido")]
		public int cd_emp
		{
			get
			{
				return _cd_emp;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cd_emp"
				});
				_cd_emp = value;
			}
		}

		[Key]
		[Required(ErrorMessage = "Campo codigo da filial deve ser preenchido")]
		public int cd_filial
		{
			get
			{
				return _cd_filial;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cd_filial"
				});
				_cd_filial = value;
			}
		}

		[Required(ErrorMessage = "Campo codigo de usuário deve ser informado")]
		public long cd_usu
		{
			get
			{
				return _cd_usu;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cd_usu"
				});
				_cd_usu = value;
			}
		}

		[Required(ErrorMessage = "Campo codigo do usuario da movimentação deve ser informado")]
		public double cd_usu_mov
		{
			get
			{
				return _cd_usu_mov;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cd_usu_mov"
				});
				_cd_usu_mov = value;
			}
		}

		/// <summary>
		/// DataType.Date is metadata only: the setter keeps any time part of the DateTime as given,
		/// and hr_mov stores its own full DateTime.
		/// </summary>
		[DataType(DataType.Date)]
		public DateTime dt_mov
		{
			get
			{
				return _dt_mov;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "dt_mov"
				});
				_dt_mov = value;
			}
		}

		[DataType(DataType.DateTime)]
		public DateTime hr_mov
		{
			get
			{
				return _hr_mov;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "hr_mov"
				});
				_hr_mov = value;
			}
		}

		[Required(ErrorMessage = "Campo numero do coo deve ser informado")]
		public double nr_coo
		{
			get
			{
				return _nr_coo;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "nr_coo"
				});
				_nr_coo = value;
			}
		}

		/// <summary>
		/// Any enumTpMovimentacaoCaixa value passes, including an undefined number cast to the
		/// enum, because [Required] only rejects null.
		/// </summary>
		[Required(ErrorMessage = "Campo tipo de movimento tipo de movimento deve ser informado")]
		public enumTpMovimentacaoCaixa tp_mov
		{
			get
			{
				return _tp_mov;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "tp_mov"
				});
				_tp_mov = value;
			}
		}

		/// <summary>
		/// DataType.Currency neither rounds nor range-checks, so vl_mov keeps full double precision
		/// and may be negative.
		/// </summary>
		[Required]
		[DataType(DataType.Currency)]
		public double vl_mov
		{
			get
			{
				return _vl_mov;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "vl_mov"
				});
				_vl_mov = value;
			}
		}
	}
}
