using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace zalneLio
{
    [ComVisible(false)]
    [DesignerGenerated()]
    internal partial class FrmRecarga : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        // O Form substitui Dispose para limpar a lista de componentes.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if ((disposing && components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.GrpPrincipal = new GroupBox();
            lblAmbienteHomologacao = new Label();
            this.Label3 = new Label();
            this.cboTipoRecarga = new ComboBox();
            this.LblInformacao = new Label();
            this.lblCaminho = new Label();
            lblFormaPgto = new Label();
            this.cboMoedas = new ComboBox();
            this.PictureBox1 = new PictureBox();
            txtNumeroCelConf = new TextBox();
            txtNumeroCel = new TextBox();
            txtDDDConf = new TextBox();
            txtDDD = new TextBox();
            this.lblObsValor = new Label();
            bntSolicitaRecarga = new Button();
            bntFechar = new Button();
            txtObservacoes = new TextBox();
            this.lblDsProduto = new Label();
            this.lblNmProduto = new Label();
            this.Label100 = new Label();
            this.Label7 = new Label();
            this.lblDsValor = new Label();
            cboOperadoras = new ComboBox();
            this.Label5 = new Label();
            this.Label4 = new Label();
            this.Label2 = new Label();
            txtCdCompra = new TextBox();
            txtValor = new TextBox();
            cboValores = new ComboBox();
            this.FuncõesGerenciaisToolStripMenuItem = new ToolStripMenuItem();
            this.CargaDeOperadorasToolStripMenuItem = new ToolStripMenuItem();
            this.MenuStrip1 = new MenuStrip();
            this.GrpPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.MenuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            //GrpPrincipal
            //
            this.GrpPrincipal.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.GrpPrincipal.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrpPrincipal.Controls.Add(this.lblAmbienteHomologacao);
            this.GrpPrincipal.Controls.Add(this.Label3);
            this.GrpPrincipal.Controls.Add(this.cboTipoRecarga);
            this.GrpPrincipal.Controls.Add(this.LblInformacao);
            this.GrpPrincipal.Controls.Add(this.lblCaminho);
            this.GrpPrincipal.Controls.Add(this.lblFormaPgto);
            this.GrpPrincipal.Controls.Add(this.cboMoedas);
            this.GrpPrincipal.Controls.Add(this.PictureBox1);
            this.GrpPrincipal.Controls.Add(this.txtNumeroCelConf);
            this.GrpPrincipal.Controls.Add(this.txtNumeroCel);
            this.GrpPrincipal.Controls.Add(this.txtDDDConf);
            this.GrpPrincipal.Controls.Add(this.txtDDD);
            this.GrpPrincipal.Controls.Add(this.lblObsValor);
            this.GrpPrincipal.Controls.Add(this.bntSolicitaRecarga);
            this.GrpPrincipal.Controls.Add(this.bntFechar);
            this.GrpPrincipal.Controls.Add(this.txtObservacoes);
            this.GrpPrincipal.Controls.Add(this.lblDsProduto);
            this.GrpPrincipal.Controls.Add(this.lblNmProduto);
            this.GrpPrincipal.Controls.Add(this.Label100);
            this.GrpPrincipal.Controls.Add(this.Label7);
            this.GrpPrincipal.Controls.Add(this.lblDsValor);
            this.GrpPrincipal.Controls.Add(this.cboOperadoras);
            this.GrpPrincipal.Controls.Add(this.Label5);
            this.GrpPrincipal.Controls.Add(this.Label4);
            this.GrpPrincipal.Controls.Add(this.Label2);
            this.GrpPrincipal.Controls.Add(this.txtCdCompra);
            this.GrpPrincipal.Controls.Add(this.cboValores);
            this.GrpPrincipal.Controls.Add(this.txtValor);
            this.GrpPrincipal.Location = new Point(13, 27);
            this.GrpPrincipal.Name = "GrpPrincipal";
            this.GrpPrincipal.Size = new Size(701, 489);
            this.GrpPrincipal.TabIndex = 11;
            this.GrpPrincipal.TabStop = false;
            //
            //lblAmbienteHomologacao
            //
            lblAmbienteHomologacao.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            lblAmbienteHomologacao.AutoEllipsis = true;
            lblAmbienteHomologacao.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(0));
            lblAmbienteHomologacao.ForeColor = Color.Red;
            lblAmbienteHomologacao.ImeMode = ImeMode.NoControl;
            lblAmbienteHomologacao.Location = new Point(14, 439);
            lblAmbienteHomologacao.Name = "lblAmbienteHomologacao";
            lblAmbienteHomologacao.Size = new Size(237, 23);
            lblAmbienteHomologacao.TabIndex = 52;
            lblAmbienteHomologacao.Text = "Ambiente de Homologação";
            lblAmbienteHomologacao.Visible = false;
            //
            //Label3
            //
            this.Label3.AutoSize = true;
            this.Label3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.Label3.ImeMode = ImeMode.NoControl;
            this.Label3.Location = new Point(216, 87);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(111, 16);
            this.Label3.TabIndex = 51;
            this.Label3.Text = "Tipo de Recarga";
            //
            //cboTipoRecarga
            //
            this.cboTipoRecarga.BackColor = Color.Azure;
            this.cboTipoRecarga.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTipoRecarga.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.cboTipoRecarga.FormattingEnabled = true;
            this.cboTipoRecarga.Items.AddRange(new object[] {
            "ON LINE",
            "PIN"});
            this.cboTipoRecarga.Location = new Point(219, 106);
            this.cboTipoRecarga.Name = "cboTipoRecarga";
            this.cboTipoRecarga.Size = new Size(215, 28);
            this.cboTipoRecarga.TabIndex = 1;
            //
            //LblInformacao
            //
            this.LblInformacao.AutoSize = true;
            this.LblInformacao.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(0));
            this.LblInformacao.ImeMode = ImeMode.NoControl;
            this.LblInformacao.Location = new Point(212, 12);
            this.LblInformacao.Name = "LblInformacao";
            this.LblInformacao.Size = new Size(115, 18);
            this.LblInformacao.TabIndex = 49;
            this.LblInformacao.Text = "LblInformacao";
            //
            //lblCaminho
            //
            this.lblCaminho.AutoSize = true;
            this.lblCaminho.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.lblCaminho.ImeMode = ImeMode.NoControl;
            this.lblCaminho.Location = new Point(14, 463);
            this.lblCaminho.Name = "lblCaminho";
            this.lblCaminho.Size = new Size(75, 16);
            this.lblCaminho.TabIndex = 47;
            this.lblCaminho.Text = "lblCaminho";
            this.lblCaminho.Visible = false;
            //
            //lblFormaPgto
            //
            lblFormaPgto.AutoSize = true;
            lblFormaPgto.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            lblFormaPgto.ImeMode = ImeMode.NoControl;
            lblFormaPgto.Location = new Point(215, 313);
            lblFormaPgto.Name = "lblFormaPgto";
            lblFormaPgto.Size = new Size(209, 16);
            lblFormaPgto.TabIndex = 46;
            lblFormaPgto.Text = "Selecione a forma de Pagamento";
            //
            //cboMoedas
            //
            this.cboMoedas.BackColor = Color.FromArgb(235, 254, 254);
            this.cboMoedas.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboMoedas.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.cboMoedas.FormattingEnabled = true;
            this.cboMoedas.Location = new Point(218, 332);
            this.cboMoedas.Name = "cboMoedas";
            this.cboMoedas.Size = new Size(206, 28);
            this.cboMoedas.TabIndex = 8;
            //
            //PictureBox1
            //
            this.PictureBox1.Anchor = AnchorStyles.Left;
            this.PictureBox1.Image = (Image)My.Resources.Resources.Operadoras;
            this.PictureBox1.ImeMode = ImeMode.NoControl;
            this.PictureBox1.Location = new Point(9, 22);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new Size(197, 268);
            this.PictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PictureBox1.TabIndex = 43;
            this.PictureBox1.TabStop = false;
            //
            //txtNumeroCelConf
            //
            txtNumeroCelConf.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            txtNumeroCelConf.Location = new Point(413, 201);
            txtNumeroCelConf.MaxLength = 9;
            txtNumeroCelConf.Name = "txtNumeroCelConf";
            txtNumeroCelConf.Size = new Size(130, 26);
            txtNumeroCelConf.TabIndex = 5;
            //
            //txtNumeroCel
            //
            txtNumeroCel.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            txtNumeroCel.Location = new Point(413, 148);
            txtNumeroCel.MaxLength = 9;
            txtNumeroCel.Name = "txtNumeroCel";
            txtNumeroCel.Size = new Size(130, 26);
            txtNumeroCel.TabIndex = 3;
            //
            //txtDDDConf
            //
            txtDDDConf.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            txtDDDConf.Location = new Point(370, 201);
            txtDDDConf.MaxLength = 2;
            txtDDDConf.Name = "txtDDDConf";
            txtDDDConf.Size = new Size(37, 26);
            txtDDDConf.TabIndex = 4;
            //
            //txtDDD
            //
            txtDDD.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            txtDDD.Location = new Point(370, 148);
            txtDDD.MaxLength = 2;
            txtDDD.Name = "txtDDD";
            txtDDD.Size = new Size(37, 26);
            txtDDD.TabIndex = 2;
            //
            //lblObsValor
            //
            this.lblObsValor.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.lblObsValor.AutoEllipsis = true;
            this.lblObsValor.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(0));
            this.lblObsValor.ForeColor = Color.Red;
            this.lblObsValor.ImeMode = ImeMode.NoControl;
            this.lblObsValor.Location = new Point(215, 288);
            this.lblObsValor.Name = "lblObsValor";
            this.lblObsValor.Size = new Size(480, 23);
            this.lblObsValor.TabIndex = 41;
            this.lblObsValor.Text = "lblObsValor";
            this.lblObsValor.Visible = false;
            //
            //bntSolicitaRecarga
            //
            bntSolicitaRecarga.ImeMode = ImeMode.NoControl;
            bntSolicitaRecarga.Location = new Point(544, 442);
            bntSolicitaRecarga.Name = "bntSolicitaRecarga";
            bntSolicitaRecarga.Size = new Size(106, 37);
            bntSolicitaRecarga.TabIndex = 9;
            bntSolicitaRecarga.Text = "&Confirmar";
            bntSolicitaRecarga.UseVisualStyleBackColor = true;
            //
            //bntFechar
            //
            bntFechar.ImeMode = ImeMode.NoControl;
            bntFechar.Location = new Point(437, 442);
            bntFechar.Name = "bntFechar";
            bntFechar.Size = new Size(106, 37);
            bntFechar.TabIndex = 31;
            bntFechar.TabStop = false;
            bntFechar.Text = "Cancela&r";
            bntFechar.UseVisualStyleBackColor = true;
            //
            //txtObservacoes
            //
            txtObservacoes.BackColor = SystemColors.Control;
            txtObservacoes.BorderStyle = BorderStyle.FixedSingle;
            txtObservacoes.Enabled = false;
            txtObservacoes.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            txtObservacoes.ForeColor = Color.Black;
            txtObservacoes.Location = new Point(15, 366);
            txtObservacoes.Multiline = true;
            txtObservacoes.Name = "txtObservacoes";
            txtObservacoes.ScrollBars = ScrollBars.Both;
            txtObservacoes.Size = new Size(635, 70);
            txtObservacoes.TabIndex = 37;
            //
            //lblDsProduto
            //
            this.lblDsProduto.AutoSize = true;
            this.lblDsProduto.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.lblDsProduto.ImeMode = ImeMode.NoControl;
            this.lblDsProduto.Location = new Point(212, 267);
            this.lblDsProduto.Name = "lblDsProduto";
            this.lblDsProduto.Size = new Size(117, 16);
            this.lblDsProduto.TabIndex = 34;
            this.lblDsProduto.Text = "Produto Recarga :";
            this.lblDsProduto.Visible = false;
            //
            //lblNmProduto
            //
            this.lblNmProduto.AutoSize = true;
            this.lblNmProduto.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.lblNmProduto.ImeMode = ImeMode.NoControl;
            this.lblNmProduto.Location = new Point(329, 267);
            this.lblNmProduto.Name = "lblNmProduto";
            this.lblNmProduto.Size = new Size(55, 16);
            this.lblNmProduto.TabIndex = 33;
            this.lblNmProduto.Text = "Produto";
            this.lblNmProduto.Visible = false;
            //
            //Label100
            //
            this.Label100.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.Label100.AutoEllipsis = true;
            this.Label100.AutoSize = true;
            this.Label100.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.Label100.ForeColor = Color.Black;
            this.Label100.ImeMode = ImeMode.NoControl;
            this.Label100.Location = new Point(14, 348);
            this.Label100.Name = "Label100";
            this.Label100.Size = new Size(107, 15);
            this.Label100.TabIndex = 32;
            this.Label100.Text = "Detalhes Recarga";
            //
            //Label7
            //
            this.Label7.AutoSize = true;
            this.Label7.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.Label7.ImeMode = ImeMode.NoControl;
            this.Label7.Location = new Point(216, 39);
            this.Label7.Name = "Label7";
            this.Label7.Size = new Size(213, 16);
            this.Label7.TabIndex = 28;
            this.Label7.Text = "Selecione a Operadora de Celular";
            //
            //lblDsValor
            //
            this.lblDsValor.AutoSize = true;
            this.lblDsValor.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.lblDsValor.ImeMode = ImeMode.NoControl;
            this.lblDsValor.Location = new Point(212, 240);
            this.lblDsValor.Name = "lblDsValor";
            this.lblDsValor.Size = new Size(174, 16);
            this.lblDsValor.TabIndex = 26;
            this.lblDsValor.Text = "Selecione o valor desejado";
            //
            //cboOperadoras
            //
            cboOperadoras.BackColor = Color.Azure;
            cboOperadoras.DropDownStyle = ComboBoxStyle.DropDownList;
            cboOperadoras.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            cboOperadoras.FormattingEnabled = true;
            cboOperadoras.Location = new Point(216, 58);
            cboOperadoras.Name = "cboOperadoras";
            cboOperadoras.Size = new Size(218, 28);
            cboOperadoras.TabIndex = 0;
            //
            //Label5
            //
            this.Label5.AutoSize = true;
            this.Label5.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.Label5.ImeMode = ImeMode.NoControl;
            this.Label5.Location = new Point(213, 152);
            this.Label5.Name = "Label5";
            this.Label5.Size = new Size(132, 16);
            this.Label5.TabIndex = 24;
            this.Label5.Text = "Número do Telefone";
            //
            //Label4
            //
            this.Label4.AutoSize = true;
            this.Label4.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.Label4.ImeMode = ImeMode.NoControl;
            this.Label4.Location = new Point(213, 182);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(278, 16);
            this.Label4.TabIndex = 23;
            this.Label4.Text = "Redigite o número do telefone por segurança";
            //
            //Label2
            //
            this.Label2.AutoSize = true;
            this.Label2.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            this.Label2.ImeMode = ImeMode.NoControl;
            this.Label2.Location = new Point(517, 22);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(79, 15);
            this.Label2.TabIndex = 21;
            this.Label2.Text = "Cod. Compra";
            this.Label2.Visible = false;
            //
            //txtCdCompra
            //
            txtCdCompra.BackColor = SystemColors.InactiveBorder;
            txtCdCompra.BorderStyle = BorderStyle.FixedSingle;
            txtCdCompra.Enabled = false;
            txtCdCompra.Location = new Point(602, 19);
            txtCdCompra.Name = "txtCdCompra";
            txtCdCompra.Size = new Size(93, 20);
            txtCdCompra.TabIndex = 17;
            txtCdCompra.Text = "10";
            txtCdCompra.Visible = false;
            //
            //cboValores
            //
            cboValores.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            cboValores.FormattingEnabled = true;
            cboValores.Location = new Point(413, 234);
            cboValores.Name = "cboValores";
            cboValores.Size = new Size(130, 28);
            cboValores.TabIndex = 7;
            //
            //txtValor
            //
            txtValor.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
            txtValor.Location = new Point(416, 234);
            txtValor.Name = "txtValor";
            txtValor.Size = new Size(127, 26);
            txtValor.TabIndex = 6;
            txtValor.Visible = false;
            //
            //FuncõesGerenciaisToolStripMenuItem
            //
            this.FuncõesGerenciaisToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.CargaDeOperadorasToolStripMenuItem });
            this.FuncõesGerenciaisToolStripMenuItem.Name = "FuncõesGerenciaisToolStripMenuItem";
            this.FuncõesGerenciaisToolStripMenuItem.Size = new Size(120, 20);
            this.FuncõesGerenciaisToolStripMenuItem.Text = "Funcões Gerenciais";
            //
            //CargaDeOperadorasToolStripMenuItem
            //
            this.CargaDeOperadorasToolStripMenuItem.Name = "CargaDeOperadorasToolStripMenuItem";
            this.CargaDeOperadorasToolStripMenuItem.Size = new Size(185, 22);
            this.CargaDeOperadorasToolStripMenuItem.Text = "Carga de Operadoras";
            //
            //MenuStrip1
            //
            this.MenuStrip1.Items.AddRange(new ToolStripItem[] { this.FuncõesGerenciaisToolStripMenuItem });
            this.MenuStrip1.Location = new Point(0, 0);
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Size = new Size(726, 24);
            this.MenuStrip1.TabIndex = 48;
            this.MenuStrip1.Text = "MenuStrip1";
            //
            //FrmRecarga
            //
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(726, 552);
            this.ControlBox = false;
            this.Controls.Add(this.MenuStrip1);
            this.Controls.Add(this.GrpPrincipal);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmRecarga";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Recarga de Celular";
            this.GrpPrincipal.ResumeLayout(false);
            this.GrpPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal virtual GroupBox GrpPrincipal
        {
            [DebuggerNonUserCode()]
            get
            {
                return _GrpPrincipal;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _GrpPrincipal = value;
            }
        }
        private GroupBox _GrpPrincipal;
        internal virtual PictureBox PictureBox1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _PictureBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _PictureBox1 = value;
            }
        }
        private PictureBox _PictureBox1;
        internal virtual TextBox txtNumeroCelConf
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtNumeroCelConf;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_txtNumeroCelConf != null))
                {
                    _txtNumeroCelConf.Leave -= txtNumeroCelConf_Leave;
                    _txtNumeroCelConf.KeyPress -= txtNumeroCelConf_KeyPress;
                    _txtNumeroCelConf.GotFocus -= txtNumeroCelConf_GotFocus;
                }

                _txtNumeroCelConf = value;
                if ((_txtNumeroCelConf != null))
                {
                    _txtNumeroCelConf.Leave += txtNumeroCelConf_Leave;
                    _txtNumeroCelConf.KeyPress += txtNumeroCelConf_KeyPress;
                    _txtNumeroCelConf.GotFocus += txtNumeroCelConf_GotFocus;
                }
            }
        }
        private TextBox _txtNumeroCelConf;
        internal virtual TextBox txtNumeroCel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtNumeroCel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_txtNumeroCel != null))
                {
                    _txtNumeroCel.TextChanged -= txtNumeroCel_TextChanged;
                    _txtNumeroCel.Leave -= txtNumeroCel_Leave;
                    _txtNumeroCel.KeyPress -= txtNumeroCel_KeyPress;
                    _txtNumeroCel.GotFocus -= txtNumeroCel_GotFocus;
                    _txtNumeroCel.Enter -= txtNumeroCel_Enter;
                }

                _txtNumeroCel = value;
                if ((_txtNumeroCel != null))
                {
                    _txtNumeroCel.TextChanged += txtNumeroCel_TextChanged;
                    _txtNumeroCel.Leave += txtNumeroCel_Leave;
                    _txtNumeroCel.KeyPress += txtNumeroCel_KeyPress;
                    _txtNumeroCel.GotFocus += txtNumeroCel_GotFocus;
                    _txtNumeroCel.Enter += txtNumeroCel_Enter;
                }
            }
        }
        private TextBox _txtNumeroCel;
        internal virtual TextBox txtDDDConf
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtDDDConf;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_txtDDDConf != null))
                {
                    _txtDDDConf.Leave -= txtDDDConf_Leave;
                    _txtDDDConf.KeyPress -= txtDDDConf_KeyPress;
                    _txtDDDConf.GotFocus -= txtDDDConf_GotFocus;
                }

                _txtDDDConf = value;
                if ((_txtDDDConf != null))
                {
                    _txtDDDConf.Leave += txtDDDConf_Leave;
                    _txtDDDConf.KeyPress += txtDDDConf_KeyPress;
                    _txtDDDConf.GotFocus += txtDDDConf_GotFocus;
                }
            }
        }
        private TextBox _txtDDDConf;
        internal virtual TextBox txtDDD
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtDDD;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_txtDDD != null))
                {
                    _txtDDD.KeyPress -= txtDDD_KeyPress;
                    _txtDDD.GotFocus -= txtDDD_GotFocus;
                    _txtDDD.Leave -= txtDDD_Leave;
                }

                _txtDDD = value;
                if ((_txtDDD != null))
                {
                    _txtDDD.KeyPress += txtDDD_KeyPress;
                    _txtDDD.GotFocus += txtDDD_GotFocus;
                    _txtDDD.Leave += txtDDD_Leave;
                }
            }
        }
        private TextBox _txtDDD;
        internal virtual Label lblObsValor
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblObsValor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblObsValor = value;
            }
        }
        private Label _lblObsValor;
        internal virtual Button bntSolicitaRecarga
        {
            [DebuggerNonUserCode()]
            get
            {
                return _bntSolicitaRecarga;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_bntSolicitaRecarga != null))
                {
                    _bntSolicitaRecarga.Click -= bntSolicitaRecarga_Click;
                }

                _bntSolicitaRecarga = value;
                if ((_bntSolicitaRecarga != null))
                {
                    _bntSolicitaRecarga.Click += bntSolicitaRecarga_Click;
                }
            }
        }
        private Button _bntSolicitaRecarga;
        internal virtual Button bntFechar
        {
            [DebuggerNonUserCode()]
            get
            {
                return _bntFechar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_bntFechar != null))
                {
                    _bntFechar.Click -= bntFechar_Click;
                }

                _bntFechar = value;
                if ((_bntFechar != null))
                {
                    _bntFechar.Click += bntFechar_Click;
                }
            }
        }
        private Button _bntFechar;
        internal virtual TextBox txtObservacoes
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtObservacoes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_txtObservacoes != null))
                {
                    _txtObservacoes.Leave -= txtObservacoes_Leave;
                    _txtObservacoes.GotFocus -= txtObservacoes_GotFocus;
                }

                _txtObservacoes = value;
                if ((_txtObservacoes != null))
                {
                    _txtObservacoes.Leave += txtObservacoes_Leave;
                    _txtObservacoes.GotFocus += txtObservacoes_GotFocus;
                }
            }
        }
        private TextBox _txtObservacoes;
        internal virtual Label lblDsProduto
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblDsProduto;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblDsProduto = value;
            }
        }
        private Label _lblDsProduto;
        internal virtual Label lblNmProduto
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblNmProduto;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblNmProduto = value;
            }
        }
        private Label _lblNmProduto;
        internal virtual Label Label100
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label100;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label100 = value;
            }
        }
        private Label _Label100;
        internal virtual Label Label7
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label7 = value;
            }
        }
        private Label _Label7;
        internal virtual Label lblDsValor
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblDsValor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblDsValor = value;
            }
        }
        private Label _lblDsValor;
        internal virtual ComboBox cboOperadoras
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cboOperadoras;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_cboOperadoras != null))
                {
                    _cboOperadoras.SelectionChangeCommitted -= cboOperadoras_SelectionChangeCommitted;
                    _cboOperadoras.GotFocus -= cboOperadoras_GotFocus;
                    _cboOperadoras.SelectedIndexChanged -= cboOperadoras_SelectedIndexChanged;
                    _cboOperadoras.Leave -= cboOperadoras_Leave;
                    _cboOperadoras.BackColorChanged -= cboOperadoras_BackColorChanged;
                }

                _cboOperadoras = value;
                if ((_cboOperadoras != null))
                {
                    _cboOperadoras.SelectionChangeCommitted += cboOperadoras_SelectionChangeCommitted;
                    _cboOperadoras.GotFocus += cboOperadoras_GotFocus;
                    _cboOperadoras.SelectedIndexChanged += cboOperadoras_SelectedIndexChanged;
                    _cboOperadoras.Leave += cboOperadoras_Leave;
                    _cboOperadoras.BackColorChanged += cboOperadoras_BackColorChanged;
                }
            }
        }
        private ComboBox _cboOperadoras;
        internal virtual Label Label5
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label5 = value;
            }
        }
        private Label _Label5;
        internal virtual Label Label4
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label4 = value;
            }
        }
        private Label _Label4;
        internal virtual Label Label2
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label2 = value;
            }
        }
        private Label _Label2;
        internal virtual TextBox txtCdCompra
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtCdCompra;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_txtCdCompra != null))
                {
                    _txtCdCompra.Leave -= txtCdCompra_Leave;
                    _txtCdCompra.GotFocus -= txtCdCompra_GotFocus;
                }

                _txtCdCompra = value;
                if ((_txtCdCompra != null))
                {
                    _txtCdCompra.Leave += txtCdCompra_Leave;
                    _txtCdCompra.GotFocus += txtCdCompra_GotFocus;
                }
            }
        }
        private TextBox _txtCdCompra;
        internal virtual TextBox txtValor
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtValor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_txtValor != null))
                {
                    _txtValor.Leave -= txtValor_Leave;
                    _txtValor.KeyPress -= txtValor_KeyPress;
                    _txtValor.GotFocus -= txtValor_GotFocus;
                }

                _txtValor = value;
                if ((_txtValor != null))
                {
                    _txtValor.Leave += txtValor_Leave;
                    _txtValor.KeyPress += txtValor_KeyPress;
                    _txtValor.GotFocus += txtValor_GotFocus;
                }
            }
        }
        private TextBox _txtValor;
        internal virtual ComboBox cboValores
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cboValores;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_cboValores != null))
                {
                    _cboValores.SelectionChangeCommitted -= cboValores_SelectionChangeCommitted;
                    _cboValores.Leave -= cboValores_Leave;
                    _cboValores.GotFocus -= cboValores_GotFocus;
                }

                _cboValores = value;
                if ((_cboValores != null))
                {
                    _cboValores.SelectionChangeCommitted += cboValores_SelectionChangeCommitted;
                    _cboValores.Leave += cboValores_Leave;
                    _cboValores.GotFocus += cboValores_GotFocus;
                }
            }
        }
        private ComboBox _cboValores;
        internal virtual Label lblFormaPgto
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblFormaPgto;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblFormaPgto = value;
            }
        }
        private Label _lblFormaPgto;
        internal virtual ComboBox cboMoedas
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cboMoedas;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _cboMoedas = value;
            }
        }
        private ComboBox _cboMoedas;
        internal virtual ToolStripMenuItem FuncõesGerenciaisToolStripMenuItem
        {
            [DebuggerNonUserCode()]
            get
            {
                return _FuncõesGerenciaisToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _FuncõesGerenciaisToolStripMenuItem = value;
            }
        }
        private ToolStripMenuItem _FuncõesGerenciaisToolStripMenuItem;
        internal virtual ToolStripMenuItem CargaDeOperadorasToolStripMenuItem
        {
            [DebuggerNonUserCode()]
            get
            {
                return _CargaDeOperadorasToolStripMenuItem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_CargaDeOperadorasToolStripMenuItem != null))
                {
                    _CargaDeOperadorasToolStripMenuItem.Click -= CargaDeOperadorasToolStripMenuItem_Click;
                }

                _CargaDeOperadorasToolStripMenuItem = value;
                if ((_CargaDeOperadorasToolStripMenuItem != null))
                {
                    _CargaDeOperadorasToolStripMenuItem.Click += CargaDeOperadorasToolStripMenuItem_Click;
                }
            }
        }
        private ToolStripMenuItem _CargaDeOperadorasToolStripMenuItem;
        internal virtual MenuStrip MenuStrip1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _MenuStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _MenuStrip1 = value;
            }
        }
        private MenuStrip _MenuStrip1;
        internal virtual Label lblCaminho
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblCaminho;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblCaminho = value;
            }
        }
        private Label _lblCaminho;
        internal virtual Label LblInformacao
        {
            [DebuggerNonUserCode()]
            get
            {
                return _LblInformacao;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _LblInformacao = value;
            }
        }
        private Label _LblInformacao;
        internal virtual Label Label3
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label3 = value;
            }
        }
        private Label _Label3;
        internal virtual ComboBox cboTipoRecarga
        {
            [DebuggerNonUserCode()]
            get
            {
                return _cboTipoRecarga;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                if ((_cboTipoRecarga != null))
                {
                    _cboTipoRecarga.SelectionChangeCommitted -= cboTipoRecarga_SelectionChangeCommitted;
                    _cboTipoRecarga.SelectedValueChanged -= cboTipoRecarga_SelectedValueChanged;
                    _cboTipoRecarga.SelectedIndexChanged -= cboTipoRecarga_SelectedIndexChanged;
                }

                _cboTipoRecarga = value;
                if ((_cboTipoRecarga != null))
                {
                    _cboTipoRecarga.SelectionChangeCommitted += cboTipoRecarga_SelectionChangeCommitted;
                    _cboTipoRecarga.SelectedValueChanged += cboTipoRecarga_SelectedValueChanged;
                    _cboTipoRecarga.SelectedIndexChanged += cboTipoRecarga_SelectedIndexChanged;
                }
            }
        }
        private ComboBox _cboTipoRecarga;
        internal virtual Label lblAmbienteHomologacao
        {
            [DebuggerNonUserCode()]
            get
            {
                return _lblAmbienteHomologacao;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _lblAmbienteHomologacao = value;
            }
        }
        private Label _lblAmbienteHomologacao;
    }
}
