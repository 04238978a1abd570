/*
 * Provides a lookup window for products or clients, chosen by the enumPesq value passed to the
 * constructor. It fills a grid from the database and returns the picked row through read-only
 * properties. Products are searched automatically as the text box grows; clients are searched only
 * on F6, on the button, or when focus leaves the text box. Each search rebinds the grid columns to
 * its query's field names and loads the reader into a fresh DataTable. Choosing a row stores its
 * code (and, for clients, its name and agreement code) and disposes the form. The caller reads the
 * properties afterwards, where 0 and null mean nothing was picked.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PersistenciaDB.Produtos;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using System.Windows;


namespace PDVNFCe.Forms
{
    public partial class frmPesquisas : Form
    {
        enumPesq _ePesq;
        long _lngCdRetorno = 0;
        long _lngCdConvRetorno = 0;
        string _strDescRetorno;

        public frmPesquisas(Objetos.enumPesq ePesquisa)
        {
            InitializeComponent();
            _ePesq = ePesquisa;

            if (_ePesq == enumPesq.ePesqClientes)
            {
                // Columns 2 and 3 hold the client's agreement code and description. They stay
                // hidden for products, and the F6 button is shown only for clients.
                grvPesq.Columns[2].Visible = true;
                grvPesq.Columns[3].Visible = true;
                btnPesquisarClientes.Visible = true;
            }
        }

        public frmPesquisas()
        {
            InitializeComponent();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        public long lngCdRetorno
        {
            get { return _lngCdRetorno; }
        }
        public long lngCdConvRetorno
        {
            get { return _lngCdConvRetorno; }
        }
        public string strDescRetorno
        {
            get { return _strDescRetorno; }
        }

        private void PesquisaProdutos(string sDsProd)
        {
            IDataReader dr = null;
            try
            {
                Produto p = new Produto(Objetos.clsObjetos.CN);
                DataTable dt = new DataTable();

                // Blank input returns before the grid is touched, so the previous results remain.
                // The finally block still runs, with a null reader.
                if (sDsProd.Trim().Equals(""))
                    return;

                // If the query reports failure, dt stays empty, and binding it clears the grid.
                if (p.getProdutosPequisa(ref dr, sDsProd))
                {
                    // Columns are bound by field name, so these names must match the column names
                    // the query returns.
                    grvPesq.Columns[0].DataPropertyName = "cd_prod";
                    grvPesq.Columns[1].DataPropertyName = "ds_usual";

                    dt.Load(dr);
                }

                grvPesq.DataSource = dt;
                grvPesq.Refresh();
                grvPesq.ClearSelection();

                dt = null;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Falha ao pesquisar produto. \n Erro : " + ex.Message);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
            }
        }
        private void PesquisaClientes(string sDsCli)
        {
            IDataReader dr = null;
            try
            {
                DataTable dt = new DataTable();

                if (sDsCli.Trim().Equals(""))
                    return;

                if (getClientesPequisa(ref dr, sDsCli))
                {
                    grvPesq.Columns[0].DataPropertyName = "cd_cli";
                    grvPesq.Columns[1].DataPropertyName = "rz_cli";
                    grvPesq.Columns[2].DataPropertyName = "cd_conv";
                    grvPesq.Columns[3].DataPropertyName = "ds_conv";

                    dt.Load(dr);
                }

                grvPesq.DataSource = dt;
                grvPesq.Refresh();
                grvPesq.ClearSelection();

                dt = null;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Falha ao pesquisar clientes. \n Erro : " + ex.Message);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
            }
        }

        public bool getClientesPequisa(ref IDataReader drRet, string sDsCLientes = "")
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append(" select rc_cli.cd_cli,  rc_cli.rz_cli, rc_cli_conv.cd_conv, rc_cli_conv.ds_conv ");
            sbSql.Append(" from rc_cli_conv_rc_cli  ");
            sbSql.Append("     inner join rc_cli on rc_cli.cd_cli = rc_cli_conv_rc_cli.cd_cli  ");
            sbSql.Append("     inner join rc_cli_conv on rc_cli_conv.cd_conv = rc_cli_conv_rc_cli.cd_conv ");

            // A non-empty filter becomes a prefix match with ilike, which is case-insensitive in
            // PostgreSQL; for example, MAR matches both MARIA and Maria. Apostrophes are doubled
            // so the text stays inside the quoted literal. An empty string adds no WHERE, so the
            // query lists every client linked to an agreement through the inner joins.
            if (!sDsCLientes.Equals(""))
                sDsCLientes = " WHERE rc_cli.rz_cli ilike '" + sDsCLientes.Trim().Replace("'", "''") + "%' ";

            sbSql.Append(sDsCLientes);

            if (clsObjetos.CN.getReg(ref drRet, sbSql, false))
                return true;
            else
                return false;
        }

        private void frmPesquisas_Load(object sender, EventArgs e)
        {
            if (_ePesq == enumPesq.ePesqProdutos)
            {
                this.Text = "Pesquisa de produtos";
                this.lblTitulo.Text = "Pesquisa de produtos";
            }
            else if (_ePesq == enumPesq.ePesqClientes)
            {
                this.Text = "Pesquisa de clientes";
                this.lblTitulo.Text = "Pesquisa de clientes";
            }
        }

        private void txtPesq_TextChanged(object sender, EventArgs e)
        {
            // Products are looked up only when the length is a multiple of three. DivRem gives
            // quotient and remainder, and the quotient is at least 1 here, so a nonzero remainder
            // exits. For example, 4 characters gives 1 remainder 1 and returns, while 6 gives 2
            // remainder 0 and searches. Client mode never searches from here.
            if (txtPesq.Text.Length >= 3)
            {

                try
                {
                    long lngTeste = 0;
                    if (Math.DivRem(txtPesq.Text.Length.ToLong(), 3L, out lngTeste) > 0 && lngTeste > 0)
                        return;
                }
                catch (Exception)
                {
                    return;
                }


                if (_ePesq == enumPesq.ePesqProdutos)
                    PesquisaProdutos(txtPesq.Text);

            }
        }

        private void frmPesquisas_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Because KeyPreview is set, every keypress in the form passes through
            // clsFuncoes.Enter first, with the uppercase mode selected.
            clsFuncoes.Enter(e, enumTipoLetra.Maiuscula);
        }

        private void grvPesq_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void grvPesq_KeyDown(object sender, KeyEventArgs e)
        {
            if (grvPesq.CurrentRow == null)
                return;

            // Up on the first row sends focus back to the text box. Together with Down in the text
            // box, this lets the keyboard move between the two.
            if (e.KeyCode == Keys.Up && grvPesq.CurrentRow.Index == 0)
                txtPesq.Focus();

            if (e.KeyCode == Keys.Return && grvPesq.CurrentRow != null)
                if (grvPesq.CurrentRow.Cells[0].Value != null)
                {
                    _lngCdRetorno = grvPesq.CurrentRow.Cells[0].Value.ToLong();

                    if (_ePesq == enumPesq.ePesqClientes)
                    {
                        _strDescRetorno = grvPesq.CurrentRow.Cells[1].Value.ToString();
                        _lngCdConvRetorno = grvPesq.CurrentRow.Cells[2].Value.ToLong();
                    }


                    // Dispose closes the window; the stored fields remain readable by the caller
                    // afterwards.
                    this.Dispose();
                }
        }

        private void grvPesq_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A negative row index means the header was double-clicked, so it is ignored.
                if (e.RowIndex < 0)
                    return;



                _lngCdRetorno = grvPesq.CurrentRow.Cells[0].Value.ToLong();
                // Only a client pick also reads the name and agreement code and disposes the form.
                // A product double-click stores the code and leaves the window open.
                if (_ePesq == enumPesq.ePesqClientes)
                {
                    _strDescRetorno = grvPesq.CurrentRow.Cells[1].Value.ToString();
                    _lngCdConvRetorno = grvPesq.CurrentRow.Cells[2].Value.ToLong();

                    this.Dispose();
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message);
            }


        }

        private void frmPesquisas_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F6:
                    if (_ePesq == enumPesq.ePesqClientes)
                        PesquisaClientes(txtPesq.Text);
                    break;
                // Escape and F12 close the form without setting any return value, so the caller
                // sees 0 and null.
                case Keys.Escape:
                case Keys.F12:
                    this.Dispose();
                    break;
                default:
                    break;
            }
        }

        private void txtPesq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
                grvPesq.Focus();
        }

        private void txtPesq_Leave(object sender, EventArgs e)
        {
            // In client mode, leaving the text box also runs the search, so tabbing away refreshes
            // the grid.
            if (_ePesq == enumPesq.ePesqClientes)
                PesquisaClientes(txtPesq.Text);
        }

        private void btnPesquisarClientes_Click(object sender, EventArgs e)
        {
            if (_ePesq == enumPesq.ePesqClientes)
                PesquisaClientes(txtPesq.Text);
        }
    }

}
