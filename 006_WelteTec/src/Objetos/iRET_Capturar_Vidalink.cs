/*
 * Dual COM interface over the Vidalink capture details in RET_Capturar_Vidalink: four convênio
 * strings and an integer authorisation type.
 */
using System;

namespace WelteTec.Objetos
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iRET_Capturar_Vidalink
	{
		String CNPJConvenio { get; set; }
		String PlanoConvenio { get; set; }
		String CodigoConveniado { get; set; }
		String NomeConvenio { get; set; }
		int TipoAutorizacao { get; set; }
	}
}
