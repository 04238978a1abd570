/*
 * Prints the item lines and dash lines of an NFC-e sale receipt, cancels an authorized NFC-e with
 * the SEFAZ and prints a cancellation slip, resends notes issued in contingency from an endless
 * polling loop, and checks that the SEFAZ status service answers. Cancellation, resend and the
 * status check each build their own emitter object. Each loads the certificate into the shared
 * ArqCertificado and senhaCertificado fields through PreencheDadosCertificado and copies them into
 * the emitter before calling it. MonitoraContingencia reads pending notes every five minutes and
 * hands each row to ReenviaContingencia, which writes to a daily file through LogContingencia.
 * Item printing also leaves the total of non-conjugated ISS items in the shared
 * vlrTotalISSNaoConjugada field.
 */
using zalneLio;
using ZalreRo;
using ZalreRo.ClassesNFe;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.ECNFs;
using PDVNFCe.NFCe;
using PDVNFCe.Objetos;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Tulpep.NotificationWindow;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        //'*************************************************************************************
        //'* Envia os itens da venda para a impressora.
        //'*
        //'* Parâmetros:  ehKit = indica se os itens são de um kit; dadosItens = itens da venda.
        //'* Retorno:     Bem-sucedido (True), Falha (False)
        //'*************************************************************************************
        bool EnviaItensImpressaoCupom(bool ehKit, DataRowCollection dadosItens, ref double dblVlrTotDesc, ref int intQtdeProdkit, ref string strAux)
        {
            StringBuilder sBuffer = new StringBuilder();
            bool blnRetorno = false;

            // The ISS total starts again at zero on every call, so it only holds this call's
            // items. The ref counters passed in by the caller are not reset here and keep adding
            // to whatever value they arrive with.
            vlrTotalISSNaoConjugada = 0;
            foreach (DataRow linha in dadosItens)
            {
                enumTpImposto aTipoImpso = (enumTpImposto)linha["tipo_imposto"].ToInt32();
                // With conjugated emission every item takes this branch. Without it only ICMS
                // items do, and the others go to the else branch below, which keeps ISS items out
                // of the printed receipt.
                if (EMISSAO_NFC_E_CONJUGADA || (!EMISSAO_NFC_E_CONJUGADA && aTipoImpso == enumTpImposto.tpImpostoICMS))
                {
                    // The item discount is its own discount plus its share of the sale-wide
                    // discount, rounded to 2 decimals. For example, 1.234 + 0.5 gives 1.73.
                    double dblDescricaoItem = Math.Round(linha["vlr_desc_it"].ToDouble() + linha["vlr_desc_tot_rat"].ToDouble(), 2);

                    // This runs before the kit check below, so rows that are skipped for printing
                    // still add their discount to the caller's total.
                    dblVlrTotDesc = dblVlrTotDesc + dblDescricaoItem;// o objetivo e fazer o total com base nos ITENS.

                    // When a kit is being printed every row is printed. Otherwise rows with a
                    // non-zero cd_prod_kit are skipped, so only products that are not kit
                    // components get a line.
                    if (ehKit)
                        blnRetorno = true;
                    else
                        blnRetorno = linha["cd_prod_kit"].ToLong() == 0;

                    if (blnRetorno)
                    {
                        // The buffer is reused for each item and holds exactly one item's text
                        // when it reaches the printer.
                        sBuffer.Clear();
                        // Barcode layout: EAN, a space and the description cut to 46 characters go
                        // on a line of their own. Then 24 spaces indent the numeric columns on the
                        // next line.
                        if (IMP_COD_BARRA_NFCE && !ehKit)
                        {
                            strAux = linha["ean"].ToString() + " " + linha["ds_prod"].ToString().Left(46);
                            sBuffer.AppendLine(strAux.Left(46));
                            sBuffer.Append("".PadLeft(24, ' '));
                        }
                        else
                        {
                            //Adiciona o código do produto e o seu nome na primeira linha.
                            strAux = (linha["cd_prod"].ToInt32().Formatar("000000") + " " + linha["ds_prod"].ToString()).Left(24);
                            // Pads code, space and name to a fixed 25-character column. For
                            // example, "000123 ARROZ" (12 characters) gets 13 trailing spaces, so
                            // the quantity column always starts at the same place.
                            strAux = strAux + new string(' ', 25 - strAux.Length);
                            sBuffer.Append(strAux);
                        }

                        // Quantidade | Unidade | Preço Unit | Valor Total.
                        strAux = string.Empty;
                        // Each numeric field is padded and then cut to a fixed width: quantity 6,
                        // unit 2 plus a space, unit price 7. A value wider than its column keeps
                        // only its leftmost characters, so a price formatted to 9 characters
                        // prints its first 7.
                        strAux = strAux + (linha["qt_it"].ToDouble().Formatar("N2") + (new string(' ', 6))).Left(6);
                        // The item quantity is converted to an integer and added to the caller's
                        // kit quantity counter. This happens for every printed row, not only for
                        // kits.
                        intQtdeProdkit = intQtdeProdkit + ((linha["qt_it"].ToDouble())).ToInt32();
                        // Kits always show UN. Other items show the first 2 characters of their
                        // sales unit code.
                        strAux = strAux + (ehKit ? "UN" : linha["cd_un_vd"].ToString().Left(2)) + " ";
                        strAux = strAux + (linha["vlr_it"].ToDouble().Formatar("N2") + new string(' ', 7)).Left(7);
                        sBuffer.Append(strAux);

                        // With the final-sale discount flag on, the gross item total is printed.
                        // Otherwise the net value after discounts is printed.
                        if (FLAG_REGISTRA_DESCONTO_FINAL_VENDA)
                            strAux = linha["vlr_tot_it"].ToDouble().Formatar("N2");
                        else
                            strAux = linha["vlr_liq_it"].ToDouble().Formatar("N2");

                        // Right-aligns the total in a 7-character column. For example, "12.50" (5
                        // characters) gets 2 leading spaces.
                        int iCountEspaco = 7 - strAux.Length;

                        //Entrava em exceção quando o valor do item era maior do que 100000
                        iCountEspaco = iCountEspaco < 0 ? 0 : iCountEspaco;

                        strAux = new string(' ', iCountEspaco) + strAux;
                        sBuffer.Append(strAux); //Valor Total

                        // The discount gets an extra tab-indented line only when the option is on
                        // and this item actually has a discount above zero.
                        if (EXIBIR_DESCONTO_ITEM_CUPOM)
                        {
                            if (dblDescricaoItem > 0.0)
                            {
                                sBuffer.AppendLine();
                                sBuffer.Append("\t  Desconto item: " + dblDescricaoItem.Formatar("N2"));
                            }
                        }

                        // Imprime o(s) item(ns) da venda.
                        if (!clsObjetos.iECNF.ImprimeTexto(sBuffer.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7))
                        {
                            // A printer failure stops the loop at once. Items already printed stay
                            // on paper, and the ref totals and ISS total keep what was added so
                            // far.
                            return false;
                        }
                    }
                }
                else //armazena o valor total de ISS que vai apenas na NFSCe
                {
                    // Non-conjugated items that are neither ICMS nor ISS are neither printed nor
                    // totalled.
                    if (aTipoImpso == enumTpImposto.tpImpostoISS)
                    {
                        vlrTotalISSNaoConjugada += Math.Round(linha["vlr_liq_it"].ToDouble(), 2); //sempre arredonda conforme requisito do emissor.
                    }
                }
            }
            // Returns true once every printed item was accepted by the printer, including when no
            // row was printed at all.
            return true;
        }

        //'*************************************************************************************
        //'* Envia uma linha de traço para a impressora.
        //'*
        //'* Parâmetros:  refsBuffer = StringBuffer a ser ajustado para envio para a impressora fiscal.
        //'* Retorno:     Bem-sucedido (True), Falha (False)
        //'*************************************************************************************
        public bool ImprimeLinha(ref StringBuilder sBuffer)
        {
            // Imprime uma linha de traco no comprovante.
            sBuffer.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
            // The whole buffer is sent, so any text the caller left in it prints ahead of the
            // dashes. The dash count follows the printer's column count, for example 48 dashes on
            // a 48-column printer.
            if (!clsObjetos.iECNF.ImprimeTexto(sBuffer.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7))
            {
                return false;
            }
            else
            {
                // The buffer is cleared only after a successful print. On failure it keeps its
                // text, so the caller still has it.
                sBuffer.Clear();
                return true;
            }
        }

        /// <summary>
        /// Cancels an authorized NFC-e. It builds the cancellation event from the filial, the
        /// access key and the authorization protocol, and sends it through the panel web service or
        /// signs it with the certificate. It then records the result and offers a printed slip.
        /// Returns true when a protocol came back, when the SEFAZ reports a duplicate cancellation,
        /// or when a missing protocol is tolerated by parameter or by an automatic cancellation. A
        /// manual cancellation of a contingency note without protocol warns the user and then
        /// throws.
        /// </summary>
        public bool NFCeCancelamento(string strChave,
                                     string strAutorizacao,
                                     long lngCdUsuCanc,
                                     long lngCdVd,
                                     bool Contigencia = false,
                                     enumTpEmis eTpEmis = enumTpEmis.TpEmisNormal,
                                     bool ehSatOuMfe = false,
                                     bool ehCancelamentoAutomatico = false)
        {
            StringBuilder sql = new StringBuilder();
            DataSet ds = new DataSet();
            PDV_CX_NFCE regCert = new PDV_CX_NFCE();
            clsItecNFe _Emissor = new clsItecNFe();
            Evento Evento = new Evento();
            retEvento retCancel = new retEvento();
            bool blnEnvSincrono = false;
            _Emissor.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();
            int lngCOrgao = 0;

            // Without the filial's CNPJ the event has no issuer, so nothing is sent.
            if (clsObjetos.Filial.cgc.Length == 0)
            {
                Mensagem("Não foi possivel localizar cnpj da filial para enviar o cancelamento.", enumTpMensagem.Advertencia);
                return false;
            }

            // The event's cOrgao is the IBGE state code of the filial's city. If the lookup finds
            // no row, it stays 0 and the event is still sent.
            sql.Append(" SELECT cd_uf_ibge");
            sql.Append(" FROM glb_cid");
            sql.Append(" WHERE cd_cid = " + clsObjetos.Filial.cd_cid.ToString());
            if (_CnDB.getReg(ref ds, sql, (int)enumPasso.Um))
            {
                lngCOrgao = ds.Tables[0].Rows[0]["cd_uf_ibge"].ToInt32();
            }

            // Only the check that the database returns a valid date/time is used here. The event
            // time itself comes from GetDataHoraUTC below.
            string strDtHrAtual = clsFuncoes.GetDataHora((int)enumPasso.Zero);
            if (!strDtHrAtual.IsDate())
            {
                Mensagem("Não foi possivel retornar a data atual do banco de dados.", enumTpMensagem.Critica);
                return false;
            }

            // Shown before the blocking SEFAZ call so the operator sees that work is under way.
            MostraMsg("Aguarde... Conectando com a SEFAZ para efetuar o cancelamento...");
            if (AMBIENTE_PRODUCAO_NFCE)
            {
                GravaLog("EM AMBIENTE DE PRODUCAO");
                Evento.tpAmb = ZalreRo.Objetos.enumTipoAmbiente.Producao;
            }
            else
            {
                GravaLog("EM AMBIENTE DE HOMOLOGACAO");
                Evento.tpAmb = ZalreRo.Objetos.enumTipoAmbiente.Homologacao;
            }

            Evento.verEvento = ZalreRo.Objetos.versoes.VersaoXMLEvento;
            Evento.dhEvento = clsFuncoes.GetDataHoraUTC(0);
            Evento.CNPJ = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);
            clsFuncoes.LogSistema("obj.Filial.cgc: " + clsObjetos.Filial.cgc);
            Evento.chNFe = clsFuncoes.LimpaNumeros(strChave);
            clsFuncoes.LogSistema("strChave: " + strChave);
            Evento.nProt = strAutorizacao;
            Evento.cOrgao = lngCOrgao;

            Evento.xJust = "Cancelamento de venda";

            //Cancelamento
            string sPathRaiz = Path.Combine(Environment.CurrentDirectory, "NFCe"),
                  sPathXml = Path.Combine(sPathRaiz, "xml");

            //Se a pasta base da NFCe não existe, ela é criada.
            if (!Directory.Exists(sPathRaiz))
                Directory.CreateDirectory(sPathRaiz);

            //Se a pasta que ficará os XML's não existe, ela é criada.
            if (!Directory.Exists(sPathXml))
                Directory.CreateDirectory(sPathXml);

            // Normal emission may use the panel web service. Contingency always signs with the
            // certificate and also passes the CSC tokens to the emitter.
            if (!Contigencia)
            {
                clsFuncoes.LogSistema("Contigencia: " + Contigencia.ToString());
                // The panel path needs both a valid cancellation URL and the external emitter type
                // Painel. It sends no certificate data and marks the result as synchronous for
                // AdicionaCancelamentoNFCe.
                bool blnUsarWS = clsFuncoes.ehURLValida(URL_SERV_CANCEL_NFCE);
                ZalreRo.Objetos.TipoEmissorExterno TipoCampoEmissorExterno = (ZalreRo.Objetos.TipoEmissorExterno)TP_EMISSOR_EXTERNO;

                if (blnUsarWS && TipoCampoEmissorExterno == ZalreRo.Objetos.TipoEmissorExterno.Painel)
                {
                    _Emissor.FolderNFe = sPathRaiz;
                    _Emissor.FolderDestinoXml = sPathXml;
                    _Emissor.IndSincrono = (int)ZalreRo.Objetos.enumLocExec.WS;
                    _Emissor.SerialCertificado = string.Empty;
                    _Emissor.ArquivoCertificado = null;
                    _Emissor.certpass = string.Empty;
                    retCancel = _Emissor.CancelamentoPainel(URL_SERV_CANCEL_NFCE, Evento);
                    blnEnvSincrono = true;
                }
                else
                {
                    // When PreencheDadosCertificado fails, the caixa's PDV_CX_NFCE row is read by
                    // company, filial and caixa number. Without it the event cannot be signed, so
                    // the method returns false.
                    if (!PreencheDadosCertificado(regCert, ref ArqCertificado, ref senhaCertificado))
                    {
                        regCert.cd_emp = clsObjetos.intCdEmp;
                        regCert.cd_filial = clsObjetos.intCdFilial;
                        regCert.cd_cx = clsObjetos.intNrCaixa;
                        if (!_CnDB.getReg<PDV_CX_NFCE>(ref regCert, 1, ""))
                        {
                            clsFuncoes.Critica("Os dados de configuração da NFCe não foram encontrados (PDV_CX_NFCE).");
                            return false;
                        }
                    }

                    _Emissor.FolderNFe = sPathRaiz;
                    _Emissor.FolderDestinoXml = sPathXml;
                    _Emissor.IndSincrono = (int)ZalreRo.Objetos.enumLocExec.WS;
                    // Certificate and SAT fields come from regCert. The software-house CNPJ comes
                    // from the MFE development kit only when the emitter is MFE and the kit
                    // reports a non-zero manufacturer; otherwise the configured CNPJSoftwareHouse
                    // is used.
                    _Emissor.SerialCertificado = regCert.serial_cert;
                    _Emissor.ArquivoCertificado = ArqCertificado;
                    _Emissor.certpass = senhaCertificado;
                    // CODIGOS UTILIZADOS PARA EMISSÃO DE NFCE POR CÓDIGOS
                    _Emissor.SATCNPJSoftwareHouse = clsObjetos.Emissor != enumTipoEmissor.MFE ? clsObjetos.CNPJSoftwareHouse :
                                                   (int)clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == 0 ? clsObjetos.CNPJSoftwareHouse : clsObjetos.DadosKitDesenvMFE.ObtemCNPJSoftwareHouse();
                    _Emissor.SATCodigoAtivacao = regCert.ativacao_sat;
                    _Emissor.SATCodigoCaixa = clsObjetos.intNrCaixa;
                    _Emissor.SATFabricante = regCert.fabricante_sat;
                    _Emissor.SATIndRatISSQN = true;
                    _Emissor.SATSignAC = regCert.sign_sat;

                    retCancel = _Emissor.Cancelamento(Evento, ehSatOuMfe);
                    clsFuncoes.GeraLogObjeto(retCancel);
                }
            }
            else//contigencia
            {
                {
                    // Same certificate fallback as the normal path. Without a PDV_CX_NFCE row a
                    // contingency cancellation also stops here.
                    if (!PreencheDadosCertificado(regCert, ref ArqCertificado, ref senhaCertificado))
                    {
                        regCert.cd_emp = clsObjetos.intCdEmp;
                        regCert.cd_filial = clsObjetos.intCdFilial;
                        regCert.cd_cx = clsObjetos.intNrCaixa;
                        if (!_CnDB.getReg<PDV_CX_NFCE>(ref regCert, 1, ""))
                        {
                            clsFuncoes.Critica("Os dados de configuração da NFCe não foram encontrados (PDV_CX_NFCE).");
                            return false;
                        }
                    }

                    _Emissor.FolderNFe = sPathRaiz;
                    _Emissor.FolderDestinoXml = sPathXml;
                    _Emissor.IndSincrono = (int)ZalreRo.Objetos.enumLocExec.WS;
                    _Emissor.SerialCertificado = regCert.serial_cert;
                    _Emissor.ArquivoCertificado = ArqCertificado;
                    _Emissor.certpass = senhaCertificado;
                    // CODIGOS UTILIZADOS PARA EMISSÃO DE NFCE POR CÓDIGOS
                    _Emissor.SATCNPJSoftwareHouse = clsObjetos.Emissor != enumTipoEmissor.MFE ? clsObjetos.CNPJSoftwareHouse :
                                                   (int)clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == 0 ? clsObjetos.CNPJSoftwareHouse : clsObjetos.DadosKitDesenvMFE.ObtemCNPJSoftwareHouse();
                    _Emissor.SATCodigoAtivacao = regCert.ativacao_sat;
                    _Emissor.SATCodigoCaixa = clsObjetos.intNrCaixa;
                    _Emissor.SATFabricante = regCert.fabricante_sat;
                    _Emissor.SATIndRatISSQN = true;
                    _Emissor.SATSignAC = regCert.sign_sat;
                    _Emissor.FolderNFe = sPathRaiz;
                    _Emissor.FolderDestinoXml = sPathXml;
                    _Emissor.CSCToken = regCert.csc_token;
                    _Emissor.IDToken = regCert.id_token;
                    // The synchronous flag stays false for contingency and is passed on to
                    // AdicionaCancelamentoNFCe below.
                    retCancel = _Emissor.Cancelamento(Evento, ehSatOuMfe);
                    blnEnvSincrono = false;
                }
            }
            clsFuncoes.GeraLogObjeto(retCancel);

            // cStat is only compared with the duplicate-cancellation value. Whether a protocol
            // came back decides the other branches.
            enumRejeicaoNFCe cStat = (enumRejeicaoNFCe)retCancel.infEvento.cStat.ToLong();

            // A protocol means the cancellation was accepted. The record is saved, the status code
            // stored and the slip offered.
            if (!string.IsNullOrEmpty(retCancel.infEvento.nProt))
            {
                // Retries until the cancellation record is saved. Each failure shows a warning,
                // and the loop only ends on success, so the method cannot return with the record
                // unsaved.
                while (!AdicionaCancelamentoNFCe(enumTpCancel.Cancelamento, lngCdVd, retCancel.infEvento, null, blnEnvSincrono, true, eTpEmis))
                {
                    clsFuncoes.Advertencia(MensagemSistema.UneMensagens("Nao foi possível gravar os dados do cancelamento da NFCe.",
                                                                        "\nClique em OK para tentar novamente."));
                }
                GravarCodStatPdvVdNfce(lngCdVd, retCancel.infEvento.cStat);
                // A slip that fails to print does not undo the cancellation. The user is told and
                // the method still returns true.
                if (!EmiteCancelamento(Evento, retCancel, lngCdUsuCanc))
                    clsFuncoes.Informacao("Não foi possível emitir comprovante do cancelamento, porém a nota foi cancelada normalmente.");

                return true;
            }
            else if (cStat == enumRejeicaoNFCe.CANCELAMENTO_DUPLICIDADE)
            {
                // For a duplicate, the rejection is only logged. No record is saved and no slip is
                // printed.
                clsFuncoes.LogSistema(string.Format("Rejeicao ({0}): {1}", retCancel.infEvento.cStat, retCancel.infEvento.xMotivo));
                return true;
            }
            else if (string.IsNullOrEmpty(retCancel.infEvento.nProt) && clsParametros.PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO)
            {
                // Without a protocol but allowed by parameter, the record is saved and the slip
                // offered. GravarCodStatPdvVdNfce is not called on this path.
                while (!AdicionaCancelamentoNFCe(enumTpCancel.Cancelamento, lngCdVd, retCancel.infEvento, null, blnEnvSincrono, true, eTpEmis))
                {
                    clsFuncoes.Advertencia(MensagemSistema.UneMensagens("Nao foi possível gravar os dados do cancelamento da NFCe.",
                                                                        "\nClique em OK para tentar novamente."));
                }

                if (!EmiteCancelamento(Evento, retCancel, lngCdUsuCanc))
                    clsFuncoes.Informacao("Não foi possível emitir comprovante do cancelamento, porém a nota foi cancelada normalmente.");

                return true;
            }
            else
            {
                if (string.IsNullOrEmpty(retCancel.infEvento.nProt) && !clsParametros.PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO)
                {
                    // Reaching here means no protocol and a parameter that forbids cancelling
                    // without one. A manual cancellation of a contingency note warns and throws,
                    // so the caller gets an exception instead of false. A manual cancellation of a
                    // normally issued note falls through to the failure message below.
                    if (!ehCancelamentoAutomatico)
                    {
                        if (eTpEmis == enumTpEmis.TpEmisContingOff || eTpEmis == enumTpEmis.TpEmisConting)
                        {
                            clsFuncoes.Advertencia("Cancelamento não permitido pois a nota foi gerada em contingência e está sem protocolo!");
                            throw new Exception("Cancelamento não permitido pois a nota foi gerada em contingência e está sem protocolo!");
                        }
                    }
                    else
                    {
                        // An automatic cancellation records the outcome anyway, the same way as
                        // the protocol branch, and returns true.
                        while (!AdicionaCancelamentoNFCe(enumTpCancel.Cancelamento, lngCdVd, retCancel.infEvento, null, blnEnvSincrono, true, eTpEmis))
                        {
                            clsFuncoes.Advertencia(MensagemSistema.UneMensagens("Nao foi possível gravar os dados do cancelamento da NFCe.",
                                                                                "\nClique em OK para tentar novamente."));
                        }
                        GravarCodStatPdvVdNfce(lngCdVd, retCancel.infEvento.cStat);
                        if (!EmiteCancelamento(Evento, retCancel, lngCdUsuCanc))
                            clsFuncoes.Informacao("Não foi possível emitir comprovante do cancelamento, porém a nota foi cancelada normalmente.");

                        return true;
                    }
                }
                // Failure shows a critical message and logs the SEFAZ reason text.
                clsFuncoes.Critica("A NFCe não pôde ser cancelada.");
                clsFuncoes.LogSistema(retCancel.infEvento.xMotivo);
                return false;
            }
        }

        /// <summary>
        /// Prints the cancellation slip: header, a centered title, a dash line, number, series,
        /// protocol, access key and operator, then the footer. Answering No to the print question
        /// counts as success. Any printer call that fails returns false, which the caller reports
        /// without undoing the cancellation.
        /// </summary>
        private bool EmiteCancelamento(Evento Evento, retEvento retCancel, long lngCdUsuCanc)
        {
            StringBuilder sbComprovanteCanc = new StringBuilder();
            PersistenciaDB.Usuario ObjUsuarios = new PersistenciaDB.Usuario(_CnDB);

            if (clsFuncoes.Pergunta("Deseja realizar a impressão do comprovante de cancelamento?", false) == DialogResult.No)
            {
                return true;
            }

            if (!ECNFs.clsImpSoftwareBasico.ImprimeCabecalho())
                return false;

            sbComprovanteCanc.Append("CANCELAMENTO DE NFCe");

            if (!clsObjetos.iECNF.ImprimeTexto(sbComprovanteCanc.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, (int)enumPasso.Um, enumImpTextAlign.Center))
            {
                return false;
            }

            sbComprovanteCanc.Clear();

            //Adiciona uma linha de traço para o cliente
            sbComprovanteCanc.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
            if (!clsObjetos.iECNF.ImprimeTexto(sbComprovanteCanc.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, (int)enumPasso.Zero, enumImpTextAlign.Left))
            {
                return false;
            }

            sbComprovanteCanc.Clear();
            // Number and series are cut from the access key: 9 characters from index 25 and 3 from
            // index 22. A key shorter than 34 characters makes Substring throw.
            sbComprovanteCanc.AppendLine("NFCe Número: " + Evento.chNFe.Substring(25, 9) + " Serie: " + Evento.chNFe.Substring(22, 3));
            sbComprovanteCanc.AppendLine("Autorizacao: " + Evento.nProt);
            sbComprovanteCanc.AppendLine("Chave de acesso: " + Evento.chNFe);
            // The operator is the user of the current cash movement. The "Autorizado por" line is
            // added only when a positive, different user code did the cancellation.
            sbComprovanteCanc.AppendLine("Operador: " + ObjUsuarios.GetNomeOperador(PersistenciaDB.MovimentoCaixa.lngCdUsu, (int)enumPasso.Um));
            if (lngCdUsuCanc > 0 && lngCdUsuCanc != PersistenciaDB.MovimentoCaixa.lngCdUsu)
                sbComprovanteCanc.Append("Autorizado por: " + ObjUsuarios.GetNomeOperador(lngCdUsuCanc, 1));

            if (!clsObjetos.iECNF.ImprimeTexto(sbComprovanteCanc.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, (int)enumPasso.Zero, enumImpTextAlign.Left))
            {
                return false;
            }

            if (!ECNFs.clsImpSoftwareBasico.ImprimeRodape(false, false, 0, 0, true))
                return false;

            return true;
        }

        /// <summary>
        /// Reads the pending contingency notes of this company, filial and caixa and resends each
        /// one. It never returns.
        /// </summary>
        public void MonitoraContingencia()
        {
            LogContingencia("Monitoramento de contingencia iniciado com sucesso...");

            // This loop never ends, so it must run on its own thread. Errors are logged and the
            // loop continues after the same pause.
            while (true)
            {
                try
                {
                    StringBuilder sSql = new StringBuilder();
                    DataSet ds = new DataSet();
                    // Only rows whose vs_pdv_rc column compares at or above this value are
                    // selected.
                    string vs_pdv_rc = "2.0.33.001"; //Versão a partir da qual a view v_nfce_contingencia começou a ser utilizada no PDV.

                    sSql.Append(" SELECT v.cd_emp, v.cd_filial, v.cd_nf, v.chv_nfce, v.aut_nfce,");
                    sSql.Append("     v.sts_pend, v.cd_nf_serie, v.dt_cad, v.tp_contg, v.cd_vd, v.homolog_nfce, v.ds_motivo");
                    sSql.Append(" FROM v_nfce_contingencia AS v");
                    sSql.Append(" WHERE v.cd_emp = " + clsObjetos.intCdEmp.ToString());
                    sSql.Append(" AND v.cd_filial = " + clsObjetos.intCdFilial.ToString());
                    sSql.Append(" AND v.cd_cx = " + clsObjetos.intNrCaixa.ToString());
                    sSql.Append(" AND vs_pdv_rc >= '" + vs_pdv_rc + "'");

                    if (_CnDB.getReg(ref ds, sSql, 0))
                    {
                        LogContingencia(ds.Tables[0].Rows.Count.ToString() + " registro(s) encontrado na pendencia.");
                        // The result of each resend is not checked here. ReenviaContingencia logs
                        // the SEFAZ answer itself when it reaches the send step.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                            ReenviaContingencia(dr);
                    }
                    else
                    {
                        LogContingencia("0 registro(s) encontrado na pendencia...");
                    }
                }
                catch (Exception ex)
                {
                    LogContingencia("Ocorreu um erro na função MonitoraContingencia. \nErro: " + ex.Message);
                }
                // Waits 300000 ms (five minutes) between passes, including after an error.
                System.Threading.Thread.Sleep(300000);
            }
        }

        /// <summary>
        /// Reenvia à SEFAZ a nota emitida em contingência (xml assinado de est_nfce_env) e grava o protocolo.
        /// </summary>
        public bool ReenviaContingencia(DataRow drNFCe)
        {
            // Sets the shared booReenvContingencia field. Nothing in this method sets it back.
            booReenvContingencia = true;
            // The stored signed XML is found by the session's company and filial plus the note
            // number and series taken from the pending row.
            EST_NFCE_ENV env = new EST_NFCE_ENV { cd_emp = clsObjetos.intCdEmp, cd_filial = clsObjetos.intCdFilial, cd_nf = drNFCe["cd_nf"].ToLong(), cd_nf_serie = drNFCe["cd_nf_serie"].ToString() };
            PDV_CX_NFCE regCert = new PDV_CX_NFCE();
            // A missing stored XML or certificate gives false before anything is sent, and no log
            // line is written.
            if (!_CnDB.getReg<EST_NFCE_ENV>(ref env, 0) || !PreencheDadosCertificado(regCert, ref ArqCertificado, ref senhaCertificado, 0))
                return false;

            clsItecNFe _Emissor = new clsItecNFe();
            _Emissor.ArquivoCertificado = ArqCertificado;
            _Emissor.certpass = senhaCertificado;
            _Emissor.SerialCertificado = regCert.serial_cert;
            _Emissor.IDToken = regCert.id_token;
            _Emissor.CSCToken = regCert.csc_token;
            _Emissor.URLConsChave = URL_CONSULTA_NFCE;
            _Emissor.FolderNFe = Environment.CurrentDirectory + "/NFCe";
            _Emissor.FolderDestinoXml = Environment.CurrentDirectory + "/NFCe/xml";
            _Emissor.IndSincrono = 1;
            _Emissor.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();

            // The XML is sent exactly as stored, under its original key, without rebuilding the
            // note.
            infProt protNFCe = _Emissor.EnviarContingencia(env.chv_nfce, env.xml_nfce, env.cd_nf, false);
            LogContingencia("Reenvio da nota " + env.cd_nf + ": " + protNFCe.cStat + " - " + protNFCe.xMotivo);
            // Returns true only when a protocol came back and AtualizaNFCe succeeded. With an
            // empty protocol, short-circuit evaluation skips AtualizaNFCe.
            return protNFCe.nProt != "" && AtualizaNFCe(drNFCe, protNFCe);
        }

        public void LogContingencia(string strDsOperacao)
        {
            // The whole body is inside a try whose catch ignores every exception. A failed write
            // silently loses that entry and never stops MonitoraContingencia.
            try
            {
                // One file per day, named Contingencia-yyyy-MM-dd.dmp under the Logs folder of the
                // current directory.
                string strDiretorio = Environment.CurrentDirectory + "/Logs",
                       strArquivo = Environment.CurrentDirectory + "/Logs/Contingencia-" + DateTime.Now.FormatarData("yyyy-MM-dd") + ".dmp",
                       strLinha = DateTime.Now.FormatarData("yyyy-MM-dd HH:mm:ss") + " - ";

                if (!Directory.Exists(strDiretorio))
                    Directory.CreateDirectory(strDiretorio);

                // A multi-line message becomes several file lines. The first gets the 22-character
                // timestamp prefix and each later line gets 22 spaces, so the text stays aligned.
                // For example, "a\nb" writes "2…:ss - a" and then 22 spaces plus "b".
                string[] arrLinha = strDsOperacao.Split('\n');

                FileStream log = new FileStream(strArquivo, FileMode.Append);
                // Opened in append mode and written as UTF-8 without a byte order mark.
                System.Text.Encoding utf8WithoutBom = new System.Text.UTF8Encoding(false);
                StreamWriter escrita = new StreamWriter(log, utf8WithoutBom);

                foreach (string item in arrLinha)
                {
                    escrita.WriteLine(strLinha + item.Trim());
                    strLinha = new string(' ', strLinha.Length);
                }

                // Closing the writer flushes the buffered lines. Nothing reaches the file before
                // this point.
                escrita.Close();
                log.Close();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Checks internet, loads the certificate, reads the filial's state code and asks the SEFAZ
        /// status service. Returns true only when cStat is "107", which the code treats as OK. Any
        /// other answer or any exception shows a critical message and returns false.
        /// </summary>
        public bool ValidaDisponibilidadeSefaz()
        {
            try
            {
                // Without internet it stops before any certificate or database work.
                if (!clsFuncoes.IsConnectedToInternet())
                {
                    Mensagem("Sem conexão com a internet!", enumTpMensagem.Critica);
                    return false;
                }

                clsItecNFe _Emissor = new clsItecNFe();
                consStatServ _consultaStatus = new consStatServ();
                PDV_CX_NFCE regCert = new PDV_CX_NFCE();
                StringBuilder sql = new StringBuilder();
                DataSet ds = new DataSet();

                //Busca configurações do certificado digital a ser utilizado na assinatura.
                if (!PreencheDadosCertificado(regCert, ref ArqCertificado, ref senhaCertificado))
                {
                    // Same fallback as cancellation: the caixa's PDV_CX_NFCE row by company,
                    // filial and caixa number.
                    regCert.cd_emp = clsObjetos.intCdEmp;
                    regCert.cd_filial = clsObjetos.intCdFilial;
                    regCert.cd_cx = clsObjetos.intNrCaixa;
                    if (!_CnDB.getReg<PDV_CX_NFCE>(ref regCert, 1, ""))
                    {
                        Mensagem("Dados de configuração do certificado digital do NFCe não foi encontrado.",
                                 enumTpMensagem.Critica);
                        return false;
                    }
                }

                //Busca dados da filial para consulta de situação da sefaz.
                sql.Clear();
                // COALESCE turns null codes into '' or 0. Of the selected columns, only cd_uf_ibge
                // is read below.
                sql.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
                sql.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
                sql.Append("     COALESCE(prc_filial.cep, '') as cep,");
                sql.Append("     COALESCE(prc_filial.cgc, '') as cgc,");
                sql.Append("     COALESCE(prc_filial.insc_est,'') as insc_est,");
                sql.Append("     COALESCE(prc_filial.insc_muni,'') as insc_muni,");
                sql.Append("     COALESCE(prc_filial.tel,'') as tel,");
                sql.Append("     glb_cid.uf, prc_filial.bairro, prc_filial.complemento,");
                sql.Append("     prc_filial.end_filial, glb_cid.ds_cid, prc_filial.nm_fant, prc_filial.rz_filial");
                sql.Append(" FROM prc_filial");
                sql.Append("     INNER JOIN glb_cid");
                sql.Append("         ON prc_filial.cd_cid = glb_cid.cd_cid");
                sql.Append(" WHERE prc_filial.cd_emp = " + clsObjetos.intCdEmp.ToString());
                sql.Append(" AND prc_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());

                if (!_CnDB.getReg(ref ds, sql, (int)enumPasso.Um))
                {
                    Mensagem("Dados da filial não encontrados para transmissão da NFCe.", enumTpMensagem.Critica);
                    return false;
                }

                DataRow regorigem = ds.Tables[0].Rows[0];
                _consultaStatus.cUF = regorigem["cd_uf_ibge"].ToInt32();
                // The environment follows the same production flag that cancellation uses.
                _consultaStatus.tpAmb = AMBIENTE_PRODUCAO_NFCE ? ((int)ZalreRo.Objetos.enumTipoAmbiente.Producao) : ((int)ZalreRo.Objetos.enumTipoAmbiente.Homologacao);
                _consultaStatus.versao = ZalreRo.Objetos.versoes.VersaoXMLStatusServico;

                _Emissor.ArquivoCertificado = ArqCertificado;
                _Emissor.certpass = senhaCertificado;
                _Emissor.IDToken = regCert.id_token;
                _Emissor.CSCToken = regCert.csc_token;
                _Emissor.SerialCertificado = regCert.serial_cert;
                _Emissor.FolderNFe = Environment.CurrentDirectory + "/NFCe";
                _Emissor.FolderDestinoXml = Environment.CurrentDirectory + "/NFCe/xml";
                _Emissor.IndSincrono = (int)ZalreRo.Objetos.enumLocExec.WS;
                _Emissor.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();

                retConsStatServ retornoConsulta = _Emissor.ConsultaStatusServico(_consultaStatus);

                if (retornoConsulta.cStat == "107")//OK
                {
                    return true;
                }
                else
                {
                    Mensagem("Não foi possivel conectar ao autorizado da Sefaz.\n Motivo: \n" + retornoConsulta.xMotivo, enumTpMensagem.Critica);
                    return false;
                }
            }
            catch (Exception erro)
            {
                // The full exception text goes to the log. The user only sees its message.
                GravaLog("Servico Indisponivel Sefaz:" + erro);
                Mensagem("Não foi possivel conectar ao autorizador da Sefaz.\nMotivo:\n" + erro.Message.ToString(), enumTpMensagem.Critica);
                return false;
            }
        }

        /// <summary>
        /// Mostra mensagem em tela
        /// </summary>
        /// <param name="strMsg"></param>
        void MostraMsg(string strMsg)
        {
            // Without a label nothing is shown and nothing is logged.
            if (lblMsg == null)
                return;

            // Refresh and Update around the text change force an immediate repaint, so the message
            // is visible before the caller's next blocking call.
            lblMsg.Refresh();
            lblMsg.Update();
            lblMsg.Text = strMsg;
            lblMsg.Refresh();
            lblMsg.Update();
            GravaLog(strMsg);
        }

        /// <summary>
        /// Sends a cancellation event built from fixed values, with only a certificate serial and
        /// folders set. It shows the batch status and the event status together in one message.
        /// </summary>
        public void teste2()
        {
            clsItecNFe _Emissor = new clsItecNFe();
            Evento Evento = new Evento();
            Evento.chNFe = "52150811222333000181650010000000041000000048";
            Evento.cOrgao = 52;
            Evento.tpAmb = ZalreRo.Objetos.enumTipoAmbiente.Homologacao;
            Evento.CNPJ = "11222333000181";
            // The event time is formatted locally with a fixed -03:00 offset, not taken from
            // GetDataHoraUTC.
            Evento.dhEvento = String.Format("{0:yyyy-MM-ddTHH:mm:ss-03:00}", DateTime.Now);
            Evento.verEvento = "1.00";
            Evento.nProt = "152150012956272";
            Evento.xJust = "Cancelamento de venda";

            _Emissor.SerialCertificado = "SERIAL_CERTIFICADO";
            _Emissor.FolderNFe = Environment.CurrentDirectory + "/NFCe";
            _Emissor.FolderDestinoXml = Environment.CurrentDirectory + "/NFCe/xml";
            _Emissor.IndSincrono = 1;
            _Emissor.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();
            retEvento retCanc = _Emissor.Cancelamento(Evento);

            Mensagem(retCanc.cStat + ": " + retCanc.xMotivo + "\n" + retCanc.infEvento.cStat + ": " + retCanc.infEvento.xMotivo, enumTpMensagem.Informacao);
        }
    }
}
