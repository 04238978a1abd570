using PDVNFCe.Forms;
using PDVNFCe.Objetos;

namespace PDVNFCe.Integracoes.LicenseServer
{
    /// <summary>
    /// Mostra o título e a mensagem da consulta de licença (clsObjetos.LicenseServer); num bloqueio
    /// total o administrador pode pedir o desbloqueio de confiança (F2).
    /// </summary>
    public partial class frmLicenseServer : frmModelo
    {
        public frmLicenseServer()
        {
            InitializeComponent();
            lblTitulo.Text = clsObjetos.LicenseServer.Titulo;
            lblMensagem.Text = clsObjetos.LicenseServer.Mensagem;
            ButtonConfirma = clsObjetos.LicenseServer.AdminUsuario;
        }

        public override void Confirma()
        {
            if (new LicenseServer().RealizarDesbloqueioConfianca())
                Close();
        }
    }
}
