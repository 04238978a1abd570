/*
 * Requests inutilização of a single NFC-e number and records the outcome, builds an access-key
 * string for a note, classifies status codes given as text, and routes messages either to dialogs
 * or to a contingency log. InutilzarNFCE reads the branch's state code and fills a pedInut
 * request. It sends the request either through a panel URL or directly to SEFAZ with the caixa's
 * certificate, then writes cancellation and link records and updates the sale. The company setting
 * PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO decides whether exceptions and replies without a protocol
 * number fail the call or let it pass. Mensagem and GravaLog share the booReenvContingencia flag:
 * while it is set, their text goes only to LogContingencia.
 */
using System;
using System.Data;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.NFCe;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;


namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Returns true once AlteraVenda succeeds, which can follow any cStat that arrives with a
        /// protocol, or one without a protocol when the setting allows it. It also returns true
        /// when an exception occurs and that setting is on. It returns false on a missing panel
        /// URL, a missing branch row or certificate row, a reply without a protocol while the
        /// setting is off, a failed AlteraVenda, or an exception while the setting is off. The
        /// steps run in a fixed order: configuration check, branch lookup, request fill,
        /// transmission, record writes, then the sale update.
        /// </summary>
        public bool InutilzarNFCE(long lngNrNF = 0, string strSerie = "", long lngCdVd = 0, bool Reenvio = false)
        {
            // This flag follows the company setting, so a reply without a protocol either stops
            // the call or is logged and processing goes on.
            bool booCancelamentoSemProtocolo = clsParametros.PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO;
            // Everything from the configuration check to the sale update runs inside this try. Any
            // exception, including one raised inside the retry loops below, ends in one of the two
            // catch blocks.
            try
            {
                // The numeric TP_EMISSOR_EXTERNO setting is cast to the library enum so it can be
                // compared with its members here and at the routing step.
                ZalreRo.Objetos.TipoEmissorExterno TipoTransmissaoNFe = (ZalreRo.Objetos.TipoEmissorExterno)TP_EMISSOR_EXTERNO;
                if (TipoTransmissaoNFe == ZalreRo.Objetos.TipoEmissorExterno.PainelNfeEmpresa)
                {
                    // Only the PainelNfeEmpresa mode demands the URL up front. For other modes an
                    // empty URL simply sends the request to SEFAZ at the routing step. Trim runs
                    // before the emptiness test, so URL_SERV_INUT_NFCE is expected to be non-null
                    // here.
                    if (string.IsNullOrEmpty(URL_SERV_INUT_NFCE.Trim()))
                    {
                        Mensagem("URL de inutilização não configurado para comunicação com o Painel NFC-e [URL_SERV_INUT_NFCE].", enumTpMensagem.Critica);
                        return false;
                    } 
                }
                // The query builder, data set and library request and reply objects are all
                // created inside the try, so a failure while constructing them is also handled by
                // the catch blocks.
                StringBuilder strSQL = new StringBuilder();
                DataSet mDataSetLocal = new DataSet();
                ZalreRo.clsIxledorNFe objNFe = new ZalreRo.clsIxledorNFe();
                ZalreRo.ClassesNFe.pedInut PedInutNFe = new ZalreRo.ClassesNFe.pedInut();
                PDV_CX_NFCE clsCtNFe = new PDV_CX_NFCE();
                Venda clsVd = new Venda(_CnDB);
                ZalreRo.ClassesNFe.retInutNFe retInutNFe = new ZalreRo.ClassesNFe.retInutNFe();

                bool booPainel = false;
                // The library timeout is taken from the company parameters and converted with
                // ToLong before any transmission is attempted.
                objNFe.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();

                // The query joins the branch to its city to obtain the state code. It is keyed by
                // the current company and branch codes, which are numeric and appended as text.
                strSQL.Clear();
                strSQL.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
                strSQL.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
                strSQL.Append("     COALESCE(prc_filial.cep, '') as cep,");
                strSQL.Append("     COALESCE(prc_filial.cgc, '') as cgc,");
                strSQL.Append("     COALESCE(prc_filial.insc_est,'') as insc_est,");
                strSQL.Append("     COALESCE(prc_filial.insc_muni,'') as insc_muni,");
                strSQL.Append("     COALESCE(prc_filial.tel,'') as tel,");
                strSQL.Append("     glb_cid.uf, prc_filial.bairro, prc_filial.complemento,");
                strSQL.Append("     prc_filial.end_filial, glb_cid.ds_cid, prc_filial.nm_fant, prc_filial.rz_filial");
                strSQL.Append(" FROM prc_filial");
                strSQL.Append("     INNER JOIN glb_cid");
                strSQL.Append("         ON prc_filial.cd_cid = glb_cid.cd_cid");
                strSQL.Append(" WHERE prc_filial.cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append(" AND prc_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());

                // getReg fills mDataSetLocal. When it reports failure, the operator sees a
                // critical message and nothing is sent, and the Rows[0] access below depends on
                // this check having passed.
                if (!_CnDB.getReg(ref mDataSetLocal, strSQL, 1))
                {
                    Mensagem("Dados da filial não encontrados para transmissão da NFCe.", enumTpMensagem.Critica);
                    return false;
                }
                DataRow drTable = mDataSetLocal.Tables[0].Rows[0];

                // cUF comes from the joined city row. COALESCE turns a missing state code into 0,
                // so a city without one yields cUF 0 rather than a null conversion.
                PedInutNFe.cUF = drTable["cd_uf_ibge"].ToInt32();
                PedInutNFe.mod = ZalreRo.Objetos.enumMod.NFCe;

                // The environment flag picks production or homologation for the request. The
                // choice is logged through GravaLog, so during a contingency resend the line goes
                // to the contingency log instead.
                if (AMBIENTE_PRODUCAO_NFCE)
                {
                    GravaLog("EM AMBIENTE DE PRODUCAO");
                    PedInutNFe.tpAmb = ZalreRo.Objetos.enumTipoAmbiente.Producao;
                }
                else
                {
                    GravaLog("EM AMBIENTE DE HOMOLOGACAO");
                    PedInutNFe.tpAmb = ZalreRo.Objetos.enumTipoAmbiente.Homolagacao;
                }
                // tpEmis is set to 0, and that same value is later cast to the library's
                // emission-type enum when AlteraVenda is called.
                PedInutNFe.tpEmis = 0;
                PedInutNFe.versao = ZalreRo.Objetos.versoes.VersaoXMLStatusServico;
                // The year field keeps the last two characters of the formatted current date's
                // year; for a year formatted as 2024, Right(2) leaves "24".
                PedInutNFe.ano = clsFuncoes.GetData().ToDate().Year.Formatar("00").Right(2).ToString();
                // LimpaNumeros strips the branch CNPJ down to digits before it goes into the
                // request, the same cleaning GerarChavePbm applies when building a key.
                PedInutNFe.CNPJ = clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc);
                // Start and end of the range are the same number, so each call asks for exactly
                // one number. With the default lngNrNF the request carries 0 in both fields.
                PedInutNFe.nNFIni = lngNrNF.ToInt32();
                PedInutNFe.nNFFin = lngNrNF.ToInt32();
                // The series arrives as text and is sent as an integer through ToInt32.
                PedInutNFe.serie = strSerie.ToInt32();
                // The justification is fixed text, so every request from this method carries the
                // same reason.
                PedInutNFe.xJust = "Quebra Numeracao Nota";
                // The branch code and the raw emitter-type setting travel with the request in
                // addition to the standard fields.
                PedInutNFe.filial = clsObjetos.Filial.cd_filial;
                PedInutNFe.tipoemissor = TP_EMISSOR_EXTERNO;

                // A configured URL sends the request through the panel unless the emitter type is
                // NFeEmissaoPropria, which goes direct even with a URL set. With an empty URL,
                // every mode goes direct, because PainelNfeEmpresa was already stopped above.
                if (!string.IsNullOrEmpty(URL_SERV_INUT_NFCE.Trim()) && TipoTransmissaoNFe != ZalreRo.Objetos.TipoEmissorExterno.NFeEmissaoPropria)
                {
                    clsFuncoes.LogSistema($"Inutilizando pelo Painel NFCe: {URL_SERV_INUT_NFCE}", false, false);
                    // The panel path passes no local certificate: serial, file and password are
                    // cleared before the call.
                    objNFe.SerialCertificado = String.Empty;
                    objNFe.ArquivoCertificado = null;
                    objNFe.certpass = String.Empty;
                    // Both XML folders are built from the process's current directory, so where
                    // files land depends on the directory the program was started from.
                    objNFe.FolderNFe = System.Environment.CurrentDirectory + "/NFCe";
                    objNFe.FolderDestinoXml = System.Environment.CurrentDirectory + "/NFCe/xml";
                    objNFe.IndSincrono = 1;
                    // InutilizarPainel takes the URL and the filled request and returns the same
                    // retInutNFe type as the direct path. This lets everything after the routing
                    // step handle both paths alike.
                    retInutNFe = objNFe.InutilizarPainel(URL_SERV_INUT_NFCE, PedInutNFe);
                    // booPainel records which path produced retInutNFe and is passed on to
                    // AdicionaCancelamentoNFCe.
                    booPainel = true;
                }
                else
                {
                    clsFuncoes.LogSistema("Inutilizando direto pela SEFAZ", false, false);
                    // PreencheDadosCertificado receives clsCtNFe and this instance's certificate
                    // file and password by reference. Only when it returns false is the
                    // PDV_CX_NFCE row read directly, and if that read also fails, the call stops
                    // with a critical message.
                    if (!PreencheDadosCertificado(clsCtNFe, ref this.ArqCertificado, ref this.senhaCertificado, 1))
                    {
                        // The company, branch and caixa keys are set on clsCtNFe before the
                        // generic getReg, which reads the configuration row into the same object.
                        clsCtNFe.cd_emp = clsObjetos.intCdEmp;
                        clsCtNFe.cd_filial = clsObjetos.intCdFilial;
                        clsCtNFe.cd_cx = clsObjetos.intNrCaixa;
                        if (!_CnDB.getReg<PDV_CX_NFCE>(ref clsCtNFe, 1))
                        {
                            Mensagem("Dados de configuração do certificado digital do NFCe não foi encontrado.", enumTpMensagem.Critica);
                            return false;
                        }
                    }
                    // The serial comes from clsCtNFe, while the file and password come from the
                    // instance fields filled by reference above.
                    objNFe.SerialCertificado = clsCtNFe.serial_cert;
                    objNFe.ArquivoCertificado = this.ArqCertificado;
                    objNFe.certpass = this.senhaCertificado;
                    objNFe.FolderNFe = System.Environment.CurrentDirectory + "/NFCe";
                    objNFe.FolderDestinoXml = System.Environment.CurrentDirectory + "/NFCe/xml";
                    objNFe.IndSincrono = 1;
                    retInutNFe = objNFe.InutilizarNFe(PedInutNFe);
                    booPainel = false;
                }
                // The whole reply object is logged before it is interpreted, so the raw reply is
                // in the log even if a later step fails or throws.
                clsFuncoes.GeraLogObjeto<ZalreRo.ClassesNFe.retInutNFe>(retInutNFe, "");
                // cStat is converted to a number and cast to enumRejeicaoNFCe. The cast accepts
                // any integer, and only two members are tested below; every other code takes the
                // else branch.
                enumRejeicaoNFCe eReturnCd = (enumRejeicaoNFCe)(int)retInutNFe.cStat.ToLong();
                // An empty or null nProt means no protocol came back. With the setting off, the
                // call ends with false and nothing is recorded. With it on, a release line is
                // logged and the same recording path runs as for a reply with a protocol.
                if (string.IsNullOrEmpty(retInutNFe.nProt))
                {
                    clsFuncoes.LogSistema("A NFCe não pôde ser cancelada.", false, false);
                    clsFuncoes.LogSistema(retInutNFe.xMotivo, false, false);
                    // booCancelamentoSemProtocolo was read once at entry, so a change to the
                    // setting during transmission does not affect this decision.
                    if (!booCancelamentoSemProtocolo)
                    {
                        return false;
                    }
                    else
                    {
                        clsFuncoes.LogSistema("O cancelamento foi liberado sem o protocolo de confirmação da SEFAZ (PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO) parâmetro por empresa.", false, false);
                    }
                }
                // Both branches write the same two records through retry loops, differing only in
                // order and logged text. For INUTILIZACAO_NUMERO_HOMOLOGADO the cancellation is
                // written first and the link second.
                if (eReturnCd == enumRejeicaoNFCe.INUTILIZACAO_NUMERO_HOMOLOGADO)
                {
                    clsFuncoes.LogSistema(MensagemSistema.UneMensagens("Inutilização de número homologado.", PedInutNFe.chave), false, false);
                    // Each while loop retries until the write returns true, showing a warning
                    // between attempts. The call stays here until the write succeeds or an
                    // exception carries control to the catch blocks.
                    while (!AdicionaCancelamentoNFCe(enumTpCancel.Inutilizacao, lngCdVd, null, retInutNFe, booPainel, true, enumTpEmis.TpEmisNormal))
                        clsFuncoes.Advertencia(MensagemSistema.UneMensagens("Não foi possível gravar os dados da inutilização.", "\nClique em OK para tentar novamente."));

                    // The link stores the key from PedInutNFe, the reason text after
                    // TrataEcondingStringEspeciais, the protocol, the sale code and the raw cStat
                    // string.
                    while (!AdicionaVinculoNFCe(string.Empty, PedInutNFe.chave, clsFuncoes.TrataEcondingStringEspeciais(retInutNFe.xMotivo), null, retInutNFe.nProt, lngCdVd, retInutNFe.cStat))
                        clsFuncoes.Advertencia(MensagemSistema.UneMensagens("Não foi possível vincular a inutilização com a venda cancelada.", "\nClique em OK para tentar novamente."));
                }
                else
                {
                    // INUTILIZACAO_JA_SOLICITADA only adds a log line; the records are then
                    // written exactly as for any other code that reaches this branch.
                    if (eReturnCd == enumRejeicaoNFCe.INUTILIZACAO_JA_SOLICITADA)
                        clsFuncoes.LogSistema(MensagemSistema.UneMensagens("Já existe pedido de Inutilização com a mesma faixa de inutilização.", PedInutNFe.chave), false , false);

                    // In this branch the link is written before the cancellation, the reverse of
                    // the order above.
                    while (!AdicionaVinculoNFCe(string.Empty, PedInutNFe.chave, clsFuncoes.TrataEcondingStringEspeciais(retInutNFe.xMotivo), null, retInutNFe.nProt, lngCdVd, retInutNFe.cStat))
                        clsFuncoes.Advertencia(MensagemSistema.UneMensagens("Não foi possível gravar os dados da inutilização.", "\nClique em OK para tentar novamente."));

                    // On both paths the cancellation is stored as enumTpCancel.Inutilizacao with
                    // normal emission and the whole reply object.
                    while (!AdicionaCancelamentoNFCe(enumTpCancel.Inutilizacao, lngCdVd, null, retInutNFe, booPainel, true, enumTpEmis.TpEmisNormal))
                        clsFuncoes.Advertencia(MensagemSistema.UneMensagens("Não foi possível vincular a inutilização com a venda cancelada.", "\nClique em OK para tentar novamente."));
                }
                // The sale is updated last, with the voided number, emission type 0 cast to the
                // library enum, the key and the state code. A false here returns false even though
                // the records above were already written.
                if (!AlteraVenda(lngCdVd, PedInutNFe.nNFIni, String.Empty, String.Empty, (ZalreRo.Objetos.enumTipoEmissao)PedInutNFe.tpEmis, PedInutNFe.chave, PedInutNFe.cUF))
                {
                    return false;
                }

                // true is reached only after both records and the sale update succeed. When no
                // protocol came back, this happens only under the permissive setting.
                return true;
            }
            catch (ZalreRo.ExcecaoCertificadoDigital ExCertDigEx)
            {
                // A certificate exception warns the operator and calls FecharSistema(true) before
                // the result is resolved. The return value still comes from TrataErroInutilizacao,
                // as for any other exception.
                clsFuncoes.Advertencia("O sistema será reiniciado para a reconfiguração dos dados de emissão de NFCe.");
                clsFuncoes.FecharSistema(true);
                return TrataErroInutilizacao(ExCertDigEx);
            }
            catch (Exception ex)
            {
                // Any other exception, including one from the retry loops or AlteraVenda, is
                // resolved by the same setting-driven rule.
                return TrataErroInutilizacao(ex);
            }
        }

        #region TrataErroInutilizacao retorna true ou false dependendo da configuração do cliente

        /// <summary>
        /// Turns an exception into InutilzarNFCE's result by reading the company setting afresh
        /// rather than the local flag. Setting off: the exception is logged through GravaLog and
        /// false is returned. Setting on: the release message is logged and true is returned, even
        /// though later steps such as the sale update may not have run.
        /// </summary>
        private bool TrataErroInutilizacao(Exception ex)
        {
            if (!clsParametros.PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO)
            {
                // The exception is concatenated into the log text, so its full ToString form,
                // including type and stack trace, is written rather than only the message.
                GravaLog("Não foi possível inutilizar nota na Sefaz.\nMotivo:\n" + ex);
                return false;
            }
            else
            {
                // On this path the exception itself is not logged, only the release line.
                clsFuncoes.LogSistema("O cancelamento foi liberado sem o protocolo de confirmação da SEFAZ (PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO) parâmetro por empresa.", false, false);
                return true;
            }
        }

        #endregion


        /// <summary>
        /// Classifies a status code given as text by exact string match: each listed code returns
        /// true, and anything else returns false. That includes null, empty, padded or non-numeric
        /// text such as "0100" or " 100".
        /// </summary>
        public bool RetornoSefazEntraContingeciaPeloSistema(string retornoSefaz)
        {
            // Codes absent from the list fall to default and return false, for example 113 to 123,
            // 300 and 363.
            switch (retornoSefaz)
            {
                // Each case returns immediately, so the order of cases has no effect on the
                // result.
                case "100":
                    return true;

                case "101":
                    return true;

                case "102":
                    return true;

                case "103":
                    return true;

                case "104":
                    return true;

                case "105":
                    return true;

                case "106":
                    return true;

                case "107":
                    return true;

                case "108":
                    return true;

                case "109":
                    return true;

                case "110":
                    return true;

                case "111":
                    return true;

                case "112":
                    return true;

                // 124 and 128 stand alone between the 100 to 112 run and the 135 to 140 run, so
                // 125 to 127 return false.
                case "124":
                    return true;

                case "128":
                    return true;

                case "135":
                    return true;

                case "136":
                    return true;

                case "137":
                    return true;

                case "138":
                    return true;

                case "139":
                    return true;

                case "140":
                    return true;

                case "142":
                    return true;

                case "150":
                    return true;

                case "151":
                    return true;

                // 201 through 299 are listed without a gap; 200 and 300 are not listed.
                case "201":
                    return true;

                case "202":
                    return true;

                case "203":
                    return true;

                case "204":
                    return true;

                case "205":
                    return true;

                case "206":
                    return true;

                case "207":
                    return true;

                case "208":
                    return true;

                case "209":
                    return true;

                case "210":
                    return true;

                case "211":
                    return true;

                case "212":
                    return true;

                case "213":
                    return true;

                case "214":
                    return true;

                case "215":
                    return true;

                case "216":
                    return true;

                case "217":
                    return true;

                case "218":
                    return true;

                case "219":
                    return true;

                case "220":
                    return true;

                case "221":
                    return true;

                case "222":
                    return true;

                case "223":
                    return true;

                case "224":
                    return true;

                case "225":
                    return true;

                case "226":
                    return true;

                case "227":
                    return true;

                case "228":
                    return true;

                case "229":
                    return true;

                case "230":
                    return true;

                case "231":
                    return true;

                case "232":
                    return true;

                case "233":
                    return true;

                case "234":
                    return true;

                case "235":
                    return true;

                case "236":
                    return true;

                case "237":
                    return true;

                case "238":
                    return true;

                case "239":
                    return true;

                case "240":
                    return true;

                case "241":
                    return true;

                case "242":
                    return true;

                case "243":
                    return true;

                case "244":
                    return true;

                case "245":
                    return true;

                case "246":
                    return true;

                case "247":
                    return true;

                case "248":
                    return true;

                case "249":
                    return true;

                case "250":
                    return true;

                case "251":
                    return true;

                case "252":
                    return true;

                case "253":
                    return true;

                case "254":
                    return true;

                case "255":
                    return true;

                case "256":
                    return true;

                case "257":
                    return true;

                case "258":
                    return true;

                case "259":
                    return true;

                case "260":
                    return true;

                case "261":
                    return true;

                case "262":
                    return true;

                case "263":
                    return true;

                case "264":
                    return true;

                case "265":
                    return true;

                case "266":
                    return true;

                case "267":
                    return true;

                case "268":
                    return true;

                case "269":
                    return true;

                case "270":
                    return true;

                case "271":
                    return true;

                case "272":
                    return true;

                case "273":
                    return true;

                case "274":
                    return true;

                case "275":
                    return true;

                case "276":
                    return true;

                case "277":
                    return true;

                case "278":
                    return true;

                case "279":
                    return true;

                case "280":
                    return true;

                case "281":
                    return true;

                case "282":
                    return true;

                case "283":
                    return true;

                case "284":
                    return true;

                case "285":
                    return true;

                case "286":
                    return true;

                case "287":
                    return true;

                case "288":
                    return true;

                case "289":
                    return true;

                case "290":
                    return true;

                case "291":
                    return true;

                case "292":
                    return true;

                case "293":
                    return true;

                case "294":
                    return true;

                case "295":
                    return true;

                case "296":
                    return true;

                case "297":
                    return true;

                case "298":
                    return true;

                case "299":
                    return true;

                // After 301 to 304 the list jumps to 315, so 305 to 314 return false.
                case "301":
                    return true;

                case "302":
                    return true;

                case "303":
                    return true;

                case "304":
                    return true;

                case "315":
                    return true;

                case "316":
                    return true;

                case "317":
                    return true;

                case "318":
                    return true;

                case "319":
                    return true;

                case "320":
                    return true;

                case "321":
                    return true;

                case "322":
                    return true;

                case "323":
                    return true;

                case "324":
                    return true;

                case "325":
                    return true;

                case "326":
                    return true;

                case "327":
                    return true;

                case "328":
                    return true;

                case "329":
                    return true;

                case "330":
                    return true;

                case "331":
                    return true;

                case "332":
                    return true;

                case "333":
                    return true;

                case "334":
                    return true;

                case "335":
                    return true;

                case "336":
                    return true;

                case "337":
                    return true;

                case "338":
                    return true;

                case "339":
                    return true;

                case "340":
                    return true;

                case "341":
                    return true;

                case "342":
                    return true;

                case "343":
                    return true;

                case "344":
                    return true;

                case "345":
                    return true;

                case "346":
                    return true;

                case "347":
                    return true;

                case "348":
                    return true;

                case "349":
                    return true;

                case "350":
                    return true;

                case "351":
                    return true;

                case "352":
                    return true;

                case "353":
                    return true;

                case "354":
                    return true;

                case "355":
                    return true;

                case "356":
                    return true;

                case "357":
                    return true;

                case "358":
                    return true;

                case "359":
                    return true;

                case "360":
                    return true;

                case "361":
                    return true;

                case "362":
                    return true;

                // 363 is absent between 362 and 364, and 371 and 377 are likewise absent further
                // on.
                case "364":
                    return true;

                case "365":
                    return true;

                case "366":
                    return true;

                case "367":
                    return true;

                case "368":
                    return true;

                case "369":
                    return true;

                case "370":
                    return true;

                case "372":
                    return true;

                case "373":
                    return true;

                case "374":
                    return true;

                case "375":
                    return true;

                case "376":
                    return true;

                case "378":
                    return true;

                case "379":
                    return true;

                case "380":
                    return true;

                case "381":
                    return true;

                case "382":
                    return true;

                case "383":
                    return true;

                case "384":
                    return true;

                case "385":
                    return true;

                case "386":
                    return true;

                case "387":
                    return true;

                case "388":
                    return true;

                case "389":
                    return true;

                case "390":
                    return true;

                case "391":
                    return true;

                case "392":
                    return true;

                case "393":
                    return true;

                case "394":
                    return true;

                case "395":
                    return true;

                case "396":
                    return true;

                case "397":
                    return true;

                case "398":
                    return true;

                case "399":
                    return true;

                case "400":
                    return true;

                case "401":
                    return true;

                case "402":
                    return true;

                case "403":
                    return true;

                case "404":
                    return true;

                case "405":
                    return true;

                case "406":
                    return true;

                case "407":
                    return true;

                case "408":
                    return true;

                case "409":
                    return true;

                case "410":
                    return true;

                case "411":
                    return true;

                // After 411 only 417, 418 and 420 appear before the run starting at 450.
                case "417":
                    return true;

                case "418":
                    return true;

                case "420":
                    return true;

                case "450":
                    return true;

                case "451":
                    return true;

                case "452":
                    return true;

                case "453":
                    return true;

                case "454":
                    return true;

                case "455":
                    return true;

                case "461":
                    return true;

                case "462":
                    return true;

                case "463":
                    return true;

                case "464":
                    return true;

                case "465":
                    return true;

                case "466":
                    return true;

                case "467":
                    return true;

                case "468":
                    return true;

                case "471":
                    return true;

                case "476":
                    return true;

                case "477":
                    return true;

                case "478":
                    return true;

                case "479":
                    return true;

                case "480":
                    return true;

                case "481":
                    return true;

                case "482":
                    return true;

                case "483":
                    return true;

                case "484":
                    return true;

                case "485":
                    return true;

                case "486":
                    return true;

                case "487":
                    return true;

                case "488":
                    return true;

                case "489":
                    return true;

                case "490":
                    return true;

                case "491":
                    return true;

                case "492":
                    return true;

                case "493":
                    return true;

                case "494":
                    return true;

                case "496":
                    return true;

                case "501":
                    return true;

                case "502":
                    return true;

                case "503":
                    return true;

                case "504":
                    return true;

                case "505":
                    return true;

                case "506":
                    return true;

                case "507":
                    return true;

                case "508":
                    return true;

                case "509":
                    return true;

                case "510":
                    return true;

                case "511":
                    return true;

                case "512":
                    return true;

                case "513":
                    return true;

                case "514":
                    return true;

                case "515":
                    return true;

                case "516":
                    return true;

                case "517":
                    return true;

                case "518":
                    return true;

                case "519":
                    return true;

                case "520":
                    return true;

                case "521":
                    return true;

                case "522":
                    return true;

                case "523":
                    return true;

                case "524":
                    return true;

                case "525":
                    return true;

                case "526":
                    return true;

                case "527":
                    return true;

                case "528":
                    return true;

                case "529":
                    return true;

                case "530":
                    return true;

                case "531":
                    return true;

                case "532":
                    return true;

                case "533":
                    return true;

                case "534":
                    return true;

                case "535":
                    return true;

                case "536":
                    return true;

                case "537":
                    return true;

                case "538":
                    return true;

                case "539":
                    return true;

                case "540":
                    return true;

                case "541":
                    return true;

                case "542":
                    return true;

                case "543":
                    return true;

                case "544":
                    return true;

                case "545":
                    return true;

                case "546":
                    return true;

                case "547":
                    return true;

                case "548":
                    return true;

                case "549":
                    return true;

                case "550":
                    return true;

                case "551":
                    return true;

                case "552":
                    return true;

                case "553":
                    return true;

                case "554":
                    return true;

                case "555":
                    return true;

                case "556":
                    return true;

                case "557":
                    return true;

                case "558":
                    return true;

                case "559":
                    return true;

                case "560":
                    return true;

                case "561":
                    return true;

                case "562":
                    return true;

                case "563":
                    return true;

                case "564":
                    return true;

                case "565":
                    return true;

                case "567":
                    return true;

                case "568":
                    return true;

                case "569":
                    return true;

                case "570":
                    return true;

                case "571":
                    return true;

                case "572":
                    return true;

                case "573":
                    return true;

                case "574":
                    return true;

                case "575":
                    return true;

                case "576":
                    return true;

                case "577":
                    return true;

                case "578":
                    return true;

                case "579":
                    return true;

                case "580":
                    return true;

                case "587":
                    return true;

                case "588":
                    return true;

                case "589":
                    return true;

                case "590":
                    return true;

                case "591":
                    return true;

                case "592":
                    return true;

                case "593":
                    return true;

                case "594":
                    return true;

                case "595":
                    return true;

                case "596":
                    return true;

                case "597":
                    return true;

                case "598":
                    return true;

                case "599":
                    return true;

                case "600":
                    return true;

                case "601":
                    return true;

                case "602":
                    return true;

                case "603":
                    return true;

                case "604":
                    return true;

                case "605":
                    return true;

                case "606":
                    return true;

                case "607":
                    return true;

                case "608":
                    return true;

                case "609":
                    return true;

                case "610":
                    return true;

                case "611":
                    return true;

                case "612":
                    return true;

                case "613":
                    return true;

                case "614":
                    return true;

                case "615":
                    return true;

                case "616":
                    return true;

                case "617":
                    return true;

                case "618":
                    return true;

                case "619":
                    return true;

                case "620":
                    return true;

                case "621":
                    return true;

                case "622":
                    return true;

                case "623":
                    return true;

                case "624":
                    return true;

                case "625":
                    return true;

                case "626":
                    return true;

                case "627":
                    return true;

                case "628":
                    return true;

                case "629":
                    return true;

                case "630":
                    return true;

                case "631":
                    return true;

                case "632":
                    return true;

                case "633":
                    return true;

                case "634":
                    return true;

                case "635":
                    return true;

                case "650":
                    return true;

                case "651":
                    return true;

                case "653":
                    return true;

                case "654":
                    return true;

                case "655":
                    return true;

                case "656":
                    return true;

                case "657":
                    return true;

                case "658":
                    return true;

                case "660":
                    return true;

                case "661":
                    return true;

                case "662":
                    return true;

                case "663":
                    return true;

                case "678":
                    return true;

                case "679":
                    return true;

                case "680":
                    return true;

                case "681":
                    return true;

                case "682":
                    return true;

                case "683":
                    return true;

                case "684":
                    return true;

                case "685":
                    return true;

                case "686":
                    return true;

                case "687":
                    return true;

                case "688":
                    return true;

                case "689":
                    return true;

                case "690":
                    return true;

                case "691":
                    return true;

                case "693":
                    return true;

                case "694":
                    return true;

                case "695":
                    return true;

                case "697":
                    return true;

                case "698":
                    return true;

                case "699":
                    return true;

                case "700":
                    return true;

                case "701":
                    return true;

                case "702":
                    return true;

                case "703":
                    return true;

                case "704":
                    return true;

                case "705":
                    return true;

                case "706":
                    return true;

                case "707":
                    return true;

                case "708":
                    return true;

                case "709":
                    return true;

                case "710":
                    return true;

                case "711":
                    return true;

                case "712":
                    return true;

                case "713":
                    return true;

                case "714":
                    return true;

                case "715":
                    return true;

                case "716":
                    return true;

                case "717":
                    return true;

                case "718":
                    return true;

                case "719":
                    return true;

                case "720":
                    return true;

                case "721":
                    return true;

                case "723":
                    return true;

                case "724":
                    return true;

                case "725":
                    return true;

                case "726":
                    return true;

                case "727":
                    return true;

                case "728":
                    return true;

                case "729":
                    return true;

                case "730":
                    return true;

                case "731":
                    return true;

                case "732":
                    return true;

                case "733":
                    return true;

                case "734":
                    return true;

                case "735":
                    return true;

                case "736":
                    return true;

                case "737":
                    return true;

                case "738":
                    return true;

                case "740":
                    return true;

                case "741":
                    return true;

                case "742":
                    return true;

                case "743":
                    return true;

                case "745":
                    return true;

                case "746":
                    return true;

                case "748":
                    return true;

                case "749":
                    return true;

                case "750":
                    return true;

                case "751":
                    return true;

                case "752":
                    return true;

                case "753":
                    return true;

                case "754":
                    return true;

                case "755":
                    return true;

                case "756":
                    return true;

                case "757":
                    return true;

                case "758":
                    return true;

                case "759":
                    return true;

                case "760":
                    return true;

                case "761":
                    return true;

                case "762":
                    return true;

                case "763":
                    return true;

                case "764":
                    return true;

                case "765":
                    return true;

                case "766":
                    return true;

                case "767":
                    return true;

                case "768":
                    return true;

                case "769":
                    return true;

                case "770":
                    return true;

                case "771":
                    return true;

                case "772":
                    return true;

                case "773":
                    return true;

                case "774":
                    return true;

                case "775":
                    return true;

                case "776":
                    return true;

                case "777":
                    return true;

                case "778":
                    return true;

                case "779":
                    return true;

                case "780":
                    return true;

                case "781":
                    return true;

                case "782":
                    return true;

                case "783":
                    return true;

                case "784":
                    return true;

                case "785":
                    return true;

                case "786":
                    return true;

                case "787":
                    return true;

                case "788":
                    return true;

                case "789":
                    return true;

                case "790":
                    return true;

                case "791":
                    return true;

                case "792":
                    return true;

                case "793":
                    return true;

                case "794":
                    return true;

                case "795":
                    return true;

                case "796":
                    return true;

                case "798":
                    return true;

                case "799":
                    return true;

                case "800":
                    return true;

                case "805":
                    return true;

                case "806":
                    return true;

                case "807":
                    return true;

                // 999 is the only listed code above 807.
                case "999":
                    return true;
                // Any text not matched above, null included, returns false.
                default:
                    return false;
            }

        }

        /// <summary>
        /// Builds an access-key string from the branch state code, database date, CNPJ, model,
        /// series, number and emission type. It returns an empty string when the branch row is
        /// missing. TpEmisPar is both input and output: on return it holds the emission type the
        /// key was built with.
        /// </summary>
        public string GerarChavePbm(long lngNrNF, string strSerie, ref enumTpEmis TpEmisPar)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet mDataSetLocal = new DataSet();

            PDV_CX_NFCE clsCtNFe = new PDV_CX_NFCE();
            Venda clsVd = new Venda(_CnDB);
            ZalreRo.Objetos.enumTipoAmbiente eTpAmb;

            int intDigito = 0;

            // The ContigenciaManual setting is read from the ParametrosCaixa section with false as
            // its default. When true, it forces contingency regardless of what the caller passed.
            bool booContigencia = clsFuncoes.GetConfig("ParametrosCaixa", "ContigenciaManual", false).ToBool();

            ZalreRo.Objetos.enumTipoEmissao eTpEmis = ZalreRo.Objetos.enumTipoEmissao.Normal;
            // Contingency is chosen when either the setting or the incoming TpEmisPar asks for it.
            // The chosen library value is ContigenciaFSDA, whose integer later becomes the
            // emission-type digit of the key.
            if (booContigencia || TpEmisPar == enumTpEmis.TpEmisConting)
            {
                TpEmisPar = enumTpEmis.TpEmisConting;
                eTpEmis = ZalreRo.Objetos.enumTipoEmissao.ContigenciaFSDA;
            }
            else
            {
                // Otherwise TpEmisPar is reset to normal, so the caller always receives back the
                // value used in the key.
                TpEmisPar = enumTpEmis.TpEmisNormal;
                eTpEmis = ZalreRo.Objetos.enumTipoEmissao.Normal;
            }

            // The same branch query as in InutilzarNFCE; in this method only cd_uf_ibge is read
            // from the resulting row.
            strSQL.Clear();
            strSQL.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
            strSQL.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
            strSQL.Append("     COALESCE(prc_filial.cep, '') as cep,");
            strSQL.Append("     COALESCE(prc_filial.cgc, '') as cgc,");
            strSQL.Append("     COALESCE(prc_filial.insc_est,'') as insc_est,");
            strSQL.Append("     COALESCE(prc_filial.insc_muni,'') as insc_muni,");
            strSQL.Append("     COALESCE(prc_filial.tel,'') as tel,");
            strSQL.Append("     glb_cid.uf, prc_filial.bairro, prc_filial.complemento,");
            strSQL.Append("     prc_filial.end_filial, glb_cid.ds_cid, prc_filial.nm_fant, prc_filial.rz_filial");
            strSQL.Append(" FROM prc_filial");
            strSQL.Append("     INNER JOIN glb_cid");
            strSQL.Append("         ON prc_filial.cd_cid = glb_cid.cd_cid");
            strSQL.Append(" WHERE prc_filial.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND prc_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());

            // Without a branch row, the operator gets a critical message and the method returns an
            // empty string instead of a key.
            if (!_CnDB.getReg(ref mDataSetLocal, strSQL, 1))
            {
                Mensagem("Dados da filial não encontrados para transmissão da NFCe.", enumTpMensagem.Critica);
                return "";
            }
            DataRow drTable = mDataSetLocal.Tables[0].Rows[0];

            // The environment is chosen and logged through GravaLog in the same way as in
            // InutilzarNFCE.
            if (AMBIENTE_PRODUCAO_NFCE)
            {
                GravaLog("EM AMBIENTE DE PRODUCAO");
                eTpAmb = ZalreRo.Objetos.enumTipoAmbiente.Producao;
            }
            else
            {
                GravaLog("EM AMBIENTE DE HOMOLOGACAO");
                eTpAmb = ZalreRo.Objetos.enumTipoAmbiente.Homolagacao;
            }
            // The key starts with the state code exactly as stored, with no padding, followed by
            // two character pairs cut from the database UTC date-time string at offsets 2 and 5.
            // For a string beginning "2024-03-", these are "24" and "03". getDataHoraDBUtc is
            // called twice, so the two cuts come from separate reads.
            string NNF = drTable["cd_uf_ibge"].ToString() + _CnDB.getDataHoraDBUtc("", 0).Substring(2, 2) + _CnDB.getDataHoraDBUtc("", 0).Substring(5, 2);
            // CNPJ digits are zero-padded to 14, so digits 123 become 00000000000123. The leading
            // "0" keeps Convert.ToInt64 from failing when LimpaNumeros leaves no digits.
            NNF = NNF + Convert.ToInt64("0" + clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc)).ToString("00000000000000");
            // For an enum, GetHashCode returns its underlying integer, which is written here as
            // the two-digit model field.
            NNF = NNF + Convert.ToInt32(ZalreRo.Objetos.enumMod.NFCe.GetHashCode()).ToString("00");
            string strSerieNot;
            // strSerieNot is the key body without its check digit: series as three digits, number
            // as nine, emission type as one, then the number again as eight. Series "1" and number
            // 123 give "001", "000000123", the type digit and "00000123". ToString pads but never
            // truncates, so a number above 99999999 yields a longer last field and a longer key.
            strSerieNot = NNF + strSerie.ToInt32().Formatar("000") + lngNrNF.ToString("000000000") + ((int)eTpEmis).ToString("0") + lngNrNF.ToString("00000000");

            // In either branch, GerarDigito computes the check digit from strSerieNot.
            if (intDigito == 0)
            {
                intDigito = GerarDigito(strSerieNot);
            }
            else
            {
                intDigito = GerarDigito(strSerieNot);
            }

            // The same segments are appended to NNF, followed by the check digit. With a two-digit
            // state code and every part within its width, the result has 2+4+14+2+3+9+1+8+1 = 44
            // characters.
            NNF = NNF + strSerie.ToInt32().Formatar("000") + lngNrNF.ToString("000000000") + ((int)eTpEmis).ToString("0") + lngNrNF.ToString("00000000") + intDigito.ToString("0");

            // The key is returned as one unbroken string with no separators.
            return NNF;
        }

        /// <summary>
        /// Shows sMensagem as a dialog of the given severity, unless booReenvContingencia is set.
        /// In that case the text goes only to LogContingencia and the switch is skipped.
        /// </summary>
        public void Mensagem(string sMensagem, enumTpMensagem eTpMensagem)
        {
            if (booReenvContingencia)
            {
                LogContingencia(sMensagem);
                return;
            }

            // Only Informacao, Advertencia and Critica are handled; any other enum value shows
            // nothing and returns silently.
            switch (eTpMensagem)
            {
                case enumTpMensagem.Informacao:
                    clsFuncoes.Informacao(sMensagem);
                    break;
                case enumTpMensagem.Advertencia:
                    clsFuncoes.Advertencia(sMensagem);
                    break;
                case enumTpMensagem.Critica:
                    clsFuncoes.Critica(sMensagem);
                    break;
            }
        }

        /// <summary>
        /// Writes a line either to LogContingencia, while booReenvContingencia is set, or to the
        /// system log otherwise, never to both in one call.
        /// </summary>
        public void GravaLog(string strDsOperacao)
        {
            if (booReenvContingencia)
            {
                LogContingencia(strDsOperacao);
                return;
            }
            // The two false arguments are passed unchanged to LogSistema, matching the direct
            // LogSistema calls elsewhere in this class.
            clsFuncoes.LogSistema(strDsOperacao, false, false);
        }
    }
}
