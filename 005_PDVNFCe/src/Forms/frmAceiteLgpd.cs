using System.Data;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Integracoes.AceiteLGPD;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Pede ao cliente o consentimento LGPD: o aceite vale com o CPF válido do cliente (digitado ou lido no pinpad);
    /// F3 registra a recusa e Esc deixa o cliente como "não respondeu".
    /// </summary>
    public partial class frmAceiteLgpd : frmModelo
    {
        /// <summary>
        /// Starts as "did not respond", so closing with Esc or the close button leaves that result.
        /// </summary>
        public AceiteLGPD.ModelAceiteLGPD AceiteLgpdResult { get; private set; } = new AceiteLGPD.ModelAceiteLGPD { ClienteNaoRespondeu = true };

        public frmAceiteLgpd(string mensagemTermo, long cd_cli)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;
            this.KeyDown += frmAceiteLgpd_KeyDown;

            lblTermo.Text = mensagemTermo;
            DataSet ds = new DataSet();
            // When no client row is found, the label keeps its bare "Cliente:" text.
            if (new PersistenciaDB.Cliente(clsObjetos.CN).Get(ref ds, cd_cli, "nm_fant, cgc_cpf"))
                lblCliente.Text = "Cliente: " + ds.Tables[0].Rows[0]["nm_fant"] + " - " + ds.Tables[0].Rows[0]["cgc_cpf"].ToString().MascaraCNPJCPF();
        }

        private void frmAceiteLgpd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                // A refusal replaces the result and closes the form without asking for a CPF.
                e.Handled = true;
                AceiteLgpdResult = new AceiteLGPD.ModelAceiteLGPD { ClienteAceitou = false, ClienteNaoRespondeu = false };
                this.Close();
            }
            else if (e.KeyCode == Keys.F4)
            {
                e.Handled = true;
                LeDocumentoPinPad();
            }
        }

        private void LeDocumentoPinPad()
        {
            // Without a TEF instance, the operator is told to type the CPF instead.
            if (clsObjetos.iTEF == null)
            {
                clsFuncoes.Advertencia("Pinpad não disponível. Digite o CPF do cliente.");
                return;
            }
            // The label is passed so pinpad prompts show on this form; only a successful read
            // overwrites the typed CPF.
            clsDadosPinPad dados = new clsDadosPinPad { etpDadosColeta = enumTpDadosColetaPINPAD.TpDadosCPF, sDadosDigitados = string.Empty, LabelMsgOperador = lblMensagemPinpad };
            if (clsObjetos.iTEF.LeDadosPinPad(ref dados))
                txtDocumento.Text = dados.sDadosDigitados;
            else
                clsFuncoes.Advertencia("Não foi possível ler o CPF no pinpad. Digite o CPF do cliente.");
        }

        public override void Confirma()
        {
            string documento = clsFuncoes.LimpaNumeros(txtDocumento.Text);
            // The acceptance is recorded only with a valid CPF; otherwise the form stays open and
            // the previous result stands.
            if (!clsFuncoes.ValidaCNPJCPF(documento, false))
            {
                clsFuncoes.Advertencia("Informe um CPF válido para registrar o aceite.");
                return;
            }
            AceiteLgpdResult = new AceiteLGPD.ModelAceiteLGPD { ClienteAceitou = true, Documento = documento, DocumentoValido = true, ClienteNaoRespondeu = false };
            this.Close();
        }
    }
}
