/*
 * Lets the operator pick a discount partner from glb_parceiro and exposes its code, description,
 * endpoint, identifier and registration flag as read-only properties. On Load, BuscaParceiros
 * binds every partner with a code above zero to the grid. A double-click or Confirma runs
 * RetornaParceiro, which copies the selected row into the properties and then disposes and closes
 * the form. CarregaParceiro fills the same properties straight from the database for a given id,
 * without the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    public partial class frmHubDescontos : PDVNFCe.Forms.frmModelo
    {
        #region Propriedades

        /// <summary>
        /// All five stay null until RetornaParceiro or CarregaParceiro assigns them, and both set
        /// them as strings via ToString.
        /// </summary>
        public string CodParceiro { get; private set; }
        public string DescricaoParceiro { get; private set; }

        public string EndpointParceiro { get; private set; }
        public string IdentificadorParceiro { get; private set; }

        public string ExigeCadastro { get; private set; }

        #endregion

        #region Construtor

        public frmHubDescontos()
        {
            InitializeComponent();
            AjustaTela();
        }
        #endregion

        #region Funções
        public void CarregaParceiro(int idParceiro)
        {
            // The int id is formatted straight into the text, so 7 yields WHERE CD_PARCEIRO = 7.
            var strSql = string.Format(@"SELECT CD_PARCEIRO
                                 , DS_PARCEIRO
                                 , ENDPOINT_PARCEIRO
                                 , EXIGE_CADASTRO
                                 , CD_IDENTIFICADOR
                               FROM GLB_PARCEIRO
                               WHERE CD_PARCEIRO = {0}", idParceiro);

            var ds = new DataSet();
            clsObjetos.CN.getReg(ref ds, new StringBuilder(strSql), 1);
            // Only the first row is read, and an id with no row makes Rows[0] throw. DataRow
            // lookup by column name ignores case, so cd_parceiro finds CD_PARCEIRO.
            this.CodParceiro = ds.Tables[0].Rows[0]["cd_parceiro"].ToString();
            this.DescricaoParceiro = ds.Tables[0].Rows[0]["DS_PARCEIRO"].ToString();
            this.EndpointParceiro = ds.Tables[0].Rows[0]["ENDPOINT_PARCEIRO"].ToString();
            this.IdentificadorParceiro = ds.Tables[0].Rows[0]["CD_IDENTIFICADOR"].ToString();
            this.ExigeCadastro = ds.Tables[0].Rows[0]["EXIGE_CADASTRO"].ToString();
        }


        private void AjustaTela()
        {
            ButtonConfirma = true;
            ButtonFecha = false;
            UtilizaLogoMarca = true;

            btnConfirma.BackColor = Color.FromArgb(91, 46, 144);//Custom
            btnConfirma.Size = new Size(117, 45);
            btnConfirma.ForeColor = Color.FromArgb(255, 178, 0);
            btnConfirma.Text = "&Confirma (F2)";

            btnFechar.BackColor = Color.FromArgb(91, 46, 144);
            btnFechar.ForeColor = Color.FromArgb(255, 178, 0);
        }

        private void BuscaParceiros()
        {
            DataSet ds = new DataSet();

            // The aliases equal the grid columns' DataPropertyName values, which is how binding
            // places each field; codes of zero or below are left out.
            string strSql = @"SELECT cd_parceiro       AS codigo
                                 , ds_parceiro       AS descricao
                                 , endpoint_parceiro AS endpoint
                                 , cd_identificador  AS identificador
                                 , exige_cadastro    AS exigeCadastro

                               FROM glb_parceiro
                               WHERE cd_parceiro > 0
                               ORDER BY cd_parceiro;";

            clsObjetos.CN.getReg(ref ds, new StringBuilder(strSql), 1);
            dgvParceiros.DataSource = ds.Tables[0];
        }

        private void RetornaParceiro()
        {
            // MultiSelect is off with full-row selection, so SelectedRows[0] is the single chosen
            // row; with nothing selected the index throws.
            this.CodParceiro = this.dgvParceiros.SelectedRows[0].Cells["codigo"].Value.ToString();
            this.DescricaoParceiro = this.dgvParceiros.SelectedRows[0].Cells["descricao"].Value.ToString();
            this.EndpointParceiro = this.dgvParceiros.SelectedRows[0].Cells["endpoint"].Value.ToString();
            this.IdentificadorParceiro = this.dgvParceiros.SelectedRows[0].Cells["identificador"].Value.ToString();
            this.ExigeCadastro = this.dgvParceiros.SelectedRows[0].Cells["exigeCadastro"].Value.ToString();

            // Properties are filled before Dispose and Close, so the caller can still read them
            // once the form is gone.
            this.Dispose();
            this.Close();
        }

        #endregion

        #region Eventos

        private void dgvParceiros_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.RetornaParceiro();
        }
        public override void Confirma()
        {
            this.RetornaParceiro();
        }

        private void frmHubDescontos_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.F2) btnConfirma.PerformClick();
        }

        private void frmHubDescontos_Load(object sender, EventArgs e)
        {
            this.BuscaParceiros();
        }
        #endregion
    }
}
