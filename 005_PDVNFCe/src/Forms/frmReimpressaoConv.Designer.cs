namespace PDVNFCe.Forms
{
    partial class frmReimpressaoConv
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReimpressaoConv));
            this.mskDtVenda = new System.Windows.Forms.MaskedTextBox();
            this.lblVlrDinh = new System.Windows.Forms.Label();
            this.lblVlrCartao = new System.Windows.Forms.Label();
            this.lblVlrConvenio = new System.Windows.Forms.Label();
            this.lblVlrCheque = new System.Windows.Forms.Label();
            this.lblVlrDuplicata = new System.Windows.Forms.Label();
            this.lblVlrTicket = new System.Windows.Forms.Label();
            this.lblVlrDesconto = new System.Windows.Forms.Label();
            this.lblOutrosValore = new System.Windows.Forms.Label();
            this.lblVlrTotalRec = new System.Windows.Forms.Label();
            this.txtNrCupom = new System.Windows.Forms.TextBox();
            this.lblVlrVenda = new System.Windows.Forms.Label();
            this.lblNmConv = new System.Windows.Forms.Label();
            this.lblNmConveniado = new System.Windows.Forms.Label();
            this.txtNrCaixa = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtNrCaixa);
            this.pnlPrincipal.Controls.Add(this.lblNmConveniado);
            this.pnlPrincipal.Controls.Add(this.lblNmConv);
            this.pnlPrincipal.Controls.Add(this.lblVlrVenda);
            this.pnlPrincipal.Controls.Add(this.txtNrCupom);
            this.pnlPrincipal.Controls.Add(this.lblVlrTotalRec);
            this.pnlPrincipal.Controls.Add(this.lblOutrosValore);
            this.pnlPrincipal.Controls.Add(this.lblVlrDesconto);
            this.pnlPrincipal.Controls.Add(this.lblVlrTicket);
            this.pnlPrincipal.Controls.Add(this.lblVlrDuplicata);
            this.pnlPrincipal.Controls.Add(this.lblVlrCheque);
            this.pnlPrincipal.Controls.Add(this.lblVlrConvenio);
            this.pnlPrincipal.Controls.Add(this.lblVlrCartao);
            this.pnlPrincipal.Controls.Add(this.lblVlrDinh);
            this.pnlPrincipal.Controls.Add(this.mskDtVenda);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.mskDtVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrDinh, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrCartao, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrConvenio, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrCheque, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrDuplicata, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTicket, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrDesconto, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblOutrosValore, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTotalRec, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtNrCupom, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrVenda, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmConv, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmConveniado, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtNrCaixa, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // mskDtVenda
            // 
            this.mskDtVenda.BackColor = System.Drawing.Color.White;
            this.mskDtVenda.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mskDtVenda.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mskDtVenda.ForeColor = System.Drawing.Color.Navy;
            this.mskDtVenda.Location = new System.Drawing.Point(204, 198);
            this.mskDtVenda.Mask = "##/##/####";
            this.mskDtVenda.Name = "mskDtVenda";
            this.mskDtVenda.Size = new System.Drawing.Size(125, 14);
            this.mskDtVenda.TabIndex = 30;
            this.mskDtVenda.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblVlrDinh
            // 
            this.lblVlrDinh.BackColor = System.Drawing.Color.White;
            this.lblVlrDinh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrDinh.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrDinh.Location = new System.Drawing.Point(209, 354);
            this.lblVlrDinh.Name = "lblVlrDinh";
            this.lblVlrDinh.Size = new System.Drawing.Size(122, 15);
            this.lblVlrDinh.TabIndex = 35;
            this.lblVlrDinh.Text = "0,00";
            this.lblVlrDinh.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVlrCartao
            // 
            this.lblVlrCartao.BackColor = System.Drawing.Color.White;
            this.lblVlrCartao.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrCartao.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrCartao.Location = new System.Drawing.Point(209, 379);
            this.lblVlrCartao.Name = "lblVlrCartao";
            this.lblVlrCartao.Size = new System.Drawing.Size(122, 15);
            this.lblVlrCartao.TabIndex = 36;
            this.lblVlrCartao.Text = "0,00";
            this.lblVlrCartao.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVlrConvenio
            // 
            this.lblVlrConvenio.BackColor = System.Drawing.Color.White;
            this.lblVlrConvenio.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrConvenio.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrConvenio.Location = new System.Drawing.Point(209, 405);
            this.lblVlrConvenio.Name = "lblVlrConvenio";
            this.lblVlrConvenio.Size = new System.Drawing.Size(122, 15);
            this.lblVlrConvenio.TabIndex = 37;
            this.lblVlrConvenio.Text = "0,00";
            this.lblVlrConvenio.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVlrCheque
            // 
            this.lblVlrCheque.BackColor = System.Drawing.Color.White;
            this.lblVlrCheque.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrCheque.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrCheque.Location = new System.Drawing.Point(209, 430);
            this.lblVlrCheque.Name = "lblVlrCheque";
            this.lblVlrCheque.Size = new System.Drawing.Size(122, 15);
            this.lblVlrCheque.TabIndex = 38;
            this.lblVlrCheque.Text = "0,00";
            this.lblVlrCheque.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVlrDuplicata
            // 
            this.lblVlrDuplicata.BackColor = System.Drawing.Color.White;
            this.lblVlrDuplicata.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrDuplicata.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrDuplicata.Location = new System.Drawing.Point(641, 354);
            this.lblVlrDuplicata.Name = "lblVlrDuplicata";
            this.lblVlrDuplicata.Size = new System.Drawing.Size(122, 15);
            this.lblVlrDuplicata.TabIndex = 39;
            this.lblVlrDuplicata.Text = "0,00";
            this.lblVlrDuplicata.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVlrTicket
            // 
            this.lblVlrTicket.BackColor = System.Drawing.Color.White;
            this.lblVlrTicket.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrTicket.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrTicket.Location = new System.Drawing.Point(641, 379);
            this.lblVlrTicket.Name = "lblVlrTicket";
            this.lblVlrTicket.Size = new System.Drawing.Size(122, 15);
            this.lblVlrTicket.TabIndex = 40;
            this.lblVlrTicket.Text = "0,00";
            this.lblVlrTicket.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVlrDesconto
            // 
            this.lblVlrDesconto.BackColor = System.Drawing.Color.White;
            this.lblVlrDesconto.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrDesconto.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrDesconto.Location = new System.Drawing.Point(641, 405);
            this.lblVlrDesconto.Name = "lblVlrDesconto";
            this.lblVlrDesconto.Size = new System.Drawing.Size(122, 15);
            this.lblVlrDesconto.TabIndex = 41;
            this.lblVlrDesconto.Text = "0,00";
            this.lblVlrDesconto.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOutrosValore
            // 
            this.lblOutrosValore.BackColor = System.Drawing.Color.White;
            this.lblOutrosValore.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutrosValore.ForeColor = System.Drawing.Color.Navy;
            this.lblOutrosValore.Location = new System.Drawing.Point(641, 430);
            this.lblOutrosValore.Name = "lblOutrosValore";
            this.lblOutrosValore.Size = new System.Drawing.Size(122, 15);
            this.lblOutrosValore.TabIndex = 42;
            this.lblOutrosValore.Text = "0,00";
            this.lblOutrosValore.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVlrTotalRec
            // 
            this.lblVlrTotalRec.BackColor = System.Drawing.Color.White;
            this.lblVlrTotalRec.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrTotalRec.ForeColor = System.Drawing.Color.Red;
            this.lblVlrTotalRec.Location = new System.Drawing.Point(641, 455);
            this.lblVlrTotalRec.Name = "lblVlrTotalRec";
            this.lblVlrTotalRec.Size = new System.Drawing.Size(122, 15);
            this.lblVlrTotalRec.TabIndex = 43;
            this.lblVlrTotalRec.Text = "0,00";
            this.lblVlrTotalRec.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtNrCupom
            // 
            this.txtNrCupom.BackColor = System.Drawing.Color.White;
            this.txtNrCupom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNrCupom.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNrCupom.ForeColor = System.Drawing.Color.Navy;
            this.txtNrCupom.Location = new System.Drawing.Point(206, 223);
            this.txtNrCupom.MaxLength = 30;
            this.txtNrCupom.Name = "txtNrCupom";
            this.txtNrCupom.Size = new System.Drawing.Size(123, 15);
            this.txtNrCupom.TabIndex = 31;
            this.txtNrCupom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNrCupom.Enter += new System.EventHandler(this.txtNrCupom_Enter);
            // 
            // lblVlrVenda
            // 
            this.lblVlrVenda.BackColor = System.Drawing.Color.White;
            this.lblVlrVenda.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrVenda.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrVenda.Location = new System.Drawing.Point(208, 274);
            this.lblVlrVenda.Name = "lblVlrVenda";
            this.lblVlrVenda.Size = new System.Drawing.Size(122, 15);
            this.lblVlrVenda.TabIndex = 32;
            this.lblVlrVenda.Text = "0,00";
            this.lblVlrVenda.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNmConv
            // 
            this.lblNmConv.BackColor = System.Drawing.Color.White;
            this.lblNmConv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmConv.ForeColor = System.Drawing.Color.Navy;
            this.lblNmConv.Location = new System.Drawing.Point(203, 295);
            this.lblNmConv.Name = "lblNmConv";
            this.lblNmConv.Size = new System.Drawing.Size(561, 21);
            this.lblNmConv.TabIndex = 33;
            this.lblNmConv.Text = " ";
            // 
            // lblNmConveniado
            // 
            this.lblNmConveniado.BackColor = System.Drawing.Color.White;
            this.lblNmConveniado.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmConveniado.ForeColor = System.Drawing.Color.Navy;
            this.lblNmConveniado.Location = new System.Drawing.Point(203, 324);
            this.lblNmConveniado.Name = "lblNmConveniado";
            this.lblNmConveniado.Size = new System.Drawing.Size(562, 21);
            this.lblNmConveniado.TabIndex = 34;
            this.lblNmConveniado.Text = " ";
            // 
            // txtNrCaixa
            // 
            this.txtNrCaixa.BackColor = System.Drawing.Color.White;
            this.txtNrCaixa.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNrCaixa.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNrCaixa.ForeColor = System.Drawing.Color.Navy;
            this.txtNrCaixa.Location = new System.Drawing.Point(206, 248);
            this.txtNrCaixa.MaxLength = 30;
            this.txtNrCaixa.Name = "txtNrCaixa";
            this.txtNrCaixa.Size = new System.Drawing.Size(123, 15);
            this.txtNrCaixa.TabIndex = 44;
            this.txtNrCaixa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNrCaixa.Leave += new System.EventHandler(this.txtNrCaixa_Leave);
            // 
            // frmReimpressaoConv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmReimpressaoConv";
            this.Load += new System.EventHandler(this.frmReimpressaoConv_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmReimpressaoConv_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MaskedTextBox mskDtVenda;
        private System.Windows.Forms.Label lblVlrTotalRec;
        private System.Windows.Forms.Label lblOutrosValore;
        private System.Windows.Forms.Label lblVlrDesconto;
        private System.Windows.Forms.Label lblVlrTicket;
        private System.Windows.Forms.Label lblVlrDuplicata;
        private System.Windows.Forms.Label lblVlrCheque;
        private System.Windows.Forms.Label lblVlrConvenio;
        private System.Windows.Forms.Label lblVlrCartao;
        private System.Windows.Forms.Label lblVlrDinh;
        private System.Windows.Forms.Label lblVlrVenda;
        private System.Windows.Forms.TextBox txtNrCupom;
        private System.Windows.Forms.Label lblNmConveniado;
        private System.Windows.Forms.Label lblNmConv;
        private System.Windows.Forms.TextBox txtNrCaixa;
    }
}
