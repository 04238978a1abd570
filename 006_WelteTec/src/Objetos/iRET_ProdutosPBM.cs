/*
 * Dual COM interface for a returned product line, implemented by RET_ProdutosPBM. Monetary values
 * are doubles and codes are integers. Receita is typed as the concrete ProdutosPBM_Receita, which
 * the RET_ProdutosPBM constructor creates, so it starts non-null.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_ProdutosPBM
	{
		String EAN { get; set; }
		String Descricao { get; set; }
		int Quantidade { get; set; }
		double ValorPMC { get; set; }
		double ValorCliente { get; set; }
		double ValorCupom { get; set; }
		double ValorAquisicao { get; set; }
		double ValorRepasse { get; set; }
		double ValorAReceber { get; set; }
		double ValorSubsidio { get; set; }
		int MenorPreco { get; set; }
		string Motivo { get; set; }
		int Categoria { get; set; }
		int TipoProduto { get; set; }
		double ValorDigitado { get; set; }		
		int CondicaoVenda { get; set; }
		double ValorPBM { get; set; }

		ProdutosPBM_Receita Receita { get; set; }
	}
}
