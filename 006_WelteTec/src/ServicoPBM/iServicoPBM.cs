using System;


namespace WelteTec.ServicoPBM
{
	/// <summary>
	/// Per-program service; the methods mirror iWelteTec without the program selector.
	/// </summary>
	public interface iServicoPBM
	{
		Objetos.RET_Capturar Consultar(String sAutorizacao, String sNumeroCartao = "", String sProjetoPBM = "");

		Objetos.RET_Finalizar Finalizar(Objetos.ENV_Finalizar oFinalizar, Objetos.RET_Capturar oPreAutorizacao = null);

		Objetos.RET_Cancelar CancelarAutorizacao(string sAutorizacao);

		Objetos.RET_Cancelar CancelarVenda(Objetos.ENV_Cancelar oCancelarVenda);

		Objetos.RET_Projetos Projetos();

	}
}
