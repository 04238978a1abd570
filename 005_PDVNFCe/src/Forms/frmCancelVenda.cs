using System;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Cancela a venda em andamento, com autorização de cancelamento de venda.
    /// </summary>
    public partial class frmCancelVenda : frmModelo
    {
        public bool Confirmou { get; private set; }

        public frmCancelVenda()
        {
            InitializeComponent();
        }

        private void frmCancelVenda_Load(object sender, EventArgs e)
        {
            PDV_VD vd = new PDV_VD();
            if (new Venda(clsObjetos.CN).getVendaAtual(ref vd, false))
            {
                lblNrVenda.Text = vd.cd_vd.ToString();
                lblVlrVenda.Text = vd.vlr_liq_vd.Formatar("N2");
            }
        }

        public override void Confirma()
        {
            Usuario objUsu = new Usuario(clsObjetos.CN);
            Venda objVenda = new Venda(clsObjetos.CN);
            PDV_VD vd = new PDV_VD();

            // Authorization comes before anything is read or changed; a refusal leaves the form
            // open.
            if (!objUsu.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.CancelarVenda, true))
                return;

            // With no sale in progress the form closes and Confirmou stays false.
            if (!objVenda.getVendaAtual(ref vd, false))
            {
                Close();
                return;
            }

            // A missing number or series is filled with the current note number before cancelling.
            if (vd.nr_ecf == 0 || string.IsNullOrWhiteSpace(vd.cd_nf_serie))
            {
                long lngNrNota = 0;
                string strSerie = string.Empty;
                objVenda.BuscaNumeroNotaAtual(ref lngNrNota, ref strSerie);
                vd.nr_ecf = lngNrNota;
                vd.cd_nf_serie = strSerie;
            }

            vd.cd_usu_cancel = objUsu.UsuarioAutorizacao > 0 ? objUsu.UsuarioAutorizacao : MovimentoCaixa.lngCdUsu;
            vd.uid_plataforma_beltaro = string.Empty;
            objVenda.DadosVenda = vd;

            // On failure the form stays open and the lots are left untouched.
            if (!objVenda.CancelaVendaEmAndamento(true, true, false))
            {
                clsFuncoes.Advertencia("Não foi possível cancelar a venda em andamento.");
                return;
            }

            // Lots are removed only after the cancellation succeeded.
            objVenda.RemoverPDV_VD_IT_LOTE(vd.cd_vd);
            Confirmou = true;
            Close();
        }
    }
}
