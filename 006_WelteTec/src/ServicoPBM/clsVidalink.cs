/*
 * Talks to the Vidalink PBM through fixed-width text files exchanged in folders. A request is
 * written into the local Envio folder and copied to the server ENVIO folder. VidalinkEnvio then
 * waits for a reply of the same name in RESPOSTA and copies it into the local Resposta folder.
 * Consultar and Finalizar build requests from a four-digit HHmm sequence and an operation code,
 * then read the reply by character positions. Only these two operations are offered; cancellations
 * and project lists throw.
 */
using System;
using System.Windows;
using System.IO;
using System.Text;
using WelteTec.Objetos;
using WelteTec.Basicos;

namespace WelteTec.ServicoPBM
{
    public class clsVidalink : iServicoPBM
    {
        /// <summary>
        /// Folder paths are set once in the constructor: server folders ENVIO and RESPOSTA under
        /// sDirPBMServ, and local folders under sDirPBMLocal\Vidalink.
        /// </summary>
        private string sDirEnvLocal = string.Empty;
        private string sDirRespLocal = string.Empty;
        private string sDirEnvServ = string.Empty;
        private string sDirRespServ = string.Empty;

        /// <summary>
        /// Prefixes passed to Funcoes.GeraNomeArquivo for consult and sale file names.
        /// </summary>
        private string sNmArqConsulta = "Consultar_";
        private string sNmArqFinalizar = "Venda_";

