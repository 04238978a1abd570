/*
 * One product line sent with a finalisation: EAN code, quantity, coupon value and net value. All
 * are preset to empty or zero and exposed to COM through iENV_ProdutosPBM.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class ENV_ProdutosPBM : iENV_ProdutosPBM
	{
		public string EAN { get; set; }
		public int Quantidade { get; set; }
		public double ValorCupom { get; set; }
		public double ValorLiquido { get; set; }


		public ENV_ProdutosPBM()
		{
			EAN = string.Empty;
			Quantidade = 0;
			ValorCupom = 0.00;
			ValorLiquido = 0.00;
		}
	}
}
