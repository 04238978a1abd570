/*
 * Runs card transactions through the SiTef interactive interface and maps card brands to codes. A
 * transaction starts with IniciaFuncaoSiTefInterativo. ContinuaFuncaoSiTefInterativo and
 * _RotinaColeta are then called in turn for as long as the return code is 10000. The transaction
 * ends with a confirm or cancel through _FinalizaOperacaoTEF. _IniciaColeta answers a collection
 * prompt by writing into the shared _strBuffer and _bBuffer, which the next continue call passes
 * back. It can also set _bCancelamentoOperador, which the loops check before each step. Separate
 * helpers turn a modality and a brand description into a numeric brand code, and cut receipt text
 * at its terminator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.Forms;
namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF, PDVNFCe.RecargaCel.iRecargaCelular, PDVNFCe.GiftCard.IGiftCard, IDisposable
    {
        /// <summary>
        /// Returns 0 when the modality is not numeric. A credit brand that cannot be found also
        /// returns 0, while a debit brand that cannot be found falls back to the generic debit
        /// code. For example, modality "0201" with description "VISA" gives the credit VISA code,
        /// and modality "0101" with "MAESTRO" gives the debit MAESTRO code.
        /// </summary>
        private int _IdentificaCodigoBandeira(string sCodModalidade, string sCodBandeira, string sDsBandeira)
        {
            int intCdBandeira = 0;

            if (sCodModalidade.IsNumeric())
            {
                // Only the first two digits decide the modality, so "02" followed by any suffix
                // counts as credit.
                string sCodigoModalidade = sCodModalidade.Left(2);

                if (sCodigoModalidade == "02")
                {
                    // The lookup list is rebuilt on each call and set back to null right after the
                    // search, so it never stays in memory between lookups.
                    _CarregaListaBandeirasCredito();
                    // No default is set for credit, so intCdBandeira stays 0 when no key matches.
                    _LocalizaCodigoBandeira(ListBandeirasCredito, sDsBandeira, ref intCdBandeira); 
                    ListBandeirasCredito = null;
                }
                else
                {
                    _CarregaListaBandeirasDebito();
                    // Débito genérico como padrão quando a bandeira não for localizada
                    intCdBandeira = enumCodBandeirasDebito.CARTAO_DEBITO_GENERICO.GetHashCode();
                    // The generic code set just above survives when no key matches, because
                    // _LocalizaCodigoBandeira writes only on a match.
                    _LocalizaCodigoBandeira(ListBandeirasDebito, sDsBandeira, ref intCdBandeira);
                    ListBandeirasDebito = null;
                }
            }
            return intCdBandeira;
        }

        /// <summary>
        /// Runs SiTef function 590 interactively with the fiscal and operator buffers the caller
        /// supplies. Returns true only when SiTef ends with 0. The transaction is confirmed on that
        /// result and cancelled on any other.
        /// </summary>
        private bool SelecionaOperadoraTRNCentre(ref clsOperTEF objOperTEF, ref byte[] _byteValor, ref byte[] _byteDataFiscal, ref byte[] _byteHoraFiscal, ref byte[] _byteNrCupomFiscal, ref byte[] _byteOperador, ref byte[] _byteRestricoes)
        { 
            try
            {
                bool bConfirma = false;
                // _iFuncaoTEF is shared state. It is overwritten here, so a previous transaction's
                // function number does not carry over.
                _iFuncaoTEF = 590;
                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, _byteValor, _byteNrCupomFiscal, _byteDataFiscal, _byteHoraFiscal, _byteOperador,
                    _byteRestricoes);

                // A return of 10000 means SiTef has another step to run. Each pass sends the
                // current _bBuffer answer and lets _RotinaColeta handle the new command.
                while (_intRetTEF == 10000)
                {
                    // The flag is raised when the operator cancels in the collection form. Forcing
                    // -2 routes the result to the cancel branch below.
                    if (_bCancelamentoOperador)
                    {
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }

                    // DoEvents is called only on Linux, where it lets the form repaint and take
                    // clicks during the loop.
                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }

                    // The buffer size is reset to 20000 on every pass because
                    // ContinuaFuncaoSiTefInterativo receives it by value alongside _bBuffer.
                    _iTamanhoBuffer = 20000;
                    _intRetTEF = ContinuaFuncaoSiTefInterativo(ref _iProxComando, ref _iTipoCampo, ref _sIntTamanhoMinimo, ref _sIntTamanhoMaximo, _bBuffer, _iTamanhoBuffer, _iContinua);
                    _RotinaColeta(ref objOperTEF);
                }

                // -12 and -6 are reported as a customer cancel, -4 as out of memory, -5 ends
                // silently, and any other non-zero code is shown with its number.
                switch (_intRetTEF)
                {
                    case -12:
                    case -6:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    case 0:
                        bConfirma = true;
                        break;
                    case -2:
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4:
                        clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5:
                        break;
                    default:
                        clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF);
                        break;
                }
                // The flag is cleared so that the next transaction does not start already
                // cancelled. The cancel button is hidden again for the same reason.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                _DisplayMensagens(ref objOperTEF, "", "");

                // Only a result of 0 reaches the confirm path. Every other result, including a
                // customer cancel, ends with a cancel finalization.
                if (bConfirma)
                    _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, objOperTEF.sNrCupom,
                        objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                else
                    _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom,
                        objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                return bConfirma;
            }
            catch (Exception ex)
            {
                // The catch restores the same UI state as the normal path, but it does not
                // finalize the transaction in SiTef.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar consulta de operadoras Trn Centre" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Walks the list in its sorted key order and stops at the first key that contains the
        /// description. The description is searched inside the key, not the other way round. So
        /// "VISA" in the debit list matches "VISA VALE", and an empty description matches the first
        /// key, because IndexOf of an empty string returns 0.
        /// </summary>
        private void _LocalizaCodigoBandeira(SortedList sortList, string sDsBandeira, ref int intCdBanderia)
        {
            foreach (DictionaryEntry key in sortList)
            {
                if (key.Key.ToString().IndexOf(sDsBandeira) >= 0)
                {
                    // The value is a boxed enum member, and GetHashCode on an int-based enum gives
                    // its integer value. That integer becomes the brand code.
                    intCdBanderia = key.Value.GetHashCode();
                    break;
                }
            }
        }

        private void _CarregaListaBandeirasCredito()
        {
            // SortedList orders these keys alphabetically, so the insertion order shown here does
            // not affect which key matches first. The "OUTROS " key keeps its trailing space,
            // which is part of what the description must match.
            ListBandeirasCredito = new SortedList { { "OUTROS ", enumCodBandeirasCredito.CARTAO_OUTRO_TIPO }, { "VISA", enumCodBandeirasCredito.CARTAO_VISA }, { "MASTERCARD", enumCodBandeirasCredito.CARTAO_MASTERCARD }, { "DINERS", enumCodBandeirasCredito.CARTAO_DINERS }, { "AMEX", enumCodBandeirasCredito.CARTAO_AMEX }, { "SOLLO", enumCodBandeirasCredito.CARTAO_SOLLO }, { "SIDECARD", enumCodBandeirasCredito.CARTAO_SIDECARD }, { "PRIVATE LABEL", enumCodBandeirasCredito.CARTAO_PRIVATE_LABEL }, { "REDESHOP", enumCodBandeirasCredito.CARTAO_REDESHOP }, { "PAO DE ACUCAR", enumCodBandeirasCredito.CARTAO_PAO_ACUCAR }, { "FINIVEST", enumCodBandeirasCredito.CARTAO_FININVEST }, { "JCB", enumCodBandeirasCredito.CARTAO_JCB }, { "HIPERCARD", enumCodBandeirasCredito.CARTAO_HIPERCARD }, { "AURA", enumCodBandeirasCredito.CARTAO_AURA }, { "LOSANGO", enumCodBandeirasCredito.CARTAO_LOSANGO }, { "SOROCRED", enumCodBandeirasCredito.CARTAO_SOROCRED }, { "DISCOVERY", enumCodBandeirasCredito.CARTAO_DISCOVERY } };
        }
        /// <summary>
        /// Builds the answer to one SiTef collection prompt. The answer is either chosen
        /// automatically (preset installments, card entry mode, fees, PBM data, the Tricard option)
        /// or collected from the operator through frmTEFColeta. It is stored in _strBuffer and as
        /// UTF-8 bytes in _bBuffer, terminated by "\0". When no answer is written, the buffers keep
        /// their previous content.
        /// </summary>
        private void _IniciaColeta(string sMsgOperador, TypeCode tTipoDoCampo, ref clsOperTEF objOperTEF)
        {
            try
            {
                List<KeyValuePair<string, string>> KeyParLstOpcoes = new List<KeyValuePair<string, string>>();
                // SiTef sends the options as one string, cut here to the current buffer size.
                string strBufferTemp = _strBuffer.Trim().Left(_iTamanhoBuffer);

                // Preset installments are answered only once. _bColetaNrParcela is cleared below
                // so that later prompts go through the option list.
                if (objOperTEF.intNrParc > 0 & _bColetaNrParcela) //Para sitef passar numero de parcelas
                {
                    _strBuffer = objOperTEF.intNrParc + "\0"; //Informar o valor com "\0" no final para finalizar o texto(char de final de texto)
                    // The padding width is 20000 minus the text length. For 3 installments, "3\0"
                    // is padded with spaces to 19998 characters before it is encoded.
                    _bBuffer = System.Text.Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, ' '));//Converte !!pra tem que converter SEMPRE pra Utf8!!
                    _bColetaNrParcela = false; //fica bool pra que não entre em loop nessa rotina
                    clsFuncoes.LogSistema(" IniciaColetaLog: Parcela:" + objOperTEF.intNrParc + "ColetaAparcela" + _bColetaNrParcela + _strBuffer);
                }
                else if (strBufferTemp.Length > 0)
                {
                    // Each option has the form "code:description", and options are separated by
                    // ';'. For example, "1:A vista;2:Parcelado" gives two entries.
                    var sList = strBufferTemp.Split(';');

                    string sCodOpcao = string.Empty;
                    string sDescOpcao = string.Empty;

                    // With the store-financing-only setting on, option 2 for card-issuer financing
                    // is removed before the list is built. The check is case-insensitive, but the
                    // removal matches only the two spellings written here.
                    if (clsParametros.SITEF_LIMITAR_SOMENTE_FINANC_LOJA)
                    {
                        if (strBufferTemp.ToLower().IndexOf(";2:parcelado pela administradora") >= 0 || strBufferTemp.ToLower().IndexOf(";2:financ. adm.") >= 0) //parcelado pelo lojista ja vinha filtrado
                        {
                            strBufferTemp = strBufferTemp.Replace(";2:Parcelado pela Administradora", "");
                            strBufferTemp = strBufferTemp.Replace(";2:Financ. Adm.", "");
                            sList = strBufferTemp.Split(';');
                        }
                    }

                    //Para selecao cartao MAG - CHIP - DIGITADO
                    if (strBufferTemp.ToLower().ToString().IndexOf("1:magnetico/chip;") >= 0 && strBufferTemp.ToLower().ToString().IndexOf("2:digitado;") >= 0)
                    {
                        // When the card entry mode was already chosen earlier, the integer value
                        // of that choice is sent back and no form is shown. With TpCartaoAEscolher
                        // the code falls through and the menu is shown to the operator.
                        if (objOperTEF.eTpCartaoEscolha != enumCartaoTpEscolha.TpCartaoAEscolher)
                        {
                            _strBuffer = objOperTEF.eTpCartaoEscolha.GetHashCode() + "\0"; //magnetico
                            _bBuffer = System.Text.Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, '0'));   //Converte !!pra tem que converter SEMPRE pra Utf8!!
                            clsFuncoes.LogSistema(" IniciaColetaLog:  TpCartaoAEscolher " + _strBuffer);
                            return;
                        }
                    }
                    //nao passar taxa de embarque / taxa de servico
                    else if (strBufferTemp.ToLower().ToString().IndexOf("taxa de embarque") >= 0 || strBufferTemp.ToLower().ToString().IndexOf("taxa de servico") >= 0)
                    {
                        // Boarding-fee and service-fee prompts are always answered with 0. This
                        // check runs only when the prompt is not the card entry mode menu.
                        _strBuffer = "0" + "\0";
                        _bBuffer = System.Text.Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, '0'));   //Converte !!pra tem que converter SEMPRE pra Utf8!!
                        clsFuncoes.LogSistema(" IniciaColetaLog:  taxa de embarque " + _strBuffer);
                        return;
                    }


                    // The loop stops at the first empty entry, so a trailing ';' or an empty entry
                    // in the middle ends the list there.
                    for (int i = 0; i <= sList.GetUpperBound(0); i++)
                    {
                        if (string.IsNullOrEmpty(sList.GetValue(i).ToString())) break;

                        var sCompara = sList.GetValue(i)?.ToString() ?? string.Empty;

                        var sCompara2 = sCompara.ToUpper();
                        var bCompara = sCompara.Length > 0;
                        var bCompara1 = sCompara2.Contains("RECARGA"); //  recarga
                        var bCompara2 = sCompara2.Contains("RECARGA GIFT"); // recarga gift
                        var bCompara3 = objOperTEF.ehTelaRecarga;

                        // Entries containing "RECARGA" are hidden unless the screen is a recharge
                        // screen or the entry is a gift-card recharge. All other non-empty entries
                        // are kept.
                        if ((bCompara && !bCompara1) | bCompara3 | bCompara2)
                        {
                            if (sList.GetValue(i).ToString().IndexOf(':') >= 0)
                            {

                                string[] sList2 = sList.GetValue(i).ToString().Split(':');
                                if (sList2.GetUpperBound(0) >= 0)
                                {
                                    double? ValFin = 0;
                                    sCodOpcao = sList2.GetValue(0).ToString();
                                    // In WinForms labels "&" marks a mnemonic, so it is doubled
                                    // here to show a literal ampersand.
                                    sDescOpcao = sList.GetValue(i).ToString().Replace("&", "&&");

                                    // When _sCdEmpTEF equals this literal, the code looks for the
                                    // "DOTZ POR R$" label instead of "VALE-COMPRAS R$", and the
                                    // amount is read differently.
                                    var bDotz = _sCdEmpTEF.Equals("00000000");

                                    string sValeMeio = bDotz ? "DOTZ POR R$" : "VALE-COMPRAS R$";
                                    if (sDescOpcao.ToUpper().Contains(sValeMeio))
                                    {
                                        string sVal;
                                        // For "3:VALE-COMPRAS R$ 50,00 - X", the text after '$'
                                        // and before the next '-' is taken and trimmed, giving
                                        // "50,00".
                                        sVal = sDescOpcao.Split('$').GetValue(1).ToString().Split('-').GetValue(0).ToString().Trim();
                                        // In the other mode, dots become commas and everything
                                        // after '$' is used without trimming.
                                        sVal = bDotz ? sDescOpcao.Replace(".", ",").Split('$').GetValue(1).ToString() : sVal;
                                        ValFin = Convert.ToDouble(sVal);
                                        // An amount option larger than the payment is dropped from
                                        // the list.
                                        if (ValFin > objOperTEF.dblValorPgto.ToDouble()) continue;
                                    }

                                    KeyParLstOpcoes.Add(new KeyValuePair<string, string>(sCodOpcao, sDescOpcao));
                                }
                            }
                            else
                            {
                                // An entry without ':' is treated as a free-text field. The whole
                                // buffer becomes the prompt, and _bColetaDigitacao tells the form
                                // to show a text box instead of a list.
                                sCodOpcao = string.Empty;
                                sDescOpcao = strBufferTemp.ToString();
                                
                                if (sDescOpcao.ToUpper().Contains("VALOR TOTAL"))
                                {
                                    // The uppercased buffer is kept as the option key. The Tricard
                                    // invoice check below uses it to recognise this prompt.
                                    sCodOpcao = strBufferTemp.ToUpper().ToString();
                                    sDescOpcao = "INFORME O VALOR DA FATURA À SER PAGO";
                                }
                                
                                _bColetaDigitacao = true; //se não ha lista então é campo de digitação, logo iguala a true pra ir pra rotina na tela de coleta de parâmetros

                                KeyParLstOpcoes.Add(new KeyValuePair<string, string>(sCodOpcao, sDescOpcao));
                            }
                        }
                    }
                    //Traz o tela de coleta
                    objOperTEF.ehTelaRecarga = false;

                    // The recharge flag was just cleared, so it affects only one prompt. When the
                    // list is empty, nothing is answered and the buffers keep their current
                    // content.
                    if (KeyParLstOpcoes.Count > 0)
                    {
                        //CALL BACK DE COLETA
                        clsTEFColeta objClsColetaDados = new clsTEFColeta();
                        objClsColetaDados.bIsPassWord = _bColetaSenha;

                        objClsColetaDados.sIntTamanhoMinimo = _sIntTamanhoMinimo;
                        objClsColetaDados.sIntTamanhoMaximo = _sIntTamanhoMaximo;

                        objClsColetaDados.KeyParLstOpcoes = KeyParLstOpcoes;
                        objClsColetaDados.intTipoCampo = _iTipoCampo;
                        objClsColetaDados.sMsgOperador = sMsgOperador;
                        objClsColetaDados.tipoDoCampo = tTipoDoCampo;
                        objClsColetaDados.bColetaDigitacao = _bColetaDigitacao;

                        //Captura automatica da resposta de pbm feita com o tef
                        if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao ||
                            objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMVenda)
                        {
                            // For FuncCard PBM captures, two prompts are answered without the
                            // form. The card type prompt gets option 2, and the card number prompt
                            // gets the stored PBM authorisation number.
                            if (objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.FuncCard)
                            {
                                if (objClsColetaDados.sMsgOperador.ToLower().ToString().IndexOf("selecione o tipo do cartao") >= 0)
                                {   //"2" opção CARTÃO MAGNÉTICO 
                                    _strBuffer = "2" + "\0"; //magnetico
                                    _bBuffer = System.Text.Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, '0'));   //Converte !!pra tem que converter SEMPRE pra Utf8!!
                                    clsFuncoes.LogSistema(" IniciaColetaLog:  selecione o tipo do cartao " + _strBuffer);
                                    return;
                                }
                                if (objClsColetaDados.sMsgOperador.ToLower().ToString().IndexOf("digite o número do cartão") >= 0)
                                {
                                    // The authorisation number goes through FormatarTexto(13, '0')
                                    // before it is sent as the card number.
                                    _strBuffer = objOperTEF.RespAutPBM.sNrAutorizacaoPBM.FormatarTexto(13, '0') + "\0";
                                    _bBuffer = System.Text.Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, '0'));   //Converte !!pra tem que converter SEMPRE pra Utf8!!   
                                    clsFuncoes.LogSistema(" IniciaColetaLog:  sNrAutorizacaoPBM " + _strBuffer);
                                    return;
                                }
                            }
                        }

                        var ehTricard = false;
                        var ehFatTricardValor = false;
                        var ehGiftCard = false;

                        if (clsParametros.UTILIZA_INTEGRACAO_TRICARD)
                        {

                            // At this banking menu, the option whose description contains the
                            // description of DadosTricard is picked automatically. If none
                            // matches, Find returns a default pair with a null key, and no answer
                            // is written below.
                            if (objClsColetaDados.sMsgOperador == "Corresp. Bancario - Selecione uma opcao" && clsParametros.UTILIZA_INTEGRACAO_TRICARD)
                            {
                                string dadosTricard = objOperTEF.DadosTricard.GetDescription().ToUpper();
                                objClsColetaDados.sOpcaoDigitada =
                                    objClsColetaDados.KeyParLstOpcoes.Find(opcao => opcao.Value.ToUpper().Contains(dadosTricard)).Key;

                                ehTricard = true;
                            }
                            //Troca de valor para campo Pagamento de Fatura Tricard
                            else if (objClsColetaDados.KeyParLstOpcoes.Exists(opcao => opcao.Key.ToUpper().Contains("VALOR TOTAL")) && objClsColetaDados.KeyParLstOpcoes.Count == 1)
                            {
                                // Applies only when the list has just one option and its key
                                // contains "VALOR TOTAL", which is the free-text invoice prompt
                                // built above. The prompt is relabelled and the form is switched
                                // to numeric entry.
                                objClsColetaDados.sMsgOperador = "Pagamento de Fatura Tricard - Informe o valor";
                                objClsColetaDados.tipoDoCampo = TypeCode.Double;

                                ehFatTricardValor = true;
                            }
                        }

                        //Configuração GiftCard Campo Valor
                        if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGiftCard && objClsColetaDados.KeyParLstOpcoes.Exists(opcao => opcao.Value.ToUpper().Contains("VALOR A SER RECARREGADO")))
                        {
                            // Marks the gift card recharge-amount prompt so that the typed value
                            // also becomes the payment amount below.
                            ehGiftCard = true;
                        }

                        if (!ehTricard)
                        {
                            // The form is shown modally and fills objClsColetaDados. The Tricard
                            // menu skips the form because its option was already chosen.
                            var frmTEFColeta = new frmTEFColeta(ref objClsColetaDados);
                            if (objOperTEF.frmOwner != null)
                            {
                                frmTEFColeta.ShowDialog(objOperTEF.frmOwner);
                                frmTEFColeta.Focus();
                            }
                            else
                            {
                                frmTEFColeta.ShowDialog();
                                frmTEFColeta.Focus();
                            }
                        }
                        // Going back sets _iContinua to 1 and sends an empty buffer, which asks
                        // SiTef for the previous step.
                        if (objClsColetaDados.bVoltar)
                        {
                            _iContinua = 1;
                            _strBuffer = String.Empty;
                            _bBuffer = System.Text.Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, '0'));
                            //Os campos de ExibeMsgOperador e ExibeInfoConfirmacao não precisam 
                            //ser preenchidos para responder ao GetField, por isso não é feito o tratamento para eles 
                        }
                        else if (objClsColetaDados.bCancela)  //Se clicar no cancelar no form de coleta
                        {
                            // Cancel writes no answer. It only raises the flag, which the calling
                            // loop turns into -2 before the next continue call.
                            _bCancelamentoOperador = true;
                        }
                        else
                        {
                            //Os campos de ExibeMsgOperador e ExibeInfoConfirmacao não precisam 
                            //ser preenchidos para responder ao GetField, por isso não é feito o tratamento para eles 
                            _iContinua = 0;

                            // An empty answer leaves the buffer as it was, although _iContinua has
                            // already been set to 0.
                            if (!string.IsNullOrEmpty(objClsColetaDados.sOpcaoDigitada) && objClsColetaDados.sOpcaoDigitada.Length > 0)
                            {
                                switch (objClsColetaDados.intTipoCampo)
                                {
                                    //Se campo para seleção de parcelas
                                    case 505:
                                        // Field type 505 is the installment count. A numeric reply
                                        // is stored in intNrParc.
                                        if (objClsColetaDados.sOpcaoDigitada.IsNumeric())
                                        {
                                            objOperTEF.intNrParc = objClsColetaDados.sOpcaoDigitada.ToInt32();
                                        }
                                        break;
                                    //Se campo para informar o numero do cartão para consulta PBM captura de autorização
                                    case 512:
                                        // Field type 512 keeps the typed card number only for
                                        // FuncCard PBM authorisation captures.
                                        if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperPBMCapturaAutorizacao && objOperTEF.RespAutPBM.eTipoPBM == enumTpConv.FuncCard)
                                        {
                                            objOperTEF.RespAutPBM.sNumeroCartaoPBM = objClsColetaDados.sOpcaoDigitada;
                                        }
                                        break;
                                    default:
                                        // For other field types, the card type menu reply is kept
                                        // as the entry mode choice. It is reused when the
                                        // magnetic/typed menu appears again.
                                        if (objClsColetaDados.sMsgOperador.ToLower() == "selecione o tipo do cartao")
                                        {
                                            try
                                            {
                                                if (objClsColetaDados.sOpcaoDigitada.IsNumeric())
                                                {
                                                    // A reply that does not convert to the enum is
                                                    // ignored by the empty catch, and the previous
                                                    // choice stays.
                                                    objOperTEF.eTpCartaoEscolha = (enumCartaoTpEscolha)objClsColetaDados.sOpcaoDigitada.ToInt32();
                                                }
                                            }
                                            catch (Exception) { }
                                        }
                                        break;
                                }

                                //Se campo de informacao do valor do pagamento da fatura
                                if (ehFatTricardValor && objClsColetaDados.sOpcaoDigitada.IsNumeric())
                                {
                                    // The typed invoice amount becomes the payment amount. Dots
                                    // are turned into commas and the value is rounded through N2
                                    // formatting, so "150.5" becomes 150.50.
                                    objOperTEF.dblValorPgto = objClsColetaDados.sOpcaoDigitada.Replace(".", ",").Formatar("N2").ToDouble();
                                }
                                else if (ehGiftCard && objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGiftCard && objClsColetaDados.sOpcaoDigitada.IsNumeric())
                                {
                                    objOperTEF.dblValorPgto = objClsColetaDados.sOpcaoDigitada.Replace(".", ",").Formatar("N2").ToDouble();
                                }
                                //Define a resposta que vai ser devolvida ao tef
                                _strBuffer = objClsColetaDados.sOpcaoDigitada + "\0";
                                // The typed text is sent back as the answer, terminated by "\0"
                                // and padded with '0' characters.
                                _bBuffer = System.Text.Encoding.UTF8.GetBytes(_strBuffer.PadRight(20000 - _strBuffer.Length, '0'));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception is rethrown without changing its stack trace, so the caller's
                // catch reports the original error.
                throw;
            }
        }

        private void _CarregaListaBandeirasDebito()
        {
            ListBandeirasDebito = new SortedList { { "GENERICO", enumCodBandeirasDebito.CARTAO_DEBITO_GENERICO }, { "VOUCHER", enumCodBandeirasDebito.CARTAO_VOUCHER }, { "MAESTRO", enumCodBandeirasDebito.CARTAO_MAESTRO }, { "ELECTRON", enumCodBandeirasDebito.CARTAO_ELECTRON }, { "CABALDEBIT", enumCodBandeirasDebito.CARTAO_CABALDEBIT }, { "TICKET", enumCodBandeirasDebito.CARTAO_TICKET }, { "VISA VALE", enumCodBandeirasDebito.CARTAO_VISAVALE }, { "SODEXHO", enumCodBandeirasDebito.CARTAO_SODEXHO }, { "NUTRICASH", enumCodBandeirasDebito.CARTAO_NUTRICASH }, { "GREENCARD", enumCodBandeirasDebito.CARTAO_GREENCARD }, { "PLANVALE", enumCodBandeirasDebito.CARTAO_PLANVALE }, { "BANQUET", enumCodBandeirasDebito.CARTAO_BANQUET }, { "VEROCHEQUE", enumCodBandeirasDebito.CARTAO_VEROCHEQUE }, { "SAPORE", enumCodBandeirasDebito.CARTAO_SAPORE }, { "BMDCLUBE", enumCodBandeirasDebito.CARTAO_BNBCLUBE }, { "VALECARD", enumCodBandeirasDebito.CARTAO_VALECARD }, { "CABAL", enumCodBandeirasDebito.CARTAO_CABAL } };
        }

        private void _LimpaTextoCupom(ref string sTextoCupom)
        {
            string strTemp = string.Empty;

            // The loop bound uses the trimmed length, so trailing whitespace is never scanned.
            for (int i = 0; i < sTextoCupom.Trim().Length; i++)
            {
                //Se término da linha recebe "\0"
                if (sTextoCupom.Substring(i, 1) == "\0" || sTextoCupom.Substring(i, 1) == "\u0010")
                {
                    sTextoCupom = strTemp;
                    return;
                }

                strTemp = strTemp + sTextoCupom.Substring(i, 1);

                // DoEvents is called on every character on Linux to keep the form responsive.
                if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                {
                    Application.DoEvents();
                }
            }
            sTextoCupom = strTemp;
        }

        /// <summary>
        /// Realiza a finalização da transação
        /// </summary>
        /// <param name="objOperTEF"></param>
        /// <param name="eStsFinalizacao"></param>
        /// <returns></returns>
        public bool FinalizaTransacao(ref clsOperTEF objOperTEF, enumCartaoStTEFFinaliza eStsFinalizacao, bool bDesFezTrn = false, String dsBandeira = "",bool finaliza = false)
        {
            // Opens the SiTef connection first if it is not configured yet. Returns false when
            // that fails or when finalization throws, and otherwise returns what
            // _FinalizaOperacaoTEF returns.
            bool retorno = false;
            try
            {
                if (!_bTEFConfigurado)
                {
                    if (!this.IniciaComunicacao())
                    {
                        return retorno;
                    }
                }

                // The transaction is identified by coupon number, sale date and sale time, so
                // these must match the values used when it started.
                retorno = _FinalizaOperacaoTEF(eStsFinalizacao, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                return retorno;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Falha ao finalizar transação TEF  \n" + ex.Message);
                return retorno;
            }
        }
        #region Iteração do Sitef(Cancelamento de Cartão)

        /// <summary>
        /// Cancels an earlier card transaction with SiTef function 200, using the sale's coupon,
        /// date, time, amount and operator. Returns true only when SiTef ends with 0 and, unless
        /// this is a communication test, the receipt prints. Unlike SelecionaOperadoraTRNCentre, it
        /// does not confirm or cancel the operation in SiTef when it succeeds.
        /// </summary>
        public bool CancelamentoCartao(ref clsOperTEF objOperTEF)
        {
            bool retorno = false;
            try
            {
                if (!_bTEFConfigurado)
                {
                    if (!this.IniciaComunicacao())
                    {
                        return retorno;
                    }
                }
                // Both flags are cleared so that state left over from an earlier transaction
                // cannot skip the receipt or end the loop at once.
                _bTesteComunicacao = false;
                _bCancelamentoOperador = false;

                // The function number is stored in shared state before the call, as in the other
                // flows.
                _iFuncaoTEF = 200; //Cancelar Transação

                //Formatando a data de venda e o horário de venda
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                // The date and time are rewritten on the object itself, so the caller sees them in
                // yyyyMMdd and HHmmss form afterwards.
                objOperTEF.sHoraVenda = objOperTEF.sHoraVenda.FormatarData("HHmmss");

                // Each value is sent as a null-terminated ASCII string, the amount formatted with
                // N2.
                byte[] baValor = System.Text.Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");

                //AAAAMMDD Ano mês data
                byte[] baDataFiscal = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");

                //HHMMSS Hora Minuto Segundos
                byte[] baHoraFiscal = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");

                //Número cupom fiscal do cancelamento
                byte[] baNrCupomFiscal = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");

                byte[] baOperador = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");

                byte[] baRestricoes = new byte[20000];

                _DisplayMensagens(ref objOperTEF, "", "");
                // The interactive command, field type, size and continue state are reset so that
                // nothing from an earlier transaction reaches the first continue call.
                _iProxComando = 0;
                _iContinua = 0;
                _iTipoCampo = 0;
                _sIntTamanhoMinimo = 0;
                _sIntTamanhoMaximo = 0;
                _iTamanhoBuffer = 0;

                clsFuncoes.LogSistema("Iniciando Cancelamento TEF : " + objOperTEF.sNrCupom + "\nData: " + objOperTEF.sDataVenda + "\nHora: " + objOperTEF.sHoraVenda);

                string strParAdic = string.Empty;
                // An empty string is sent as the additional parameters, which amounts to just the
                // "\0" terminator.
                byte[] baParamAdic = System.Text.Encoding.ASCII.GetBytes(strParAdic + "\0");

                _intRetTEF = IniciaFuncaoSiTefInterativo(_iFuncaoTEF, baValor, baNrCupomFiscal, baDataFiscal, baHoraFiscal, baOperador, baParamAdic);

                // Same continue loop as SelecionaOperadoraTRNCentre. The operator cancel flag is
                // turned into -2, and each step is passed to _RotinaColeta.
                while (_intRetTEF == 10000)
                {
                    if (_bCancelamentoOperador)
                    {
                        _intRetTEF = -2;
                        if (objOperTEF.cmdCancel != null)
                        {
                            objOperTEF.cmdCancel.Visible = false;
                            objOperTEF.cmdCancel.Enabled = false;
                        }
                        break;
                    }

                    if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
                    {
                        Application.DoEvents();
                    }
                    _iTamanhoBuffer = 20000;

                    _intRetTEF = ContinuaFuncaoSiTefInterativo(
                        ref _iProxComando,
                        ref _iTipoCampo,
                        ref _sIntTamanhoMinimo,
                        ref _sIntTamanhoMaximo,
                        _bBuffer,
                        _iTamanhoBuffer,
                        _iContinua);
                    _RotinaColeta(ref objOperTEF);
                }

                // The return codes are mapped the same way as in the operator query above.
                switch (_intRetTEF)
                {
                    case -12:
                    case -6:
                        clsFuncoes.Informacao("Operação cancelada pelo cliente.");
                        break;
                    case 0:
                        retorno = true;
                        break;
                    case -2:
                        _FinalizaOperacaoTEF(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, objOperTEF.sNrCupom, objOperTEF.sDataVenda, objOperTEF.sHoraVenda);
                        break;
                    case -4:
                        clsFuncoes.Informacao("Falta de memória");
                        break;
                    case -5:
                        break;
                    default:
                        clsFuncoes.Informacao("Falha ao efetuar pagamento. \n Retorno SiTEF :" + _intRetTEF);
                        break;
                }
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                _DisplayMensagens(ref objOperTEF, "", "");

                // The receipt is printed only when SiTef returned 0.
                if (retorno)
                {
                    //Para teste de comunicação
                    if (!_bTesteComunicacao)
                    {
                        // The customer and store receipts are joined with a blank line between
                        // them and queued under the "-tef.txt" suffix.
                        clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n\n" + objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt", false, false, false, true);

                        // A print failure makes the cancellation report false, even though SiTef
                        // already accepted it.
                        if (!clsComprovantes.ImprimeComprovantes("-tef.txt", false, null))
                        {
                            return false;
                        }
                    }
                }
                return retorno;

            }
            catch (Exception ex)
            {
                // On an exception, the UI state is restored and the error is shown, and the method
                // reports failure.
                _bCancelamentoOperador = false;
                if (objOperTEF.cmdCancel != null)
                {
                    objOperTEF.cmdCancel.Visible = false;
                    objOperTEF.cmdCancel.Enabled = false;
                }

                _DisplayMensagens(ref objOperTEF, "", "");
                clsFuncoes.Informacao("Falha ao efetuar operações pagamento TEF \n" + ex.Message);
                return false;
            }
        }
        #endregion
    }
}
