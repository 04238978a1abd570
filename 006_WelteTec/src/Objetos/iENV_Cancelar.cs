/*
 * Dual COM interface for cancellation input, so clients may bind early through its vtable or late
 * through IDispatch; ENV_Cancelar implements it.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iENV_Cancelar
	{
		String NSU { get; set; }
		Int32 NumeroPDV { get; set; }
		Int32 NumeroCupom { get; set; }
		double ValorOperacao { get; set; }
		String NSUAutorizador { get; set; }
		String NumeroCartao { get; set; }
		String DataTransacao { get; set; }
	}  
}
