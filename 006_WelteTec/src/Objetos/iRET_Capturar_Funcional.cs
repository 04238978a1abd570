/*
 * Dual COM interface for Funcional capture details. Operation value, card balance and cash value
 * are doubles; authoriser NSU, date and time are strings. It also carries operator text,
 * authentication, cardholder name, CRF, UF, a product count and a transaction description.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_Capturar_Funcional
	{
		double ValorOperacao { get; set; }
		String NSUAutorizador { get; set; }
		String DataTransacao { get; set; }
		String HoraTransacao { get; set; }
		String TextoOperador { get; set; }
		String Autenticacao { get; set; }
		double SaldoCartao { get; set; }
		String NomePortador { get; set; }
		String CRF { get; set; }
		String UF { get; set; }
		double ValorAVista { get; set; }
		int QuantidadeProdutos { get; set; }
		String DescricaoTransacao { get; set; }
	}
}
