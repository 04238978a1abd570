/*
 * Shows the invoice operations menu and runs the option the operator types. Confirma sends options
 * 1 to 3 to modal dialogs while this form is disabled, and options 4 and 5 to TriCard
 * correspondent-banking TEF flows. The payment flow opens a non-fiscal coupon, runs the TEF
 * transaction, stores the TEF data in a database transaction, asks for confirmation and prints the
 * receipts. Any failure after the coupon opens cancels that coupon. The menu text is built from
 * the enumOpcaoRecebimentoDeFatura descriptions, so the designer's fixed text is always replaced.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using System;
using System.Text;
using System.Windows.Forms;
using static PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.Forms
{
    public partial class frmOpcaoFatura : frmModelo
    {
        public frmOpcaoFatura()
        {
            InitializeComponent();

            // Each label is paired with the picture it sits over in the designer layout: the menu
            // texts fall inside the pictureBox1 frame at (204,132), and the two status labels sit
            // at the top of picPrincipal.
            clsFuncoes.ControlParent(pictureBox1, lblTitleFaturas);
            clsFuncoes.ControlParent(pictureBox1, lblOpcoesFaturas);
            clsFuncoes.ControlParent(pictureBox1, lblOpcao1);

            clsFuncoes.ControlParent(picPrincipal, lblDsProd);
            clsFuncoes.ControlParent(picPrincipal, lblRecebimentoTricard);

            // Puts the input box a fixed 209 pixels past the end of the prompt label and keeps its
            // Y. With the designer values (X 240, width 203) that gives X 652.
            txtOpcaoFatura.Location = new System.Drawing.Point(lblOpcao1.Location.X + lblOpcao1.Size.Width + 209, txtOpcaoFatura.Location.Y);

            // Replaces the menu text set in the designer, so the listed options depend on the
            // TriCard parameter.
            PreencheLabelsFatura();
        }

        #region " Eventos da Tela "


        /// <summary>
        /// Gives the input box focus on load so the operator can type an option right away.
        /// </summary>
        private void frmOpcaoFatura_Load(object sender, EventArgs e)
        {
            txtOpcaoFatura.Focus();
        }

        /// <summary>
        /// A blank or whitespace-only entry only shows a message and refocuses. Any other entry is
        /// matched exactly, without trimming, so "1 " falls to the default branch and is rejected.
        /// </summary>
        public override void Confirma()
        {
            if (txtOpcaoFatura.Text.Trim().Length == 0)
            {
                clsFuncoes.Critica("Digite uma opção");
                SetaFocoTela();
                txtOpcaoFatura.Focus();
            }
            else
            {
                switch (txtOpcaoFatura.Text)
                {
                    case "1":
                        FinalizaRecebimento();
                        break;
                    case "2":
                        EstornoRecebimento();
                        break;
                    case "3":
                        ReimpressaoRecebimento();
                        break;
                    case "4":
                        IniciaPagamentoFaturaTricard();
                        break;
                    case "5":
                        IniciaConsultaSaldo();
                        break;

                    default:
                        clsFuncoes.Critica("Digite uma opção válida");
                        // Clears the rejected entry so the operator can type again.
                        txtOpcaoFatura.Text = string.Empty;
                        break;
                }
            }
        }


        #endregion

        /// <summary>
        /// Builds one line per enum value, using the text GetDescription returns. Enum.GetValues
        /// yields the values in ascending numeric order. The TriCard payment and balance entries
        /// are left out when the TriCard integration parameter is off.
        /// </summary>
        private void PreencheLabelsFatura()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var opcao in Enum.GetValues(typeof(enumOpcaoRecebimentoDeFatura)))
            {
                string descricao = ((enumOpcaoRecebimentoDeFatura)opcao).GetDescription();

                if ((enumOpcaoRecebimentoDeFatura)opcao == enumOpcaoRecebimentoDeFatura.faturaTriCard ||
                    (enumOpcaoRecebimentoDeFatura)opcao == enumOpcaoRecebimentoDeFatura.consultaTriCard)
                {
                    if (!clsParametros.UTILIZA_INTEGRACAO_TRICARD)
                        continue;
                }

                sb.AppendLine(descricao);
            }
            lblOpcoesFaturas.Text = sb.ToString();
        }

        #region " Metodos de Finalização de Recebimentos "
        /// <summary>
        /// The form is disabled while the modal dialog is open. ShowDialog blocks until the dialog
        /// closes, and only then is the form re-enabled and focus returned to the option box.
        /// </summary>
        private void FinalizaRecebimento()
        {
            this.Enabled = false;
            frmRecbtoFaturaNv frmRecbto = new frmRecbtoFaturaNv();
            frmRecbto.ShowDialog(this);
            frmRecbto = null;
            this.Enabled = true;
            SetaFocoTela();
            txtOpcaoFatura.Focus();
        }

        private void EstornoRecebimento()
        {
            this.Enabled = false;

            // In offline invoice mode the reversal dialog is never opened. The form is still
            // re-enabled and refocused, so it is never left disabled.
            if (!clsParametros.FLAG_BAIXA_FATURA_OFFLINE)
            {
                frmEstornoFatura frmEst = new frmEstornoFatura();
                frmEst.ShowDialog(this);
                frmEst = null;

                this.Enabled = true;
                SetaFocoTela();
                txtOpcaoFatura.Focus();
            }
            else
            {
               clsFuncoes.Critica("Não é possivel realizar Estorno Fatura OFF-LINE");
                this.Enabled = true;
                SetaFocoTela();
                txtOpcaoFatura.Focus();
            }
        }

        /// <summary>
        /// Follows the same disable, show modal, re-enable and refocus sequence as the receipt
        /// option.
        /// </summary>
        private void ReimpressaoRecebimento()
        {
            this.Enabled = false;
            frmReimpFatura frmReimp = new frmReimpFatura();
            frmReimp.ShowDialog(this);
            frmReimp = null;
            this.Enabled = true;
            SetaFocoTela();
            txtOpcaoFatura.Focus();
        }
        #endregion

        #region " Pagamento Fatura Tricard "

        /// <summary>
        /// Copies the current non-fiscal coupon's keys and the TEF response into a new TEF record,
        /// and sets the coupon total to the paid amount. It then updates the coupon and adds the
        /// TEF payment inside one database transaction. Both must succeed for a commit; otherwise
        /// the transaction is rolled back. Returns true only on commit.
        /// </summary>
        public bool AdicionaCupomNaoFiscalTEfTricard(ref clsOperTEF objOperTEF)
        {
            bool Valido = false;
            try
            {
                CupomNaoFiscal objCNF = new CupomNaoFiscal(Objetos.clsObjetos.CN);

                PDV_CUPOM_NAO_FISCAL_TEF objDadosTEF = new PDV_CUPOM_NAO_FISCAL_TEF();

                PDV_CUPOM_NAO_FISCAL objDadosCNF = new PDV_CUPOM_NAO_FISCAL();
                if (!objCNF.getCupomNaoFiscalAtual(ref objDadosCNF))
                {
                    clsFuncoes.Critica("Cupom não fiscal atual não encontrado.");
                    // The throw goes to the catch below, which logs the message, forces a false
                    // result and rolls back.
                    throw new Exception("objCNF.getCupomNaoFiscalAtual - Cupom não fiscal atual não encontrado.");
                }

                objDadosTEF.cd_emp = objDadosCNF.cd_emp;
                objDadosTEF.cd_filial = objDadosCNF.cd_filial;
                objDadosTEF.cd_cx = objDadosCNF.cd_cx;
                objDadosTEF.cd_ctr = objDadosCNF.cd_ctr;

                objDadosTEF.cd_adm_cartao = ExtensionMethods.ToLong(objOperTEF.RespPgto.sCodAdmCartao);
                objDadosTEF.nr_autorizacao = objOperTEF.RespPgto.sNrComprovante;
                objDadosTEF.cod_rede = ExtensionMethods.ToInt32(objOperTEF.RespPgto.sCodRede);
                objDadosTEF.cod_modalidade = objOperTEF.RespPgto.sCodModalidade;
                objDadosTEF.cod_bandeira = ExtensionMethods.ToInt32(objOperTEF.RespPgto.sCodBandeira);
                objDadosTEF.nsu_tef = ExtensionMethods.ToLong(objOperTEF.RespPgto.sNsuTEF);
                objDadosTEF.trn_pos = enumCartaoTipo.TEF.GetHashCode();
                objDadosTEF.gerenciador_tef = clsParametros.GERENCIADOR_TEF;

                objDadosTEF.ds_bandeira = objOperTEF.RespPgto.sDsBandeira;
                objDadosTEF.nr_comprovante = objOperTEF.RespPgto.sNrComprovante;
                objDadosTEF.nr_estabelecimento = objOperTEF.RespPgto.sCodEstabelecimento;

                // The transaction and receipt-print statuses start as pending and the TEF return
                // code starts at zero.
                objDadosTEF.tipo_transacao = enumCartaoTpTransacaoTEF.TransacaoRecebimentoDiverso.GetHashCode();
                objDadosTEF.st_transacao = enumCartaoStatusTransacaoTEF.Pendente.GetHashCode();
                objDadosTEF.retorno_tef = 0;
                objDadosTEF.sts_imp_comp = enumCartaoStatusImpComprovante.Pendente.GetHashCode();
                objDadosTEF.obs = string.Empty;
                objDadosTEF.nr_controle_transacao = objOperTEF.sNrCupom;
                objDadosTEF.dt_transacao = objOperTEF.sDataVenda;
                objDadosTEF.hr_transacao = objOperTEF.sHoraVenda;
                // Math.Round defaults to round-half-to-even, so a payment of 10.125 is stored as
                // 10.12.
                objDadosCNF.vlr_to_cupom = Math.Round(objOperTEF.dblValorPgto, 2);

                objCNF.DadosCupomNaoFiscalTEF = objDadosTEF;
                objCNF.DadosCupomNaoFiscal = objDadosCNF;

                // If the transaction cannot start, the method returns false at once, with no
                // commit, no rollback and no receipts.
                if (!Objetos.clsObjetos.CN.BeginTransacion())
                {
                    return false;
                }
                // When AlteraCNF returns false, Valido stays false and the code reaches the
                // rollback without logging anything.
                if (objCNF.AlteraCNF())
                {
                    if (!objCNF.AdicionaPagamentoTEF())
                    {
                        throw new Exception("objCNF.AdicionaPagamentoTEF - Não foi possível adicionar os dados da Fatura Tricard.");
                    }

                    Valido = true;
                }

                // The receipts are appended to the "-tef.txt" target in this order: customer copy,
                // then the "<CORTE>" marker, then the store copy. This keeps the marker between
                // the two copies.
                if (Valido)
                {
                    clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n", "-tef.txt");
                    clsComprovantes.AdicionaComprovante("<CORTE>", "-tef.txt");
                    clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt");
                }
            }
            catch (Exception Ex)
            {
                Valido = false;
                clsFuncoes.LogSistema("AdicionaCupomNaoFiscalTEfTricard - Erro: " + Ex.Message);
            }

            if (Valido)
                Objetos.clsObjetos.CN.CommitTransacion();
            else
                Objetos.clsObjetos.CN.RollbackTransacion();

            return Valido;
        }

        /// <summary>
        /// Does nothing except hide the status label when the TriCard integration is off. Otherwise
        /// every path after the coupon opens ends either with a successful print or with the
        /// cancellation block below.
        /// </summary>
        public void IniciaPagamentoFaturaTricard()
        {
            if (clsParametros.UTILIZA_INTEGRACAO_TRICARD)
            {
                clsOperTEF objOperTEF = new clsOperTEF(this, enumCartaoTpEscolha.TpCartaoAEscolher);

                CupomNaoFiscal objCNF = new CupomNaoFiscal(Objetos.clsObjetos.CN);
                Cliente objCli = new Cliente(Objetos.clsObjetos.CN);

                bool cancelado = false, naoConfirmou = false;

                try
                {
                    // The coupon type and the final-consumer client must be set before AbreCNF
                    // opens the coupon.
                    objCNF.DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();
                    objCNF.DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoFaturaTricard;
                    objCNF.DadosCupomNaoFiscal.cd_cli = objCli.GetClienteConsFinal();

                    if (objCNF.AbreCNF())
                    {
                        lblRecebimentoTricard.Visible = true;
                        lblRecebimentoTricard.Text = "Recebimento Fatura TriCard - Em andamento";

                        // The amount starts at zero with no installments. The same object is
                        // passed by ref to the TEF call and then to
                        // AdicionaCupomNaoFiscalTEfTricard, which reads dblValorPgto to set the
                        // coupon total.
                        objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperCorrespondenteBancario;
                        objOperTEF.dblValorPgto = 0;
                        objOperTEF.intNrParc = 0;

                        objOperTEF.sDataVenda = clsFuncoes.GetData();
                        objOperTEF.sHoraVenda = clsFuncoes.GetHora();
                        objOperTEF.sNrCupom = CupomNaoFiscal.lngCdCtr.Formatar("000000").ToString();
                        objOperTEF.sOperador = MovimentoCaixa.sNomeOperador;
                        objOperTEF.eTpCartaoEscolha = enumCartaoTpEscolha.TpCartaoAEscolher;
                        objOperTEF.eTpCupom = enumTpCupom.CupomNaoFiscal;
                        // lblDsProd receives the operator messages shown during the TEF exchange.
                        objOperTEF.LabelMsgOperador = lblDsProd;
                        objOperTEF.frmOwner = this;
                        objOperTEF.DadosTricard = enumCorrespondenteBancTricard.tipoFatura;

                        if (Objetos.clsObjetos.iTEF.EfetuaTransacoesCorrespondenteBancario(ref objOperTEF))
                        {
                            if (AdicionaCupomNaoFiscalTEfTricard(ref objOperTEF))
                            {
                                frmFinalizaRecebimentos objFinalizaRecbto = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpRecbtoFaturaTricard);
                                objFinalizaRecbto.ShowDialog(this);

                                // Receipts are printed only after the operator confirms in the
                                // finalization dialog. A failed print also cancels the coupon.
                                if (objFinalizaRecbto.Confirmou)
                                {
                                    Cartoes objC = new Cartoes(Objetos.clsObjetos.CN);
                                    objC.lblMsg = lblDsProd;
                                    clsImpSoftwareBasico.VerificaPapelImpressora();
                                    if (!objC.ImprimeComprovantesTEF())
                                    {
                                        cancelado = true;
                                    }
                                }
                                else
                                {
                                    cancelado = true;
                                    // Marks the cancellation as caused by non-confirmation, so the
                                    // specific message is shown once the coupon is cancelled.
                                    naoConfirmou = true;
                                }
                            }
                            else
                            {
                                cancelado = true;
                            }
                        }
                        else
                        {
                            clsFuncoes.Informacao("Operação cancelada. \nO cupom não fiscal do pagamento iniciado será cancelado.");
                            cancelado = true;
                        }
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi possível abrir venda não fiscal.");
                        // The coupon did not open, so there is nothing to cancel. The method
                        // returns without reaching the cancellation block or hiding the label.
                        return;
                    }
                }
                catch (Exception Ex)
                {
                    // An exception thrown anywhere after the objects are created is logged and
                    // treated like a cancellation.
                    cancelado = true;
                    clsFuncoes.LogSistema("IniciaPagamentoFaturaTricard " + Ex.Message);
                }

                if (cancelado)
                {
                    lblRecebimentoTricard.Text = "Recebimento Fatura TriCard - Desfazendo o recebimento";
                    // If CancelaCNF fails, the operator is told to keep the printed coupon. If it
                    // succeeds, a message is shown only when cancellation came from
                    // non-confirmation.
                    if (!objCNF.CancelaCNF(false))
                    {
                        clsFuncoes.Informacao("Cancelamento do Cupom não fiscal não efetuado.Favor reter o cupom.");
                    }
                    else
                    {
                        if (naoConfirmou)
                        {
                            clsFuncoes.Informacao("Cupom não fiscal cancelado. Devido a não confirmação do recebimento.");
                        }
                    }
                }
            }
            // Hides the status label on every path except the early return above.
            lblRecebimentoTricard.Visible = false;
        }

        /// <summary>
        /// Runs a TriCard balance query with the same TEF setup as the payment flow, but opens no
        /// non-fiscal coupon. The status label is hidden only when the transaction returns false.
        /// After a successful query it stays visible with the balance text.
        /// </summary>
        private void IniciaConsultaSaldo()
        {
            clsOperTEF objOperTEF = new clsOperTEF(this, enumCartaoTpEscolha.TpCartaoAEscolher);
            
            lblRecebimentoTricard.Visible = true;
            lblRecebimentoTricard.Text = "Consulta Saldo Cartão TriCard - Em andamento";

            objOperTEF.eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperCorrespondenteBancario;
            objOperTEF.dblValorPgto = 0;
            objOperTEF.intNrParc = 0;

            objOperTEF.sDataVenda = clsFuncoes.GetData();
            objOperTEF.sHoraVenda = clsFuncoes.GetHora();
            objOperTEF.sNrCupom = CupomNaoFiscal.lngCdCtr.Formatar("000000").ToString();
            objOperTEF.sOperador = MovimentoCaixa.sNomeOperador;
            objOperTEF.eTpCartaoEscolha = enumCartaoTpEscolha.TpCartaoAEscolher;
            objOperTEF.eTpCupom = enumTpCupom.CupomNaoFiscal;
            objOperTEF.LabelMsgOperador = lblDsProd;
            objOperTEF.frmOwner = this;
            objOperTEF.DadosTricard = enumCorrespondenteBancTricard.tipoConsultaSaldo;

            if (!Objetos.clsObjetos.iTEF.EfetuaTransacoesCorrespondenteBancario(ref objOperTEF))
            {
                lblRecebimentoTricard.Visible = false;
            }
        }

        #endregion

        #region " Métodos Genéricos "

        /// <summary>
        /// Brings this form back to the front after a dialog closes. Any exception from Focus or
        /// Show is swallowed, so callers can always go on to focus the input box.
        /// </summary>
        private void SetaFocoTela()
        {
            try
            {
                this.Focus();
                Show();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
