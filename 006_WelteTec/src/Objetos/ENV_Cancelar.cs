/*
 * Carries the input for cancelling a sale: NSU, point-of-sale and coupon numbers, amount,
 * authoriser NSU, card number and transaction date as text. ClassInterfaceType.None exposes it to
 * COM only through iENV_Cancelar, and the constructor leaves no string null.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class ENV_Cancelar : iENV_Cancelar
	{
		public string NSU { get; set; }
		public Int32 NumeroPDV { get; set; }
		public Int32 NumeroCupom { get; set; }
		public double ValorOperacao { get; set; }
		public string NSUAutorizador { get; set; }
		public string NumeroCartao { get; set; }
		public string DataTransacao { get; set; }

		public ENV_Cancelar()
		{
			NSU = string.Empty;
			NumeroPDV = 0;
			NumeroCupom = 0;
			ValorOperacao = 0.00;
			NSUAutorizador = string.Empty;
			NumeroCartao = string.Empty;
			DataTransacao = string.Empty;
		}
	}
}
