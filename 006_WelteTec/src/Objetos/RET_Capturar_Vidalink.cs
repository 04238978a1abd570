/*
 * Vidalink part of a capture result: four convênio strings and an integer authorisation type. All
 * are preset so none is null, and COM reaches them through iRET_Capturar_Vidalink.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class RET_Capturar_Vidalink : iRET_Capturar_Vidalink
	{
		public string CNPJConvenio { get; set; }
		public string PlanoConvenio { get; set; }
		public string CodigoConveniado { get; set; }
		public string NomeConvenio { get; set; }
		public int TipoAutorizacao { get; set; }

		public RET_Capturar_Vidalink()
		{
			CNPJConvenio = string.Empty;
			PlanoConvenio = string.Empty;
			CodigoConveniado = string.Empty;
			NomeConvenio = string.Empty;
			TipoAutorizacao = 0;
		}
	}
}
