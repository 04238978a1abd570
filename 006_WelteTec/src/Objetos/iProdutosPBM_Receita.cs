/*
 * Dual COM interface for the prescription data attached to a returned product; the date and CRMCRO
 * number are strings.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iProdutosPBM_Receita
	{
		string DataReceita { get; set; }
		int TipoCRMCRO { get; set; }
		string CRMCRO { get; set; }
		string UF { get; set; }
		int QuantidadeReceita { get; set; }
	}
}
