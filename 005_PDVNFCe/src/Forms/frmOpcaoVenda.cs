/*
 * Shows a dialog where the operator types one numeric sale option. The options list is built from
 * the enumOpcaoDeVenda descriptions, and the Fidelize entry is left out unless the branch
 * parameter enables it. The constructor reparents the labels and text box onto the inner frame
 * picture, places the text box next to its prompt label and fills the list. Confirma checks the
 * typed number against the enum and the same parameter, then stores it, sets the confirmed flag
 * and disposes the form, so callers read intOpcaoVenda and Confirmou afterwards.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmOpcaoVenda : frmModelo
    {
        #region Variaveis Locais
        /// <summary>
        /// Stays 0 unless Confirma accepts an option.
        /// </summary>
        public int intOpcaoVenda = 0;
        #endregion

        #region Construtor
        public frmOpcaoVenda()
        {
            InitializeComponent();

            txtCdOpcao.Text = "1";

            try
            {
                clsFuncoes.ControlParent(this.picPrincipal, this.pictureBox1);
                clsFuncoes.ControlParent(this.pictureBox1, this.lblOpcao1);
                clsFuncoes.ControlParent(this.pictureBox1, this.lblTitleConvenio);
                clsFuncoes.ControlParent(this.pictureBox1, this.lblOpcoesConvenio);
                clsFuncoes.ControlParent(this.pictureBox1, this.txtCdOpcao);

                // Moves the box so its left edge starts at the prompt label's right edge, keeping
                // its current vertical position.
                txtCdOpcao.Location = new Point(lblOpcao1.Location.X + lblOpcao1.Size.Width, txtCdOpcao.Location.Y);

                PreencheDadosConvenio();
            }
            catch (Exception ex)
            {
                // A failure while reparenting or filling the list is reported through Critica, and
                // the form keeps its designer text.
                clsFuncoes.Critica(ex.Message, ex);
            }
        }

        #endregion

        #region Propriedades
        public bool _bConfirmou = false;
        public bool Confirmou
        {
            get { return _bConfirmou; }
            set { _bConfirmou = value; }
        }

        #endregion

        #region Eventos

        private void frmOpcaoVenda_Load(object sender, EventArgs e)
        {
            txtCdOpcao.Focus();
        }

        private void txtCdOpcao_Enter(object sender, EventArgs e)
        {
            txtCdOpcao.SelectAll();
        }

        private void txtCdOpcao_KeyPress(object sender, KeyPressEventArgs e)
        {
            // SoNumeros is called with no decimal separator option; together with MaxLength 1, the
            // box holds at most one character.
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        #endregion
        #region Metodos

        private void PreencheDadosConvenio()
        {
            StringBuilder strOpcoes = new StringBuilder();

            var nomeFidelize = Fidelize.getNomeFidelize();
            
            //Colocando no label as opções da venda com convenio
            foreach (var value in Enum.GetValues(typeof(enumOpcaoDeVenda)))
            {
                var strOpcao = ((enumOpcaoDeVenda)value).GetDescription();

                // If the branch is not enabled, Fidelize is skipped entirely. If it is enabled and
                // a name exists, the text becomes the enum's integer value (GetHashCode of an enum
                // returns it) followed by that name.
                if ((enumOpcaoDeVenda)value == enumOpcaoDeVenda.convenioFidelize)
                {
                    if (clsParametros.FIDELIZE_LIBERADO_PARA_FILIAL)
                    {
                        if(!string.IsNullOrEmpty(nomeFidelize))
                            strOpcao = enumOpcaoDeVenda.convenioFidelize.GetHashCode() + " - " + nomeFidelize;
                    }
                    else
                        continue;
                }

                strOpcoes.AppendLine(strOpcao);
            }

            lblOpcoesConvenio.Text = strOpcoes.ToString();
        }

        private void txtCdOpcao_TextChanged(object sender, EventArgs e)
        {
            // Selecting the single character lets the next keystroke replace it, which MaxLength 1
            // would otherwise block.
            if (txtCdOpcao.Text.Trim().Length == 1)
            {
                txtCdOpcao.SelectAll();
            }
        }

        #endregion

        public override void Confirma()
        {
            bool bValido = true;

            // Any number that is not a defined enumOpcaoDeVenda value is rejected.
            if(!Enum.IsDefined(typeof(enumOpcaoDeVenda), txtCdOpcao.Text.ToInt32()))
                bValido = false;

            // Fidelize is also rejected when it is not enabled for the branch, matching its
            // absence from the list.
            if (txtCdOpcao.Text.ToInt32() == enumOpcaoDeVenda.convenioFidelize.GetHashCode() && 
                !clsParametros.FIDELIZE_LIBERADO_PARA_FILIAL)
                bValido = false;

            if (!bValido)
            {
                clsFuncoes.Advertencia("Opção inválida.");
                txtCdOpcao.Focus();
            }
            else
            {
                intOpcaoVenda = txtCdOpcao.Text.ToInt32();

                _bConfirmou = true;

                // Confirmou and intOpcaoVenda stay readable on the instance after Dispose.
                this.Dispose();
            }
        }
    }
}
