/*
 * Result of a cancellation: status text, message, transaction number and NSU, preset to empty or
 * zero and exposed to COM through iRET_Cancelar.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class RET_Cancelar : iRET_Cancelar
	{
		public string Status { get; set; }
		public string Mensagem { get; set; }
		public int NumeroTransacao { get; set; }
		public string NSU { get; set; }

		public RET_Cancelar()
		{
			Status = String.Empty;
			Mensagem = String.Empty;
			NumeroTransacao = 0;
			NSU = String.Empty;
		}
	}
}
