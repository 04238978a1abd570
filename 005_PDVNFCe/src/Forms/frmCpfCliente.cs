using System;
using System.Data;
using System.Windows.Forms;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Escolha de um entre os clientes (rc_cli) que atendem ao código, CPF e parte do nome
    /// informados; CPF fica null quando a tela é fechada sem escolha.
    /// </summary>
    public partial class frmCpfCliente : frmModelo
    {
        private readonly string strCodigo;
        private readonly string strCpf;
        private readonly string strNome;

        public string CPF { get; private set; }

        public frmCpfCliente(string strCodigo, string strCpf, string strNome)
        {
            InitializeComponent();
            this.strCodigo = strCodigo;
            this.strCpf = strCpf;
            this.strNome = strNome;
        }

        private void frmCpfCliente_Load(object sender, EventArgs e)
        {
            foreach (DataRow dr in BuscaClientes().Rows)
                grvClientes.Rows.Add(dr["codigo"], dr["nome"], dr["cpf"]);
            grvClientes.Focus();
        }

        /// <summary>
        /// An empty or null filter disables its condition. The name match is a case-sensitive
        /// substring match. At most 200 rows come back, ordered by code.
        /// </summary>
        private DataTable BuscaClientes()
        {
            // Builds its own connection from the fields of clsObjetos.CN instead of reusing that
            // object.
            NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder
            {
                Host = clsObjetos.CN.sServer, Port = clsObjetos.CN.sPort.ToInt32(), Database = clsObjetos.CN.sDataBase,
                Username = clsObjetos.CN.sUser, Password = clsObjetos.CN.sPasswd
            };
            using (NpgsqlConnection cn = new NpgsqlConnection(csb.ConnectionString))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(
                "SELECT cd_cli AS codigo, nm_fant AS nome, cgc_cpf AS cpf FROM rc_cli" +
                " WHERE (@nome = '' OR nm_fant LIKE '%' || @nome || '%')" +
                " AND (@codigo = '' OR CONCAT(cd_cli) = @codigo)" +
                " AND (@cpf = '' OR cgc_cpf = @cpf)" +
                " ORDER BY cd_cli LIMIT 200", cn))
            {
                da.SelectCommand.Parameters.AddWithValue("nome", strNome ?? string.Empty);
                da.SelectCommand.Parameters.AddWithValue("codigo", strCodigo ?? string.Empty);
                da.SelectCommand.Parameters.AddWithValue("cpf", strCpf ?? string.Empty);
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself.
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// A double-click acts like F2.
        /// </summary>
        private void grvClientes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Confirma();
        }

        public override void Confirma()
        {
            if (grvClientes.CurrentRow == null) return;
            // Column 2 is CPF, per the designer order Codigo, Nome, Cpf. A DBNull cell yields an
            // empty string.
            CPF = grvClientes.CurrentRow.Cells[2].Value.ToString();
            Close();
        }
    }
}
