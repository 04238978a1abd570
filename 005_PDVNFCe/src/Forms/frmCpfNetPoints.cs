/*
 * Collects a customer CPF/CNPJ or loyalty card number for a sale, either typed into one text box
 * or read from a Sitef pinpad, and exposes the digits-only result through CartaoFidelidade. On
 * load the box is cleared, then pre-filled from the sale's cgc_cpf when that has 11 or 14
 * characters. Confirming branches on the configured loyalty integration: Dotz accepts a card
 * number or a CPF/CNPJ and copies it to clsObjetos.strCartaoDotz, while any other integration
 * requires ValidaCPFCGC to pass and writes the digits to the sale's nr_cartao_marka. Keyboard
 * shortcuts drive confirming, leaving, validation and pinpad capture, and _bVendaTEFEmAndamento
 * lets F12 offer to cancel a running pinpad read.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    public partial class frmCpfNetPoints : Form
    {
        /// <summary>
        /// Sale whose cgc_cpf seeds the text box and whose nr_cartao_marka receives the confirmed
        /// digits outside Dotz mode.
        /// </summary>
        private PDVNFCe.ClassesBD.PDV_VD _DadosVenda;
        /// <summary>
        /// Digits-only value chosen by the user; stays String.Empty unless a confirm path assigns
        /// it, so closing with F12 leaves it empty.
        /// </summary>
        public String CartaoFidelidade
        {
            get
            {
                return _strCartao;
            }
        }
        private String _strCartao = String.Empty;
        /// <summary>
        /// When not empty, this text replaces lblInformacoes in MostraDados, after the Propz label
        /// is set, so it wins over the program name.
        /// </summary>
        private string _capturaDadosDotz = "";
        /// <summary>
        /// True only while AtivaDigitacaoPinPad waits on LeDadosPinPad; F12 reads it to decide
        /// whether to ask about cancelling the pinpad read.
        /// </summary>
        private bool _bVendaTEFEmAndamento = false;

        public frmCpfNetPoints(ref PDVNFCe.ClassesBD.PDV_VD DadosVenda, string capturaDadosDotz = "")
        {
            InitializeComponent();

            btnConfirma.BackColor = Color.FromArgb(91, 46, 144);
            btnConfirma.Size = new Size(117, 45);
            btnConfirma.ForeColor = Color.FromArgb(255, 178, 0);
            _capturaDadosDotz = capturaDadosDotz;

            btnConfirma.Text = "&Confirma (F2)";
            _DadosVenda = DadosVenda;
        }
        #region Form

        /// <summary>
        /// Limpar must run before MostraDados, otherwise the value pre-filled from the sale would
        /// be wiped.
        /// </summary>
        private void frmCpfNetPoints_Load(object sender, EventArgs e)
        {
            Limpar();

            MostraDados();
        }

        private void Limpar()
        {
            txtCpfCgcNetPoints.Text = String.Empty;

            btnConfirma.Text = "&Confirma (F2)";

            txtCpfCgcNetPoints.Select();
            txtCpfCgcNetPoints.Focus();
        }
        #endregion Form

        #region Utilidades
        private void btnConfirma_Click(object sender, EventArgs e)
        {
            if (clsParametros.TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Dotz)
            {
                // An empty box closes the dialog without any check, so the sale proceeds with no
                // identification.
                if (string.IsNullOrEmpty(this.txtCpfCgcNetPoints.Text))
                {
                    this._strCartao = clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text);
                    this.Close();
                    return;
                }

                // The card check runs first, so digits that pass isValidCreditCardNumber are taken
                // as a Dotz card even if they would also be a valid CPF/CNPJ.
                if (clsFuncoes.isValidCreditCardNumber(clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text)))
                {
                    this._strCartao = clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text);
                    clsObjetos.strCartaoDotz = this._strCartao;
                    this.Close();
                }
                else
                {
                    if (clsFuncoes.ValidaCNPJCPF(clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text), false))
                    {
                        this._strCartao = clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text);
                        clsObjetos.strCartaoDotz = this._strCartao;
                        this.Close();
                    }
                    else
                    {
                        clsFuncoes.Critica("Informação nao é valida como CPF ou Cartao Dotz.");
                        this.txtCpfCgcNetPoints.Select();
                        this.txtCpfCgcNetPoints.Focus();
                    }
                }
            }
            else
            {
                // ValidaCPFCGC returns true for an empty box, so leaving it blank still reaches
                // the assignment and closes the dialog.
                if (this.ValidaCPFCGC())
                {
                    _DadosVenda.nr_cartao_marka = clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text);
                }
                else
                {
                    this.txtCpfCgcNetPoints.Focus();
                    return;
                }
                this._strCartao = clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text);

                Dispose();
                this.Close();
            }
        }

        /// <summary>
        /// Only a stored document of exactly 11 characters (CPF) or 14 (CNPJ) is masked into the
        /// box; any other length leaves the box empty, and focus goes to it either way.
        /// </summary>
        private void MostraDados()
        {
            if (String.IsNullOrEmpty(_DadosVenda.cgc_cpf))
            {
                txtCpfCgcNetPoints.Focus();
            }
            else
            {
                if (_DadosVenda.cgc_cpf.Length > 0)
                {
                    if ((_DadosVenda.cgc_cpf.Length == 11) || (_DadosVenda.cgc_cpf.Length == 14))
                    {
                        txtCpfCgcNetPoints.Text = clsFuncoes.MascaraCNPJCPF(_DadosVenda.cgc_cpf);
                        txtCpfCgcNetPoints.Focus();
                    }
                }
            }

            // With Propz enabled the labels name the loyalty program and show the CNPJ hint.
            if (clsParametros.PROPZ_HABILITADO)
            {
                this.lblInformacoes.Text = "Programa de fidelidade " + clsParametros.PROPZ_NOME_PROGRAMA;
                this.lblCpfCnpj.Text = "CPF/CNPJ:";
                this.lblCNPJ.Visible = true;
            }

            if (!String.IsNullOrEmpty(_capturaDadosDotz)) this.lblInformacoes.Text = _capturaDadosDotz;

        }

        /// <summary>
        /// Returns true for an empty box and, in Dotz mode, for any text. Otherwise the cleaned
        /// digits must number 11 or 14; the box is then masked and the masked text validated, and a
        /// failed check clears the box. Example: "12345678909" has 11 digits, passes the length
        /// test, is masked, then checked by ValidaCNPJCPF.
        /// </summary>
        private Boolean ValidaCPFCGC()
        {
            // Tipo de tamanho de CPF ou CNPJ
            if (String.IsNullOrEmpty(txtCpfCgcNetPoints.Text))
            {
                return true;
            }

            int iTam = (clsFuncoes.LimpaNumeros(this.txtCpfCgcNetPoints.Text).Length);

            if (clsParametros.TP_INTEGRACAO_FIDEL != enumTpIntegracaoFidel.Dotz)
            {
                if ((iTam != 11) && (iTam != 14))
                {
                    clsFuncoes.Advertencia("Número incorreto de Caracteres.");
                    txtCpfCgcNetPoints.Focus();
                    return false;
                }

                if ((iTam == 11) || (iTam == 14))
                {
                    txtCpfCgcNetPoints.MaxLength = 14;
                    txtCpfCgcNetPoints.Text = clsFuncoes.MascaraCNPJCPF(txtCpfCgcNetPoints.Text);
                }

                if (!clsFuncoes.ValidaCNPJCPF(txtCpfCgcNetPoints.Text, false))
                {
                    clsFuncoes.Advertencia("CPF ou CGC inválido.");
                    txtCpfCgcNetPoints.Text = String.Empty;
                    txtCpfCgcNetPoints.Focus();
                    return false;
                }
            }

            return true;
        }

        #endregion Utilidades

        #region Eventos

        /// <summary>
        /// F12 first runs the leave validation, then, if a pinpad read is running and the user
        /// agrees, sets iTEF.CancelarOperacao; the form is closed in every F12 case. F12 has no
        /// case in the switch below, so nothing else runs for it.
        /// </summary>
        private void frmCpfNetPoints_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                txtCpfCgcNetPoints_Leave(null, null);
                if (_bVendaTEFEmAndamento)
                {
                    if (clsFuncoes.Pergunta("Leitura de Pinpad em andamento.Deseja cancelar a operação?", false) == DialogResult.Yes)
                    {
                        clsObjetos.iTEF.CancelarOperacao = true;
                        _bVendaTEFEmAndamento = false;
                        Dispose();
                        this.Close();
                    }
                }
                Dispose();
                this.Close();
            }

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Escape clears the box and clicks confirm, so the empty-input rules of
                    // btnConfirma_Click apply and the dialog closes without a document.
                    if (clsFuncoes.Pergunta("Deseja sair sem informar o CPF?", false) == DialogResult.Yes)
                    {
                        txtCpfCgcNetPoints.Text = String.Empty;
                        txtCpfCgcNetPoints.Refresh();
                        btnConfirma.PerformClick();
                    }
                    break;
                // F2 matches the "&Confirma (F2)" button caption.
                case Keys.F2:
                    btnConfirma.PerformClick();
                    break;
                // F4 asks the pinpad for a CPF; F5 passes true to ask for a CNPJ.
                case Keys.F4:
                    AtivaDigitacaoPinPad();
                    break;
                case Keys.F5:
                    AtivaDigitacaoPinPad(true);
                    break;
                // Enter only validates and moves focus to the confirm button; confirming needs a
                // further F2, click or button press.
                case Keys.Enter:
                    if (!ValidaCPFCGC())
                    {
                        this.txtCpfCgcNetPoints.Focus();
                        break;
                    }

                    btnConfirma.Focus();
                    break;
                case Keys.F3:
                    break;
            }
        }

        /// <summary>
        /// Keystrokes pass through SoNumeros; masks added by MascaraCNPJCPF come through Text
        /// assignments instead, which is why LimpaNumeros runs before length checks.
        /// </summary>
        private void txtCpfNetPoints_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        /// <summary>
        /// The raw Text length is tested, so only unmasked 11- or 14-character input is validated
        /// on leave; masked text is longer and skipped.
        /// </summary>
        private void txtCpfCgcNetPoints_Leave(object sender, EventArgs e)
        {
            if ((txtCpfCgcNetPoints.Text.Length == 11) || (txtCpfCgcNetPoints.Text.Length == 14))
            {
                if (!ValidaCPFCGC()) return;
            }
        }

        /// <summary>
        /// Acts only for a dedicated TEF type (DedicadoPOS or Dedicado) with the Sitef manager;
        /// otherwise nothing happens. The form is disabled while LeDadosPinPad runs; on success the
        /// typed digits fill the box and confirm is clicked, on failure the box is cleared. An
        /// exception shows its message and re-enables the form.
        /// </summary>
        private void AtivaDigitacaoPinPad(bool ehCNPJ = false)
        {
            try
            {
                int tpTef = (int)PDVNFCe.Objetos.clsParametros.TP_TEF;
                if (tpTef == (int)enumTipoTEFPOS.DedicadoPOS || tpTef == (int)enumTipoTEFPOS.Dedicado)
                {
                    if (clsParametros.GERENCIADOR_TEF == (int)enumGerenciadorTEF.Sitef)
                    {
                        clsDadosPinPad r = new clsDadosPinPad();
                        if (ehCNPJ) r.etpDadosColeta= enumTpDadosColetaPINPAD.TpDadosCNPJ; else r.etpDadosColeta= enumTpDadosColetaPINPAD.TpDadosCPF;
                        r.sDadosDigitados = string.Empty;
                        this.Enabled = false;
                        _bVendaTEFEmAndamento = true;
                            if (clsObjetos.iTEF.LeDadosPinPad(ref r))
                            {
                                this.txtCpfCgcNetPoints.Text = r.sDadosDigitados;
                                this.Enabled = true;
                                _bVendaTEFEmAndamento = false;
                                btnConfirma.PerformClick();
                            }
                            else
                            {
                                this.txtCpfCgcNetPoints.Text = String.Empty;
                                _bVendaTEFEmAndamento = false;
                                this.Enabled = true;
                            }
                    }

                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao ativar a digitação no pinpad. \n Erro :" + ex.Message);
                this.Enabled = true;
            }
        }
        #endregion Eventos

        /// <summary>
        /// Keeps focus in the box whenever it is entered.
        /// </summary>
        private void txtCpfCgcNetPoints_Enter(object sender, EventArgs e)
        {
            txtCpfCgcNetPoints.Focus();
        }
    }
}
