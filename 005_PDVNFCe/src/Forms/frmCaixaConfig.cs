using System;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Configuração do caixa no PDV.xml: conexão com a base do PDV (ServerDB, gravada com Crypt2), empresa, filial e caixa e,
    /// quando aberta pela falha da impressora, fabricante, porta e velocidade da impressora.
    /// </summary>
    public partial class frmCaixaConfig : frmModelo
    {
        /// <summary>
        /// When false, the printer group stays hidden and the printer keys in PDV.xml are neither
        /// read nor written.
        /// </summary>
        private readonly bool booImpressora;

        public bool Confirmou { get; private set; }

        public frmCaixaConfig(bool booImpressora)
        {
            InitializeComponent();
            this.booImpressora = booImpressora;
            this.TipoLetra = enumTipoLetra.Ambos;
            grpImpressora.Visible = booImpressora;

            // Binding the enum values makes SelectedItem a boxed enum, which is why Confirma can
            // cast it straight to int.
            cboFabricante.DataSource = Enum.GetValues(typeof(enumImpFabricante));
            cboVelocidade.DataSource = Enum.GetValues(typeof(enumImpVelocidadePorta));
        }

        private void frmCaixaConfig_Load(object sender, EventArgs e)
        {
            txtHost.Text = LeServerDB(PDVXML.SecaoServerDB.Host);
            txtDataBase.Text = LeServerDB(PDVXML.SecaoServerDB.DataBase);
            txtUserName.Text = LeServerDB(PDVXML.SecaoServerDB.UserName);
            txtPassword.Text = LeServerDB(PDVXML.SecaoServerDB.Password);
            txtPort.Text = LeServerDB(PDVXML.SecaoServerDB.Port);
            txtEmpresa.Text = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Empresa);
            txtFilial.Text = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Filial);
            txtCaixa.Text = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Caixa);

            if (booImpressora)
            {
                string strFabricante = clsFuncoes.GetConfig(PDVXML.Impressora, PDVXML.SecaoImpressora.Fabricante);
                string strVelocidade = clsFuncoes.GetConfig(PDVXML.Impressora, PDVXML.SecaoImpressora.VelocidadePorta);
                // An empty value means the key was never saved, so the combo keeps its default
                // selection. The stored text is the enum's integer value.
                if (strFabricante != "") cboFabricante.SelectedItem = (enumImpFabricante)strFabricante.ToInt32();
                if (strVelocidade != "") cboVelocidade.SelectedItem = (enumImpVelocidadePorta)strVelocidade.ToInt32();
                txtPortaImpressora.Text = clsFuncoes.GetConfig(PDVXML.Impressora, PDVXML.SecaoImpressora.PortaImpressora);
            }
        }

        // Um valor que não foi gravado com Crypt2 (arquivo errado) aparece em branco para ser digitado de novo.
        private static string LeServerDB(string strChave)
        {
            try
            {
                return clsFuncoes.DeCrypt2(clsFuncoes.GetConfig(PDVXML.ServerDB, strChave));
            }
            catch (FormatException)
            {
                return "";
            }
        }

        public override void Confirma()
        {
            // Mesma regra de AbreConexao para a base local: só a senha pode ficar em branco.
            if (txtHost.Text.Trim() == "" || txtDataBase.Text.Trim() == "" || txtUserName.Text.Trim() == "" || txtPort.Text.Trim() == ""
                || txtEmpresa.Text.ToInt32() <= 0 || txtFilial.Text.ToInt32() <= 0 || txtCaixa.Text.ToInt32() <= 0)
            {
                clsFuncoes.Advertencia("Informe servidor, base de dados, usuário, porta, empresa, filial e caixa.");
                txtHost.Focus();
                return;
            }

            clsFuncoes.SetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Host, clsFuncoes.Crypt2(txtHost.Text.Trim()));
            clsFuncoes.SetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.DataBase, clsFuncoes.Crypt2(txtDataBase.Text.Trim()));
            clsFuncoes.SetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.UserName, clsFuncoes.Crypt2(txtUserName.Text.Trim()));
            // The password alone is saved without Trim, so leading or trailing spaces stay part of
            // it.
            clsFuncoes.SetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Password, clsFuncoes.Crypt2(txtPassword.Text));
            clsFuncoes.SetConfig(PDVXML.ServerDB, PDVXML.SecaoServerDB.Port, clsFuncoes.Crypt2(txtPort.Text.Trim()));
            // Saving the converted number normalizes the text, so "007" is stored as "7".
            clsFuncoes.SetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Empresa, txtEmpresa.Text.ToInt32().ToString());
            clsFuncoes.SetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Filial, txtFilial.Text.ToInt32().ToString());
            clsFuncoes.SetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Caixa, txtCaixa.Text.ToInt32().ToString());

            if (booImpressora)
            {
                // Stored as the integer value, which is the form Load casts back to the enum.
                clsFuncoes.SetConfig(PDVXML.Impressora, PDVXML.SecaoImpressora.Fabricante, ((int)cboFabricante.SelectedItem).ToString());
                clsFuncoes.SetConfig(PDVXML.Impressora, PDVXML.SecaoImpressora.VelocidadePorta, ((int)cboVelocidade.SelectedItem).ToString());
                clsFuncoes.SetConfig(PDVXML.Impressora, PDVXML.SecaoImpressora.PortaImpressora, txtPortaImpressora.Text.Trim());
            }

            // This is set only after every key is written, so the caller can tell a save from a
            // plain close.
            Confirmou = true;
            Close();
        }
    }
}
