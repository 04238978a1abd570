/*
 * Runs the data-collection side of a Scope TEF transaction. It polls Scope with ScopeStatus,
 * ScopeGetParam and ScopeResumeParam, shows the operator and customer prompts, and opens
 * frmTEFColeta when input is needed. Shared state lives in instance fields: _intStatusInteracaoTEF
 * holds the latest Scope status, _stColetaScope the parameters read for it, and _DadosColeta
 * carries the dialog setup in and the answer out. _ScopeAguardaOperacao fills _stColetaScope, and
 * _DisplayMensagens and _IniciaColeta read it, after which _CapturaInformacoesDigitadas copies the
 * answer into the operation. The file also sends the PBM purchase amount, closes the TEF session
 * by confirming or cancelling it, and offers a fixed menu of management functions.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.RecargaCel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace PDVNFCe.TEF
{
    public partial class ScopeAPI : iTEF, IDisposable, iRecargaCelular
    {
        #region Funções _Display
        /// <summary>
        /// Rebuilds _sMsgOperador and _sMsgCliente from the four Scope message fields in
        /// _stColetaScope and writes them to the two labels; a null label is skipped. A field whose
        /// first character is "\0" is cut with Mid up to the next "\0", and any other field is
        /// taken whole. The two yes/no prompts are rewritten inside _stColetaScope itself, so the
        /// question appended to MsgOp1 reaches the dialog through MsgOp1 in _IniciaColeta, not
        /// through the operator label built here.
        /// </summary>
        private void _DisplayMensagens(ref clsOperTEF objOperTEF)
        {
            // Both messages start empty on each call, so text from an earlier status does not
            // carry over into this one.
            _sMsgOperador = String.Empty;
            _sMsgCliente = String.Empty;

            if (objOperTEF.LabelMsgCliente != null)
            {
                objOperTEF.LabelMsgCliente.Visible = true;
                objOperTEF.LabelMsgCliente.Text = string.Empty;
            }

            if (objOperTEF.LabelMsgOperador != null)
            {
                objOperTEF.LabelMsgOperador.Visible = true;
                objOperTEF.LabelMsgOperador.Text = string.Empty;
            }

            // The Length checks here and below keep Substring(0, 1) from throwing on an empty
            // field.
            if (_stColetaScope.ParamColeta.MsgOp1.Length > 0)
            {
                if (_stColetaScope.ParamColeta.MsgOp1.Substring(0, 1) == "\0")
                {
                    _sMsgOperador = _stColetaScope.ParamColeta.MsgOp1.Mid(1, _stColetaScope.ParamColeta.MsgOp1.IndexOf("\0", 1));
                }
                else
                {
                    _sMsgOperador = _stColetaScope.ParamColeta.MsgOp1;
                }
            }

            if (_stColetaScope.ParamColeta.MsgOp2.Length > 0)
            {
                // sOp2 keeps the text as received, so both prompt checks test the original. If
                // both prompts were present, the second Replace, built from sOp2, would overwrite
                // the first.
                string sOp2 = _stColetaScope.ParamColeta.MsgOp2;
                if (sOp2.Contains("A vista? 1-Sim 0-Nao"))
                {
                    _stColetaScope.ParamColeta.MsgOp2 = sOp2.Replace("A vista? 1-Sim 0-Nao", "\n1:Sim\n0:Nao");
                    _stColetaScope.ParamColeta.MsgOp1 += $"\nPagamento à Vista?";
                }

                if (sOp2.Contains("Operacao Cancelada? 1-Sim 0-Nao"))
                {
                    _stColetaScope.ParamColeta.MsgOp2 = sOp2.Replace("Operacao Cancelada? 1-Sim 0-Nao", "1:Sim\n0:Nao");
                    _stColetaScope.ParamColeta.MsgOp1 += $"\nDeseja Cancelar Operação?";
                }

                if (_stColetaScope.ParamColeta.MsgOp2.Substring(0, 1) == "\0")
                {
                    _sMsgOperador += "\n" + _stColetaScope.ParamColeta.MsgOp2.Mid(1, _stColetaScope.ParamColeta.MsgOp2.IndexOf("\0", 1));
                }
                else
                {
                    _sMsgOperador = "\n" + _stColetaScope.ParamColeta.MsgOp2.Replace("Operadora ?", string.Empty);
                }
            }

            if (objOperTEF.LabelMsgOperador != null)
            {
                objOperTEF.LabelMsgOperador.Visible = true;
                // Scope separates lines with "\n"; the label gets Environment.NewLine instead.
                objOperTEF.LabelMsgOperador.Text = _sMsgOperador.Replace("\n", Environment.NewLine);
                objOperTEF.LabelMsgOperador.Refresh();
                clsFuncoes.LogSistema("Mensagem Operador: " + objOperTEF.LabelMsgOperador.Text);
            }

            if (_stColetaScope.ParamColeta.MsgCl1.Length > 0)
            {
                // MsgCl1 checks the first character for the null marker, like the other three
                // messages.
                if (_stColetaScope.ParamColeta.MsgCl1.Substring(0, 1) == "\0")
                {
                    _sMsgCliente += _stColetaScope.ParamColeta.MsgCl1.Mid(1, _stColetaScope.ParamColeta.MsgCl1.IndexOf("\0", 1));
                }
                else
                {
                    _sMsgCliente = _stColetaScope.ParamColeta.MsgCl1;
                }
            }

            if (_stColetaScope.ParamColeta.MsgCl2.Length > 0)
            {
                if (_stColetaScope.ParamColeta.MsgCl2.Substring(0, 1) == "\0")
                {
                    _sMsgCliente += _stColetaScope.ParamColeta.MsgCl2.Mid(1, _stColetaScope.ParamColeta.MsgCl2.IndexOf("\0", 1));
                }
                else
                {
                    _sMsgCliente = _stColetaScope.ParamColeta.MsgCl2;
                }
            }

            if (objOperTEF.LabelMsgCliente != null)
            {
                objOperTEF.LabelMsgCliente.Visible = true;
                objOperTEF.LabelMsgCliente.Text = _sMsgCliente.Replace("\n", Environment.NewLine);
                objOperTEF.LabelMsgCliente.Refresh();
                clsFuncoes.LogSistema("Mensagem Cliente: " + objOperTEF.LabelMsgCliente.Text);
            }

            // On Linux, pending window messages are processed twice here so the new label text is
            // painted before the caller's polling continues.
            if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                Application.DoEvents();
                Application.DoEvents();
            }

        }
        #endregion

        #region Funções de Coleta
        /// <summary>
        /// Sends Scope the net amount of the PBM medicines and builds _sListaMedicamentos from the
        /// products authorised in objOperTEF.RespAutPBM. It returns true only when
        /// ScopeAtualizaValor answers RET_NO_ERROR. A Scope error or any exception shows a message
        /// and returns false.
        /// </summary>
        private bool _ColetaProdutosPBM(ref clsOperTEF objOperTEF)
        {
            string sVlTotal = string.Empty;
            double dblValor = 0;

            PersistenciaDB.Venda objPDvVenda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);

            try
            {
                // The amount comes from the database through PersistenciaDB.Venda, not from
                // objOperTEF.
                dblValor = objPDvVenda.getValorLiquidoProdutosPBM();

                objPDvVenda = null;


                // The list is cleared first so a second call does not append to the previous
                // purchase's products.
                _sListaMedicamentos.Clear();

                foreach (clsRespTEF.clsRespAutPBM.clsMedicamentosPBM objMedicamento in objOperTEF.RespAutPBM.ProdsPBM)
                {
                    // Products with zero authorised quantity are left out. Each kept product adds
                    // one record: the code under the pattern "0000000000000" followed by the
                    // quantity under "00".
                    if (objMedicamento.intQtdeAutorizada > 0)
                    {
                        _sListaMedicamentos.Append(objMedicamento.sCodigoMedicamento.Formatar("0000000000000"));
                        _sListaMedicamentos.Append(objMedicamento.intQtdeAutorizada.Formatar("00"));
                    }
                }

                // Scope takes the amount in cents as a plain string. For example 12.5 becomes
                // "1250". The product is rounded to whole cents first.
                sVlTotal = ((long)Math.Round(dblValor * 100)).ToString(CultureInfo.InvariantCulture);

                // ScopeAtualizaValor receives the amount in cents as a string; any return other
                // than RET_NO_ERROR shows the code to the user and ends the method with false.
                _intRetTEF = ScopeAtualizaValor(sVlTotal);
                if (_intRetTEF != ScopeAPI.RET_NO_ERROR)
                {
                    clsFuncoes.Critica("Problemas ao atualizar o valor da compra de medicamentos no Scope\nRetorno Scope: " + _intRetTEF.ToString());
                    return false;
                }

                // In this method the list is only logged; it stays in _sListaMedicamentos after
                // the call.
                clsFuncoes.LogSistema("Produtos compra PBM: \n" + _sListaMedicamentos.ToString());
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Cuts a Scope receipt text at its first "\0" and turns each literal "x10" into a line
        /// break. _imposicao is the "\0" index minus one, so the cut happens only when the marker
        /// is at index 2 or later. With no marker, IndexOf gives -1, _imposicao is -2, and the text
        /// passes through unchanged. For "ABC\0", the index is 3, _imposicao is 2, and Mid(1, 2) is
        /// applied.
        /// </summary>
        private string _sPreparaCupom(string sTextoComprovante)
        {
            int _imposicao = (sTextoComprovante.IndexOf("\0") - 1);
            if (_imposicao > 0) sTextoComprovante = sTextoComprovante.Mid(1, _imposicao);

            // The replace runs only when the first "x10" is past index 0, so a text that begins
            // with it is returned without any replacement.
            if (sTextoComprovante.IndexOf("x10") > 0) sTextoComprovante = sTextoComprovante.Replace("x10", Environment.NewLine);

            return sTextoComprovante;
        }

        /// <summary>
        /// Shows the current Scope prompt, lets the operator answer it in frmTEFColeta, and sends
        /// the answer, Back or Cancel to Scope with ScopeResumeParam. It returns false only when
        /// ScopeResumeParam fails. It returns true when the step was handled, when
        /// _ColetaAutomatica answered it, or when MsgOp2 holds no options. Exceptions reach the
        /// caller unchanged.
        /// </summary>
        private bool _IniciaColeta(ref clsOperTEF objOperTEF, bool bIniciandoGerencial = false, bool houveErro = false)
        {
            try
            {
                _DisplayMensagens(ref objOperTEF);

                // _ColetaAutomatica can answer the step without the dialog; when it does, nothing
                // else here runs.
                if (_ColetaAutomatica(ref objOperTEF)) return true;

                List<KeyValuePair<string, string>> lstOpcoes = new List<KeyValuePair<string, string>>();
                // Options come from MsgOp2 as rewritten by _DisplayMensagens, one per line.
                var sOpcoesTela = _stColetaScope.ParamColeta.MsgOp2.Trim();

                if (sOpcoesTela.Length > 0)
                {
                    string[] saLinhas = sOpcoesTela.Split('\n');
                    string sParEsq = string.Empty;
                    string sParDir = string.Empty;
                    TypeCode tipoDoCampo = TypeCode.Empty;

                    for (int i = 0; i <= saLinhas.GetUpperBound(0); i++)
                    {
                        // Empty lines are skipped. For "1:Sim" the key becomes "1" (the text
                        // before the first ':', with "R$" removed) and the value stays "1:Sim".
                        // Each '&' is doubled in the value because a single '&' in WinForms
                        // control text marks a mnemonic and would not be shown.
                        if (saLinhas.GetValue(i).ToString().Length > 0)
                        {
                            sParDir = saLinhas.GetValue(i).ToString().Replace("&", "&&");
                            sParEsq = saLinhas.GetValue(i).ToString().Replace("R$", string.Empty).Split(':')[0];
                            // Any non-empty line marks the step as typed input.
                            _bColetaDigitacao = true;
                            lstOpcoes.Add(new KeyValuePair<string, string>(sParEsq, sParDir));
                        }
                    }

                    // The field type follows the collection flags in priority order: a value
                    // first, then an option index, otherwise free text.
                    if (_bColetaValor)
                    {
                        tipoDoCampo = TypeCode.Double;
                    }
                    else if (_bColetaIndiceOpcao)
                    {
                        tipoDoCampo = TypeCode.Int32;
                    }
                    else
                    {
                        tipoDoCampo = TypeCode.String;
                    }

                    // Without options the dialog is not shown and Scope is not resumed here.
                    if (lstOpcoes.Count > 0)
                    {
                        // Each button starts disabled and is enabled only when its bit is set in
                        // HabTeclas.
                        _DadosColeta.bHabilitaBotaoCancelar = false;
                        _DadosColeta.bHabilitaBotaoVoltar = false;
                        _DadosColeta.bHabilitaBotaoOK = false;

                        if ((_stColetaScope.HabTeclas & ScopeAPI.stColeta.BTN_CANCELAR).ToBool())
                        {
                            _DadosColeta.bHabilitaBotaoCancelar = true;
                        }
                        if ((_stColetaScope.HabTeclas & ScopeAPI.stColeta.BTN_VOLTAR).ToBool())
                        {
                            _DadosColeta.bHabilitaBotaoVoltar = true;
                        }
                        if ((_stColetaScope.HabTeclas & ScopeAPI.stColeta.BTN_OK).ToBool())
                        {
                            _DadosColeta.bHabilitaBotaoOK = true;
                        }

                        // For these two error prompts the button set is forced. Only Back starts
                        // enabled, HabTeclas is overwritten with 7, and the checks run again,
                        // which can enable Cancel or Back but always leaves OK disabled. Typing is
                        // switched off and the status becomes ST_PROGRESS, which then goes into
                        // intTipoCampo and into the ScopeResumeParam calls below.
                        if (sOpcoesTela.ToUpper().Contains("VALOR INVALIDO") || sOpcoesTela.ToUpper().Contains("CARTAO COM ERRO OU MAL INSERIDO"))
                        {
                            _DadosColeta.bHabilitaBotaoCancelar = false;
                            _DadosColeta.bHabilitaBotaoVoltar = true;
                            _DadosColeta.bHabilitaBotaoOK = false;
                            _stColetaScope.HabTeclas = byte.Parse("7");

                            if ((_stColetaScope.HabTeclas & ScopeAPI.stColeta.BTN_CANCELAR).ToBool())
                            {
                                _DadosColeta.bHabilitaBotaoCancelar = true;
                            }
                            if ((_stColetaScope.HabTeclas & ScopeAPI.stColeta.BTN_VOLTAR).ToBool())
                            {
                                _DadosColeta.bHabilitaBotaoVoltar = true;
                            }
                            if ((_stColetaScope.HabTeclas & ScopeAPI.stColeta.BTN_OK).ToBool())
                            {
                                _DadosColeta.bHabilitaBotaoOK = false;
                            }

                            _bColetaDigitacao = false;
                            this._intStatusInteracaoTEF = ScopeAPI.ST_PROGRESS;
                        }

                        // The dialog takes _DadosColeta by ref; after it closes, the Back and
                        // Cancel flags and the typed answer are read from this same object.
                        _DadosColeta.bIsPassWord = _bColetaSenha;
                        _DadosColeta.sIntTamanhoMinimo = _sIntTamanhoMinimo;
                        _DadosColeta.sIntTamanhoMaximo = _sIntTamanhoMaximo;
                        _DadosColeta.KeyParLstOpcoes = lstOpcoes;
                        _DadosColeta.intTipoCampo = this._intStatusInteracaoTEF;
                        // The operator text is MsgOp1, including any question appended by
                        // _DisplayMensagens; the customer text is the _sMsgCliente built there.
                        _DadosColeta.sMsgOperador = _stColetaScope.ParamColeta.MsgOp1;
                        _DadosColeta.sMsgCliente = _sMsgCliente;
                        _DadosColeta.tipoDoCampo = tipoDoCampo;
                        _DadosColeta.bColetaDigitacao = _bColetaDigitacao;

                        frmTEFColeta coleta = new frmTEFColeta(ref _DadosColeta);

                        // With an owner the dialog is shown over that form.
                        if (objOperTEF.frmOwner != null)
                        {
                            coleta.ShowDialog(objOperTEF.frmOwner);
                        }
                        else
                        {
                            coleta.ShowDialog();
                        }

                        // Back and Cancel are honoured only outside the management flow. With
                        // bIniciandoGerencial they fall to the last branch, where ScopeResumeParam
                        // is not called and only the typed answer is captured.
                        if (_DadosColeta.bVoltar && !bIniciandoGerencial)
                        {
                            // Back asks Scope to return to its previous state; a failed call makes
                            // the method return false.
                            _intRetTEF = ScopeResumeParam(this._intStatusInteracaoTEF, "", 4, ScopeAPI.eACAO_APL.ACAO_ESTADO_ANTERIOR);
                            if (_intRetTEF != ScopeAPI.RET_NO_ERROR)
                            {
                                return false;
                            }

                            return true;
                        }
                        else if (_DadosColeta.bCancela && !bIniciandoGerencial)
                        {
                            // The cancel text is shown while ScopeResumeParam runs and is cleared
                            // after it succeeds. If the call fails, the text stays and the method
                            // returns false.
                            _DisplayMensagens(ref objOperTEF, "Operação cancelada", "Operação cancelada");

                            _intRetTEF = ScopeResumeParam(this._intStatusInteracaoTEF, "", 4, ScopeAPI.eACAO_APL.ACAO_CANCELAR);

                            if (_intRetTEF != ScopeAPI.RET_NO_ERROR)
                            {
                                return false;
                            }

                            _DisplayMensagens(ref objOperTEF, "", "");

                            return true;
                        }
                        else
                        {
                            if (_DadosColeta.bColetaDigitacao)
                            {
                                if (_DadosColeta.sOpcaoDigitada.Length > 0)
                                {

                                    // A numeric answer to a value prompt is reformatted with "N2"
                                    // before it is sent, so it carries two decimals.
                                    if (_bColetaValor)
                                    {
                                        if (_DadosColeta.sOpcaoDigitada.IsNumeric())
                                        {
                                            _DadosColeta.sOpcaoDigitada = _DadosColeta.sOpcaoDigitada.ToDouble().Formatar("N2").ToString();
                                        }
                                    }

                                }
                            }

                            if (!bIniciandoGerencial)
                            {
                                // The typed text goes to Scope with the request to move to the
                                // next state.
                                _intRetTEF = ScopeResumeParam(this._intStatusInteracaoTEF, _DadosColeta.sOpcaoDigitada, 4, ScopeAPI.eACAO_APL.ACAO_PROXIMO_ESTADO);

                                if (_intRetTEF != RET_NO_ERROR)
                                {
                                    return false;
                                }
                            }

                            // Runs after a successful resume, or directly in the management flow.
                            // It reads the status current for this step, which the error-prompt
                            // branch above may have changed to ST_PROGRESS.
                            _CapturaInformacoesDigitadas(ref objOperTEF);
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Copies the answer typed for the current Scope status into this object or into
        /// objOperTEF. Each of the four handled status codes feeds one field, and any other status
        /// changes nothing.
        /// </summary>
        private void _CapturaInformacoesDigitadas(ref clsOperTEF objOperTEF)
        {
            switch (this._intStatusInteracaoTEF)
            {
                case 64521:
                    // Keeps Left(2) of _sCdModalidade and appends "01" when the answer is "1", or
                    // "02" for any other answer. A code whose Left(2) is "10" becomes "1001" or
                    // "1002".
                    if (_DadosColeta.sOpcaoDigitada == "1")
                    {
                        this._sCdModalidade = this._sCdModalidade.Left(2) + "01";
                    }
                    else
                    {
                        this._sCdModalidade = this._sCdModalidade.Left(2) + "02";
                    }
                    break;
                case 64557:
                    // Only a numeric answer is stored; otherwise dblVlSaque keeps its earlier
                    // value.
                    if ((_DadosColeta.sOpcaoDigitada).IsNumeric())
                    {
                        objOperTEF.RespPgto.dblVlSaque = _DadosColeta.sOpcaoDigitada.ToDouble();
                    }
                    break;
                case 64526:
                    if ((_DadosColeta.sOpcaoDigitada).IsNumeric())
                    {
                        objOperTEF.intNrParc = _DadosColeta.sOpcaoDigitada.ToInt32();
                    }
                    break;
                case 64558:
                    objOperTEF.RespPgto.dblValorRecarga = _DadosColeta.sOpcaoDigitada.ToDouble();
                    break;
            }
        }

        /// <summary>
        /// Keeps resuming Scope while a PIN pad or card read is in progress, polling ScopeStatus
        /// after each step. The loop ends when the status becomes anything else, or when
        /// ScopeResumeParam fails. After a failure the status is left as it was and the error code
        /// stays in _intRetTEF.
        /// </summary>
        private void _ScopeAguardaOperacaoPinPad()
        {
            while (this._intStatusInteracaoTEF == ScopeAPI.CT_COLETA_PINPAD_EM_ANDAMENTO || this._intStatusInteracaoTEF == ScopeAPI.CT_COLETA_CARTAO_EM_ANDAMENTO)
            {
                _intRetTEF = ScopeResumeParam(this._intStatusInteracaoTEF, "", 4, ScopeAPI.eACAO_APL.ACAO_PROXIMO_ESTADO);
                if (_intRetTEF != ScopeAPI.RET_NO_ERROR)
                {
                    return;
                }

                this._intStatusInteracaoTEF = ScopeStatus();

                // The pause sets how often Scope is polled. The status is logged only when it
                // differs from the previous one.
                clsFuncoes.Pausa(0.5, true);
                if (_intStatusInteracaoTEF != _intStatusIntTEFAnt) clsFuncoes.LogSistema("Scope Status : " + _intStatusInteracaoTEF.ToString());
                _intStatusIntTEFAnt = this._intStatusInteracaoTEF;
            }
        }

        /// <summary>
        /// Polls Scope while the status is ST_PROGRESS, reading the collection parameters and
        /// refreshing the prompts, with Pausa(1, true) between polls. ScopeGetParam runs for every
        /// status read, including the one that ends the loop. On exit, _stColetaScope therefore
        /// holds the parameters for the new status, which _DisplayMensagens and _IniciaColeta read.
        /// If the status is not ST_PROGRESS on entry, nothing is polled.
        /// </summary>
        private void _ScopeAguardaOperacao(ref clsOperTEF objOperTEF, bool bInicioOperacao = false)
        {
            clsFuncoes.LogSistema("Scope Status inicio do laço metódo _ScopeAguardaOperacao: " + _intStatusInteracaoTEF.ToString());

            while (this._intStatusInteracaoTEF == ScopeAPI.ST_PROGRESS)
            {
                _intStatusInteracaoTEF = ScopeStatus();

                clsFuncoes.LogSistema("Scope Status dentro do laço metódo _ScopeAguardaOperacao: " + _intStatusInteracaoTEF.ToString());

                _intRetTEF = ScopeGetParam(_intStatusInteracaoTEF, ref _stColetaScope);

                // The ScopeGetParam return is logged only when it changes from the previous poll.
                if(_intRetTEF != _intRetTEFAnt)
                {
                    clsFuncoes.LogSistema("Retorno ScopeGetParam dentro do laço metódo _ScopeAguardaOperacao: " + _intRetTEF.ToString());
                }

                _intRetTEFAnt = _intRetTEF;

                _DisplayMensagens(ref objOperTEF);
                clsFuncoes.Pausa(1, true);
            }

            // _intStatusIntTEFAnt is shared with _ScopeAguardaOperacaoPinPad, so a status change
            // is logged once, whichever loop sees it.
            if (_intStatusInteracaoTEF != _intStatusIntTEFAnt)
            {
                clsFuncoes.LogSistema("Scope Status depois do laço metódo _ScopeAguardaOperacao: " + _intStatusInteracaoTEF.ToString());
            }

            _intStatusIntTEFAnt = this._intStatusInteracaoTEF;
        }

        /// <summary>
        /// Returns true only for the six listed status codes and false for every other status.
        /// </summary>
        private bool _ScopeStatusImpressao()
        {
            bool functionReturnValue = false;
            switch (this._intStatusInteracaoTEF)
            {
                case 64514:
                case 64520:
                case 64539:
                case 64546:
                case 64582:
                case 64593:
                    functionReturnValue = true;
                    break;
                default:
                    functionReturnValue = false;
                    break;
            }
            return functionReturnValue;
        }
        #endregion

        #region Implementações de iTEF
        /// <summary>
        /// Closes the open Scope TEF session. A confirm status closes it with
        /// ScopeFSESSAO_CONFIRMA, and any other status closes it with ScopeFSESSAO_CANCELA. With no
        /// open session nothing is sent. _bSessaoTEFAberta is cleared only when the close returns
        /// RET_NO_ERROR, so after a failure the session still counts as open and a later call sends
        /// the close again. The result is false only when an exception is caught; a Scope error
        /// code is left in _intRetTEF and does not change the result.
        /// </summary>
        public bool FinalizaTransacao(ref clsOperTEF objOperTEF, enumCartaoStTEFFinaliza eStsFinalizacao, bool bDesFezTrn = false, string dsBandeira = "", bool finaliza = false)
        {
            bool result = false;

            try
            {
                if (eStsFinalizacao == enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma)
                {
                    if (_bSessaoTEFAberta)
                    {
                        clsFuncoes.LogSistema("Confirmando transacao TEF Scope...");
                        _byteAcao = (byte)ScopeAcao_FechaTEFSessao.ScopeFSESSAO_CONFIRMA;
                        _intRetTEF = ScopeFechaSessaoTEF(this._byteAcao, ref _byteDesfezTEFTransacao);

                        if (_intRetTEF == RET_NO_ERROR)
                        {
                            _bSessaoTEFAberta = false;
                        }
                    }
                }
                else
                {
                    if (_bSessaoTEFAberta)
                    {
                        this._byteAcao = (byte)ScopeAPI.ScopeAcao_FechaTEFSessao.ScopeFSESSAO_CANCELA;
                        clsFuncoes.LogSistema("Desfazendo transacao TEF Scope...");
                        _intRetTEF = ScopeFechaSessaoTEF(this._byteAcao, ref _byteDesfezTEFTransacao);

                        if (_intRetTEF == RET_NO_ERROR)
                        {
                            _bSessaoTEFAberta = false;
                        }
                    }
                }

                result = true;

            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Falha ao finalizar transação TEF  \n" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Shows a fixed menu of five management functions in frmTEFColeta and returns whether the
        /// operator confirmed. Each option's key is the number of an enumCartaoTpOperacaoTEF member
        /// as text, and its label starts with the matching Scope menu number under "00". The dialog
        /// receives objOperTEF and a new _DadosColeta by ref, but this method reads back only
        /// bConfirmou.
        /// </summary>
        public bool IniciaFuncoesGerencias(ref clsOperTEF objOperTEF, bool ehOBJTEF2 = false)
        {
            try
            {
                List<KeyValuePair<string, string>> lstOpcoes = new List<KeyValuePair<string, string>>();

                string sChaveConfig = string.Empty;
                string sDescricao = string.Empty;

                _DadosColeta = new clsTEFColeta();

                TypeCode tipoDoCampo = TypeCode.Empty;

                // GetHashCode on an int-based enum value returns that value, so the key is the
                // member's number as a string.
                sChaveConfig = enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoCredito.GetHashCode().ToString();
                sDescricao = enumScopeMenuServicos.ScopeMNU_CANCEL.GetHashCode().Formatar("00") + "- CANCELAMENTO DE TRANSAÇÃO\n";
                lstOpcoes.Add(new KeyValuePair<string, string>(sChaveConfig, sDescricao));

                sChaveConfig = enumCartaoTpOperacaoTEF.TpOperGerenciaisReimpressao.GetHashCode().ToString();
                sDescricao = enumScopeMenuServicos.ScopeMNU_REIMPCOMPON.GetHashCode().Formatar("00") + "- REIMPRESSAO DE COMPROVANTE\n";
                lstOpcoes.Add(new KeyValuePair<string, string>(sChaveConfig, sDescricao));

                sChaveConfig = enumCartaoTpOperacaoTEF.TpOperGerenciaisConsCDC.GetHashCode().ToString();
                sDescricao = enumScopeMenuServicos.ScopeMNU_CONSCDC.GetHashCode().Formatar("00") + "- CONSULTA CREDITO\n";
                lstOpcoes.Add(new KeyValuePair<string, string>(sChaveConfig, sDescricao));

                sChaveConfig = enumCartaoTpOperacaoTEF.TpOperGerenciaisResumoVendas.GetHashCode().ToString();
                sDescricao = enumScopeMenuServicos.ScopeMNU_RESUMOPER.GetHashCode().Formatar("00") + "- RESUMO DE VENDAS\n";
                lstOpcoes.Add(new KeyValuePair<string, string>(sChaveConfig, sDescricao));

                sChaveConfig = enumCartaoTpOperacaoTEF.TpOperGerenciaisPreAutorizacaoCredito.GetHashCode().ToString();
                sDescricao = enumScopeMenuServicos.ScopeMNU_PREAUTCRED.GetHashCode().Formatar("00") + "- PRE-AUTORIZACAO DE CREDITO";
                lstOpcoes.Add(new KeyValuePair<string, string>(sChaveConfig, sDescricao));
                
                // Typing is enabled so the operator can key an option; the field type stays
                // TypeCode.Empty.
                _bColetaDigitacao = true;
                _DadosColeta.bIsPassWord = _bColetaSenha;
                _DadosColeta.sIntTamanhoMinimo = _sIntTamanhoMinimo;
                _DadosColeta.sIntTamanhoMaximo = _sIntTamanhoMaximo;
                _DadosColeta.KeyParLstOpcoes = lstOpcoes;
                _DadosColeta.intTipoCampo = this._intStatusInteracaoTEF;
                _DadosColeta.sMsgOperador = _sMsgOperador;
                _DadosColeta.tipoDoCampo = tipoDoCampo;
                _DadosColeta.bColetaDigitacao = _bColetaDigitacao;

                frmTEFColeta frmTefAdm = new frmTEFColeta(ref objOperTEF, ref _DadosColeta);
                // Shown without an owner, unlike the dialog in _IniciaColeta.
                frmTefAdm.ShowDialog();

                if (frmTefAdm.bConfirmou)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception, whether from building the menu or from the dialog, ends with this
                // fixed message and false.
                clsFuncoes.Informacao("Operação não disponível para funções gerenciais TEF.");
                return false;
            }
        }
        #endregion
    }
}
