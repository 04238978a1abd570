using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recebimento em cartão pelo TEF (débito ou crédito, com parcelas) ou por PIX (3: pelo Scope em frmPixScope com o
    /// gerenciador Scope, senão pela carteira QR em frmQrBeltaro, se liberada para a filial). Aprovada a transação, ela
    /// é gravada pendente na venda (PDV_VD_TEF) ou no cupom não fiscal (doação, recarga ou
    /// recebimento diverso); se a gravação falha, a transação é desfeita no TEF.
    /// Esc fecha sem pagamento e marca booEscFormRecebimentoCartao.
    /// </summary>
    public partial class frmRecbtoCartoes : frmModelo
    {
        /// <summary>
        /// Set to true only by Fechar in this class. It lets the caller tell an Esc close apart
        /// from a close after a recorded payment.
        /// </summary>
        public bool booEscFormRecebimentoCartao = false;

        private readonly enumTpCupom _eTpCupom;
        private readonly double _dblVlrMaximo;
        private readonly bool _booRecarga;
        private readonly bool _booDoacao;
        /// <summary>
        /// Stays TEF for debit and credit. RecebePix changes it to PIXSCOPE or QRLINX, and
        /// GravaTransacao writes it to trn_pos.
        /// </summary>
        private enumCartaoTipo _eCartaoTipo = enumCartaoTipo.TEF;

        /// <summary>
        /// dblVlrRestante is both the default amount shown and the upper limit that Confirma
        /// enforces.
        /// </summary>
        public frmRecbtoCartoes(enumTpCupom eTpCupom, double dblVlrRestante, bool booRecarga, bool booPedTeleVd, bool booCartaoPOS,
            bool booCartaoDigitado = false, bool booDoacao = false)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            _eTpCupom = eTpCupom;
            _dblVlrMaximo = dblVlrRestante;
            _booRecarga = booRecarga;
            _booDoacao = booDoacao;
            txtValor.Text = dblVlrRestante.Formatar();
            txtTipo.Text = "1";
            txtParcelas.Text = "1";
        }

        private void frmRecbtoCartoes_Load(object sender, EventArgs e)
        {
            txtValor.Focus();
        }

        private void txtNumerico_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only txtValor gets ConvertePontoVirgula, so a decimal amount can be typed there. The
            // type and installment fields get Nenhum.
            clsFuncoes.SoNumeros(e, sender == txtValor ? enumVirgulaPonto.ConvertePontoVirgula : enumVirgulaPonto.Nenhum);
        }

        public override bool Fechar()
        {
            // Returning true lets the form close. The flag records that no payment was made.
            booEscFormRecebimentoCartao = true;
            return true;
        }

        public override void Confirma()
        {
            double dblValor = txtValor.Text.ToDouble();
            int intTipo = txtTipo.Text.ToInt32();
            // Installments only apply to credit (2); debit and PIX always send 1. For credit, "0"
            // or an empty field becomes 1, while "12" stays 12.
            int intParcelas = intTipo == 2 ? Math.Max(1, txtParcelas.Text.ToInt32()) : 1;

            // The amount must be greater than zero and no more than the remaining balance. With
            // 50,00 remaining, 50,01 is refused.
            if (dblValor <= 0 || dblValor > _dblVlrMaximo)
            {
                clsFuncoes.Advertencia("Valor do cartão inválido. Máximo: " + _dblVlrMaximo.Formatar());
                return;
            }
            if (intTipo < 1 || intTipo > 3)
            {
                clsFuncoes.Advertencia("Informe 1 para débito, 2 para crédito ou 3 para PIX.");
                return;
            }

            clsOperTEF objOperTEF = new clsOperTEF(this, enumCartaoTpEscolha.TpCartaoAEscolher);
            // Type 3 is set to credit here, but RecebePix overwrites it with TpOperQrBeltaroPix
            // before anything is charged.
            objOperTEF.eTpOperacaoTEF = intTipo == 1 ? enumCartaoTpOperacaoTEF.TpOperPgtoDebito : enumCartaoTpOperacaoTEF.TpOperPgtoCredito;
            objOperTEF.dblValorPgto = dblValor;
            objOperTEF.intNrParc = intParcelas;
            objOperTEF.sDataVenda = clsFuncoes.GetData();
            objOperTEF.sHoraVenda = clsFuncoes.GetHora();
            // The sale code (fiscal) or the control number (non-fiscal), zero-padded to six
            // digits: 123 becomes "000123". It is saved later as nr_controle_transacao.
            objOperTEF.sNrCupom = (_eTpCupom == enumTpCupom.CupomFiscal ? Venda.lngCdVd : CupomNaoFiscal.lngCdCtr).Formatar("000000").ToString();
            objOperTEF.sOperador = MovimentoCaixa.sNomeOperador;
            objOperTEF.eTpCupom = _eTpCupom;
            objOperTEF.ehTelaRecarga = _booRecarga;
            objOperTEF.LabelMsgOperador = lblMsg;
            objOperTEF.frmOwner = this;

            // The form is disabled so keys are ignored while the TEF or PIX dialog runs. It is
            // re-enabled before any message is shown.
            this.Enabled = false;
            bool booPagou = intTipo == 3 ? RecebePix(ref objOperTEF) : clsObjetos.iTEF.EfetuaPagamento(ref objOperTEF);
            // Short-circuit: nothing is saved unless the payment was approved.
            bool booGravou = booPagou && GravaTransacao(ref objOperTEF);
            this.Enabled = true;

            if (!booPagou)
            {
                clsFuncoes.Informacao("Transação com cartão não efetuada.");
                return;
            }
            if (!booGravou)
            {
                // The payment was approved but could not be saved, so it is cancelled in the TEF.
                // Otherwise the customer would be charged with no record of it.
                clsObjetos.iTEF.FinalizaTransacao(ref objOperTEF, enumCartaoStTEFFinaliza.eStTransacaoTEFCancela);
                clsFuncoes.Critica("Não foi possível gravar a transação com cartão. A transação foi desfeita.");
                return;
            }
            // Customer copy, then a <CORTE> marker, then the store copy. The last argument is true
            // only for a fiscal coupon.
            clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n<CORTE>\n" + objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt", _eTpCupom == enumTpCupom.CupomFiscal);
            Close();
        }

        private bool RecebePix(ref clsOperTEF objOperTEF)
        {
            // Set before branching, so both the Scope path and the QR path save the same operation
            // type.
            objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperQrBeltaroPix;
            if (clsObjetos.iTEF != null && clsObjetos.iTEF.TipoTEF == enumGerenciadorTEF.Scope)
            {
                frmPixScope frmPix = new frmPixScope(objOperTEF.dblValorPgto, ref objOperTEF);
                frmPix.ShowDialog(this);
                // The modality and brand are forced to PIX after the dialog closes, whether or not
                // it was confirmed.
                _eCartaoTipo = enumCartaoTipo.PIXSCOPE;
                objOperTEF.RespPgto.sCodModalidade = ((int)enumModalidadePagamento.PIX).ToString();
                objOperTEF.RespPgto.sDsBandeira = "PIX";
                return frmPix.Confirmou;
            }
            // Without Scope and without the QR wallet enabled for the branch, PIX is refused.
            // Confirma then reports the transaction as not completed.
            if (!clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL)
            {
                return false;
            }
            using (frmQrBeltaro frmQr = new frmQrBeltaro(objOperTEF.dblValorPgto, _eTpCupom))
            {
                frmQr.ShowDialog(this);
                _eCartaoTipo = enumCartaoTipo.QRLINX;
                objOperTEF.RespPgto.sNsuTEF = frmQr.NsuQrlinx.ToString();
                objOperTEF.RespPgto.sNrComprovante = frmQr.IdPayment;
                objOperTEF.RespPgto.sDsBandeira = frmQr.DsBandeira;
                objOperTEF.RespPgto.sCodModalidade = frmQr.ModalidadePagamento;
                objOperTEF.RespPgto.sCodBandeira = frmQr.CodBandeira;
                // A data da transação gravada como os clientes TEF a gravam (o fechamento acha o pagamento por ela).
                objOperTEF.sDataVenda = objOperTEF.sDataVenda.FormatarData("yyyyMMdd");
                return frmQr.Confirmou;
            }
        }

        /// <summary>
        /// Fiscal coupons go to PDV_VD_TEF. Otherwise donation is checked before top-up, so a
        /// donation wins if both flags are set, and everything else is a miscellaneous receipt.
        /// Each branch returns false if saving fails, and Confirma then cancels the transaction.
        /// </summary>
        private bool GravaTransacao(ref clsOperTEF objOperTEF)
        {
            // O código de autorização (SiTef 135); o número do comprovante só quando ele vem em branco ou "0", como no fechamento da venda.
            string strNrAutorizacao = objOperTEF.RespPgto.sNrAutorizacao.ToInt32() == 0 && objOperTEF.RespPgto.sNrAutorizacao.Length <= 1 ? objOperTEF.RespPgto.sNrComprovante : objOperTEF.RespPgto.sNrAutorizacao;
            // Examples for the authorization code: "0" takes the receipt number, while "00"
            // (length 2) and "123456" are kept.
            if (_eTpCupom == enumTpCupom.CupomFiscal)
            {
                Venda venda = new Venda(clsObjetos.CN);
                // Saved as pending, with receipt printing also pending. This form never marks it
                // confirmed.
                venda.DadosVendaTEF = new PDV_VD_TEF()
                {
                    cd_emp = clsObjetos.intCdEmp,
                    cd_filial = clsObjetos.intCdFilial,
                    cd_vd = Venda.lngCdVd,
                    cd_adm_cartao = objOperTEF.RespPgto.sCodAdmCartao.ToLong(),
                    nr_autorizacao = strNrAutorizacao,
                    cod_rede = objOperTEF.RespPgto.sCodRede.ToInt32(),
                    cod_modalidade = objOperTEF.RespPgto.sCodModalidade,
                    cod_bandeira = objOperTEF.RespPgto.sCodBandeira.ToInt32(),
                    vl_cartao = objOperTEF.dblValorPgto,
                    nsu_tef = objOperTEF.RespPgto.sNsuTEF.ToLong(),
                    vl_saque_cartao = objOperTEF.RespPgto.dblVlSaque,
                    trn_pos = (int)_eCartaoTipo,
                    gerenciador_tef = clsParametros.GERENCIADOR_TEF,
                    qt_parc = objOperTEF.intNrParc,
                    ds_bandeira = objOperTEF.RespPgto.sDsBandeira,
                    nr_comprovante = objOperTEF.RespPgto.sNrComprovante,
                    nr_estabelecimento = objOperTEF.RespPgto.sCodEstabelecimento,
                    tipo_transacao = (int)enumCartaoTpTransacaoTEF.TransacaoPgtoTEF,
                    st_transacao = (int)enumCartaoStatusTransacaoTEF.Pendente,
                    retorno_tef = 0,
                    sts_imp_comp = (int)enumCartaoStatusImpComprovante.Pendente,
                    obs = string.Empty,
                    nr_controle_transacao = objOperTEF.sNrCupom,
                    dt_transacao = objOperTEF.sDataVenda,
                    hr_transacao = objOperTEF.sHoraVenda
                };
                // Validation runs first. The save only counts as successful if both calls return
                // true.
                return venda.ValidaTransacaoTEF() && venda.AdicionaTransacaoTEF(true);
            }

            if (_booDoacao)
            {
                return new Doacao().AdicionaCupomNaoFiscalTEFDoacao(ref objOperTEF);
            }
            if (_booRecarga)
            {
                return new Recarga().AdicionaCupomNaoFiscalTEFRecarga(ref objOperTEF);
            }

            CupomNaoFiscal cnf = new CupomNaoFiscal(clsObjetos.CN);
            // Unlike the sale record, this one is keyed by cash register (cd_cx) and control
            // number. It is also typed as a miscellaneous receipt rather than a TEF payment.
            cnf.DadosCupomNaoFiscalTEF = new PDV_CUPOM_NAO_FISCAL_TEF()
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_cx = clsObjetos.intNrCaixa,
                cd_ctr = CupomNaoFiscal.lngCdCtr,
                cd_adm_cartao = objOperTEF.RespPgto.sCodAdmCartao.ToLong(),
                nr_autorizacao = strNrAutorizacao,
                cod_rede = objOperTEF.RespPgto.sCodRede.ToInt32(),
                cod_modalidade = objOperTEF.RespPgto.sCodModalidade,
                cod_bandeira = objOperTEF.RespPgto.sCodBandeira.ToInt32(),
                vl_cartao = objOperTEF.dblValorPgto,
                nsu_tef = objOperTEF.RespPgto.sNsuTEF.ToLong(),
                vl_saque_cartao = objOperTEF.RespPgto.dblVlSaque,
                trn_pos = (int)_eCartaoTipo,
                gerenciador_tef = clsParametros.GERENCIADOR_TEF,
                qt_parc = objOperTEF.intNrParc,
                ds_bandeira = objOperTEF.RespPgto.sDsBandeira,
                nr_comprovante = objOperTEF.RespPgto.sNrComprovante,
                nr_estabelecimento = objOperTEF.RespPgto.sCodEstabelecimento,
                tipo_transacao = (int)enumCartaoTpTransacaoTEF.TransacaoRecebimentoDiverso,
                st_transacao = (int)enumCartaoStatusTransacaoTEF.Pendente,
                retorno_tef = 0,
                sts_imp_comp = (int)enumCartaoStatusImpComprovante.Pendente,
                obs = string.Empty,
                nr_controle_transacao = objOperTEF.sNrCupom,
                dt_transacao = objOperTEF.sDataVenda,
                hr_transacao = objOperTEF.sHoraVenda
            };
            return cnf.AdicionaPagamentoTEF(true);
        }
    }
}
