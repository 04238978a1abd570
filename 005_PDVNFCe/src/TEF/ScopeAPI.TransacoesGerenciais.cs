using System;
using System.Collections.Generic;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using ZalreRo.Objetos;

namespace PDVNFCe.TEF
{
    public partial class ScopeAPI
    {
        public const int RET_NO_ERROR = OP_SUCCESS;

        public enum ScopeAcao_FechaTEFSessao : byte
        {
            ScopeFSESSAO_CANCELA = 0,
            ScopeFSESSAO_CONFIRMA = 1
        }

        /// <summary>
        /// O valor da transação que a função gerencial pede (cancelamento, cheque, CDC, pré-autorização), digitado na
        /// tela de coleta, como a tela de funções gerenciais do Scope o pedia.
        /// </summary>
        private void _ColetaValorGerencial(ref clsOperTEF objOperTEF)
        {
            _DadosColeta = new clsTEFColeta();
            _DadosColeta.KeyParLstOpcoes = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("", "Valor da transação") };
            _DadosColeta.tipoDoCampo = TypeCode.Double;
            _DadosColeta.bColetaDigitacao = true;
            _DadosColeta.sMsgOperador = "Informe o valor da transação";
            new frmTEFColeta(ref _DadosColeta).ShowDialog(objOperTEF.frmOwner);
            if (!_DadosColeta.bCancela && _DadosColeta.sOpcaoDigitada.IsNumeric())
                objOperTEF.dblValorPgto = _DadosColeta.sOpcaoDigitada.ToDouble();
        }

        /// <summary>
        /// O cancelamento no Scope é a função gerencial de cancelamento (ScopeCancelamento).
        /// </summary>
        public bool CancelamentoCartao(ref clsOperTEF objOperTEF)
        {
            objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoCredito;
            return IniciaFuncaoGerencialEscolhida(ref objOperTEF);
        }

        public bool PreAutorizacaoPBM(ref clsOperTEF objOperTEF)
        {
            clsFuncoes.Informacao("Pré-autorização PBM não disponível para Scope.");
            return false;
        }

        public bool ConsultaClientePBM(ref clsOperTEF objOperTEF)
        {
            clsFuncoes.Informacao("Consulta de cliente PBM não disponível para Scope.");
            return false;
        }

        public bool EfetuaTransacoesCorrespondenteBancario(ref clsOperTEF objOperTEF)
        {
            clsFuncoes.Informacao("Correspondente bancário não disponível para Scope.");
            return false;
        }

        public bool LeDadosCartao(ref clsOperTEF objOperTEF)
        {
            clsFuncoes.Informacao("Leitura de cartão não disponível para Scope.");
            return false;
        }

        public bool LeDadosPinPad(ref clsDadosPinPad objDadosPinPad)
        {
            clsFuncoes.Informacao("Leitura de dados no pinpad não disponível para Scope.");
            return false;
        }

        public void DisplayMensagemPinpad(string strMensagem)
        {
            DisplayMensagem(strMensagem);
        }

        /// <summary>
        /// Sem leitura de tecla no pinpad pelo Scope, a pergunta é feita ao operador.
        /// </summary>
        public enumRespostaPinpad CapturaSimNaoPinPad(string strMensagem)
        {
            return clsFuncoes.Pergunta(strMensagem, false) == System.Windows.Forms.DialogResult.Yes ? enumRespostaPinpad.Sim : enumRespostaPinpad.Nao;
        }
    }
}
