/*
 * Shows the description and price of one product: the operator types a numeric code and presses
 * Return, or presses F6 to pick one from a search dialog. BuscaProduto looks the code up through
 * Produto, then reads price columns from v_pdv_vd_est_prod for the current company and branch.
 * PesquisarProduto sends the search result through BuscaProduto and then puts the product's
 * barcode in the box. Each failure clears the code box and returns focus to it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB.Produtos;
using PDVNFCe.Basicos;

namespace PDVNFCe.Forms
{
    public class frmConsProd : frmModelo
    {
        private Label lblDsProd;
        private Label lblPrecoProd;
        private TextBox txtCdProd;
        private Label lblAjudaF6;
        private System.ComponentModel.IContainer components = null;

        public frmConsProd()
        {
            InitializeComponent();
            PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, lblAjudaF6);
            // Replaces the designer sample texts with an empty code, no description and a zero
            // price before the form is shown.
            Limpar();
        }

        private void frmConsProd_Load(object sender, EventArgs e)
        {
            txtCdProd.Focus();
        }

        private void Limpar()
        {
            txtCdProd.Text = string.Empty;
            lblDsProd.Text = string.Empty;
            lblPrecoProd.Text = "0,00";
        }

        private void txtCdProd_Enter(object sender, EventArgs e)
        {
            txtCdProd.SelectAll();
        }

        private void txtCdProd_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCdProd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                BuscaProduto();
        }

        private void PesquisarProduto()
        {
            // Clears the previous result first, so a cancelled search leaves the screen empty.
            Limpar();
            Produto clsProd = new Produto(clsObjetos.CN);

            // The form is disabled while the search dialog runs; the choice comes back in the
            // shared clsObjetos.lstRetorno, whose first entry has the code in Retorno1 and the
            // description in Retorno2.
            this.Enabled = false;
            clsPesquisas oPesq = new clsPesquisas(this);
            oPesq.Produtos(false);
            this.Enabled = true;

            if (clsObjetos.lstRetorno.Count > 0)
            {
                txtCdProd.Text = clsObjetos.lstRetorno[0].Retorno1;
                lblDsProd.Text = clsObjetos.lstRetorno[0].Retorno2;
                // On success BuscaProduto shows the price and empties the code box, so the next
                // line refills it with the barcode BuscaCodigoBarras returns for the chosen code.
                BuscaProduto();
                txtCdProd.Text = clsProd.BuscaCodigoBarras(clsObjetos.lstRetorno[0].Retorno1.ToLong(), false);
                txtCdProd.SelectAll();
            }
        }

        private void BuscaProduto()
        {
            StringBuilder sql = new StringBuilder();
            DataSet rs = new DataSet();
            DataSet rsVd = new DataSet();
            DataRow drVda;
            double dblVlrOferta = 0.0;
            Produto clsProd = new Produto(clsObjetos.CN);

            if (!txtCdProd.Text.IsNumeric()) return;

            // The code is rewritten with the "000000" pattern; that text is both shown and passed
            // to Produto.BuscaProduto.
            txtCdProd.Text = txtCdProd.Text.ToLong().Formatar("000000");

            if (!clsProd.BuscaProduto(ref rs, txtCdProd.Text, false, 0.0))
            {
                lblDsProd.Text = "PRODUTO NÃO ENCONTRADO";
                txtCdProd.Text = string.Empty;
                txtCdProd.Focus();
            }
            else
            {
                lblDsProd.Text = rs.Tables[0].Rows[0]["ds_usual"].ToString();

                // The product code comes from the row just found, not from the typed text.
                sql.Append(" SELECT cd_prod, qt_est, cd_trib_vd, perc_icms_n_cont_esta, perc_red_vd, vlr_tabela, vlr_oferta, cd_trib_fc");
                sql.Append(" FROM v_pdv_vd_est_prod");
                sql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                sql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
                sql.Append(" AND cd_prod = " + rs.Tables[0].Rows[0]["cd_prod"].ToLong().ToString());

                if (!clsObjetos.CN.getReg(ref rsVd, sql, 1))
                {
                    clsFuncoes.Advertencia("Produto sem complemento cadastrado.");
                    txtCdProd.Text = string.Empty;
                    txtCdProd.Focus();
                }
                else
                {
                    drVda = rsVd.Tables[0].Rows[0];
                    // The programmed price wins; only when it is 0 does a positive vlr_oferta
                    // apply, otherwise vlr_tabela. Example: programmed 0, vlr_oferta 0, vlr_tabela
                    // 12.5 gives 12.5.
                    dblVlrOferta = clsProd.BuscaPrecoProgramado((drVda["cd_prod"].ToLong()));

                    if (dblVlrOferta == 0.0)
                    {
                        if (drVda["vlr_oferta"].ToDouble() > 0)
                        { dblVlrOferta = drVda["vlr_oferta"].ToDouble(); }
                        else
                        { dblVlrOferta = drVda["vlr_tabela"].ToDouble(); }
                    }

                    // A zero price, or any price above 100000, gets a warning and is not shown.
                    if (dblVlrOferta == 0.0)
                    {
                        clsFuncoes.Advertencia("Produto sem preço definido.");
                        txtCdProd.Text = string.Empty;
                        txtCdProd.Focus();
                    }
                    else if (dblVlrOferta > 100000)
                    {
                        clsFuncoes.Advertencia("Preço do produto exorbitante, por favor verifique....");
                        txtCdProd.Text = string.Empty;
                        txtCdProd.Focus();
                    }
                    else
                    {
                        // The price stays on screen while the code box is emptied for the next
                        // code.
                        lblPrecoProd.Text = dblVlrOferta.Formatar("N2");
                        txtCdProd.Focus();
                        txtCdProd.Clear();
                        txtCdProd.SelectAll();
                    }
                }
            }
        }

        /// <summary>
        /// Only F6 is handled, and it is marked Handled.
        /// </summary>
        private void frmConsProd_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F6:
                    e.Handled = true;
                    PesquisarProduto();
                    break;
            }
        }

        private void txtCdProd_MouseClick(object sender, MouseEventArgs e)
        {
            txtCdProd.SelectAll();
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
        /// Designer layout; the code box takes at most 14 characters, and Limpar overwrites its
        /// sample text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConsProd));
            this.lblDsProd = new System.Windows.Forms.Label();
            this.lblPrecoProd = new System.Windows.Forms.Label();
            this.txtCdProd = new System.Windows.Forms.TextBox();
            this.lblAjudaF6 = new System.Windows.Forms.Label();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.lblAjudaF6);
            this.pnlPrincipal.Controls.Add(this.txtCdProd);
            this.pnlPrincipal.Controls.Add(this.lblPrecoProd);
            this.pnlPrincipal.Controls.Add(this.lblDsProd);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDsProd, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblPrecoProd, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCdProd, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblAjudaF6, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // lblDsProd
            // 
            this.lblDsProd.BackColor = System.Drawing.Color.White;
            this.lblDsProd.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDsProd.ForeColor = System.Drawing.Color.Navy;
            this.lblDsProd.Location = new System.Drawing.Point(66, 241);
            this.lblDsProd.Name = "lblDsProd";
            this.lblDsProd.Size = new System.Drawing.Size(686, 43);
            this.lblDsProd.TabIndex = 2;
            this.lblDsProd.Text = "Descrição do produto";
            // 
            // lblPrecoProd
            // 
            this.lblPrecoProd.BackColor = System.Drawing.Color.White;
            this.lblPrecoProd.Font = new System.Drawing.Font("Tahoma", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPrecoProd.ForeColor = System.Drawing.Color.Navy;
            this.lblPrecoProd.Location = new System.Drawing.Point(74, 336);
            this.lblPrecoProd.Name = "lblPrecoProd";
            this.lblPrecoProd.Size = new System.Drawing.Size(294, 43);
            this.lblPrecoProd.TabIndex = 13;
            this.lblPrecoProd.Text = "0,00";
            this.lblPrecoProd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCdProd
            // 
            this.txtCdProd.BackColor = System.Drawing.Color.White;
            this.txtCdProd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCdProd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtCdProd.ForeColor = System.Drawing.Color.Navy;
            this.txtCdProd.Location = new System.Drawing.Point(176, 199);
            this.txtCdProd.MaxLength = 14;
            this.txtCdProd.Name = "txtCdProd";
            this.txtCdProd.Size = new System.Drawing.Size(156, 15);
            this.txtCdProd.TabIndex = 14;
            this.txtCdProd.Text = "123456789012345";
            this.txtCdProd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCdProd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtCdProd_MouseClick);
            this.txtCdProd.Enter += new System.EventHandler(this.txtCdProd_Enter);
            this.txtCdProd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCdProd_KeyDown);
            this.txtCdProd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCdProd_KeyPress);
            // 
            // lblAjudaF6
            // 
            this.lblAjudaF6.AutoSize = true;
            this.lblAjudaF6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblAjudaF6.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblAjudaF6.Location = new System.Drawing.Point(12, 580);
            this.lblAjudaF6.Name = "lblAjudaF6";
            this.lblAjudaF6.Size = new System.Drawing.Size(383, 24);
            this.lblAjudaF6.TabIndex = 25;
            this.lblAjudaF6.Text = "F6 - Consulta produto pela descrição";
            // 
            // frmConsProd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmConsProd";
            this.Load += new System.EventHandler(this.frmConsProd_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConsProd_KeyDown);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
