using System;
using System.Data;
using System.Text;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recebimento com vale compras da fidelidade (troca de pontos): lista os vales do cliente
    /// (RC_CLI_FIDELI_VALE_COMPRA) ainda não usados em venda não cancelada e vincula o escolhido à venda.
    /// </summary>
    public partial class frmRecebtoValeCompras : frmModelo
    {
        public string _cpfClienteValeCompra = string.Empty;

        private readonly double _dblVlrMaximo;
        private readonly int _intCdCli;

        public frmRecebtoValeCompras(double dblVlrRestante, int intCdCli)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            _dblVlrMaximo = dblVlrRestante;
            _intCdCli = intCdCli;
            lblRestante.Text = "Valor restante: " + dblVlrRestante.Formatar();
        }

        private void frmRecebtoValeCompras_Load(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT v.cd_ctr_vale_cp, v.nr_autorizador, v.vlr_vale_cp, c.cgc_cpf");
            sbSql.Append(" FROM rc_cli_fideli_vale_compra v");
            sbSql.Append(" INNER JOIN rc_cli c ON c.cd_emp = v.cd_emp AND c.cd_cli = v.cd_cli");
            sbSql.Append(" WHERE v.cd_emp = @cd_emp AND v.cd_cli = @cd_cli");
            sbSql.Append(" AND NOT EXISTS (SELECT 1 FROM pdv_vd_rc_cli_fideli_vale_compra p");
            sbSql.Append("  INNER JOIN pdv_vd d ON d.cd_emp = p.cd_emp AND d.cd_filial = p.cd_filial AND d.cd_vd = p.cd_vd");
            sbSql.Append("  WHERE p.cd_emp = v.cd_emp AND p.cd_ctr_vale_cp = v.cd_ctr_vale_cp AND d.st_vd <> @st_vd)");
            sbSql.Append(" ORDER BY v.cd_ctr_vale_cp");

            if (!clsObjetos.CN.getReg(ref ds, sbSql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("cd_cli", _intCdCli), new NpgsqlParameter("st_vd", (int)enumStVd.stCancelada) }, 1))
            {
                clsFuncoes.Advertencia("Cliente sem vale compras disponível.");
                Close();
                return;
            }
            grvVales.DataSource = ds.Tables[0];
            grvVales.Columns["cgc_cpf"].Visible = false;
        }

        public override void Confirma()
        {
            if (grvVales.CurrentRow == null)
            {
                return;
            }

            DataRowView dr = (DataRowView)grvVales.CurrentRow.DataBoundItem;
            double dblVlrVale = dr["vlr_vale_cp"].ToDouble();

            if (dblVlrVale > _dblVlrMaximo)
            {
                clsFuncoes.Advertencia("Valor do vale compras maior que o valor restante.");
                return;
            }

            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD dadosVenda = new PDV_VD();
            venda.getVendaAtual(ref dadosVenda, false);
            venda.DadosVenda = dadosVenda;
            venda.DadosVendaVlCompra = new PDV_VD_RC_CLI_FIDELI_VALE_COMPRA()
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_vd = Venda.lngCdVd,
                cd_ctr_vale_cp = dr["cd_ctr_vale_cp"].ToLong(),
                vlr_vale_cp = dblVlrVale,
                nr_autorizacao = dr["nr_autorizador"].ToString()
            };

            if (!venda.AdicionaValeCompra())
            {
                clsFuncoes.Critica("Não foi possível adicionar vínculo da venda com o vale compras.");
                return;
            }
            _cpfClienteValeCompra = dr["cgc_cpf"].ToString();
            Close();
        }
    }
}
