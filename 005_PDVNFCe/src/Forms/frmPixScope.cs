/*
 * Shows a PIX charge for a given amount and closes when it is confirmed or cancelled. On load, the
 * amount goes into dadosQrBeltaro and ScopeAPI.IniciaPagamentoPix fills its qr_code, which ZXing
 * draws into picQrCode and which can also be printed or copied. The operator then clicks the
 * confirm button, which runs one status query. An approved payment sets Confirmou and closes the
 * form; anything else undoes the charge through the same ScopeAPI call with its last argument
 * true, then closes. Only the constructor that takes the amount sets up ScopeAPI and
 * dadosQrBeltaro, so it must be the one used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.ClassesBD;
using System.Drawing.Imaging;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    public partial class frmPixScope : frmModelo
    {
        /// <summary>
        /// Shown on screen and sent as vlr_qr_beltaro; only the amount constructor sets it.
        /// </summary>
        private double _ValorPagamento = 0;
        /// <summary>
        /// Written only by ConsultandoStatusPagamento, from the result of one status query.
        /// </summary>
        private bool _PagamentoAprovado = false;
        /// <summary>
        /// Becomes true only in ConfirmaPagamentoRealizado. Callers read it through Confirmou after
        /// the form closes, and it also makes Esc and the cancel button do nothing.
        /// </summary>
        private bool _Confirmou = false;

        private readonly ScopeAPI ScopeAPI;
        /// <summary>
        /// Passed by ref to every ScopeAPI call. Its qr_code is filled by IniciaPagamentoPix and
        /// then read by the display, copy and print paths.
        /// </summary>
        private PDV_NSU_QR_BELTARO dadosQrBeltaro;

        /// <summary>
        /// Passed by ref to each ConsultaStatusPagamentoPix call, both for the status query and for
        /// the undo.
        /// </summary>
        private clsOperTEF _cls_OperTEF;

        public bool Confirmou { get { return _Confirmou; } }


        /// <summary>
        /// This constructor leaves ScopeAPI and dadosQrBeltaro null; a payment needs the constructor
        /// that takes the amount.
        /// </summary>
        public frmPixScope()
        {
            InitializeComponent();
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, lblVisorOperador);
            Activate();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then hides the three action buttons;
        /// IniciaRecebimentoPix shows them once a QR code exists.
        /// </summary>
        public frmPixScope(double valorPagamento, ref clsOperTEF _clsOperTEF) : this()
        {
            ScopeAPI = new ScopeAPI();
            dadosQrBeltaro = new PDV_NSU_QR_BELTARO();

            lblVisorOperador.Text = string.Empty;
            booBloqueiaTeclas = true;
            ignoraESC = true;

            btnImprimir.Visible = false;
            lblCopiaCola.Visible = false;
            btnConfirmaPagamento.Visible = false;
            _ValorPagamento = valorPagamento;
            _cls_OperTEF = _clsOperTEF;
            _PagamentoAprovado= false;
        }

        private void frmPixScope_load(object sender, EventArgs e)
        {
            Activate();
            Focus();
            Show();
            Application.DoEvents();

            // N2 follows the current culture; under pt-BR, 1234.5 shows as "R$ 1.234,50".
            lbl_vlr_pag.Text = "R$ " + _ValorPagamento.ToString("N2");

            // Called after Show and DoEvents, so the form is already painted when the status
            // messages start.
            IniciaRecebimentoPix();   
        }

        private async void IniciaRecebimentoPix()
        {
            try
            {
                Basicos.clsFuncoes.LogSistema("Iniciando rotina: PixScope/IniciaRecebimentoPix", false, false);

                SetLabelText("Por favor aguarde... gerando QRCODE.");
                btnImprimir.Visible = false;
                lblCopiaCola.Visible = false;
                btnConfirmaPagamento.Visible = false;
                this.Cursor = Cursors.WaitCursor;
                
                // The amount must be copied into the request before the call, which reads it from
                // this object.
                dadosQrBeltaro.vlr_qr_beltaro= _ValorPagamento;                
                // On false only a message is set; copy, print and confirm stay hidden, leaving
                // cancel as the only way out.
                if(ScopeAPI.IniciaPagamentoPix(ref dadosQrBeltaro))
                {
                    //DOIS TIPOS DE IMPRESSãO UMA COMO SE FOSSE UM COMPROVANTE
                    //A SEGUNDA COM O TEXTO DA IMAGEM DEVE SER USADA ESSA                    
                    ApresentaQrCodeTela(dadosQrBeltaro.qr_code);

                    // Value 1 only shows the code on screen, 2 also prints it at once, and any
                    // other value acts like 1.
                    switch (clsParametros.PIX_TIPO_IMPRESSAO)
                    {
                        case 1: //COMO IMAGEM                            
                            break;
                        case 2: //COMO CODIGO DE BARRAS                            
                            GeraImpressaoQrCodePix(dadosQrBeltaro.qr_code);                            
                            break;
                    }

                    btnImprimir.Visible = true;
                    lblCopiaCola.Visible = true;
                    btnConfirmaPagamento.Visible = true;

                    SetLabelText("Aguardando o pagamento do QRCODE...");                    
                }
                else
                {
                    SetLabelText("Não foi possível gerar QRCODE...");
                }



                // Enabled on both outcomes, because the Esc and click handlers return early while
                // it is disabled.
                lblCancelar.Enabled = true;
                this.Cursor = Cursors.Default;
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Basicos.clsFuncoes.LogSistema(ex.Message, false, false);
                Basicos.clsFuncoes.Informacao("Não foi possível iniciar o recebimento pix.\n Por favor tente novamente.");
                if (dadosQrBeltaro != null)
                {
                    lblCancelar.Enabled = true;
                    booBloqueiaTeclas = false;
                    // DesfazPagamentoPix also closes the form, so Close is reached twice on this
                    // path.
                    DesfazPagamentoPix();
                    PDVNFCe.Basicos.clsFuncoes.LogSistema(ex.Message, false, false);
                }
                Close();
            }

        }

        private void ConsultandoStatusPagamento()
        {
            try
            {
                // false here asks only for the status; DesfazOuEstornaQrBeltaro makes the same
                // call with true.
                _PagamentoAprovado = ScopeAPI.ConsultaStatusPagamentoPix(ref dadosQrBeltaro, ref _cls_OperTEF, false);
                if (_PagamentoAprovado)
                {
                    ConfirmaPagamentoRealizado();
                }
                else
                {
                    // Any result that is not approved undoes the charge and closes the form, so
                    // each charge gets one check.
                    DesfazPagamentoPix();
                }

            }
            catch (Exception ex)
            {
                PDVNFCe.Basicos.clsFuncoes.LogSistema("Erro na rotina frmPixScope/ConsultandoStatusPagamento. " + ex.Message, false, false);
            }
        }

        private void ConfirmaPagamentoRealizado()
        {
            try
            {
                SetLabelText("Pagamento Pix identificado e confirmado.");
                _Confirmou = true;
                // Close and Dispose go through Invoke so they run on the UI thread. Confirmou is a
                // plain field and stays readable after Dispose.
                this.Invoke((MethodInvoker)(() =>
                {
                    Close();
                    Dispose();
                }));
            }
            catch (Exception ex)
            {
                PDVNFCe.Basicos.clsFuncoes.LogSistema(ex.Message, false, false);
                return;
            }
        }

        /// <summary>
        /// Margin 0 lets the code fill the whole size given; the writer's bitmap is wrapped in a
        /// new Bitmap before it is returned.
        /// </summary>
        private Bitmap GerarQRCode(int width, int height, string text)
        {
            var barcodeWriter = new ZXing.BarcodeWriter();
            var encodingOptions = new ZXing.Common.EncodingOptions { Width = width, Height = height, Margin = 0 };
            barcodeWriter.Options = encodingOptions;
            barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
            var result = new Bitmap(barcodeWriter.Write(text));

            return result;
        }

        private void ApresentaQrCodeTela(string qrCode)
        {
            try
            {
                // Drawn at the box size, 379x350, with StretchImage. A failure is only logged, so
                // the flow goes on and the buttons still appear over an empty box.
                picQrCode.Image = GerarQRCode(picQrCode.Width, picQrCode.Height, qrCode);
                picQrCode.Refresh();
                picQrCode.Update();
            }
            catch (Exception ex)
            {
                PDVNFCe.Basicos.clsFuncoes.LogSistema(ex.Message, false, false);
            }
        }

        private delegate void SetLabelTextDelegate(string mensagem);

        private void SetLabelText(string mensagem)
        {
            if (InvokeRequired)
            {
                // Off the UI thread it posts itself back and returns before the label changes.
                BeginInvoke(new SetLabelTextDelegate(SetLabelText), mensagem);
            }
            else
            {
                Basicos.clsFuncoes.LogSistema("Mensagem exibida na tela do pix scope: " + mensagem, false, false);
                lblVisorOperador.Text = mensagem;
                lblVisorOperador.Refresh();
                lblVisorOperador.Update();
                Refresh();
                Update();
            }
        }
        private void frmPixScope_KeyDown(object sender, KeyEventArgs e)
        {
            PDVNFCe.Basicos.clsFuncoes.LogSistema("Tecla pressionada Form PixScope: " + e.KeyCode.ToString(), false, false);
            // Keys are ignored while cancel is disabled or once the payment is confirmed.
            if (!lblCancelar.Enabled || _Confirmou)
                return;

            switch (e.KeyCode)
            {
                case Keys.F5: return;
                case Keys.Escape:

                    if (PDVNFCe.Basicos.clsFuncoes.Pergunta("Atenção!\nO pagamento via Pix será cancelado!\nTem certeza que deseja cancelar a cobrança?", true) == DialogResult.Yes)
                        DesfazPagamentoPix();
                    break;


            }

        }

        private void DesfazPagamentoPix()
        {
            
            try
            {
                SetLabelText("Por favor aguarde... cancelando o pagamento.");
                // Invoke runs the focus step on the UI thread, directly when already there.
                this.Invoke((MethodInvoker)(() =>
                {
                    this.Focus();
                }));

                
                Basicos.clsFuncoes.Pausa(1, true);
                // Logs whatever the label holds after the pause, which is the message above once
                // it has been applied.
                Basicos.clsFuncoes.LogSistema(lblVisorOperador.Text, false, false);

                // The undo result is not checked; the form closes either way on the next step.
                DesfazOuEstornaQrBeltaro();


                this.Invoke((MethodInvoker)(() =>
                {
                    Close();

                }));


            }
            
            catch (Exception excDesc)
            {
                // Only logs; the form stays open, so the operator can try to cancel again.
                PDVNFCe.Basicos.clsFuncoes.LogSistema(excDesc.Message + "Metodo DesfazPagamentoPix\n" + "Não foi possível desfazer pagamento.", false, false);
            }
        }

        private void DesfazOuEstornaQrBeltaro()
        {
            ScopeAPI.ConsultaStatusPagamentoPix(ref dadosQrBeltaro, ref _cls_OperTEF, true);
        }


        public void GeraImpressaoQrCodePix(string QrCode)
        {
            Basicos.clsFuncoes.LogSistema("Imprmindo GeraImpressaoQrCodePix..", false, false);

			try
			{
                bool MaioresQueOitoPules = false;
                
			    // Each step returns on false, so a failed header skips the QR code and the footer.
			    // The operator sees nothing beyond the log line above.
			    if (!ECNFs.clsImpSoftwareBasico.ImprimeCabecalho())
                    return;

                // Example: a 120-character payload gives true, a 60-character one false.
                MaioresQueOitoPules = QrCode.Length > 80;

                if (!Objetos.clsObjetos.iECNF.EmiteQRCode(QrCode, Objetos.enumImpTextAlign.Center, MaioresQueOitoPules))
                    return;

                if (!ECNFs.clsImpSoftwareBasico.ImprimeRodape(false, true, 0, 0, false))
                    return;

			}
			catch (Exception exc ) 
			{
                Basicos.clsFuncoes.LogSistema(exc.Message, false, false);
            }
		}


        private void lblCancelar_Click(object sender, EventArgs e)
        {
            // Same guard as the Esc key, so clicking and pressing Esc behave alike.
            if (!lblCancelar.Enabled || _Confirmou)
                return;

            if (PDVNFCe.Basicos.clsFuncoes.Pergunta("Atenção!\nO pagamento via Pix será cancelado!\nTem certeza que deseja cancelar a cobrança?", true) == DialogResult.Yes)
                DesfazPagamentoPix();


        }

        private void lblCopiaCola_Click(object sender, EventArgs e)
        {
            // qr_code is filled only after generation succeeds, and this button is visible only
            // then.
            string dados = dadosQrBeltaro.qr_code;
            Clipboard.SetText(dados);
            Basicos.clsFuncoes.Informacao("QRCODE copiado com sucesso.");

        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            GeraImpressaoQrCodePix(dadosQrBeltaro.qr_code);
        }

        private void btnConfirmaPagamento_Click(object sender, EventArgs e)
        {
            //Confirma pagamento
            //Simplesmente o cliente confirma que o pagamento foi efetuado e então consulta.
            if (clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES || Basicos.clsFuncoes.Pergunta("Atenção. O pagamento foi realizado e confirmado pelo cliente?", false) == DialogResult.Yes)
            {
                SetLabelText("Por favor aguarde... consultando pagamento.");
                this.Cursor = Cursors.WaitCursor;
                // Runs synchronously; if the payment is approved, the form closes inside this
                // call.
                ConsultandoStatusPagamento();
                this.Cursor = Cursors.Default;
            }
        }
    }
}
