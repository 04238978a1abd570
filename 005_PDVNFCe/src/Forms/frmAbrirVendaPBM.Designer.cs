namespace PDVNFCe.Forms
{
    partial class frmAbrirVendaPBM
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
            this.lblPBM = new System.Windows.Forms.Label();
            this.cboPBM = new System.Windows.Forms.ComboBox();
            this.lblVendedor = new System.Windows.Forms.Label();
            this.txtCdVendedor = new System.Windows.Forms.TextBox();
            this.lblNmVendedor = new System.Windows.Forms.Label();
            this.lblCpf = new System.Windows.Forms.Label();
            this.txtCpf = new System.Windows.Forms.TextBox();
            this.lblConv = new System.Windows.Forms.Label();
            this.txtCdConv = new System.Windows.Forms.TextBox();
            this.pnlPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblPBM);
            this.pnlPrincipal.Controls.Add(this.cboPBM);
            this.pnlPrincipal.Controls.Add(this.lblVendedor);
            this.pnlPrincipal.Controls.Add(this.txtCdVendedor);
            this.pnlPrincipal.Controls.Add(this.lblNmVendedor);
            this.pnlPrincipal.Controls.Add(this.lblCpf);
            this.pnlPrincipal.Controls.Add(this.txtCpf);
            this.pnlPrincipal.Controls.Add(this.lblConv);
            this.pnlPrincipal.Controls.Add(this.txtCdConv);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPBM, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.cboPBM, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblNmVendedor, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCpf, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCpf, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblConv, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdConv, 0);
            // 
            // lblPBM
            // 
            this.lblPBM.BackColor = System.Drawing.Color.White;
            this.lblPBM.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPBM.ForeColor = System.Drawing.Color.Navy;
            this.lblPBM.Location = new System.Drawing.Point(60, 150);
            this.lblPBM.Name = "lblPBM";
            this.lblPBM.Size = new System.Drawing.Size(200, 18);
            this.lblPBM.TabIndex = 1;
            this.lblPBM.Text = "PBM";
            // 
            // cboPBM
            // 
            this.cboPBM.BackColor = System.Drawing.Color.White;
            this.cboPBM.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboPBM.ForeColor = System.Drawing.Color.Navy;
            this.cboPBM.Location = new System.Drawing.Point(270, 150);
            this.cboPBM.Name = "cboPBM";
            this.cboPBM.Size = new System.Drawing.Size(250, 22);
            this.cboPBM.TabIndex = 2;
            this.cboPBM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblVendedor
            // 
            this.lblVendedor.BackColor = System.Drawing.Color.White;
            this.lblVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVendedor.ForeColor = System.Drawing.Color.Navy;
            this.lblVendedor.Location = new System.Drawing.Point(60, 190);
            this.lblVendedor.Name = "lblVendedor";
            this.lblVendedor.Size = new System.Drawing.Size(200, 18);
            this.lblVendedor.TabIndex = 3;
            this.lblVendedor.Text = "Vendedor";
            // 
            // txtCdVendedor
            // 
            this.txtCdVendedor.BackColor = System.Drawing.Color.White;
            this.txtCdVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdVendedor.ForeColor = System.Drawing.Color.Navy;
            this.txtCdVendedor.Location = new System.Drawing.Point(270, 190);
            this.txtCdVendedor.Name = "txtCdVendedor";
            this.txtCdVendedor.Size = new System.Drawing.Size(116, 18);
            this.txtCdVendedor.TabIndex = 4;
            this.txtCdVendedor.MaxLength = 9;
            this.txtCdVendedor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumeros_KeyPress);
            this.txtCdVendedor.Leave += new System.EventHandler(this.txtCdVendedor_Leave);
            // 
            // lblNmVendedor
            // 
            this.lblNmVendedor.BackColor = System.Drawing.Color.White;
            this.lblNmVendedor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNmVendedor.ForeColor = System.Drawing.Color.Navy;
            this.lblNmVendedor.Location = new System.Drawing.Point(400, 190);
            this.lblNmVendedor.Name = "lblNmVendedor";
            this.lblNmVendedor.Size = new System.Drawing.Size(340, 18);
            this.lblNmVendedor.TabIndex = 5;
            this.lblNmVendedor.Text = "";
            // 
            // lblCpf
            // 
            this.lblCpf.BackColor = System.Drawing.Color.White;
            this.lblCpf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCpf.ForeColor = System.Drawing.Color.Navy;
            this.lblCpf.Location = new System.Drawing.Point(60, 230);
            this.lblCpf.Name = "lblCpf";
            this.lblCpf.Size = new System.Drawing.Size(200, 18);
            this.lblCpf.TabIndex = 6;
            this.lblCpf.Text = "CPF do paciente";
            // 
            // txtCpf
            // 
            this.txtCpf.BackColor = System.Drawing.Color.White;
            this.txtCpf.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCpf.ForeColor = System.Drawing.Color.Navy;
            this.txtCpf.Location = new System.Drawing.Point(270, 230);
            this.txtCpf.Name = "txtCpf";
            this.txtCpf.Size = new System.Drawing.Size(150, 18);
            this.txtCpf.TabIndex = 7;
            this.txtCpf.MaxLength = 14;
            this.txtCpf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumeros_KeyPress);
            // 
            // lblConv
            // 
            this.lblConv.BackColor = System.Drawing.Color.White;
            this.lblConv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConv.ForeColor = System.Drawing.Color.Navy;
            this.lblConv.Location = new System.Drawing.Point(60, 270);
            this.lblConv.Name = "lblConv";
            this.lblConv.Size = new System.Drawing.Size(200, 18);
            this.lblConv.TabIndex = 8;
            this.lblConv.Text = "Convênio corporativo";
            // 
            // txtCdConv
            // 
            this.txtCdConv.BackColor = System.Drawing.Color.White;
            this.txtCdConv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCdConv.ForeColor = System.Drawing.Color.Navy;
            this.txtCdConv.Location = new System.Drawing.Point(270, 270);
            this.txtCdConv.Name = "txtCdConv";
            this.txtCdConv.Size = new System.Drawing.Size(116, 18);
            this.txtCdConv.TabIndex = 9;
            this.txtCdConv.MaxLength = 9;
            this.txtCdConv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumeros_KeyPress);
            // 
            // frmAbrirVendaPBM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmAbrirVendaPBM";
            this.Text = "Venda PBM";
            this.Load += new System.EventHandler(this.frmAbrirVendaPBM_Load);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblPBM;
        private System.Windows.Forms.ComboBox cboPBM;
        private System.Windows.Forms.Label lblVendedor;
        private System.Windows.Forms.TextBox txtCdVendedor;
        private System.Windows.Forms.Label lblNmVendedor;
        private System.Windows.Forms.Label lblCpf;
        private System.Windows.Forms.TextBox txtCpf;
        private System.Windows.Forms.Label lblConv;
        private System.Windows.Forms.TextBox txtCdConv;
    }
}