        public clsVidalink()
        {
            sDirEnvLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.Vidalink, "Envio"));
            sDirRespLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.Vidalink, "Resposta"));
            sDirEnvServ = Path.Combine(clsObjetos.sDirPBMServ, "ENVIO");
            sDirRespServ = Path.Combine(clsObjetos.sDirPBMServ, "RESPOSTA");

            // Only local folders are created. The server folders must exist, or the checks below
            // throw and the object cannot be constructed.
            if (!Directory.Exists(clsObjetos.sDirPBMLocal)) Directory.CreateDirectory(clsObjetos.sDirPBMLocal);
            if (!Directory.Exists(Path.Combine(clsObjetos.sDirPBMLocal, clsPaths.Vidalink))) Directory.CreateDirectory(Path.Combine(clsObjetos.sDirPBMLocal, clsPaths.Vidalink));

            if (!Directory.Exists(sDirEnvLocal)) Directory.CreateDirectory(sDirEnvLocal);
            if (!Directory.Exists(sDirRespLocal)) Directory.CreateDirectory(sDirRespLocal);

            if (!Directory.Exists(sDirEnvLocal)) throw new Exception("Diretorio da pasta Vidalink\\Envio (Local) não encontrado. \\n " + sDirEnvLocal);
            if (!Directory.Exists(sDirEnvServ)) throw new Exception("Diretorio da pasta Vidalink\\ENVIO (Servidor) não encontrado. \\n " + sDirEnvServ);
            if (!Directory.Exists(sDirRespLocal)) throw new Exception("Diretorio da pasta Vidalink\\Resposta (Local) não encontrado. \\n " + sDirRespLocal);
            if (!Directory.Exists(sDirRespServ)) throw new Exception("Diretorio da pasta Vidalink\\RESPOSTA (Servidor) não encontrado. \\n " + sDirRespServ);
        }

        /// <summary>
        /// Consults an authorization of at most 12 characters after trimming; this service does not
        /// use the card and project. The reply's first line is a header, and every later line is
        /// one product.
        /// </summary>
        public RET_Capturar Consultar(string sAutorizacao, string sNumeroCartao = "", string sProjetoPBM = "")
        {
            RET_Capturar RetornoConsulta = new RET_Capturar();
            string sNomeArquivo = string.Empty;
            string sLinha = string.Empty;
            int iCampo = 0;

            if (sAutorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização Vidalink não informado.");
            if (sAutorizacao.Trim().Length > 12) throw new Exception("Numero da autorização Vidalink não pode ser maior que 12 digitos.");

            sNomeArquivo = Funcoes.GeraNomeArquivo(sNmArqConsulta);

            FileStream FsTransacaoAposta = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
            StreamWriter SwTransacaoAposta = new StreamWriter(FsTransacaoAposta, Encoding.Default);

            // The request is one line with no line break: HHmm, operation 12, then the
            // authorization right-aligned in 12 characters. At 14:03 with authorization 12345,
            // that is 1403, 12, seven spaces and 12345, 18 characters in all.
            SwTransacaoAposta.Write(ProxNrVidalink());
            SwTransacaoAposta.Write("12");
            // The length check above and the padding both use the trimmed value, so surrounding
            // spaces do not count toward the 12 characters.
            SwTransacaoAposta.Write(new string(' ', 12 - sAutorizacao.Trim().Length) + sAutorizacao.Trim());
            SwTransacaoAposta.Close();
            FsTransacaoAposta.Close();

            // VidalinkEnvio either returns true or throws, so after it the reply is in the local
            // Resposta folder.
            if (!VidalinkEnvio(sNomeArquivo))
                return RetornoConsulta;

            StreamReader SwRespostaTransacaoAposta = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
            while ((sLinha = SwRespostaTransacaoAposta.ReadLine()) != null)
            {
                if (iCampo == 0)
                {
                    // Header positions are status 6-7, Mensagem 8-47, NSU 48-59, CNPJConvenio
                    // 60-73, PlanoConvenio 74-81, CodigoConveniado 82-111, NomeConvenio 112-151
                    // and TipoAutorizacao 152. A header shorter than 153 characters makes
                    // Substring throw.
                    RetornoConsulta.Status = sLinha.Substring(6, 2).Trim().ToUpper();
                    RetornoConsulta.Mensagem = sLinha.Substring(8, 40).Trim();
                    RetornoConsulta.NSU = sLinha.Substring(48, 12).Trim();
                    // Replaces the Vidalink object created by the RET_Capturar constructor with a
                    // fresh one before filling it.
                    RetornoConsulta.Vidalink = new RET_Capturar_Vidalink();
                    RetornoConsulta.Vidalink.CNPJConvenio = sLinha.Substring(60, 14).Trim();
                    RetornoConsulta.Vidalink.PlanoConvenio = sLinha.Substring(74, 8).Trim();
                    RetornoConsulta.Vidalink.CodigoConveniado = sLinha.Substring(82, 30).Trim();
                    RetornoConsulta.Vidalink.NomeConvenio = sLinha.Substring(112, 40).Trim();
                    RetornoConsulta.Vidalink.TipoAutorizacao = Funcoes.ToInt32(sLinha.Substring(152, 1));
                }
                else
                {
                    RET_ProdutosPBM oProduto = new RET_ProdutosPBM();
                    oProduto.Receita = new ProdutosPBM_Receita();
                    // Product positions are EAN 0-12 and quantity 13-14, then six seven-digit cent
                    // values from column 15 to 56, each divided by 100, so 0001990 gives 19.90.
                    // Fields the reply does not carry are set to 0 or empty.
                    oProduto.EAN = sLinha.Substring(0, 13).Trim();
                    oProduto.Quantidade = Funcoes.ToInt32(sLinha.Substring(13, 2));
                    oProduto.ValorPMC = Funcoes.ToDouble(sLinha.Substring(15, 7)) / 100;
                    oProduto.ValorCupom = Funcoes.ToDouble(sLinha.Substring(22, 7)) / 100;
                    oProduto.ValorCliente = Funcoes.ToDouble(sLinha.Substring(29, 7)) / 100;
                    oProduto.ValorAReceber = Funcoes.ToDouble(sLinha.Substring(36, 7)) / 100;
                    oProduto.ValorSubsidio = Funcoes.ToDouble(sLinha.Substring(43, 7)) / 100;
                    oProduto.ValorRepasse = Funcoes.ToDouble(sLinha.Substring(50, 7)) / 100;
                    oProduto.ValorAquisicao = 0;
                    oProduto.MenorPreco = 0;
                    oProduto.Motivo = string.Empty;
                    oProduto.Categoria = 0;
                    RetornoConsulta.ProdutosPBM.Add(oProduto);
                }
                iCampo++;
            }
            SwRespostaTransacaoAposta.Close();
            return RetornoConsulta;
        }

        /// <summary>
        /// Four-digit sequence from the current hour and minute, so 09:05 gives 0905; requests in
        /// the same minute share it.
        /// </summary>
        private string ProxNrVidalink()
        {

            return Funcoes.Formatar(Funcoes.ToInt32(Funcoes.FormatarData(DateTime.Now, "HHmm")), "0000");
        }

        /// <summary>
        /// Sends a sale for an authorization with its products and returns status, message, NSU and
        /// receipt. PDV and coupon must be non-zero, and the trimmed authorization must be 1 to 12
        /// characters.
        /// </summary>
        public RET_Finalizar Finalizar(ENV_Finalizar oFinalizar, RET_Capturar oPreAutorizacao = null)
        {
            RET_Finalizar RetornoFinalizar = new RET_Finalizar();
            string sNomeArquivo = string.Empty;
            string sLinhaArquivo = string.Empty;
            int iCampo = 0;

            if (oFinalizar.NumeroPDV == 0) throw new Exception("Numero do PDV não informado para a finalização da venda na Vidalink.");
            if (oFinalizar.NumeroCupom == 0) throw new Exception("Numero do cupom não informado para a finalização da venda na Vidalink.");
            if (oFinalizar.Autorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização Vidalink não informado.");
            if (oFinalizar.Autorizacao.Trim().Length > 12) throw new Exception("Numero da autorização Vidalink não pode ser maior que 12 digitos.");

            sNomeArquivo = Funcoes.GeraNomeArquivo(sNmArqFinalizar);

            FileStream FsTransacaoAposta = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
            StreamWriter SwTransacaoAposta = new StreamWriter(FsTransacaoAposta, Encoding.Default);

            // The header line is HHmm, operation 13, PDV in four digits, coupon in six digits, and
            // the authorization right-aligned in 12. For example, PDV 1 and coupon 123 give 0001
            // and 000123.
            SwTransacaoAposta.Write(ProxNrVidalink());
            SwTransacaoAposta.Write("13");
            SwTransacaoAposta.Write(Funcoes.Formatar(oFinalizar.NumeroPDV, "0000"));
            SwTransacaoAposta.Write(Funcoes.Formatar(oFinalizar.NumeroCupom, "000000"));
            SwTransacaoAposta.Write(new string(' ', 12 - oFinalizar.Autorizacao.Trim().Length) + oFinalizar.Autorizacao.Trim());
            SwTransacaoAposta.WriteLine();

            foreach (ENV_ProdutosPBM oProdutosPBM in oFinalizar.ProdutosPBM)
            {
                // Each product line is the untrimmed EAN right-aligned in 13 characters, followed
                // by the quantity in two digits. An EAN longer than 13 characters makes the
                // padding count negative and throws.
                SwTransacaoAposta.Write(new string(' ', 13 - oProdutosPBM.EAN.Length) + oProdutosPBM.EAN);
                SwTransacaoAposta.Write(Funcoes.Formatar(oProdutosPBM.Quantidade, "00"));
                SwTransacaoAposta.WriteLine();
            }

            SwTransacaoAposta.Close();
            FsTransacaoAposta.Close();

            if (!VidalinkEnvio(sNomeArquivo))
                return RetornoFinalizar;

            StreamReader SwRespostaTransacaoAposta = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
            while ((sLinhaArquivo = SwRespostaTransacaoAposta.ReadLine()) != null)
            {
                // Only the first two reply lines are used: the header, whose NSU sits at 55-66
                // rather than at 48 as in the consult reply, and one receipt line. Later lines are
                // ignored.
                if (iCampo == 0)
                {
                    RetornoFinalizar.Status = sLinhaArquivo.Substring(6, 2).Trim().ToUpper();
                    RetornoFinalizar.Mensagem = sLinhaArquivo.Substring(8, 40).Trim();
                    RetornoFinalizar.NSU = sLinhaArquivo.Substring(55, 12).Trim();
                }
                else if (iCampo == 1)
                {
                    RetornoFinalizar.Recibo = sLinhaArquivo.Trim();
                }
                iCampo++;
            }
            SwRespostaTransacaoAposta.Close();
            return RetornoFinalizar;
        }

        /// <summary>
        /// Always throws because this service offers no pre-authorization cancellation; the next
        /// two members likewise always throw.
        /// </summary>
        public RET_Cancelar CancelarAutorizacao(string sAutorizacao)
        {
            throw new Exception("Cancelamento de pré autorização não disponivel para a PBM Vidalink.");
        }

        public RET_Cancelar CancelarVenda(ENV_Cancelar oCancelarVenda)
        {
            throw new Exception("Cancelamento de venda não disponivel para a PBM Vidalink.");
        }

        public RET_Projetos Projetos()
        {
            throw new Exception("Projetos não disponiveis para a PBM Vidalink.");
        }

        /// <summary>
        /// Runs the same exchange as the TrnCentre service but keeps file names unchanged on both
        /// sides. It deletes stale replies, copies the request to ENVIO, and polls RESPOSTA every 3
        /// s up to 30 times, about 90 s. A reply it finds is copied to Resposta after a further 2 s
        /// and removed from the server. It returns true or throws.
        /// </summary>
        public bool VidalinkEnvio(string sNomeArquivo)
        {
            string sEnvioLocal = Path.Combine(sDirEnvLocal, sNomeArquivo);
            string sEnvioServ = Path.Combine(sDirEnvServ, sNomeArquivo);

            string sRespostaLocal = Path.Combine(sDirRespLocal, sNomeArquivo);
            string sRespostaServ = Path.Combine(sDirRespServ, sNomeArquivo);

            // Removing an old reply of the same name first keeps the poll from finding it.
            if (File.Exists(sRespostaServ))
                File.Delete(sRespostaServ);

            if (File.Exists(sRespostaLocal))
                File.Delete(sRespostaLocal);

            File.Copy(sEnvioLocal, sEnvioServ, true);

            for (int iTentativas = 0; iTentativas < 30; iTentativas++)
            {
                System.Threading.Thread.Sleep(3000);
                if (File.Exists(sRespostaServ))
                {
                    System.Threading.Thread.Sleep(2000);
                    break;
                }
            }

            if (!File.Exists(sRespostaServ))
                throw new Exception("O arquivo de resposta não foi retornado pela Vidalink.\nVerifique se o programa da Vidalink esta em execução ou tente novamente mais tarde.\nCaminho do arquivo: " + sEnvioServ);

            File.Copy(sRespostaServ, sRespostaLocal, true);
            File.Delete(sRespostaServ);
            return true;
        }
    }
}
