/*
 * Dual COM entry point with settable PastaComunicaoPBM, company CNPJ and company name. Each method
 * takes an enumTipoPBM to pick the program for capturing, finalising or cancelling a
 * pre-authorisation, cancelling a sale or listing projects. FinalizarPreAutorizacao may also take
 * the earlier capture result.
 */
using System;

namespace WelteTec
{
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface iWelteTec
	{
		String PastaComunicaoPBM { get; set; }

		String CNPJEmpresa { get; set; }
		String NomeEmpresa { get; set; }

		//Metodos
		Objetos.RET_Capturar CapturarPreAutorizacao(enumTipoPBM eTipoPBM, string sAutorizacao, string sNumeroCartao = "", string sProjeto = "");
		Objetos.RET_Finalizar FinalizarPreAutorizacao(enumTipoPBM eTipoPBM, Objetos.ENV_Finalizar oFinalizar, Objetos.RET_Capturar oPreAutorizacao = null);
		Objetos.RET_Cancelar CancelarPreAutorizacao(enumTipoPBM eTipoPBM, string sNSU);

		Objetos.RET_Cancelar CancelarVenda(enumTipoPBM eTipoPBM, Objetos.ENV_Cancelar oCancelar);
		Objetos.RET_Projetos Projetos(enumTipoPBM eTipoPBM);
	}
}
