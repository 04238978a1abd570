/*
 * Holds a record of five numeric values, keyed by cd_emp, cd_filial and cd_vd, using the same
 * validate-then-store setters as the cheque class. Each setter calls Validator.ValidateProperty
 * with its own property name before writing the field. Because every property is a value type,
 * Required never fails and every assignment is stored.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Sql;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
	public class PDV_VD_GLB_PROCD_OUTR_LIB
	{
		/// <summary>
		/// Empty here, unlike the cheque class. Being static, it is shared by all instances.
		/// </summary>
		public static string _FieldID = string.Empty;
		
		public static string FieldID
		{
			get { return _FieldID; }
			set { _FieldID = value; }
		}
		
		private int _cd_emp;
		private int _cd_filial;
		private long _cd_vd;
		private int _cd_outr_procd;
		private long _cd_usu;
		
		[Key, Required]
		public int cd_emp
		{
			get { return _cd_emp; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_emp" });
				_cd_emp = value;
			}
		} //cd_emp
		
		[Key, Required]
		public int cd_filial
		{
			get { return _cd_filial; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_filial" });
				_cd_filial = value;
			}
		} //cd_filial
		
		[Key, Required]
		public long cd_vd
		{
			get { return _cd_vd; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_vd" });
				_cd_vd = value;
			}
		} //cd_vd
		
		/// <summary>
		/// This custom message can't appear, because Required never fails for a non-nullable int or
		/// long; zero is stored as is.
		/// </summary>
		[Required(ErrorMessage = @"Campo codigo do procedimento deve ser informado")]
		public int cd_outr_procd
		{
			get { return _cd_outr_procd; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_outr_procd" });
				_cd_outr_procd = value;
			}
		} //cd_outr_procd
		
		[Required(ErrorMessage = @"Campo codigo do usuario deve ser informado")]
		public long cd_usu
		{
			get { return _cd_usu; }
			set
			{
				Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = @"cd_usu" });
				_cd_usu = value;
			}
		} //cd_usu
		
	}
}
