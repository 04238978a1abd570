/*
 * Collects receipt text in local files and later sends it to the printer. Each receipt kind has
 * its own file, named by appending an extension suffix to clsObjetos.sCampinhoComprovantes.
 * AdicionaComprovante appends pieces to a file and can also store TEF or PBM receipts in the
 * database for the current sale. ImprimeComprovantes reads the file back line by line, prints it
 * between an optional header and a footer, and deletes it once the footer succeeds. The
 * ApagaComprovante overloads discard files without printing. The file path is the only state these
 * calls share, so appends must come before the print call that consumes them.
 */
using System;
using System.IO;
using System.Text;
using PDVNFCe;
using PDVNFCe.ECNFs;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System.Data;

namespace PDVNFCe.Basicos
{
    public class clsComprovantes
    {
        /// <summary>
        /// Adiciona linhas no comprovante para ser impresso posteriormente.
        /// </summary>
        /// <param name="sComprovante">String contendo um pedaço do comprovante</param>
        /// <returns>True se deu certo e Flase se deu errado</returns>
        public static bool AdicionaComprovante( String sComprovante, String ExtComp, bool gravacomprovante = false, Boolean impressaoviaempresa = false, Boolean comprovanterecarga = false, Boolean controlaTransacaoInterna = true)
        {
            FileStream fsFs = null;
            StreamWriter swSw = null;
            String[] retorno_arm = null;
            try
            {
                // Only non-overlapping pairs are replaced. "a\n\nb" becomes "a\n \nb", but
                // "a\n\n\nb" becomes "a\n \n\nb", which still holds one empty line.
                sComprovante = sComprovante.Replace("\n\n", "\n \n");
                retorno_arm = new string[] { sComprovante};

                // Database storage happens only when requested, and only for the TEF and PBM
                // suffixes. Plain ".txt" receipts go to the file alone. The file append below runs
                // whether or not this storage succeeds.
                if (gravacomprovante) {
                    if (ExtComp == "-pbm.txt" || ExtComp == "-tef.txt") {
                        Venda clsVd = new Venda(clsObjetos.CN);

                        PDVNFCe.ClassesBD.PDV_COMPROVANTES_ARMAZENADOS clsCompArm = new ClassesBD.PDV_COMPROVANTES_ARMAZENADOS();
                        clsCompArm.cd_emp = clsObjetos.intCdEmp;
                        clsCompArm.cd_cx = clsObjetos.intNrCaixa;
                        // The sale code comes from the static Venda.lngCdVd, so this must run
                        // while the sale the receipt belongs to is still the current one.
                        clsCompArm.cd_vd = Venda.lngCdVd.ToInt32();
                        clsCompArm.cd_filial = clsObjetos.intCdFilial;
                        clsCompArm.comprovante_arm = retorno_arm;
                        clsCompArm.dt_cad = clsFuncoes.GetData().ToDate();
                        clsCompArm.dt_vd = MovimentoCaixa.sDtMovimento.ToDate();
                        // Receipt type: 1 TEF, 2 PBM.
                        clsCompArm.tp_comp = ExtComp == ExtComprovantes.TEF ? 1 : 2;

                        // A failed insert only shows a message. It neither throws nor changes the
                        // return value.
                        if (!clsVd.AdicionaComprovanteTefPbm(ref clsCompArm, controlaTransacaoInterna))
                        {
                            clsFuncoes.Informacao("Falha ao gravar dados de impressões.\n Verifique conexão com a base de dados.");
                        }
                    }
                }

                // Append mode creates the file when it is missing and otherwise adds to its end.
                // Repeated calls therefore build one receipt, which ImprimeComprovantes later
                // prints and deletes.
                fsFs = new FileStream(clsObjetos.sCampinhoComprovantes + ExtComp, FileMode.Append);
                swSw = new StreamWriter(fsFs, Encoding.Default);
                // A blank or whitespace-only piece is written as "\n" plus the line terminator,
                // which reads back as two empty lines.
                if (sComprovante.Trim().Length == 0)
                {
                    swSw.WriteLine("\n");
                }
                else
                {
                    swSw.WriteLine(sComprovante);
                }

                // The two company-copy lines for a phone top-up are added after the piece itself,
                // and only when both flags are true.
                if (impressaoviaempresa) {
                    if (comprovanterecarga) {
                        swSw.WriteLine("      VIA COMPROVANTE EMPRESA");
                        swSw.WriteLine("    COMPROVANTE RECARGA CELULAR.");
                    }
                }
            }
            catch (IOException)
            {
                // A write failure is reported to the operator and swallowed. The method still
                // returns true, so the result does not confirm that the text reached the file.
                clsFuncoes.Informacao("Falha ao escrever no arquivo de impressões.\n Verifique as permissões de acesso à pasta ou arquivo.");
            }
            catch (Exception x)
            {
                // Any other error is rethrown as Excecao, whose constructor logs the stack trace
                // and the message.
                throw new Excecao(x.StackTrace + "\n" + x.Message);
            }
            finally
            {
                // The writer is closed first so its buffered text is flushed into the stream
                // before the stream itself is closed.
                swSw?.Close();
                fsFs?.Close();
            }
            return true;
        }

