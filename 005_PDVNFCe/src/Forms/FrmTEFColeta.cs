/*
 * Shows one collection step of a TEF card operation as a borderless modal screen, built from the
 * clsTEFColeta object passed in: an operator message, a list of key/value options and a text box.
 * The constructor and Load fill the screen from that object. The Continua, Voltar, Cancela and
 * Escape paths write the answer or the chosen exit back into the same object (sOpcaoDigitada,
 * bVoltar, bCancela) and then close the form, so the caller reads the result from it afterwards.
 * When the form is built with a clsOperTEF, the typed option is also run as an administrative
 * operation through clsObjetos.iTEF or iTEF2. That path prints the receipts, confirms or cancels
 * the transaction, and reports the outcome in bConfirmou.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
	/// <summary>
	/// Summary description for TEFColeta.
	/// </summary>
	public class frmTEFColeta : System.Windows.Forms.Form
	{

		/// <summary>
		/// Set only when Continua, Voltar and Cancela are all disabled. In that case Escape becomes
		/// the way out, handled in frmTEFColeta_KeyDown.
		/// </summary>
		private Boolean _bHabilitaEsc = false;
		/// <summary>
		/// Shared with the caller. It is read to build the screen and written with the operator's
		/// answer, bVoltar or bCancela before the form closes.
		/// </summary>
		private clsTEFColeta _DadosColeta;
		/// <summary>
		/// True only through the constructor that takes a clsOperTEF. It makes btnContinua_Click
		/// run the chosen administrative function after storing the option.
		/// </summary>
		private Boolean ehFuncaoAdministrativa = false;
		private clsOperTEF objOperTEF;
		/// <summary>
		/// Selects the TEF object for the administrative function: clsObjetos.iTEF2 when true,
		/// clsObjetos.iTEF otherwise.
		/// </summary>
		private Boolean ehObjTEF2 = false;

		//Flag pra verificar se a minha tela vai confirmar a operação pra gente poder integrar com o sitef.DLL e 
		// o serviço do TEF
		private Boolean _bConfirmou = false;
		/// <summary>
		/// Becomes true only after an administrative function has printed its receipts and, for
		/// credit or debit cancellations, been confirmed. Failure paths set it false. It stays
		/// false when the form only collects data.
		/// </summary>
		public Boolean bConfirmou {
			get { return _bConfirmou; }
			set { _bConfirmou = value; }
		}

		protected System.Windows.Forms.Panel pnlPrincipal;

		protected System.Windows.Forms.Button bntVoltar;
		protected System.Windows.Forms.Button btnContinua;
		private System.Windows.Forms.Label lblVersao;
		protected System.Windows.Forms.PictureBox picPrincipal;
		private System.Windows.Forms.TextBox txtOpcao;
		private System.Windows.Forms.ListBox lstOpcoes;
		private System.Windows.Forms.Timer TColeta;
		protected System.Windows.Forms.Button bntCancela;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Label lblMsgOperador;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Keeps a reference to the collection data and never reassigns it, so the form reads and
		/// writes the same object the caller holds.
		/// </summary>
		public frmTEFColeta(ref clsTEFColeta DadosColeta)
		{
			_DadosColeta = DadosColeta;
			InitializeComponent();

			//Bota os controles dentro do background
			clsFuncoes.ControlParent( picPrincipal, lblMsgOperador );
			clsFuncoes.ControlParent( picPrincipal, lstOpcoes );
		}

		/// <summary>
		/// Chains to the data-only constructor, then marks the form as running administrative
		/// functions with the given operation object and TEF choice.
		/// </summary>
		public frmTEFColeta(ref clsOperTEF objOperTEF, ref clsTEFColeta DadosColeta, bool ehObjTEF2=false) : this(ref  DadosColeta)
		{
			ehFuncaoAdministrativa = true;
			this.objOperTEF = objOperTEF;
			this.ehObjTEF2 = ehObjTEF2;
		}

		/// <summary>
		/// Places the controls inside the background picture, as the comment says, then fills the
		/// screen from _DadosColeta and brings the form forward.
		/// </summary>
		private void frmTEFColeta_Load(Object eventSender, System.EventArgs eventArgs)
		{
			//Bota os controles dentro do background
			clsFuncoes.ControlParent( picPrincipal, lblVersao );
			clsFuncoes.ControlParent( picPrincipal, lblMsgOperador );
			clsFuncoes.ControlParent( picPrincipal, lstOpcoes );
			clsFuncoes.ControlParent( picPrincipal, txtOpcao );
			clsFuncoes.ControlParent( picPrincipal, bntVoltar );
			clsFuncoes.ControlParent( picPrincipal, btnContinua );

            CarregaOpcoesColeta();
            SetaFocoTela();
			
		}

		/// <summary>
		/// Rebuilds the whole screen from _DadosColeta. It clears the list and message and resets
		/// bVoltar and the Escape flag. It then binds the options, applies the password, length and
		/// numeric settings, selects the first option and enables the buttons from the step's
		/// flags.
		/// </summary>
		private void CarregaOpcoesColeta()
		{
			string sBorra = String.Empty;


            lstOpcoes.Items.Clear();
			lblMsgOperador.Text = String.Empty;
			_bHabilitaEsc = false;

			if (_DadosColeta.sMsgOperador.Length > 0)
			{
				lblMsgOperador.Text = _DadosColeta.sMsgOperador;
			}

            _DadosColeta.bVoltar = false;
			// Each item of KeyParLstOpcoes is shown by its Value and identified by its Key.
			// retornaKeyOpcaoSeleciona casts the items to KeyValuePair<string, string>, so the
			// list must hold that type.
			lstOpcoes.ValueMember = "Key";
			lstOpcoes.DisplayMember = "Value";
			lstOpcoes.DataSource = _DadosColeta.KeyParLstOpcoes;

			// The text box is hidden when no typing is asked for, but it still carries the
			// selected key, because btnContinua_Click reads its text either way.
			txtOpcao.Visible = _DadosColeta.bColetaDigitacao;

			//***********************************************************************//
			//Pra campo tipo password zera valores e joga asterisco
			//***********************************************************************//
			if (_DadosColeta.bIsPassWord)
			{
				// The text is saved and restored around setting PasswordChar, so any value already
				// present stays and is shown masked.
				sBorra = txtOpcao.Text;
				txtOpcao.PasswordChar = '*';
				txtOpcao.Text = sBorra;
			}
			//***********************************************************************//

			//limpa a caixa de texto e tamanho máximo de caracteres
			if (_DadosColeta.sIntTamanhoMaximo > 0)
			{
				txtOpcao.Text = string.Empty;
				// A maximum above zero clears earlier text and limits input; for example, 4 allows
				// at most four characters. Otherwise MaxLength is set to 0, which removes the
				// explicit limit.
				txtOpcao.MaxLength = (int)_DadosColeta.sIntTamanhoMaximo;
			}
			else
			{
				txtOpcao.MaxLength = 0;
			}

			//Formatação de campos com mais de um topo de caracteres para caixas de texto
			if (_DadosColeta.tipoDoCampo == TypeCode.Double)
			{
				// Double fields start at 0,00, and txtOpcao_Validating reformats them when focus
				// leaves. If the list has options, the selection below overwrites this text with
				// the first key.
				txtOpcao.Text = "0,00";
			}
			else
			{
				//Nenhum Formatação específica
			}

			// Index 0 is selected only when the list has at least one option. The handler is called
			// directly so txtOpcao gets the key of the first option.
			if (lstOpcoes.Items.Count > 0)
			{
				lstOpcoes.SelectedIndex = 0;
				lstOpcoes_SelectedIndexChanged(this, EventArgs.Empty);
			}

			btnContinua.Enabled = _DadosColeta.bHabilitaBotaoOK;
			bntVoltar.Enabled = _DadosColeta.bHabilitaBotaoVoltar;
			bntCancela.Enabled = _DadosColeta.bHabilitaBotaoCancelar;

			// The non-short-circuit & evaluates all three buttons. Escape is enabled only when
			// every button is disabled, so the operator still has a way to leave.
			if (!btnContinua.Enabled & !bntVoltar.Enabled & !bntCancela.Enabled)
			{
				_bHabilitaEsc = true;
			}

            // Focus requests alternate with Application.DoEvents, so queued window messages are
            // processed between them. The form itself gets the last Focus call.
            this.Focus();
            lstOpcoes.Focus();
			Application.DoEvents();
            lstOpcoes.Focus();
			Application.DoEvents();
            lstOpcoes.Focus();
			this.Focus();
		}

		/// <summary>
		/// Asks the running TEF operation to stop through clsObjetos.iTEF.CancelarOperacao, then
		/// closes the form.
		/// </summary>
		private void bntCancelaDigPinpad_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//SE PARAR A OPERAÇÃO  FECHA FUCLTREDE TF POP UP
			clsObjetos.iTEF.CancelarOperacao = true;
			this.Close();
		}
		
		/// <summary>
		/// For Double or Decimal fields, numeric text is rewritten with two decimals through
		/// Formatar("N2"), and anything else becomes 0,00. The event is never cancelled, so focus
		/// always leaves the box.
		/// </summary>
		private void txtOpcao_Validating(System.Object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
		{

			//Formatação de campos com mais de um topo de caracteres
			if (_DadosColeta.tipoDoCampo == TypeCode.Double || _DadosColeta.tipoDoCampo == TypeCode.Decimal)
			{
				if (txtOpcao.Text.IsNumeric())
				{
					txtOpcao.Text = txtOpcao.Text.ToDouble().Formatar("N2");
				}
				else
				{
					txtOpcao.Text = "0,00";
				}

			}

		}
		
		/// <summary>
		/// Checks the typed or selected value in order: minimum length, digits only when the Sitef
		/// manager is active and intTipoCampo is 593, then digits only for Int32 fields. Each
		/// failure shows a message and returns with the form still open.
		/// </summary>
		private void btnContinua_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            string sValor;
			//Verifica se existe uma chave no ArrayList

            sValor = txtOpcao.Text.Trim().ToString();

			if (sValor == null)
			{
                clsFuncoes.Informacao("Selecione uma opção");
				lstOpcoes.Focus();
				return;
			}

			// With sIntTamanhoMinimo 3, the value "12" fails because 2 < 3. An empty value fails
			// whenever the minimum is above zero.
			if ((sValor.Length == 0 & _DadosColeta.sIntTamanhoMinimo.ToDouble() > 0) | sValor.Length < _DadosColeta.sIntTamanhoMinimo.ToDouble())
			{
                clsFuncoes.Informacao("Opção inválida \nTamanho mínimo exigido de " + _DadosColeta.sIntTamanhoMinimo.ToDouble().ToString() + " caracteres.");
				lstOpcoes.Focus();
				return;
			}

			if ((clsObjetos.iTEF.TipoTEF == enumGerenciadorTEF.Sitef) && (_DadosColeta.intTipoCampo == 593))
			{
				if (!sValor.IsNumeric())
				{
					clsFuncoes.Informacao("Digito verificador inválido.\n Digite apenas numeros.");
					txtOpcao.Focus();
					return;
				}
			}

			if (_DadosColeta.tipoDoCampo == TypeCode.Int32)
			{
				if (!sValor.IsNumeric())
				{
                    clsFuncoes.Informacao("Informe o número da opção selecionada.");
					txtOpcao.Focus();
					return;
				}
			}


			// Stored before any administrative function runs, because both Executa methods read
			// the option back from _DadosColeta.sOpcaoDigitada.
			_DadosColeta.sOpcaoDigitada = sValor;

            if (ehFuncaoAdministrativa)
            {
                if(ehObjTEF2)
                {
                    clsFuncoes.LogSistema("ExecutaFuncoesAdministrativasOBJTEF2.");
                    ExecutaFuncoesAdministrativasOBJTEF2(sValor);
                }
                else
                    ExecutaFuncoesAdministrativas(sValor);
            }


			// Closes whatever the administrative function's outcome; the result is reported
			// through bConfirmou.
			this.Close();
		}

		/// <summary>
		/// Casts the stored option to enumCartaoTpOperacaoTEF (for example "3" becomes enum value
		/// 3) and logs it. It then passes this form and lblMsgOperador to the operation object and
		/// starts the operation with iTEF. If the start returns false, nothing else happens and
		/// bConfirmou is left as it was.
		/// </summary>
		private void ExecutaFuncoesAdministrativas(string sOpcaoEscolhida)
		{
            try
            {
               
                // Any exception while converting or logging the option ends here with an
                // invalid-option message; nothing is sent to the TEF.
                objOperTEF.eTpOperacaoTEF = (enumCartaoTpOperacaoTEF)_DadosColeta.sOpcaoDigitada.ToInt32();
                clsFuncoes.LogSistema("Opção digitada tef: " + objOperTEF.eTpOperacaoTEF.ToString());
            }
            catch (Exception)
            {
                clsFuncoes.Informacao("Opção inválida.");
                return;
            }

            objOperTEF.frmOwner = this;
            objOperTEF.LabelMsgOperador = lblMsgOperador;

            //Executa a Função Administrativa do TEF Escolhida
            if (clsObjetos.iTEF.IniciaFuncaoGerencialEscolhida(ref objOperTEF))
            {

                // The client and store receipts are joined with a <CORTE> marker into one
                // "-tef.txt" receipt. If saving fails, nothing is printed or finalized, and the
                // receipt file is deleted on every later path.
                if (!clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n<CORTE>\n" + objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt", false))
                {
                    clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                    _bConfirmou = false;
                    return;
                }


                PersistenciaDB.Cartoes TR = new PersistenciaDB.Cartoes(clsObjetos.CN);
                if (clsComprovantes.ImprimeComprovantes("-tef.txt", false))
                {

                    //Se for desfazimento PERGUNTA PRA CONFIRMAR
                    if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoCredito || objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoDebito)
                    {
                        // Only credit and debit payment cancellations are confirmed explicitly
                        // after printing. Any other administrative operation counts as successful
                        // once printing works.
                        if (!clsObjetos.iTEF.FinalizaTransacao(ref objOperTEF, enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, false, String.Empty, true))
                        {
                            clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                            _bConfirmou = false;
                            clsComprovantes.ApagaComprovante("-tef.txt");
                            return;
                        }

                    }

                    clsComprovantes.ApagaComprovante("-tef.txt");

                    _bConfirmou = true;
                    Dispose();
                    this.Close();

                }
                else
                {
                    clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                    //CANCELO O PAGAMENTO AQUI 
                    if (!clsObjetos.iTEF.FinalizaTransacao(ref objOperTEF, enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, false, "", false))
                    {
                        clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                    }

                    clsComprovantes.ApagaComprovante("-tef.txt");
                    _bConfirmou = false;

                }
            }
		}

		//NOVA FUNÇÃO ADMINISTRATIVA TEF(2)
		private void ExecutaFuncoesAdministrativasOBJTEF2(string sOpcaoEscolhida)
		{
            // Same flow as ExecutaFuncoesAdministrativas, but run through clsObjetos.iTEF2. It
            // adds one case: a QR code Pix payment cancellation is marked confirmed and closes at
            // once, with no receipt saved, printed or finalized.
            try
            {

                objOperTEF.eTpOperacaoTEF = (enumCartaoTpOperacaoTEF)_DadosColeta.sOpcaoDigitada.ToInt32();
                clsFuncoes.LogSistema("Opção digitada tef: " + objOperTEF.eTpOperacaoTEF.ToString());
            }
            catch (Exception)
            {
                clsFuncoes.Informacao("Opção inválida.");
                return;
            }

            objOperTEF.frmOwner = this;
            objOperTEF.LabelMsgOperador = lblMsgOperador;

            //Executa a Função Administrativa do TEF Escolhida
            if (clsObjetos.iTEF2.IniciaFuncaoGerencialEscolhida(ref objOperTEF))
            {
                if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoQrCodePix)
                {
                    _bConfirmou = true;
                    Dispose();
                    this.Close();
                }
                else
                {


                    if (!clsComprovantes.AdicionaComprovante(objOperTEF.RespPgto.sComprovanteCliente + "\n<CORTE>\n" + objOperTEF.RespPgto.sComprovanteLoja, "-tef.txt", false))
                    {
                        clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                        _bConfirmou = false;
                        return;
                    }

                    PersistenciaDB.Cartoes TR = new PersistenciaDB.Cartoes(clsObjetos.CN);
                    if (clsComprovantes.ImprimeComprovantes("-tef.txt", false))
                    {

                        //Se for desfazimento PERGUNTA PRA CONFIRMAR
                        if (objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoCredito || objOperTEF.eTpOperacaoTEF == enumCartaoTpOperacaoTEF.TpOperGerenciaisCancPgtoDebito)
                        {
                            // As in the iTEF path, only credit and debit cancellations need this
                            // confirmation after the receipts print.
                            if (!clsObjetos.iTEF2.FinalizaTransacao(ref objOperTEF, enumCartaoStTEFFinaliza.eStTransacaoTEFConfirma, false, String.Empty, true))
                            {
                                clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                                _bConfirmou = false;
                                clsComprovantes.ApagaComprovante("-tef.txt");
                                return;
                            }

                        }

                        clsComprovantes.ApagaComprovante("-tef.txt");

                        _bConfirmou = true;
                        Dispose();
                        this.Close();

                    }
                    else
                    {
                        clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                        //CANCELO O PAGAMENTO AQUI 
                        if (!clsObjetos.iTEF2.FinalizaTransacao(ref objOperTEF, enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, false, "", false))
                        {
                            clsFuncoes.Advertencia("Transação não efetuada. \n Favor reter o cupom.");
                        }

                        clsComprovantes.ApagaComprovante("-tef.txt");
                        _bConfirmou = false;

                    }
                }
            }
		}

		/// <summary>
		/// Copies the selected option's key into txtOpcao, which is the text btnContinua_Click
		/// validates and returns.
		/// </summary>
		private void lstOpcoes_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			txtOpcao.Text = retornaKeyOpcaoSeleciona();
		}

		/// <summary>
		/// Returns the selected item's Key only when it is non-empty and numeric, otherwise an
		/// empty string; for example, key "2" gives "2" and key "A" gives "". An index out of
		/// range, such as -1 with nothing selected, also yields an empty string, as does a null
		/// argument.
		/// </summary>
		private string retornaKeyOpcaoSeleciona()
		{
			string chave = string.Empty;
			try
			{
				KeyValuePair<String, String> ret = (KeyValuePair<string, string>)lstOpcoes.Items[lstOpcoes.SelectedIndex];

				if (ret.Key.Length > 0 && ret.Key.IsNumeric()) 
                    chave = ret.Key.ToString();

			} 
            catch (ArgumentOutOfRangeException) 
            { 
                chave = String.Empty; 
            }

            catch (ArgumentNullException) 
            { 
                chave = String.Empty; 
            }

            return chave;
		}

        /// <summary>
        /// Evento do bontão voltar.
        /// </summary>
        /// <param name="eventSender">Objeto que chamou o método</param>
        /// <param name="eventArgs">Argumentos do Evento</param>
        private void bntVoltar_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Voltar reports a step back to the caller with an empty answer.
			_DadosColeta.bVoltar = true;
			_DadosColeta.sOpcaoDigitada = string.Empty;
			this.Close();
		}

		/// <summary>
		/// Filters keystrokes by field type. Int16, Int32 and Int64 use SoNumeros with no
		/// separator; Double and Decimal use ConvertePontoVirgula; other types are not filtered.
		/// </summary>
		private void txtOpcao_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            
            if ((_DadosColeta.tipoDoCampo == TypeCode.Int32) | (_DadosColeta.tipoDoCampo == TypeCode.Int16) | (_DadosColeta.tipoDoCampo == TypeCode.Int64))
            {
                //só pode nesse campo
                clsFuncoes.SoNumeros(eventArgs, enumVirgulaPonto.Nenhum);
            }

            else if ((_DadosColeta.tipoDoCampo == TypeCode.Double) | (_DadosColeta.tipoDoCampo == TypeCode.Decimal))
            {
                clsFuncoes.SoNumeros(eventArgs, enumVirgulaPonto.ConvertePontoVirgula);

            }

        }

		private void frmTEFColeta_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			// KeyPreview is on, so every key typed anywhere on the form first passes through
			// clsFuncoes.Enter with enumTipoLetra.Maiuscula.
			clsFuncoes.Enter(eventArgs, enumTipoLetra.Maiuscula);
		}

		private void frmTEFColeta_Shown(System.Object eventSender, System.EventArgs eventArgs)
		{
			lstOpcoes.Focus();
		}

		private void bntCancela_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Cancela reports cancellation with an empty answer. bVoltar keeps the false value set
			// in CarregaOpcoesColeta.
			_DadosColeta.bCancela = true;
			_DadosColeta.sOpcaoDigitada = String.Empty;
			this.Close();
		}

		private void frmTEFColeta_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			KeyEventArgs Keycode = eventArgs;

			// Escape acts only when _bHabilitaEsc is set, meaning no button is enabled. It then
			// behaves like Cancela and also sets bColetaDigitacao.
			if ((Keycode.KeyCode == Keys.Escape) & _bHabilitaEsc)
			{
				_DadosColeta.sOpcaoDigitada = String.Empty;
				_DadosColeta.bColetaDigitacao = true;
				_DadosColeta.bCancela = true;
				this.Close();
				return;
			}
		}

		/// <summary>
		/// Any exception from focusing or showing the form is ignored, so Load completes either
		/// way.
		/// </summary>
		private void SetaFocoTela()
		{
			//*************SETA FOCO FORM E COLOCA FORM COMO ULTIMO ITEMN DO ZINDEX
			try
			{
				this.Focus();
                this.Show();

			}
			catch (Exception) { }

		}

        /// <summary>
        /// Evento do Textbox Opção, ao ir para o textbox marca o texto.
        /// </summary>
        /// <param name="sender">Objeto que chamou o método</param>
        /// <param name="e">Argumentos do Evento</param>
        private void txtOpcao_Enter(object sender, EventArgs e)
        {
            //Marca o texto do textbox opção parar facilitar a mudança de opção
            this.txtOpcao.SelectAll();
        }

        /// <summary>
        /// Evento do formulário TEFColeta, grava log do sistema ao ficar Activated
        /// </summary>
        /// <param name="sender">Objeto que chamou o método</param>
        /// <param name="e">Argumentos do Evento</param>
        private void FrmTEFColeta_Activated(object sender, EventArgs e)
        {
            // Logs each activation with the form's name, for example "frmTEFColeta_Ativado".
            clsFuncoes.LogSistema(this.Name + "_Ativado");
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTEFColeta));
                this.pnlPrincipal = new System.Windows.Forms.Panel();
                this.lblMsgOperador = new System.Windows.Forms.Label();
                this.bntCancela = new System.Windows.Forms.Button();
                this.lstOpcoes = new System.Windows.Forms.ListBox();
                this.txtOpcao = new System.Windows.Forms.TextBox();
                this.bntVoltar = new System.Windows.Forms.Button();
                this.btnContinua = new System.Windows.Forms.Button();
                this.lblVersao = new System.Windows.Forms.Label();
                this.picPrincipal = new System.Windows.Forms.PictureBox();
                this.TColeta = new System.Windows.Forms.Timer(components);
                this.pnlPrincipal.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
                this.SuspendLayout();
                // 
                // pnlPrincipal
                // 
                this.pnlPrincipal.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.pnlPrincipal.Controls.Add(this.lblMsgOperador);
                this.pnlPrincipal.Controls.Add(this.bntCancela);
                this.pnlPrincipal.Controls.Add(this.lstOpcoes);
                this.pnlPrincipal.Controls.Add(this.txtOpcao);
                this.pnlPrincipal.Controls.Add(this.bntVoltar);
                this.pnlPrincipal.Controls.Add(this.btnContinua);
                this.pnlPrincipal.Controls.Add(this.lblVersao);
                this.pnlPrincipal.Controls.Add(this.picPrincipal);
                this.pnlPrincipal.ForeColor = System.Drawing.Color.MidnightBlue;
                this.pnlPrincipal.Location = new System.Drawing.Point(7, 6);
                this.pnlPrincipal.Name = "pnlPrincipal";
                this.pnlPrincipal.Size = new System.Drawing.Size(816, 616);
                this.pnlPrincipal.TabIndex = 38;
                // 
                // lblMsgOperador
                // 
                this.lblMsgOperador.BackColor = System.Drawing.Color.LightGray;
                this.lblMsgOperador.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lblMsgOperador.Location = new System.Drawing.Point(59, 131);
                this.lblMsgOperador.Name = "lblMsgOperador";
                this.lblMsgOperador.Size = new System.Drawing.Size(701, 61);
                this.lblMsgOperador.TabIndex = 46;
                this.lblMsgOperador.Text = "Visor Operador";
                this.lblMsgOperador.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                // 
                // bntCancela
                // 
                this.bntCancela.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.bntCancela.ForeColor = System.Drawing.Color.Navy;
                this.bntCancela.Location = new System.Drawing.Point(478, 514);
                this.bntCancela.Name = "bntCancela";
                this.bntCancela.Size = new System.Drawing.Size(117, 40);
                this.bntCancela.TabIndex = 45;
                this.bntCancela.Text = "C&ancela";
                this.bntCancela.UseVisualStyleBackColor = true;
                this.bntCancela.Click += new System.EventHandler(this.bntCancela_Click);
                // 
                // lstOpcoes
                // 
                this.lstOpcoes.BackColor = System.Drawing.Color.Gainsboro;
                this.lstOpcoes.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.lstOpcoes.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lstOpcoes.ForeColor = System.Drawing.Color.MidnightBlue;
                this.lstOpcoes.FormattingEnabled = true;
                this.lstOpcoes.ItemHeight = 22;
                this.lstOpcoes.Location = new System.Drawing.Point(60, 237);
                this.lstOpcoes.Name = "lstOpcoes";
                this.lstOpcoes.Size = new System.Drawing.Size(700, 220);
                this.lstOpcoes.TabIndex = 0;
                this.lstOpcoes.SelectedIndexChanged += new System.EventHandler(this.lstOpcoes_SelectedIndexChanged);
                // 
                // txtOpcao
                // 
                this.txtOpcao.BackColor = System.Drawing.Color.White;
                this.txtOpcao.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.txtOpcao.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.txtOpcao.ForeColor = System.Drawing.Color.MidnightBlue;
                this.txtOpcao.Location = new System.Drawing.Point(59, 468);
                this.txtOpcao.Name = "txtOpcao";
                this.txtOpcao.Size = new System.Drawing.Size(701, 22);
                this.txtOpcao.TabIndex = 1;
                this.txtOpcao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                this.txtOpcao.Enter += new System.EventHandler(this.txtOpcao_Enter);
                this.txtOpcao.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOpcao_KeyPress);
                this.txtOpcao.Validating += new System.ComponentModel.CancelEventHandler(this.txtOpcao_Validating);
                // 
                // bntVoltar
                // 
                this.bntVoltar.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.bntVoltar.ForeColor = System.Drawing.Color.Navy;
                this.bntVoltar.Location = new System.Drawing.Point(355, 514);
                this.bntVoltar.Name = "bntVoltar";
                this.bntVoltar.Size = new System.Drawing.Size(117, 40);
                this.bntVoltar.TabIndex = 39;
                this.bntVoltar.Text = "&Voltar";
                this.bntVoltar.UseVisualStyleBackColor = true;
                this.bntVoltar.Click += new System.EventHandler(this.bntVoltar_Click);
                // 
                // btnContinua
                // 
                this.btnContinua.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.btnContinua.ForeColor = System.Drawing.Color.Navy;
                this.btnContinua.Location = new System.Drawing.Point(232, 514);
                this.btnContinua.Name = "btnContinua";
                this.btnContinua.Size = new System.Drawing.Size(117, 40);
                this.btnContinua.TabIndex = 2;
                this.btnContinua.Text = "&Continua";
                this.btnContinua.UseVisualStyleBackColor = true;
                this.btnContinua.Click += new System.EventHandler(this.btnContinua_Click);
                // 
                // lblVersao
                // 
                this.lblVersao.BackColor = System.Drawing.Color.Transparent;
                this.lblVersao.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lblVersao.ForeColor = System.Drawing.Color.Navy;
                this.lblVersao.Location = new System.Drawing.Point(566, 9);
                this.lblVersao.Name = "lblVersao";
                this.lblVersao.Size = new System.Drawing.Size(235, 0);
                this.lblVersao.TabIndex = 3;
                this.lblVersao.Text = "Versão PDV : ";
                this.lblVersao.TextAlign = System.Drawing.ContentAlignment.TopRight;
                // 
                // picPrincipal
                // 
                this.picPrincipal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
                this.picPrincipal.Location = new System.Drawing.Point(8, 8);
                this.picPrincipal.Name = "picPrincipal";
                this.picPrincipal.Size = new System.Drawing.Size(800, 600);
                this.picPrincipal.TabIndex = 0;
                this.picPrincipal.TabStop = false;
                // 
                // TColeta
                // 
                this.TColeta.Interval = 1000;
                // 
                // frmTEFColeta
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.SystemColors.InactiveCaption;
                this.ClientSize = new System.Drawing.Size(831, 631);
                this.ControlBox = false;
                this.Controls.Add(this.pnlPrincipal);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.KeyPreview = true;
                this.MaximizeBox = false;
                this.MaximumSize = new System.Drawing.Size(831, 631);
                this.MinimizeBox = false;
                this.Name = "frmTEFColeta";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "frmTEFColeta";
                this.Activated += new System.EventHandler(this.FrmTEFColeta_Activated);
                this.Load += new System.EventHandler(this.frmTEFColeta_Load);
                this.Shown += new System.EventHandler(this.frmTEFColeta_Shown);
                this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTEFColeta_KeyDown);
                this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmTEFColeta_KeyPress);
                this.pnlPrincipal.ResumeLayout(false);
                this.pnlPrincipal.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
                this.ResumeLayout(false);

            }
        #endregion
    }
}
