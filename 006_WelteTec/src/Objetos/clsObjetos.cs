/*
 * Process-wide static strings, null until set: two folder paths plus the company CNPJ and name,
 * hidden from COM.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class clsObjetos
	{

		//Pastas
		public static string sDirPBMLocal;
		public static string sDirPBMServ;
		public static string sCNPJEmpresa;
		public static string sNomeEmpresa;
	}
}
