using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Abertura da venda PBM: programa, vendedor e CPF do paciente, que seguem na operação TEF
    /// de venda PBM. Na Funcional com convênio informado a venda é de convênio corporativo,
    /// do cliente com aquele CPF.
    /// </summary>
    public partial class frmAbrirVendaPBM : frmModelo
    {
        /// <summary>
        /// False unless Confirma passes every check; the other outputs stay unset until then.
        /// </summary>
        public bool Confirmou { get; private set; }
        public long CdVendedor { get; private set; }
        public clsOperTEF getobjOperTEF { get; private set; }
        public ConvenioCorporativo convenioCorporativo { get; private set; }

        public frmAbrirVendaPBM()
        {
            InitializeComponent();
            // Nenhum is left out, so it can never be chosen as the program.
            cboPBM.DataSource = Enum.GetValues(typeof(enumTpConv)).Cast<enumTpConv>().Where(x => x > enumTpConv.Nenhum).ToList();
        }

        private void frmAbrirVendaPBM_Load(object sender, EventArgs e)
        {
            cboPBM.Focus();
        }

        private void txtNumeros_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCdVendedor_Leave(object sender, EventArgs e)
        {
            lblNmVendedor.Text = new Funcionario(clsObjetos.CN).GetNomeFuncionario(txtCdVendedor.Text.ToLong());
        }

        public override void Confirma()
        {
            enumTpConv eTpPBM = (enumTpConv)cboPBM.SelectedItem;
            string strCpf = clsFuncoes.LimpaNumeros(txtCpf.Text);

            // A blank or zero seller code is accepted; a nonzero code must name an existing
            // employee, otherwise focus returns to the field with no message.
            if (txtCdVendedor.Text.ToLong() > 0 && new Funcionario(clsObjetos.CN).GetNomeFuncionario(txtCdVendedor.Text.ToLong()) == string.Empty)
            {
                txtCdVendedor.Focus();
                return;
            }

            if (!strCpf.ValidaCNPJCPF(true))
            {
                txtCpf.Focus();
                return;
            }

            // Replaced on every confirm, so callers never see null; it is flagged only for
            // FuncCard with a convenio code above zero.
            convenioCorporativo = new ConvenioCorporativo();
            if (eTpPBM == enumTpConv.FuncCard && txtCdConv.Text.ToLong() > 0)
            {
                DataSet ds = new DataSet();
                // The corporate client is looked up by the patient CPF, and the first row supplies
                // the client code.
                if (!new Cliente(clsObjetos.CN).Get(ref ds, strCpf, "cd_cli"))
                {
                    clsFuncoes.Advertencia("Cliente do convênio corporativo não cadastrado para o CPF informado.");
                    txtCpf.Focus();
                    return;
                }
                convenioCorporativo.VendaConvenioCorporativo = true;
                convenioCorporativo.CodigoConvenio = txtCdConv.Text.ToLong();
                convenioCorporativo.CodigoCliente = ds.Tables[0].Rows[0]["cd_cli"].ToLong();
            }

            getobjOperTEF = new clsOperTEF(Owner)
            {
                eTpOperacaoTEF = enumCartaoTpOperacaoTEF.TpOperPBMVenda,
                strCgcCpf = strCpf
            };
            getobjOperTEF.RespAutPBM.eTipoPBM = eTpPBM;

            // Zero when no seller was typed.
            CdVendedor = txtCdVendedor.Text.ToLong();
            Confirmou = true;
            Close();
        }
    }
}
