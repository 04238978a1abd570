using System;
using System.Data;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Escolha entre vários clientes encontrados. Fechada sem escolha, ClienteSelecionado é uma
    /// linha vazia (código 0).
    /// </summary>
    public partial class frmListaClientesEncontrados : frmModelo
    {
        public enum tipoExibicao
        {
            clientePBM
        }

        private readonly DataTable dtClientes;

        public DataRow ClienteSelecionado { get; private set; }

        public frmListaClientesEncontrados(DataSet dsClientes, tipoExibicao eTipo)
        {
            InitializeComponent();
            dtClientes = dsClientes.Tables[0];
            // Starts as a detached new row of the same table, so callers can read its columns
            // without a null check.
            ClienteSelecionado = dtClientes.NewRow();
            lblTitulo.Text = eTipo == tipoExibicao.clientePBM ? "Clientes da PBM encontrados" : string.Empty;
        }

        private void frmListaClientesEncontrados_Load(object sender, EventArgs e)
        {
            foreach (DataRow dr in dtClientes.Rows)
                grvClientes.Rows.Add(dr["cd_cli"], dr["rz_cli"], dr["cd_conv"], dr["ds_conv"]);
            grvClientes.Focus();
        }

        private void grvClientes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Confirma();
        }

        public override void Confirma()
        {
            // With an empty list there is no current row, so the form stays open.
            if (grvClientes.CurrentRow == null) return;
            // Grid index equals table index only because Load adds exactly one grid row per table
            // row, in table order.
            ClienteSelecionado = dtClientes.Rows[grvClientes.CurrentRow.Index];
            Close();
        }
    }
}
