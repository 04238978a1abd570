/*
 * Dual COM interface for a capture result: status, message, NSU, one detail object each for
 * ePharma, Vidalink and Funcional, and a product list. RET_Produtos returns products as an array,
 * a shape COM clients can read.
 */
using System;
using System.Collections.Generic;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_Capturar
	{
		String Status { get; set; }
		String Mensagem { get; set; }
		String NSU { get; set; }

		RET_Capturar_ePharma ePharma { get; set; }
		RET_Capturar_Vidalink Vidalink { get; set; }
		RET_Capturar_Funcional Funcional { get; set; }

		List<RET_ProdutosPBM> ProdutosPBM { get; set; }

		RET_ProdutosPBM[] RET_Produtos();
	}  
}
