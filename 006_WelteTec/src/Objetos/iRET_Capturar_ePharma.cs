/*
 * Dual COM interface for ePharma capture details: customer balance and its validity as text.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_Capturar_ePharma
	{
		double SaldoCliente { get; set; }
		string ValidadeSaldo { get; set; }
	}
}
