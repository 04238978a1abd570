/*
 * Dual COM interface for finalisation input. Generic types are not usable through COM, so for such
 * clients addProduto is the way to add products.
 */
using System;
using System.Collections.Generic;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iENV_Finalizar
	{
		Int32 NumeroPDV { get; set; }
		Int32 NumeroCupom { get; set; }
		String Autorizacao { get; set; }
		String NumeroCartao { get; set; }
		String Projeto { get; set; }

		List<ENV_ProdutosPBM> ProdutosPBM { get; set; }
		void addProduto(ENV_ProdutosPBM ProdutoPBM);
	}
}