        /// <summary>
        /// Elimina o arquivo de comprovantes da máquina.
        /// </summary>
        public static bool ApagaComprovante(bool bTodos = true)
        {
            try
            {
                // All three suffix files are deleted inside one try block, so an IOException on
                // one skips the ones after it.
                if (File.Exists(clsObjetos.sCampinhoComprovantes + ".txt"))
                    File.Delete(clsObjetos.sCampinhoComprovantes + ".txt");

                if (File.Exists(clsObjetos.sCampinhoComprovantes + "-pbm.txt"))
                    File.Delete(clsObjetos.sCampinhoComprovantes + "-pbm.txt");

                if (File.Exists(clsObjetos.sCampinhoComprovantes + "-tef.txt"))
                    File.Delete(clsObjetos.sCampinhoComprovantes + "-tef.txt");
            }
            catch (IOException)
            {
                clsFuncoes.Informacao("Falha ao apagar os arquivos de comprovantes.\n Verifique as permissões de acesso à pasta ou arquivo.");
            }
            catch (Exception x)
            {
                throw new Excecao(x.StackTrace + "\n" + x.Message);
            }
            return true;
        }

        public static bool ApagaComprovante(String ExtComp = ".txt")
        {
            try
            {
                // Deletes only the file for the given suffix, and skips the delete when that file
                // does not exist.
                if (File.Exists(clsObjetos.sCampinhoComprovantes + ExtComp))
                    File.Delete(clsObjetos.sCampinhoComprovantes + ExtComp);
            }
            catch (IOException)
            {
                clsFuncoes.Informacao("Falha ao apagar o arquivo de impressões.\n Verifique as permissões de acesso à pasta ou arquivo.");
            }
            catch (Exception x)
            {
                throw new Excecao(x.StackTrace + "\n" + x.Message);
            }
            return true;
        }

