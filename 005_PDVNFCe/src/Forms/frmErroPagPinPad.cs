using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Falha no pinpad durante o PIX: o operador escolhe como seguir (exibir de novo no pinpad,
    /// imprimir o QR Code ou desfazer o pagamento).
    /// </summary>
    public partial class frmErroPagPinPad : frmModelo
    {
        public static int OpcaoSelecionada;

        public frmErroPagPinPad()
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            OpcaoSelecionada = 0;
        }

        public override void Confirma()
        {
            int intOpcao = txtOpcao.Text.ToInt32();

            if (intOpcao < (int)enumTipoImpressaoPixPinPad.ExibirNoPinPad || intOpcao > (int)enumTipoImpressaoPixPinPad.Desfazer)
            {
                clsFuncoes.Advertencia("Opção inválida.");
                txtOpcao.Focus();
                return;
            }

            OpcaoSelecionada = intOpcao;
            Close();
        }

        private void txtOpcao_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                e.Handled = true;
                Confirma();
                return;
            }
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }
    }
}
