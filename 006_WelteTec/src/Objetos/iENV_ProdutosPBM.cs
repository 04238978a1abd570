/*
 * Dual COM interface for one product line sent on finalisation, implemented by ENV_ProdutosPBM.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iENV_ProdutosPBM
	{
		String EAN { get; set; }
		int Quantidade { get; set; }
		double ValorCupom { get; set; }
		double ValorLiquido { get; set; }

	}
}
