/*
 * Talks to the TrnCentre PBM through files. Each operation writes a request of lines "code-index =
 * value" into a local Envio folder, copies it to the server REQ folder and polls RESP until a
 * reply with the same name appears. TrnCentreEnvio runs that exchange and copies the reply into
 * the local Resposta folder, where Consultar, Finalizar and Cancelamento read it line by line into
 * their result objects. File names come from ProxNrTrnCentre, so the request, the server copies
 * and the reply of one operation share a clock-based name. Finalizar sends ConfirmaAutorizacao
 * itself after reading its own reply.
 */
using System;
using System.Windows;
using System.IO;
using System.Text;
using System.Data.OleDb;
using WelteTec.Objetos;
using WelteTec.Basicos;

namespace WelteTec.ServicoPBM
{
    public class clsTrnCentre : iServicoPBM
    {
        /// <summary>
        /// Local request folder; the four folder fields are set once in the constructor and shared
        /// by every operation.
        /// </summary>
        private string sDirEnvLocal = string.Empty;
        private string sDirRespLocal = string.Empty;
        private string sDirEnvServ = string.Empty;
        private string sDirRespServ = string.Empty;

        public clsTrnCentre()
        {
            // Local folders sit under sDirPBMLocal\TrnCentre, while the server folders REQ and
            // RESP sit directly under sDirPBMServ.
            sDirEnvLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.TrnCentre, "Envio"));
            sDirRespLocal = Path.Combine(clsObjetos.sDirPBMLocal, Path.Combine(clsPaths.TrnCentre, "Resposta"));
            sDirEnvServ = Path.Combine(clsObjetos.sDirPBMServ, "REQ");
            sDirRespServ = Path.Combine(clsObjetos.sDirPBMServ, "RESP");

            // Only local folders are created, parent first. The server folders must already exist,
            // or the checks below throw and the object cannot be constructed.
            if (!Directory.Exists(clsObjetos.sDirPBMLocal)) Directory.CreateDirectory(clsObjetos.sDirPBMLocal);
            if (!Directory.Exists(Path.Combine(clsObjetos.sDirPBMLocal, clsPaths.TrnCentre))) Directory.CreateDirectory(Path.Combine(clsObjetos.sDirPBMLocal, clsPaths.TrnCentre));

            if (!Directory.Exists(sDirEnvLocal)) Directory.CreateDirectory(sDirEnvLocal);
            if (!Directory.Exists(sDirRespLocal)) Directory.CreateDirectory(sDirRespLocal);

