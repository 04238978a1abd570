/*
 * Carries the input for finalising an authorisation: point-of-sale and coupon numbers,
 * authorisation, card number, program name and the products sold. COM sees it only through
 * iENV_Finalizar.
 */
using System;
using System.Collections.Generic;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class ENV_Finalizar : iENV_Finalizar
	{
		public Int32 NumeroPDV { get; set; }
		public Int32 NumeroCupom { get; set; }
		public String Autorizacao { get; set; }
		public String NumeroCartao { get; set; }
		public String Projeto { get; set; }

		public List<ENV_ProdutosPBM> ProdutosPBM { get; set; }

		public ENV_Finalizar()
		{
			NumeroPDV = 0;
			NumeroPDV = 0;
			Autorizacao = string.Empty;
			NumeroCartao = string.Empty;
			Projeto = string.Empty;

			// Starts empty, so addProduto can append without a null check.
			ProdutosPBM = new List<ENV_ProdutosPBM> { };
		}

		public void addProduto(ENV_ProdutosPBM Produto)
		{
			ProdutosPBM.Add(Produto);
		}
	}
}
