/*
 * Result of finalising an authorisation: status, message, transaction number and NSU as in a
 * cancellation, plus receipt text, CNPJ, an integer rule, authoriser NSU, and the transaction date
 * and time kept as strings. Every member is preset, so no string is null; COM sees it through
 * iRET_Finalizar.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class RET_Finalizar : iRET_Finalizar
	{
		public string Status { get; set; }
		public string Mensagem { get; set; }
		public int NumeroTransacao { get; set; }
		public string NSU { get; set; }
		public string Recibo { get; set; }
		public string CNPJ { get; set; }
		public int Regra { get; set; }
		public string NSUAutorizador { get; set; }
		public string DataTransacao { get; set; }
		public string HoraTransacao { get; set; }

		public RET_Finalizar()
		{
			Status = string.Empty;
			Mensagem = string.Empty;
			NumeroTransacao = 0;
			NSU = string.Empty;
			Recibo = string.Empty;
			CNPJ = string.Empty;
			Regra = 0;
			NSUAutorizador = string.Empty;
			DataTransacao = string.Empty;
			HoraTransacao = string.Empty;
		}
	}
}
