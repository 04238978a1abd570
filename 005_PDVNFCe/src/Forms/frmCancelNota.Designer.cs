namespace PDVNFCe.Forms
{
    partial class frmCancelNota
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
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblNota = new System.Windows.Forms.Label();
            this.lblNrNota = new System.Windows.Forms.Label();
            this.lblData = new System.Windows.Forms.Label();
            this.lblDtVenda = new System.Windows.Forms.Label();
            this.lblValor = new System.Windows.Forms.Label();
            this.lblVlrVenda = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblTitulo);
            this.pnlPrincipal.Controls.Add(this.lblNota);
            this.pnlPrincipal.Controls.Add(this.lblNrNota);
            this.pnlPrincipal.Controls.Add(this.lblData);
            this.pnlPrincipal.Controls.Add(this.lblDtVenda);
            this.pnlPrincipal.Controls.Add(this.lblValor);
            this.pnlPrincipal.Controls.Add(this.lblVlrVenda);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblTitulo, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNota, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNrNota, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblData, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDtVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblValor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrVenda, 0);
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.White;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = System.Drawing.Color.Navy;
            this.lblTitulo.Location = new System.Drawing.Point(60, 150);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(680, 20);
            this.lblTitulo.TabIndex = 1;
            this.lblTitulo.Text = "Cancelamento da última nota emitida neste caixa (F2)";
            // 
            // lblNota
            // 
            this.lblNota.BackColor = System.Drawing.Color.White;
            this.lblNota.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNota.ForeColor = System.Drawing.Color.Navy;
            this.lblNota.Location = new System.Drawing.Point(60, 200);
            this.lblNota.Name = "lblNota";
            this.lblNota.Size = new System.Drawing.Size(200, 18);
            this.lblNota.TabIndex = 2;
            this.lblNota.Text = "Nota / Série";
            // 
            // lblNrNota
            // 
            this.lblNrNota.BackColor = System.Drawing.Color.White;
            this.lblNrNota.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNrNota.ForeColor = System.Drawing.Color.Navy;
            this.lblNrNota.Location = new System.Drawing.Point(270, 200);
            this.lblNrNota.Name = "lblNrNota";
            this.lblNrNota.Size = new System.Drawing.Size(400, 18);
            this.lblNrNota.TabIndex = 3;
            this.lblNrNota.Text = "";
            // 
            // lblData
            // 
            this.lblData.BackColor = System.Drawing.Color.White;
            this.lblData.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblData.ForeColor = System.Drawing.Color.Navy;
            this.lblData.Location = new System.Drawing.Point(60, 240);
            this.lblData.Name = "lblData";
            this.lblData.Size = new System.Drawing.Size(200, 18);
            this.lblData.TabIndex = 4;
            this.lblData.Text = "Data";
            // 
            // lblDtVenda
            // 
            this.lblDtVenda.BackColor = System.Drawing.Color.White;
            this.lblDtVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDtVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblDtVenda.Location = new System.Drawing.Point(270, 240);
            this.lblDtVenda.Name = "lblDtVenda";
            this.lblDtVenda.Size = new System.Drawing.Size(200, 18);
            this.lblDtVenda.TabIndex = 5;
            this.lblDtVenda.Text = "";
            // 
            // lblValor
            // 
            this.lblValor.BackColor = System.Drawing.Color.White;
            this.lblValor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValor.ForeColor = System.Drawing.Color.Navy;
            this.lblValor.Location = new System.Drawing.Point(60, 280);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new System.Drawing.Size(200, 18);
            this.lblValor.TabIndex = 6;
            this.lblValor.Text = "Valor";
            // 
            // lblVlrVenda
            // 
            this.lblVlrVenda.BackColor = System.Drawing.Color.White;
            this.lblVlrVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrVenda.Location = new System.Drawing.Point(270, 280);
            this.lblVlrVenda.Name = "lblVlrVenda";
            this.lblVlrVenda.Size = new System.Drawing.Size(200, 18);
            this.lblVlrVenda.TabIndex = 7;
            this.lblVlrVenda.Text = "";
            // 
            // frmCancelNota
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmCancelNota";
            this.Text = "Cancelamento de nota";
            this.Load += new System.EventHandler(this.frmCancelNota_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblNota;
        private System.Windows.Forms.Label lblNrNota;
        private System.Windows.Forms.Label lblData;
        private System.Windows.Forms.Label lblDtVenda;
        private System.Windows.Forms.Label lblValor;
        private System.Windows.Forms.Label lblVlrVenda;
    }
}
