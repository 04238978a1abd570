/*
 * Exchanges fixed-width text files with an e-Pharma concentrator through shared folders. Each
 * operation checks its input and writes a request file to the local Envio folder. The file's first
 * field is the number from ProxNrEpharma. The operation then calls ePharmaEnvio, which copies the
 * file to the server ENV folder, waits for a response with the same name in REC and copies it back
 * to the local Resposta folder. The operation then parses that response by fixed column offsets.
 * The constructor builds all four folders from the static paths in clsObjetos, so
 * WelteTec.IniciaInstanciaPBM must set those before an instance is created.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using WelteTec.Basicos;
using WelteTec.Objetos;

namespace WelteTec.ServicoPBM
{
	public partial class clsEpharma : iServicoPBM
	{
		#region Variaveis
		/// <summary>
		/// The local folders sit under clsObjetos.sDirPBMLocal in the clsPaths.ePharma subfolder.
		/// The server folders are ENV and REC under clsObjetos.sDirPBMServ.
		/// </summary>
		string sDirEnvLocal = string.Empty;
		string sDirRespLocal = string.Empty;
		string sDirEnvServ = string.Empty;
		string sDirRespServ = string.Empty;
		/// <summary>
		/// These prefixes go to Funcoes.GeraNomeArquivo. The generated name is reused for the
		/// request and the response, which is how ePharmaEnvio matches the reply to the request.
		/// </summary>
		string sNmArqConsulta = "Consultar_";
		string sNmArqFinalizar = "Venda_";
		string sNmArqCancelarPre = "CancelarPre_";
		string sNmArqCancelarVenda = "CancelarVenda_";
		#endregion

		public clsEpharma()
		{
			sDirEnvLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.ePharma, "Envio"));
			sDirRespLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.ePharma, "Resposta"));
			sDirEnvServ = Path.Combine(clsObjetos.sDirPBMServ, "ENV");
			sDirRespServ = Path.Combine(clsObjetos.sDirPBMServ, "REC");

			// Only the local folders are created here.
			if (!Directory.Exists(clsObjetos.sDirPBMLocal))
				Directory.CreateDirectory(clsObjetos.sDirPBMLocal);
			if (!Directory.Exists(Path.Combine(clsObjetos.sDirPBMLocal, clsPaths.ePharma)))
				Directory.CreateDirectory(Path.Combine(clsObjetos.sDirPBMLocal, clsPaths.ePharma));
			if (!Directory.Exists(this.sDirEnvLocal))
				Directory.CreateDirectory(this.sDirEnvLocal);
			if (!Directory.Exists(this.sDirRespLocal))
				Directory.CreateDirectory(this.sDirRespLocal);

			// The server ENV and REC folders are never created, so a communication folder without
			// them makes construction throw. WelteTec then reports that as status 999.
			if (!Directory.Exists(this.sDirEnvLocal))
				throw new Exception("Diretorio da pasta e-Pharma\\Envio (Local) não encontrado. \\n " + this.sDirEnvLocal);
			if (!Directory.Exists(this.sDirEnvServ))
				throw new Exception("Diretorio da pasta e-Pharma\\ENV (Servidor) não encontrado. \\n " + this.sDirEnvServ);
			if (!Directory.Exists(this.sDirRespLocal))
				throw new Exception("Diretorio da pasta e-Pharma\\Resposta (Local) não encontrado. \\n " + this.sDirRespLocal);
			if (!Directory.Exists(this.sDirRespServ))
				throw new Exception("Diretorio da pasta e-Pharma\\REC (Servidor) não encontrado. \\n " + this.sDirRespServ);
		}

		/// <summary>
		/// Consulta a autorização de venda efetuada pelo cliente junto a PBM
		/// </summary>
		/// <param name="sAutorizacao">Numero da autorização recebida na URL execução da e-Pharma</param>
		/// <returns>Retorno com os dados da PBM ou uma Exception se ocorrer algum erro de inconsistencia</returns>
		public RET_Capturar Consultar(string sAutorizacao, string sNumeroCartao = "", string sProjetoPBM = "")
		{
			RET_Capturar retorno = new RET_Capturar();
			var sNomeArquivo = string.Empty;
			var sLinha = string.Empty;
			int iArqLinha = 0;

			// A null authorization throws on Trim before this check is reached.
			if (sAutorizacao.Trim() == string.Empty)
				throw new Exception("Numero da autorização e-Pharma não informado.");

			sNomeArquivo = Funcoes.GeraNomeArquivo(sNmArqConsulta);
			// The request is one line with no terminator: sequence (4), operation "04",
			// authorization right-aligned in 12, then "1". For example, "1234" is written as 8
			// spaces followed by "1234". An authorization longer than 12 characters makes the
			// padding count negative, and the string constructor throws.
			var _fsArquivo = new System.IO.FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
			var _sArquivo = new System.IO.StreamWriter(_fsArquivo, Encoding.Default);
			_sArquivo.Write(this.ProxNrEpharma());
			_sArquivo.Write("04");
			_sArquivo.Write(new string(' ', 12 - sAutorizacao.Trim().Length) + sAutorizacao.Trim());
			_sArquivo.Write("1");
			_sArquivo.Close();
			_fsArquivo.Close();

			if (!this.ePharmaEnvio(sNomeArquivo))
				return retorno;

			var sr = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
			while ((sLinha = sr.ReadLine()) != null) {
				if (iArqLinha == 0) {
					// Header columns are status 6–7, message 8–47, balance 48–54 in cents, NSU
					// 55–66 and validity 67–70. For example, "0001500" becomes 15.00. A line
					// shorter than 71 characters makes Substring throw.
					retorno.Status = sLinha.Substring((6), 2).Trim().ToUpper();
					retorno.Mensagem = sLinha.Substring((8), 40).Trim();
					retorno.NSU = sLinha.Substring((55), 12).Trim();

					retorno.ePharma = new RET_Capturar_ePharma();
					retorno.ePharma.SaldoCliente = Funcoes.ToDouble(sLinha.Substring((48), 7)) / 100;
					retorno.ePharma.ValidadeSaldo = sLinha.Substring((67), 4).Trim();
				}
				else {
					// Product columns are EAN 0–12, quantity 13–14 and five 7-digit cent amounts
					// starting at 15, 22, 29, 36 and 43. After those come the lowest-price flag at
					// 50, the reason at 51–52 and the category at 53–60.
					var oProd = new RET_ProdutosPBM();
					oProd.EAN = sLinha.Substring(0, 13).Trim();
					oProd.Quantidade = Funcoes.ToInt32(sLinha.Substring(13, 2));
					oProd.ValorPMC = Funcoes.ToDouble(sLinha.Substring(15, 7)) / 100;
					oProd.ValorCliente = Funcoes.ToDouble(sLinha.Substring(22, 7)) / 100;
					oProd.ValorCupom = Funcoes.ToDouble(sLinha.Substring(29, 7)) / 100;
					oProd.ValorAquisicao = Funcoes.ToDouble(sLinha.Substring(36, 7)) / 100;
					oProd.ValorRepasse = Funcoes.ToDouble(sLinha.Substring(43, 7)) / 100;
					oProd.MenorPreco = Funcoes.ToInt32(sLinha.Substring(50, 1));
					oProd.Motivo = sLinha.Substring(51, 2).Trim();
					oProd.Categoria = Funcoes.ToInt32(sLinha.Substring(53, 8));
					// The response layout has no fields for these two values, so they are zeroed.
					oProd.ValorAReceber = 0;
					oProd.ValorSubsidio = 0;
					retorno.ProdutosPBM.Add(oProd);
				}
				iArqLinha++;
			}
			sr.Close();

			return retorno;
		}

		/// <summary>
		/// Efetua a finalização da venda junto a PBM
		/// </summary>
		/// <param name="oFinalizar">Objeto contendo as informações para o retorno da PBM de produtos que foram vendidos</param>
		/// <param name="oPreAutorizacao">Objeto retornado na Captura Pré Autorização com a lista de produtos e descrições</param>
		/// <returns>Retorno com os dados da PBM ou uma Exception se ocorrer algum erro de inconsistencia</returns>
		public RET_Finalizar Finalizar(ENV_Finalizar oFinalizar, RET_Capturar oPreAutorizacao = null)
		{
			RET_Finalizar retorno = new RET_Finalizar();
			var sNomeArquivo = string.Empty;
			var sLinha = string.Empty;
			var iArqLinha = 0;

			// Zero PDV or coupon and a blank authorization are rejected before any file is
			// written. A null Autorizacao throws on Trim.
			if (oFinalizar.NumeroPDV == 0)
				throw new Exception("Numero do PDV não informado para a finalização da venda na e-Pharma.");
			if (oFinalizar.NumeroCupom == 0)
				throw new Exception("Numero do cupom não informado para a finalização da venda na e-Pharma.");
			if (oFinalizar.Autorizacao.Trim() == string.Empty)
				throw new Exception("Numero da autorização e-Pharma não informado.");

			sNomeArquivo = Funcoes.GeraNomeArquivo(sNmArqFinalizar);
			var _fsArquivo = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
			var _sArquivo = new StreamWriter(_fsArquivo, Encoding.Default);
			// The header is sequence, "03", PDV as 4 digits, coupon as 6 digits, authorization
			// padded to 12 and "1". Unlike Consultar, it ends with a line break because product
			// lines follow.
			_sArquivo.Write(this.ProxNrEpharma());
			_sArquivo.Write("03");
			_sArquivo.Write(Funcoes.Formatar(oFinalizar.NumeroPDV, "0000"));
			_sArquivo.Write(Funcoes.Formatar(oFinalizar.NumeroCupom, "000000"));
			_sArquivo.Write(new string(' ', 12 - oFinalizar.Autorizacao.Trim().Length) + (oFinalizar.Autorizacao.Trim()));
			_sArquivo.Write("1");
			_sArquivo.WriteLine();

			// Each product line holds the EAN right-aligned in 13 and the quantity as 2 digits. It
			// then holds the coupon value in cents as 7 digits (12.99 → 1299 → "0001299"), a "1",
			// constant zero fields and 40 spaces.
			foreach (ENV_ProdutosPBM oProd in oFinalizar.ProdutosPBM) {
				_sArquivo.Write(new string(' ', 13 - oProd.EAN.Length) + oProd.EAN);
				_sArquivo.Write(Funcoes.Formatar(oProd.Quantidade, "00"));
				_sArquivo.Write(Funcoes.Formatar(oProd.ValorCupom * 100, "0000000"));
				_sArquivo.Write("1");
				_sArquivo.Write("00000000");
				_sArquivo.Write("0000000");
				_sArquivo.Write(new string(' ', 40));
				_sArquivo.WriteLine();
			}
			_sArquivo.Close();
			_fsArquivo.Close();

			if (!this.ePharmaEnvio(sNomeArquivo))
				return retorno;

			var sr = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
			while ((sLinha = sr.ReadLine()) != null) {
				switch (iArqLinha) {
					case 0:
						retorno.Status = sLinha.Substring((6), 2).Trim().ToUpper();
						retorno.Mensagem = sLinha.Substring((8), 40).Trim();
						retorno.NumeroTransacao = Funcoes.ToInt32(sLinha.Substring((48), 7));
						retorno.NSU = sLinha.Substring((55), 12).Trim();
						break;
					case 1:
						retorno.Recibo = sLinha.Trim();
						break;
					case 2:
						retorno.CNPJ = sLinha.Substring(0, 14).Trim();
						retorno.Regra = Funcoes.ToInt32(sLinha.Substring(14, 8));
						break;
				}

				iArqLinha++;
			}
			sr.Close();

			return retorno;
		}

		/// <summary>
		/// Efetua o cancelamento da preautorização 
		/// </summary>
		public RET_Cancelar CancelarAutorizacao(string sAutorizacao)
		{
			RET_Cancelar retorno = new RET_Cancelar();
			var sNomeArquivo = string.Empty;
			var sLinha = string.Empty;

			if (sAutorizacao.Trim() == string.Empty)
				throw new Exception("Numero da autorização não informada para o cancelamento da venda e-Pharma.");

			sNomeArquivo = Funcoes.GeraNomeArquivo(sNmArqCancelarPre);
			var _fsArquivo = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
			var _sArquivo = new StreamWriter(_fsArquivo, Encoding.Default);
			_sArquivo.Write(this.ProxNrEpharma());
			// This request and CancelarVenda use the same codes "10" and "21". Here the PDV and
			// coupon slots are filled with zeros, while CancelarVenda fills them with real values.
			_sArquivo.Write("10");
			_sArquivo.Write("21");
			_sArquivo.Write(new string(' ', 12 - sAutorizacao.Trim().Length) + (sAutorizacao.Trim()));
			_sArquivo.Write("1");
			_sArquivo.Write("0000");
			_sArquivo.Write("000000");
			_sArquivo.Close();
			_fsArquivo.Close();

			if (!this.ePharmaEnvio(sNomeArquivo))
				return retorno;

			var sr = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
			// Every line overwrites the same fields, so with several lines the last one wins.
			while ((sLinha = sr.ReadLine()) != null) {
				retorno.Status = sLinha.Substring(6, 2).Trim().ToUpper();
				retorno.Mensagem = sLinha.Substring(8, 40).Trim();
				retorno.NumeroTransacao = Funcoes.ToInt32(sLinha.Substring(48, 7));
				retorno.NSU = sLinha.Substring(55, 12).Trim();
			}
			sr.Close();

			return retorno;
		}

		/// <summary>
		/// Efetua o cancelamento da venda
		/// </summary>
		/// <param name="oCancelarVenda">Objeto contendo as informações para cancelar a venda na PBM</param>
		public RET_Cancelar CancelarVenda(ENV_Cancelar oCancelarVenda)
		{
			RET_Cancelar retorno = new RET_Cancelar();
			var sNomeArquivo = string.Empty;
			var sLinha = string.Empty;

			// A null NSU throws on Trim before this check.
			if (oCancelarVenda.NSU.Trim() == string.Empty)
				throw new Exception("NSU não informado para o cancelamento da venda e-Pharma.");
			if (oCancelarVenda.NumeroPDV == 0)
				throw new Exception("Numero do PDV não informado para o cancelamento da venda e-Pharma.");
			if (oCancelarVenda.NumeroCupom == 0)
				throw new Exception("Numero do cupom não informado para o cancelamento da venda e-Pharma.");

			sNomeArquivo = Funcoes.GeraNomeArquivo(sNmArqCancelarVenda);
			var _fsArquivo = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
			var _sArquivo = new StreamWriter(_fsArquivo, Encoding.Default);
			_sArquivo.Write(this.ProxNrEpharma());
			_sArquivo.Write("10");
			_sArquivo.Write("21");
			// The NSU takes the 12-character slot that holds the authorization in
			// CancelarAutorizacao.
			_sArquivo.Write(new string(' ', 12 - oCancelarVenda.NSU.Trim().Length) + (oCancelarVenda.NSU.Trim()));
			_sArquivo.Write("1");
			_sArquivo.Write(Funcoes.Formatar(oCancelarVenda.NumeroPDV, "0000"));
			_sArquivo.Write(Funcoes.Formatar(oCancelarVenda.NumeroCupom, "000000"));
			_sArquivo.Close();
			_fsArquivo.Close();

			if (!this.ePharmaEnvio(sNomeArquivo))
				return retorno;

			var sr = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
			while ((sLinha = sr.ReadLine()) != null) {
				retorno.Status = sLinha.Substring(6, 2).Trim().ToUpper();
				retorno.Mensagem = sLinha.Substring(8, 40).Trim();
				retorno.NumeroTransacao = Funcoes.ToInt32(sLinha.Substring(48, 7));
				retorno.NSU = sLinha.Substring(55, 12).Trim();
			}
			sr.Close();

			return retorno;
		}

		public RET_Projetos Projetos()
		{
			// This always throws. WelteTec.Projetos catches the exception and returns it as status
			// 999.
			throw new Exception("Projetos não disponiveis para a PBM e-Pharma.");
		}

		/// <summary>
		/// Gera a propos. numeração no padrão e-Pharma to fazer comunicação com o concentrador
		/// </summary>
		/// <returns>String contendo a informação gerada</returns>
		private string ProxNrEpharma()
		{
			// The sequence is the current hour and minute. For example, 09:07 gives "0907", which
			// becomes 907 and is formatted back to "0907". Two requests made in the same minute
			// therefore carry the same number.
			return Funcoes.Formatar(Funcoes.ToInt32(Funcoes.FormatarData(DateTime.Now, "HHmm")), "0000");
		}

		/// <summary>
		/// Metodo para copiar o arquivo gerado p/ a pasta onde será feita a comunicação enviar e receber informações com o concentrador e-Pharma
		/// </summary>
		/// <param name="sNomeArquivo">Nome do arquivo criado para comunicação</param>
		/// <returns>True = conseguiu ler o arquivo de retorno, False = Não foi encontrado o arquivo de retorno</returns>
		public bool ePharmaEnvio(string sNomeArquivo)
		{
			// The same file name is used in all four folders.
			var sDirEnv_Loc = Path.Combine(this.sDirEnvLocal, sNomeArquivo);
			var sDirEnv_Serv = Path.Combine(this.sDirEnvServ, sNomeArquivo);
			var sDirResp_Loc = Path.Combine(this.sDirRespLocal, sNomeArquivo);
			var sDirResp_Serv = Path.Combine(this.sDirRespServ, sNomeArquivo);

			// Leftover responses with this name are deleted first so that an old file is not read
			// as the answer to the new request.
			if (File.Exists(sDirResp_Serv))
				File.Delete(sDirResp_Serv);
			if (File.Exists(sDirResp_Loc))
				File.Delete(sDirResp_Loc);

			// The copy overwrites any request already in ENV that has the same name.
			File.Copy(sDirEnv_Loc, sDirEnv_Serv, true);

			// The loop polls every 3 s for up to 30 attempts, about 90 s in total. Once the
			// response appears, it waits another 2 s before using it.
			for (int i = 0; i < 30; i++) {
				Thread.Sleep(3000);
				if (File.Exists(sDirResp_Serv)) {
					Thread.Sleep(2000);
					break;
				}
			}

			// A missing response raises an exception rather than returning false. The message
			// shows the server request path.
			if (!File.Exists(sDirResp_Serv))
				throw new Exception("O arquivo de resposta não foi retornado pela e-Pharma.\nVerifique se o programa da e-Pharma esta em execução ou tente novamente mais tarde.\nCaminho do arquivo: " + sDirEnv_Serv);

			// The response is copied locally for parsing and then removed from REC, so the next
			// call with this name starts clean.
			File.Copy(sDirResp_Serv, sDirResp_Loc, true);
			File.Delete(sDirResp_Serv);

			return true;
		}
	}
}
