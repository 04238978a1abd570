using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Autorização de um procedimento por um usuário (código e senha, ou digital): o usuário precisa
    /// de todos os privilégios ou de um grupo autorizado para o procedimento. Sem procedimento basta
    /// um usuário com senha válida.
    /// </summary>
    public partial class frmAutorizacao : frmModelo
    {
        private readonly enumOutrosProcedimentos eCodProced;

        public bool _Cancelar = false;
        public bool Autorizado { get; private set; }
        public long CodUsuario { get; private set; }

        /// <summary>
        /// Procedure 0 means no procedure, so any known user with the right password is authorized.
        /// </summary>
        public frmAutorizacao() : this(0)
        {
        }

        public frmAutorizacao(enumOutrosProcedimentos eCodProced)
        {
            InitializeComponent();
            this.eCodProced = eCodProced;
            this.TipoLetra = enumTipoLetra.Ambos;
        }

        private void frmAutorizacao_Load(object sender, EventArgs e)
        {
            // GetHashCode of an enum gives its underlying value, so this tests for procedure 0.
            lblProcedimento.Text = eCodProced.GetHashCode() == 0 ? "AUTORIZAÇÃO" : eCodProced.GetDescription();
            txtCdUsuario.Focus();

            // The biometric path skips the password check but still checks the procedure
            // permission. If biometry is not confirmed, the operator types the code and password
            // instead.
            if (clsParametros.VALIDAR_USUARIO_POR_BIOMETRIA)
            {
                FrmBiometria frm = new FrmBiometria();
                frm.ShowDialog(this);
                if (frm.Confirmou)
                {
                    txtCdUsuario.Text = frm.CdUsu.ToString();
                    if (Valida(frm.CdUsu, true)) Autoriza(frm.CdUsu);
                }
            }
        }

        private void txtCdUsuario_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.Nenhum);
        }

        private void txtCdUsuario_Leave(object sender, EventArgs e)
        {
            lblNmUsuario.Text = txtCdUsuario.Text.ToLong() == 0 ? string.Empty : new Usuario(clsObjetos.CN).GetNomeOperador(txtCdUsuario.Text.ToLong());
        }

        public override void Confirma()
        {
            long lngCdUsu = txtCdUsuario.Text.ToLong();

            if (lngCdUsu == 0)
            {
                clsFuncoes.Advertencia("Usuário não informado!");
                txtCdUsuario.Focus();
                return;
            }

            // An empty name means the code matched no user; focus returns without a message here.
            lblNmUsuario.Text = new Usuario(clsObjetos.CN).GetNomeOperador(lngCdUsu);
            if (lblNmUsuario.Text == string.Empty)
            {
                txtCdUsuario.Focus();
                return;
            }

            if (!Valida(lngCdUsu, false)) return;
            Autoriza(lngCdUsu);
        }

        private bool Valida(long lngCdUsu, bool booBiometria)
        {
            Usuario objUsu = new Usuario(clsObjetos.CN);

            // The comparison ignores case, so "abc" matches "ABC".
            if (!booBiometria && txtSenha.Text.ToUpper() != objUsu.GetSenhaUsuario(lngCdUsu, "").ToUpper())
            {
                clsFuncoes.Informacao("Senha não confere!");
                txtSenha.Focus();
                return false;
            }

            if (eCodProced.GetHashCode() != 0 && !objUsu.AutorizacaoUsuarios(lngCdUsu, eCodProced, false, false, false))
            {
                txtCdUsuario.Focus();
                return false;
            }
            return true;
        }

        private void Autoriza(long lngCdUsu)
        {
            CodUsuario = lngCdUsu;
            Autorizado = true;
            _Cancelar = false;
            Close();
        }

        public override bool Fechar()
        {
            // Any close without authorization marks the form as cancelled.
            _Cancelar = !Autorizado;
            return true;
        }
    }
}
