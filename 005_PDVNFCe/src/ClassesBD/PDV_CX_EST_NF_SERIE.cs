/*
 * Plain holder of five values whose setters call Validator.ValidateProperty. No property carries
 * an attribute, so validation only confirms that the named property exists, and every value is
 * stored, including a null cd_nf_serie. Unlike the neighbouring classes, it has no [Key] members
 * and no FieldID, and it relies on the implicit parameterless constructor.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    internal class PDV_CX_EST_NF_SERIE
	{
		private int _cd_emp;
		public int cd_emp
		{
			get { return _cd_emp; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_emp"});
_cd_emp = value; }
		}
		private int _cd_filial;
		public int cd_filial
		{
			get { return _cd_filial; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_filial"});
_cd_filial = value; }
		}
		private string _cd_nf_serie;
		public string cd_nf_serie
		{
			get { return _cd_nf_serie; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_nf_serie"});
_cd_nf_serie = value; }
		}
		private int _cd_cx;
		public int cd_cx
		{
			get { return _cd_cx; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_cx"});
_cd_cx = value; }
		}
		private int _cd_nf_ini;
		public int cd_nf_ini
		{
			get { return _cd_nf_ini; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_nf_ini"});
_cd_nf_ini = value; }
		}
	}
}
