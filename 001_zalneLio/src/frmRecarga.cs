/*
 * Drives a mobile top-up sale from a point-of-sale cupom: the user picks a carrier, a top-up type
 * (ON LINE or PIN), a value and, for ON LINE, a phone number typed twice, then confirms. On Load
 * the form binds the carrier list already held in Variaveis.stdRetOperadoras and the payment
 * currencies, and pre-fills the phone when Variaveis supplies one. Choosing a carrier calls
 * CarregaProdutos, which fetches that carrier's products through Variaveis.IRecargaRV and shows
 * either a free value box or a list of fixed values. Choosing a fixed value calls
 * CarregaDadosProdutoRecarga, which resolves the product code and model into the form fields
 * strCdProduto and strModeloRecarga. Confirming runs ValidaDados, sends the request, and on
 * success copies the result into Variaveis.stdRetSolicitacaoRecarga and sets
 * Variaveis.booRecargaOK before closing, so callers read the outcome from those globals.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace zalneLio
{
    internal partial class FrmRecarga : System.Windows.Forms.Form
    {
        #region Form Member Variables

        /// <summary>
        /// Product code sent with the request; reset to "0" whenever products are reloaded or
        /// product details cannot be fetched, and set from the chosen product otherwise.
        /// </summary>
        private string strCdProduto;
        /// <summary>
        /// Value actually sent, taken at confirm time from whichever value control is visible; "0"
        /// after a product reload.
        /// </summary>
        private string strValor;
        /// <summary>
        /// Recharge model of the chosen product, sent with the request and logged; empty until a
        /// product is resolved.
        /// </summary>
        private string strModeloRecarga;
        private System.Globalization.CultureInfo CultureBR;
        /// <summary>
        /// True while the phone fields may be edited; Load sets it false when Variaveis supplies a
        /// phone, and the top-up type handlers use it to decide whether ON LINE re-enables those
        /// fields.
        /// </summary>
        private bool _bEnabledTelefone;
        
        #endregion

        #region Properties

        #endregion Properties

        #region Form Constructors

        /// <summary>
        /// Form-level key and load handlers are attached here, while the control event handlers are
        /// attached by the control property setters when InitializeComponent assigns each control.
        /// </summary>
        public FrmRecarga()
        {
            KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmRecarga_KeyDown);
            KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmRecarga_KeyPress);
            KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmRecarga_KeyUp);
            Leave += new System.EventHandler(this.FrmRecarga_Leave);
            Load += new System.EventHandler(this.Form1_Load);
            strCdProduto = "";
            strValor = "";
            strModeloRecarga = "";
            CultureBR = new System.Globalization.CultureInfo("pt-BR");
            //This call is required by the Windows Form Designer.
            InitializeComponent();
          
            // Creates a fresh request interface on every form construction and stores it globally;
            // all product lookups, the operator reload and the recharge request below go through
            // this instance.
            Variaveis.IRecargaRV = new zalneLio.clsInterfaceRV();
        }
        #endregion

        /// <summary>
        /// Confirm button: validates, asks for confirmation, sends the request and publishes the
        /// outcome through Variaveis; any exception is shown with its stack trace and leaves the
        /// form open.
        /// </summary>
        private void bntSolicitaRecarga_Click(object sender, EventArgs e)
        {
            Variaveis.stdRecarga objRetRecarga;
            string strNmProduto;
            string strMensagem;
            string strModeloOperadora;
            string strMsgConfirmacao;
            try
            {


                strModeloOperadora = "";
                strNmProduto = "";
                objRetRecarga = default(Variaveis.stdRecarga);
                strMsgConfirmacao = "";
                // ValidaDados shows its own message and moves focus, so a failed check simply
                // aborts here.
                if (!ValidaDados())
                    return;
                // The visible control tells which value mode CarregaProdutos chose: the list for
                // fixed prices, the text box for a single variable-price product.
                if (cboValores.Visible == true)
                    strValor = cboValores.Text;
                else
                    strValor = txtValor.Text;
                // Checked again because the list path in ValidaDados does not test the displayed
                // text for being numeric.
                if (!Information.IsNumeric(strValor))
                {
                    Interaction.MsgBox("Valor inválido!" + "\r\n" + "Valor :" + strValor, MsgBoxStyle.Information);
                    return;
                }


                // Index 0 is "ON LINE", so only then is the phone shown in the question; for "PIN"
                // only the value is shown.
                if (cboTipoRecarga.SelectedIndex == 0)
                    strMsgConfirmacao = "Confirma a recarga no valor de R$ " + strValor + " no celular (" + txtDDD.Text + ") " + txtNumeroCel.Text + "?";
                else
                    strMsgConfirmacao = "Confirma a recarga no valor de R$ " + strValor;


                if (Interaction.MsgBox(strMsgConfirmacao, MsgBoxStyle.YesNo | MsgBoxStyle.Question) == MsgBoxResult.No)
                {
                    return;
                }

                LblInformacao.Text = "Solicitando Recarga. Aguarde...";
                // Update repaints the label at once, since the Sleep that follows blocks the UI
                // thread and no normal paint would happen until the handler returns.
                LblInformacao.Update();
                System.Threading.Thread.Sleep(3000);
                Funcoes.LogSistema("Iniciando recarga...");
                Funcoes.LogSistema("Cupom :" + Variaveis._strCdNrCupom +
                "Data : " + Variaveis._strDtHoraCupom + "Valor : " + strValor);
                Funcoes.LogSistema("Fone :(" + txtDDD.Text + ") " + txtNumeroCel.Text);
                Funcoes.LogSistema("Prod.Recarga:" + strCdProduto);
                Funcoes.LogSistema("Modelo: " + strModeloRecarga);

          
                // Sends cupom number and date, value, DDD, number, product code and model; the
                // result struct is filled through the ref argument on both success and failure,
                // and its strMsgRetorno is used in either branch.
                if (Variaveis.IRecargaRV.SolicitaRecargaCelular(Variaveis._strCdNrCupom, Variaveis._strDtHoraCupom, strValor,
                    txtDDD.Text, txtNumeroCel.Text, strCdProduto, strModeloRecarga,
                    ref objRetRecarga))
                {
                    // SelectedValue is the carrier id bound through the "getId" member in
                    // CarregaOperadoras, and Text is its display name.
                    Variaveis.stdRetSolicitacaoRecarga.strCdOperadora = Conversions.ToString(cboOperadoras.SelectedValue);
                    Variaveis.stdRetSolicitacaoRecarga.strDsOperadora = cboOperadoras.Text;
                    Variaveis.stdRetSolicitacaoRecarga.strNrTelefone = "(" + txtDDD.Text + ") " + txtNumeroCel.Text;
                    Variaveis.stdRetSolicitacaoRecarga.strCodigo = objRetRecarga.strCodigo;
                    Variaveis.stdRetSolicitacaoRecarga.strCodigoOnline = objRetRecarga.strCodigoOnline;
                    Variaveis.stdRetSolicitacaoRecarga.strCdProduto = strCdProduto;
                    Variaveis.stdRetSolicitacaoRecarga.strProduto = lblNmProduto.Text;
                    Variaveis.stdRetSolicitacaoRecarga.strVlRecarga = strValor;
                    Variaveis.stdRetSolicitacaoRecarga.strModeloRecarga = strModeloRecarga;
                    Variaveis.stdRetSolicitacaoRecarga.strNsu = objRetRecarga.strNsu;
                    Variaveis.stdRetSolicitacaoRecarga.strLote = objRetRecarga.strLote;
                    Variaveis.stdRetSolicitacaoRecarga.strSerie = objRetRecarga.strSerie;
                    Variaveis.stdRetSolicitacaoRecarga.strMsgRetorno = objRetRecarga.strMsgRetorno;

                    // Currency is recorded only when CarregaMoedas found currencies and left the
                    // list visible.
                    if (cboMoedas.Visible == true)
                        Variaveis.stdRetSolicitacaoRecarga.strDsMoeda = cboMoedas.Text;

                    GrpPrincipal.Update();
                    System.Threading.Thread.Sleep(1000);
                    LblInformacao.Text = "Recarga OK...";
                    GrpPrincipal.Update();
                    System.Threading.Thread.Sleep(2000);
                    txtObservacoes.Text = "NSU: " + objRetRecarga.strNsu + "\r\n" + objRetRecarga.strMsgRetorno;
                    // Callers read this flag after the form closes; bntFechar_Click sets it false
                    // for the cancel path.
                    Variaveis.booRecargaOK = true;
                    Close();
                    Dispose();
                }
                else
                {
                    // On a refused request the form stays open so the user can correct data or
                    // cancel, and the failure text is also stored globally for the caller.
                    LblInformacao.Text = "Solicitação não Atendida.";
                    LblInformacao.Update();
                    Interaction.MsgBox("Solicitação não atendida " + "\r\n" + "Falha ao solicitar a recarga " + "\r\n" + "Retorno :" + objRetRecarga.strMsgRetorno, MsgBoxStyle.Critical);
                    Variaveis.stdRetSolicitacaoRecarga.strMsgRetorno = "Solicitação não atendida " + "\r\n" + "Falha ao solicitar a recarga " + "\r\n" + "Retorno :" + objRetRecarga.strMsgRetorno;
                    return;
                }


            }
            catch (Exception ex)
            {

                strMensagem = "Falha ao enviar solicitação de recarga " + "\r\n" + "Detalhes: " + ex.Message + "\r\n" +
                              ex.StackTrace;
                Interaction.MsgBox(strMensagem, MsgBoxStyle.Critical, "Recarga de Celular");

            }
        }


        /// <summary>
        /// Checks, in order, carrier, purchase code, top-up type, value, phone (ON LINE only) and
        /// currency (when shown); the first failure shows a message, focuses the offending control
        /// and returns false, so only one problem is reported per attempt.
        /// </summary>
        private bool ValidaDados()
        {
            bool functionReturnValue = false;
            // Carrier list is a DropDownList starting at index -1, so empty Text means nothing was
            // picked.
            if (cboOperadoras.Text.Length == 0)
            {
                Interaction.MsgBox("Escolha a operadora de recarga.", MsgBoxStyle.Information);
                cboOperadoras.Focus();
            }
            else if (txtCdCompra.Text.Length == 0)
            {
                Interaction.MsgBox("Código da compra inválido!", MsgBoxStyle.Information);
                txtCdCompra.Focus();
            }
            else if (cboTipoRecarga.SelectedIndex == -1)
            {
                Interaction.MsgBox("Escolha o modelo da recarga!", MsgBoxStyle.Information);
                cboTipoRecarga.Focus();
            }

            else
            {

                // Fixed-price mode: needs a loaded list, a selected item and a non-empty product
                // code as its value.
                if (cboValores.Visible == true)
                {
                    if (cboValores.Items.Count == 0)
                    {
                        Interaction.MsgBox("Valor inválido!", MsgBoxStyle.Information);
                        cboValores.Focus();
                        return functionReturnValue;
                    }
                    if (cboValores.SelectedIndex == -1)
                    {
                        Interaction.MsgBox("Valor inválido!", MsgBoxStyle.Information);
                        cboValores.Focus();
                        return functionReturnValue;
                    }
                    // SelectedValue here is the product code bound through "getCodProduto" in
                    // CarregaProdutos.
                    if (Operators.CompareString(cboValores.SelectedValue.ToString(), "", false) == 0)
                    {
                        Interaction.MsgBox("Valor inválido!", MsgBoxStyle.Information);
                        cboValores.Focus();
                        return functionReturnValue;
                    }

                }
                else
                {
                    // Free-value mode: text must be numeric and non-zero; for example "0,00"
                    // passes IsNumeric but fails the zero test.
                    if (!Information.IsNumeric(txtValor.Text))
                    {
                        Interaction.MsgBox("Valor inválido!", MsgBoxStyle.Information);
                        txtValor.Focus();
                        return functionReturnValue;
                    }
                    if (Conversions.ToDouble(txtValor.Text) == 0)
                    {
                        Interaction.MsgBox("Valor inválido!", MsgBoxStyle.Information);
                        txtValor.Focus();
                        return functionReturnValue;
                    }
                }



                //************** TELEFONE
                if (cboTipoRecarga.SelectedIndex == 0)
                {

                    if (txtDDD.Text.Length == 0)
                    {
                        Interaction.MsgBox("DDD inválido!", MsgBoxStyle.Information);
                        txtDDD.Focus();
                        return functionReturnValue;
                    }
                    if (txtNumeroCel.Text.Length == 0)
                    {
                        Interaction.MsgBox("Telefone inválido!", MsgBoxStyle.Information);
                        txtNumeroCel.Focus();
                        return functionReturnValue;
                    }

                    // The confirmation pair must match the main pair; the compare is on DDD and
                    // number joined together, ordinal and case-sensitive.
                    if (Operators.CompareString(txtDDD.Text + txtNumeroCel.Text, txtDDDConf.Text + txtNumeroCelConf.Text, false) != 0)
                    {
                        Interaction.MsgBox("Telefone não confere!", MsgBoxStyle.Information);
                        txtDDD.Focus();
                        return functionReturnValue;
                    }
                }

                ///************* MOEDA


                if(cboMoedas.Visible == true)
                {
                    if (cboMoedas.Text.Length == 0)
                    {
                        Interaction.MsgBox("Selecione a moeda de pagamento.", MsgBoxStyle.Information);
                        cboMoedas.Focus();
                        return functionReturnValue;
                    }
                }






                functionReturnValue = true;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Highlights a focused input and selects its text; late binding lets one helper serve both
        /// the TextBox and ComboBox senders wired to it, each of which has BackColor and SelectAll.
        /// </summary>
        private void MarcaCampo( object obj)
        {
            NewLateBinding.LateSet(obj, null, "BackColor", new object[] { Color.Azure }, null, null);
            NewLateBinding.LateCall(obj, null, "SelectAll", new object[] { }, null, null, null, true);
        }

        /// <summary>
        /// Counterpart of MarcaCampo used on Leave, restoring a white background.
        /// </summary>
        private void PerdeFoco( object obj)
        {
            NewLateBinding.LateSet(obj, null, "BackColor", new object[] { Color.White }, null, null);
        }

        /// <summary>
        /// Binds the carrier array held in Variaveis to the carrier combo and leaves nothing
        /// selected, so the user must pick one; the menu reload calls it again after refreshing
        /// that array.
        /// </summary>
        private bool CarregaOperadoras()
        {
            bool functionReturnValue = false;
            int intErro;
            string strMsg = "";
            intErro = 0;
            functionReturnValue = false;
            cboOperadoras.DropDownStyle = ComboBoxStyle.DropDownList;
            cboOperadoras.DataSource = Variaveis.stdRetOperadoras;
            // Member names of the carrier struct used for display text and for SelectedValue,
            // which later goes to product lookups and the result record.
            cboOperadoras.DisplayMember = "getName";
            cboOperadoras.ValueMember = "getId";
            cboOperadoras.SelectedIndex = -1;

            functionReturnValue = true;
            return functionReturnValue;
        }

        #region Form Events

        /// <summary>
        /// Needs KeyPreview, set on the form, so these keys reach the form before the focused
        /// control.
        /// </summary>
        private void FrmRecarga_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is turned into Tab, moving focus to the next control in tab order instead of
            // activating anything.
            if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Return)
            {
                System.Windows.Forms.SendKeys.Send("{TAB}");
                e.Handled = true;
                return;
            }
            // Escape asks for confirmation and then runs the same cancel path as the Cancelar
            // button.
            if (e.KeyCode == Keys.Escape)
                if (Interaction.MsgBox("Deseja sair da tela de recarga?", MsgBoxStyle.Question | MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
                    bntFechar_Click((object)sender, e);
        }
        private void FrmRecarga_KeyPress(object sender, KeyPressEventArgs e)
        {

        }
        private void FrmRecarga_KeyUp(object sender, KeyEventArgs e)
        {

        }
        private void FrmRecarga_Leave(object sender, EventArgs e)
        {
        }

        #endregion Form Events
        /// <summary>
        /// Order matters: carrier and currency lists are bound first, then the cupom number and
        /// phone are filled, then the type flags are reset so no carrier is assumed to support
        /// either type.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

            CarregaOperadoras();
            CarregaMoedas();

            string s = Funcoes.getVersaoDll();

            txtCdCompra.Text = Variaveis._strCdNrCupom;
            _bEnabledTelefone = true;
            // A pre-supplied phone is split as two DDD digits plus the rest; for example
            // "11987654321" gives DDD "11" and number "987654321". It expects at least two
            // characters after trimming is checked.
            if (Operators.CompareString(Variaveis._strNrTelefone.Trim(), "", false) != 0)
            {
                txtDDD.Text = Variaveis._strNrTelefone.Substring(0, 2).ToString();
                txtDDDConf.Text = txtDDD.Text;
                txtNumeroCel.Text = Variaveis._strNrTelefone.Substring(2, Variaveis._strNrTelefone.Length-2).ToString();
                txtNumeroCelConf.Text = txtNumeroCel.Text;
                // With a pre-supplied phone, all four phone boxes are locked and the type is
                // forced to ON LINE.
                _bEnabledTelefone = false;
                txtDDD.Enabled = _bEnabledTelefone;
                txtNumeroCel.Enabled = _bEnabledTelefone;
                txtDDDConf.Enabled = _bEnabledTelefone;
                txtNumeroCelConf.Enabled = _bEnabledTelefone;
                this.cboTipoRecarga.SelectedIndex = 0;
            }
            else
            {
                // Without a phone, only the DDD pair gets the default, leaving the number for the
                // user.
                txtDDD.Text = Variaveis._strDDDPadrao;
                txtDDDConf.Text = Variaveis._strDDDPadrao;
            }
            Text = "Recarga de Celular " + s; 
            lblCaminho.Text = Variaveis._strDirAppXML;
            LblInformacao.Text = "Recarga de Celular";
            Variaveis.booOperadoraPossuiRecargaPIN = false;
            Variaveis.booOperadoraPossuiRecargaON = false;
            // The red environment banner is shown only when Variaveis reports the homologation
            // environment.
            lblAmbienteHomologacao.Visible = Variaveis._booHomologacao;
        }
        /// <summary>
        /// Builds the currency list from Variaveis._Moedas, using each position as its id; with no
        /// currencies the combo and its label are hidden, which also makes ValidaDados and the
        /// confirm handler skip currency. The return value is true only on that empty path.
        /// </summary>
        private bool CarregaMoedas()
        {
            bool functionReturnValue = false;
            if (Variaveis._Moedas.Length == 0)
            {
                functionReturnValue = true;
                this.cboMoedas.Visible = false;
                this.lblFormaPgto.Visible = false;

                return functionReturnValue;

            }

            int i = 0;
            clsInterfaceRV.stdMoedas[] ret = new clsInterfaceRV.stdMoedas[Variaveis._Moedas.Length ];
            // For example {"A","B"} gives items with ids 0 and 1; the first currency is then
            // preselected.
            for (i = 0; i <= Variaveis._Moedas.Length-1; i++)
            {
                ret[i].intID = i;
                ret[i].strDsMoeda = Variaveis._Moedas[i];
            }
            
            cboMoedas.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMoedas.DataSource = ret;
            cboMoedas.DisplayMember = "getMoeda";
            cboMoedas.ValueMember = "getId";
            cboMoedas.SelectedIndex = 0;
          
            return functionReturnValue;
        }

        /// <summary>
        /// Resolves the chosen carrier and fixed value into a product; on success it shows the
        /// product name and sets the code and model sent by the confirm handler, on failure it
        /// hides the name and resets the code to "0" and the model to empty.
        /// </summary>
        private void CarregaDadosProdutoRecarga()
        {
            if (Operators.CompareString(this.cboOperadoras.SelectedValue.ToString(), "", false) == 0)

                return;

            if (Operators.CompareString(this.cboValores.SelectedValue.ToString(), "", false) == 0)

                return;


            // One-element array passed by ref; only element 0 is read after the call.
            clsInterfaceRV.stdProdutos[] objDetalheProduto = new clsInterfaceRV.stdProdutos[1];

            var returnValue = Variaveis.IRecargaRV.CapturaDadosProdutoRecarga(this.cboOperadoras.SelectedValue.ToString(), this.cboValores.SelectedValue.ToString(), ref objDetalheProduto);
            if(returnValue)
            {
                this.lblDsProduto.Visible = true;
                this.lblNmProduto.Text = objDetalheProduto[0].strnomeProduto;
                this.lblNmProduto.Visible = true;
                this.strCdProduto = objDetalheProduto[0].strCdProduto;
                this.strModeloRecarga = objDetalheProduto[0].strModeloRecarga;
            }
            else
            {
                this.lblDsProduto.Visible = false;
                this.lblNmProduto.Visible = false;
                this.lblNmProduto.Text = "";
                this.txtObservacoes.Text = "";
                this.strCdProduto = "0";
                this.strModeloRecarga = "";
            }

        }

        /// <summary>
        /// Reloads the value choices for the selected carrier, first clearing the list and
        /// resetting product code, value and model so nothing from the previous carrier can be
        /// sent.
        /// </summary>
        private void CarregaProdutos()
        {
            // DataSource must be cleared before Items.Clear, since a bound ComboBox does not allow
            // direct changes to its Items.
            this.cboValores.DataSource = null;
            this.cboValores.Items.Clear();
            this.strCdProduto = "0";
            this.strValor = "0";
            this.txtObservacoes.Text = "";
            this.strModeloRecarga = "";


            clsInterfaceRV.stdProdutos[] objRetorno;
            objRetorno = new clsInterfaceRV.stdProdutos[1];

            if (Operators.CompareString(this.cboOperadoras.SelectedValue.ToString().Trim(), "", false) == 0)

                return;
            if (Variaveis.IRecargaRV.CapturaProdutosOperadora(this.cboOperadoras.SelectedValue.ToString(), ref objRetorno))
            {
                // Exactly one product with a variable price switches to free entry: the product is
                // resolved right away and the allowed range from the product data is shown.
                if (objRetorno[0].intQtdeProdutos == 1 & objRetorno[0].intPrecoVariavelProduto == 1)
                {
                    this.lblDsValor.Text = "Digite o valor da recarga";
                    // For example minimum 10 and maximum 50 print as "10.00" and "50.00" in the
                    // current culture's number format.
                    this.lblObsValor.Text = "Valores permitidos entre R$ " + objRetorno[0].dblVlMinimoProduto.ToString("0.00") + " e R$ " +
                        objRetorno[0].dblVlMaximoProduto.ToString("0.00") +
                        " variando de R$ " + objRetorno[0].dblVlIncrementoProduto.ToString("0.00") + " em R$ " + objRetorno[0].dblVlIncrementoProduto.ToString("0.00");
                    this.lblObsValor.Visible = true;
                    this.txtValor.Visible = true;
                    this.cboValores.Visible = false;
                    this.lblNmProduto.Text = objRetorno[0].getNomeProduto;
                    this.lblNmProduto.Visible = true;
                    this.lblDsProduto.Visible = true;
                    this.strCdProduto = objRetorno[0].strCdProduto;
                    this.strModeloRecarga = objRetorno[0].strModeloRecarga;
                }
                else
                {
                    
                    // Otherwise every returned product becomes a list entry showing its price and
                    // carrying its product code; the product is resolved only when the user
                    // commits a value.
                    this.cboValores.DataSource = objRetorno;
                    this.cboValores.ValueMember = "getCodProduto";
                    this.cboValores.DisplayMember = "getPreco";
                    this.cboValores.DropDownStyle = ComboBoxStyle.DropDownList;
                   
                    this.lblDsValor.Text = "Selecione o valor da recarga";
                    this.txtValor.Visible = false;
                    this.cboValores.Visible = true;
                    this.lblNmProduto.Text = "";
                    this.lblNmProduto.Visible = false;
                    this.lblDsProduto.Visible = false;
                    this.txtObservacoes.Text = "";
                    this.cboValores.SelectedValue = "";
                    this.lblObsValor.Text = "";
                    this.lblObsValor.Visible = false;
                }
         

            }
            else
            {
                Interaction.MsgBox("Não foi possível capturar valores desta operadora.", MsgBoxStyle.Information);
            }

        }

        #region Campos de Entrada

        private void cboOperadoras_BackColorChanged(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }

        private void cboOperadoras_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }

        /// <summary>
        /// Fires only on user picks. With editable phones the type is cleared so the user chooses
        /// it again; with a pre-supplied phone it is forced to ON LINE. Setting SelectedIndex in
        /// code does not raise SelectionChangeCommitted, so the type availability check is not run
        /// here.
        /// </summary>
        private void cboOperadoras_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (_bEnabledTelefone)
                this.cboTipoRecarga.SelectedIndex = -1;
            else
                this.cboTipoRecarga.SelectedIndex = 0;

            this.CarregaProdutos();
        }

        /// <summary>
        /// Cancel path shared with Escape; reports failure to the caller through booRecargaOK and a
        /// fixed message.
        /// </summary>
        private void bntFechar_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
            Variaveis.booRecargaOK = false;
            Variaveis.stdRetSolicitacaoRecarga.strMsgRetorno = "Operação cancelada pelo Usuário";
        }

        private void txtDDD_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }

        /// <summary>
        /// Allows digits and control keys such as Backspace; any other character is swallowed by
        /// marking the key handled. The other phone boxes use the same rule.
        /// </summary>
        private void txtDDD_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                e.Handled = false;
            else if ((char.IsDigit(e.KeyChar)) == false)
                e.Handled = true;
            else
                e.Handled = false;
        }

        private void txtNumeroCel_Enter(object sender, EventArgs e)
        {

        }

        private void txtNumeroCel_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }

        private void txtNumeroCel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                e.Handled = false;
            else if ((char.IsDigit(e.KeyChar)) == false)
                e.Handled = true;
            else
                e.Handled = false;
        }

        private void txtDDDConf_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }

        private void txtDDDConf_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                e.Handled = false;
            else if ((char.IsDigit(e.KeyChar)) == false)
                e.Handled = true;
            else
                e.Handled = false;
        }

        private void txtNumeroCelConf_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }

        private void txtNumeroCelConf_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                e.Handled = false;
            else if ((char.IsDigit(e.KeyChar)) == false)
                e.Handled = true;
            else
                e.Handled = false;
        }

        private void txtValor_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }

        /// <summary>
        /// Like the phone filter but also accepts the comma, the decimal separator used in the
        /// value texts; a dot is rejected.
        /// </summary>
        private void txtValor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
                e.Handled = false;
            else if (!char.IsDigit(e.KeyChar) && Operators.CompareString(Conversions.ToString(e.KeyChar), ",", false) != 0)
                e.Handled = true;
            else
                e.Handled = false;
        }

        private void cboValores_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }
        private void cboValores_Leave(object sender, EventArgs e)
        {
            PerdeFoco( sender);
        }
        /// <summary>
        /// Only a user-committed pick resolves the product, so the programmatic selection reset in
        /// CarregaProdutos does not trigger a lookup.
        /// </summary>
        private void cboValores_SelectionChangeCommitted(object sender, EventArgs e)
        {
            CarregaDadosProdutoRecarga();

        }

        /// <summary>
        /// Reformats a numeric entry with thousands grouping and two decimals in the current
        /// culture; for example with a comma-decimal culture "1234,5" becomes "1.234,50".
        /// Non-numeric text is left for ValidaDados to reject.
        /// </summary>
        private void txtValor_Leave(object sender, EventArgs e)
        {
            if (!Information.IsNumeric(txtValor.Text))
            {
                return;
            }
            txtValor.Text = Strings.Format(Convert.ToDouble(txtValor.Text), "#,##0.00");
        }

        #endregion

        private void cboOperadoras_Leave(object sender, EventArgs e)
        {
            PerdeFoco( sender);
        }
        private void txtCdCompra_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);


        }
        private void txtCdCompra_Leave(object sender, EventArgs e)
        {
            PerdeFoco( sender);

        }

        private void txtDDD_Leave(object sender, EventArgs e)
        {
            PerdeFoco( sender);
        }

        private void txtDDDConf_Leave(object sender, EventArgs e)
        {
            PerdeFoco(txtDDDConf);
        }
        private void txtNumeroCel_Leave(object sender, EventArgs e)
        {
            PerdeFoco(txtNumeroCel);
        }
        private void txtNumeroCelConf_Leave(object sender, EventArgs e)
        {
            PerdeFoco( sender);
        }
        private void txtObservacoes_GotFocus(object sender, EventArgs e)
        {
            MarcaCampo( sender);
        }
        private void txtObservacoes_Leave(object sender, EventArgs e)
        {
            PerdeFoco( sender);
        }
        #region Menu
        /// <summary>
        /// Reloads the carrier list through the request interface into the global array, replacing
        /// it with a one-element array first because the call fills it by ref, then rebinds the
        /// combo; the failure text comes back through strRetorno.
        /// </summary>
        private void CargaDeOperadorasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strRetorno = "";
            Variaveis.stdRetOperadoras = new clsInterfaceRV.stdOperadoras[1];
            if (Variaveis.IRecargaRV.IniciaCargaOperadoras(ref Variaveis.stdRetOperadoras, ref strRetorno, 0))
            {
                if (CarregaOperadoras())
                    Interaction.MsgBox("Carga OK", MsgBoxStyle.Information);
            }
            else
            {
                Interaction.MsgBox("Carga não efetuda." + "\r\n" + "Retorno :" + strRetorno, MsgBoxStyle.Critical);
            }
        }
        #endregion
        private void cboTipoRecarga_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cboTipoRecarga_SelectedValueChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Applies the user's top-up type choice: PIN (index 1) needs the carrier's PIN flag and
        /// locks the phone boxes, ON LINE needs the ON LINE flag and unlocks them only if the phone
        /// was not pre-supplied. When the flag is false, the choice is cleared and focus returns to
        /// the combo.
        /// </summary>
        private void cboTipoRecarga_SelectionChangeCommitted(object sender, EventArgs e)
        {

            if (cboTipoRecarga.SelectedIndex == 1)
            {
                if (!Variaveis.booOperadoraPossuiRecargaPIN)
                {
                    // Resetting to -1 makes ValidaDados stop the confirm until a supported type is
                    // chosen.
                    cboTipoRecarga.SelectedIndex = -1;
                    Interaction.MsgBox("Esta operadora não possui recarga do tipo PIN!",MsgBoxStyle.Information );
                    cboTipoRecarga.Focus();
                    return;
                }
                this.txtDDD.Enabled = false;
                this.txtNumeroCel.Enabled = false;
                this.txtDDDConf.Enabled = false;
                this.txtNumeroCelConf.Enabled = false;



            }
            else
            {
                if (!Variaveis.booOperadoraPossuiRecargaON)
                {
                    cboTipoRecarga.SelectedIndex = -1;
                    Interaction.MsgBox("Esta operadora não possui recarga ON LINE!", MsgBoxStyle.Information);
                    cboTipoRecarga.Focus();
                    return;
                }

                // Follows _bEnabledTelefone rather than true, so a phone supplied at Load stays
                // locked after switching back from PIN.
                this.txtDDD.Enabled = _bEnabledTelefone;
                this.txtNumeroCel.Enabled = _bEnabledTelefone;
                this.txtDDDConf.Enabled = _bEnabledTelefone;
                this.txtNumeroCelConf.Enabled = _bEnabledTelefone;
            }
          

        }

        private void cboOperadoras_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Attached to the number box's TextChanged but empty, so only the KeyPress filter and
        /// MaxLength of 9 act on typing.
        /// </summary>
        private void txtNumeroCel_TextChanged(object sender, EventArgs e)
        {

        }




        private void ManutençãoDePendêncToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
    }

}
