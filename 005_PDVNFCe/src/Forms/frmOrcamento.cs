using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Busca um orçamento (est_orc com seus itens est_orc_cpl) pelo número e, confirmado, deixa-o em
    /// clsObjetos.dsOrcamento, uma linha por item, para a tela de vendas carregar. Na venda PBM
    /// o cliente da PBM vem do convênio corporativo ou do cadastro de clientes da PBM.
    /// </summary>
    public partial class frmOrcamento : frmModelo
    {
        private readonly clsOperTEF objOperTEF;
        private DataSet dsOrc;

        public bool Confirmou { get; private set; }
        /// <summary>
        /// CodigoClientePbm, ConvenioCodigo and the flag below are set by the caller before
        /// Confirma, for the corporate agreement case.
        /// </summary>
        public long CodigoClientePbm { get; set; }
        public long ConvenioCodigo { get; set; }
        public bool VendaConvenioCorporativoFuncionalCard { get; set; }

        public frmOrcamento()
        {
            InitializeComponent();
        }

        public frmOrcamento(clsOperTEF objOperTEF) : this()
        {
            this.objOperTEF = objOperTEF;
        }

        /// <summary>
        /// A fixed budget: the box is read-only and Load searches it at once.
        /// </summary>
        public frmOrcamento(long lngCdOrc, bool ehPBMDelivery) : this()
        {
            txtCdOrc.Text = lngCdOrc.ToString();
            txtCdOrc.ReadOnly = true;
            lblTipo.Text = ehPBMDelivery ? "PBM DELIVERY" : string.Empty;
        }

        private void frmOrcamento_Load(object sender, EventArgs e)
        {
            // Only a positive number already in the box, as set by the lngCdOrc constructor,
            // triggers a search on load.
            if (txtCdOrc.Text.ToLong() > 0)
                BuscaOrcamento();
            txtCdOrc.Focus();
        }

        private void txtCdOrc_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                BuscaOrcamento();
                return;
            }
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private bool BuscaOrcamento()
        {
            StringBuilder strSql = new StringBuilder();
            DataSet ds = new DataSet();

            // Cleared first, so a failed search leaves nothing from the previous budget to
            // confirm.
            dsOrc = null;
            grvItens.Rows.Clear();
            lblCliente.Text = string.Empty;
            lblTotal.Text = string.Empty;

            strSql.Append(" SELECT o.*, i.* FROM est_orc o");
            strSql.Append(" INNER JOIN est_orc_cpl i ON i.cd_emp = o.cd_emp AND i.cd_filial = o.cd_filial AND i.cd_orc = o.cd_orc");
            strSql.Append(" WHERE o.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND o.cd_filial = " + clsObjetos.intCdFilial.ToString());
            // Only the numeric value of the box goes into the query text.
            strSql.Append(" AND o.cd_orc = " + txtCdOrc.Text.ToLong().ToString());
            // Only budgets with sts_orc '0' or '3' can be loaded.
            strSql.Append(" AND o.sts_orc in ('0', '3')");
            strSql.Append(" ORDER BY i.cd_it");

            // On failure dsOrc stays null, so Confirma will search again.
            if (!clsObjetos.CN.getReg(ref ds, strSql, 1))
            {
                clsFuncoes.Advertencia("Orçamento não encontrado.");
                return false;
            }

            double dblTotal = 0;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                grvItens.Rows.Add(dr["cd_prod"], dr["ds_usual"], dr["qt"].ToDouble().Formatar("N3"), dr["vlr_it"].ToDouble().Formatar("N2"), dr["vlr_tot_it"].ToDouble().Formatar("N2"));
                // The total is the sum of vlr_tot_it as read, e.g. 10.50 + 4.25 gives 14.75.
                dblTotal += dr["vlr_tot_it"].ToDouble();
            }
            // Every joined row repeats the est_orc columns, so the first row gives the client.
            lblCliente.Text = ds.Tables[0].Rows[0]["nm_cli"].ToString();
            lblTotal.Text = dblTotal.Formatar("N2");
            dsOrc = ds;
            return true;
        }

        public override void Confirma()
        {
            // Searches here when nothing is loaded yet, e.g. a number typed without Enter.
            if (dsOrc == null && !BuscaOrcamento())
                return;

            // The PBM client is asked only when the form was built with a TEF operation. A result
            // of 0 aborts and keeps the form open.
            if (objOperTEF != null && !VendaConvenioCorporativoFuncionalCard)
            {
                CodigoClientePbm = new Cliente(clsObjetos.CN).GetClienteCliPbm(this, objOperTEF.RespAutPBM.eTipoPBM);
                if (CodigoClientePbm == 0)
                    return;
            }

            if (VendaConvenioCorporativoFuncionalCard)
            {
                // The caller's agreement and client codes overwrite the values read from the
                // database on every item row.
                foreach (DataRow dr in dsOrc.Tables[0].Rows)
                {
                    dr["cd_conv"] = ConvenioCodigo;
                    dr["cd_cli"] = CodigoClientePbm;
                }
            }

            clsObjetos.dsOrcamento = dsOrc;
            Confirmou = true;
            Close();
        }
    }
}
