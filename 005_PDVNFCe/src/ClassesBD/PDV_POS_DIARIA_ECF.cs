/*
 * Holds one PDV_POS_DIARIA_ECF row keyed by cd_emp, cd_filial, cd_cx and dt_mov, with ini and fin
 * pairs for vl_gt and coo, two counters, and hr_abertura. Each setter validates its value against
 * the property's attributes with Validator.ValidateProperty and only then writes the backing
 * field. FieldID is a public static field set to dt_mov and shared by all instances.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
	internal class PDV_POS_DIARIA_ECF
	{
		/// <summary>
		/// This is a bare field rather than a property, so any code in the assembly can reassign
		/// it, and every reader sees the change.
		/// </summary>
		public static string FieldID = "dt_mov";
		private int _cd_cx;
		private int _cd_emp;
		private int _cd_filial;
		private DateTime _dt_mov;
		private long _coo_fin ;
		private long _coo_ini;
		private long _cont_reducao_z ;
		private long _cont_reinicio_op ;
		private DateTime _hr_abertura;
		private double _vl_gt_fin;
		private double _vl_gt_ini;

		[Key]
		[Required]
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
		[Required]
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

		/// <summary>
		/// dt_mov is the only [Key] without [Required]. Since a DateTime is never null, an unset
		/// DateTime.MinValue is stored like any other date.
		/// </summary>
		[Key]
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

		/// <summary>
		/// vl_gt_ini and vl_gt_fin are independent fields. Nothing here checks that fin is at least
		/// ini, so each setter accepts any double.
		/// </summary>
		[Required]
		[DataType(DataType.Currency)]
		public double vl_gt_ini
		{
			get
			{
				return _vl_gt_ini;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "vl_gt_ini"
				});
				_vl_gt_ini = value;
			}
		}

		[Required]
		[DataType(DataType.Currency)]
		public double vl_gt_fin
		{
			get
			{
				return _vl_gt_fin;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "vl_gt_fin"
				});
				_vl_gt_fin = value;
			}
		}

		/// <summary>
		/// coo_ini and coo_fin have no ordering check between them. [Required] cannot fail on a
		/// long, so 0 is stored like any other number.
		/// </summary>
		[Required(ErrorMessage = "Campo coo inicial deve ser informado")]
		public long coo_ini
		{
			get
			{
				return _coo_ini;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "coo_ini"
				});
				_coo_ini = value;
			}
		}

		[Required(ErrorMessage = "Campo coo final deve ser informado")]
		public long coo_fin
		{
			get
			{
				return _coo_fin;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "coo_fin"
				});
				_coo_fin = value;
			}
		}

		/// <summary>
		/// The counters accept any long, negative values included, because no Range attribute
		/// applies to them.
		/// </summary>
		[Required(ErrorMessage = "Campo contador da Reducao Z deve ser informado")]
		public long cont_reducao_z
		{
			get
			{
				return _cont_reducao_z;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cont_reducao_z"
				});
				_cont_reducao_z = value;
			}
		}

		[Required(ErrorMessage = "Campo contador de reinicio de operacoes deve ser informado")]
		public long cont_reinicio_op
		{
			get
			{
				return _cont_reinicio_op;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "cont_reinicio_op"
				});
				_cont_reinicio_op = value;
			}
		}

		/// <summary>
		/// hr_abertura has no [Required], and DataType.DateTime is a display hint that adds no
		/// check, so the setter stores whatever value it is given.
		/// </summary>
		[DataType(DataType.DateTime)]
		public DateTime hr_abertura
		{
			get
			{
				return _hr_abertura;
			}
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null)
				{
					MemberName = "hr_abertura"
				});
				_hr_abertura = value;
			}
		}
	}
}
