using System.Collections.Generic;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Mostra os itens com o melhor desconto já aplicado (exclusivo Propz ou o da loja). F2 segue a venda;
    /// Esc deixa retornarAoPDV ligado para o operador voltar à tela de vendas.
    /// </summary>
    public partial class frmAplicarMelhorDesconto : frmModelo
    {
        public bool retornarAoPDV { get; private set; } = true;

        public frmAplicarMelhorDesconto(List<PDV_VD_IT> itensVenda)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            foreach (var item in itensVenda)
            {
                bool propz = item.tipo_desconto == enumTipoDesconto.TipoDescontoApiPropz.GetHashCode();
                dgvItens.Rows.Add(item.cd_prod, item.ds_prod_vd, item.qt_it, item.vlr_tot_it.ToString("N2"), item.vlr_desc_it.ToString("N2"),
                                  item.vlr_liq_it.ToString("N2"), propz ? "Exclusivo Propz" : "Loja");
            }
        }

        public override void Confirma()
        {
            retornarAoPDV = false;
            this.Close();
        }
    }
}
