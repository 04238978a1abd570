/*
 * Handles one step of a CliSitef exchange. It decodes the text in _bBuffer and reads the
 * field-type code in _iTipoCampo and the command code in _iProxComando. The field switch runs
 * first and copies values into objOperTEF: payment data goes into RespPgto, and PBM data goes into
 * RespAutPBM, whose per-medicine entries in ProdsPBM are addressed through _iMedicamento. The
 * command switch runs second, on the same _strBuffer, which the field switch may already have
 * replaced. It shows messages, asks yes/no questions or starts a collection. Any reply is written
 * back into _bBuffer as null-terminated text. Several fields carry state from one call to the
 * next: _iMedicamento, _iOpcaoSel, MensagemTelaColeta and the collection flags.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Text;
using System.Windows.Forms;
using static PDVNFCe.TEF.clsRespTEF.clsRespAutPBM;

namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF, IDisposable, PDVNFCe.RecargaCel.iRecargaCelular, GiftCard.IGiftCard
    {

        /// <summary>
        /// Called once per step of the exchange with the current field and command codes already
        /// held in fields. objOperTEF is passed by ref so the display and collection helpers
        /// receive the same operation object. Per-medicine cases index ProdsPBM with _iMedicamento,
        /// so an earlier 1011, 1012 or 4015 step must have left that index inside the list.
        /// </summary>
        private void _RotinaColeta(ref clsOperTEF objOperTEF)
        {

            //Bandeira
            if (_iTipoCampo == 1012)
            {

            }
            //Lista medicamentos disponiveis na maquininha
            if (_iProxComando == 29 & _iTipoCampo == 4031)
            {

            }

            // Decodes the whole byte buffer as ASCII. Any byte above 127 becomes '?' here, so
            // accented text from the buffer does not survive this step.
            _strBuffer = Encoding.ASCII.GetString(_bBuffer);
            // The first null marks the end of the data. For example, decoded text "ABC" followed
            // by a null and padding gives length 3.
            _iTamanhoBuffer = _strBuffer.IndexOf("\0");
            // When there is no null at all, the full buffer length is used and nothing is cut.
            if (_iTamanhoBuffer < 0)
                _iTamanhoBuffer = _bBuffer.Length;

            // With length 0 (the buffer starts with a null) no cut is made. Trim does not remove
            // '\0', so _strBuffer then still begins with the null character. Command 22 checks for
            // exactly that leading null.
            if (_iTamanhoBuffer > 0)
                _strBuffer = (_strBuffer).Left(_iTamanhoBuffer).Trim();

            _strBuffer = _strBuffer.Trim();
            // Gift-card operations log every field type together with its raw text.
            if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGiftCard)
            {
                clsFuncoes.LogSistema($"Tipo campo:{_iTipoCampo} e retorno TEF\n\r : {_strBuffer}", false, false);
            }
            if (_strBuffer == "2995" & objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMVenda)
            {

            }
            // Both collection flags are cleared on every call, so only the cases below that ask
            // for typing or a password turn them back on. _bColetaNrParcela is not part of this
            // reset.
            _bColetaSenha = false;
            _bColetaDigitacao = false;


            // The first dispatch acts on the field type. It stores data, shows text or prepares a
            // reply in _bBuffer.
            switch (_iTipoCampo)
            {
                // -1 carries no field, so nothing is stored.
                case -1:
                    break;
                case 0:
                    // Field 0 only updates the on-screen message while authorization is pending.
                    _DisplayMensagens(ref objOperTEF, "Solicitando autorização...", "");
                    break;
                case 100:
                    // The modality code is the leading four characters of the text after
                    // LimpaNumeros. The payment-document type is the first two of those. For
                    // example, cleaned text 012345 gives modality 0123 and document type 01.
                    objOperTEF.RespPgto.sCodModalidade = _strBuffer.ToString().LimpaNumeros().Left(4);
                    objOperTEF.RespPgto.sTpDocPagamento = objOperTEF.RespPgto.sCodModalidade.Left(2);
                    clsFuncoes.LogSistema($" TIPOCAMPO 100 CD-MODALIDADE / TIPODOCPAG: {objOperTEF.RespPgto.sCodModalidade}/{objOperTEF.RespPgto.sTpDocPagamento}", false, false);
                    break;
                case 101:
                    // Field 101 is shown as received.
                    _DisplayMensagens(ref objOperTEF, _strBuffer, "");
                    break;
                case 102:
                    // The receipt text is cleaned in place through ref before it is stored. Field
                    // 112 follows the same path.
                    _LimpaTextoCupom(ref _strBuffer);
                    objOperTEF.RespPgto.sDsPgtoCupom = _strBuffer;
                    break;
                case 111:
                    // The message uses sDsPgtoCupom stored by an earlier 102 or 112 field, not the
                    // current buffer.
                    _DisplayMensagens(ref objOperTEF, "Modalidade de cancelamento: " + objOperTEF.RespPgto.sDsPgtoCupom, "");
                    // On Linux the message loop is pumped so the label change is painted before
                    // the exchange continues. The same pattern recurs in 512, 517 and 591.
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();
                    break;
                case 112:
                    _LimpaTextoCupom(ref _strBuffer);
                    objOperTEF.RespPgto.sDsPgtoCupom = _strBuffer;
                    break;
                case 120:
                    // Field 120 stores the check authentication text unchanged.
                    objOperTEF.RespPgto.sAutenticacaoCheque = _strBuffer;
                    clsFuncoes.LogSistema($"TIPOCAMPO 120 sAutenticacaoCheque:{objOperTEF.RespPgto.sAutenticacaoCheque}", false, false);
                    break;
                case 121:
                    // The customer receipt is always stored. The non-short-circuit '|' tests both
                    // spellings of the reprint marker.
                    objOperTEF.RespPgto.sComprovanteCliente = _strBuffer.Trim();
                    if (_strBuffer.IndexOf("RE-IMPRESSAO") >= 0 | _strBuffer.IndexOf("REIMPRESSAO") >= 0)
                    {
                        // When the text is a reprint, the selected option becomes the reprint
                        // option. The same text also becomes the store receipt, because no
                        // separate 122 field is relied on in that case.
                        _iOpcaoSel = enumOpcaoSel.eOpcaoReimpressao.GetHashCode();
                        objOperTEF.RespPgto.sComprovanteLoja = _strBuffer.Trim();
                    }
                    break;
                case 122:
                    // Field 122 overwrites whatever store receipt a reprint under 121 may have
                    // set.
                    objOperTEF.RespPgto.sComprovanteLoja = _strBuffer.Trim();
                    break;
                case 123:
                    // The receipt type is the first two characters read as an integer.
                    _TpComprovante = _strBuffer.Trim().Left(2).ToInt32();
                    break;
                case 130:
                    // The withdrawal amount is only taken when the next command is 0. With any
                    // other command the field is ignored.
                    if (_iProxComando == 0)
                    {
                        objOperTEF.RespPgto.dblVlSaque = ((object)_strBuffer).ToDouble();
                        clsFuncoes.LogSistema($"TIPOCAMPO 130 Valor de Saque:{objOperTEF.RespPgto.dblVlSaque}", false, false);
                    }
                    break;
                case 131:
                    // The network code keeps only what LimpaNumeros leaves after trimming. Fields
                    // 132 and 133 do the same for brand code and NSU.
                    objOperTEF.RespPgto.sCodRede = _strBuffer.Trim().LimpaNumeros();
                    clsFuncoes.LogSistema($"TIPOCAMPO 131 Codigo de rede:{objOperTEF.RespPgto.sCodRede}", false, false);
                    break;
                case 132:
                    objOperTEF.RespPgto.sCodBandeira = _strBuffer.Trim().LimpaNumeros();
                    clsFuncoes.LogSistema($"TIPOCAMPO 132 Codigo da bandeira:{objOperTEF.RespPgto.sCodBandeira}", false, false);
                    break;
                case 133:
                    objOperTEF.RespPgto.sNsuTEF = _strBuffer.Trim().LimpaNumeros();
                    clsFuncoes.LogSistema($"TIPOCAMPO 133 NSU Sitef:{objOperTEF.RespPgto.sNsuTEF}", false, false);
                    break;
                case 134:
                    _strBuffer = _strBuffer.Trim().LimpaNumeros();
                    // The receipt number is capped at 15 characters. For example, an 18-digit
                    // value keeps its first 15 digits.
                    if (_strBuffer.Length > 15)
                        objOperTEF.RespPgto.sNrComprovante = _strBuffer.Left(15);
                    else
                        objOperTEF.RespPgto.sNrComprovante = _strBuffer;
                    clsFuncoes.LogSistema($"TIPOCAMPO 134 NrComprovante:{objOperTEF.RespPgto.sNrComprovante}", false, false);
                    break;
                case 135:
                    // An empty authorization number is normalized to string.Empty before logging.
                    objOperTEF.RespPgto.sNrAutorizacao = _strBuffer.Trim();
                    if (string.IsNullOrEmpty(objOperTEF.RespPgto.sNrAutorizacao))
                        objOperTEF.RespPgto.sNrAutorizacao = string.Empty;
                    // For EPharma, _iMedicamento becomes -1. The next 4015 field then sees index
                    // -1 and appends a new product entry instead of writing into the previous one.
                    if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.EPharma)
                    {
                        _iMedicamento = -1;
                    }
                    clsFuncoes.LogSistema($"TIPOCAMPO 135 NSU host Autorizador(NrAutorizacao):{objOperTEF.RespPgto.sNrAutorizacao}", false, false);
                    break;
                case 136:
                    // Only the first six characters are kept as the card BIN.
                    objOperTEF.RespPgto.sBinCartao = _strBuffer.Trim().Left(6);
                    clsFuncoes.LogSistema($"TIPOCAMPO 136 BIN Cartão:{objOperTEF.RespPgto.sBinCartao}", false, false);
                    break;
                case 137:
                    double Pts = _strBuffer.ToDouble();
                    break;
                case 138:
                    // Field 138 is read as a number straight into the operation's Dotz balance.
                    objOperTEF.dblSaldoPagoDotz = _strBuffer.ToDouble();
                    break;
                case 156:
                    // The institution name is stored and shown to the operator.
                    objOperTEF.RespPgto.sDsBandeira = _strBuffer.Trim();
                    _DisplayMensagens(ref objOperTEF, objOperTEF.RespPgto.sDsBandeira, "");
                    // When the brand code from field 132 reads as zero, it is derived from
                    // modality (field 100), the current code and the name. This only works if
                    // those fields arrived before 156.
                    if (objOperTEF.RespPgto.sCodBandeira.ToInt32() == 0)
                        objOperTEF.RespPgto.sCodBandeira = _IdentificaCodigoBandeira(objOperTEF.RespPgto.sCodModalidade, objOperTEF.RespPgto.sCodBandeira, objOperTEF.RespPgto.sDsBandeira).ToString();
                    clsFuncoes.LogSistema($"TIPOCAMPO 156 Nome da instuicao:{objOperTEF.RespPgto.sDsBandeira}", false, false);
                    break;
                case 157:
                    _strBuffer = _strBuffer.Trim().LimpaNumeros();
                    // Same 15-character cap as field 134. For example, 20 digits keep the first
                    // 15.
                    if (_strBuffer.Length > 15)
                        objOperTEF.RespPgto.sCodEstabelecimento = _strBuffer.Left(15);
                    else
                        objOperTEF.RespPgto.sCodEstabelecimento = _strBuffer;
                    clsFuncoes.LogSistema($"TIPOCAMPO 157 sCodEstabelecimento:{objOperTEF.RespPgto.sCodEstabelecimento}", false, false);
                    break;
                case 160:
                    // Field 160 asks for typed input without a password. Field 162 does the same.
                    _bColetaDigitacao = true;
                    break;
                case 161:

                    break;
                case 162:
                    _bColetaDigitacao = true;
                    break;
                case 163:
                    break;
                case 164:
                    break;
                case 177:
                    if (_strBuffer.Trim().IsNumeric())
                    {
                        // A non-numeric complement leaves the previous integer untouched.
                        objOperTEF.RespAutPBM.intCampoComplementar = _strBuffer.Trim().ToInt32();
                    }
                    break;
                case 178:
                    if (_strBuffer.Trim().Length > 0)
                    {
                        // An empty complement leaves the previous text untouched.
                        objOperTEF.RespAutPBM.sCampoComplementar = _strBuffer.Trim();
                    }
                    break;
                case 211:
                    //Protocolo Nome do convênio
                    break;
                case 500:
                    // Field 500 turns on both password and typed collection.
                    _bColetaSenha = true;
                    _bColetaDigitacao = true;
                    break;
                case 502:
                    // Field 502 is shown as received.
                    _DisplayMensagens(ref objOperTEF, _strBuffer.ToString(), "");
                    break;
                case 504:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGiftCard)
                        objOperTEF.dblValorPgto = PDVNFCe.Basicos.ExtensionMethods.ToDouble(((object)((_strBuffer.ToDouble() / 100))).Formatar("N2"));
                    break;
                case 505:
                    // Field 505 asks for typed input and marks that the number of installments is
                    // being collected.
                    _bColetaDigitacao = true;
                    _bColetaNrParcela = true;
                    break;
                case 506:
                    // The due date comes from the check at position _iContCheque. That counter
                    // must point inside lstCheques, otherwise the indexer throws.
                    DateTime dt_vencto = objOperTEF.ConsCheque.lstCheques[_iContCheque].dt_vencto;
                    // The reply is the date as eight characters in ddMMyyyy order followed by a
                    // null, so the reader stops at the null as it does when decoding.
                    _strBuffer = dt_vencto.FormatarData("ddMMyyyy") + "\0";
                    // The reply is padded with spaces to a total width of 20000 minus its own
                    // length. For example, a 9-character reply becomes 19991 characters before
                    // UTF-8 encoding. Every reply in this method uses this same layout.
                    _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                    break;
                case 507:
                    // Asks the operator. Yes answers 0 (first installment paid now) and No answers
                    // 1.
                    if (clsFuncoes.Pergunta("Primeira parcela à Vista?", false) == DialogResult.Yes)
                        _strBuffer = "0\0"; //Primeira Parcela Vista
                    else
                        _strBuffer = "1\0"; //Primeira Parcela Pré-Datada
                    _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                    break;
                case 508:
                    // Field 508 only shows the prompt; the interval itself is not set here.
                    _DisplayMensagens(ref objOperTEF, "Informe o intervalo em dias entre as parcelas.", "");
                    break;
                case 509:
                    // Yes answers 0 and No answers 1, in the same format as field 507.
                    if (clsFuncoes.Pergunta("Parcelas com mês Fechado?", false) == DialogResult.Yes)
                        _strBuffer = "0\0";//Parcelas com Mês Fechado(ddComFeriasDesconsiderFds)
                    else
                        _strBuffer = "1\0";
                    _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                    break;
                case 510:
                    break;
                case 511:
                    // The CDC installment count is appended to the message, and the selected
                    // option becomes the CDC consultation.
                    _DisplayMensagens(ref objOperTEF, "Número de parcelas CDC." + _strBuffer.Trim(), "");
                    _iOpcaoSel = enumOpcaoSel.eOpcaoConsCDC.GetHashCode();
                    break;
                case 512:
                    // Field 512 asks for the card number and switches on typed collection.
                    _DisplayMensagens(ref objOperTEF, "Digite o número do cartão.", "");
                    _bColetaDigitacao = true;
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMVenda)
                    {
                        // For a FuncCard PBM sale the card number is answered automatically. The
                        // reply is the PBM authorization number from field 1030, formatted to 13
                        // characters with '0'.
                        if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.FuncCard)
                        {
                            _strBuffer = objOperTEF.RespAutPBM.sNrAutorizacaoPBM.FormatarTexto(13, '0') + "\0";
                            // Unlike the other replies, the padding character here is '0' instead
                            // of a space.
                            _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, '0'));
                            // Returning here skips the password rule below and the whole command
                            // switch for this call.
                            return;
                        }
                    }
                    // A password is required for card entry except for PBM cancellation, capture,
                    // pre-authorization and gift card operations.
                    switch (objOperTEF.eTpOperacaoTEF)
                    {
                        case enumCartaoTpOperacaoTEF.TpOperPBMCancelamento:
                        case enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao:
                        case enumCartaoTpOperacaoTEF.TpOperPBMPreAutorizacao:
                        case enumCartaoTpOperacaoTEF.TpOperGiftCard:
                            _bColetaSenha = false;
                            break;
                        default:
                            _bColetaSenha = true;
                            break;
                    }
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();
                    break;
                case 513:
                    // Expiry (513) and security code (514) both collect typed input with the
                    // password flag set.
                    _DisplayMensagens(ref objOperTEF, "Forneça o vencimento do cartão (MMAA).", "");
                    _bColetaSenha = true;
                    _bColetaDigitacao = true;
                    break;
                case 514:
                    _DisplayMensagens(ref objOperTEF, "Forneça o codigo de segurança.", "");
                    _bColetaSenha = true;
                    _bColetaDigitacao = true;
                    break;
                case 515:
                    // Fields 515 and 519 only switch on typed collection.
                    _bColetaDigitacao = true;
                    break;
                case 519:
                    _bColetaDigitacao = true;
                    break;
                case 517:
                    // Field 517 shows the check prompt and selects the check consultation option.
                    _DisplayMensagens(ref objOperTEF, "Informe os dados do cheque.", "");
                    _iOpcaoSel = enumOpcaoSel.eOpcaoConsCheque.GetHashCode();
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();
                    break;
                case 529:
                    // Takes the month/year of the current check, again indexed by _iContCheque.
                    var mes_ano_cnt_chq = objOperTEF.ConsCheque.lstCheques[_iContCheque].mes_ano_cnt_chq;
                    // The reply is six characters in MMyyyy order followed by a null.
                    _strBuffer = mes_ano_cnt_chq.FormatarData("MMyyyy") + "\0";
                    _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                    break;
                case 532:
                    // Replies with how many checks are listed. For example, 3 checks give "3" plus
                    // a null.
                    _strBuffer = objOperTEF.ConsCheque.lstCheques.Count.ToString() + "\0";
                    _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                    break;
                case 590:
                    // The message shows the operator name stored by an earlier call. The new value
                    // from the buffer only replaces it afterwards.
                    _DisplayMensagens(ref objOperTEF, objOperTEF.RespPgto.sOperadoraCel, "");
                    _iOpcaoSel = (int)enumOpcaoSel.eOpcaoRecargaCel;
                    objOperTEF.RespPgto.sOperadoraCel = _strBuffer.Trim();
                    clsFuncoes.LogSistema($"Lista operadoras telefone: {objOperTEF.RespPgto.sOperadoraCel}", false, false);
                    break;
                case 591:

                    // Separators are removed before dividing by 100. For example, "15,00" becomes
                    // "1500" and then 15. The numeric test runs on the text before separators are
                    // removed.
                    if (_strBuffer.Trim().IsNumeric())
                    {
                        objOperTEF.RespPgto.dblValorRecarga = ((object)(_strBuffer.Trim().Replace(",", "").Replace(".", "").ToDouble() / 100)).ToDouble();
                        clsFuncoes.LogSistema($"Valor Recarga: {objOperTEF.RespPgto.dblValorRecarga}", false, false);
                    }
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                        Application.DoEvents();

                    break;
                case 597:
                    // With no numeric operator code, the operator is told, _iContinua becomes -1
                    // and _intRetTEF becomes -2. Those values are left for the caller.
                    if (!_strBuffer.Trim().IsNumeric())
                    {
                        clsFuncoes.Informacao("Código da Operadora que atendeu a recarga não retornada pela Clisitef.dll");
                        _iContinua = -1;
                        _intRetTEF = -2; //Dll não retornou Código da operadora que realizou a recarga
                        clsFuncoes.LogSistema($"TIPOCAMPO 597 Código da Operadora que atendeu a recarga não retornada pela Clisitef.dll", false, false);
                    }
                    else
                    {
                        // The operator code that served the recharge is stored trimmed.
                        objOperTEF.RespPgto.sNrOperCel = _strBuffer.Trim();
                        clsFuncoes.LogSistema($"TIPOCAMPO 597 Código da Operadora que atendeu a recarga:{objOperTEF.RespPgto.sNrOperCel}", false, false);
                    }
                    break;
                case 1010:
                    if (_strBuffer.Trim().IsNumeric())
                    {
                        // The medicine count is stored only when the text is numeric.
                        objOperTEF.RespAutPBM.intQtdeMedicamentosPBM = _strBuffer.Trim().ToInt32();
                        clsFuncoes.LogSistema($"TIPOCAMPO 1010 Quantidade de medicamentos: {objOperTEF.RespAutPBM.intQtdeMedicamentosPBM}", false, false);
                    }
                    break;
                case 1011:
                    if (_strBuffer.Trim().IsNumeric())
                    {
                        // The item number arrives one-based and becomes a zero-based index. For
                        // example, "1" gives 0.
                        _iMedicamento = _strBuffer.Trim().ToInt32() - 1;
                        // For a FuncCard capture the incoming number is not used as the index. A
                        // new empty product is appended instead, and the index points to it. With
                        // two entries already present, the index becomes 2.
                        if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao & objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.FuncCard)
                        {
                            clsMedicamentosPBM objMedicamento = new clsMedicamentosPBM();
                            objOperTEF.RespAutPBM.ProdsPBM.Add(objMedicamento);
                            _iMedicamento = objOperTEF.RespAutPBM.ProdsPBM.Count - 1;
                            objMedicamento = null;
                        }
                    }
                    break;
                case 1012:
                    // Medicine codes are recorded only during PBM capture.
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        // For every PBM type except FuncCard, each code field appends its own
                        // product. The count is kept equal to the list size, so three 1012 fields
                        // give three entries and a count of 3.
                        if (objOperTEF.RespAutPBM.eTipoPBM != enumTpConv.FuncCard)
                        {
                            clsMedicamentosPBM objMedicamento = new clsMedicamentosPBM();
                            objOperTEF.RespAutPBM.ProdsPBM.Add(objMedicamento);
                            _iMedicamento = objOperTEF.RespAutPBM.ProdsPBM.Count - 1;
                            objOperTEF.RespAutPBM.intQtdeMedicamentosPBM = objOperTEF.RespAutPBM.ProdsPBM.Count;
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sCodigoMedicamento = _strBuffer.Trim().ToString();
                            objMedicamento = null;
                        }
                        else
                        {
                            // For FuncCard the entry already appended by field 1011 receives the
                            // code, so 1011 must come before 1012.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sCodigoMedicamento = _strBuffer.Trim().ToString();
                        }
                    }
                    break;
                case 1013:
                    // From here on, most per-medicine fields apply only during capture and write
                    // into ProdsPBM at _iMedicamento. A value outside the list throws.
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // The authorized quantity is stored as an integer only when the text
                            // is numeric.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intQtdeAutorizada = _strBuffer.Trim().ToInt32();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1013 Qtde autorizada PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intQtdeAutorizada}", false, false);
                        }
                    }
                    break;
                case 1014:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Prices arrive in cents and are stored in currency units. For
                            // example, "1999" becomes 19.99. The same division by 100 is used for
                            // every price and percentage field below.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPMC = ((object)(((object)_strBuffer.Trim()).ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1014 Preco maximo de venda ao consumidor unitario em centavos PMC: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPMC}", false, false);
                        }
                    }
                    break;
                case 1015:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Recommended consumer price, in cents divided by 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoVendaRecomendado = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1015 Preco recomendado de venda ao consumidor unitario em centavos: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoVendaRecomendado}", false, false);
                        }
                    }
                    break;
                case 1016:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Unit price including the pharmacy reimbursement, in cents divided by
                            // 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitVendaConsumidorComReembolso = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1016 Valor unitário de venda à farmácia. Corresponde ao Valor de venda ao consumidor + Reembolso da farmácia: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitVendaConsumidorComReembolso}", false, false);
                        }
                    }
                    break;
                case 1017:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Pharmacy reimbursement per unit, in cents divided by 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitReembolFarmacia = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1017 Valor Reembolso Farmacia : {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitReembolFarmacia}", false, false);
                        }
                    }
                    break;
                case 1019:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Agreement subsidy per unit, in cents divided by 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlSubsidioConvenio = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1019 Valor SubsidioConvenio : {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlSubsidioConvenio}", false, false);
                        }
                    }
                    break;
                case 1020:
                    if (_strBuffer.Trim().Length > 0)
                    {
                        // This field and 1021 are kept for any operation type, but only when the
                        // text is not empty.
                        objOperTEF.RespAutPBM.sCNPJConvenio = _strBuffer.Trim();
                        clsFuncoes.LogSistema($"TIPOCAMPO 1020 CNPJ Convenio: {objOperTEF.RespAutPBM.sCNPJConvenio}", false, false);
                    }
                    break;
                case 1021:
                    if (_strBuffer.Trim().Length > 0)
                    {
                        objOperTEF.RespAutPBM.sCodigoPlanoDesc = _strBuffer.Trim();
                        clsFuncoes.LogSistema($"TIPOCAMPO 1021 sCodigoPlanoDesc: {objOperTEF.RespAutPBM.sCodigoPlanoDesc}", false, false);
                    }
                    break;
                case 1023:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The prescriber's registration text (1023) and its state (1024) are
                            // stored per medicine.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sCRMCRO = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1023 sCRMCRO: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sCRMCRO}", false, false);
                        }
                    }
                    break;
                case 1024:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sUFCRMCRO = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1024 sUFCRMCRO: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sUFCRMCRO}", false, false);
                        }
                    }
                    break;
                case 1029:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        _strBuffer = _strBuffer.Trim().ToString();
                        // An eight-character value is split 2/2/4 and joined with slashes. For
                        // example, text DDMMAAAA becomes DD/MM/AAAA, assuming Mid(2,2) yields the
                        // middle pair.
                        objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sDtReceita = _strBuffer.Left(2) + "/" + _strBuffer.Mid(2, 2) + "/" + _strBuffer.Right(4);
                        clsFuncoes.LogSistema($"TIPOCAMPO 1029 sDtReceita: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sDtReceita}", false, false);
                    }
                    break;
                case 1030:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMPreAutorizacao)//PréAutorizacao
                    {
                        // Recorded only in pre-authorization. Field 512 later sends this number
                        // back as the FuncCard card number.
                        objOperTEF.RespAutPBM.sNrAutorizacaoPBM = _strBuffer.Trim().ToString();
                        clsFuncoes.LogSistema($"TIPOCAMPO 1030 Número da Autorização PBM: {objOperTEF.RespAutPBM.sNrAutorizacaoPBM}", false, false);
                    }
                    break;
                case 1033:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Per-unit cash price (1033) and payroll price (1034), in cents
                            // divided by 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitPgtoAvista = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1033 dblVlUnitPgtoAvista PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitPgtoAvista}", false, false);
                        }
                    }
                    break;
                case 1034:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitPgtoEmFolha = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1034 dblVlUnitPgtoEmFolha PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlUnitPgtoEmFolha}", false, false);
                        }
                    }
                    break;
                case 1035:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Percentages also arrive scaled by 100. For example, "1250" becomes
                            // 12.5. Field 1036 follows the same rule.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPercDescComercialRepos = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1035 dblPercDescComercialRepos PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPercDescComercialRepos}", false, false);
                        }
                    }
                    break;
                case 1036:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPercComisPBMRepos = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1036 dblPercComisPBMRepos PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPercComisPBMRepos}", false, false);
                        }
                    }
                    break;
                case 1037:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The PBM payment modality text is kept only when not empty.
                            objOperTEF.RespAutPBM.sFrmModalidadePgtoPBM = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1037 sFrmModalidadePgtoPBM PBM: {objOperTEF.RespAutPBM.sFrmModalidadePgtoPBM}", false, false);
                        }
                    }
                    break;
                case 1038:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // The agreement code is read as a number without the division by 100
                            // used for prices.
                            objOperTEF.RespAutPBM.dblCdConvenio = ((object)(_strBuffer.Trim())).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1038 sFrmModalidadePgtoPBM PBM: {objOperTEF.RespAutPBM.dblCdConvenio}", false, false);
                        }
                    }
                    break;
                case 1039:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The agreement name is kept only when not empty.
                            objOperTEF.RespAutPBM.sNomeConvenio = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1039 sNomeConvenio PBM: {objOperTEF.RespAutPBM.sNomeConvenio}", false, false);
                        }
                    }
                    break;
                case 1040:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The medicine type is stored after N2 formatting instead of as raw
                            // text.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sTpMedicamento = ((object)_strBuffer.Trim()).Formatar("N2");
                            clsFuncoes.LogSistema($"TIPOCAMPO 1040 sNomeConvenio PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sTpMedicamento}", false, false);
                        }
                    }
                    break;
                case 1041:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The medicine description is stored per medicine.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sDescricaoMedicamento = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1041 sDescricaoMedicamento PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sDescricaoMedicamento}", false, false);
                        }
                    }
                    break;
                case 1042:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // The price-condition type is stored as an integer when numeric.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intTpPrecoCondicaoVenda = _strBuffer.Trim().ToInt32();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1042 intTpPrecoCondicaoVenda PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intTpPrecoCondicaoVenda}", false, false);
                        }
                    }
                    break;
                case 1043:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // PBM price (1043) and price charged (1044), in cents divided by 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPrecoNaPBM = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1043 dblPrecoNaPBM PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPrecoNaPBM}", false, false);
                        }
                    }
                    break;
                case 1044:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPrecoPraticado = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1044 dblPrecoPraticado PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPrecoPraticado}", false, false);
                        }
                    }
                    break;
                case 1045:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The per-medicine status text is stored when not empty.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sStatusMedicamento = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1045 sStatusMedicamento PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sStatusMedicamento}", false, false);
                        }
                    }
                    break;
                case 1046:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // The prescribed quantity is stored as an integer when numeric.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intQtdeReceitada = _strBuffer.Trim().ToInt32();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1046 intQtdeReceitada PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intQtdeReceitada}", false, false);
                        }
                    }
                    break;
                //1047	String	Código	Referência única do produto definida pelo parceiro.	Alfanumérico	50	3.4	Opcional
                case 1047:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The partner's product reference is stored per medicine when not
                            // empty.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sReferenciaProdPBM = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1047 sReferenciaProdPBM PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sReferenciaProdPBM}", false, false);
                        }
                    }
                    break;
                //1048	Número	Vendas PBM a vista 0 | Vendas PBM a cartão 1	Indicativo de venda PBM à vista ou à cartão:	Alfanumérico	1	3.4	Opcional
                case 1048:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // A numeric flag is stored as received. Any non-numeric text falls
                            // back to 0 instead of leaving the old value.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intIndicativoVendaPBMAvistaOuCartao = _strBuffer.Trim().ToInt32();
                            clsFuncoes.LogSistema($"TIPOCAMPO 1048 intIndicativoVendaPBMAvistaOuCartao PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intIndicativoVendaPBMAvistaOuCartao}", false, false);
                        }
                        else
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].intIndicativoVendaPBMAvistaOuCartao = 0;
                        }
                    }
                    break;
                case 1190:
                    // Only the last four characters of the embossed card number are kept.
                    objOperTEF.RespPgto.sEmbossoCartao = _strBuffer.Trim().Right(4);
                    clsFuncoes.LogSistema($"TIPOCAMPO 1190 Embosso Cartão:{objOperTEF.RespPgto.sEmbossoCartao}", false, false);
                    break;
                case 1319:
                    break;
                case 2141:
                    break;
                case 2603:
                    // Replies with the operation type's enum value as text. GetHashCode on an
                    // int-based enum returns that integer.
                    _strBuffer = objOperTEF.eTpOperacaoTEF.GetHashCode().ToString() + "\0";
                    _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                    break;
                case 2146:
                    break;
                case 4000:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // Fields 4000 to 4003 store PBM-level text only during capture and
                            // only when not empty.
                            objOperTEF.RespAutPBM.sStatusPreAut = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4000 sStatusPreAut PBM: {objOperTEF.RespAutPBM.sStatusPreAut}", false, false);
                        }
                    }
                    break;
                case 4001:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            objOperTEF.RespAutPBM.sCRF = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4001 CRF PBM: {objOperTEF.RespAutPBM.sCRF}", false, false);
                        }
                    }
                    break;
                case 4002:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            objOperTEF.RespAutPBM.sUFCRF = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4002 UF do CRF PBM: {objOperTEF.RespAutPBM.sUFCRF}", false, false);
                        }
                    }
                    break;
                case 4003:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            objOperTEF.RespAutPBM.sTipoVenda = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4003 Tipo de venda : {objOperTEF.RespAutPBM.sTipoVenda}", false, false);
                        }
                    }
                    break;
                case 4004:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // PBM totals (4004 to 4006) arrive in cents and are stored divided by
                            // 100.
                            objOperTEF.RespAutPBM.dblVlTotalPBM = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4004 Valor total PBM: {objOperTEF.RespAutPBM.dblVlTotalPBM}", false, false);
                        }
                    }
                    break;
                case 4005:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.dblVlAVistaPBM = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4005 Valor a vista PBM: {objOperTEF.RespAutPBM.dblVlAVistaPBM}", false, false);
                        }
                    }
                    break;
                case 4006:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.dblVlCartaoPBM = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4006 Valor cartão PBM: {objOperTEF.RespAutPBM.dblVlCartaoPBM}", false, false);
                        }
                    }
                    break;
                case 4007:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        // Where the "our number" goes depends on the PBM type. FuncCard and the
                        // default case keep one value for the whole authorization. EPharma keeps
                        // one per medicine at _iMedicamento.
                        switch (objOperTEF.RespAutPBM.eTipoPBM)
                        {
                            case enumTpConv.FuncCard:
                                objOperTEF.RespAutPBM.sNossoNumeroPBM = _strBuffer.Trim();
                                clsFuncoes.LogSistema($"TIPOCAMPO 4007 sNossoNumeroPBM FuncCard PBM: {objOperTEF.RespAutPBM.sNossoNumeroPBM}", false, false);
                                break;
                            case enumTpConv.EPharma:
                                objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sNossoNumeroMedicamentoPBM = _strBuffer.Trim();
                                clsFuncoes.LogSistema($"TIPOCAMPO 4007 sNossoNumeroMedicamentoPBM EPharma PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sNossoNumeroMedicamentoPBM}", false, false);
                                break;
                            default:
                                objOperTEF.RespAutPBM.sNossoNumeroPBM = _strBuffer.Trim();
                                clsFuncoes.LogSistema($"TIPOCAMPO 4007 sNossoNumeroPBM PBM: {objOperTEF.RespAutPBM.sNossoNumeroPBM}", false, false);
                                break;
                        }
                    }
                    break;
                case 4008:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            clsFuncoes.LogSistema($"TIPOCAMPO 4008 Percentual de desconto concedido pela administradora PBM (_strBuffer): {_strBuffer}", false, false);
                            // The raw text is logged before conversion so the scaled value can be
                            // compared with what arrived.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPercDesc = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4008 Percentual de desconto concedido pela administradora PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblPercDesc}", false, false);
                        }
                    }
                    break;
                case 4009:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Factory price (4009), acquisition price (4010) and transfer value
                            // (4011), all in cents divided by 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoFabrica = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4009 Preco aquisicao de fabrica concedido pela administradora PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoFabrica}", false, false);
                        }
                    }
                    break;
                case 4010:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoAquis = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4010 Preco de Aquisicao unitario em centavos PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoAquis}", false, false);
                        }
                    }
                    break;
                case 4011:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlRepasse = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4011 Valor de repasse  unitario em centavos PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlRepasse}", false, false);
                        }
                    }
                    break;
                case 4012:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The rejection reason is stored per medicine when not empty.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sMotivoRejeicao = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4012 Motivo de rejeicao PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sMotivoRejeicao}", false, false);
                        }
                    }
                    break;
                case 4014:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // The typed complementary data is stored here. Command 29 sends it
                            // back for TransCenter.
                            objOperTEF.RespAutPBM.sDadosComplementaresDigitados = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4014 Dados complementares coletados PBM: {objOperTEF.RespAutPBM.sDadosComplementaresDigitados}", false, false);
                        }
                    }
                    break;
                case 4015:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // A new product is appended when the list is empty, when the index is
                            // -1, or when the index equals the count. For example, with 2 entries
                            // and index 1 the entry is reused, but with index -1 or 2 a third
                            // entry is added and the index becomes 2.
                            if (!(objOperTEF.RespAutPBM.ProdsPBM.Count != 0 && _iMedicamento != -1) || _iMedicamento == objOperTEF.RespAutPBM.ProdsPBM.Count)
                            {
                                clsMedicamentosPBM objMedicamento = new clsMedicamentosPBM();
                                objOperTEF.RespAutPBM.ProdsPBM.Add(objMedicamento);
                                _iMedicamento = objOperTEF.RespAutPBM.ProdsPBM.Count - 1;
                                objMedicamento = null;
                            }
                            // The package type is written to whichever entry the index now points
                            // to.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].sTipoEmbalagem = _strBuffer.Trim();
                        }
                    }
                    break;
                case 4016:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // Gross price (4016), net price (4017) and the amount due from the
                            // store (4018), in cents divided by 100.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoBruto = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4016 Preço Bruto, em centavos PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoBruto}", false, false);
                        }
                    }
                    break;
                case 4017:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoLiquido = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4017 Preço Liquido, em centavos PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlPrecoLiquido}", false, false);
                        }
                    }
                    break;
                case 4018:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao)
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlReceberLoja = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4018 Valor a receber da Loja, em centavos PBM: {objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].dblVlReceberLoja}", false, false);
                        }
                    }
                    break;
                case 4019:
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMVenda)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            // Unlike its neighbours, this field is read only in a PBM sale, not in
                            // capture.
                            objOperTEF.RespAutPBM.sNrLoteCentral = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4019 sNrLoteCentral PBM: {objOperTEF.RespAutPBM.sNrLoteCentral}", false, false);
                        }
                    }
                    break;
                case 4021:
                    if (_strBuffer.Trim().IsNumeric())
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            // These totals are stored for any operation type. The numeric test
                            // runs twice with the same result.
                            objOperTEF.RespAutPBM.dblVlTotReceberLoja = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4021 dblVlTotReceberLoja PBM:{objOperTEF.RespAutPBM.dblVlTotReceberLoja}", false, false);
                        }
                    }
                    break;
                case 4022:
                    if (_strBuffer.Trim().IsNumeric())
                    {
                        if (_strBuffer.Trim().IsNumeric())
                        {
                            objOperTEF.RespAutPBM.dblVlSomaOperacao = ((object)(_strBuffer.Trim().ToDouble() / 100)).ToDouble();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4022 dblVlTotReceberLoja PBM:{objOperTEF.RespAutPBM.dblVlSomaOperacao}", false, false);
                        }
                    }
                    break;
                case 4028: //Protocolo Nome do convênio
                    break;
                case 4031:
                    //Quando a funcaoTEF for 590, esses dados serão obrigatórios
                    if (_iFuncaoTEF == 590)
                    {
                        if (_strBuffer.Trim().Length > 0)
                        {
                            objOperTEF.RespAutPBM.sCodigoOperadoraSel = _strBuffer.Trim();
                            clsFuncoes.LogSistema($"TIPOCAMPO 4031 Codigo da operadora selecionada PBM:{objOperTEF.RespAutPBM.sCodigoOperadoraSel}", false, false);
                        }
                    }
                    break;
                case 4032:
                    if (_strBuffer.Trim().Length > 0)
                    {
                        // A non-empty value replaces any customer receipt set by field 121.
                        objOperTEF.RespPgto.sComprovanteCliente = _strBuffer.Trim();
                    }
                    break;
                case 4033:
                    if (_strBuffer.Trim().Length > 0)
                    {
                        try
                        {
                            // The received code is zero-based and the enum is offset by one. For
                            // example, "0" maps to enum value 1. Exceptions, such as an index
                            // outside ProdsPBM, are swallowed, so the field is simply skipped.
                            objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].eTipoDocumentoCRMCRO = (enumTpDocCRMCRO)(_strBuffer.Trim().ToInt32() + 1);
                            clsFuncoes.LogSistema($"TIPOCAMPO 4033 eTipoDocumentoCRMCRO PBM:{objOperTEF.RespAutPBM.ProdsPBM[_iMedicamento].eTipoDocumentoCRMCRO}", false, false);
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    break;
                default:
                    // '&&' binds before '||', so codes 10 to 99, or exactly 3205, become the
                    // selected option. Other unknown codes are ignored.
                    if (_iTipoCampo >= 10 && _iTipoCampo <= 99 || _iTipoCampo == 3205)
                        _iOpcaoSel = _iTipoCampo;

                    break;
            }

            // The second dispatch acts on the command. It sees _strBuffer as the field switch left
            // it, including replies prepared there.
            switch (_iProxComando)
            {
                case -1:
                    break;
                case 0:
                    // Command 0 shows a waiting message while the library works.
                    _DisplayMensagens(ref objOperTEF, "Aguarde a operação com o TEF...", "");
                    break;
                case 1:
                    // Command 1 shows the text in the second message slot.
                    _DisplayMensagens(ref objOperTEF, "", _strBuffer.Trim());
                    break;
                case 2:
                    _DisplayMensagens(ref objOperTEF, _strBuffer.Trim(), "");
                    // The prompt is remembered so that a later command 21 can reuse it as the
                    // collection caption. Command 4 does the same.
                    MensagemTelaColeta = _strBuffer.Trim().ToString();
                    break;
                case 3:
                    // Which message slot is used depends on _iCont: zero uses the second slot,
                    // anything else the first.
                    if (_iCont == 0)
                    {
                        _DisplayMensagens(ref objOperTEF, "", _strBuffer.Trim());
                    }
                    else
                    {
                        _DisplayMensagens(ref objOperTEF, _strBuffer.Trim(), "");
                    }
                    break;
                case 4:
                    _DisplayMensagens(ref objOperTEF, _strBuffer.Trim(), "");
                    MensagemTelaColeta = _strBuffer.Trim().ToString();
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                case 12:
                    if (objOperTEF.LabelMsgCliente != null)
                        objOperTEF.LabelMsgOperador.Text = string.Empty;
                    break;
                case 13:
                    // Commands 13 and 14 clear both message slots.
                    _DisplayMensagens(ref objOperTEF, "", "");
                    break;
                case 14:
                    _DisplayMensagens(ref objOperTEF, "", "");
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    // When the field switch has already answered 0 or 1 (as fields 507 and 509
                    // do), the question is not asked again.
                    if (!_strBuffer.Trim().ToString().Equals("0") & !_strBuffer.Trim().ToString().Equals("1"))
                    {
                        // A question mentioning the communication test sets _bTesteComunicacao
                        // before the operator answers.
                        if (_strBuffer.Trim().IndexOf("teste de comunicacao") >= 0)
                        {
                            _bTesteComunicacao = true;
                        }

                        // Yes is sent as 0 and No as 1, in the same reply layout as the field
                        // answers.
                        if (clsFuncoes.Pergunta(_strBuffer.Trim(), false) == DialogResult.Yes)
                            _strBuffer = "0\0";
                        else
                            _strBuffer = "1\0";

                        _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                    }
                    break;
                case 21:
                    // A FuncCard PBM sale answers this menu automatically instead of asking the
                    // operator.
                    if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.FuncCard & objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMVenda)
                    {
                        _ColetaAutomatica(ref objOperTEF);
                    }
                    else
                    {
                        // When check consultation is enabled by parameter, check payments answer
                        // option 3 without a prompt.
                        if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPgtoChq & clsParametros.USA_CONSULTA_TELECHEQUE)
                        {
                            _strBuffer = "3\0";
                            _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                        }
                        else if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.TransCenter && _strBuffer.ToString().Contains("3:Numero Autorizacao"))///0 Leitura Codbarras || 1 Leitura QrCode || 3 Digitação
                        {
                            _strBuffer = "3\0";
                            _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                        }
                        else
                        {
                            // Otherwise a text collection starts with the caption remembered by
                            // command 2 or 4. That caption is empty if neither came earlier in
                            // this instance.
                            _IniciaColeta(MensagemTelaColeta, TypeCode.String, ref objOperTEF);
                        }
                    }
                    break;
                case 22:
                    string msg = string.Empty;
                    // A buffer that began with a null keeps it after decoding. In that case the
                    // first two characters are dropped, and text of two characters or fewer gives
                    // an empty message.
                    if (_strBuffer.Trim().Left(1) == "\0")
                    {
                        msg = _strBuffer.Trim().Length > 2 ? _strBuffer.Trim().Substring(2) : string.Empty;
                    }
                    else
                    {
                        msg = _strBuffer.Trim();
                    }
                    // The message is shown in a blocking information dialog.
                    clsFuncoes.Informacao(msg);
                    break;
                case 23:
                    // Command 23 makes the cancel button visible and enabled, when the operation
                    // has one.
                    if (objOperTEF.cmdCancel != null)
                    {
                        objOperTEF.cmdCancel.Visible = true;
                        objOperTEF.cmdCancel.Enabled = true;
                    }
                    break;
                case 24:
                    break;
                case 25:
                    break;
                case 26:
                    break;
                case 27:
                    break;
                case 28:
                    break;
                case 29:

                    // For TransCenter, command 29 sends back values stored earlier: the operator
                    // from field 4031 and the complementary data from field 4014. Other field
                    // types under this command get no reply.
                    if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.TransCenter)
                    {
                        switch (_iTipoCampo)
                        {
                            case 4031:
                                _strBuffer = objOperTEF.RespAutPBM.sCodigoOperadoraSel + "\0";
                                _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                                break;
                            case 4014:
                                _strBuffer = objOperTEF.RespAutPBM.sDadosComplementaresDigitados + "\0";
                                _bBuffer = Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));
                                break;
                        }
                    }
                    break;
                case 30:
                case 31:
                case 34:

                    // Commands 30, 31 and 34 all hand the answer to the automatic collection.
                    _ColetaAutomatica(ref objOperTEF);
                    break;
                case 35:
                    //MENSAGEM: Digite ou colete código de barras       TYPE-CODE: TEF-TYPECODE.INT
                    _IniciaColeta("Digite ou colete código de barras", TypeCode.Int32, ref objOperTEF);
                    _bColetaDigitacao = true;
                    break;
                case 32:
                    break;
                case 33:
                    break;

                case 838:
                    //Coletar automaticamente
                    _ColetaAutomatica(ref objOperTEF);
                    break;
            }
        }
    }
}
