/*
 * Dual COM interface for a finalisation result. Its first four members match iRET_Cancelar, and
 * the rest carry receipt, CNPJ, rule and authoriser details.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_Finalizar
	{
		string Status { get; set; }
		string Mensagem { get; set; }
		int NumeroTransacao { get; set; }
		string NSU { get; set; }

		string Recibo { get; set; }
		string CNPJ { get; set; }
		int Regra { get; set; }
		string NSUAutorizador { get; set; }
		string DataTransacao { get; set; }
		string HoraTransacao { get; set; }
	}
}
