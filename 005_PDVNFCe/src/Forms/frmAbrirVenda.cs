using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Abre a venda de um cliente, com o convênio dele (v_pdv_vd_rc_cli_conv) e cartão fidelidade.
    /// Convênio Fidelize (web service) segue como venda PBM Fidelize com o CPF do cliente.
    /// </summary>
    public partial class frmAbrirVenda : frmModelo
    {
        private readonly bool booConvenioWS;
        private readonly bool booIncentivaDotz;
        /// <summary>
        /// Derived forms can set this to make a convênio mandatory in Confirma.
        /// </summary>
        protected bool booExigeConvenio = false;
        /// <summary>
        /// Digits only, cleared on every lookup so a failed lookup leaves no earlier document for
        /// the Fidelize check.
        /// </summary>
        private string strCgcCpfCli = string.Empty;

        public int FormaPagamento { get; set; }
        public bool Confirmou { get; private set; }
        public string Convenio { get; private set; } = string.Empty;
        public string Cliente { get; private set; } = string.Empty;
        public string CartaoFidelidade { get; private set; } = string.Empty;
        public int VendaPbm { get; private set; }
        public clsOperTEF retornoPbm { get; private set; }
        public ConvenioCorporativo _convenioCorporativo { get; private set; }

        public frmAbrirVenda(bool booConvenioWS, bool booIncentivaDotz)
        {
            InitializeComponent();
            this.booConvenioWS = booConvenioWS;
            this.booIncentivaDotz = booIncentivaDotz;
        }

        private void frmAbrirVenda_Load(object sender, EventArgs e)
        {
            txtCdCli.Focus();
        }

        private void txtNumeros_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCdCli_Leave(object sender, EventArgs e)
        {
            // A code that reads as zero opens the customer search. If the search is closed with no
            // result, the field is left as is and no lookup runs.
            if (txtCdCli.Text.ToLong() == 0)
            {
                // The form is disabled while the search window is open, so it takes no input
                // meanwhile.
                Enabled = false;
                new clsPesquisas(this).Clientes();
                Enabled = true;
                if (clsObjetos.lstRetorno.Count == 0) return;
                txtCdCli.Text = clsObjetos.lstRetorno[0].Retorno1;
            }
            BuscaCliente();
        }

        private void txtCdConv_Leave(object sender, EventArgs e)
        {
            BuscaConvenio();
        }

        private bool BuscaCliente()
        {
            DataSet ds = new DataSet();
            lblNmCli.Text = string.Empty;
            strCgcCpfCli = string.Empty;

            if (!new Cliente(clsObjetos.CN).Get(ref ds, txtCdCli.Text.ToDouble(), "rz_cli, cgc_cpf, sts_cli"))
            {
                clsFuncoes.Advertencia("Cliente não cadastrado.");
                return false;
            }
            // Only sts_cli 0 is accepted as active.
            if (ds.Tables[0].Rows[0]["sts_cli"].ToInt32() != 0)
            {
                clsFuncoes.Advertencia("Cliente inativo.");
                return false;
            }
            lblNmCli.Text = ds.Tables[0].Rows[0]["rz_cli"].ToString();
            strCgcCpfCli = clsFuncoes.LimpaNumeros(ds.Tables[0].Rows[0]["cgc_cpf"].ToString());
            // With no convênio typed, the customer's first convênio is filled in.
            if (txtCdConv.Text.ToLong() == 0) BuscaConvenio();
            return true;
        }

        /// <summary>
        /// Convênio do cliente: o informado, ou o primeiro dele quando nenhum foi informado.
        /// </summary>
        private bool BuscaConvenio()
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();
            lblDsConv.Text = string.Empty;

            strSql.Append(" SELECT cd_conv, ds_conv FROM v_pdv_vd_rc_cli_conv");
            strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            // Each value goes through ToLong, so only a number enters the SQL text.
            strSql.Append(" AND cd_cli = " + txtCdCli.Text.ToLong().ToString());
            if (txtCdConv.Text.ToLong() > 0)
                strSql.Append(" AND cd_conv = " + txtCdConv.Text.ToLong().ToString());
            // The first row used is the lowest cd_conv.
            strSql.Append(" ORDER BY cd_conv");

            if (!clsObjetos.CN.getReg(ref ds, strSql, 1))
            {
                // The warning appears only for a typed code; a customer with no convênio at all
                // fails silently.
                if (txtCdConv.Text.ToLong() > 0) clsFuncoes.Advertencia("Cliente não pertence ao convênio informado.");
                return false;
            }
            txtCdConv.Text = ds.Tables[0].Rows[0]["cd_conv"].ToString();
            lblDsConv.Text = ds.Tables[0].Rows[0]["ds_conv"].ToString();
            return true;
        }

        public override void Confirma()
        {
            // The lookup runs again so that a code changed without leaving the field is still
            // checked and strCgcCpfCli is current.
            if (!BuscaCliente())
            {
                txtCdCli.Focus();
                return;
            }
            // A typed code is validated even when a convênio is not required.
            if ((booExigeConvenio || txtCdConv.Text.ToLong() > 0) && !BuscaConvenio())
            {
                if (booExigeConvenio) clsFuncoes.Advertencia("Informe o convênio do cliente.");
                txtCdConv.Focus();
                return;
            }

            // Only the digits of the card number are kept.
            CartaoFidelidade = clsFuncoes.LimpaNumeros(txtCartaoFidelidade.Text);

            Venda objVenda = new Venda(clsObjetos.CN);
            objVenda.DadosVenda = new PDV_VD()
            {
                cd_frm_pgto = FormaPagamento,
                cd_cli = txtCdCli.Text.ToLong(),
                cd_conv = txtCdConv.Text.ToLong(),
                nr_cartao_marka = CartaoFidelidade
            };
            // Convênio Fidelize: o cliente é consultado pelo CPF no Fidelize e a venda leva o cartão dele.
            if (booConvenioWS)
            {
                DataSet dsFidelize = new DataSet();
                // A failed call, a missing table or no row all mean the customer is not released,
                // and no sale is opened.
                if (!new Fidelize().ConsultaClienteFidelize(strCgcCpfCli, ref dsFidelize) || dsFidelize.Tables.Count == 0 || dsFidelize.Tables[0].Rows.Count == 0)
                {
                    clsFuncoes.Advertencia("Cliente não liberado para compras no " + Fidelize.getNomeFidelize() + ".");
                    return;
                }
                objVenda.DadosVenda.tp_vd_api = (int)enumTipoVendaConvenioApi.fidelize;
                objVenda.DadosVenda.nr_cartao_api = dsFidelize.Tables[0].Rows[0]["nr_cartao"].ToString();
            }
            // The sale opens only after the Fidelize check, so a rejected customer leaves no open
            // sale.
            if (!objVenda.AbreVenda(this, booIncentivaDotz))
            {
                clsFuncoes.Critica("Não foi possível abrir venda.");
                return;
            }

            Cliente = lblNmCli.Text;
            Convenio = lblDsConv.Text;
            _convenioCorporativo = new ConvenioCorporativo();
            if (booConvenioWS)
            {
                VendaPbm = (int)enumTpConv.Fidelize;
                // retornoPbm is created only for Fidelize; otherwise it stays null.
                retornoPbm = new clsOperTEF(Owner) { eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMConsultaCliente, strCgcCpf = strCgcCpfCli };
                retornoPbm.RespAutPBM.eTipoPBM = enumTpConv.Fidelize;
            }
            // Confirmou is set only here; every earlier return keeps the form open with it false.
            Confirmou = true;
            Close();
        }
    }
}
