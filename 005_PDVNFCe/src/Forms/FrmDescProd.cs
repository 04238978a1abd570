/*
 * Collects a product discount percentage together with the seller who authorises it, and returns
 * the accepted value through PercDesconto. The caller passes a starting seller code and
 * percentage; on load a positive seller code is resolved by BuscaVendedor, which can instead
 * identify the seller by biometrics and fill the code and password itself. Leaving the seller box
 * with code 0 opens a seller search. Confirma runs Valida, which checks the seller and password,
 * then ValidaDesconto, where a percentage above the seller's perc_desc needs release through
 * frmLiberaDesc. Only then is PercDesconto set and the form disposed.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;

namespace PDVNFCe.Forms
{
    public class frmDescProd : frmModelo
    {
        /// <summary>
        /// Constructor values, read only in frmDescProd_Load to prefill the seller and percentage
        /// boxes.
        /// </summary>
        private long _lngCdVend;
        private double _dblPercDesc;
        private double _PercDesconto;
        private TextBox txtPercDesc;
        private Label lblNmVendedor;
        private TextBox txtCdVendedor;
        private TextBox txtSenha;
        /// <summary>
        /// Result for the caller: Limpar sets it to 0 and only a Confirma that passes Valida
        /// assigns the typed percentage, so closing any other way leaves 0 unless the caller
        /// assigned it.
        /// </summary>
        public double PercDesconto
        {
            get { return _PercDesconto; }
            set { _PercDesconto = value; }
        }
        private System.ComponentModel.IContainer components = null;

        public frmDescProd(long lngCdVend, double dblPercDesc)
        {
            InitializeComponent();
            Limpar();
            _lngCdVend = lngCdVend;
            _dblPercDesc = dblPercDesc;
        }

        private void frmDescProd_Load(object sender, EventArgs e)
        {
            if (_lngCdVend > 0)
            {
                txtCdVendedor.Text = _lngCdVend.Formatar("000000");
                BuscaVendedor();
            }
            txtPercDesc.Text = _dblPercDesc.Formatar("N2");

            // With biometric validation on, focus goes straight to the percentage; otherwise it
            // goes to the seller box.
            if(clsParametros.VALIDAR_USUARIO_POR_BIOMETRIA)
            {
                txtPercDesc.Focus();
            }
            else
            {
                txtCdVendedor.Focus();
            }            
        }

        private void Limpar()
        {
            txtCdVendedor.Text = string.Empty;
            lblNmVendedor.Text = string.Empty;
            txtSenha.Text = string.Empty;
            txtPercDesc.Text = "0,00";
            _PercDesconto = 0;
        }

        private void BuscaVendedor()
        {
            Funcionario clsFunc = new Funcionario(clsObjetos.CN);
            // If the name comes back blank, the check at the end of the method resets the box.
            txtCdVendedor.Text = txtCdVendedor.Text.ToLong().Formatar("000000");
            lblNmVendedor.Text = clsFunc.GetNomeFuncionario(txtCdVendedor.Text.ToLong());

            if (clsParametros.VALIDAR_USUARIO_POR_BIOMETRIA)
            {
                try
                {
                    // The biometric dialog picks the seller whatever code was typed. The code,
                    // name and decrypted stored password fill the boxes, which are disabled so
                    // Valida checks those values.
                    FrmBiometria FrmBiometria1 = new FrmBiometria();
                    FrmBiometria1.ShowDialog(this);

                    if (FrmBiometria1.Confirmou == true)
                    {
                        MovimentoCaixa MovCaixa = new MovimentoCaixa(clsObjetos.CN);
                        DataSet RsFunc = new DataSet();

                        if (!clsFunc.Get(ref RsFunc, FrmBiometria1.CdUsu.ToDouble(), "*"))
                        {
                            clsFuncoes.Advertencia("Vendedor não encontrado!");
                            txtCdVendedor.Text = "000000";
                            lblNmVendedor.Text = string.Empty;
                            txtCdVendedor.Focus();
                        }
                        else
                        {
                            txtCdVendedor.Text = RsFunc.Tables[0].Rows[0]["cd_fun"].ToString();
                            lblNmVendedor.Text = RsFunc.Tables[0].Rows[0]["nm_fun"].ToString();
                            txtSenha.Text = clsFuncoes.DeCrypt(RsFunc.Tables[0].Rows[0]["senha"].ToString());
                            txtCdVendedor.Enabled = false;
                            txtSenha.Enabled = false;

                            txtPercDesc.Focus();
                        }
                    }
                    else
                    {
                        // A cancelled biometric read resets the seller box, disposes the whole
                        // form and returns, leaving PercDesconto at the 0 from Limpar.
                        txtCdVendedor.Text = "000000";
                        lblNmVendedor.Text = string.Empty;
                        txtSenha.Enabled = true;
                        txtCdVendedor.Focus();
                        base.Dispose();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // The error is only reported; the blank-name check below still runs.
                    clsFuncoes.Advertencia("Falha no processo de identificação por biometria.", ex);
                }
            }
            
            if (lblNmVendedor.Text.Trim() == "")
            {
                txtCdVendedor.Text = "000000";
                lblNmVendedor.Text = string.Empty;
                txtCdVendedor.Focus();
            }
        }

        private void txtCdVendedor_Enter(object sender, EventArgs e)
        {
            txtCdVendedor.SelectAll();
        }

        private void txtCdVendedor_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCdVendedor_Leave(object sender, EventArgs e)
        {
            // The name is cleared first. A code of 0 opens the seller search with the form
            // disabled; an empty result resets the box and returns without a lookup, while a
            // chosen seller still goes through BuscaVendedor.
            lblNmVendedor.Text = string.Empty;
            if (txtCdVendedor.Text.ToLong() == 0)
            {
                this.Enabled = false;
                clsPesquisas oPesq = new clsPesquisas(this);
                oPesq.Funcionarios();
                this.Enabled = true;

                if (clsObjetos.lstRetorno.Count > 0)
                {
                    txtCdVendedor.Text = clsObjetos.lstRetorno[0].Retorno1;
                    lblNmVendedor.Text = clsObjetos.lstRetorno[0].Retorno2;
                }
                else
                {
                    txtCdVendedor.Text = "000000";
                    lblNmVendedor.Text = string.Empty;
                    txtCdVendedor.Focus();
                    return;
                }
            }
            BuscaVendedor();
        }

        private void txtSenha_Enter(object sender, EventArgs e)
        {
            txtSenha.SelectAll();
        }

        private void txtPercDesc_Enter(object sender, EventArgs e)
        {
            txtPercDesc.SelectAll();
        }

        private void txtPercDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
           clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
        }

        private void txtPercDesc_Leave(object sender, EventArgs e)
        {
            // Non-numeric text becomes 0,00, and every value is rewritten with the N2 pattern.
            if (!txtPercDesc.Text.IsNumeric()) txtPercDesc.Text = "0,00";
            txtPercDesc.Text = txtPercDesc.Text.ToDouble().Formatar("N2");
        }

        public override void Confirma()
        {
            // A failed Valida keeps the form open. The percentage is stored before disposal, so
            // the caller can still read PercDesconto.
            if (!Valida()) return;
            _PercDesconto = txtPercDesc.Text.ToDouble();
            base.Dispose();
        }

        private bool Valida()
        {
            StringBuilder sql = new StringBuilder();
            DataSet rs = new DataSet();
            Usuario clsUsu = new Usuario(clsObjetos.CN);
            Funcionario clsFunc = new Funcionario(clsObjetos.CN);

            // A zero percentage needs no seller or password and is accepted at once.
            if (txtPercDesc.Text.ToDouble() == 0) return true;

            // Checks run in order, each moving focus to the box at fault: seller code given,
            // password typed, seller found, password equal to GetSenhaUsuario ignoring case, then
            // the seller's limit.
            if (txtCdVendedor.Text.ToLong()==0)
            {
                clsFuncoes.Advertencia("Vendedor não informado!");
                txtCdVendedor.Focus();
                return false;
            }

            if (txtSenha.Text.Trim() == "")
            {
                clsFuncoes.Advertencia("Senha não informada.");
                txtSenha.Focus();
                return false;
            }

            if (!clsFunc.Get(ref rs, txtCdVendedor.Text.ToDouble(), "*"))
            {
                clsFuncoes.Advertencia("Vendedor não encontrado!");
                txtCdVendedor.Focus();
                return false;
            }

            if (txtSenha.Text.ToUpper() != clsUsu.GetSenhaUsuario(txtCdVendedor.Text.ToDouble(), "").ToUpper())
            {
                clsFuncoes.Informacao("Senha não confere!");
                txtSenha.Focus();
                return false;
            }

            if (!ValidaDesconto())
            {
                txtPercDesc.Focus();
                return false;
            }

            return true;
        }

        private bool ValidaDesconto()
        {
            Funcionario clsFunc = new Funcionario(clsObjetos.CN);
            DataSet rs = new DataSet();
            double dblPercDesconto = 0;

            // If perc_desc cannot be read, the limit stays 0, so any positive percentage asks for
            // release.
            if (clsFunc.Get(ref rs, txtCdVendedor.Text.ToDouble(), "perc_desc"))
            {
                dblPercDesconto = rs.Tables[0].Rows[0]["perc_desc"].ToDouble();
            }
            
            // Only a percentage strictly above the limit needs release. With perc_desc 5, 5,00
            // passes, while 8,00 asks the operator: No fails validation, and Yes shows
            // frmLiberaDesc with 8, whose Confirmou decides.
            if (dblPercDesconto < txtPercDesc.Text.ToDouble())
            {
                if (clsFuncoes.Pergunta("Desconto acima do permitido. \nDeseja solicitar liberação ?", false) == DialogResult.No) return false;

                this.Enabled = false;
                frmLiberaDesc frmLD = new frmLiberaDesc(txtPercDesc.Text.ToDouble());
                frmLD.ShowDialog(this);
                this.Enabled = true;

                if (!frmLD.Confirmou)
                {
                    return false;
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the password box masks input with '*', the percentage box takes at most
        /// 5 characters, and Limpar overwrites the sample texts.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDescProd));
            this.lblNmVendedor = new System.Windows.Forms.Label();
            this.txtCdVendedor = new System.Windows.Forms.TextBox();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.txtPercDesc = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtPercDesc);
            this.pnlPrincipal.Controls.Add(this.lblNmVendedor);
            this.pnlPrincipal.Controls.Add(this.txtCdVendedor);
            this.pnlPrincipal.Controls.Add(this.txtSenha);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtSenha, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtPercDesc, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // lblNmVendedor
            // 
            this.lblNmVendedor.BackColor = System.Drawing.Color.White;
            this.lblNmVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblNmVendedor.ForeColor = System.Drawing.Color.Navy;
            this.lblNmVendedor.Location = new System.Drawing.Point(228, 227);
            this.lblNmVendedor.Name = "lblNmVendedor";
            this.lblNmVendedor.Size = new System.Drawing.Size(508, 15);
            this.lblNmVendedor.TabIndex = 16;
            this.lblNmVendedor.Text = "Nome do vendedor";
            // 
            // txtCdVendedor
            // 
            this.txtCdVendedor.BackColor = System.Drawing.Color.White;
            this.txtCdVendedor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCdVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtCdVendedor.ForeColor = System.Drawing.Color.Navy;
            this.txtCdVendedor.Location = new System.Drawing.Point(229, 200);
            this.txtCdVendedor.MaxLength = 9;
            this.txtCdVendedor.Name = "txtCdVendedor";
            this.txtCdVendedor.Size = new System.Drawing.Size(119, 15);
            this.txtCdVendedor.TabIndex = 15;
            this.txtCdVendedor.Text = "000000";
            this.txtCdVendedor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCdVendedor.Enter += new System.EventHandler(this.txtCdVendedor_Enter);
            this.txtCdVendedor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdVendedor_KeyPress);
            this.txtCdVendedor.Leave += new System.EventHandler(this.txtCdVendedor_Leave);
            // 
            // txtSenha
            // 
            this.txtSenha.BackColor = System.Drawing.Color.White;
            this.txtSenha.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSenha.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtSenha.ForeColor = System.Drawing.Color.Navy;
            this.txtSenha.Location = new System.Drawing.Point(231, 253);
            this.txtSenha.MaxLength = 40;
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(116, 15);
            this.txtSenha.TabIndex = 17;
            this.txtSenha.Text = "123456";
            this.txtSenha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSenha.Enter += new System.EventHandler(this.txtSenha_Enter);
            // 
            // txtPercDesc
            // 
            this.txtPercDesc.BackColor = System.Drawing.Color.White;
            this.txtPercDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPercDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtPercDesc.ForeColor = System.Drawing.Color.Navy;
            this.txtPercDesc.Location = new System.Drawing.Point(229, 280);
            this.txtPercDesc.MaxLength = 5;
            this.txtPercDesc.Name = "txtPercDesc";
            this.txtPercDesc.Size = new System.Drawing.Size(119, 15);
            this.txtPercDesc.TabIndex = 18;
            this.txtPercDesc.Text = "0,00";
            this.txtPercDesc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPercDesc.Enter += new System.EventHandler(this.txtPercDesc_Enter);
            this.txtPercDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPercDesc_KeyPress);
            this.txtPercDesc.Leave += new System.EventHandler(this.txtPercDesc_Leave);
            // 
            // frmDescProd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmDescProd";
            this.Load += new System.EventHandler(this.frmDescProd_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
