/*
 * Holds one fixed name per program as public static strings, each reassignable by any code and
 * hidden from COM by ComVisible(false).
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class clsPaths
	{
		public static string ePharma = "e-Pharma";
		public static string Vidalink = "Vidalink";
		public static string TrnCentre = "TrnCentre";
		public static string Funcional = "Funcional";
		public static string Orizon = "Orizon";
		public static string GlobalSaude = "GlobalSaude";
	}
}
