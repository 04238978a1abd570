using System.Collections.Generic;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Dados do cliente Reshop (saldo, mensagens) e as campanhas opcionais: o operador marca as que o cliente usa e
    /// informa o promocode. Esc não escolhe nenhuma campanha.
    /// </summary>
    public partial class frmApresentaReshop : frmModelo
    {
        /// <summary>
        /// Stays null unless Confirma runs, so closing with Esc leaves no selection rather than an
        /// empty list.
        /// </summary>
        public List<int> IdCampanhaReshop { get; private set; }
        public string CupomDesconto { get; private set; }

        public frmApresentaReshop(ApiReShop.ConsultaCliente cliente)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;
            this.TipoLetra = enumTipoLetra.Ambos;

            lblCliente.Text = "Cliente: " + cliente.Nome + (cliente.Fidelizado ? " - " + cliente.NomeProgramaFidelidade : " (não fidelizado)");
            lblSaldo.Text = "Saldo: " + cliente.SaldoAtual.ToString("N2") + " pontos / R$ " + cliente.SaldoMonetario.ToString("N2");
            lblMensagens.Text = string.Join("\n", cliente.MensagensExibir ?? new List<string>());

            foreach (var campanha in cliente.CampanhasOpcionais ?? new List<ApiReShop.CampanhasOpcionais>())
            {
                // A positive ValorDesconto wins and is shown as money; otherwise the percentage is
                // shown, even when it is also zero.
                string desconto = campanha.ValorDesconto > 0 ? "R$ " + campanha.ValorDesconto.ToString("N2") : campanha.PercentualDesconto.ToString("N2") + "%";
                dgvCampanhas.Rows.Add(false, campanha.IdCampanha, campanha.Nome, campanha.Descricao, desconto);
            }
        }

        public override void Confirma()
        {
            // Commits a checkbox still being edited; otherwise the last click may not yet be in
            // the cell value.
            dgvCampanhas.EndEdit();
            IdCampanhaReshop = new List<int>();
            foreach (DataGridViewRow row in dgvCampanhas.Rows)
            {
                if (row.Cells["colSeleciona"].Value.ToBool())
                    IdCampanhaReshop.Add(row.Cells["colId"].Value.ToInt32());
            }
            // Blank or whitespace-only input becomes null.
            CupomDesconto = txtCupom.Text.Trim() == "" ? null : txtCupom.Text.Trim();
            this.Close();
        }
    }
}
