using System.Windows.Forms;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Basicos
{
    public static partial class clsFuncoes
    {
        public static void EntrarModoContigencia(ref Label lblMensagem, frmVendas frm)
        {
            // The question and the value written both flip on the current setting, so one action
            // toggles manual contingency on and off.
            bool booContingencia = GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.ContigenciaManual, false).ToBool();
            if (Pergunta(frm, booContingencia ? "Confirma a saída da contigência manual?" : "Confirma a entrada em contigência manual?", false) == DialogResult.No)
                return;

            enumRespostaObjetiva resposta = booContingencia ? enumRespostaObjetiva.NAO : enumRespostaObjetiva.SIM;
            // GetHashCode on an enum returns its underlying integer, so the numeric code is what
            // gets stored.
            SetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.ContigenciaManual, resposta.GetHashCode().ToString());
            lblMensagem.Text = booContingencia ? "Saindo do modo de contigência manual" : "Entrando em modo de contigência manual";
            LogSistema(lblMensagem.Text + " - frmVendas");
        }

        public static bool VerificaSenhaCliente(frmFinalizaVenda frm)
        {
            string strSenha = new Cliente(clsObjetos.CN).GetConsultaValidaSenhacliente();
            // An empty stored password means the client has none, and the sale proceeds without
            // asking.
            if (string.IsNullOrEmpty(strSenha)) return true;

            using (frmInformaSenha frmSenha = new frmInformaSenha())
            {
                frmSenha.ShowDialog(frm);
                // The typed password is encoded with Crypt and compared with the stored value, so
                // stored passwords must be in Crypt form.
                if (Crypt(frmSenha.Senha ?? "") == strSenha) return true;
            }
            Advertencia(frm, "Senha do cliente não confere.");
            return false;
        }
    }
}
