/*
 * Takes a payment through a dynamic QR code. The two-argument constructor stores the amount and
 * the coupon type, then starts a one-shot timer whose tick runs IniciaRecebimentoQrBeltaro. That
 * method creates the payment through QrBeltaroApi, saves its data to a file and shows the code on
 * screen, and then, depending on PIX_TIPO_IMPRESSAO, also on a pinpad driven through a native DLL
 * or on the printer. ConsultandoStatusPagamento then polls the status until it leaves "awaiting",
 * the countdown runs out or _interromperLoop is set, and TrataRetornoQrBeltaro either confirms the
 * payment or undoes it. The Escape handler, FormClosing and the polling loop coordinate through
 * _interromperLoop and _cancellationTokenSource, and the caller reads the outcome from the
 * read-only properties once the form has closed.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZXing;

namespace PDVNFCe.Forms
{
    public partial class frmQrBeltaro : frmModelo
    {
        #region ************************************* ATRIBUTOS E CONSTANTES *************************************

        /// <summary>
        /// Client for the QR payment API. Only the two-argument constructor creates it, so a form
        /// built with the parameterless constructor has it null.
        /// </summary>
        private QrBeltaroApi _qrBeltaro;
        private GerarQRBeltaro _gerarQrCode;
        /// <summary>
        /// Payment record. IniciaPagamentoComQrBeltaro fills it through a ref parameter.
        /// DesfazPagamentoQrBeltaro sets it to null after a successful undo, and later code relies
        /// on that null.
        /// </summary>
        private PDV_NSU_QR_BELTARO _dadosQrBeltaro;
        /// <summary>
        /// Set to true only in ConfirmaPagamentoRealizado, right before the form closes.
        /// </summary>
        private bool _confirmou;
        private double _valorPagamento;
        /// <summary>
        /// Copied from cd_ctr as soon as the payment exists, so it is filled even when the payment
        /// is later undone.
        /// </summary>
        private long _nsuQrlinx;
        private string _dsBandeira;
        private string _modalidadePagamento;
        private string _codBandeira;
        private string _idPayment;
        private enumTpCupom _eTpCupom;
        /// <summary>
        /// Static, so one value is shared by every instance. Load resets it to false, and while it
        /// is false ApresentaQrCodePinPad checks that a pinpad is connected before opening the
        /// port.
        /// </summary>
        public static bool _tentarNovamente;
        private System.Windows.Forms.Timer _loadTimer;
        /// <summary>
        /// The handler delegate is kept in a field so that LoadTimer_Tick can unsubscribe the same
        /// instance. A fresh lambda would not match, and the handler would stay attached.
        /// </summary>
        private EventHandler _timerTickHandler;
        /// <summary>
        /// A new source is created for each polling run. Escape, FormClosing and the failure path
        /// in IniciaRecebimentoQrBeltaro cancel it, which ends the pending Task.Delay.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Static reference to the callback handed to the native library. Keeping it reachable
        /// stops the garbage collector from freeing a delegate whose function pointer native code
        /// still holds. Each new form replaces it.
        /// </summary>
        private static UncaughtHandler _uncaughtHandler;

        #region ************* Pinpad *************

        // Nome da dll que é usada, é a dll responsável pela comunicação com o equipamento
        const string API_NAME = "gpinpad-lite3_x86.dll";
        // Define o tipo que é usado pelos parâmetros string das funções
        const CharSet CHAR_SET = CharSet.Ansi;
        // Define o tipo de chamadads quando é declarado esse atributo as funções são chamadas no modo stdcall o tipo de chamdas usada pela dll
        const CallingConvention CALLING_CONVENTION = CallingConvention.StdCall;

        // Expressão regular responsável por buscar o VID de um pinpad
        const string vidPattern = "VID_([0-9A-F]{4})";

        // Expressão regular responsável por buscar o PID de um pinpad
        const string pidPattern = "PID_([0-9A-F]{4})";

        #endregion

        #endregion ************************************* ATRIBUTOS E CONSTANTES *************************************

        #region ************************************* GETTERS E SETTERS *************************************

        /// <summary>
        /// This and the getters below are read-only results for the caller. DsBandeira, IdPayment,
        /// ModalidadePagamento and CodBandeira are filled only when ConfirmaPagamentoRealizado
        /// runs.
        /// </summary>
        public bool Confirmou
        {
            get { return _confirmou; }
        }

        public long NsuQrlinx
        {
            get { return _nsuQrlinx; }
        }

        public double ValorPagamento
        {
            get { return _valorPagamento; }
        }

        public string DsBandeira
        {
            get { return _dsBandeira; }
        }

        public string IdPayment
        {
            get { return _idPayment; }
        }

        public string ModalidadePagamento
        {
            get { return _modalidadePagamento; }
        }

        public string CodBandeira
        {
            get { return _codBandeira; }
        }

        #endregion ************************************* GETTERS E SETTERS *************************************

        //Tempo limite para atender o pagamento.
        private long _tempoLimiteEsperaQrBeltaro = clsParametros.QR_BELTARO_TEMPO_LIMITE_OPERACAO;
        /// <summary>
        /// Instance copy of the output-mode parameter. ErroPinPad overwrites it with the operator's
        /// choice, which also changes whether FinalizaComunicacaoPinPad touches the pinpad later.
        /// </summary>
        int PIX_TIPO_IMPRESSAO = clsParametros.PIX_TIPO_IMPRESSAO;

        /// <summary>
        /// Wallet list filled by IniciaPagamentoComQrBeltaro through a ref parameter. It feeds the
        /// logo strip and the printed coupon.
        /// </summary>
        private List<RetornoWallet> _listaLogosQRBeltaroPIX = new List<RetornoWallet>();
        bool PIX_IMPRESSAO_LOGO_QR = clsParametros.PIX_IMPRESSAO_LOGO_QR;
        /// <summary>
        /// Set by a confirmed Escape and by FormClosing. It stops the polling loop and keeps
        /// ConsultandoStatusPagamento from calling TrataRetornoQrBeltaro.
        /// </summary>
        private bool _interromperLoop = false;

        #region ************************************* CONSTRUTOR *************************************

        /// <summary>
        /// Marked unsafe because the registered callback takes a raw byte pointer. The native
        /// exception handler is registered only when the QR goes to the pinpad, since that is the
        /// only mode in which this form calls the DLL at start.
        /// </summary>
        public unsafe frmQrBeltaro()
        {
            InitializeComponent();
            clsFuncoes.ControlParent(picPrincipal, lblVisorOperador);
            Activate();
            this.UtilizaLogoMarca = true;

            // Setar o PcL_Exception callback antes de qualquer outra call!
            if (PIX_TIPO_IMPRESSAO == (int)enumTipoImpressaoPixPinPad.ExibirNoPinPad) //Pinpad
            {
                // The delegate is assigned to the static field before it is passed, so the same
                // instance that native code points to stays referenced.
                _uncaughtHandler = Gpinpad_exception_handler;
                pcl_exception_set_uncaught_handler(_uncaughtHandler);
            }

        }

        /// <summary>
        /// Keys, Escape and the cancel button stay blocked from construction until the QR code has
        /// been shown, so the operator cannot cancel a payment that is still being created.
        /// </summary>
        public frmQrBeltaro(double valorPagamento, enumTpCupom eTpCupom) : this()
        {
            lblVisorOperador.Text = string.Empty;
            this.booBloqueiaTeclas = true;
            this.ignoraESC = true;
            lblCancelar.Enabled = false;

            this._eTpCupom = eTpCupom;
            this._valorPagamento = valorPagamento;
            this._qrBeltaro = new QrBeltaroApi(ref clsObjetos.CN);
            this._gerarQrCode = new GerarQRBeltaro();
            this._dadosQrBeltaro = new PDV_NSU_QR_BELTARO();
            // The limit counts two-second polling ticks, not seconds. For example, a configured
            // value of 60 is raised to 200, which allows about 400 seconds of waiting.
            if (_tempoLimiteEsperaQrBeltaro < 200)
            {
                _tempoLimiteEsperaQrBeltaro = 200;
            }

            // Criando e inicializando o Timer
            _loadTimer = new System.Windows.Forms.Timer();
            // Starting the work from a WinForms timer tick, rather than from the constructor or
            // Load, lets the form appear and paint first. The tick runs on the UI thread, so the
            // awaited work resumes there too.
            _loadTimer.Interval = 1000; // 1 segundo de atraso
            _timerTickHandler = async (sender, e) => await LoadTimer_Tick(sender, e);
            _loadTimer.Tick += _timerTickHandler; // Associa o evento Tick ao método assíncrono
            _loadTimer.Start();
            FormClosing += Form_FormClosing;
        }

        #endregion ************************************* CONSTRUTOR *************************************

        #region ************************************* MÉTODOS DE EVENTOS DE TELA *************************************

        /// <summary>
        /// KeyPreview makes the form's KeyDown see shortcut keys before the focused control does.
        /// N2 formats with the current culture, so 1234.5 may appear as "R$ 1.234,50" or "R$
        /// 1,234.50".
        /// </summary>
        private void frmQrBeltaro_Load(object sender, EventArgs e)
        {
            Activate();
            this.Focus();
            this.Show();
            this.KeyPreview = true;
            this.ActiveControl = this.lblVisorOperador;
            lbl_vlr_pag.Text = "R$ " + _valorPagamento.ToString("N2");
            var texto = "Iniciando Pagamento QR Beltaro...";
            SetLabelText(texto);
            // DoEvents pumps pending messages so the new label text is painted before the timer
            // starts the blocking API calls.
            Application.DoEvents();
            _tentarNovamente = false;
        }

        /// <summary>
        /// Stopping and unsubscribing before the await makes this a single-shot start, even though
        /// the payment flow can outlast many intervals.
        /// </summary>
        private async Task LoadTimer_Tick(object sender, EventArgs e)
        {
            _loadTimer.Stop(); // Para o Timer após a execução
            _loadTimer.Tick -= _timerTickHandler; // Remove o evento para evitar múltiplas execuções           
            await IniciaRecebimentoQrBeltaro();
        }

        /// <summary>
        /// Cancelling makes the pending Task.Delay in ConsultandoStatusPagamento throw
        /// OperationCanceledException, which that method catches and logs. The flag keeps a loop
        /// that is between delays from querying again or handling the result.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            _interromperLoop = true;
            // Cancela o operação para pegar valores de referencias que pode ter ficado em memória
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
        }
        #endregion ************************************* MÉTODOS DE EVENTOS DE TELA *************************************

        #region ************************************* MÉTODOS PRIVADOS *************************************

        /// <summary>
        /// Runs the whole flow in order: create the payment, persist it, show it, then poll. Any
        /// exception that reaches the catch, including those rethrown by polling or confirmation,
        /// leads to an undo and to closing the form.
        /// </summary>
        private async Task IniciaRecebimentoQrBeltaro()
        {
            try
            {
                // BeginInvoke queues the focus change rather than running it now, so the flow does
                // not wait for it.
                this.BeginInvoke((MethodInvoker)delegate
                {
                    lblVisorOperador.Focus();
                });

                clsFuncoes.LogSistema("IniciaRecebimentoQrBeltaro");
                // A fiscal coupon links the payment to the sale code, and any other coupon type
                // links it to the non-fiscal control number.
                if (_eTpCupom == enumTpCupom.CupomFiscal)
                {
                    _dadosQrBeltaro.cd_vd = Venda.lngCdVd;
                }
                else
                {
                    _dadosQrBeltaro.nr_coo = CupomNaoFiscal.lngCdCtr;
                }
                // All three ref arguments can come back changed: the amount, the payment record
                // (including id_payment and qr_code) and the wallet logo list.
                _qrBeltaro.IniciaPagamentoComQrBeltaro(ref this._valorPagamento, ref this._dadosQrBeltaro, this._eTpCupom, ref this._listaLogosQRBeltaroPIX);
                // The payment data is written to a file as soon as the payment exists.
                // DesfazPagamentoQrBeltaro deletes that file after a cancel or refund.
                PDV_NSU_QR_BELTARO_Repository.SalvarEmArquivoDadosQrlinx(this._dadosQrBeltaro);
                this._nsuQrlinx = this._dadosQrBeltaro.cd_ctr;
                this._gerarQrCode.Cnpj = this._qrBeltaro.RetornaStoreCnpj();
                this._gerarQrCode.Pos_Id = clsObjetos.PosIdQrBeltaro;
                // Returns at once, because the logos load on a worker thread and are not awaited,
                // so they may appear after the QR code.
                CarregaBandeirasDisponiveisPix();
                ApresentaQrCodeTela(this._dadosQrBeltaro.qr_code);
                // In print mode the coupon is printed once automatically. In pinpad mode the print
                // button is revealed, and F5 can reprint in any mode.
                switch (PIX_TIPO_IMPRESSAO)
                {
                    case (int)enumTipoImpressaoPixPinPad.ExibirNoPinPad: // Pinpad
                        btnImprimir.Visible = true;
                        ApresentaQrCodePinPad(this._dadosQrBeltaro.qr_code);
                        break;
                    case (int)enumTipoImpressaoPixPinPad.ImprimirNaImpressora: // Impressão
                        GeraImpressaoQrBeltaro(_dadosQrBeltaro, _listaLogosQRBeltaroPIX);
                        break;
                    default:
                        break;
                }
                // Cancel and the shortcut keys stay disabled until the code has been shown,
                // because frmQrBeltaro_KeyDown returns early while lblCancelar is disabled.
                lblCancelar.Enabled = true;
                SetLabelText($"Aguardando pagamento do QR-Code para confirmação: {_tempoLimiteEsperaQrBeltaro}");
                Refresh();
                //Realiza a consulta do pagamento do QRCode
                await ConsultandoStatusPagamento();
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(e.Message);
                clsFuncoes.Informacao("Não foi possível iniciar o recebimento Qr Beltaro.\n Por favor tente novamente!");
                // Cancela o operação para pegar valores de referencias que pode ter ficado em memória
                _cancellationTokenSource?.Cancel();
                // The record is null only after an earlier DesfazPagamentoQrBeltaro has succeeded,
                // so this check prevents a second undo. The undo runs with false because this
                // catch closes and disposes the form itself.
                if (_dadosQrBeltaro != null)
                {                    
                    lblCancelar.Enabled = true;
                    booBloqueiaTeclas = false;
                    DesfazPagamentoQrBeltaro(false);
                    clsFuncoes.LogSistema(e.Message);
                }
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Runs only when logos are enabled. Each wallet with a non-empty logo link is loaded,
        /// resized against pictureBox2 and combined into one image. Errors are only logged, so
        /// missing logos never stop the payment.
        /// </summary>
        private void CarregaBandeirasDisponiveisPix()
        {
            if (PIX_IMPRESSAO_LOGO_QR)
            {
                Task.Run(() =>
                {
                    var listaBitMaps = new List<Bitmap>();
                    try
                    {
                        foreach (var item in _listaLogosQRBeltaroPIX)
                        {
                            if (!string.IsNullOrEmpty(item.logo_link))
                            {
                                Bitmap imagemOriginal = clsFuncoes.GetOrLoadImage(item.logo_link);
                                Bitmap imagemRedimensionada = clsFuncoes.ResizeImage(imagemOriginal, pictureBox2, true);
                                listaBitMaps.Add(imagemRedimensionada);
                            }
                        }

                        if (listaBitMaps.Count > 0)
                        {                            
                            Bitmap imagemCombinada = clsFuncoes.CombinarImagens(listaBitMaps);
                            // Força atualização da UI
                            pictureBox3.Invoke((MethodInvoker)delegate
                            {
                                pictureBox3.Image = imagemCombinada;
                                pictureBox3.Refresh();
                                pictureBox3.Update();
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        clsFuncoes.LogSistema("Erro ao carregar Bandeiras: " + e.StackTrace);
                    }
                });
            }
        }

        /// <summary>
        /// Queries the status again instead of reusing the loop's last reply, so the decision uses
        /// the newest state. It contains no await and therefore completes synchronously.
        /// </summary>
        private async Task TrataRetornoQrBeltaro()
        {
            try
            {
                var consultaSituacaoPagamento = _qrBeltaro.ConsultaSituacaoPagamento(_dadosQrBeltaro.id_payment);
                // Only the paid status confirms. A null response or any other status goes to
                // DesfazPagamentoQrBeltaro, which cancels or refunds and then closes the form.
                if (consultaSituacaoPagamento != null && consultaSituacaoPagamento.payment_status.id == enumTipoStPagQrBeltaro.PagamentoRealizado.GetHashCode())
                {
                    ConfirmaPagamentoRealizado(consultaSituacaoPagamento);
                }
                else
                {
                    DesfazPagamentoQrBeltaro(true);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The loop waits two seconds per tick, decrements the limit and shows the remaining ticks.
        /// It queries the API only every tempoEspera ticks: with a setting of 3, queries happen on
        /// ticks 3, 6 and 9, about every six seconds. A setting of 0 or 1 queries on every tick,
        /// and negative settings are clamped to 0.
        /// </summary>
        private async Task ConsultandoStatusPagamento()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancellationTokenSource.Token;
            try
            {
                RetornoConsultaSituacaoPagamento consultaSituacaoPagamento = null;
                long tempoEspera = Math.Max(clsParametros.TEMPO_CONSULTA_CONFIRMACAO_PAGAMENTO_PIX, 0);
                long contadorEspera = 0;
                while (_tempoLimiteEsperaQrBeltaro > 0 && !_interromperLoop)
                {
                    // Passing the token makes a cancel interrupt the wait at once with
                    // OperationCanceledException instead of waiting out the two seconds.
                    await Task.Delay(2000, token);

                    _tempoLimiteEsperaQrBeltaro--;

                    // Covers a cancel that arrives just as the delay finishes without throwing.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    SetLabelText($"Aguardando pagamento do QR-Code para confirmação: {_tempoLimiteEsperaQrBeltaro}");
                    if (++contadorEspera >= tempoEspera)
                    {
                        consultaSituacaoPagamento = _qrBeltaro.ConsultaSituacaoPagamento(_dadosQrBeltaro.id_payment);
                        contadorEspera = 0;
                        // Any status other than awaiting payment ends polling, including a null
                        // response or a null payment_status. The final outcome is decided
                        // afterwards by TrataRetornoQrBeltaro.
                        if (consultaSituacaoPagamento?.payment_status?.id != enumTipoStPagQrBeltaro.AguardandoPagamento.GetHashCode())
                        {
                            break;
                        }
                    }
                }

                // The limit reaches exactly 0 only when the countdown ran out. A break on a
                // changed status leaves it above 0. After a timeout the keys are unblocked, and
                // TrataRetornoQrBeltaro still runs, so a payment made at the last moment is still
                // confirmed.
                if (_tempoLimiteEsperaQrBeltaro == 0)
                {
                    clsFuncoes.Advertencia("Tempo limite de espera terminado." + Environment.NewLine +
                    "Não foi possível concluir o pagamento." + Environment.NewLine +
                    "Caso o valor tenha sido debitado da conta do cliente, o mesmo será estornado em até 48h.");
                    lblCancelar.Enabled = true;                    
                    booBloqueiaTeclas = false;
                }
                // The logged object is null when the loop ended before any query was made.
                clsFuncoes.GeraLogObjeto(consultaSituacaoPagamento, "Log objeto Consulta Situacao Pagamento QR-BELTARO");
                // The outcome is handled unless closing the form or the operator interrupted
                // polling. TrataRetornoQrBeltaro queries the
                // status again and confirms only when it reads as paid; every other status leads
                // to an undo or refund.
                if (!_interromperLoop)
                {
                    await TrataRetornoQrBeltaro();
                }
            }
            catch (OperationCanceledException ex)
            {
                clsFuncoes.LogSistema("Operação de consulta cancelada: " + ex.Message);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em ConsultandoStatusPagamento: " + ex.Message);
                // Rethrown so that IniciaRecebimentoQrBeltaro's catch undoes the payment and
                // closes the form.
                throw;
            }
        }

        /// <summary>
        /// Copies the wallet, transaction, method and end-to-end ids into the record and derives
        /// the codes the caller reads. It marks the payment as paid through the API, releases the
        /// pinpad and closes the form. A failure is logged and rethrown up to
        /// IniciaRecebimentoQrBeltaro.
        /// </summary>
        private void ConfirmaPagamentoRealizado(RetornoConsultaSituacaoPagamento retornoConsulta)
        {
            try
            {
                clsFuncoes.GeraLogObjeto(retornoConsulta, "");
                this._dadosQrBeltaro.cnpj = retornoConsulta.wallet.cnpj;
                this._dadosQrBeltaro.nome_carteira = retornoConsulta.wallet.nomeEmpresa;
                this._dadosQrBeltaro.id_transaction = retornoConsulta.transaction_id;
                this._dadosQrBeltaro.payment_method = retornoConsulta.payment_method;
                this._dadosQrBeltaro.id_end_to_ends = retornoConsulta.id_end_to_end;
                this._dsBandeira = _dadosQrBeltaro.nome_carteira;
                // Example: the API method "pix" becomes "PIX", which maps to MetodoPag.PIX = 700,
                // giving "700" and, after padding to four characters, "0700".
                this._modalidadePagamento = RetornaMetodoPag(this._dadosQrBeltaro.payment_method.ToUpper().Trim()).PadLeft(4, '0');
                // Example: a wallet named "PIX" maps to enumDSQRlinx.Pix, giving "221". Unlike the
                // modality code, this value is not padded.
                this._codBandeira = RetornaCodBandeira(this._dadosQrBeltaro.nome_carteira);
                this._idPayment = retornoConsulta.payment_id;
                // The paid status is stored before the pinpad is released and the form closes, so
                // it is recorded even if the later steps fail.
                _qrBeltaro.AtualizaStatusQrBeltaro(_dadosQrBeltaro, enumTipoStPagQrBeltaro.PagamentoRealizado);
                FinalizaComunicacaoPinPad();
                SetLabelText("Pagamento Realizado QR Beltaro.!");
                _confirmou = true;
                // _confirmou is set before Close so that the caller sees the payment as confirmed.
                // It also makes frmQrBeltaro_KeyDown ignore further keys.
                Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Renders the text as a QR code with ZXing at the requested size and with no quiet-zone
        /// margin. The returned Bitmap is a new copy of the writer's output.
        /// </summary>
        private Bitmap GerarQRCode(int width, int height, string text)
        {
            var barcodeWriter = new BarcodeWriter();
            var options = new ZXing.Common.EncodingOptions()
            {
                Width = width,
                Height = height,
                Margin = 0
            };

            barcodeWriter.Options = options;
            barcodeWriter.Format = BarcodeFormat.QR_CODE;
            Bitmap qrcodeImage = new Bitmap(barcodeWriter.Write(text));
            return qrcodeImage;
        }

        /// <summary>
        /// Apresenta QRCode na tela
        /// </summary>
        /// <param name="qrCode"></param>
        private void ApresentaQrCodeTela(string qrCode)
        {
            try
            {
                // Rendered at the PictureBox's own size, 379 by 350, which the StretchImage mode
                // then fills exactly.
                picQrCode.Image = GerarQRCode(picQrCode.Width, picQrCode.Height, qrCode);
                picQrCode.Refresh();
                picQrCode.Update();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }
        }

        /// <summary>
        /// Método que seta o campo Label
        /// </summary>
        /// <param name="mensagem"></param>
        private void SetLabelText(string mensagem)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(SetLabelText), mensagem);
            }
            else
            {
                clsFuncoes.LogSistema("Mensagem exibida na tela do QR Beltaro: " + mensagem);
                this.lblVisorOperador.Text = mensagem;
                // Refresh and Update force an immediate repaint, because the UI thread is often
                // busy with blocking API or pinpad calls right afterwards.
                this.lblVisorOperador.Refresh();
                this.lblVisorOperador.Update();
            }
        }

        /// <summary>
        /// Teclas de Atalho
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmQrBeltaro_KeyDown(object sender, KeyEventArgs e)
        {
            clsFuncoes.LogSistema("Tecla pressionada Form Qr Beltaro: " + e.KeyCode.ToString());

            if (lblCancelar.Enabled == false)
            {
                return;
            }
            if (_confirmou)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.F5:
                    GeraImpressaoQrBeltaro(_dadosQrBeltaro, _listaLogosQRBeltaroPIX);
                    e.Handled = true;
                    break;
                case Keys.F6:
                    var qrcode = _dadosQrBeltaro.qr_code;
                    Clipboard.SetText(qrcode);
                    clsFuncoes.Informacao("QrCode copiado com sucesso para a área de transferência.");
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    e.Handled = true;
                    if (clsFuncoes.Pergunta("Atenção! " + Environment.NewLine +
                                         "O pagamento via QRBeltaro será cancelado!" + Environment.NewLine +
                                         "Caso o valor tenha sido debitado da conta do cliente, o mesmo será estornado em até 48h." + Environment.NewLine +
                                         "Tem certeza que deseja cancelar a cobrança?", true) == DialogResult.Yes)
                    {
                        // The flag is set and the token cancelled before the undo, so the polling
                        // loop exits without reaching TrataRetornoQrBeltaro and cannot confirm or
                        // undo a second time.
                        _interromperLoop = true;
                        // Cancela o operação para pegar valores de referencias que pode ter ficado em memória
                        _cancellationTokenSource?.Cancel();
                        DesfazPagamentoQrBeltaro(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// The parameter decides whether this method closes and disposes the form.
        /// IniciaRecebimentoQrBeltaro passes false because its own catch does that.
        /// </summary>
        private void DesfazPagamentoQrBeltaro(bool executaDisposeTela = true)
        {
            try
            {
                var texto = "Cancelando o Pagamento QR Beltaro Aguarde...";
                SetLabelText(texto);
                this.Focus();
                clsFuncoes.LogSistema(lblVisorOperador.Text);
                DesfazOuEstornaQrBeltaro(_dadosQrBeltaro);
                // Clearing the data makes any later DesfazOuEstornaQrBeltaro call return at its null
                // check instead of cancelling the payment twice.
                _dadosQrBeltaro = null;
                FinalizaComunicacaoPinPad();
                // The saved payment file is deleted only on this success path.
                PDV_NSU_QR_BELTARO_Repository.DeletarArquivo();
                if (executaDisposeTela)
                {
                    this.Close();
                    this.Dispose();
                }                
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(e.Message + "\nMetodo DesfazPagamentoQrBeltaro\n" +
                    "Não foi possível desfazer pagamento.");
                // The payment data and the saved file are kept, so the payment can still be found
                // for the sale. The operator is told to cancel it by hand, and the pinpad and the
                // form are released as on success, because no polling is left to settle the charge.
                clsFuncoes.Critica("Não foi possível desfazer pagamento.\nFavor realizar o cancelamento do pagamento QrBeltaro manualmente.");
                FinalizaComunicacaoPinPad();
                if (executaDisposeTela)
                {
                    this.Close();
                    this.Dispose();
                }
            }
        }

        /// <summary>
        /// Does nothing for a null record. The method returns without throwing when the status
        /// query gives no reply or the payment is already deleted, cancelled or undone, so the
        /// caller still clears the record and deletes the file. A refund call or status update that
        /// fails throws instead.
        /// </summary>
        private void DesfazOuEstornaQrBeltaro(PDV_NSU_QR_BELTARO cancelaPagamentos)
        {
            clsFuncoes.LogSistema("Cancelando Ou Estornando Venda Qr Beltaro..");
            var listaCancelar = new List<PDV_NSU_QR_BELTARO>();
            if (cancelaPagamentos == null)
            {
                return;
            }

            try
            {
                //Consulta pagamento no QrBeltaro
                var retornoRetornoConsultaSituacaoPagamento = _qrBeltaro.ConsultaSituacaoPagamento(cancelaPagamentos.id_payment);
                if (retornoRetornoConsultaSituacaoPagamento == null)
                {
                    clsFuncoes.Informacao("Não foi possível consultar o pagamento na api do QrBeltaro.");
                    return;
                }
                cancelaPagamentos.cnpj = retornoRetornoConsultaSituacaoPagamento.wallet.cnpj;
                cancelaPagamentos.nome_carteira = retornoRetornoConsultaSituacaoPagamento.wallet.nomeEmpresa;
                if (retornoRetornoConsultaSituacaoPagamento.payment_status.id == enumTipoStPagQrBeltaro.PagamentoExcluido.GetHashCode()
                    || retornoRetornoConsultaSituacaoPagamento.payment_status.id == enumTipoStPagQrBeltaro.PagamentoCancelado.GetHashCode()
                    || retornoRetornoConsultaSituacaoPagamento.payment_status.id == enumTipoStPagQrBeltaro.PagamentoDesfeito.GetHashCode()
                   )
                {
                    clsFuncoes.Informacao("Pagamento já encontra-se Estornado/Desfeito.!");
                    return;
                }
                // The refund is requested for every integration type except MedioPixEDinamico. A
                // reply without order or integration data also takes this branch, because the
                // null-conditional chain compares as not equal. For the dynamic type only the
                // local status is updated.
                if (retornoRetornoConsultaSituacaoPagamento?.order?.integration_type_pix?.id != (int)enumTipoIntegracaoQrBeltaroEStatusPagamentoQrBeltaro.MedioPixEDinamico)
                {
                    RetornoEstornarPagamento retornoEstornarPagamento = _qrBeltaro.EstornaVenda(cancelaPagamentos.id_payment, cancelaPagamentos.vlr_qr_beltaro, cancelaPagamentos.numberext);
                    clsFuncoes.GeraLogObjeto(retornoEstornarPagamento, "");
                    // An empty refund_id counts as a failed refund, and the exception stops the
                    // method before the status is marked cancelled.
                    if (string.IsNullOrEmpty(retornoEstornarPagamento.refund_id))
                    {
                        throw new Exception("estornaVenda refund_id Está Vazio");
                    }
                }

                if (!_qrBeltaro.AtualizaStatusQrBeltaro(cancelaPagamentos, enumTipoStPagQrBeltaro.PagamentoCancelado))
                {
                    throw new Exception("Erro ao Atualizar Status Pagamento QrBeltaro Pendentes de Cancelamento\n " +
                        "Favor efetuar estornos do QrBeltaro.");
                }
                // The receipt generator takes a list, so the single cancelled record is wrapped in
                // one.
                listaCancelar.Add(cancelaPagamentos);
                _qrBeltaro.GeraComprovanteCancelamentoQrBeltaro(listaCancelar, false);
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Public, and called from the start flow, from F5 and from ErroPinPad. Failures are logged
        /// and rethrown to whichever caller invoked it.
        /// </summary>
        public void GeraImpressaoQrBeltaro(PDV_NSU_QR_BELTARO imprimeQrBeltaro, List<RetornoWallet> listaLogosQRBeltaroPIX)
        {
            clsFuncoes.LogSistema("Imprmindo QRCode/Beltaro..");
            try
            {
                _qrBeltaro.GeraImpressaoQrBeltaro(imprimeQrBeltaro, listaLogosQRBeltaroPIX);
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(e.Message);
                throw e;
            }
        }

        private string RetornaMetodoPag(string formaPag)
        {
            // GetHashCode on an int-based enum returns its underlying value. For example, "
            // credito" becomes "CREDITO", which maps to CREDITO = 200 and gives "200".
            var metodoPag = clsFuncoes.GetValueFromDescription<MetodoPag>(formaPag.Trim().ToUpper());
            return metodoPag.GetHashCode().ToString();
        }

        private string RetornaCodBandeira(string nomeCarteira)
        {
            var cod = clsFuncoes.GetValueFromDescription<enumDSQRlinx>(nomeCarteira.Trim().ToUpper());
            // Both "CONTA BELTARO" and "CARTEIRA TESTE BELTARO" map to 202.
            return cod.GetHashCode().ToString();
        }

        #region *************************************************** PINPAD ***************************************************

        /// <summary>
        /// Converte uma string para um vetor de bytes codificado em ANSI, esse método foi criado pois as dlls futuramente serão portadas para Windows e o padrão deles é o ANSI
        /// </summary>
        /// <param name="s">String que será convertida</param>
        /// <returns></returns>
        private static byte[] StringToANSIsz(string s)
        {
            // Code page 1252 with a trailing NUL produces the C string the DLL reads. For example,
            // "QR BELTARO" becomes 10 bytes plus the terminator, 11 in all.
            return Encoding.GetEncoding(1252).GetBytes(s + "\0");
        }

        /// <summary>
        /// Converte um vetor de bytes codificado como ANSI em uma string
        /// </summary>
        /// <param name="szString">Vetor de bytes codificado como ANSI</param>
        /// <returns></returns>
        private static string ANSIszToString(byte[] szString)
        {
            // Decodes the whole array and then cuts it at the first zero byte. An array with no
            // zero byte makes IndexOf return -1, and Substring then throws.
            return Encoding.GetEncoding(1252).GetString(szString).Substring(0, Array.IndexOf(szString, (byte)0));
        }

        // Método que será chamado quando ocorrer uma exceção
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private unsafe delegate void UncaughtHandler(int errCode, byte* msg);

        /// <summary>
        /// Método solicita objetos PcL_Exception foram lançados e não tratado durante a invocação de uma chamada de biblioteca. 
        /// </summary>
        /// <param name="handler">O método que trata as exceções, esse método terá o tipo "UncaughtHandler" </param>
        /// <returns></returns>
        [DllImport(API_NAME, EntryPoint = "pcl_exception_set_uncaught_handler@4", CharSet = CHAR_SET, CallingConvention = CALLING_CONVENTION)]
        private static extern int pcl_exception_set_uncaught_handler([MarshalAs(UnmanagedType.FunctionPtr)] UncaughtHandler handler);

        /// <summary>
        /// Tratamento de exceção da DLL
        /// </summary>
        /// <param name="errCode">Código do erro</param>
        /// <param name="msg">Mensagem do erro</param>
        private unsafe void Gpinpad_exception_handler(int errCode, byte* msg)
        {
            byte[] mensagem = new byte[1024];
            int i = 0;
            for (; msg[i] != (byte)0; i++)
            {
                mensagem[i] = msg[i];
            }
            var error = "CODE: [" + errCode + "] MSG: " + ANSIszToString(mensagem) + Environment.NewLine;
            throw new Exception(error);
        }

        /// <summary>
        /// Apresenta QRCode no pinpad
        /// </summary>
        /// <param name="qrCode"></param>
        private void ApresentaQrCodePinPad(string qrCode)
        {
            try
            {
                if (_tentarNovamente == false)
                {
                    if (clsObjetos.iTEF.VerificaPinpadConectado(true))
                    {
                        clsFuncoes.LogSistema("Pinpad Ativo");
                    }
                    else
                    {
                        ErroPinPad();
                        return;
                    }
                }

                if (AbrirConPortaPinPad()) //Se sucesso, exibe o QrCode no Pinpad
                {
                    try
                    {
                        var usTimeout = _tempoLimiteEsperaQrBeltaro;
                        char linetype = '1';
                        byte[] sLine = StringToANSIsz("QR BELTARO");
                        byte[] sqrcode = StringToANSIsz(qrCode);
                        gertecQRCode(usTimeout, linetype, sLine, sqrcode);
                    }
                    catch (Exception ex)
                    {
                        clsFuncoes.LogSistema("Erro ao Abrir Con Porta PinPad: " + ex.StackTrace);
                    }
                }
                else
                {
                    ErroPinPad();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao Apresenta QrCode PinPad: " + ex.StackTrace);
                ErroPinPad();
            }
        }

        /// <summary>
        /// The first config section is used when it is not disabled and any of IP, establishment or
        /// terminal is filled. Otherwise the factory's manager is used when the TEF type is
        /// dedicated. If neither applies, clsObjetos.iTEF is left as it was. The optional second
        /// API starts only when the matching parameter is on.
        /// </summary>
        private void InicializaTEF()
        {
            //Inicializa comunicação com o TEF
            var TpTEF = clsParametros.TP_TEF;
            var chave = "ConfigAuttar";
            var ip = clsFuncoes.GetConfig(chave, "IP");
            var estabelecimento = clsFuncoes.GetConfig(chave, "Estabelecimento");
            var terminal = clsFuncoes.GetConfig(chave, "Terminal");
            var desativado = clsFuncoes.GetConfig(chave, "Desativado");
            var inicializouAuttar = false;
            if (desativado != "1")
            {
                if ((ip.Trim() != "" || estabelecimento.Trim() != "") || terminal != "")
                {
                    clsObjetos.iTEF = new AuttarAPI();
                    inicializouAuttar = true;
                }
            }
            if (inicializouAuttar == false)
            {
                if ((TpTEF == (int)enumTipoTEFPOS.DedicadoPOS) || (TpTEF == (int)enumTipoTEFPOS.Dedicado))
                {
                    clsObjetos.iTEF = iTEFFactory.Create((enumGerenciadorTEF)clsParametros.GERENCIADOR_TEF);
                    inicializouAuttar = true;
                }
            }
            if (inicializouAuttar)
            {
                if (!clsObjetos.iTEF.IniciaComunicacao())
                {
                    clsFuncoes.Informacao("Não foi possível inicializar o TEF.\n Não será possível efetuar operações através do TEF.");
                }

                if (clsParametros.UTILIZA_SITEF_COM_DTEF_PIX)
                {
                    clsObjetos.iTEF2 = new DtefApi();
                    if (!clsObjetos.iTEF2.IniciaComunicacao())
                    {
                        clsFuncoes.Informacao("Não foi possível inicializar o SITEF/DTEF.\n Não será possível efetuar operações através do TEF.");
                    }
                }

            }
        }

        /// <summary>
        /// Acts only in pinpad mode. Abort and Close are each wrapped in their own try, so Close is
        /// still attempted after a failed Abort. TEF is then started again and the pinpad checked.
        /// Every error is only logged, so confirmation and undo continue regardless.
        /// </summary>
        private void FinalizaComunicacaoPinPad()
        {
            try
            {
                if (PIX_TIPO_IMPRESSAO == (int)enumTipoImpressaoPixPinPad.ExibirNoPinPad)
                {
                    //Fecha conexão
                    try
                    {
                        PP_Abort();
                    }
                    catch (Exception ex)
                    {
                        clsFuncoes.LogSistema("PP_Abort:\n\r" + ex.StackTrace);
                    }
                    var ret = "---";
                    var _Ret = -1;
                    try
                    {
                        _Ret = PP_Close(StringToANSIsz("QR BELTARO!"));
                        ret = _Ret.ToString();
                    }
                    catch (Exception ex)
                    {
                        clsFuncoes.LogSistema("PP_Close:\n\r" + ex.StackTrace);
                    }
                    InicializaTEF();
                    if (clsObjetos.iTEF.VerificaPinpadConectado(true))
                    {
                        clsFuncoes.LogSistema("Pinpad Ativo");
                    }
                    else
                    {
                        clsFuncoes.LogSistema("Falha ao conectar no pinpad");
                    }
                }
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Falha ao conectar no pinpad:\n\r" + e.StackTrace);
            }
        }

        /// <summary>
        /// Returns false when no port is configured or when PP_Open throws. Any return code from
        /// PP_Open, kept only in _Ret, still counts as success.
        /// </summary>
        private bool AbrirConPortaPinPad()
        {
            byte[] PortName;
            var PortPinPad = clsFuncoes.GetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.PortaPinPadQR);
            var _Ret = -1;
            try
            {
                if (PortPinPad == "")
                {
                    clsFuncoes.Critica("PORTA DO PINPAD NÃO DEFINIDA");
                    return false;
                }
                PortName = StringToANSIsz(PortPinPad);
                _Ret = PP_Open(PortName, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows a modal choice and stores it in PIX_TIPO_IMPRESSAO for the rest of this form's
        /// life. It then redraws the screen code and either retries the pinpad, prints, or undoes
        /// the payment and closes the form. Any other value leaves only the screen code.
        /// </summary>
        private void ErroPinPad()
        {
            var formErroPagPinPad = new frmErroPagPinPad();
            formErroPagPinPad.ShowDialog();
            PIX_TIPO_IMPRESSAO = frmErroPagPinPad.OpcaoSelecionada;
            clsFuncoes.LogSistema("Falha ao conectar no pinpad");
            ApresentaQrCodeTela(this._dadosQrBeltaro.qr_code);
            switch (PIX_TIPO_IMPRESSAO)
            {
                case (int)enumTipoImpressaoPixPinPad.ExibirNoPinPad:
                    ApresentaQrCodePinPad(this._dadosQrBeltaro.qr_code);
                    break;
                case (int)enumTipoImpressaoPixPinPad.ImprimirNaImpressora:
                    GeraImpressaoQrBeltaro(_dadosQrBeltaro, _listaLogosQRBeltaroPIX);
                    break;
                case (int)enumTipoImpressaoPixPinPad.Desfazer:
                    DesfazPagamentoQrBeltaro(true);
                    break;
                default: break;
            }
        }

        private struct ComPort
        {
            public string name;
            public string vid;
            public string pid;
            public string description;
            public string portname;
        }


        [DllImport(API_NAME, EntryPoint = "PP_Open@8", CharSet = CHAR_SET, CallingConvention = CALLING_CONVENTION)]
        private static extern int PP_Open(byte[] portName, bool secure);

        [DllImport(API_NAME, EntryPoint = "PP_Close@4", CharSet = CHAR_SET, CallingConvention = CALLING_CONVENTION)]
        private static extern int PP_Close(byte[] msg);

        [DllImport(API_NAME, EntryPoint = "PP_Abort@0", CharSet = CHAR_SET, CallingConvention = CALLING_CONVENTION)]
        private static extern void PP_Abort();

        // Função que apresenta QR no pinpad
        [DllImport(API_NAME, EntryPoint = "gertecQRCode@20", CharSet = CHAR_SET, CallingConvention = CALLING_CONVENTION)]
        private static extern void gertecQRCode(long usTimeout, char bLineType, byte[] sLine, byte[] sQRCode);

        /// <summary>
        /// The Description text is matched against the uppercased, trimmed payment_method from the
        /// API, and the numeric value becomes the modality code returned by RetornaMetodoPag.
        /// </summary>
        private enum MetodoPag
        {
            [Description("DEBITO")]
            DEBITO = 100,
            [Description("CREDITO")]
            CREDITO = 200,
            [Description("PIX")]
            PIX = 700,
            [Description("SALDO")]
            SALDO = 800,
        }

        /// <summary>
        /// The Description text must equal the uppercased, trimmed wallet name from the API, and
        /// the numeric value becomes the CodBandeira result.
        /// </summary>
        private enum enumDSQRlinx
        {
            [Description("ITI")]
            Iti = 169,
            [Description("MERCADO PAGO")]
            MercadoPago = 190,
            [Description("AME DIGITAL")]
            AmeDigital = 196,
            [Description("PICPAY")]
            PicPay = 201,
            [Description("CONTA BELTARO")]
            ContaBeltaro = 202,
            [Description("CARTEIRA TESTE BELTARO")]
            ContaTesteBeltaro = 202,
            [Description("PIX")]
            Pix = 221,
        }

        #endregion *************************************************** PINPAD ***************************************************

        #endregion ************************************* MÉTODOS PRIVADOS *************************************
    }
}
