/*
 * Shows a read-only grid of the current company's payment methods and exposes the chosen code and
 * its counter-discount flag to the caller. Loading fills the grid. Entering a row copies its code,
 * flag and description into the fields and the label. Confirma closes only once a code is set,
 * while Escape sets the code to 0 and closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms;

public class frmFormaPgto : frmModelo
{
    /// <summary>
    /// Holds -1 while no usable row is selected and 0 after Escape; otherwise it is the selected
    /// row's positive code.
    /// </summary>
    private int _intFormaPgto;

    private bool _booDescBalcao;

    private DataGridView grvFormaPgto;

    private Label lblFormaPgto;

    private DataGridViewTextBoxColumn Codigo;

    private DataGridViewTextBoxColumn Descricao;

    private DataGridViewTextBoxColumn DescontoBalcao;

    public int FormaPgto => _intFormaPgto;

    public bool BloqueiaDescBalcao => _booDescBalcao;

    private System.ComponentModel.IContainer components = null;

    public frmFormaPgto()
    {
        InitializeComponent();
        PDVNFCe.Basicos.clsFuncoes.ControlParent(picPrincipal, lblFormaPgto);
        Limpar();
    }

    private void frmFormaPgto_Load(object sender, EventArgs e)
    {
        CarregaFormaPgto();
        grvFormaPgto.Focus();
    }

    private void Limpar()
    {
        _intFormaPgto = -1;
        _booDescBalcao = false;
        grvFormaPgto.AutoGenerateColumns = false;
        grvFormaPgto.DataSource = null;
        grvFormaPgto.Rows.Clear();
        grvFormaPgto.Refresh();
    }

    private void CarregaFormaPgto()
    {
        StringBuilder stringBuilder = new StringBuilder();
        DataSet registro = new DataSet();
        Limpar();
        stringBuilder.Append(" SELECT cd_frm_pgto, ds_frm_pgto, flag_desc_balcao");
        stringBuilder.Append(" FROM est_forma_pgto");
        stringBuilder.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
        stringBuilder.Append(" ORDER BY cd_frm_pgto");
        // The grid is bound only when the query succeeds; otherwise it stays empty after Limpar,
        // so Confirma keeps warning.
        if (clsObjetos.CN.getReg(ref registro, stringBuilder, 1))
        {
            grvFormaPgto.DataSource = registro.Tables[0];
            grvFormaPgto.Refresh();
        }
    }

    private void grvFormaPgto_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
        _intFormaPgto = -1;
        _booDescBalcao = false;
        lblFormaPgto.Text = string.Empty;
        if (e.RowIndex < 0)
        {
            return;
        }
        // Indexes 0, 1 and 2 follow the AddRange order Codigo, Descricao, DescontoBalcao, so
        // reordering those columns changes what is read here. Rows with a code of 0 or less leave
        // the selection cleared.
        if (grvFormaPgto[0, e.RowIndex].Value.ToInt32() > 0)
        {
            _intFormaPgto = grvFormaPgto[0, e.RowIndex].Value.ToInt32();
            _booDescBalcao = grvFormaPgto[2, e.RowIndex].Value.ToBool();
            lblFormaPgto.Text = grvFormaPgto[1, e.RowIndex].Value.ToString();
        }
    }

    public override void Confirma()
    {
        if (_intFormaPgto == -1)
        {
            PDVNFCe.Basicos.clsFuncoes.Advertencia("Selecione uma forma de pagamento.");
            grvFormaPgto.Focus();
        }
        else
        {
            // Disposing here closes the form with the selection fields still set for the caller to
            // read.
            Dispose();
        }
    }

    private void grvFormaPgto_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            e.SuppressKeyPress = true;
            btnConfirma.Focus();
        }
        // Enter always moves focus to the confirm button but clicks it only when a valid row is
        // selected.
        if (e.KeyCode == Keys.Return && _intFormaPgto > 0 && lblFormaPgto.Text != "")
        {
            btnConfirma.PerformClick();
        }
        if (e.KeyCode == Keys.Escape)
        {
            _intFormaPgto = 0;
            Close();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmFormaPgto));
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        this.grvFormaPgto = new System.Windows.Forms.DataGridView();
        this.Codigo = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.Descricao = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.DescontoBalcao = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.lblFormaPgto = new System.Windows.Forms.Label();
        this.pnlPrincipal.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.picPrincipal).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.grvFormaPgto).BeginInit();
        base.SuspendLayout();
        this.pnlPrincipal.Controls.Add(this.lblFormaPgto);
        this.pnlPrincipal.Controls.Add(this.grvFormaPgto);
        this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
        this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.grvFormaPgto, 0);
        this.pnlPrincipal.Controls.SetChildIndex(this.lblFormaPgto, 0);
        this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
        this.picPrincipal.Image = (System.Drawing.Image)componentResourceManager.GetObject("picPrincipal.Image");
        this.picPrincipal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.grvFormaPgto.AllowUserToAddRows = false;
        this.grvFormaPgto.AllowUserToDeleteRows = false;
        this.grvFormaPgto.AllowUserToResizeColumns = false;
        this.grvFormaPgto.AllowUserToResizeRows = false;
        this.grvFormaPgto.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.grvFormaPgto.BackgroundColor = System.Drawing.Color.White;
        this.grvFormaPgto.BorderStyle = System.Windows.Forms.BorderStyle.None;
        dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.grvFormaPgto.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
        this.grvFormaPgto.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grvFormaPgto.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[3] { this.Codigo, this.Descricao, this.DescontoBalcao });
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Navy;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.grvFormaPgto.DefaultCellStyle = dataGridViewCellStyle2;
        this.grvFormaPgto.GridColor = System.Drawing.Color.Gray;
        this.grvFormaPgto.Location = new System.Drawing.Point(69, 208);
        this.grvFormaPgto.MultiSelect = false;
        this.grvFormaPgto.Name = "grvFormaPgto";
        this.grvFormaPgto.ReadOnly = true;
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.grvFormaPgto.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.grvFormaPgto.RowHeadersVisible = false;
        this.grvFormaPgto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.grvFormaPgto.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grvFormaPgto.Size = new System.Drawing.Size(676, 255);
        this.grvFormaPgto.TabIndex = 2;
        this.grvFormaPgto.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(grvFormaPgto_CellEnter);
        this.grvFormaPgto.KeyDown += new System.Windows.Forms.KeyEventHandler(grvFormaPgto_KeyDown);
        this.Codigo.DataPropertyName = "cd_frm_pgto";
        dataGridViewCellStyle4.Format = "000";
        this.Codigo.DefaultCellStyle = dataGridViewCellStyle4;
        this.Codigo.FillWeight = 25f;
        this.Codigo.HeaderText = "Codigo";
        this.Codigo.Name = "Codigo";
        this.Codigo.ReadOnly = true;
        this.Descricao.DataPropertyName = "ds_frm_pgto";
        this.Descricao.HeaderText = "Descrição";
        this.Descricao.Name = "Descricao";
        this.Descricao.ReadOnly = true;
        this.DescontoBalcao.DataPropertyName = "flag_desc_balcao";
        this.DescontoBalcao.HeaderText = "Desconto Balcao";
        this.DescontoBalcao.Name = "DescontoBalcao";
        this.DescontoBalcao.ReadOnly = true;
        this.DescontoBalcao.Visible = false;
        this.lblFormaPgto.BackColor = System.Drawing.Color.Transparent;
        this.lblFormaPgto.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.lblFormaPgto.ForeColor = System.Drawing.Color.Navy;
        this.lblFormaPgto.Location = new System.Drawing.Point(32, 496);
        this.lblFormaPgto.Name = "lblFormaPgto";
        this.lblFormaPgto.Size = new System.Drawing.Size(733, 15);
        this.lblFormaPgto.TabIndex = 3;
        this.lblFormaPgto.Text = "Escolha a Forma de pagamento";
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.ButtonConfirma = true;
        base.ClientSize = new System.Drawing.Size(831, 631);
        base.Name = "frmFormaPgto";
        base.Load += new System.EventHandler(frmFormaPgto_Load);
        this.pnlPrincipal.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.picPrincipal).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.grvFormaPgto).EndInit();
    }
}
