using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Forms;
using PDVNFCe.Impressoras;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe
{
    /// <summary>
    /// Janela principal: abre a base do PDV, carrega empresa, filial, caixa e parâmetros e inicia
    /// impressora e TEF.
    /// </summary>
    public partial class mdiMenu : Form
    {
        public mdiMenu()
        {
            InitializeComponent();
        }

        partial void IniciaTEF();

        private void mdiMenu_Load(object sender, EventArgs e)
        {
            // AbreConexao já pede a configuração quando falta o PDV.xml ou o ServerDB; cancelada, CN fica nulo.
            // Com a conexão recusada (ex.: senha errada) ela só mostra a crítica: aqui se pede a configuração de novo.
            while (!clsDBInteracao.AbreConexao(ref clsObjetos.CN, 1))
            {
                if (clsObjetos.CN == null)
                {
                    clsFuncoes.FecharSistema();
                    return;
                }
                var frm = new frmCaixaConfig(false);
                frm.ShowDialog();
                if (!frm.Confirmou)
                {
                    clsFuncoes.FecharSistema();
                    return;
                }
            }

            try
            {
                clsObjetos.intCdEmp = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Empresa).ToInt32();
                clsObjetos.intCdFilial = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Filial).ToInt32();
                clsObjetos.intNrCaixa = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.Caixa).ToInt32();

                clsObjetos.Filial = new PRC_FILIAL { cd_emp = clsObjetos.intCdEmp, cd_filial = clsObjetos.intCdFilial };
                if (!clsObjetos.CN.getReg(ref clsObjetos.Filial))
                {
                    clsFuncoes.Critica("Filial " + clsObjetos.intCdFilial + " da empresa " + clsObjetos.intCdEmp + " não cadastrada.");
                    clsFuncoes.FecharSistema();
                    return;
                }
                clsFuncoes.LogSistema("Empresa " + clsObjetos.intCdEmp + ", filial " + clsObjetos.intCdFilial + " (" + clsObjetos.Filial.rz_filial + "), caixa " + clsObjetos.intNrCaixa);

                clsParametros.CarregaParametros();

                new clsImpressora().InicializaImpressora();

                IniciaTEF();

                // Maximizada só depois da carga: no Mono, fechar no Load uma janela já maximizada falha.
                WindowState = FormWindowState.Maximized;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha ao iniciar o PDV.", ex);
                clsFuncoes.FecharSistema();
            }
        }
    }
}
