using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using ZalreRo.Objetos;
using Objetos = PDVNFCe.Objetos;

namespace PDVNFCe.TEF
{
    /// <summary>
    /// Stand-in for a TEF manager whose client library is not in this PDV (D-TEF/DPOS, Auttar): it
    /// answers as "TEF not available", so every operation is refused and the sale goes on with the
    /// other payment methods.
    /// </summary>
    public abstract class TEFNaoDisponivel : iTEF
    {
        public abstract Objetos.enumGerenciadorTEF TipoTEF { get; }
        public Label LabelMsg { get; set; }
        public Dictionary<string, string> VersaoArquivos { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// This always reports not configured, whatever was called before.
        /// </summary>
        public bool TEFConfigurado { get { return false; } }
        /// <summary>
        /// The cancel request is accepted and ignored, since nothing is ever running.
        /// </summary>
        public bool CancelarOperacao { set { } }

        /// <summary>
        /// Every refused operation shows the same warning and returns false, so the caller handles
        /// it like a failed TEF operation.
        /// </summary>
        private bool Indisponivel()
        {
            clsFuncoes.Advertencia("TEF " + TipoTEF + " não disponível neste PDV.");
            return false;
        }

        /// <summary>
        /// Startup only logs the unavailability and shows no warning dialog.
        /// </summary>
        public bool IniciaComunicacao()
        {
            clsFuncoes.LogSistema("TEF " + TipoTEF + " não disponível neste PDV.");
            return false;
        }

        /// <summary>
        /// Closing always succeeds, so shutdown never stops here.
        /// </summary>
        public bool FinalizaComunicacao() { return true; }
        public bool LeDadosPinPad(ref clsDadosPinPad objDadosPinPad) { return Indisponivel(); }
        public bool EfetuaPagamento(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool LeDadosCartao(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool ConsultaCheques(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool FinalizaTransacao(ref clsOperTEF objOperTEF, Objetos.enumCartaoStTEFFinaliza eStsFinalizacao, bool bDesFezTrn = false, string dsBandeira = "", bool finaliza = false) { return Indisponivel(); }
        public bool CancelamentoCartao(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool CapturaPreAutorizacaoPBM(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool PreAutorizacaoPBM(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool ConsultaClientePBM(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool EfetuaTransacoesDotz(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        /// <summary>
        /// PBM listing and lookup fail quietly, with no warning.
        /// </summary>
        public bool ListaPBMs(ref DataTable dtPBMs) { return false; }
        public bool RetornaNomePBM(ref int intCdPBM, ref Objetos.enumTpConv eTpPBM, ref string sDsPBM) { return false; }
        public bool ConfirmaAutorizacaoPBM(ref clsOperTEF objOperTEF, Objetos.enumTpEmis tipoEmissaoDocFiscal = Objetos.enumTpEmis.TpEmisNormal) { return Indisponivel(); }
        public bool CancelmentoVendaPbm(ref clsOperTEF objOperTEF) { return Indisponivel(); }

        public bool VerificaPinpadConectado(bool apresentaMsgPinPad = true)
        {
            // The warning appears only when asked for, and the result is false either way.
            return apresentaMsgPinPad ? Indisponivel() : false;
        }

        public bool IniciaFuncoesGerencias(ref clsOperTEF objOperTEF, bool ehOBJTEF2 = false) { return Indisponivel(); }
        public void AtualizaIPServidorTEF() { }
        public bool IniciaFuncaoGerencialEscolhida(ref clsOperTEF objOperTEF) { return Indisponivel(); }
        public bool EfetuaTransacoesCorrespondenteBancario(ref clsOperTEF objOperTEF) { return Indisponivel(); }

        public void DisplayMensagem(string strMensagem)
        {
            if (LabelMsg != null)
                LabelMsg.Text = strMensagem;
        }

        public void DisplayMensagemPinpad(string strMensagem) { }
        /// <summary>
        /// Every yes/no prompt is answered no.
        /// </summary>
        public enumRespostaPinpad CapturaSimNaoPinPad(string strMensagem) { return enumRespostaPinpad.Nao; }
        public void Dispose() { }
    }
}
