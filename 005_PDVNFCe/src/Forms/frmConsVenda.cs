/*
 * Lays out a sales query screen on the shared frmModelo panel, with six borderless text boxes
 * prefilled with zero placeholders, a date box masked "##/##/####" that validates as DateTime, and
 * the confirm button on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public class frmConsVenda: frmModelo
    {
        private TextBox txtSenha;
        private TextBox txtCodOperador;
        private TextBox txtVlrLiq;
        private TextBox txtCodCupomFim;
        private TextBox txtCodCupomIni;
        private TextBox txtCodCaixa;
        private MaskedTextBox mskDataMov;
        private System.ComponentModel.IContainer components = null;

        public frmConsVenda()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConsVenda));
            this.txtCodCaixa = new TextBox();
            this.txtCodCupomIni = new TextBox();
            this.txtCodCupomFim = new TextBox();
            this.txtVlrLiq = new TextBox();
            this.txtCodOperador = new TextBox();
            this.txtSenha = new TextBox();
            this.mskDataMov = new MaskedTextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.mskDataMov);
            this.pnlPrincipal.Controls.Add(this.txtSenha);
            this.pnlPrincipal.Controls.Add(this.txtCodOperador);
            this.pnlPrincipal.Controls.Add(this.txtVlrLiq);
            this.pnlPrincipal.Controls.Add(this.txtCodCupomFim);
            this.pnlPrincipal.Controls.Add(this.txtCodCupomIni);
            this.pnlPrincipal.Controls.Add(this.txtCodCaixa);
            this.pnlPrincipal.Location = new Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCodCaixa, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCodCupomIni, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCodCupomFim, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtVlrLiq, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCodOperador, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtSenha, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.mskDataMov, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = Color.Transparent;
            this.picPrincipal.Image = ((Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // txtCodCaixa
            // 
            this.txtCodCaixa.BorderStyle = BorderStyle.None;
            this.txtCodCaixa.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtCodCaixa.Location = new Point(290, 200);
            this.txtCodCaixa.Name = "txtCodCaixa";
            this.txtCodCaixa.Size = new Size(114, 15);
            this.txtCodCaixa.TabIndex = 13;
            this.txtCodCaixa.Text = "000";
            this.txtCodCaixa.TextAlign = HorizontalAlignment.Right;
            // 
            // txtCodCupomIni
            // 
            this.txtCodCupomIni.BorderStyle = BorderStyle.None;
            this.txtCodCupomIni.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtCodCupomIni.Location = new Point(295, 250);
            this.txtCodCupomIni.Name = "txtCodCupomIni";
            this.txtCodCupomIni.Size = new Size(110, 15);
            this.txtCodCupomIni.TabIndex = 14;
            this.txtCodCupomIni.Text = "000000";
            this.txtCodCupomIni.TextAlign = HorizontalAlignment.Right;
            // 
            // txtCodCupomFim
            // 
            this.txtCodCupomFim.BorderStyle = BorderStyle.None;
            this.txtCodCupomFim.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtCodCupomFim.Location = new Point(295, 277);
            this.txtCodCupomFim.Name = "txtCodCupomFim";
            this.txtCodCupomFim.Size = new Size(110, 15);
            this.txtCodCupomFim.TabIndex = 15;
            this.txtCodCupomFim.Text = "000000";
            this.txtCodCupomFim.TextAlign = HorizontalAlignment.Right;
            // 
            // txtVlrLiq
            // 
            this.txtVlrLiq.BorderStyle = BorderStyle.None;
            this.txtVlrLiq.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtVlrLiq.Location = new Point(295, 303);
            this.txtVlrLiq.Name = "txtVlrLiq";
            this.txtVlrLiq.Size = new Size(110, 15);
            this.txtVlrLiq.TabIndex = 16;
            this.txtVlrLiq.Text = "0,00";
            this.txtVlrLiq.TextAlign = HorizontalAlignment.Right;
            // 
            // txtCodOperador
            // 
            this.txtCodOperador.BorderStyle = BorderStyle.None;
            this.txtCodOperador.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtCodOperador.Location = new Point(295, 330);
            this.txtCodOperador.Name = "txtCodOperador";
            this.txtCodOperador.Size = new Size(110, 15);
            this.txtCodOperador.TabIndex = 17;
            this.txtCodOperador.Text = "000000";
            this.txtCodOperador.TextAlign = HorizontalAlignment.Right;
            // 
            // txtSenha
            // 
            this.txtSenha.BorderStyle = BorderStyle.None;
            this.txtSenha.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtSenha.Location = new Point(295, 354);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.Size = new Size(110, 15);
            this.txtSenha.TabIndex = 18;
            this.txtSenha.TextAlign = HorizontalAlignment.Right;
            // 
            // mskDataMov
            // 
            this.mskDataMov.BorderStyle = BorderStyle.None;
            this.mskDataMov.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.mskDataMov.Location = new Point(294, 227);
            this.mskDataMov.Mask = "##/##/####";
            this.mskDataMov.Name = "mskDataMov";
            this.mskDataMov.Size = new Size(111, 13);
            this.mskDataMov.TabIndex = 19;
            this.mskDataMov.ValidatingType = typeof(DateTime);
            // 
            // frmConsVenda
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new Size(831, 631);
            this.Location = new Point(0, 0);
            this.Name = "frmConsVenda";
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
