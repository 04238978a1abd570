/*
 * Displays a change amount on a screen derived from frmModelo. The constructor writes the value
 * with two decimals into the large label, Load focuses the inherited confirm button, and
 * confirming only closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;

namespace PDVNFCe.Forms
{
	/// <summary>
	/// Summary description for Troco.
	/// </summary>
	public class frmTroco : frmModelo
	{

        private System.Windows.Forms.Label lblVlrTroco;
        private System.ComponentModel.IContainer components = null;

		public frmTroco(double dblVlrTroco)
		{
			InitializeComponent();
			// Formatar("N2") gives two decimals and replaces the label's default 0,00 text.
			lblVlrTroco.Text = dblVlrTroco.Formatar("N2");
		}

		private void frmTroco_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			btnConfirma.Focus();
		}

		/// <summary>
		/// Confirming only closes the form.
		/// </summary>
		public override void Confirma()
		{
			this.Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTroco));
            this.lblVlrTroco = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout(); ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit(); this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblVlrTroco);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTroco, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // lblVlrTroco
            // 
            this.lblVlrTroco.BackColor = System.Drawing.Color.White;
            this.lblVlrTroco.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrTroco.ForeColor = System.Drawing.Color.Maroon;
            this.lblVlrTroco.Location = new System.Drawing.Point(287, 197);
            this.lblVlrTroco.Name = "lblVlrTroco";
            this.lblVlrTroco.Size = new System.Drawing.Size(302, 56);
            this.lblVlrTroco.TabIndex = 15;
            this.lblVlrTroco.Text = "0,00";
            this.lblVlrTroco.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmTroco
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmTroco";
            this.Load += new System.EventHandler(this.frmTroco_Load);
            this.pnlPrincipal.ResumeLayout(false); ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit(); this.ResumeLayout(false);
        }
        #endregion 
    }
}
