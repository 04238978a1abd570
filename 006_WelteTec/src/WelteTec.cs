using System;
using System.Runtime.InteropServices;
using WelteTec.Objetos;
using WelteTec.ServicoPBM;

namespace WelteTec
{
	/// <summary>
	/// With no generated class interface, COM clients bind only through iWelteTec, so the interface
	/// alone defines the COM contract.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class WelteTec : iWelteTec
	{
		#region Atributos
		/// <summary>
		/// Replaced on every public call, so the last selected program is the one in use; one
		/// instance is not meant to serve two programs at the same time.
		/// </summary>
		private iServicoPBM iPBM = null;
		#endregion

		#region Propriedades
		/// <summary>
		/// Pasta onde serão criados os arquivos de envio e recebimento para o concentrador da PBM
		/// </summary>
		public string PastaComunicaoPBM { get; set; }
		/// <summary>
		/// CNPJ da empresa vendedora
		/// </summary>
		public string CNPJEmpresa { get; set; }
		/// <summary>
		/// Nome empresa vendedora
		/// </summary>
		public string NomeEmpresa { get; set; }
		#endregion

		#region Metodos Publicos
		/// <summary>
		///  Consulta a autorização de venda efetuada pelo cliente junto a PBM
		/// </summary>
		/// <param name="eTipoPBM">Identificação da PBM que deverá efetuar a captura</param>
		/// <param name="sAutorizacao">Informação que representa a autorização da PBM</param>
		/// <param name="sNumeroCartao">Numero do cartão de desconto (Necessário informar para TrnCenter e FuncCard)</param>
		/// <param name="sProjeto">Identificador do projeto criado junto a PBM (Necessário informar para Orizon)</param>
		/// <returns>Retorno com os dados da PBM ou uma Exception se ocorrer algum erro de inconsistencia</returns>
		public RET_Capturar CapturarPreAutorizacao(enumTipoPBM eTipoPBM, string sAutorizacao, string sNumeroCartao = "", string sProjeto = "")
		{
			// Created before the try so the catch can still fill Status and Mensagem when setup or
			// the query throws; the caller always gets an object back, never an exception.
			var retorno = new RET_Capturar();

			try {
				IniciaInstanciaPBM(eTipoPBM);

				retorno = iPBM.Consultar(sAutorizacao, sNumeroCartao, sProjeto);

				return retorno;
			}
			catch(Exception x) {
				// "999" marks an error raised inside this component, as opposed to a status code
				// read from the program's answer file.
				retorno.Status = "999";
				retorno.Mensagem = x.Message;
				return retorno;
			}
		}

		/// <summary>
		///  Finaliza a autorização de venda efetuada pelo cliente junto a PBM
		/// </summary>
		/// <param name="eTipoPBM">Identificação da PBM que deverá efetuar a finalização da venda</param>
		/// <param name="oFinalizar">Objeto contendo as informações para o retorno da PBM de produtos que foram vendidos</param>
		/// <param name="oPreAutorizacao">Objeto retornado na Captura Pré Autorização com a lista de produtos e descrições</param>
		/// <returns>Retorno com os dados da PBM ou uma Exception se ocorrer algum erro de inconsistencia</returns>
		public RET_Finalizar FinalizarPreAutorizacao(enumTipoPBM eTipoPBM, ENV_Finalizar oFinalizar, RET_Capturar oPreAutorizacao = null)
		{
			// Any failure is returned as Status "999" with the exception message, the same as in
			// the other public methods.
			var retorno = new RET_Finalizar();

			try {
				IniciaInstanciaPBM(eTipoPBM);

				retorno = iPBM.Finalizar(oFinalizar, oPreAutorizacao);

				return retorno;
			}
			catch(Exception x) {
				retorno.Status = "999";
				retorno.Mensagem = x.Message;
				return retorno;
			}
		}

		/// <summary>
		/// Cancela a autorização efetuada na PBM p/ o código de Autorização recebido na Captura
		/// </summary>
		/// <param name="eTipoPBM">Identificação da PBM que deverá cancelar a autorização</param>
		/// <param name="sNSU">Campo NSU que veio no retorno da captura da PBM</param>
		/// <returns>Retorno com os dados da PBM ou uma Exception se ocorrer algum erro de inconsistencia</returns>
		public RET_Cancelar CancelarPreAutorizacao(enumTipoPBM eTipoPBM, string sNSU)
		{
			// If the call throws, this empty object, not a partial result, is what carries the
			// error.
			RET_Cancelar oCancelar = new RET_Cancelar();

			try {
				IniciaInstanciaPBM(eTipoPBM);

				oCancelar = iPBM.CancelarAutorizacao(sNSU);

				return oCancelar;
			}
			catch (Exception x) {
				oCancelar.Status = "999";
				oCancelar.Mensagem = x.Message;
				return oCancelar;
			}
		}

		/// <summary>
		/// Cancela os produtos vendidos e informados na Finalizar Pré-Autorização
		/// </summary>
		/// <param name="eTipoPBM">Identificação da PBM que deverá cancelara  venda</param>
		/// <param name="oCancelarVenda">Objeto contendo as informações para cancelar a venda na PBM</param>
		/// <returns>Retorno com os dados da PBM ou uma Exception se ocorrer algum erro de inconsistencia</returns>
		public RET_Cancelar CancelarVenda(enumTipoPBM eTipoPBM, ENV_Cancelar oCancelarVenda)
		{
			RET_Cancelar oCancelar = new RET_Cancelar();

			try {
				IniciaInstanciaPBM(eTipoPBM);

				oCancelar = iPBM.CancelarVenda(oCancelarVenda);

				return oCancelar;
			}
			catch (Exception x) {
				oCancelar.Status = "999";
				oCancelar.Mensagem = x.Message;
				return oCancelar;
			}
		}

		/// <summary>
		/// Retorno com os Projetos que foram criados junto a PBM
		/// </summary>
		/// <param name="eTipoPBM">Identificação da PBM para obter os projetos</param>
		/// <returns>Retorno com os dados da PBM ou uma Exception se ocorrer algum erro de inconsistencia</returns>
		public RET_Projetos Projetos(enumTipoPBM eTipoPBM)
		{
			// On failure the project list stays at whatever a new RET_Projetos holds, with only
			// Status and Mensagem set.
			RET_Projetos projetos = new RET_Projetos();

			try {
				IniciaInstanciaPBM(eTipoPBM);

				projetos = iPBM.Projetos();

				return projetos;
			}
			catch (Exception x) {
				projetos.Status = "999";
				projetos.Mensagem = x.Message;
				return projetos;
			}
		}
		#endregion

		#region Metodos Privados
		/// <summary>
		/// Cria instancia para efetuar as operações de cada PBM
		/// </summary>
		/// <param name="eTipoPBM">Enum informando a PBM a ser selecionada</param>
		private void IniciaInstanciaPBM(enumTipoPBM eTipoPBM)
		{
			// Checked first because every program's constructor builds its folders from
			// PastaComunicaoPBM; a null or blank value would fail later with a less clear error.
			if ((this.PastaComunicaoPBM ?? "").Trim() == string.Empty)
				throw new Exception("Pasta de comunicação com o concentrador da PBM não definida.");
			// Only these two programs need the company's CNPJ and name; for the others both may
			// stay empty.
			if (eTipoPBM == enumTipoPBM.FuncCard || eTipoPBM == enumTipoPBM.TrnCenter) {
				if ((this.CNPJEmpresa ?? "").Trim() == string.Empty)
					throw new Exception("CNPJ da empresa não informado.");
				if ((this.NomeEmpresa ?? "").Trim() == string.Empty)
					throw new Exception("Nome da empresa não informada.");
			}

			// These static fields are shared by all instances and rewritten on every call, so each
			// program class reads the settings of the latest call when it is constructed.
			clsObjetos.sDirPBMLocal = @"C:\WelteTec";
			// Forward slashes become backslashes so a UNC share or a path typed with "/" still
			// combines correctly with Path.Combine.
			clsObjetos.sDirPBMServ = this.PastaComunicaoPBM.Replace("/", "\\");
			clsObjetos.sCNPJEmpresa = this.CNPJEmpresa ?? "";
			clsObjetos.sNomeEmpresa = (this.NomeEmpresa ?? "").ToUpper();

			// The instance is built after the static fields are set, because the constructors read
			// them to build and check their folders.
			switch (eTipoPBM) {
				case enumTipoPBM.Orizon:
					iPBM = new clsOrizon();
					break;
				case enumTipoPBM.VidaLink:
					iPBM = new clsVidalink();
					break;
				case enumTipoPBM.EPharma:
					iPBM = new clsEpharma();
					break;
				case enumTipoPBM.TrnCenter:
					iPBM = new clsTrnCentre();
					break;
				case enumTipoPBM.FuncCard:
					iPBM = new clsFuncional();
					break;
				default:
					throw new Exception("Tipo de PBM informada não disponivel.");
			}
		}
        #endregion
    }
}
