/*
 * Parses the medication lists that the Scope TEF library returns for a PBM pre-authorization,
 * answers some Scope collection prompts automatically, copies a finished transaction's fields into
 * the operation object, and shows operator and customer messages. The two list loaders call a
 * Scope medication function and split the shared _sListaMedicamentos buffer into fixed-width
 * records. They add one clsMedicamentosPBM per record to objOperTEF.RespAutPBM.ProdsPBM, then
 * resume the Scope flow with ScopeResumeParam. _ColetaAutomatica builds a fresh _DadosColeta
 * answer from objOperTEF for the current _intStatusInteracaoTEF and resumes Scope the same way.
 * State passes through instance fields, and _intRetTEF holds the last Scope return code.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;
using WelteTec;
using System.Xml.Serialization;
using zalneLio;

namespace PDVNFCe.TEF
{
    public partial class ScopeAPI : iTEF, IDisposable, PDVNFCe.RecargaCel.iRecargaCelular
    {

        /// <summary>
        /// Loads the pre-authorized medication list in layout 3. If Scope fails to return the list,
        /// it shows a warning and returns false. If only the final resume fails, it returns false
        /// without a message, and the products already added stay in ProdsPBM.
        /// </summary>
        private bool _CarregaListaMedicamentosLayout3(ref clsOperTEF objOperTEF)
        {
            string sItemListaMedicamentos = string.Empty;
            // Each layout 3 record is 69 characters wide, and the loop below steps through the
            // buffer by this width.
            int intTamItem_Medicamento = 69;
            int intQtde_Medicamentos = 0;
            int intPosAtual = 0;
            // GetHashCode on an int-based enum yields its numeric value, which is passed by ref as
            // the convenio type.
            int intTpConv = ScopeAPI.enumScopeTpConvenio.enumScopeTpConvPBM.GetHashCode().ToInt32();

            // The first argument asks for layout 3, and Scope fills _intQtdeMedicamentos and the
            // _sListaMedicamentos buffer of size _intTamListaMedicamentos.
            _intRetTEF = ScopeObtemMedicamentosEx(3, ref this._intQtdeMedicamentos, this._sListaMedicamentos, this._intTamListaMedicamentos, ref intTpConv);
            if (_intRetTEF != 0)
            {
                clsFuncoes.Advertencia("Falha ao capturar a lista de medicamentos da pre-autorização." + "\n" + "Retorno TEF:" + _intRetTEF.ToString());
                return false;
            }

            clsFuncoes.LogSistema("Retorno Scope Lista de Medicamentos: " + _sListaMedicamentos.ToString().Trim(), false, false);

            // For example, a buffer of 138 characters gives records at offsets 0 and 69. The loop
            // stops at the first record that is empty once NULs are removed, so the unused padded
            // tail ends the parse.
            for (int intPos = 0; intPos < _sListaMedicamentos.Length; intPos += intTamItem_Medicamento)
            {
                sItemListaMedicamentos = _sListaMedicamentos.ToString().Mid(intPos, intTamItem_Medicamento);
                // Removing NUL padding turns a record made only of padding into an empty string,
                // which triggers the break below.
                sItemListaMedicamentos = sItemListaMedicamentos.Replace("\0", "").Replace("\0", "");
                if (sItemListaMedicamentos.Length == 0)
                {
                    break;
                }

                // This counter only numbers the log lines; it is not compared with
                // _intQtdeMedicamentos.
                intQtde_Medicamentos++;
                clsFuncoes.LogSistema("Medicamento" + intQtde_Medicamentos.Formatar("00") + ": " + sItemListaMedicamentos, false, false);

                clsRespTEF.clsRespAutPBM.clsMedicamentosPBM clsProdutoPBM = new clsRespTEF.clsRespAutPBM.clsMedicamentosPBM();

                // Each field is sliced from the trimmed record at the offset accumulated in
                // intPosAtual, using widths from enumPBMLayout3. The reads must stay in layout
                // order, because each one advances the offset for the next.
                clsProdutoPBM.sCodigoMedicamento = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamCdEAN.GetHashCode());
                intPosAtual += enumPBMLayout3.TamCdEAN.GetHashCode();

                clsFuncoes.LogSistema("EAN : " + clsProdutoPBM.sCodigoMedicamento, false, false);

                clsProdutoPBM.intQtdeAutorizada = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamQtdeProd.GetHashCode()).ToInt32();
                intPosAtual += enumPBMLayout3.TamQtdeProd.GetHashCode();

                clsFuncoes.LogSistema("Qtde Produtos : " + clsProdutoPBM.intQtdeAutorizada.ToString(), false, false);

                // In this layout the rejection reason is read with the TamQtdeProd width, and the
                // offset is advanced by that same width after logging.
                clsProdutoPBM.sMotivoRejeicao = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamQtdeProd.GetHashCode());

                clsFuncoes.LogSistema("MotivoRejeicao: " + clsProdutoPBM.sMotivoRejeicao, false, false);

                intPosAtual += enumPBMLayout3.TamQtdeProd.GetHashCode();

                clsProdutoPBM.sCdConvenio = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamCdConv.GetHashCode());
                clsFuncoes.LogSistema("Codigo convenio: " + clsProdutoPBM.sCdConvenio, false, false);
                intPosAtual += enumPBMLayout3.TamCdConv.GetHashCode();

                // Prices arrive as whole cents and are divided by 100, so "0001990" becomes 19.9.
                // All five price fields use the TamPrecoPMC width.
                clsProdutoPBM.dblVlPMC = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayout3.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoPMC : " + clsProdutoPBM.dblVlPMC.ToString(), false, false);

                clsProdutoPBM.dblVlPrecoVendaRecomendado = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayout3.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoVenda: " + clsProdutoPBM.dblVlPrecoVendaRecomendado.ToString(), false, false);

                clsProdutoPBM.dblVlPrecoFabrica = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayout3.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoFabrica: " + clsProdutoPBM.dblVlPrecoFabrica.ToString(), false, false);

                clsProdutoPBM.dblVlPrecoAquis = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayout3.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoAquisicao: " + clsProdutoPBM.dblVlPrecoAquis.ToString(), false, false);

                clsProdutoPBM.dblVlRepasse= sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayout3.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoRepasse: " + clsProdutoPBM.dblVlRepasse.ToString(), false, false);

                // CRM/CRO is the last field read from each layout 3 record.
                clsProdutoPBM.sCRMCRO = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayout3.TamCRM.GetHashCode());
                clsFuncoes.LogSistema("CRM: " + clsProdutoPBM.sCRMCRO, false, false);

                intPosAtual += enumPBMLayout3.TamCRM.GetHashCode();

                objOperTEF.RespAutPBM.ProdsPBM.Add(clsProdutoPBM);
                // The offset is reset so the next record is parsed from its own start.
                intPosAtual = 0;
            }

            // Returns control to Scope with the current status and _DadosColeta.sOpcaoDigitada,
            // asking for the next state. _DadosColeta must already be set, because its value is
            // read here.
            _intRetTEF = ScopeResumeParam(_intStatusInteracaoTEF, _DadosColeta.sOpcaoDigitada, 4, ScopeAPI.eACAO_APL.ACAO_PROXIMO_ESTADO);
            if (_intRetTEF != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like the layout 3 loader but calls ScopeObtemMedicamentosComCRM and reads
        /// 62-character records in a different field order. It then adjusts prices for the active
        /// PBM operator before adding each product.
        /// </summary>
        private bool _CarregaListaMedicamentosPBMPadrao(ref clsOperTEF objOperTEF)
        {
            string sItemListaMedicamentos = string.Empty;
            int intTamItem_Medicamento = 62;
            int intQtde_Medicamentos = 0;
            int intPosAtual = 0;
            int intTpConv = ScopeAPI.enumScopeTpConvenio.enumScopeTpConvPBM.GetHashCode().ToInt32();

            // Unlike ScopeObtemMedicamentosEx, this function takes the convenio type before the
            // buffer and has no layout argument.
            _intRetTEF = ScopeObtemMedicamentosComCRM(ref this._intQtdeMedicamentos, ref intTpConv, this._sListaMedicamentos, this._intTamListaMedicamentos);
            if (_intRetTEF != 0)
            {
                clsFuncoes.Advertencia("Falha ao capturar a lista de medicamentos da pre-autorização." + "\n" + "Retorno TEF:" + _intRetTEF.ToString());
                return false;
            }

            clsFuncoes.LogSistema("Retorno Scope Lista de Medicamentos funcao ScopeObtemMedicamentosComCRM: " + _sListaMedicamentos.ToString().Trim(), false, false);

            for (int intPos = 0; intPos < _sListaMedicamentos.Length; intPos += intTamItem_Medicamento)
            {
                sItemListaMedicamentos = _sListaMedicamentos.ToString().Mid(intPos, intTamItem_Medicamento);
                sItemListaMedicamentos = sItemListaMedicamentos.Replace("\0", "").Replace("\0", "");
                if (sItemListaMedicamentos.Length == 0)
                {
                    break;
                }

                intQtde_Medicamentos++;
                clsFuncoes.LogSistema("Medicamento" + intQtde_Medicamentos.Formatar("00") + ": " + sItemListaMedicamentos, false, false);

                clsRespTEF.clsRespAutPBM.clsMedicamentosPBM clsProdutoPBM = new clsRespTEF.clsRespAutPBM.clsMedicamentosPBM();

                // Offsets come from enumPBMLayoutPadraoComCRM. The order is EAN, quantity, five
                // prices, a reserved block, rejection reason and CRM.
                clsProdutoPBM.sCodigoMedicamento = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamCdEAN.GetHashCode());
                intPosAtual += enumPBMLayoutPadraoComCRM.TamCdEAN.GetHashCode();

                clsFuncoes.LogSistema("EAN : " + clsProdutoPBM.sCodigoMedicamento, false, false);

                clsProdutoPBM.intQtdeAutorizada = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamQtdeProd.GetHashCode()).ToInt32();
                intPosAtual += enumPBMLayoutPadraoComCRM.TamQtdeProd.GetHashCode();

                clsFuncoes.LogSistema("Qtde Produtos : " + clsProdutoPBM.intQtdeAutorizada.ToString(), false, false);

                clsProdutoPBM.dblVlPMC = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode();
                
                clsFuncoes.LogSistema("PrecoPMC : " + clsProdutoPBM.dblVlPMC.ToString(), false, false);

                clsProdutoPBM.dblVlPrecoVendaRecomendado = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode();
                
                clsFuncoes.LogSistema("PrecoVenda: " + clsProdutoPBM.dblVlPrecoVendaRecomendado.ToString(), false, false);

                clsProdutoPBM.dblVlPrecoFabrica = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoFabrica: " + clsProdutoPBM.dblVlPrecoFabrica.ToString(), false, false);

                clsProdutoPBM.dblVlPrecoAquis = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoAquisicao: " + clsProdutoPBM.dblVlPrecoAquis.ToString(), false, false);

                clsProdutoPBM.dblVlRepasse = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode()).ToDouble() / 100;
                intPosAtual += enumPBMLayoutPadraoComCRM.TamPrecoPMC.GetHashCode();

                clsFuncoes.LogSistema("PrecoRepasse: " + clsProdutoPBM.dblVlRepasse.ToString(), false, false);

                // neutraliza reservado para uso futuro
                intPosAtual += enumPBMLayoutPadraoComCRM.TamReservadoFuturo.GetHashCode();

                // In this layout the rejection reason follows the reserved block and is read with
                // the TamQtdeProd width.
                clsProdutoPBM.sMotivoRejeicao = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamQtdeProd.GetHashCode());

                clsFuncoes.LogSistema("MotivoRejeicao: " + clsProdutoPBM.sMotivoRejeicao, false, false);

                intPosAtual += enumPBMLayoutPadraoComCRM.TamQtdeProd.GetHashCode();

                clsProdutoPBM.sCRMCRO = sItemListaMedicamentos.Trim().Mid(intPosAtual, enumPBMLayoutPadraoComCRM.TamCRM.GetHashCode());
                clsFuncoes.LogSistema("CRM: " + clsProdutoPBM.sCRMCRO, false, false);

                intPosAtual += enumPBMLayoutPadraoComCRM.TamCRM.GetHashCode();

                // This runs after every field is parsed, so the values set here replace the parsed
                // prices.
                switch (_eScopeOperPBM)
                {
                    case enumScopeOperPBM.PrevSaude:
                        // For PrevSaude, the recommended sale price is replaced by the factory
                        // price even when it is nonzero.
                        clsProdutoPBM.dblVlPrecoVendaRecomendado = clsProdutoPBM.dblVlPrecoFabrica;
                        break;

                    default:
                        {
                            // For other operators, only a zero sale price is changed. For example,
                            // sale 0 and factory 12.5 make both the sale price and the repasse
                            // 12.5. A nonzero sale price keeps its parsed values.
                            if (clsProdutoPBM.dblVlPrecoVendaRecomendado == 0)
                            {
                                clsProdutoPBM.dblVlPrecoVendaRecomendado = clsProdutoPBM.dblVlPrecoFabrica;
                                clsFuncoes.LogSistema("Preco de venda zerado subsidio total baseado no preco de fabrica.", false, false);
                                //Apenas subsídio total utiliza esse campo. Como preço de venda fica zerado, colocar o preço de fábrica
                                clsProdutoPBM.dblVlRepasse = clsProdutoPBM.dblVlPrecoFabrica;
                            }
                        }
                        break;
                }

                objOperTEF.RespAutPBM.ProdsPBM.Add(clsProdutoPBM);
                intPosAtual = 0;
            }

            _intRetTEF = ScopeResumeParam(_intStatusInteracaoTEF, _DadosColeta.sOpcaoDigitada, 4, ScopeAPI.eACAO_APL.ACAO_PROXIMO_ESTADO);
            if (_intRetTEF != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Answers the Scope prompt identified by _intStatusInteracaoTEF without operator input. An
        /// unhandled code returns false and does not resume Scope. A handled code always resumes
        /// Scope and returns boRetorno, or false if the resume fails.
        /// </summary>
        private bool _ColetaAutomatica(ref clsOperTEF objOperTEF)
        {
            bool boRetorno = false;

            // A new answer object is built on every call, so no earlier answer carries over. Cases
            // that do not set sOpcaoDigitada send whatever default clsTEFColeta holds.
            _DadosColeta = new clsTEFColeta();

            switch (_intStatusInteracaoTEF)
            {
                case 64526:
                    // Only a positive intNrParc is sent as the answer. Otherwise Scope is resumed
                    // with the default answer, and the method still reports success.
                    if (objOperTEF.intNrParc > 0)
                    {
                        _DadosColeta.bColetaDigitacao = true;
                        _DadosColeta.sOpcaoDigitada = objOperTEF.intNrParc.ToString();
                    }
                    boRetorno = true;
                    break;

                case 64578:
                    // sNrAutorizacaoPBM must not be null here, since its Length is read. An empty
                    // number resumes Scope with the default answer.
                    if (objOperTEF.RespAutPBM.sNrAutorizacaoPBM.Length > 0)
                    {
                        _DadosColeta.bColetaDigitacao = true;
                        _DadosColeta.sOpcaoDigitada = objOperTEF.RespAutPBM.sNrAutorizacaoPBM;
                    }
                    boRetorno = true;
                    break;

                case 64579:
                    // If product collection fails, the method returns false before Scope is
                    // resumed. On success the trimmed medication buffer becomes the answer.
                    if (!this._ColetaProdutosPBM(ref objOperTEF))
                        return false;
                    _DadosColeta.bColetaDigitacao = true;
                    _DadosColeta.sOpcaoDigitada = _sListaMedicamentos.ToString().Trim();
                    boRetorno = true;
                    break;

                case 64559:
                    _DadosColeta.bColetaDigitacao = true;
                    // Sends the first two characters of the trimmed recharge number, so
                    // "21987654321" sends "21".
                    _DadosColeta.sOpcaoDigitada = objOperTEF.RespPgto.sNrCelRecarga.Trim().Left(2);
                    boRetorno = true;
                    break;

                case 64560:
                case 64626:
                    _DadosColeta.bColetaDigitacao = true;
                    // Sends everything after the first two characters, so "21987654321" sends
                    // "987654321".
                    _DadosColeta.sOpcaoDigitada = objOperTEF.RespPgto.sNrCelRecarga.Trim().Right(objOperTEF.RespPgto.sNrCelRecarga.Trim().Length - 2);
                    boRetorno = true;
                    break;

                case 64767:
                    // The empty answer and true are produced only when the operator label contains
                    // both "AUTORIZADO" and "NSU", compared in upper case. Otherwise Scope is
                    // still resumed, but the method returns false.
                    if (objOperTEF.LabelMsgOperador != null && objOperTEF.LabelMsgOperador.Text.ToUpper().IndexOf("AUTORIZADO") >= 0 && objOperTEF.LabelMsgOperador.Text.ToUpper().IndexOf("NSU") >= 0)
                    {
                        _DadosColeta.bColetaDigitacao = true;
                        _DadosColeta.sOpcaoDigitada = string.Empty;
                        boRetorno = true;
                    }
                    break;
                case 64620:
                case 64645: 
                    // Only the Novartis operation answers with the PBM authorization number. For
                    // other operators Scope is resumed with the default answer and the method
                    // returns false.
                    if (_eScopeOperPBM == enumScopeOperPBM.Novartis)
                    {
                        _DadosColeta.bColetaDigitacao = true;
                        _DadosColeta.sOpcaoDigitada = objOperTEF.RespAutPBM.sNrAutorizacaoPBM;
                        boRetorno = true; 
                    }
                    break;

                default:
                    {
                        return false;
                    }
            }

            // This resume is shared by all handled cases. A nonzero Scope return makes the method
            // return false whatever boRetorno holds.
            _intRetTEF = ScopeResumeParam(_intStatusInteracaoTEF, _DadosColeta.sOpcaoDigitada, 4, ScopeAPI.eACAO_APL.ACAO_PROXIMO_ESTADO);
            if (_intRetTEF != 0)
            {
                return false;
            }

            return boRetorno;
        }


        /// <summary>
        /// Reads the completed transaction's fields from the Scope handle into objOperTEF.RespPgto.
        /// A field that cannot be read is logged and left empty, and capture goes on. The method
        /// returns false when Scope gives no valid handle or an exception is thrown.
        /// </summary>
        private bool _CapturaDadosTransacao(ref clsOperTEF objOperTEF, enumTipoHandleTRN eTpHandleTRN)
        {
            int intHandle = 0;
            string sConteudoCampo = string.Empty;
            bool boRecarga = false;
            // Fields are gathered into this holder first and copied to objOperTEF only at the end.
            // An exception part-way through leaves objOperTEF.RespPgto unchanged.
            clsScopeDadosTRN clsScopeDTRN = new clsScopeDadosTRN();
            
            try
            {
                intHandle = ScopeObtemHandle(eTpHandleTRN.GetHashCode().ToInt32());
                // Handle values up to 0xFFFF are error codes: they are logged and nothing is read.
                if (intHandle <= 0xFFFF)
                {
                    clsFuncoes.LogSistema("Problemas ao capturar os dados da transação" + "\n" + "Erro: " + intHandle.ToString() + "\n" + _getDsErroScope(intHandle), false, false);
                    return false;
                }

                sConteudoCampo = string.Empty;
                // The recharge phone is read first, because boRecarga later decides whether the
                // brand fields go to the cell-operator properties or the card-brand properties.
                if (this._ScopeColetaCampoExt2(intHandle, enumMascDadosTRN.RECARGA_NR_TEL.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sRecargaNrTel = clsFuncoes.LimpaNumeros(sConteudoCampo);
                    boRecarga = !String.IsNullOrEmpty(clsScopeDTRN.sRecargaNrTel);
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o numero do telefone da recarga.", false, false);
                }

                // sConteudoCampo is reset before every read, so a failed read cannot pass on the
                // previous field's value.
                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NSU_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sNSU = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar NSU da transação.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.DT_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    // A 4-character date is rebuilt by swapping its two halves and appending the
                    // current year, so "1234" becomes "3412" followed by the year. Any other
                    // length is stored as read.
                    if (sConteudoCampo.Length == 4)
                    {
                        sConteudoCampo = sConteudoCampo.Right(2) + sConteudoCampo.Left(2) + DateTime.Now.Year.ToString();
                    }
                    clsScopeDTRN.sDataTRN = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar Data da transação.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.DT_CONTAB_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    if (sConteudoCampo.Length == 4)
                    {
                        // The accounting date gets the same 4-character reordering as the
                        // transaction date.
                        sConteudoCampo = sConteudoCampo.Right(2) + sConteudoCampo.Left(2) + DateTime.Now.Year.ToString();
                    }
                    clsScopeDTRN.sDataContabTRN = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar Data contábil da transação.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.HR_CONTAB_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sHoraTRN = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar hora da transação.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.VL_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    if (sConteudoCampo.IsNumeric())
                    {
                        sConteudoCampo = (sConteudoCampo.ToDouble() / 100).ToString();
                    }
                    clsScopeDTRN.sVlrTRN = sConteudoCampo.ToDouble().Formatar("N2");
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar valor da transação.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NR_CTR_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sNrControleTRN = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o número do controle da transação.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.CD_SERVICO_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sCodServico = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o código de serviço da transação.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NR_CARTAO_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sNrCartao = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o número do cartão.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.CD_REDE_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sCodRede = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o código de rede.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NM_REDE_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sNomeRede = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o nome da rede.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.CD_BANDEIRA_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sCdBandeira = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o nome da bandeira.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NM_BANDEIRA_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sNomeBandeira = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o nome da bandeira.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NR_PARC_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    // A non-numeric installment count is stored as "1".
                    if (!sConteudoCampo.IsNumeric())
                    {
                        sConteudoCampo = "1";
                    }
                    clsScopeDTRN.sNrParcelas = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o número de parcelas.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NSU_HOST_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sNSUHost = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o NSU do host.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.NR_AUT_TRN.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sNrAutorizacao = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o Número da autorização.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.CNPJ_PBMS.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sCNPJPBMs = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o CNPJ da PBM.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampo(intHandle, enumMascDadosTRN.AUT_CHQ.GetHashCode(), ref sConteudoCampo))
                {
                    clsScopeDTRN.sAutChqs = sConteudoCampo;
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar a autenticação do cheque.", false, false);
                }

                sConteudoCampo = string.Empty;
                if (this._ScopeColetaCampoExt2(intHandle, enumMascDadosTRN.RECARGA_DDD.GetHashCode(), ref sConteudoCampo))
                {
                    // A non-blank DDD is stored as its digits in parentheses plus a space, so it
                    // can prefix the phone number. A blank DDD leaves sRecargaDDD untouched.
                    if (sConteudoCampo.Trim() != "")
                    {
                        clsScopeDTRN.sRecargaDDD = "(" + clsFuncoes.LimpaNumeros(sConteudoCampo) + ") ";
                    }
                }
                else
                {
                    clsFuncoes.LogSistema("Não foi possível capturar o DDD da recarga.", false, false);
                }

                // RespPgto is created on demand, so callers may pass an operation without one.
                if (objOperTEF.RespPgto == null)
                {
                    objOperTEF.RespPgto = new clsRespTEF.clsRespTEFPgto();
                }

                objOperTEF.RespPgto.sCodRede = clsScopeDTRN.sCodRede;
                objOperTEF.RespPgto.sCodModalidade = this._sCdModalidade;
                // The withdrawal amount is always zeroed here, whatever it held before.
                objOperTEF.RespPgto.dblVlSaque = 0;
                // The installment count on the operation is overwritten with the captured value.
                objOperTEF.intNrParc = clsScopeDTRN.sNrParcelas.ToInt32();
                objOperTEF.RespPgto.sNrComprovante = clsScopeDTRN.sNSUHost;
                objOperTEF.RespPgto.sNsuTEF = clsScopeDTRN.sNSU;
                objOperTEF.RespPgto.sNrAutorizacao = clsScopeDTRN.sNrAutorizacao;
                // With DDD "21" and number "987654321", this gives "(21) 987654321".
                objOperTEF.RespPgto.sNrCelRecarga = clsScopeDTRN.sRecargaDDD + clsScopeDTRN.sRecargaNrTel;

                // For a recharge, the brand code and name hold the cell operator. Otherwise they
                // fill the card-brand fields.
                if (boRecarga)
                {
                    objOperTEF.RespPgto.sNrOperCel = clsScopeDTRN.sCdBandeira;
                    objOperTEF.RespPgto.sOperadoraCel = clsScopeDTRN.sNomeBandeira;
                }
                else
                {
                    objOperTEF.RespPgto.sCodBandeira = clsScopeDTRN.sCdBandeira;
                    objOperTEF.RespPgto.sDsBandeira = clsScopeDTRN.sNomeBandeira;                    
                }

                return true;
            }
            catch (System.Exception objException)
            {
                // An exception is shown to the user through Critica, while individual field
                // failures above are only logged.
                clsFuncoes.Critica("Problemas ao capturar os dados da transação" + "\n" + "Erro:" + objException.Message);
                return false;
            }
        }

        /// <summary>
        /// Either label may be null and is then skipped. Each text has "\n" replaced with
        /// Environment.NewLine, and the shown text is logged.
        /// </summary>
        private void _DisplayMensagens(ref clsOperTEF objOperTEF, string sMensagemParaOperador, string sMensagemCliente)
        {
            if (objOperTEF.LabelMsgOperador != null)
            {
                objOperTEF.LabelMsgOperador.Visible = true;
                objOperTEF.LabelMsgOperador.Text = sMensagemParaOperador.Replace("\n", Environment.NewLine);
                // Refresh repaints the label immediately instead of waiting for the message loop.
                objOperTEF.LabelMsgOperador.Refresh();
                clsFuncoes.LogSistema("Mensagem Operador: " + objOperTEF.LabelMsgOperador.Text, false, false);
            }

            if (objOperTEF.LabelMsgCliente != null)
            {
                objOperTEF.LabelMsgCliente.Visible = true;
                objOperTEF.LabelMsgCliente.Text = sMensagemCliente.Replace("\n", Environment.NewLine);
                objOperTEF.LabelMsgCliente.Refresh();
                clsFuncoes.LogSistema("Mensagem Cliente: " + objOperTEF.LabelMsgCliente.Text, false, false);
            }

            // On Linux, two DoEvents calls process pending window messages so the updated labels
            // are drawn.
            if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                Application.DoEvents();
                Application.DoEvents();
            }
        }
    }
}
