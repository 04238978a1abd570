using System;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Abertura da gaveta fora de uma venda, com autorização de abertura de gaveta.
    /// </summary>
    public partial class frmAbrirGaveta : frmModelo
    {
        public frmAbrirGaveta()
        {
            InitializeComponent();
        }

        private void frmAbrirGaveta_Load(object sender, EventArgs e)
        {
            lblMsg.Text = clsObjetos.PossuiGaveta ? "Tecle F2 para abrir a gaveta." : "Este caixa não possui gaveta.";
        }

        public override void Confirma()
        {
            // Without a drawer, F2 does nothing and the form stays open.
            if (!clsObjetos.PossuiGaveta)
                return;

            // A denied authorization keeps the form open; the drawer opens only after the current
            // cash user is authorized.
            if (!new Usuario(clsObjetos.CN).AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.AbrirGavetaPDV, true, false, false))
                return;

            clsFuncoes.LogSistema("Chamando Função AbrirGaveta");
            clsObjetos.iECNF.AbrirGaveta();
            // The form closes whatever AbrirGaveta returns.
            Close();
        }
    }
}
