/*
 * Picks a movement date and writes the summary map for it through MovimentoCaixa.GravaMapaResumo.
 * On load the last cash movement date is looked up and, when one is found, prefilled in the field.
 * That date then becomes the upper limit for the entry; when none is found, today's date is the
 * limit. The same check runs when the field loses focus and before saving, and only a passing
 * check saves and closes the form.
 */
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public class frmMapaResumo : Form
    {
        private GroupBox groupBox5;
        private Button bntConfigPinpad;
        private Label label1;
        private Button btnGravar;
        public MaskedTextBox mskDataMov;
        private IContainer components = null;

        public frmMapaResumo()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Filled in Load and read by ValidaData to choose the date limit.
        /// </summary>
        private DateTime dataUltimoMovimento;
        private bool dataUltimoMovimentoEncontrada;

        private void frmMapaResumo_Load(object sender, EventArgs e)
        {
            mskDataMov.Mask = "00/00/0000";
            mskDataMov.MaxLength = 10;
            dataUltimoMovimento = new DateTime();
            dataUltimoMovimentoEncontrada = MovimentoCaixa.ObtemDataUltimoMovimento(ref dataUltimoMovimento);
            if (dataUltimoMovimentoEncontrada)
            {
                mskDataMov.Text = dataUltimoMovimento.FormatarData("dd/MM/yyyy");
            }
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            if (ValidaData())
            {
                MovimentoCaixa.GravaMapaResumo(mskDataMov.Text.ToDate());
                this.Close();
            }
        }

        private bool ValidaData()
        {
            // Example: if the last movement was on the 15th, the 16th is rejected while the 15th
            // or earlier passes.
            DateTime dataLimite = dataUltimoMovimentoEncontrada ? dataUltimoMovimento : clsFuncoes.GetData().ToDate();
            bool retorno = false;

            if (!mskDataMov.Text.IsDate())
            {
                clsFuncoes.Advertencia("Data do movimento inválida.");
            }
            else if (mskDataMov.Text.ToDate() > dataLimite)
            {
                clsFuncoes.Advertencia("A data deve ser inferior ou igual a data do último movimento e menor que a data atual.");
            }
            else
            {
                retorno = true;
            }
            // Focus returns to the field on any failure, so the operator corrects it in place.
            if (!retorno)
            {
                mskDataMov.Focus();
            }
            return retorno;
        }

        private void mskDataMov_Leave(object sender, EventArgs e)
        {
            ValidaData();
        }

        private void frmMapaResumo_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so F2 saves from any field through the same validation as the
            // button.
            if (e.KeyCode == Keys.F2)
            {
                btnGravar_Click(null, null);
            }

        }

        private void bntConfigPinpad_Click(object sender, EventArgs e)
        {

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
            this.groupBox5 = new GroupBox();
            this.mskDataMov = new MaskedTextBox();
            this.btnGravar = new Button();
            this.label1 = new Label();
            this.bntConfigPinpad = new Button();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.mskDataMov);
            this.groupBox5.Controls.Add(this.btnGravar);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.bntConfigPinpad);
            this.groupBox5.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            this.groupBox5.ForeColor = Color.Navy;
            this.groupBox5.Location = new Point(2, 12);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(241, 185);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Pin Pad";
            // 
            // mskDataMov
            // 
            this.mskDataMov.Location = new Point(80, 80);
            this.mskDataMov.Name = "mskDataMov";
            this.mskDataMov.Size = new Size(88, 22);
            this.mskDataMov.TabIndex = 14;
            this.mskDataMov.Leave += new EventHandler(this.mskDataMov_Leave);
            // 
            // btnGravar
            // 
            this.btnGravar.ForeColor = Color.Navy;
            this.btnGravar.Location = new Point(152, 154);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new Size(82, 25);
            this.btnGravar.TabIndex = 12;
            this.btnGravar.Text = "Gravar";
            this.btnGravar.UseVisualStyleBackColor = true;
            this.btnGravar.Click += new EventHandler(this.btnGravar_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point(77, 63);
            this.label1.Name = "label1";
            this.label1.Size = new Size(95, 14);
            this.label1.TabIndex = 11;
            this.label1.Text = "Data Movimento";
            // 
            // bntConfigPinpad
            // 
            this.bntConfigPinpad.Location = new Point(0, 0);
            this.bntConfigPinpad.Name = "bntConfigPinpad";
            this.bntConfigPinpad.Size = new Size(109, 23);
            this.bntConfigPinpad.TabIndex = 13;
            this.bntConfigPinpad.Text = "Mapa Resumo";
            this.bntConfigPinpad.Click += new EventHandler(this.bntConfigPinpad_Click);
            // 
            // frmMapaResumo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.InactiveCaption;
            this.ClientSize = new Size(247, 200);
            this.Controls.Add(this.groupBox5);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMapaResumo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Grava Mapa Resumo";
            this.Load += new EventHandler(this.frmMapaResumo_Load);
            this.KeyUp += new KeyEventHandler(this.frmMapaResumo_KeyUp);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
