/*
 * Defines a product line returned by the service: EAN, description, quantity, several double price
 * and value fields, integer codes such as category, product type and sale condition, a reason text
 * and a prescription record. The product constructor presets every member and creates its Receita.
 * The prescription class holds a date, the CRMCRO type and number, UF and prescribed quantity, and
 * has an empty constructor. Both classes reach COM only through their interfaces.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class RET_ProdutosPBM : iRET_ProdutosPBM
	{
		public string EAN { get; set; }
		public string Descricao { get; set; }
		public int Quantidade { get; set; }
		public double ValorPMC { get; set; }
		public double ValorCliente { get; set; }
		public double ValorCupom { get; set; }
		public double ValorAquisicao { get; set; }
		public double ValorRepasse { get; set; }
		public double ValorAReceber { get; set; }
		public double ValorSubsidio { get; set; }
		public int MenorPreco { get; set; }
		public string Motivo { get; set; }
		public int Categoria { get; set; }
		public int TipoProduto { get; set; }
		public double ValorDigitado { get; set; }
		public int CondicaoVenda { get; set; }
		public double ValorPBM { get; set; }
		public ProdutosPBM_Receita Receita { get; set; }

		public RET_ProdutosPBM()
		{
			EAN = string.Empty;
			Descricao = string.Empty;
			Quantidade = 0;
			ValorPMC = 0.00;
			ValorCliente = 0.00;
			ValorCupom = 0.00;
			ValorAquisicao = 0.00;
			ValorRepasse = 0.00;
			ValorAReceber = 0.00;
			ValorSubsidio = 0.00;
			MenorPreco = 0;
			Motivo = string.Empty;
			Categoria = 0;
			TipoProduto = 0;
			ValorDigitado = 0.00;
			CondicaoVenda = 0;
			ValorPBM = 0.00;
			Receita = new ProdutosPBM_Receita();
		}
	}


	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class ProdutosPBM_Receita : iProdutosPBM_Receita
	{
		public string DataReceita { get; set; }
		public int TipoCRMCRO { get; set; }
		public string CRMCRO { get; set; }
		public string UF { get; set; }
		public int QuantidadeReceita { get; set; }

		/// <summary>
		/// Leaves the three strings null and both integers zero.
		/// </summary>
		public ProdutosPBM_Receita()
		{

		}
	}

}
