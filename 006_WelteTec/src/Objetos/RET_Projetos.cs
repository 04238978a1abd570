/*
 * Result listing a program's projects: status, message and a string array. The empty constructor
 * leaves all three null.
 */
namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class RET_Projetos : iRET_Projetos
	{
		public string Status { get; set; }
		public string Mensagem { get; set; }
		public string[] Projetos { get; set; }

		public RET_Projetos()
		{

		}
	}
}
