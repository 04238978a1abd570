using System;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recarga de gift card: abre o cupom não fiscal de gift card, faz a recarga no TEF (o valor é
    /// digitado na coleta do TEF), recebe o valor em frmFinalizaRecebimentos e imprime os
    /// comprovantes. Qualquer falha depois de aberto o cupom o cancela.
    /// </summary>
    public partial class frmGiftCard : frmModelo
    {
        public frmGiftCard()
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
        }

        public override void Confirma()
        {
            RecargaGiftCard objGift = new RecargaGiftCard();
            clsOperTEF objOperTEF = new clsOperTEF(this, enumCartaoTpEscolha.TpCartaoAEscolher);
            bool cancelado = false;

            // A recharge still pending from before is cancelled first. If that fails, stop before
            // opening a second gift card coupon.
            if (objGift.VerificaRecargaGiftCardPendente() && !objGift.CancelaGiftCard())
            {
                clsFuncoes.Critica("Não foi possível cancelar a recarga de gift card pendente.");
                return;
            }
            // Nothing is open yet, so returning here needs no cancellation.
            if (!objGift.AbreCupomNaoFiscalGiftCard())
            {
                clsFuncoes.Critica("Não foi possível abrir venda não fiscal.");
                return;
            }

            try
            {
                lblMsg.Text = "Recarga de Gift Card - Em andamento";
                objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperGiftCard;
                // The value stays zero with no installments because the amount is collected by the
                // TEF itself.
                objOperTEF.dblValorPgto = 0;
                objOperTEF.intNrParc = 0;
                objOperTEF.sDataVenda = clsFuncoes.GetData();
                objOperTEF.sHoraVenda = clsFuncoes.GetHora();
                objOperTEF.sNrCupom = CupomNaoFiscal.lngCdCtr.Formatar("000000").ToString();
                objOperTEF.sOperador = MovimentoCaixa.sNomeOperador;
                objOperTEF.eTpCupom = enumTpCupom.CupomNaoFiscal;
                objOperTEF.LabelMsgOperador = lblMsg;
                objOperTEF.frmOwner = this;

                // A recarga é a função de gift card do TEF (IGiftCard), com o código da operação.
                if (!(clsObjetos.iTEF is GiftCard.IGiftCard giftCard) || !giftCard.EfetuaGiftCard((int)enumCartaoTpOperacaoTEF.TpOperGiftCard, ref objOperTEF)
                    || !objGift.AdicionaCupomNaoFiscalTEFGiftCard(ref objOperTEF))
                {
                    clsFuncoes.Informacao("Operação cancelada. \nO cupom não fiscal da recarga será cancelado.");
                    cancelado = true;
                }
                else
                {
                    // The customer and store receipts are queued as one text with a <CORTE> marker
                    // between them. This happens before the payment dialog, so the TEF receipt
                    // exists even if receiving is abandoned.
                    clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n<CORTE>\n" + objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt");
                    frmFinalizaRecebimentos objFinalizaRecbto = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpGiftCard);
                    objFinalizaRecbto.ShowDialog(this);

                    if (objFinalizaRecbto.Confirmou)
                    {
                        Cartoes objC = new Cartoes(clsObjetos.CN);
                        objC.lblMsg = lblMsg;
                        clsImpSoftwareBasico.VerificaPapelImpressora();
                        // A printing failure also cancels the coupon.
                        cancelado = !objC.ImprimeComprovantesTEF();
                    }
                    else
                    {
                        cancelado = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception falls through to the same cancellation below, so the open coupon
                // is not left behind.
                cancelado = true;
                clsFuncoes.LogSistema("frmGiftCard " + Ex.Message);
            }

            // This single check covers every failure path above. If the cancellation fails, the
            // operator is only warned, and the form closes in every case.
            if (cancelado && !objGift.CancelaGiftCard())
            {
                clsFuncoes.Informacao("Cancelamento do Cupom não fiscal não efetuado.Favor reter o cupom.");
            }
            Close();
        }
    }
}
