using System.Collections.Generic;
using PDVNFCe.ClassesBD;
using PDVNFCe.CrmBonus.Response;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Lista as campanhas do CRM Bônus para a venda; F2 grava a escolhida em id_campanha_crm_bonus da venda recebida.
    /// </summary>
    public partial class frmCrmBonusCampanhas : frmModelo
    {
        private readonly List<CampaignData> _campanhas;
        private readonly PDV_VD _dadosVenda;

        public frmCrmBonusCampanhas(List<CampaignData> campanhas, ref PDV_VD dadosVenda)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            _campanhas = campanhas;
            _dadosVenda = dadosVenda;
            foreach (var campanha in campanhas)
                dgvCampanhas.Rows.Add(campanha.Id);
        }

        public override void Confirma()
        {
            if (dgvCampanhas.CurrentRow != null)
                _dadosVenda.id_campanha_crm_bonus = _campanhas[dgvCampanhas.CurrentRow.Index].Id;
            this.Close();
        }
    }
}
