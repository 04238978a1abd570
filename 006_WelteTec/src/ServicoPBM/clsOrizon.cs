using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelteTec.Objetos;
using WelteTec.Basicos;

namespace WelteTec.ServicoPBM
{
    /// <summary>
    /// Orizon through files in the "TTT-III = valor" layout of TrnCentre, with the Orizon project in field 040: the
    /// request goes from the local Envio folder to the server REQ folder and the answer comes back in RESP under the
    /// same name. Operations: 0100 consulta, 0200 venda, 0400 cancela pré-autorização, 0420 cancela venda. The
    /// projects are listed one a line in PROJETOS.txt of the server folder.
    /// </summary>
    public class clsOrizon : iServicoPBM
    {
        private string sDirEnvLocal = string.Empty;
        private string sDirRespLocal = string.Empty;
        private string sDirEnvServ = string.Empty;
        private string sDirRespServ = string.Empty;

        /// <summary>
        /// Local Envio and Resposta are created when missing. The server REQ and RESP folders must
        /// already exist, or construction throws. The clsObjetos paths must be set first.
        /// </summary>
        public clsOrizon()
        {
            sDirEnvLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.Orizon, "Envio"));
            sDirRespLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.Orizon, "Resposta"));
            sDirEnvServ = Path.Combine(clsObjetos.sDirPBMServ, "REQ");
            sDirRespServ = Path.Combine(clsObjetos.sDirPBMServ, "RESP");

            if (!Directory.Exists(sDirEnvLocal)) Directory.CreateDirectory(sDirEnvLocal);
            if (!Directory.Exists(sDirRespLocal)) Directory.CreateDirectory(sDirRespLocal);

            if (!Directory.Exists(sDirEnvServ)) throw new Exception("Diretorio da pasta Orizon\\REQ (Servidor) não encontrado. \\n " + sDirEnvServ);
            if (!Directory.Exists(sDirRespServ)) throw new Exception("Diretorio da pasta Orizon\\RESP (Servidor) não encontrado. \\n " + sDirRespServ);
        }

        public RET_Capturar Consultar(string sAutorizacao, string sNumeroCartao = "", string sProjetoPBM = "")
        {
            RET_Capturar RetornoConsulta = new RET_Capturar();

            // The project (field 040) is required here, unlike Funcional. The card number is
            // optional and is sent even when empty.
            if (sAutorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização Orizon não informada.");
            if (sProjetoPBM.Trim() == string.Empty) throw new Exception("Projeto da PBM Orizon não informado.");

            foreach (string sLinha in Transacao("Consultar_", "0100", "040-000 = " + sProjetoPBM.Trim(), "012-000 = " + sAutorizacao.Trim(), "953-000 = " + sNumeroCartao.Trim()))
            {
                // The value starts at char 10 and the item index is chars 4-6. Lines shorter than
                // 10 chars make Substring throw.
                string sValor = sLinha.Substring(10).Trim();
                int iItem = Funcoes.ToInt32(sLinha.Substring(4, 3));
                switch (sLinha.Substring(0, 3))
                {
                    // A zero code such as "00" becomes "OK", and any other code is kept as text.
                    case "009": RetornoConsulta.Status = Funcoes.ToInt32(sValor) == 0 ? "OK" : sValor; break;
                    case "012": RetornoConsulta.NSU = sValor; break;
                    case "030": RetornoConsulta.Mensagem = sValor; break;
                    case "901":
                        // The count comes before the item lines, which fill the products by index.
                        for (int i = 0; i < Funcoes.ToInt32(sValor); i++) RetornoConsulta.ProdutosPBM.Add(new RET_ProdutosPBM());
                        break;
                    // Item indexes must be below the 901 count, or ProdutosPBM[iItem] throws.
                    // Unlike Funcional, the count itself is not stored.
                    case "902": RetornoConsulta.ProdutosPBM[iItem].EAN = sValor; break;
                    case "903": RetornoConsulta.ProdutosPBM[iItem].Descricao = sValor; break;
                    case "905": RetornoConsulta.ProdutosPBM[iItem].Quantidade = Funcoes.ToInt32(sValor); break;
                    // Cents in the answer: "0001990" gives 19.9.
                    case "910": RetornoConsulta.ProdutosPBM[iItem].ValorPMC = Funcoes.ToDouble(sValor) / 100; break;
                    case "911": RetornoConsulta.ProdutosPBM[iItem].ValorCupom = Funcoes.ToDouble(sValor) / 100; break;
                    case "912": RetornoConsulta.ProdutosPBM[iItem].ValorCliente = Funcoes.ToDouble(sValor) / 100; break;
                    // Fields 913 and 914 are read only for Orizon.
                    case "913": RetornoConsulta.ProdutosPBM[iItem].ValorAReceber = Funcoes.ToDouble(sValor) / 100; break;
                    case "914": RetornoConsulta.ProdutosPBM[iItem].ValorSubsidio = Funcoes.ToDouble(sValor) / 100; break;
                    case "919": RetornoConsulta.ProdutosPBM[iItem].Motivo = sValor; break;
                }
            }
            return RetornoConsulta;
        }

        public RET_Finalizar Finalizar(ENV_Finalizar oFinalizar, RET_Capturar oPreAutorizacao = null)
        {
            RET_Finalizar RetornoFinalizar = new RET_Finalizar();
            List<string> aCampos = new List<string>();

            // PDV, coupon, authorisation and project are required. No card number is sent to
            // Orizon.
            if (oFinalizar.NumeroPDV == 0) throw new Exception("Numero do PDV não informado para a finalização da venda na Orizon.");
            if (oFinalizar.NumeroCupom == 0) throw new Exception("Numero do cupom não informado para a finalização da venda na Orizon.");
            if (oFinalizar.Autorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização Orizon não informada.");
            if (oFinalizar.Projeto.Trim() == string.Empty) throw new Exception("Projeto da PBM Orizon não informado.");

            aCampos.Add("040-000 = " + oFinalizar.Projeto.Trim());
            aCampos.Add("012-000 = " + oFinalizar.Autorizacao.Trim());
            // PDV 1 is sent as "001", and item indexes start at "000".
            aCampos.Add("941-000 = " + Funcoes.Formatar(oFinalizar.NumeroPDV, "000"));
            aCampos.Add("002-000 = " + oFinalizar.NumeroCupom.ToString());
            aCampos.Add("901-000 = " + Funcoes.Formatar(oFinalizar.ProdutosPBM.Count, "00"));
            for (int i = 0; i < oFinalizar.ProdutosPBM.Count; i++)
            {
                string sItem = Funcoes.Formatar(i, "000") + " = ";
                aCampos.Add("902-" + sItem + oFinalizar.ProdutosPBM[i].EAN.Trim());
                aCampos.Add("905-" + sItem + Funcoes.Formatar(oFinalizar.ProdutosPBM[i].Quantidade, "000"));
                // Values go in cents with seven digits: 12.50 becomes "0001250".
                aCampos.Add("910-" + sItem + Funcoes.Formatar(oFinalizar.ProdutosPBM[i].ValorCupom * 100, "0000000"));
                aCampos.Add("911-" + sItem + Funcoes.Formatar(oFinalizar.ProdutosPBM[i].ValorLiquido * 100, "0000000"));
            }

            foreach (string sLinha in Transacao("Venda_", "0200", aCampos.ToArray()))
            {
                string sValor = sLinha.Substring(10).Trim();
                switch (sLinha.Substring(0, 3))
                {
                    // Field 001 gives the transaction number. The authoriser NSU, date and time
                    // are not read for Orizon.
                    case "001": RetornoFinalizar.NumeroTransacao = Funcoes.ToInt32(sValor); break;
                    case "009": RetornoFinalizar.Status = Funcoes.ToInt32(sValor) == 0 ? "OK" : sValor; break;
                    case "012": RetornoFinalizar.NSU = sValor; break;
                    case "030": RetornoFinalizar.Mensagem = sValor; break;
                    // Each receipt line keeps its spacing and ends with "@", which the caller
                    // splits into lines.
                    case "029": RetornoFinalizar.Recibo += sLinha.Substring(10) + "@"; break;
                }
            }
            return RetornoFinalizar;
        }

        public RET_Cancelar CancelarAutorizacao(string sAutorizacao)
        {
            if (sAutorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização não informada para o cancelamento na Orizon.");

            // Operation 0400 carries only the authorisation number.
            return LeCancelamento(Transacao("CancelarPre_", "0400", "012-000 = " + sAutorizacao.Trim()));
        }

        public RET_Cancelar CancelarVenda(ENV_Cancelar oCancelarVenda)
        {
            // Cancelling a sale needs the NSU, PDV and coupon. No card, amount or date is sent.
            if (oCancelarVenda.NSU.Trim() == string.Empty) throw new Exception("NSU não informado para o cancelamento da venda Orizon.");
            if (oCancelarVenda.NumeroPDV == 0) throw new Exception("Numero do PDV não informado para o cancelamento da venda Orizon.");
            if (oCancelarVenda.NumeroCupom == 0) throw new Exception("Numero do cupom não informado para o cancelamento da venda Orizon.");

            return LeCancelamento(Transacao("CancelarVenda_", "0420", "012-000 = " + oCancelarVenda.NSU.Trim(),
                "941-000 = " + Funcoes.Formatar(oCancelarVenda.NumeroPDV, "000"),
                "002-000 = " + oCancelarVenda.NumeroCupom.ToString()));
        }

        public RET_Projetos Projetos()
        {
            RET_Projetos oProjetos = new RET_Projetos();
            List<string> aProjetos = new List<string>();
            // PROJETOS.txt sits in the server folder itself, not in REQ. Blank lines are skipped,
            // names are trimmed, and an empty file gives Status "OK" with no projects.
            string sNomeArquivo = Path.Combine(clsObjetos.sDirPBMServ, "PROJETOS.txt");

            if (!File.Exists(sNomeArquivo)) throw new Exception("Arquivo dos projetos PROJETOS.txt não encontrado na pasta da Orizon");

            foreach (string sLinha in File.ReadAllLines(sNomeArquivo, Encoding.Default))
                if (sLinha.Trim() != string.Empty) aProjetos.Add(sLinha.Trim());

            oProjetos.Status = "OK";
            oProjetos.Mensagem = string.Empty;
            oProjetos.Projetos = aProjetos.ToArray();
            return oProjetos;
        }

        private RET_Cancelar LeCancelamento(string[] aResposta)
        {
            RET_Cancelar RetornoCancelar = new RET_Cancelar();
            foreach (string sLinha in aResposta)
            {
                string sValor = sLinha.Substring(10).Trim();
                switch (sLinha.Substring(0, 3))
                {
                    case "001": RetornoCancelar.NumeroTransacao = Funcoes.ToInt32(sValor); break;
                    case "009": RetornoCancelar.Status = Funcoes.ToInt32(sValor) == 0 ? "OK" : sValor; break;
                    case "012": RetornoCancelar.NSU = sValor; break;
                    case "030": RetornoCancelar.Mensagem = sValor; break;
                }
            }
            return RetornoCancelar;
        }

        /// <summary>
        /// Writes the request (operation, sequence, date and time, then the given fields), hands it to the Orizon client
        /// and returns the answer lines. Waits up to about 90 seconds, then throws.
        /// </summary>
        private string[] Transacao(string sPrefixo, string sOperacao, params string[] aCampos)
        {
            string sNomeArquivo = Funcoes.GeraNomeArquivo(sPrefixo);
            List<string> aLinhas = new List<string>();
            // Unlike Funcional, the header carries no CNPJ or store name.
            aLinhas.Add("000-000 = " + sOperacao);
            // Field 001 is the time as HHmmss, so requests in the same second share it. The date
            // below has no year.
            aLinhas.Add("001-000 = " + Funcoes.FormatarData(DateTime.Now, "HHmmss"));
            aLinhas.Add("022-000 = " + Funcoes.FormatarData(DateTime.Now, "MMdd"));
            aLinhas.Add("023-000 = " + Funcoes.FormatarData(DateTime.Now, "HHmmss"));
            aLinhas.AddRange(aCampos);
            // Encoding.Default is the ANSI code page on .NET Framework and UTF-8 on .NET Core. The
            // answer is read with the same encoding.
            File.WriteAllLines(Path.Combine(sDirEnvLocal, sNomeArquivo), aLinhas.ToArray(), Encoding.Default);

            string sRespostaServ = Path.Combine(sDirRespServ, sNomeArquivo);
            string sRespostaLocal = Path.Combine(sDirRespLocal, sNomeArquivo);
            // An old answer under this name is removed first, so it cannot be taken as this reply.
            if (File.Exists(sRespostaServ)) File.Delete(sRespostaServ);
            if (File.Exists(sRespostaLocal)) File.Delete(sRespostaLocal);

            File.Copy(Path.Combine(sDirEnvLocal, sNomeArquivo), Path.Combine(sDirEnvServ, sNomeArquivo), true);

            // This polls every 3 s for at most 30 tries (90 s). After the answer appears, it waits
            // 2 s more so the client can finish writing.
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
                throw new Exception("O arquivo de resposta não foi retornado pela Orizon.\nVerifique se o programa da Orizon esta em execução ou tente novamente mais tarde.\nCaminho do arquivo: " + Path.Combine(sDirEnvServ, sNomeArquivo));

            // The answer is copied locally and the server copy is removed, so the next check under
            // this name starts clean.
            File.Copy(sRespostaServ, sRespostaLocal, true);
            File.Delete(sRespostaServ);
            return File.ReadAllLines(sRespostaLocal, Encoding.Default);
        }
    }
}
