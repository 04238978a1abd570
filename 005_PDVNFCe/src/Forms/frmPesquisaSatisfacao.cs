/*
 * Shows a small waiting window while a satisfaction survey answer is collected from a keypad, then
 * stores that answer against the current sale. Once the form is on screen, Shown calls
 * CarregaPesquisaSatisfacao. That method hands the status label to a Venda object, waits for the
 * answer through ComunicaTecladoPesquisa and passes it to GravaRespostaPesquisa.
 * GravaRespostaPesquisa saves the answer with company, branch and sale codes read from shared
 * static state. Escape does not end the wait itself; after confirmation and authorization it only
 * raises the shared Venda.bCancelaPesquisa flag.
 */
using System;
using System.Windows.Forms;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using System.Net.Sockets;
using System.IO.Ports;
using PDVNFCe.ClassesBD;

namespace PDVNFCe.Forms
{
    public partial class frmPesquisaSatisfacao : Form
    {
        private LinkLabel lblPesquisaSatis;
        private Label lblVersao;
        protected PictureBox picPrincipal;
        private System.IO.Ports.SerialPort serialPort1;
        public frmPesquisaSatisfacao()
        {
            InitializeComponent();

            this.Focus();

            // The version and cashier IP come from static clsObjetos values, so those must be set
            // before the form is built.
            lblVersao.Text = "Versão: " + clsObjetos.strVersaoPDV + "  -  IP: " + clsObjetos.strIpCaixa;
        }

        private void CarregaPesquisaSatisfacao()
        {
            try
            {
                string ret = string.Empty;

                PersistenciaDB.Venda vd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);

                vd.LabelMsg = this.lblPesquisaSatis;

                // Both outcomes save the answer and close the form, so a failed keypad exchange
                // still records whatever ret holds. Still inside Shown, Mono drops Close() while the
                // modal sale screen is the active window; setting DialogResult ends the modal loop.
                if (!vd.ComunicaTecladoPesquisa(ref ret))
                {    
                    GravaRespostaPesquisa(ref ret);
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    GravaRespostaPesquisa(ref ret);
                    this.DialogResult = DialogResult.OK;
                }


                return;
            }
            catch (Exception ex)
            {
                // Any exception, from the keypad exchange or from the save, shows a warning with
                // its message and then closes the form.
                clsFuncoes.Advertencia("Não foi possivel realizar pesquisa de satisfação.\n" + ex.Message.ToString());
                this.Close();
            }

            return;
        }

        private void frmPesquisaSatisfacao_Shown(object sender, EventArgs e)
        {
            this.Focus();
            // Because this runs from Shown rather than from the constructor or Load, the window is
            // already visible while the keypad wait runs.
            CarregaPesquisaSatisfacao();
        }

        private bool GravaRespostaPesquisa(ref string result)
        {
            ClassesBD.PDV_VD_PESQ_ATEND pes = new PDV_VD_PESQ_ATEND();
            PersistenciaDB.Venda vd = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);

            // The record keys come from static session state: company and branch from clsObjetos
            // and the sale code from Venda.lngCdVd. This must therefore run while that sale is
            // still the current one.
            pes.cd_emp = Objetos.clsObjetos.intCdEmp;
            pes.cd_filial = Objetos.clsObjetos.intCdFilial;
            pes.cd_vd = PersistenciaDB.Venda.lngCdVd.ToInt32();
            pes.cd_resp = result.ToInt32();

            vd.DadosPesquisaAtendimento = pes;

            // Both outcomes only write a log line and return true. The caller does not use the
            // result.
            if (!vd.AdicionaPesquisadeSatisfacao(true))
            {
                clsFuncoes.LogSistema("Não foi possivel gravar dados de pesquisa de satisfação.", false, false);
                return true;
            }
            clsFuncoes.LogSistema("Foi inserido com sucesso os dados de pesquisa de Satisfação.\nValor Informado= " + result.ToString(), false, false);

            return true;

        }

        private void frmPesquisaSatisfacao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Usuario usu = new Usuario(clsObjetos.CN);

                // Cancelling takes two steps in order: the operator's Yes, then an authorization
                // check for the logged-in cashier user. Only then is the static flag raised; this
                // handler leaves the form open.
                if (clsFuncoes.Pergunta("Confirma o CANCELAMENTO da Pesquisa de Atendimento?", false) == System.Windows.Forms.DialogResult.Yes)
                    if (usu.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.CancelaPesquisaSatisfacao, true, false, true))
                    {
                        PersistenciaDB.Venda.bCancelaPesquisa = true;
                    }
            }
        }

        private void frmPesquisaSatisfacao_Load(object sender, EventArgs e)
        {

        }
    }
}
