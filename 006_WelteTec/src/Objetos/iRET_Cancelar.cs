/*
 * Dual COM interface for the cancellation result that both cancel methods of iWelteTec return.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_Cancelar
	{
		string Status { get; set; }
		string Mensagem { get; set; }
		int NumeroTransacao { get; set; }
		string NSU { get; set; }
	}
}