            if (!Directory.Exists(sDirEnvLocal)) throw new Exception("Diretorio da pasta TrnCentre\\Envio (Local) não encontrado. \\n " + sDirEnvLocal);
            if (!Directory.Exists(sDirEnvServ)) throw new Exception("Diretorio da pasta TrnCentre\\ENV (Servidor) não encontrado. \\n " + sDirEnvServ);
            if (!Directory.Exists(sDirRespLocal)) throw new Exception("Diretorio da pasta TrnCentre\\Resposta (Local) não encontrado. \\n " + sDirRespLocal);
            if (!Directory.Exists(sDirRespServ)) throw new Exception("Diretorio da pasta TrnCentre\\REC (Servidor) não encontrado. \\n " + sDirRespServ);
        }

        /// <summary>
        /// Sends a consult for an authorization and returns the status and products from the reply.
        /// The card and project parameters default to empty, but each blank argument throws, so all
        /// three must be given.
        /// </summary>
        public RET_Capturar Consultar(string sAutorizacao, string sNumeroCartao = "", string sProjetoPBM = "")
        {
            RET_Capturar RetornoConsulta = new RET_Capturar();
            string sNomeArquivo = string.Empty;
            string sLinha = string.Empty;
            int iCampo = 0;

            if (sAutorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização TrnCentre não informada.");
            if (sNumeroCartao.Trim() == string.Empty) throw new Exception("Numero do cartão TrnCentre não informado.");
            if (sProjetoPBM.Trim() == string.Empty) throw new Exception("Operadora da PBM TrnCentre não informada.");

            // The request and its reply both use this name; the server copies differ only by
            // extension.
            sNomeArquivo = ProxNrTrnCentre() + ".txt";

            FileStream FsTransacaoAposta = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
            StreamWriter SwTransacaoAposta = new StreamWriter(FsTransacaoAposta, Encoding.Default);

            // Every line is "ccc-iii = value": a three-digit field code, a three-digit index, and
            // the value starting at column 10. The header is 0100 with processing code 800500, the
            // pre-authorization code that CancelarAutorizacao also uses.
            SwTransacaoAposta.WriteLine("000-000 = 0100");
            SwTransacaoAposta.WriteLine("011-000 = 800500");
            // Field 001 carries the current time as HHmmss, converted to an integer and formatted
            // to six digits. Fields 023 and 022 carry the time again and the date as MMdd.
            SwTransacaoAposta.WriteLine("001-000 = " + Funcoes.Formatar(Funcoes.ToInt32(Funcoes.FormatarData(DateTime.Now, "HHmmss")), "000000"));
            SwTransacaoAposta.WriteLine("040-000 = " + sProjetoPBM.Trim());
            SwTransacaoAposta.WriteLine("012-000 = " + sAutorizacao.Trim());
            SwTransacaoAposta.WriteLine("940-000 = 003");
            SwTransacaoAposta.WriteLine("942-000 = " + clsObjetos.sCNPJEmpresa);
            SwTransacaoAposta.WriteLine("023-000 = " + Funcoes.FormatarData(DateTime.Now, "HHmmss"));
            SwTransacaoAposta.WriteLine("022-000 = " + Funcoes.FormatarData(DateTime.Now, "MMdd"));
            SwTransacaoAposta.WriteLine("953-000 = " + sNumeroCartao);
            // The writer is closed before the send so that the file is complete when
            // TrnCentreEnvio copies it.
            SwTransacaoAposta.Close();
            FsTransacaoAposta.Close();

            // TrnCentreEnvio either returns true or throws, so once it returns the reply is in the
            // local Resposta folder under the same name.
            if (!TrnCentreEnvio(sNomeArquivo))
                return RetornoConsulta;

            StreamReader SwRespostaTransacaoAposta = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
            while ((sLinha = SwRespostaTransacaoAposta.ReadLine()) != null)
            {
                // A 901 line gives the product count. That many empty products, each with a
                // Receita, are appended so that later 902 to 919 lines can be stored by index. The
                // 901 line must come before those lines, or indexing the list fails.
                if (sLinha.Substring(0, 3) == "901")
                {
                    for (int iNRegistros = 0; iNRegistros < Funcoes.ToInt32(sLinha.Substring(10)); iNRegistros++)
                    {
                        RET_ProdutosPBM oProduto = new RET_ProdutosPBM();
                        oProduto.Receita = new ProdutosPBM_Receita();
                        RetornoConsulta.ProdutosPBM.Add(oProduto);
                    }
                }

                // The three digits after the dash are the product index. For example, "910-001 =
                // 0001990" stores 19.90 as the ValorPMC of the second product. The index is parsed
                // for every line but is only used by the product codes.
                iCampo = Funcoes.ToInt32(sLinha.Substring(4, 3));
                switch (sLinha.Substring(0, 3))
                {
                    case "009":
                        // Values of 009 up to 9 are reported as "OK"; any other value is kept as
                        // text, so 00 gives OK and 51 gives "51".
                        RetornoConsulta.Status = Funcoes.ToInt32(sLinha.Substring(10)) <= 9 ? "OK" : sLinha.Substring(10).Trim();
                        break;
                    case "012":
                        // The consult reply's NSU comes from field 012, whereas Finalizar and
                        // Cancelamento read 013.
                        RetornoConsulta.NSU = sLinha.Substring(10).Trim();
                        break;
                    case "030":
                        RetornoConsulta.Mensagem = sLinha.Substring(10).Trim();
                        break;
                    case "900":
                        break;
                    case "902":
                        RetornoConsulta.ProdutosPBM[iCampo].EAN = sLinha.Substring(10).Trim();
                        break;
                    case "905":
                        RetornoConsulta.ProdutosPBM[iCampo].Quantidade = Funcoes.ToInt32(sLinha.Substring(10));
                        break;
                    case "910":
                        // Money fields arrive in cents and become currency by dividing by 100.
                        RetornoConsulta.ProdutosPBM[iCampo].ValorPMC = Funcoes.ToDouble(sLinha.Substring(10)) / 100;
                        break;
                    case "911":
                        RetornoConsulta.ProdutosPBM[iCampo].ValorCupom = Funcoes.ToDouble(sLinha.Substring(10)) / 100;
                        break;
                    case "912":
                        RetornoConsulta.ProdutosPBM[iCampo].ValorCliente = Funcoes.ToDouble(sLinha.Substring(10)) / 100;
                        break;
                    case "919":
                        RetornoConsulta.ProdutosPBM[iCampo].Motivo = sLinha.Substring(10).Trim();
                        break;
                }
            }
            SwRespostaTransacaoAposta.Close();
            return RetornoConsulta;
        }

        /// <summary>
        /// Sends the sale for an authorization with its products and returns status, NSU, message
        /// and receipt. PDV and coupon must be non-zero, and authorization and card must be
        /// non-blank. After the reply is read, ConfirmaAutorizacao sends a 0202 with the same
        /// project and authorization whatever status the reply carried, and its return value is not
        /// used.
        /// </summary>
        public RET_Finalizar Finalizar(ENV_Finalizar oFinalizar, RET_Capturar oPreAutorizacao = null)
        {
            RET_Finalizar RetornoFinalizar = new RET_Finalizar();
            string sNomeArquivo = string.Empty;
            string sLinhaArquivo = string.Empty;
            int iCampo = 0;

            if (oFinalizar.NumeroPDV == 0) throw new Exception("Numero do PDV não informado para a finalização da venda na TrnCentre.");
            if (oFinalizar.NumeroCupom == 0) throw new Exception("Numero do cupom não informado para a finalização da venda na TrnCentre.");
            if (oFinalizar.Autorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização TrnCentre não informada.");
            if (oFinalizar.NumeroCartao.Trim() == string.Empty) throw new Exception("Numero do cartão não informado para a finalização da venda na TrnCentre.");

            sNomeArquivo = ProxNrTrnCentre() + ".txt";

            FileStream FsTransacaoAposta = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
            StreamWriter SwTransacaoAposta = new StreamWriter(FsTransacaoAposta, Encoding.Default);

            // The header is 0200 with processing code 800300, the sale code also used by
            // CancelarVenda and ConfirmaAutorizacao.
            SwTransacaoAposta.WriteLine("000-000 = 0200");
            SwTransacaoAposta.WriteLine("011-000 = 800300");
            SwTransacaoAposta.WriteLine("001-000 = " + Funcoes.Formatar(Funcoes.ToInt32(Funcoes.FormatarData(DateTime.Now, "HHmmss")), "000000"));
            SwTransacaoAposta.WriteLine("040-000 = " + oFinalizar.Projeto.Trim());
            SwTransacaoAposta.WriteLine("012-000 = " + oFinalizar.Autorizacao.Trim());
            SwTransacaoAposta.WriteLine("940-000 = 003");
            SwTransacaoAposta.WriteLine("942-000 = " + clsObjetos.sCNPJEmpresa);
            // Field 941 is the PDV number in three digits and 002 is the coupon number. Field 901
            // gives the product count with the pattern 00.
            SwTransacaoAposta.WriteLine("941-000 = " + Funcoes.Formatar(oFinalizar.NumeroPDV, "000"));
            SwTransacaoAposta.WriteLine("023-000 = " + Funcoes.FormatarData(DateTime.Now, "HHmmss"));
            SwTransacaoAposta.WriteLine("022-000 = " + Funcoes.FormatarData(DateTime.Now, "MMdd"));
            SwTransacaoAposta.WriteLine("953-000 = " + oFinalizar.NumeroCartao);
            SwTransacaoAposta.WriteLine("002-000 = " + oFinalizar.NumeroCupom.ToString());
            SwTransacaoAposta.WriteLine("900-000 = 0");
            SwTransacaoAposta.WriteLine("901-000 = " + Funcoes.Formatar(oFinalizar.ProdutosPBM.Count, "00"));

            // Products are numbered from 000 in list order, and each gets five lines sharing that
            // index.
            iCampo = 0;
            foreach (ENV_ProdutosPBM oProdutosPBM in oFinalizar.ProdutosPBM)
            {
                // The EAN goes through ToLong and back to text, so it is written as a number
                // without leading zeros.
                SwTransacaoAposta.WriteLine("902-" + Funcoes.Formatar(iCampo, "000") + " = " + Funcoes.ToLong(oProdutosPBM.EAN).ToString());
                SwTransacaoAposta.WriteLine("906-" + Funcoes.Formatar(iCampo, "000") + " = U");
                SwTransacaoAposta.WriteLine("905-" + Funcoes.Formatar(iCampo, "000") + " = " + Funcoes.Formatar(oProdutosPBM.Quantidade, "000"));
                // Values are sent in cents with seven digits: 19.90 becomes 1990 and is written as
                // 0001990. Here 910 carries ValorCupom and 911 carries ValorLiquido.
                SwTransacaoAposta.WriteLine("910-" + Funcoes.Formatar(iCampo, "000") + " = " + Funcoes.Formatar(oProdutosPBM.ValorCupom * 100, "0000000"));
                SwTransacaoAposta.WriteLine("911-" + Funcoes.Formatar(iCampo, "000") + " = " + Funcoes.Formatar(oProdutosPBM.ValorLiquido * 100, "0000000"));
                iCampo++;
            }

            SwTransacaoAposta.Close();
            FsTransacaoAposta.Close();

            if (!TrnCentreEnvio(sNomeArquivo))
                return RetornoFinalizar;

            StreamReader SwRespostaTransacaoAposta = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
            while ((sLinhaArquivo = SwRespostaTransacaoAposta.ReadLine()) != null)
            {
                switch (sLinhaArquivo.Substring(0, 3))
                {
                    case "009":
                        RetornoFinalizar.Status = Funcoes.ToInt32(sLinhaArquivo.Substring(10)) <= 9 ? "OK" : sLinhaArquivo.Substring(10).Trim();
                        break;
                    case "013":
                        RetornoFinalizar.NSU = sLinhaArquivo.Substring(10).Trim();
                        break;
                    case "030":
                        RetornoFinalizar.Mensagem = sLinhaArquivo.Substring(10).Trim();
                        break;
                    case "029":
                        // Each 029 line is one receipt line and is appended with @ after it, so
                        // lines A and B give A@B@.
                        RetornoFinalizar.Recibo += sLinhaArquivo.Substring(10) + "@";
                        break;
                }


            }
            ConfirmaAutorizacao(oFinalizar.Projeto.Trim(), oFinalizar.Autorizacao.Trim());
            SwRespostaTransacaoAposta.Close();
            return RetornoFinalizar;
        }

        /// <summary>
        /// Sends a 0202 confirmation for a project and authorization, with no card, PDV or product
        /// fields. It returns true once a reply file has arrived without reading it; if none
        /// arrives, TrnCentreEnvio throws instead of returning false.
        /// </summary>
        public bool ConfirmaAutorizacao(string sProjetoPBM, string sAutorizacao)
        {
            string sNomeArquivo = string.Empty;
            string sLinhaArquivo = string.Empty;

            sNomeArquivo = ProxNrTrnCentre() + ".txt";

            FileStream FsTransacaoAposta = new FileStream(Path.Combine(sDirEnvLocal, sNomeArquivo), FileMode.Create);
            StreamWriter SwTransacaoAposta = new StreamWriter(FsTransacaoAposta, Encoding.Default);

            SwTransacaoAposta.WriteLine("000-000 = 0202");
            SwTransacaoAposta.WriteLine("011-000 = 800300");
            SwTransacaoAposta.WriteLine("001-000 = " + Funcoes.Formatar(Funcoes.ToInt32(Funcoes.FormatarData(DateTime.Now, "HHmmss")), "000000"));
            SwTransacaoAposta.WriteLine("040-000 = " + sProjetoPBM);
            SwTransacaoAposta.WriteLine("012-000 = " + sAutorizacao);
            SwTransacaoAposta.WriteLine("940-000 = 003");
            SwTransacaoAposta.WriteLine("942-000 = " + clsObjetos.sCNPJEmpresa);
            SwTransacaoAposta.WriteLine("023-000 = " + Funcoes.FormatarData(DateTime.Now, "HHmmss"));
            SwTransacaoAposta.WriteLine("022-000 = " + Funcoes.FormatarData(DateTime.Now, "MMdd"));

            SwTransacaoAposta.Close();
            FsTransacaoAposta.Close();

            if (!TrnCentreEnvio(sNomeArquivo))
                return false;

            return true;
        }

        /// <summary>
        /// Cancels a pre-authorization identified by its authorization in field 012. A blank
        /// authorization throws before any file is written.
        /// </summary>
        public RET_Cancelar CancelarAutorizacao(string sAutorizacao)
        {
            if (sAutorizacao.Trim() == string.Empty) throw new Exception("Numero da autorização não informada para o cancelamento na TrnCentre.");

            return Cancelamento("800500", "012-000 = " + sAutorizacao.Trim());
        }

        /// <summary>
        /// Cancels a sale by its NSU, PDV, coupon, operation value in seven-digit cents, and card
        /// number. Only NSU, PDV and coupon are checked, so the card number is sent as given.
        /// </summary>
        public RET_Cancelar CancelarVenda(ENV_Cancelar oCancelarVenda)
        {
            if (oCancelarVenda.NSU.Trim() == string.Empty) throw new Exception("NSU não informado para o cancelamento da venda TrnCentre.");
            if (oCancelarVenda.NumeroPDV == 0) throw new Exception("Numero do PDV não informado para o cancelamento da venda TrnCentre.");
            if (oCancelarVenda.NumeroCupom == 0) throw new Exception("Numero do cupom não informado para o cancelamento da venda TrnCentre.");

            // The sale NSU is the 013 field returned by Finalizar.
            return Cancelamento("800300", "013-000 = " + oCancelarVenda.NSU.Trim(),
                "941-000 = " + Funcoes.Formatar(oCancelarVenda.NumeroPDV, "000"),
                "002-000 = " + oCancelarVenda.NumeroCupom.ToString(),
                "003-000 = " + Funcoes.Formatar(oCancelarVenda.ValorOperacao * 100, "0000000"),
                "953-000 = " + oCancelarVenda.NumeroCartao);
        }

        /// <summary>
        /// Cancels (0400) the operation of the given processing code: 800500 pre-authorization, 800300 sale.
        /// </summary>
        private RET_Cancelar Cancelamento(string sProcessamento, params string[] aCampos)
        {
            RET_Cancelar RetornoCancelar = new RET_Cancelar();
            string sNomeArquivo = ProxNrTrnCentre() + ".txt";
            string sLinhaArquivo = string.Empty;

            // This request file is opened through the StreamWriter path constructor; false makes
            // it overwrite an existing file of that name.
            StreamWriter SwTransacaoAposta = new StreamWriter(Path.Combine(sDirEnvLocal, sNomeArquivo), false, Encoding.Default);
            SwTransacaoAposta.WriteLine("000-000 = 0400");
            SwTransacaoAposta.WriteLine("011-000 = " + sProcessamento);
            SwTransacaoAposta.WriteLine("001-000 = " + Funcoes.Formatar(Funcoes.ToInt32(Funcoes.FormatarData(DateTime.Now, "HHmmss")), "000000"));
            // The caller's fields go between field 001 and the fixed 940, 942, 023 and 022 lines,
            // in the order given.
            foreach (string sCampo in aCampos)
                SwTransacaoAposta.WriteLine(sCampo);
            SwTransacaoAposta.WriteLine("940-000 = 003");
            SwTransacaoAposta.WriteLine("942-000 = " + clsObjetos.sCNPJEmpresa);
            SwTransacaoAposta.WriteLine("023-000 = " + Funcoes.FormatarData(DateTime.Now, "HHmmss"));
            SwTransacaoAposta.WriteLine("022-000 = " + Funcoes.FormatarData(DateTime.Now, "MMdd"));
            SwTransacaoAposta.Close();

            if (!TrnCentreEnvio(sNomeArquivo))
                return RetornoCancelar;

            StreamReader SrResposta = new StreamReader(Path.Combine(sDirRespLocal, sNomeArquivo));
            while ((sLinhaArquivo = SrResposta.ReadLine()) != null)
            {
                switch (sLinhaArquivo.Substring(0, 3))
                {
                    // The reply's 001 field is parsed back as NumeroTransacao.
                    case "001":
                        RetornoCancelar.NumeroTransacao = Funcoes.ToInt32(sLinhaArquivo.Substring(10));
                        break;
                    case "009":
                        RetornoCancelar.Status = Funcoes.ToInt32(sLinhaArquivo.Substring(10)) <= 9 ? "OK" : sLinhaArquivo.Substring(10).Trim();
                        break;
                    case "013":
                        RetornoCancelar.NSU = sLinhaArquivo.Substring(10).Trim();
                        break;
                    case "030":
                        RetornoCancelar.Mensagem = sLinhaArquivo.Substring(10).Trim();
                        break;
                }
            }
            SrResposta.Close();
            return RetornoCancelar;
        }

        /// <summary>
        /// Lists operator names from TCTB_OPR.txt in the server base folder, not REQ or RESP, with
        /// no request exchange. The first 20 characters of each line, trimmed, become one entry; a
        /// line shorter than 20 characters makes Substring throw.
        /// </summary>
        public RET_Projetos Projetos()
        {
            RET_Projetos oProjetos = new RET_Projetos();
            string sNomeArquivo = string.Empty;
            string sLinhaArquivo = string.Empty;
            int iCampo = 0;

            sNomeArquivo = Path.Combine(clsObjetos.sDirPBMServ, "TCTB_OPR.txt");
            if (!File.Exists(sNomeArquivo)) throw new Exception("Arquivo das operadoras TCTB_OPR.txt não econtrado na pasta da TrnCentre");

            StreamReader SrOperadoras = new StreamReader(sNomeArquivo);

            // Status is set before reading, so a read failure surfaces as an exception rather than
            // as a non-OK status.
            oProjetos.Status = "OK";
            // The array always has 50 slots, and slots after the last line read stay null.
            oProjetos.Projetos = new string[50];

            while ((sLinhaArquivo = SrOperadoras.ReadLine()) != null)
            {
                oProjetos.Projetos[iCampo] = sLinhaArquivo.Substring(0, 20).Trim();
                iCampo++;
            }

            return oProjetos;
        }

        /// <summary>
        /// Builds the exchange file name from the current day and time as ddHHmmss with _001
        /// appended, so day 05 at 14:03:09 gives 05140309_001; callers add .txt. The name depends
        /// only on the clock to the second.
        /// </summary>
        private string ProxNrTrnCentre()
        {
            return Funcoes.Formatar(Funcoes.ToInt32(Funcoes.FormatarData(DateTime.Now, "ddHHmmss")), "00000000") + "_001";
        }

        /// <summary>
        /// Runs one request/reply exchange for a file already written to the local Envio folder.
        /// The server copies use .001 instead of .txt, so 05140309_001.txt is sent as
        /// REQ\05140309_001.001 and its reply is expected as RESP\05140309_001.001. After copying
        /// the reply back as Resposta\05140309_001.txt and deleting the server copy it returns
        /// true; it throws when no reply came.
        /// </summary>
        public bool TrnCentreEnvio(string sNomeArquivo)
        {
            string sEnvioLocal = Path.Combine(sDirEnvLocal, sNomeArquivo);
            string sEnvioServ = Path.Combine(sDirEnvServ, sNomeArquivo.Replace(".txt", ".001"));

            string sRespostaLocal = Path.Combine(sDirRespLocal, sNomeArquivo);
            string sRespostaServ = Path.Combine(sDirRespServ, sNomeArquivo.Replace(".txt", ".001"));

            // Stale replies of the same name are removed first, so the polling below can only see
            // a reply written after this request.
            if (File.Exists(sRespostaServ))
                File.Delete(sRespostaServ);

            if (File.Exists(sRespostaLocal))
                File.Delete(sRespostaLocal);

            // This overwrites any request of the same name still on the server.
            File.Copy(sEnvioLocal, sEnvioServ, true);

            // Checks every 3 s up to 30 times, so it waits about 90 s at most. When the reply
            // appears, it pauses another 2 s before copying it.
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
                throw new Exception("O arquivo de resposta não foi retornado pela TrnCentre.\nVerifique se o programa da TrnCentre esta em execução ou tente novamente mais tarde.\nCaminho do arquivo: " + sEnvioServ);

            // Callers open the local copy; deleting the server copy leaves no reply of this name
            // in RESP.
            File.Copy(sRespostaServ, sRespostaLocal, true);
            File.Delete(sRespostaServ);
            return true;
        }
    }
}
