/*
 * Holds identifier and string values for a row keyed only by id_pos. Each setter runs
 * Validator.ValidateProperty, but only id_pos carries attributes, so every other value is stored
 * unchecked, null strings included. The static FieldID names id_pos and is shared by all
 * instances.
 */
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
	internal class PDV_CX_TERMINAL_POS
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
		/// <summary>
		/// The backing field is _idpos while the property is id_pos. MemberName must use the
		/// property name, as it does, because Validator resolves attributes by property.
		/// </summary>
		private int _idpos;
		[Key,Required]
		public int id_pos
		{
			get { return _idpos; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="id_pos"});
_idpos = value; }
		}
		private int _cd_cx;
		public int cd_cx
		{
			get { return _cd_cx; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_cx"});
_cd_cx = value; }
		}
		/// <summary>
		/// The string fields have no initializer, so they read as null until assigned.
		/// </summary>
		private string _chaverequisicaopos;
		public string chaverequisicaopos
		{
			get { return _chaverequisicaopos; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="chaverequisicaopos"});
_chaverequisicaopos = value; }
		}
		private string _chavevalidadorpos;
		public string chavevalidadorpos
		{
			get { return _chavevalidadorpos; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="chavevalidadorpos"});
_chavevalidadorpos = value; }
		}
		private string _serialpos;
		public string serialpos
		{
			get { return _serialpos; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="serialpos"});
_serialpos = value; }
		}
		/// <summary>
		/// terminal_pos_disponivel is a string, not a bool, so any text is accepted and no set of
		/// values is enforced here.
		/// </summary>
		private string _terminalposdisponivel;
		public string terminal_pos_disponivel
		{
			get { return _terminalposdisponivel; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="terminal_pos_disponivel"});
_terminalposdisponivel = value; }
		}
		private int _codest;
		public int codest
		{
			get { return _codest; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="codest"});
_codest = value; }
		}
		
		private string _merchanid;
		public string merchanid
		{
			get { return _merchanid; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="merchanid"});
_merchanid = value; }
		}
		/// <summary>
		/// _FieldID is public and static, so changing it through either the field or the property
		/// changes it for every instance.
		/// </summary>
		public static string _FieldID = "id_pos";
		public static string FieldID
		{
			get { return _FieldID; }
			set { _FieldID = value; }
		}
		public PDV_CX_TERMINAL_POS()
        {
        }
    }
}
