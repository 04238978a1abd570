/*
 * Keeps per-register state under a four-part key that includes dt_movimento, and decides from its
 * stored status whether contingency is enabled. The status is kept Base64-encoded.
 * TrataStatusDaContingenciaParaArmazenamento turns a raw reply into that stored form, and
 * ContingenciaHabilitada decodes status_contingencia, compares it with Mfe.MensagemNFCeHabilitada
 * and logs the outcome. Setters validate against attributes before storing, and the static FieldID
 * names cd_cx.
 */
using PDVNFCe.Basicos;
using System;
using System.ComponentModel.DataAnnotations;

namespace PDVNFCe.ClassesBD
{
    public class PDV_CX_MFE
    {
		private int _cd_emp;
		[Required,Key]
		public int cd_emp
		{
			get { return _cd_emp; }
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
		private int _ultima_sessao;
		[Required]
		public int ultima_sessao
		{
			get { return _ultima_sessao; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="ultima_sessao"});
_ultima_sessao = value; }
		}
		private string _status_contingencia = "";
		public string status_contingencia
		{
			get { return _status_contingencia; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="status_contingencia"});
_status_contingencia = value; }
		}

		private string _xml_contingencia = string.Empty;
		/// <summary>
		/// XML que e enviado como arquivo padrao que e recebido na contingencia do offline do MFE
		/// </summary>
		public string xml_contingencia
		{
			get { return _xml_contingencia; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="xml_contingencia"});
_xml_contingencia = value;
			}
		}

		private DateTime _dt_movimento;
		/// <summary>
		/// Key makes dt_movimento the fourth key part alongside cd_emp, cd_filial and cd_cx.
		/// DataType(Date) adds no check, and any time-of-day portion is stored as given.
		/// </summary>
		[Required,Key,DataType(DataType.Date)]
		public DateTime dt_movimento
		{
			get { return _dt_movimento; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="dt_movimento"});
_dt_movimento = value; }
		}
		private long _cd_vd_ini_contingencia;
		public long cd_vd_ini_contingencia
		{
			get { return _cd_vd_ini_contingencia; }
			set { Validator.ValidateProperty(value, new ValidationContext(this,null,null){MemberName="cd_vd_ini_contingencia"});
_cd_vd_ini_contingencia = value; }
		}
		public static string _FieldID = "cd_cx";
		public static string FieldID
		{
			get { return _FieldID; }
			set { _FieldID = value; }
		}
		
		public PDV_CX_MFE()
        {
        }

        /// <summary>
        /// The result starts as false. Any exception raised in the try block leaves it false and is
        /// logged with its full text, so the caller never sees the failure.
        /// </summary>
        public bool ContingenciaHabilitada()
        {
            bool retorno = false;

            try
            {
                // The decoded text is upper-cased before an exact, case-sensitive string.Equals.
                // Stored text in any letter case therefore matches only when the constant itself
                // is upper case.
                retorno = clsFuncoes.Base64Decode(this.status_contingencia).ToUpper().Equals(Mfe.MensagemNFCeHabilitada);
                clsFuncoes.LogSistema(string.Format("Contingencia MFE: {0}", retorno ? "SIM" : "NAO"), false, false);
            }
            catch (Exception erro)
            {
                retorno = false;
                clsFuncoes.LogSistema(string.Format("Falha ao validar a contingência do MFE para emissão de NFCe: {0}.", erro.ToString()), false, false);
                clsFuncoes.LogSistema("Contingencia MFE: NAO (PADRAO)", false, false);
            }

            return retorno;
        }

        /// <summary>
        /// Nothing here assigns status_contingencia. The returned Base64 text is the form
        /// ContingenciaHabilitada decodes, so it must be stored in that property for the check to
        /// see it.
        /// </summary>
        public string TrataStatusDaContingenciaParaArmazenamento(string RetornoMfe)
        {
            return clsFuncoes.Base64Encode(RetornoMfe);
        }
    }
}
