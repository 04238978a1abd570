using System;
using System.Data;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Identifica o consumidor da nota: CPF/CNPJ (e nome) gravados nos dados da venda recebidos.
    /// Um cliente cadastrado com o documento fica em cd_cli_identificado.
    /// </summary>
    public partial class frmIdentificaConsumidor : frmModelo
    {
        private readonly PDV_VD DadosVenda;

        public long cd_cli_identificado { get; private set; }

        /// <param name="booObrigatorio">A venda só finaliza com o consumidor identificado.</param>
        public frmIdentificaConsumidor(ref PDV_VD DadosVenda, bool booObrigatorio)
        {
            InitializeComponent();
            this.DadosVenda = DadosVenda;
            this.TipoLetra = enumTipoLetra.Ambos;
            lblObrigatorio.Text = booObrigatorio ? "Identificação obrigatória para finalizar a venda." : string.Empty;
            txtCgcCpf.Text = DadosVenda.cgc_cpf;
            txtNome.Text = DadosVenda.nm_cli;
        }

        private void frmIdentificaConsumidor_Load(object sender, EventArgs e)
        {
            txtCgcCpf.Focus();
        }

        private void txtCgcCpf_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits are accepted. MaxLength 14 fits a CNPJ (14 digits) and a CPF (11).
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCgcCpf_Leave(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            // Reset before the lookup so an unregistered document leaves 0 rather than an earlier
            // client's code.
            cd_cli_identificado = 0;
            if (new Cliente(clsObjetos.CN).Get(ref ds, clsFuncoes.LimpaNumeros(txtCgcCpf.Text), "cd_cli, rz_cli"))
            {
                cd_cli_identificado = ds.Tables[0].Rows[0]["cd_cli"].ToLong();
                // A name typed by the operator is kept, and the registered name fills only an
                // empty field.
                if (txtNome.Text.Trim() == string.Empty)
                    txtNome.Text = ds.Tables[0].Rows[0]["rz_cli"].ToString();
            }
        }

        public override void Confirma()
        {
            string strDoc = clsFuncoes.LimpaNumeros(txtCgcCpf.Text);
            if (!strDoc.ValidaCNPJCPF(true))
            {
                txtCgcCpf.Focus();
                return;
            }
            // Repeated so cd_cli_identificado matches the saved document even if the field never
            // lost focus.
            txtCgcCpf_Leave(this, EventArgs.Empty);

            DadosVenda.cgc_cpf = strDoc;
            DadosVenda.nm_cli = txtNome.Text.Trim();
            // These fields are written only on a valid confirmation.
            DadosVenda.resp_imp_dados_consumidor = 1;
            Close();
        }
    }
}
