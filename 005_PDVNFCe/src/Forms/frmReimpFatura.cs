using System.Data;
using System.Text;
using System.Windows.Forms;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.WS;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Reimpressão do comprovante de recebimento de fatura: lista os recebimentos do cliente
    /// feitos neste PDV (V_RECEBIMENTO_CREDIARIO) e reimprime o escolhido pelo iFat.
    /// </summary>
    public partial class frmReimpFatura : frmModelo
    {
        public frmReimpFatura()
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            if (clsParametros.FLAG_BAIXA_FATURA_OFFLINE)
            {
                clsObjetos.iFat = new Fatura.clsFaturasOffline(clsObjetos.CN);
            }
            else if (clsObjetos.iFat == null && new clsConexaoWS().InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
            {
                clsObjetos.iFat = new Fatura.clsFaturasWS();
            }
        }

        private void txtCodCli_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                Pesquisar();
            }
        }

        private void txtCodCli_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void Pesquisar()
        {
            DataSet ds = new DataSet();
            StringBuilder sbSql = new StringBuilder();

            grvRecebimentos.DataSource = null;
            sbSql.Append("SELECT cd_ctr_pgto AS \"Cód. Pgto\", MAX(dt_cupom) AS \"Data\", MAX(vlr_tot_cupom) AS \"Valor\"");
            sbSql.Append(" FROM v_recebimento_crediario");
            sbSql.Append(" WHERE cd_emp = @cd_emp AND cd_cli = @cd_cli");
            sbSql.Append(" AND cd_ctr_pgto > 0");
            sbSql.Append(" GROUP BY cd_ctr_pgto ORDER BY cd_ctr_pgto DESC");

            if (!clsObjetos.CN.getReg(ref ds, sbSql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("cd_cli", txtCodCli.Text.ToLong()) }, 1))
            {
                clsFuncoes.Informacao("Nenhum recebimento encontrado para o cliente.");
                return;
            }
            grvRecebimentos.DataSource = ds.Tables[0];
            grvRecebimentos.Focus();
        }

        public override void Confirma()
        {
            if (grvRecebimentos.CurrentRow == null || clsObjetos.iFat == null)
            {
                return;
            }

            DataSet dsCli = new DataSet();
            string strNome = string.Empty;
            int intCdCli = txtCodCli.Text.ToInt32();
            OrcSRV.faturaPaga objFaturasPagas = new OrcSRV.faturaPaga();
            objFaturasPagas.cdCtrPgto = grvRecebimentos.CurrentRow.Cells[0].Value.ToInt32();

            if (clsObjetos.iFat.getDadosClienteCrediario(ref dsCli, intCdCli))
            {
                strNome = dsCli.Tables[0].Rows[0]["rz_cli"].ToString();
            }
            if (!clsObjetos.iFat.EmiteComprovanteRecebimento(intCdCli, string.Empty, strNome, 1, ref objFaturasPagas))
            {
                clsFuncoes.Critica("Não foi possível reimprimir o comprovante.");
            }
        }
    }
}
