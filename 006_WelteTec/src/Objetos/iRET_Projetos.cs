/*
 * Dual COM interface for a project list result: status, message and a string array.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_Projetos
	{
		String Status { get; set; }
		String Mensagem { get; set; }
		String[] Projetos { get; set; }
	}
}
