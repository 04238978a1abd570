/*
 * Shows a dialog that takes part or all of the amount due on the current sale as an agreement
 * payment and records it. The constructor runs Limpar, which loads the sale's Nortadex record by
 * company, branch and Venda.lngCdVd and asks clsWsConvenioNortadex for the allowed payment
 * options; if either step fails, booFecharTela makes the Load handler dispose the form. Editing
 * the amount or changing the option recomputes the instalment label. Confirma reloads both
 * records, copies the chosen values into them and closes the form only when
 * AdicionaConvenioNortadex succeeds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Nortadex;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    public class frmNortadex : frmModelo
    {
        /// <summary>
        /// Total due on the sale. It is shown in lblVlrTotReceber, and Valida reads it back from
        /// that label as the upper limit.
        /// </summary>
        private double _dblVlrReceber;
        /// <summary>
        /// Amount first offered for the agreement. The user can change it in txtVlrConv.
        /// </summary>
        private double _dblVlrConv;

        /// <summary>
        /// Set by Limpar when the Nortadex record or the payment options cannot be loaded. The Load
        /// handler checks it.
        /// </summary>
        private bool
            booFecharTela;
        private System.ComponentModel.IContainer components = null;
        public frmNortadex(double dblVlrReceber, double dblVlrConv)
        {
            InitializeComponent();
            // Limpar runs before the fields are assigned. The labels it resets to zero are
            // overwritten in Load.
            Limpar();

            _dblVlrReceber = dblVlrReceber;
            // A zero amount defaults to the full total, so (150, 0) offers 150,00.
            _dblVlrConv = dblVlrConv == 0 ? dblVlrReceber : dblVlrConv;
        }

        private void frmNortadex_Load(object sender, EventArgs e)
        {
            if (booFecharTela)
                Dispose();

            lblVlrTotReceber.Text = _dblVlrReceber.Formatar("N2");
            txtVlrConv.Text = _dblVlrConv.Formatar("N2");
            MostraParcelamentos();
            txtVlrConv.Focus();
        }

        private void Limpar()
        {
            PDV_VD_NORTADEX objVendaFrb = new PDV_VD_NORTADEX();
            DataTable dt = new DataTable();
            clsWsConvenioNortadex objWSConvenio = new clsWsConvenioNortadex();

            lblVlrTotReceber.Text = "0,00";
            txtVlrConv.Text = "0,00";
            lblDetalheParc.Text = "0 X de 0,00";
            btnConfirma.Text = "&Confirma (F2)";

            booFecharTela = false;

            objVendaFrb.cd_emp = clsObjetos.intCdEmp;
            objVendaFrb.cd_filial = clsObjetos.intCdFilial;
            objVendaFrb.cd_vd = Venda.lngCdVd;

            // A false result means no Nortadex record exists for this company, branch and sale.
            if (!clsObjetos.CN.getReg(ref objVendaFrb, 1, ""))
            {
                clsFuncoes.Critica("Dados da venda nortadex não encontrado.");
                booFecharTela = true;
            }
            else
            {
                objWSConvenio.DadosNortadex = objVendaFrb;
                // ValidaFormasPgto fills dt. The combo binds its Codigo column as the value and
                // its Descricao column as the text. Setting SelectedIndex to 0 raises
                // SelectedIndexChanged, which refreshes the instalment label.
                if (objWSConvenio.ValidaFormasPgto(ref dt))
                {
                    cboFormaPgto.DataSource = dt;
                    cboFormaPgto.SelectedIndex = 0;
                    cboFormaPgto.Refresh();
                }
                else
                {
                    booFecharTela = true;
                }
            }
        }

        private void txtVlrConv_Enter(object sender, EventArgs e)
        {
            txtVlrConv.SelectAll();
        }

        private void txtVlrConv_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filters keystrokes to numeric input and converts a point to the comma separator.
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
        }

        private void txtVlrConv_Leave(object sender, EventArgs e)
        {
            // Text that is not numeric resets to zero and clears the instalment label. Valid text
            // is reformatted to two decimals before the label is recomputed.
            if (!txtVlrConv.Text.IsNumeric())
            {
                txtVlrConv.Text = "0,00";
                lblDetalheParc.Text = string.Empty;
            }
            else
            {
                txtVlrConv.Text = txtVlrConv.Text.ToDouble().Formatar("N2");
                MostraParcelamentos();
            }
        }

        private void cboFormaPgto_SelectedIndexChanged(object sender, EventArgs e)
        {
            MostraParcelamentos();
        }

        private void MostraParcelamentos()
        {
            lblDetalheParc.Text = string.Empty;

            // A zero or negative amount shows no instalments.
            if (txtVlrConv.Text.ToDouble() <= 0)
                return;

            // Option code 0 shows "A VISTA". Any other code is used as the instalment count, so
            // code 3 with 150,00 shows "3 X de 50,00".
            if (cboFormaPgto.SelectedValue.ToInt32() == 0)
            {
                lblDetalheParc.Text = "A VISTA";
            }
            else
            {
                lblDetalheParc.Text = cboFormaPgto.SelectedValue.ToInt32().ToString() +
                                                                     " X de " +
                                                                     (txtVlrConv.Text.ToDouble() /
                                                                      cboFormaPgto.SelectedValue.ToInt32()).Formatar("N2");
            }
        }

        private void frmNortadex_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
                btnConfirma.PerformClick();
        }
        /// <summary>
        /// The Nortadex record is fetched again here because the object loaded in Limpar was local.
        /// The chosen option and amount go into that record, and the amount is also stored as
        /// vlr_conv on the current sale before both are handed to Venda.
        /// </summary>
        public override void Confirma()
        {
            try
            {
                Venda objVenda = new Venda(clsObjetos.CN);
                PDV_VD objDadosVenda = new PDV_VD();
                PDV_VD_NORTADEX objVendaFrb = new PDV_VD_NORTADEX();

                if (!Valida())
                    return;

                Cursor = Cursors.WaitCursor;

                objVendaFrb.cd_emp = clsObjetos.intCdEmp;
                objVendaFrb.cd_filial = clsObjetos.intCdFilial;
                objVendaFrb.cd_vd = Venda.lngCdVd;

                if (!clsObjetos.CN.getReg(ref objVendaFrb, 1, ""))
                {
                    clsFuncoes.Critica("Dados da venda nortadex não encontrado.");
                    return;
                }

                objVendaFrb.cd_frm_pgto = cboFormaPgto.SelectedValue.ToInt32();
                objVendaFrb.vlr_pgto = txtVlrConv.Text.ToDouble();

                if (!objVenda.getVendaAtual(ref objDadosVenda, false))
                {
                    clsFuncoes.Critica("Dados da venda não encontrada");
                    return;
                }

                objDadosVenda.vlr_conv = txtVlrConv.Text.ToDouble();

                objVenda.DadosVenda = objDadosVenda;
                objVenda.DadosVendaNortadex = objVendaFrb;

                // On failure the error is shown and the form stays open.
                if (!objVenda.AdicionaConvenioNortadex())
                {
                    clsFuncoes.Critica("Não foi possível efetuar o recebimento em convênio.");
                    return;
                }

                Cursor = Cursors.Default;
                // The form is closed only after AdicionaConvenioNortadex succeeds; on any failure
                // it stays open so the cashier can retry or change the values.
                Dispose();
            }
            catch (Exception ex)
            {
                // The cursor is restored before the error message is shown.
                Cursor = Cursors.Default;
                clsFuncoes.Critica(ex.Message, ex);
            }
        }

        /// <summary>
        /// A zero amount passes without a selected option. Otherwise the amount is checked against
        /// the total parsed from lblVlrTotReceber, so with a total of 100,00 an amount of 120,00 is
        /// rejected.
        /// </summary>
        private bool Valida()
        {
            if (txtVlrConv.Text.ToDouble() > 0 &&
                cboFormaPgto.SelectedIndex < 0)
            {
                clsFuncoes.Advertencia("Selecione uma forma de pagamento.");
                cboFormaPgto.Focus();
                return false;
            }
            else if (txtVlrConv.Text.ToDouble() > lblVlrTotReceber.Text.ToDouble())
            {
                clsFuncoes.Advertencia("Valor do convenio não pode ser maior que o valor total a receber.");
                txtVlrConv.Focus();
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Disposes the designer component container and then runs the base form's disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNortadex));
        this.txtVlrConv = new System.Windows.Forms.TextBox();
        this.cboFormaPgto = new System.Windows.Forms.ComboBox();
        this.lblDetalheParc = new System.Windows.Forms.Label();
        this.lblVlrTotReceber = new System.Windows.Forms.Label();
        this.pnlPrincipal.SuspendLayout();

        ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();

        this.SuspendLayout();
        // 
        // pnlPrincipal
        // 
        this.pnlPrincipal.Controls.Add(this.lblVlrTotReceber);
        this.pnlPrincipal.Controls.Add(this.lblDetalheParc);
        this.pnlPrincipal.Controls.Add(this.cboFormaPgto);
        this.pnlPrincipal.Controls.Add(this.txtVlrConv);
        this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
        this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.txtVlrConv, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.cboFormaPgto, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.lblDetalheParc, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTotReceber, 0);
     
        // 
        // picPrincipal
        // 
        this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
        this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
        this.picPrincipal.InitialImage = null;
        // 
        // txtVlrConv
        // 
        this.txtVlrConv.BackColor = System.Drawing.Color.White;
        this.txtVlrConv.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.txtVlrConv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtVlrConv.ForeColor = System.Drawing.Color.Navy;
        this.txtVlrConv.Location = new System.Drawing.Point(157, 216);
        this.txtVlrConv.MaxLength = 10;
        this.txtVlrConv.Name = "txtVlrConv";
        this.txtVlrConv.Size = new System.Drawing.Size(118, 15);
        this.txtVlrConv.TabIndex = 5;
        this.txtVlrConv.Text = "0,00";
        this.txtVlrConv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.txtVlrConv.Enter += new System.EventHandler(this.txtVlrConv_Enter);
        this.txtVlrConv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVlrConv_KeyPress);
        this.txtVlrConv.Leave += new System.EventHandler(this.txtVlrConv_Leave);
        // 
        // cboFormaPgto
        // 
        this.cboFormaPgto.BackColor = System.Drawing.Color.White;
        this.cboFormaPgto.DisplayMember = "Descricao";
        this.cboFormaPgto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboFormaPgto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cboFormaPgto.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cboFormaPgto.ForeColor = System.Drawing.Color.Navy;
        this.cboFormaPgto.FormattingEnabled = true;
        this.cboFormaPgto.Location = new System.Drawing.Point(157, 269);
        this.cboFormaPgto.Name = "cboFormaPgto";
        this.cboFormaPgto.Size = new System.Drawing.Size(193, 22);
        this.cboFormaPgto.TabIndex = 6;
        this.cboFormaPgto.ValueMember = "Codigo";
        this.cboFormaPgto.SelectedIndexChanged += new System.EventHandler(this.cboFormaPgto_SelectedIndexChanged);
        // 
        // lblDetalheParc
        // 
        this.lblDetalheParc.BackColor = System.Drawing.Color.White;
        this.lblDetalheParc.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblDetalheParc.ForeColor = System.Drawing.Color.Navy;
        this.lblDetalheParc.Location = new System.Drawing.Point(373, 405);
        this.lblDetalheParc.Name = "lblDetalheParc";
        this.lblDetalheParc.Size = new System.Drawing.Size(240, 88);
        this.lblDetalheParc.TabIndex = 27;
        this.lblDetalheParc.Text = "0 X de 0,00";
        this.lblDetalheParc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // lblVlrTotReceber
        // 
        this.lblVlrTotReceber.BackColor = System.Drawing.Color.White;
        this.lblVlrTotReceber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblVlrTotReceber.ForeColor = System.Drawing.Color.Navy;
        this.lblVlrTotReceber.Location = new System.Drawing.Point(154, 162);
        this.lblVlrTotReceber.Name = "lblVlrTotReceber";
        this.lblVlrTotReceber.Size = new System.Drawing.Size(124, 15);
        this.lblVlrTotReceber.TabIndex = 28;
        this.lblVlrTotReceber.Text = "0,00";
        this.lblVlrTotReceber.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // frmNortadex
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.ButtonConfirma = true;
        this.ClientSize = new System.Drawing.Size(831, 631);
        this.Name = "frmNortadex";
        this.Load += new System.EventHandler(this.frmNortadex_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmNortadex_KeyDown);
        this.pnlPrincipal.ResumeLayout(false);
        this.pnlPrincipal.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
    private System.Windows.Forms.TextBox txtVlrConv;
    private System.Windows.Forms.ComboBox cboFormaPgto;
    private System.Windows.Forms.Label lblDetalheParc;
    private System.Windows.Forms.Label lblVlrTotReceber;
  }
}
