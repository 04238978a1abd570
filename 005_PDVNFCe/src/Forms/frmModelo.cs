using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Tela base: F2 confirma, Esc fecha quando Fechar permite, Shift+M abre o menu fiscal.
    /// As telas filhas tratam as teclas primeiro; o que elas marcam como Handled fica com elas.
    /// </summary>
    public partial class frmModelo : Form
    {
        public bool booBloqueiaTeclas = false;
        public bool ignoraESC = false;

        private bool _ButtonConfirma = false;
        private bool _ButtonFecha = true;
        private bool _UtilizaLogoMarca = false;
        private bool booConfirmouTecla = false;

        public frmModelo()
        {
            InitializeComponent();
        }

        public bool ButtonConfirma
        {
            get { return _ButtonConfirma; }
            set { _ButtonConfirma = value; btnConfirma.Visible = value; }
        }

        public bool ButtonFecha
        {
            get { return _ButtonFecha; }
            set { _ButtonFecha = value; btnFechar.Visible = value; }
        }

        public bool UtilizaLogoMarca
        {
            get { return _UtilizaLogoMarca; }
            set
            {
                _UtilizaLogoMarca = value;
                pictureBoxModelo.Visible = value;
                if (value) pictureBoxModelo.BringToFront();
            }
        }

        public enumTipoLetra TipoLetra { get; set; } = enumTipoLetra.Maiuscula;

        public virtual void Confirma()
        {
        }

        public virtual bool Fechar()
        {
            return true;
        }

        private void btnConfirma_Click(object sender, EventArgs e)
        {
            booConfirmouTecla = true;
            Confirma();
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            if (Fechar()) Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            booConfirmouTecla = false;
            base.OnKeyDown(e);

            // A tela filha já tratou a tecla (ou já confirmou pelo botão nesta mesma tecla).
            if (e.Handled || booConfirmouTecla || booBloqueiaTeclas || IsDisposed) return;

            if (e.KeyCode == Keys.F2)
            {
                if (ButtonConfirma) btnConfirma.PerformClick();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (!ignoraESC && Fechar()) Close();
            }
            else if (e.Shift && e.KeyCode == Keys.M)
            {
                MenuFiscal();
            }
        }

        // O menu fiscal que o rótulo lbl_MenuFiscal anuncia em todas as telas.
        protected void MenuFiscal()
        {
            using (var frm = new frmMenuFiscal_PAF_Requisicoes_Externas()) frm.ShowDialog(this);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Os avisos abertos sobre a tela ficam ligados a ela: se ela não for descartada, o finalizador deles (no Mono)
            // refaria o layout dela fora da thread das telas e o GDI+ derrubaria o programa. A ligação se desfaz ao fechar.
            foreach (Form frm in OwnedForms) RemoveOwnedForm(frm);
            base.OnFormClosed(e);
        }

        // O rótulo "Vr: - IP:" de todas as telas: versão do PDV e IP do caixa, que o início guarda.
        protected override void OnLoad(EventArgs e)
        {
            lblVersao.Text = "Vr: " + clsObjetos.strVersaoPDV + " - IP:" + clsObjetos.strIpCaixa;
            base.OnLoad(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Com as teclas da tela bloqueadas (um atalho em andamento), o caractere da tecla, que a tela aberta pelo atalho ainda entrega, não entra no campo.
            if (booBloqueiaTeclas) e.Handled = true;
            clsFuncoes.Enter(e, TipoLetra);
        }
    }
}