        /// <summary>
        /// Imprime os comprovantes armazenados no arquivo e apaga o arquivo no sistema
        /// </summary>
        public static bool ImprimeComprovantes(String ExtComp, bool bImprimeCabecalho = false, DataRowCollection openCashBackResponse = null)
        {
            // No file means nothing was queued. That counts as success and prints nothing, not
            // even a header or footer.
            if (!File.Exists(clsObjetos.sCampinhoComprovantes + ExtComp))
            {
                return true;
            }
            else
            {
                System.IO.StreamReader oArq = null;
                try
                {
                    oArq = new System.IO.StreamReader(clsObjetos.sCampinhoComprovantes + ExtComp);
                    string sLinha = String.Empty;

                    // An empty file is logged and left in place, and the call counts as success
                    // without printing a header or footer.
                    if (oArq.BaseStream.Length == 0)
                    {
                        oArq.Close();
                        clsFuncoes.LogSistema("Arquivo de impressoes vazio.", false, false);
                        return true;
                    }

                    if (bImprimeCabecalho)
                    {
                        // If the header cannot be opened, the file is kept so its content can be
                        // printed by a later call.
                        if (!clsImpSoftwareBasico.ImprimeCabecalho())
                        {
                            oArq.Close();
                            clsFuncoes.Informacao("Nao foi possivel abrir o cabecalho do cupom.");
                            return false;
                        }
                    }

                    int i = 0;
                    string VarParaComparacao = "";
                    while ((sLinha = oArq.ReadLine()) != null)
                    {

                        // A line reading "<CORTE>" is a marker, not text. It becomes a partial
                        // paper cut with a blank line printed before and after it.
                        if (sLinha.Trim() == "<CORTE>")
                        {

                            // caso estiver rodando a SCOPE ira ignorar caso a linha atual seja corte e se a linha
                            // anterior for tambem CORTE
                            if (clsObjetos.iTEF != null && clsObjetos.iTEF.TipoTEF == enumGerenciadorTEF.Scope) {
                                // With the Scope TEF manager, a marker is skipped when it is the
                                // first line or comes right after another marker. For the lines
                                // "A", "<CORTE>", "<CORTE>", "B", Scope gives one cut and any
                                // other manager gives two.
                                if (i > 0 && VarParaComparacao != "<CORTE>") {
                                    clsObjetos.iECNF.ImprimeTexto(" ", enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0);
                                    clsObjetos.iECNF.AcionaCortePapel(enumImpTpCortePapel.TpCorteParcial);
                                    clsObjetos.iECNF.ImprimeTexto(" ", enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0);
                                }
                            } else {
                                clsObjetos.iECNF.ImprimeTexto(" ", enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0);
                                clsObjetos.iECNF.AcionaCortePapel(enumImpTpCortePapel.TpCorteParcial);
                                clsObjetos.iECNF.ImprimeTexto(" ", enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0);
                            }

                        }
                        else
                        {
                            clsObjetos.iECNF.ImprimeTexto(sLinha, enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0);
                        }

                        // Stores the trimmed line so the next iteration can tell whether it
                        // directly follows a marker.
                        VarParaComparacao = sLinha.Trim();
                        i++;
                    }

                    if (openCashBackResponse != null)
                    {
                        // Only the first row of the cashback response is read, and its
                        // CASHBACK_ACUMULADO value is inserted as it is, without formatting.
                        string informacaoCashback = $"\n\nNesta compra você acumulou R$ {openCashBackResponse[0]["CASHBACK_ACUMULADO"]} de Cashback.";

                        clsObjetos.iECNF.ImprimeTexto(informacaoCashback);
                    }

                    // The footer closes the coupon. If it fails, the file is kept and false is
                    // returned.
                    if (!clsImpSoftwareBasico.ImprimeRodape(true, false))
                    {
                        oArq.Close();
                        clsFuncoes.Informacao("Nao foi fechar o cupom.");
                        return false;
                    }

                    oArq.Close();

                    // The file is deleted only after a successful footer, so every early exit
                    // above leaves it in place for another attempt.
                    File.Delete(clsObjetos.sCampinhoComprovantes + ExtComp);
                }
                catch (FileNotFoundException)
                {
                    // Covers the file disappearing between the existence check and the open. It is
                    // only logged, and the method returns true.
                    clsFuncoes.LogSistema("Arquivo de impressoes nao localizado para impressao.", false, false);
                }
                catch (IOException)
                {
                    clsFuncoes.Informacao("Falha ao escrever no arquivo de impressões.\n Verifique as permissões de acesso à pasta ou arquivo.");
                }
                catch (Exception x)
                {
                    throw new Excecao(x.StackTrace + x.Message);
                }
                finally
                {
                    // Closes the reader on every path, including paths that already closed it.
                    oArq?.Close();
                }
            }
            return true;
        }
    }
}
