/*
 * Holds a byte array together with a date and an enumTpArquivo type, keyed by the four int
 * properties marked [Key]. Each setter validates the value against its property's attributes
 * before storing it. The static FieldID names cd_arq and is shared across all instances.
 */
using PDVNFCe.Objetos;
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    internal class PDV_CX_ARQ
    {
		private int _cd_emp;
		[Key,Required]
		public int cd_emp
		{
			get { return _cd_emp; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_emp"});
_cd_emp = value; }
		}
		private int _cd_filial;
		[Key,Required]
		public int cd_filial
		{
			get { return _cd_filial; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_filial"});
_cd_filial = value; }
		}
		private int _cd_cx;
		[Key,Required]
		public int cd_cx
		{
			get { return _cd_cx; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_cx"});
_cd_cx = value; }
		}
		private int _cd_arq;
		[Key,Required]
		public int cd_arq
		{
			get { return _cd_arq; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_arq"});
_cd_arq = value; }
		}
		/// <summary>
		/// tp_arq has no attributes, so any enumTpArquivo value passes the setter, including an
		/// integer cast that matches no named member.
		/// </summary>
		private enumTpArquivo _tp_arq;
		public enumTpArquivo tp_arq
		{
			get { return _tp_arq; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="tp_arq"});
_tp_arq = value; }
		}
		private DateTime _dt_arq;
		[DataType(DataType.Date)]
		public DateTime dt_arq
		{
			get { return _dt_arq; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="dt_arq"});
_dt_arq = value; }
		}
		/// <summary>
		/// The setter stores the array reference it receives, so later changes the caller makes to
		/// that array show through this property. Null is accepted.
		/// </summary>
		private byte[] _arquivo;
		public byte[] arquivo
		{
			get { return _arquivo; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="arquivo"});
_arquivo = value; }
		}
        /// <summary>
        /// _FieldID is public, as is the property, so code can change the shared value through
        /// either one.
        /// </summary>
        public static string _FieldID = "cd_arq";
        public static string FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }
        public PDV_CX_ARQ()
        {
        }
    }
}
