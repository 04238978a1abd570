namespace PDVNFCe.Forms
{
    partial class frmSerial
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblSerial);
            this.pnlPrincipal.Controls.Add(this.txtSerial);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblSerial, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtSerial, 0);
            // 
            // lblSerial
            // 
            this.lblSerial.BackColor = System.Drawing.Color.White;
            this.lblSerial.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerial.ForeColor = System.Drawing.Color.Navy;
            this.lblSerial.Location = new System.Drawing.Point(60, 220);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(200, 18);
            this.lblSerial.TabIndex = 1;
            this.lblSerial.Text = "Número de série";
            // 
            // txtSerial
            // 
            this.txtSerial.BackColor = System.Drawing.Color.White;
            this.txtSerial.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerial.ForeColor = System.Drawing.Color.Navy;
            this.txtSerial.Location = new System.Drawing.Point(270, 220);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(400, 18);
            this.txtSerial.TabIndex = 2;
            this.txtSerial.MaxLength = 60;
            // 
            // frmSerial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmSerial";
            this.Text = "Número de série";
            this.Load += new System.EventHandler(this.frmSerial_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.TextBox txtSerial;
    }
}
