/*
 * Cancels the last MFe/SAT sale and runs the other device queries; the cancellation talks to the
 * device through files, while the queries call native functions and read back ANSI strings. To
 * cancel, the sale is loaded from v_nfce_env and turned into a normal or contingency command. The
 * command is written to the input folder, and the reply with the same identifier is then awaited
 * in the output folder. The pipe-separated result then decides whether a cancellation row is
 * stored and a receipt printed. The methods share the folder settings and session in clsObjetos
 * and the fields nrecf, serie and mensagemerro. GerarXMLInput must run before LerXMLOutPut, since
 * it empties the output folder so an old reply cannot be matched.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using ZalreRo;

namespace PDVNFCe
{
    public partial class Mfe : IDisposable
    {
        /// <summary>
        /// Returns true when the device reports the coupon as cancelled or as already cancelled.
        /// Every other outcome, including any thrown exception, is shown to the user and returns
        /// false. lngCdUsuCanc is the authorizing user, 0 when none; it reaches the contingency
        /// event and the printed receipt.
        /// </summary>
        public bool CancelarUltimaVenda(string strChaveMFe, long lngCdVd, long lngCdUsuCanc = 0)
        {
            try
            {
                // Later steps call DadosSessaoMFE.ContingenciaHabilitada, so the session for
                // today's date is loaded first when none is held.
                if (clsObjetos.DadosSessaoMFE == null)
                    GravaSessaoMFe(clsFuncoes.GetData().FormatarData("dd/MM/yyyy").ToDate());

                var strSQL = new StringBuilder();
                var dsVenda = new DataSet();
                var cfe = new PDV_CX_NFCE();

                clsNFCe clsNFCe;
                ControleXML ctrXml = new ControleXML();
                ZalreRo.ClassesNFe.NFe nfe = new ZalreRo.ClassesNFe.NFe();
                ZalreRo.ClassesNFe.Evento eventoCancelamento = new ZalreRo.ClassesNFe.Evento();
                long lngNumNota = 0;
                string strSerieNota = string.Empty;

                Venda daVenda = new Venda(clsObjetos.CN);

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                string[] array = null;
                string retorno = string.Empty, arquivo = string.Empty, cod_n_sessao = string.Empty,
                        xmlCupom = string.Empty;
                bool cfeEnviadoContigencia = false;
                string nr_nf_supervisor = string.Empty;

                int nCodUf = 0;

                // Without a branch CNPJ the method stops before any query or device command.
                if (clsObjetos.Filial.cgc.Length == 0)
                {
                    clsFuncoes.Advertencia("Não foi possivel localizar cnpj da filial para enviar o cancelamento.");
                    return false;
                }

                string data = clsFuncoes.GetDataHora();

                // The database clock must give a parseable date; otherwise nothing is sent.
                if (!data.IsDate())
                {
                    clsFuncoes.Critica("Não foi possivel retornar a data atual do banco de dados.");
                    return false;
                }

                strSQL.Clear();
                strSQL.Append(" SELECT nr_ecf, cd_vd, dt_vd, cd_cli, cgc_cpf, nm_cli, vlr_dinh, vlr_chqs, vlr_cartao,");
                strSQL.Append("     vlr_crediario, vlr_conv, vlr_dup, vlr_tickets, vlr_ncc, vlr_conv_pbm,");
                strSQL.Append("     vlr_desc, vlr_to_bruto_it, vlr_to_liq_it, vlr_to_liq_vd, ean, cd_it,");
                strSQL.Append("     cd_prod, ds_prod, ncm_prod, cd_un_vd, qt_it, vlr_it, vlr_tot_it, vlr_desc_it,");
                strSQL.Append("     cd_trib_fc, tipo_imposto, tx_icms_it, vlr_liq_it, cd_nf_serie, cd_vend,");
                strSQL.Append("     vlr_imposto, vlr_imposto_uf, vlr_imposto_mun, vlr_desc_tot_rat,");
                strSQL.Append("     inf_cpl_nfce, homolog_nfce, url_danfe_nfce, chv_nfce, aut_nfce, sts_pend, ");
                strSQL.Append("     ds_motivo, dt_emi,vlr_troco,cod_ativacao_mfe,signacmfe, nr_mfe, nr_cest");
                strSQL.Append("     , cfop, nr_serv, origem_produto, tx_red_it"); // PreencheDados reads these for the items too
                strSQL.Append(" FROM v_nfce_env");
                // The sale is picked by company, branch, register, sale code and access key
                // together, with one row per item ordered by item code. Doubling single quotes
                // keeps a quote inside the key from ending the SQL literal.
                strSQL.AppendFormat(" WHERE v_nfce_env.cd_emp = {0}", clsObjetos.intCdEmp);
                strSQL.AppendFormat(" AND v_nfce_env.cd_filial = {0}", clsObjetos.intCdFilial);
                strSQL.AppendFormat(" AND v_nfce_env.cd_cx = {0}", clsObjetos.intNrCaixa);
                strSQL.AppendFormat(" AND v_nfce_env.cd_vd = {0}", lngCdVd);
                strSQL.AppendFormat(" AND v_nfce_env.chv_nfce = '{0}'", (strChaveMFe ?? string.Empty).Replace("'", "''"));
                strSQL.Append(" ORDER BY v_nfce_env.cd_it");

                // When getReg reports failure the sale counts as not found and nothing is sent.
                if (!clsObjetos.CN.getReg(ref dsVenda, strSQL, 1))
                {
                    clsFuncoes.Critica("Dados da venda não encontrado para transmissão da NFCe.");
                    return false;
                }

                // PreencheDados maps the rows onto nfe; its Mfe, infNFe, ide and Total parts feed
                // both command builders below.
                PreencheDados(ref nfe, dsVenda);

                // The current note number becomes the command identifier, and LerXMLOutPut later
                // matches the reply by this same number.
                daVenda.BuscaNumeroNotaAtual(ref lngNumNota, ref strSerieNota);

                // Header values come from the first row, since all rows belong to the one sale;
                // nrecf later names the archived command and feeds AtualizaNumeracaoNota.
                nrecf = dsVenda.Tables[0].Rows[0]["nr_ecf"].ToInt32();
                serie = dsVenda.Tables[0].Rows[0]["cd_nf_serie"].ToString();

                // arquivo holds aut_nfce until LerXMLOutPut overwrites it with the reply path, so
                // the contingency branch uses it before that call.
                arquivo = dsVenda.Tables[0].Rows[0]["aut_nfce"].ToString();

                cod_n_sessao = dsVenda.Tables[0].Rows[0]["cod_ativacao_mfe"].ToString();

                // Contingency holds when the session enables it or when not in production;
                // GerarXMLInput applies the same test to pick its archive folder.
                cfeEnviadoContigencia = clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() ||
                                        !clsParametros.AMBIENTE_PRODUCAO_NFCE;

                if (!cfeEnviadoContigencia)
                {
                    // Seven positional values feed the command builder. Substring(0, 3) keeps the
                    // first three characters, so "0012" becomes "001"; a value shorter than three
                    // throws, and the catch reports it.
                    array = new string[]
                    {
                        lngNumNota.ToString(), cod_n_sessao, clsFuncoes.LimpaNumeros(strChaveMFe), strChaveMFe,
                        nfe.Mfe.CNPJSoftwareHouse, nfe.Mfe.SignACSAT, nfe.Mfe.NumeroCaixa.Substring(0, 3)
                    };

                    retorno = ctrXml.CancelamentoUltimaVendaXml(array).ToString();
                }
                else
                {
                    // The contingency path needs the stored XML of the sale, so a failed lookup
                    // returns false before anything is sent.
                    clsNFCe = new clsNFCe(clsObjetos.CN);

                    if (!RecuperaDadosUltimaNFCe(ref xmlCupom, dsVenda))
                        return false;

                    // arquivo still carries aut_nfce here; eventoCancelamento is filled by
                    // reference.
                    clsNFCe.NFCeCancelamento(strChaveMFe, arquivo, lngCdUsuCanc, ref eventoCancelamento);

                    // The stored sale XML travels Base64 encoded and the note number fills two
                    // arguments. vNF uses "N2", two decimals with group separators in the current
                    // culture, e.g. 1234.5 gives "1,234.50" under en-US.
                    retorno = ctrXml.CancelamentoUltimaVendaContingencia(lngNumNota.ToString(), lngNumNota.ToString(),
                        cod_n_sessao, clsFuncoes.Base64Encode(xmlCupom),
                        nfe.infNFe.ID, nfe.ide.dhEmi, nfe.Total.ICMSTot.vNF.Formatar("N2"),
                        clsParametros.AMBIENTE_PRODUCAO_NFCE);
                }

                // nrecf becomes the prefix of the archived copy of the command.
                GerarXMLInput(retorno, clsObjetos.FoldeInputMFe, nrecf.ToString());

                // tipoArquivo 1 makes LerXMLOutPut compare identifiers as numbers. When no reply
                // is found it returns a message instead of a path, doc.Load then throws, and the
                // catch shows that error.
                doc.Load(LerXMLOutPut(lngNumNota.ToString(), clsObjetos.FoldeOutputMFe, ref arquivo, 1));

                // The third child of the Integrador root carries the pipe-separated result. Index
                // 3 is the message, and indexes 4 and 7 are passed on below; a shorter result
                // throws and lands in the catch.
                retorno = doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;

                string[] dataRetCancel = retorno.Split(new char[] {'|'});

                // Numbering is updated before the result is checked, so it runs whether or not the
                // cancellation succeeded; a failure is only logged.
                if (!AtualizaNumeracaoNota(serie, nrecf))
                {
                    clsFuncoes.LogSistema("Não foi possivel alterar o controle de numeração da nota", false);
                }

                // Success is a substring test on the upper-cased message. The already-cancelled
                // text must match exactly after upper-casing and trimming, and that case returns
                // true without storing a row or printing.
                if (!dataRetCancel[3].ToUpper().Trim().Contains("CUPOM CANCELADO COM SUCESSO"))
                {
                    if (dataRetCancel[3].ToUpper().Trim() == "CHAVE DE ACESSO DO CF-E-SAT JÁ CONSTA COMO CANCELADO")
                        return true;

                    clsFuncoes.Critica("Erro ao cancelar MFE/SAT.\n" + dataRetCancel[3].ToString());
                    return false;
                }

                // The device has already cancelled, so a failure to store the row is only logged;
                // the whole reply text is kept as the cancellation XML.
                if (!AdicionaCancelamentoNFCe(enumTpCancel.Cancelamento, lngCdVd, strChaveMFe, retorno, dataRetCancel[4],
                        "CANCELAMENTO NOTA MFE SAT", dataRetCancel[7], true))
                {
                    clsFuncoes.LogSistema("Nao foi possível adicionar os dados do cancelamento da MFE.", false);
                }

                // The COO counter follows the sale's nr_mfe, e.g. 120 becomes 121.
                clsObjetos.intNrCoo = dsVenda.Tables[0].Rows[0]["nr_mfe"].ToInt32() + 1;

                // A printing failure leaves the result true because the note is already cancelled.
                if (!EmiteCancelamento(strChaveMFe, retorno, dataRetCancel[4], "CANCELAMENTO NOTA MFE SAT",
                        lngCdUsuCanc))
                {
                    clsFuncoes.Informacao(
                        "Não foi possível emitir comprovante do cancelamento, porém a nota foi cancelada normalmente");
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the sale's stored XML from EST_NFCE_ENV, keyed by company, branch, nr_ecf as note
        /// number, access key and series. The text is parsed and written back out through
        /// XmlDocument, so malformed XML throws XmlException into the caller's catch.
        /// </summary>
        private bool RecuperaDadosUltimaNFCe(ref string xmlVenda, DataSet dsVenda)
        {
            EST_NFCE_ENV pkNfce = new EST_NFCE_ENV
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_nf = dsVenda.Tables[0].Rows[0]["nr_ecf"].ToInt32(),
                chv_nfce = dsVenda.Tables[0].Rows[0]["chv_nfce"].ToString(),
                cd_nf_serie = dsVenda.Tables[0].Rows[0]["cd_nf_serie"].ToString()
            };

            if (!clsObjetos.CN.getReg<EST_NFCE_ENV>(ref pkNfce, 1))
            {
                clsFuncoes.Critica("Não foi possível recuperar as informações da NFCe.");
                return false;
            }

            var xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.LoadXml(pkNfce.xml_nfce);

            xmlVenda = xmlDocument.OuterXml;

            return true;
        }

        /// <summary>
        /// Inserts or updates the EST_NFCE_CANC row keyed by company, branch and sale code, and
        /// getReg with 0 decides which. Fields are filled only for Cancelamento; any other type
        /// writes the row as loaded. booGeraLog goes to the persistence call and picks the log for
        /// errors.
        /// </summary>
        private bool AdicionaCancelamentoNFCe(enumTpCancel eTpCancel, long lngCdVd, string chave, string arquivoxml,
            string autorizacao, string motivo, string data, bool booGeraLog)
        {
            var objCanc = new EST_NFCE_CANC();
            var booExists = false;
            try
            {
                var intCdEmp = 0;
                var intCdFilial = 0;

                objCanc.cd_emp = clsObjetos.intCdEmp;
                objCanc.cd_filial = clsObjetos.intCdFilial;
                objCanc.cd_vd = lngCdVd;

                if (CnDB.getReg<EST_NFCE_CANC>(ref objCanc, 0))
                {
                    booExists = true;
                }

                if (eTpCancel == enumTpCancel.Cancelamento)
                {
                    objCanc.chv_nfce = chave;
                    objCanc.aut_canc = autorizacao;
                    objCanc.ds_motivo = motivo;
                    // The timestamp comes from the database clock, formatted to seconds and parsed
                    // back, so fractions of a second are dropped.
                    objCanc.dt_emis = clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss").ToDate();
                    objCanc.tp_canc = eTpCancel;
                    objCanc.xml_canc = arquivoxml;
                }

                var persistDataBase = new daPersistClass(_CnDB);

                if (booExists)
                {
                    if (!persistDataBase.Update<EST_NFCE_CANC>(objCanc, booGeraLog: booGeraLog))
                        return false;
                }
                else
                {
                    if (!persistDataBase.Add<EST_NFCE_CANC>(ref objCanc, false, booGeraLog: booGeraLog))
                        return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // With booGeraLog false, errors go to the contingency log instead of the system
                // log.
                if (booGeraLog)
                {
                    clsFuncoes.LogSistema(e.Message, false);
                    clsFuncoes.LogSistema(e.ToString(), false);
                }
                else
                {
                    LogContingencia(e.Message);
                    LogContingencia(e.ToString());
                }

                return false;
            }
        }

        /// <summary>
        /// Declining the print returns true, so the caller shows no failure message. Any failed
        /// print step returns false at once, leaving a partial receipt.
        /// </summary>
        private bool EmiteCancelamento(string chave, string autorizacao, string motivo, string data, long lngCdUsuCanc)
        {
            var sb = new StringBuilder();
            var daUsuario = new Usuario(_CnDB);

            if (clsFuncoes.Pergunta("Deseja realizar a impressão do comprovante de cancelamento?") ==
                DialogResult.No)
                return true;

            if (!clsImpSoftwareBasico.ImprimeCabecalho())
                return false;

            sb.Append("CANCELAMENTO DE MFE");

            if (!clsObjetos.iECNF.ImprimeTexto(sb.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1,
                    enumImpTextAlign.Center, 0, false, false))
                return false;

            sb.Clear();
            // The separator is as wide as the printer, e.g. 48 columns give 48 dashes.
            sb.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

            if (!clsObjetos.iECNF.ImprimeTexto(sb.ToString(), enumImpTpFonte.TpFonteNormal))
                return false;

            sb.Clear();
            sb.AppendLine("MFE Número: ");
            // This line prints the access key reduced to its digits by LimpaNumeros.
            sb.AppendLine(clsFuncoes.LimpaNumeros(chave));
            sb.AppendLine("Chave de acesso: ");
            sb.AppendLine(chave);
            sb.AppendLine("Operador: " + daUsuario.GetNomeOperador(MovimentoCaixa.lngCdUsu, 1));
            // The authorizer line appears only when an authorizing user is given and differs from
            // the operator of the current cash movement.
            if (lngCdUsuCanc > 0 && lngCdUsuCanc != MovimentoCaixa.lngCdUsu)
                sb.Append("Autorizado por: " + daUsuario.GetNomeOperador(lngCdUsuCanc, 1));

            if (!clsObjetos.iECNF.ImprimeTexto(sb.ToString(), enumImpTpFonte.TpFonteNormal))
                return false;

            if (!clsImpSoftwareBasico.ImprimeRodape(DocumentoFiscal: true))
                return false;

            return true;
        }

        /// <summary>
        /// Empties the output folder, then queries the device with the current note number; the
        /// native result pointer is read as an ANSI string.
        /// </summary>
        public void ConsultarMFe(ref string retorno)
        {
            long lngNumNota = 0;
            string strSerieNota = string.Empty;
            Venda daVenda = new Venda(_CnDB);

            DeletarXmlOutput(clsObjetos.FoldeOutputMFe);

            daVenda.BuscaNumeroNotaAtual(ref lngNumNota, ref strSerieNota);

            retorno = Marshal.PtrToStringAnsi(FuncoesDLL.ConsultarMFe(lngNumNota.ToInt32()));
        }

        public void ConsultarSAT()
        {
        }

        /// <summary>
        /// The note number is passed as both first and third argument, and the activation code
        /// comes from Venda. Afterwards numbering is updated with the same number and series, and a
        /// failure there is only logged.
        /// </summary>
        public void ConsultarNumeroSessao(ref string retorno)
        {
            long lngNumNota = 0;
            string strSerieNota = string.Empty;
            Venda daVenda = new Venda(clsObjetos.CN);

            string cod_n_sessao = string.Empty;

            DeletarXmlOutput(clsObjetos.FoldeOutputMFe);

            daVenda.BuscaNumeroNotaAtual(ref lngNumNota, ref strSerieNota);

            cod_n_sessao = daVenda.ConsultaCodigoAtivacaoMfe();

            retorno = Marshal.PtrToStringAnsi(FuncoesDLL.ConsultarNumeroSessao(lngNumNota.ToInt32(), cod_n_sessao,
                lngNumNota.ToInt32()));

            if (!AtualizaNumeracaoNota(strSerieNota.ToString(), lngNumNota.ToInt32()))
            {
                clsFuncoes.LogSistema("Não foi possivel alterar o controle de numeração da nota", false);
            }

        }

        /// <summary>
        /// When the activation code is empty or the note number is zero, it returns without calling
        /// the device and retorno keeps its incoming value. Exceptions are shown to the user, also
        /// leaving retorno unchanged.
        /// </summary>
        public void ConsultarStatusOperacional(ref string retorno)
        {
            try
            {
                long lngNumNota = 0;
                string strSerieNota = string.Empty;
                string cod_n_sessao = string.Empty;

                Venda daVenda = new Venda(clsObjetos.CN);

                DeletarXmlOutput(clsObjetos.FoldeOutputMFe);

                daVenda.BuscaNumeroNotaAtual(ref lngNumNota, ref strSerieNota);

                cod_n_sessao = daVenda.ConsultaCodigoAtivacaoMfe();

                if (cod_n_sessao.Length == 0)
                {
                    return;
                }

                if (lngNumNota == 0)
                {
                    return;
                }

                retorno =
                    Marshal.PtrToStringAnsi(
                        FuncoesDLL.ConsultarStatusOperacional(lngNumNota.ToInt32(), cod_n_sessao));

                if (AtualizaNumeracaoNota(strSerieNota.ToString(), lngNumNota.ToInt32()) == false)
                {
                    clsFuncoes.LogSistema("Não foi possivel alterar o controle de numeração da nota", false);
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message);
            }
        }

        /// <summary>
        /// Same guards as ConsultarStatusOperacional, but the output folder is not emptied first.
        /// </summary>
        public void ExtrairLogs(ref string retorno)
        {
            try
            {
                long lngNumNota = 0;
                string strSerieNota = string.Empty;
                string cod_n_sessao = string.Empty;

                Venda daVenda = new Venda(_CnDB);

                daVenda.BuscaNumeroNotaAtual(ref lngNumNota, ref strSerieNota);

                cod_n_sessao = daVenda.ConsultaCodigoAtivacaoMfe();

                if (cod_n_sessao.Length == 0)
                {
                    return;
                }

                if (lngNumNota == 0)
                {
                    return;
                }

                retorno =
                    Marshal.PtrToStringAnsi(FuncoesDLL.ExtrairLogs(lngNumNota.ToInt32(), cod_n_sessao));

                if (AtualizaNumeracaoNota(strSerieNota.ToString(), lngNumNota.ToInt32()) == false)
                {
                    clsFuncoes.LogSistema("Não foi possivel alterar o controle de numeração da nota", false);
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message);
            }
        }

        public void TesteFimAFim()
        {
            clsFuncoes.Informacao("Nao disponivel.");
        }

        public static void TrocarCodigoDeAtivacao()
        {
            clsFuncoes.Informacao("Disponivel Software Elgin");
        }

        /// <summary>
        /// Both folder settings must be filled before anything is deleted; a missing one shows a
        /// message and leaves every folder as it was. The folder emptied is caminho, so callers
        /// pass the output or input folder explicitly.
        /// </summary>
        public void DeletarXmlOutput(string caminho = "")
        {
            if (string.IsNullOrEmpty(clsObjetos.FoldeOutputMFe))
            {
                clsFuncoes.Critica("Por favor preencher no cadastro do caixa o caminho da pasta output.");
                return;
            }

            if (string.IsNullOrEmpty(clsObjetos.FoldeInputMFe))
            {
                clsFuncoes.Critica("Por favor preencher no cadastro do caixa o caminho da pasta Input.");
                return;
            }

            clsFuncoes.LimparPasta(caminho);
        }

        /// <summary>
        /// Checks the integrator and task manager, then empties the output folder so LerXMLOutPut
        /// cannot match a reply to an earlier command. It then empties the input folder, archives
        /// the command and copies it in as comando.xml.
        /// </summary>
        public void GerarXMLInput(string xml, string caminho = "", string numsessao = "")
        {
            clsFuncoes.VerificaIntegradorEGerenciadorTarefas();
            this.DeletarXmlOutput(clsObjetos.FoldeOutputMFe.ToString());
            MostraMsg("Gerando Xml de venda  na pasta Input...");
            clsFuncoes.LimparPasta(clsObjetos.FoldeInputMFe.ToString());
            string topDir = string.Empty;
            topDir = caminho + "\\comando.xml";

            var tipoDoc = "MFe";

            // Same contingency test as CancelarUltimaVenda; it decides whether the archive sits
            // under MFe or NFCe.
            if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() || !clsParametros.AMBIENTE_PRODUCAO_NFCE)
                tipoDoc = "NFCe";

            // One archive folder per day under the working directory, e.g.
            // MFe/xml/<yyyyMMdd>/ComandoEnviado.
            var folderEnvio = $"{System.Environment.CurrentDirectory}/{tipoDoc}/xml/{DateTime.Now.FormatarData("yyyyMMdd")}/{"ComandoEnviado"}";
            if (!System.IO.Directory.Exists(folderEnvio))
                System.IO.Directory.CreateDirectory(folderEnvio);

            // The file name is numsessao followed by a 14-digit timestamp. A second command in the
            // same second with the same numsessao replaces the first, since StreamWriter(path)
            // overwrites an existing file.
            var arquivoEnvio = $"{System.Environment.CurrentDirectory}/{tipoDoc}/xml/{DateTime.Now.FormatarData("yyyyMMdd")}/{"ComandoEnviado"}/{numsessao}{DateTime.Now.FormatarData("yyyyMMddHHmmss")}.xml";
            
            using (System.IO.StreamWriter outputFile = new System.IO.StreamWriter(arquivoEnvio))
            {
                outputFile.Write(xml);
                outputFile.Close();
            }

            // The command reaches the input folder as comando.xml, and overwrite: true replaces a
            // leftover file of that name.
            System.IO.File.Copy(arquivoEnvio, topDir, overwrite: true);

            clsFuncoes.LogSistema("Xml Envio:" + xml, false);
            clsFuncoes.LogSistema(
                $"Comando Enviado ao Integrador: Xml do comando salvo em {arquivoEnvio}.", false
            );
        }

        /// <summary>
        /// Polls FoldeOutputMFe for the reply whose identifier equals id. On a match it returns the
        /// file path and also puts it in strcaminho; otherwise it returns a message text. Each of
        /// its two phases makes up to 40 attempts, or TempoMaximoResposta attempts when that is
        /// non-zero.
        /// </summary>
        public string LerXMLOutPut(string id, string caminho, ref string strcaminho, int tipoArquivo = 0,
            int TempoMaximoResposta = 0)
        {
            string retorno = string.Empty;
            bool achou_xml = false;
            string codigoretorno = string.Empty;
            string valor = string.Empty;
            
            // Every path through the body returns, so the loop body runs once.
            while (!achou_xml)
            {
                string[] arquivos = System.IO.Directory.GetFiles(clsObjetos.FoldeOutputMFe.ToString());

                int tentativas = 40;

                if (TempoMaximoResposta != 0)
                    tentativas = TempoMaximoResposta;

                int i;

                // First phase: wait until the folder holds any file. arquivos is read before the
                // first check, so a folder that already holds files ends the phase at once without
                // pausing.
                for (i = 0; i < tentativas; i++)
                {
                    // An open task manager aborts the wait, empties both folders and returns a
                    // message, also stored in mensagemerro.
                    if (clsFuncoes.ProcessEmExecucao("Taskmgr", 0, false) == true)
                    {
                        DeletarXmlOutput(clsObjetos.FoldeOutputMFe.ToString());
                        DeletarXmlOutput(clsObjetos.FoldeInputMFe.ToString());
                        retorno =
                            "Finalize o Gerenciador de Tarefas para realizar o envio do xml para o MFE.";
                        mensagemerro =
                            "Finalize o Gerenciador de Tarefas para realizar o envio do xml para o MFE.";
                        achou_xml = true;
                        return retorno.ToString();
                    }

                    // If the Integrador process is not running, the wait ends with a message.
                    if (clsFuncoes.ProcessEmExecucao("Integrador", 0, false) == false)
                    {
                        retorno = "Integrador não encontrado";
                        mensagemerro = "Verifique se o Integador encontra-se aberto.";
                        achou_xml = true;
                        return retorno.ToString();
                    }

                    if (arquivos.Length != 0)
                    {
                        //arquivo encontrado, sair do laço.
                        break;
                    }

                    arquivos = System.IO.Directory.GetFiles(clsObjetos.FoldeOutputMFe.ToString());
                    clsFuncoes.Pausa();

                    //mostra status da operacao sendo processada
                    MostraMsg("Localizando arquivo Xml na pasta Output MFE... Tentativas " + (i + 1).ToString() + "...");
                }

                // Still no file after every attempt gives the not-found message and path text.
                if (arquivos.Length == 0)
                {
                    retorno = "Xml não localizado na pasta  Output.";
                    strcaminho = "Não localizado.";
                    mensagemerro = "Xml não localizado na pasta  Output.";
                    achou_xml = true;
                    return retorno.ToString();
                }

                // Second phase: look for the file with the matching identifier, rescanning the
                // folder between attempts.
                for (i = 0; i < tentativas; i++)
                {
                    //le novamente para dizer o numero da tentativa no aguardando informacoes do integrador
                    MostraMsg("Lendo retorno Xml na pasta Output MFE... Tentativas " + (i + 1).ToString() + "...");

                    if (clsFuncoes.ProcessEmExecucao("Taskmgr", 0, false) == true)
                    {
                        DeletarXmlOutput(clsObjetos.FoldeOutputMFe.ToString());
                        DeletarXmlOutput(clsObjetos.FoldeInputMFe.ToString());
                        DeletarXmlOutput(clsObjetos.FoldeOutputMFe.ToString());
                        DeletarXmlOutput(clsObjetos.FoldeInputMFe.ToString());
                        retorno =
                            "Finalize o Gerenciador de Tarefas para realizar o envio do xml para o MFE.";
                        mensagemerro =
                            "Finalize o Gerenciador de Tarefas para realizar o envio do xml para o MFE.";
                        achou_xml = true;
                        return retorno.ToString();
                    }
                    
                    // If a rescan found the folder empty, this block is skipped without pausing
                    // and the next attempt starts at once.
                    if (arquivos.Length != 0)
                    {
                        for (int j = 0; j < arquivos.Length; j++)
                        {
                            // Only IOException is caught, e.g. a file still held by its writer; a
                            // parse error or a missing node leaves the method as an exception.
                            try
                            {
                                System.Xml.XmlDocument Doc = new System.Xml.XmlDocument();
                                // Each reply file in the folder is loaded in turn.
                                Doc.Load(arquivos[j]);

                                // Mode 0 compares text exactly, so id "42" does not match "0042".
                                // The other mode converts both to numbers, so they match, and a
                                // non-numeric identifier is skipped.
                                if (tipoArquivo == 0)
                                {
                                    retorno = Doc.SelectSingleNode("Integrador").ChildNodes[0].ChildNodes[0]
                                        .InnerText;
                                    if (retorno == id)
                                    {
                                        achou_xml = true;

                                        retorno = arquivos[j];
                                        strcaminho = arquivos[j];
                                        break;
                                    }
                                }
                                else
                                {
                                    valor = Doc.SelectSingleNode("Integrador").ChildNodes[0].ChildNodes[0].InnerText;
                                    retorno = Doc.SelectSingleNode("Integrador").ChildNodes[2].ChildNodes[0].InnerText;
                                    codigoretorno = Doc.SelectSingleNode("Integrador")
                                        .SelectSingleNode("IntegradorResposta").SelectSingleNode("Valor").InnerText;

                                    string[] arr = retorno.Split(new char[] {'|'});

                                    if (valor.IsNumeric())
                                    {
                                        if (valor.ToInt32() == id.ToInt32())
                                        {
                                            achou_xml = true;

                                            retorno = arquivos[j];
                                            strcaminho = arquivos[j];
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (System.IO.IOException e)
                            {
                                Console.WriteLine(e.ToString());
                            }
                        }
                        // After scanning, a folder with no matching reply is read again on the
                        // next attempt; after the last attempt the reply counts as not found.
                        if (!achou_xml)
                        {
                            // Attempts remain, so pause, rescan and try again.
                            if (i < tentativas - 1)
                            {
                                clsFuncoes.Pausa();
                                arquivos = System.IO.Directory.GetFiles(clsObjetos.FoldeOutputMFe.ToString());
                                continue;
                            }

                            // No match after the last attempt returns the not-found message;
                            // mensagemerro is not set on this exit.
                            retorno = "Xml nao localizado na pasta  Output.";
                            strcaminho = "Nao localizado.";

                            achou_xml = true;
                            return retorno.ToString();
                        }
                        else
                        {
                            // On a match both mensagemerro and strcaminho receive the reply path.
                            mensagemerro = retorno;
                            strcaminho = achou_xml ? retorno : arquivos[0];
                            return retorno.ToString();
                        }
                    }
                }

                // Reached only when the final rescans found the folder empty; an empty retorno
                // gives the not-found message.
                if (retorno.Length == 0)
                {
                    retorno = "Xml nao localizado na pasta  Output.";
                    mensagemerro = "Xml nao localizado na pasta  Output.";
                    strcaminho = "Nao localizado.";
                    achou_xml = true;
                    return retorno.ToString();
                }
                else
                {
                    mensagemerro = retorno;
                    strcaminho = arquivos[i];
                    return retorno.ToString();
                }
            }

            return retorno;
        }
    }
}
